/*
 * Confirms a finished exchange by showing the order number and the bound account. Both labels are
 * set from outside, and the close button only hides the view.
 */
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;
namespace RedGift {
public class ExchangeSuccView : RedGiftBaseView {
	public Button CloseButton;
	public Text OrderNumText;
	public Text AccountText;

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }

	public void Init() {
		SetOrderNum("");
		SetAccount("");
		CloseButton.onClick.AddListener(OnCloseClick);
	}

	void OnCloseClick() {
		Hide();
	}

	public void SetOrderNum(object value) {
		OrderNumText.text = string.Format("{0}", value);
	}

	public void SetAccount(object value) {
		// The suffix is always appended, so the empty value from Init still shows the suffix
		// alone.
		AccountText.text = string.Format("{0}(已绑定)", value);
	}
}
}

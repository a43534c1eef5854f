/*
 * A clickable balance icon that asks for the gem exchange screen to open. Its balance text and
 * animation state are set from outside, starting at zero and stopped.
 */
using System;
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;

namespace RedGift {
public class ExchangeIcon : RedGiftBaseView {
	public Text BalanceText;
	public Animation Animation;
	public Button Button;

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }

    public void Init() {
		SetBalance(0);
		SetAnimationPlay(false);
		Button.onClick.AddListener(OnClick);
    }

    public void SetBalance(double value) {
        BalanceText.text = String.Format("{0:N}", value);
	}

    /// <summary>
    /// Play starts the component's default clip, while Stop halts every clip on the Animation, not
    /// only that one.
    /// </summary>
    public void SetAnimationPlay(bool isPlay) {
        if (isPlay) {
            Animation.Play();
        } else {
            Animation.Stop();
        }
    }

    void OnClick() {
        contextDispatcher.Dispatch(RedGiftEvents.ExchangeGemOpenReq);
    }

}
}

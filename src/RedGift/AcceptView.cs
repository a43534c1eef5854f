/*
 * Presents an accept-or-give-up prompt. Each button hides the view and dispatches its own request
 * on the context dispatcher. Each showing hides the give-up button, then turns it back on after a
 * delay.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
namespace RedGift {
public class AcceptView : RedGiftBaseView {
    [SerializeField]
    private Button openButton;
    [SerializeField]
    private Button giveUpButton;
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }

    public void Init() {
        openButton.onClick.AddListener(()=> {
            gameObject.SetActive(false);
            contextDispatcher.Dispatch(RedGiftEvents.AcceptReq);
        });
        giveUpButton.onClick.AddListener(()=> {
            gameObject.SetActive(false);
            contextDispatcher.Dispatch(RedGiftEvents.GiveUpReq);
        });
    }

    protected override void OnViewShow() {
        giveUpButton.gameObject.SetActive(false);
        // Invoke finds the method by its name string, so renaming ShowGiveUpButton would silently
        // stop the give-up button from reappearing.
        Invoke ("ShowGiveUpButton", RedGift.GiveUpButtonShowDelayTime);
    }

    private void ShowGiveUpButton() {
        giveUpButton.gameObject.SetActive (true);
    }
}
}

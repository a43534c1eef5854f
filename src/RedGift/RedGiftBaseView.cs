/*
 * Base for the red gift views. Show and Hide toggle the GameObject, announce the change on the
 * injected dispatcher with the view itself as payload, then run a virtual hook that subclasses
 * override.
 */
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
namespace RedGift {
public class RedGiftBaseView : View {
    [Inject]
    public IEventDispatcher eventDispatcher { get; set; }

    public void Show() {
        gameObject.SetActive(true);
        eventDispatcher.Dispatch(RedGiftEvents.ViewShow, this);
        OnViewShow();
    }

    protected virtual void OnViewShow() {
    }

    public void Hide() {
        gameObject.SetActive(false);
        // The hook runs last, after listeners have already received the event.
        eventDispatcher.Dispatch(RedGiftEvents.ViewClosing, this);
        OnViewClosing();
    }

    protected virtual void OnViewClosing() {
    }
}
}

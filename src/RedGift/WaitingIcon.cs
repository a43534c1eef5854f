/*
 * Unity icon with a looping animation; clicking it reopens the accept view through the context
 * bus.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

namespace RedGift
{
    public class WaitingIcon : RedGiftBaseView
    {
        public Animation Animation;
        public Button Button;
        
        private IEventDispatcher _ctxDispatcher;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher contextDispatcher
        {
            get { return _ctxDispatcher; }
            set { _ctxDispatcher = value; }
        }
        
        public void Init()
        {
            Button.onClick.AddListener(WaitingIconClick);
            // The animation starts stopped; the mediator turns it on when a quest state reports
            // waiting.
            SetAnimationPlay(false);
        }

        public void SetAnimationPlay(bool play)
        {
            if (play)
                Animation.Play();
            else
                Animation.Stop();
        }

        private void WaitingIconClick()
        {
            // Handled by the mediator's OnAcceptOpenReq, which shows the accept view and
            // deactivates the other listed views.
            contextDispatcher.Dispatch(RedGiftEvents.AcceptOpenReq);
        }
    }
}

/*
 * Shared open/close behaviour for arena panels. Open and Close set the CanvasGroup's alpha,
 * raycast blocking and interactivity, toggle the GameObject, dispatch ViewOpen or ViewClose on the
 * view's own dispatcher with the view as payload, and only then call the subclass hook.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace RedArena
{
    public class ArenaBaseView : View
    {
        public const string ViewOpen = "ViewOpen";
        public const string ViewClose = "ViewClose";

        private IEventDispatcher contextDispatcher_;
        /// <summary>
        /// Injected under the context dispatcher key, so events sent here reach listeners across
        /// the whole context, such as the arena mediator.
        /// </summary>
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher contextDispatcher
        {
            get { return contextDispatcher_; }
            set
            {
                contextDispatcher_ = value;
            }
        }

        private IEventDispatcher eventDispatcher_;
        [Inject]
        public IEventDispatcher eventDispatcher
        {
            // Creates a local dispatcher on first use when none was injected, so Open and Close
            // can still dispatch.
            get { return eventDispatcher_ ?? (eventDispatcher_ = new EventDispatcher ()); }
            set
            {
                eventDispatcher_ = value;
            }
        }

        private CanvasGroup _canvasGroup;
        /// <summary>
        /// Reuses an existing CanvasGroup or adds one on first use, so Open and Close always have a
        /// group to set.
        /// </summary>
        private CanvasGroup canvasGroup { 
            get
            { 
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                }
                if (_canvasGroup == null)
                {
                    _canvasGroup = gameObject.AddComponent<CanvasGroup>();
                }
                return _canvasGroup;
            }
        }

        public void Open()
        {
            canvasGroup.alpha = 1;
            canvasGroup.blocksRaycasts = true;
            canvasGroup.interactable = true;
            gameObject.SetActive(true);
            eventDispatcher.Dispatch (ViewOpen, this);
            OnOpen ();
        }

        protected virtual void OnOpen()
        {
        }

        public void Close()
        {
            canvasGroup.alpha = 0;
            canvasGroup.blocksRaycasts = false;
            canvasGroup.interactable = false;
            gameObject.SetActive(false);
            eventDispatcher.Dispatch (ViewClose, this);
            OnClose ();
        }

        protected virtual void OnClose()
        {
        }
    }
}

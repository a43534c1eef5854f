/*
 * Base for every lottery panel: shows or hides it through a CanvasGroup plus the GameObject's
 * active flag, and announces each change on its own event dispatcher. Subclasses hook OnOpen and
 * OnClose, which run after the ViewOpen or ViewClose event has gone out.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace RedLottery {

	public class LotteryBaseView : View {
		public const string ViewOpen = "ViewOpen";
		public const string ViewClose = "ViewClose";

#pragma warning disable 0649
		[Inject (strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher contextDispatcher { get; set; }

		/// <summary>
		/// Falls back to a private dispatcher created on first use, so Open and Close can dispatch
		/// even when nothing was injected.
		/// </summary>
		IEventDispatcher _eventDispatcher;
		[Inject]
		public IEventDispatcher eventDispatcher {
			get {
				if (_eventDispatcher == null) {
					_eventDispatcher = new EventDispatcher ();
				}
				return _eventDispatcher;
			}
			set { _eventDispatcher = value; }
		}
#pragma warning restore

		private CanvasGroup _canvasGroup;

		/// <summary>
		/// Uses an existing CanvasGroup or adds one on first access, so no CanvasGroup has to be
		/// set up in the scene.
		/// </summary>
		private CanvasGroup canvasGroup {
			get {
				if (_canvasGroup == null) {
					_canvasGroup = GetComponent<CanvasGroup> ();
				}

				if (_canvasGroup == null) {
					_canvasGroup = gameObject.AddComponent<CanvasGroup> ();
				}
				return _canvasGroup;
			}
		}

		/// <summary>
		/// The CanvasGroup is made visible and interactive before the object is activated. ViewOpen
		/// listeners receive this view as event data.
		/// </summary>
		public void Open() {
			canvasGroup.alpha = 1f;
			canvasGroup.blocksRaycasts = true;
			canvasGroup.interactable = true;
			gameObject.SetActive (true);
			eventDispatcher.Dispatch (ViewOpen, this);
			OnOpen ();
		}

		protected virtual void OnOpen() {
      	}

		/// <summary>
		/// Hides the panel and blocks input, then deactivates it. Calling this on a view that is
		/// already closed still dispatches ViewClose.
		/// </summary>
		public void Close() {
			canvasGroup.alpha = 0f;
			canvasGroup.blocksRaycasts = false;
			canvasGroup.interactable = false;
			gameObject.SetActive (false);
			eventDispatcher.Dispatch (ViewClose, this);
			OnClose ();
		}

		protected virtual void OnClose() {
      	}
	}
}

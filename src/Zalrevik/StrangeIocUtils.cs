using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Zalrevik {
    /// <summary>
    /// Reaches the context of the running scene from code that is not injected.
    /// </summary>
    public static class StrangeIocUtils {
        public static IEventDispatcher GetContextDispatcher() {
            return GetInstance<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER);
        }

        public static T GetInstance<T>(object name = null) {
            var contextView = Object.FindObjectOfType<ContextView>();
            var context = (MVCSContext)contextView.context;
            return name == null ? context.injectionBinder.GetInstance<T>() : context.injectionBinder.GetInstance<T>(name);
        }
    }
}

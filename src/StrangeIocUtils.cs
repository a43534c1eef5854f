using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Reaches the running context from code that is not injected.
/// </summary>
public static class StrangeIocUtils {
    public static IEventDispatcher GetContextDispatcher() {
        return MVCSContext.current.dispatcher;
    }

    public static T GetInstance<T>() {
        return MVCSContext.current.injectionBinder.GetInstance<T>();
    }
}

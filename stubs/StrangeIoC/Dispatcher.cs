// Replacement for StrangeIoC's event dispatcher, written from the game's callers.
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.dispatcher.api
{
    public interface IDispatcher
    {
        void Dispatch(object eventType);
        void Dispatch(object eventType, object data);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    public interface IEvent
    {
        object type { get; }
        object data { get; }
    }

    public delegate void EventCallback(IEvent evt);
    public delegate void EmptyCallback();

    public interface IEventDispatcher : strange.extensions.dispatcher.api.IDispatcher
    {
        void AddListener(object evt, EventCallback callback);
        void AddListener(object evt, EmptyCallback callback);
        void RemoveListener(object evt, EventCallback callback);
        void RemoveListener(object evt, EmptyCallback callback);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
    /// <summary>Listeners by key (compared with Equals), called in the order they were added.</summary>
    public class EventDispatcher : IEventDispatcher
    {
        class Event : IEvent
        {
            public object type { get; set; }
            public object data { get; set; }
        }

        readonly List<KeyValuePair<object, Delegate>> listeners = new List<KeyValuePair<object, Delegate>>();

        public void AddListener(object evt, EventCallback callback) => listeners.Add(new KeyValuePair<object, Delegate>(evt, callback));
        public void AddListener(object evt, EmptyCallback callback) => listeners.Add(new KeyValuePair<object, Delegate>(evt, callback));
        public void RemoveListener(object evt, EventCallback callback) => Remove(evt, callback);
        public void RemoveListener(object evt, EmptyCallback callback) => Remove(evt, callback);

        void Remove(object evt, Delegate callback)
        {
            int i = listeners.FindIndex(l => Equals(l.Key, evt) && Equals(l.Value, callback));
            if (i >= 0) listeners.RemoveAt(i);
        }

        public void Dispatch(object eventType) => Dispatch(eventType, null);

        public void Dispatch(object eventType, object data)
        {
            // A copy, so listeners may add or remove listeners while this dispatch runs.
            var e = new Event { type = eventType, data = data };
            foreach (var l in listeners.FindAll(l => Equals(l.Key, eventType)))
            {
                if (l.Value is EventCallback c) c(e);
                else ((EmptyCallback)l.Value)();
            }
        }
    }
}

// Replacement for StrangeIoC's context, mediation and command binding, written from the game's callers.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.framework.api;
using UnityEngine;

namespace strange.framework.api
{
    /// <summary>A key bound to a type: a view to its mediator, or an event to a command.</summary>
    public interface IBinding
    {
        IBinding To<T>();
    }

    internal class Binding : IBinding
    {
        readonly Action<Type> to;
        internal Binding(Action<Type> to) { this.to = to; }
        public IBinding To<T>() { to(typeof(T)); return this; }
    }
}

namespace strange.extensions.context.api
{
    public enum ContextKeys { CONTEXT_VIEW, CONTEXT_DISPATCHER }
}

namespace strange.extensions.mediation.api
{
    public interface IMediationBinder
    {
        IBinding Bind<T>();
    }
}

namespace strange.extensions.command.api
{
    public interface ICommandBinder
    {
        IBinding Bind(object key);
    }
}

namespace strange.extensions.context.impl
{
    /// <summary>The MonoBehaviour that holds a context; views below it register with that context.</summary>
    public class ContextView : MonoBehaviour
    {
        public MVCSContext context;
    }

    /// <summary>Builds its bindings on construction: addCoreComponents, mapBindings, postBindings.</summary>
    public class MVCSContext
    {
        /// <summary>The context made last (the running one: a scene holds one); views with no ContextView above them use it.</summary>
        public static MVCSContext current;
        static readonly List<View> waiting = new List<View>();

        readonly MonoBehaviour view;
        readonly InjectionBinder binder = new InjectionBinder();
        readonly Dictionary<Type, Type> mediators = new Dictionary<Type, Type>();
        readonly HashSet<View> injected = new HashSet<View>(), mediated = new HashSet<View>();
        readonly List<EventCommand> retained = new List<EventCommand>();
        bool started;

        public ICrossContextInjectionBinder injectionBinder => binder;
        public IMediationBinder mediationBinder { get; }
        public ICommandBinder commandBinder { get; }
        public IEventDispatcher dispatcher { get; } = new EventDispatcher();

        public MVCSContext(MonoBehaviour view)
        {
            this.view = view;
            current = this;
            if (view is ContextView cv) cv.context = this;
            mediationBinder = new MediationBinder(mediators);
            commandBinder = new CommandBinder(this);
            addCoreComponents();
            mapBindings();
            postBindings();
            started = true;
            foreach (View v in waiting.ToArray())
                if (v == null) waiting.Remove(v);
                else if (Of(v) == this) { waiting.Remove(v); Register(v); }
        }

        protected virtual void addCoreComponents()
        {
            binder.Bind<IEventDispatcher>().ToValue(dispatcher).ToName(ContextKeys.CONTEXT_DISPATCHER);
            binder.Bind<IEventDispatcher>().To<EventDispatcher>();
            binder.Bind<GameObject>().ToValue(view.gameObject).ToName(ContextKeys.CONTEXT_VIEW);
            binder.Bind<IInjectionBinder>().ToValue(binder);
            binder.Bind<IMediationBinder>().ToValue(mediationBinder);
            binder.Bind<ICommandBinder>().ToValue(commandBinder);
        }

        protected virtual void mapBindings() { }
        protected virtual void postBindings() { }

        static MVCSContext Of(View v)
        {
            for (Transform t = v.transform; t != null; t = t.parent)
            {
                var cv = t.GetComponent<ContextView>();
                if (cv != null) return cv.context;
            }
            return current;
        }

        /// <summary>Called by a waking view: registers it now, or once its context is built.</summary>
        internal static void Add(View v)
        {
            MVCSContext c = Of(v);
            if (c != null && c.started) c.Register(v);
            else waiting.Add(v);
        }

        /// <summary>Injects the view and every view below it, then attaches, injects and registers its mediator.</summary>
        void Register(View v)
        {
            foreach (View child in v.GetComponentsInChildren<View>(true))
                if (injected.Add(child)) binder.Inject(child);
            if (mediators.TryGetValue(v.GetType(), out Type type) && mediated.Add(v))
            {
                var m = (Mediator)v.gameObject.AddComponent(type);
                binder.Inject(m, v);
                m.OnRegister();
            }
        }

        internal void Execute(Type type)
        {
            var c = (EventCommand)Activator.CreateInstance(type);
            binder.Inject(c);
            c.Execute();
            if (c.retained) retained.Add(c);
        }
    }
}

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        protected virtual void Awake() => strange.extensions.context.impl.MVCSContext.Add(this);

        public virtual void ShowVisible(bool visible) => gameObject.SetActive(visible);
    }

    /// <summary>
    /// There is no OnRemove here, and nothing undoes a mediator when its view is destroyed. In
    /// StrangeIoC the mediator's OnRemove runs when its view is destroyed.
    /// </summary>
    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister() { }
    }

    public class EventMediator : Mediator
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
    }

    internal class MediationBinder : IMediationBinder
    {
        readonly Dictionary<Type, Type> map;
        internal MediationBinder(Dictionary<Type, Type> map) { this.map = map; }
        public IBinding Bind<T>() => new Binding(m => map[typeof(T)] = m);
    }
}

namespace strange.extensions.command.impl
{
    /// <summary>Made, injected and executed on each dispatch of its key on the context dispatcher.</summary>
    public class EventCommand
    {
        internal bool retained;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public virtual void Execute() { }

        /// <summary>Keeps the command with its context after Execute.</summary>
        public void Retain() => retained = true;
    }

    internal class CommandBinder : ICommandBinder
    {
        readonly strange.extensions.context.impl.MVCSContext context;
        internal CommandBinder(strange.extensions.context.impl.MVCSContext context) { this.context = context; }
        /// <summary>
        /// Commands bound here are called with no event: the callback ignores what was dispatched.
        /// In StrangeIoC an EventCommand is injected with the dispatched event as evt.
        /// </summary>
        public IBinding Bind(object key) => new Binding(t => context.dispatcher.AddListener(key, () => context.Execute(t)));
    }
}

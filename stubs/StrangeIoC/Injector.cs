// Replacement for StrangeIoC's injector: [Inject]/[PostConstruct] and the injection binder, written from the game's callers.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.injector.api;

/// <summary>Marks a settable property to be filled by the injector; a name selects a named binding.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
    public readonly object name;
    public InjectAttribute() { }
    public InjectAttribute(object name) { this.name = name; }
}

/// <summary>Marks a method to run once all properties of the object are injected.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostConstructAttribute : Attribute { }

namespace strange.extensions.injector.api
{
    public interface IInjectionBinding
    {
        IInjectionBinding To<T>();
        IInjectionBinding ToSingleton();
        IInjectionBinding ToValue(object value);
        IInjectionBinding ToName(object name);
    }

    public interface IInjectionBinder
    {
        IInjectionBinding Bind<T>();
        IInjectionBinding GetBinding<T>();
        T GetInstance<T>();
        T GetInstance<T>(object name);
    }

    public interface ICrossContextInjectionBinder : IInjectionBinder { }
}

namespace strange.extensions.injector.impl
{
    public class InjectionBinding : IInjectionBinding
    {
        internal readonly Type type;
        internal object name, value, instance;
        internal Type concrete;
        internal bool singleton, hasValue;

        internal InjectionBinding(Type type) { this.type = type; }
        public IInjectionBinding To<T>() { concrete = typeof(T); return this; }
        public IInjectionBinding ToSingleton() { singleton = true; return this; }
        public IInjectionBinding ToValue(object value) { this.value = value; hasValue = true; return this; }
        public IInjectionBinding ToName(object name) { this.name = name; return this; }

        internal object Resolve(InjectionBinder binder)
        {
            if (hasValue) return value;
            if (singleton && instance != null) return instance;
            Type t = concrete ?? type;
            if (t.IsAbstract || t.IsInterface) throw new InvalidOperationException("Binding of " + type.FullName + " has no concrete type");
            object o = Activator.CreateInstance(t, true);
            if (singleton) instance = o; // kept before injecting, so a cycle gets the same object
            binder.Inject(o);
            return o;
        }
    }

    /// <summary>Bindings by (type, name); the latest binding of a key wins.</summary>
    public class InjectionBinder : ICrossContextInjectionBinder
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        readonly List<InjectionBinding> bindings = new List<InjectionBinding>();

        public IInjectionBinding Bind<T>() { var b = new InjectionBinding(typeof(T)); bindings.Add(b); return b; }
        public IInjectionBinding GetBinding<T>() => Find(typeof(T), null);
        public T GetInstance<T>() => GetInstance<T>(null);

        public T GetInstance<T>(object name)
        {
            var b = Find(typeof(T), name) ?? throw new InvalidOperationException("No binding for " + typeof(T).FullName + (name == null ? "" : " named " + name));
            return (T)b.Resolve(this);
        }

        InjectionBinding Find(Type type, object name)
        {
            for (int i = bindings.Count - 1; i >= 0; i--)
                if (bindings[i].type == type && Equals(bindings[i].name, name)) return bindings[i];
            return null;
        }

        /// <summary>Fills the [Inject] properties of target, then runs its [PostConstruct] methods.
        /// An unnamed property whose type the given view is gets that view.</summary>
        public void Inject(object target, object view = null)
        {
            var types = new List<Type>();
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType) types.Insert(0, t);
            foreach (Type t in types)
                foreach (PropertyInfo p in t.GetProperties(Members))
                {
                    var attr = p.GetCustomAttribute<InjectAttribute>();
                    if (attr == null) continue;
                    object value;
                    if (view != null && attr.name == null && p.PropertyType.IsInstanceOfType(view)) value = view;
                    else
                    {
                        var b = Find(p.PropertyType, attr.name) ?? throw new InvalidOperationException("Cannot inject " + t.FullName + "." + p.Name
                            + ": no binding for " + p.PropertyType.FullName + (attr.name == null ? "" : " named " + attr.name));
                        value = b.Resolve(this);
                    }
                    p.SetValue(target, value, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
            foreach (Type t in types)
                foreach (MethodInfo m in t.GetMethods(Members))
                    if (m.IsDefined(typeof(PostConstructAttribute), false))
                        m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

// Stand-in for the Unity engine (headless): Object (destroy, instantiate, find) and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal string _name;
        internal bool _destroyed;
        public virtual string name { get => _name; set => _name = value; }

        static bool Dead(Object o) => o is null || o._destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) { if (!Dead(obj)) Headless.HeadlessPlayer.destroyQueue.Add(obj); }
        public static void DestroyObject(Object obj) => Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // The root of the object's tree is marked persistent even when the object is a child.
            // Unity only honours DontDestroyOnLoad for root objects and their components.
            if (go != null) go.transform.root.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

        public static T FindObjectOfType<T>() where T : Object =>
            Headless.HeadlessPlayer.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).FirstOrDefault();

        // Deep copy of an object tree; references inside the tree are remapped to the copies.
        static Object Clone(Object original, Transform parent)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(src, map);
            copy._name += "(Clone)";
            foreach (var kv in map.ToList())
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, c.GetType(), map);
            copy.transform.Attach(parent);
            Headless.HeadlessPlayer.Wake(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyFrom(src.transform);
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = go;
                if (c is Behaviour b) ((Behaviour)n)._enabled = b._enabled;
                go.comps.Add(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children)
                CopyTree(child.gameObject, map).transform.SetParentRaw(go.transform);
            return go;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth = 0)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!(f.IsDefined(typeof(NonSerializedAttribute), false) && f.DeclaringType.Assembly == typeof(Object).Assembly))
                        f.SetValue(to, MapValue(f.GetValue(from), map, depth));
        }

        static object MapValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                // Unity copies a UnityEvent's persistent listeners along with the object, whereas
                // this stub gives the clone an empty event.
                case Events.UnityEventBase _: return Activator.CreateInstance(v.GetType()); // listeners are not copied
                case Delegate _: return null;
                case string _: return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(MapValue(a.GetValue(i), map, depth), i);
                    return na;
            }
            var type = v.GetType();
            if (type.IsValueType || depth > 8) return v;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var x in (IList)v) nl.Add(MapValue(x, map, depth));
                return nl;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System"))
            {
                var n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(v, n, type, map, depth + 1);
                return n;
            }
            return v;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

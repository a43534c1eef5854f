// Stand-in for the Unity engine (headless): GameObject and Component.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Headless;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal readonly RectTransform tr;
        internal bool active = true, inScene, persistent;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            _name = name;
            this.inScene = inScene;
            tr = new RectTransform { go = this };
            comps.Add(tr);
            if (inScene) HeadlessPlayer.roots.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) HeadlessPlayer.Wake(this);
            else if (was && !activeInHierarchy) HeadlessPlayer.Sleep(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour b && inScene && activeInHierarchy && !HeadlessPlayer.suspended) HeadlessPlayer.Activate(b);
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.comps.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var c in tr.children.ToList())
                foreach (var g in c.gameObject.Tree(includeInactive)) yield return g;
        }

        // Calls the method on every MonoBehaviour of this (active) object; an error is logged when none has it.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (var c in comps.OfType<MonoBehaviour>().ToList())
            {
                var m = HeadlessPlayer.FindMethod(c.GetType(), methodName, value == null ? 0 : 1) ?? HeadlessPlayer.FindMethod(c.GetType(), methodName, value == null ? 1 : 0);
                if (m == null) continue;
                found = true;
                HeadlessPlayer.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            var scene = HeadlessPlayer.SceneObjects().Where(g => g.activeInHierarchy);
            if (name.StartsWith("/")) { parts = parts.Skip(1).ToArray(); scene = scene.Where(g => g.tr.parent == null); }
            foreach (var g in scene.Where(g => g.name == parts[0]))
            {
                var t = parts.Length == 1 ? g.tr : g.tr.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            HeadlessPlayer.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }
}

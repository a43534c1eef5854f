using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;

namespace Scenes
{
    /// <summary>
    /// Builds the scene objects that the Unity editor would hold: objects, UI elements and
    /// serialized fields.
    /// </summary>
    public static class Kit
    {
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
            }
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        /// <summary>
        /// A prefab: outside the scene until it is instantiated.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return HeadlessPlayer.CreatePrefab(name);
        }

        public static Text Text(string name, GameObject parent, string text = "")
        {
            var t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }

        public static Button Button(string name, GameObject parent, string label = null, bool active = true)
        {
            var b = Add<Button>(name, parent, active);
            b.image = b.gameObject.AddComponent<Image>();
            if (label != null)
            {
                Text("Text", b.gameObject, label);
            }
            return b;
        }

        public static Toggle Toggle(string name, GameObject parent, bool isOn = false)
        {
            var t = Add<Toggle>(name, parent);
            t.isOn = isOn;
            return t;
        }

        public static InputField Input(string name, GameObject parent)
        {
            return Add<InputField>(name, parent);
        }

        /// <summary>
        /// The object tagged CanvasUI that the views look up for the native ad rects.
        /// </summary>
        public static GameObject Canvas()
        {
            var canvas = Obj("Canvas");
            canvas.tag = "CanvasUI";
            canvas.AddComponent<Canvas>();
            return canvas;
        }

        public static void Set(object target, string field, object value)
        {
            HeadlessPlayer.SetField(target, field, value);
        }
    }
}

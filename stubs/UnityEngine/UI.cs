// Stand-in for the Unity engine (headless): events, event system, UI components, canvas, camera and Animation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Headless;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Only runtime listeners exist here; Instantiate gives each copy fresh, empty events.
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() => listeners.Clear();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() { foreach (UnityAction l in listeners.ToList()) l(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToList()) l(arg0); }
    }

}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class BaseEventData { }
    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public enum EventTriggerType
    {
        PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected,
        Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel
    }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers { get; set; } = new List<Entry>();
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount = 1;
        /// <summary>
        /// SetNativeSize does nothing in this stub, whereas Unity resizes the graphic's
        /// RectTransform to the pixel size of its sprite.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Image image { get; set; }
        internal bool IsInteractable()
        {
            if (!interactable) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>()) if (!g.interactable) return false;
            return true;
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;
        ToggleGroup _group;
        public ToggleGroup group
        {
            get => _group;
            set { _group = value; if (_isOn && value != null) value.NotifyOn(this); }
        }
        public bool isOn { get => _isOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);
        internal void Set(bool value, bool notify, bool fromGroup = false)
        {
            if (_isOn == value) return;
            if (!value && !fromGroup && _group != null && !_group.allowSwitchOff && !_group.ActiveToggles().Any(t => t != this)) return;
            _isOn = value;
            if (value) _group?.NotifyOn(this, notify);
            if (notify) onValueChanged.Invoke(value);
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        IEnumerable<Toggle> Members => (gameObject.inScene ? HeadlessPlayer.SceneObjects() : transform.root.gameObject.Tree(true))
            .SelectMany(g => g.GetComponents<Toggle>()).Where(t => t.group == this);
        internal void NotifyOn(Toggle on, bool notify = true)
        {
            foreach (var t in Members.Where(t => t != on && t.isOn).ToList()) t.Set(false, notify, true);
        }
        internal IEnumerable<Toggle> ActiveToggles() => Members.Where(t => t.isOn);
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : UIBehaviour
    {
        public bool vertical = true;
    }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class Canvas : Behaviour
    {
        public float scaleFactor = 1;
        public RenderMode renderMode;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        public Vector3 WorldToScreenPoint(Vector3 p) => p; // no projection headless
    }

    public static class RectTransformUtility
    {
        // Headless: world and screen space coincide (no camera projection).
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => worldPoint;
        /// <summary>
        /// This stub ignores cam and the rect's rotation, scale and pivot, and it always returns
        /// true. Unity maps the point through the camera and the rect's full transform, and returns
        /// false when the point cannot reach the rect's plane.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public sealed class AnimationClip : Object
    {
        public float length = 1;
        public AnimationClip() { _name = ""; }
    }

    [Serializable]
    public sealed class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public float length => clip.length;
        internal bool enabled;
        internal double started;
    }

    // Clips by name (the host adds them with AddClip); a played clip is playing until its length has passed.
    public sealed class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        List<AnimationState> States = new List<AnimationState>();

        public void AddClip(AnimationClip c, string newName)
        {
            States.RemoveAll(s => s.name == newName);
            States.Add(new AnimationState { clip = c, name = newName });
            if (clip == null) clip = c;
        }
        public AnimationClip GetClip(string name) => this[name]?.clip;
        public AnimationState this[string name] => States.FirstOrDefault(s => s.name == name);
        public IEnumerator GetEnumerator() => States.ToList().GetEnumerator();

        bool Running(AnimationState s) => s.enabled && HeadlessPlayer.clock - s.started < s.length;
        public bool isPlaying => States.Any(Running);

        public bool Play() => clip != null && Play(States.FirstOrDefault(s => s.clip == clip)?.name ?? clip.name);
        public bool Play(string name)
        {
            var s = this[name];
            if (s == null) { Debug.LogWarningFormat("The animation state {0} could not be played because it couldn't be found!", name); return false; }
            foreach (var o in States) o.enabled = false;
            s.enabled = true;
            s.started = HeadlessPlayer.clock;
            return true;
        }
        /// <summary>
        /// CrossFade switches at once in this stub, whereas Unity fades the named clip in and the
        /// others out over a fade length.
        /// </summary>
        public void CrossFade(string name) => Play(name);
        public void Stop() { foreach (var s in States) s.enabled = false; }
        public void Rewind() { foreach (var s in States) s.started = HeadlessPlayer.clock; }
    }
}

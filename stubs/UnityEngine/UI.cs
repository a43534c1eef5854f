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
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // Only runtime listeners exist here; Instantiate gives each copy fresh, empty events.
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() => listeners.Clear();
        public int GetPersistentEventCount() => 0;
        protected void Fire(params object[] args) { foreach (var l in listeners.ToList()) l.DynamicInvoke(args); }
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

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => listeners.Remove(call);
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> l in listeners.ToList()) l(arg0, arg1); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { public Vector2 position; }
    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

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
        public bool raycastTarget = true;
        public RectTransform rectTransform => (RectTransform)transform;
    }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize = 14;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite { get; set; }
        public Type type = Type.Simple;
        public float fillAmount = 1;
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>()) if (!g.interactable) return false;
            return true;
        }
        public virtual void Select() { }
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
        public IEnumerable<Toggle> ActiveToggles() => Members.Where(t => t.isOn);
        public bool AnyTogglesOn() => ActiveToggles().Any();
        public void SetAllTogglesOff()
        {
            foreach (var t in ActiveToggles().ToList()) t.Set(false, true, true);
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public Text textComponent;
        public Graphic placeholder;
        public int characterLimit;
        string _text = "";
        public string text
        {
            get => _text;
            set
            {
                value ??= "";
                if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
                if (_text == value) return;
                _text = value;
                if (textComponent != null) textComponent.text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public bool horizontal = true, vertical = true;
        public float verticalNormalizedPosition = 1, horizontalNormalizedPosition;
        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }
    }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class Canvas : Behaviour
    {
        public float scaleFactor = 1;
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
    }

    public static class RectTransformUtility
    {
        // Headless: world and screen space coincide (no camera projection).
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => worldPoint;
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class AnimationClip : Object
    {
        public float length = 1;
        public WrapMode wrapMode;
        public AnimationClip() { _name = ""; }
    }

    [Serializable]
    public sealed class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public float length => clip.length;
        public float time { get; set; }
        public float speed { get; set; } = 1;
        public bool enabled { get; set; }
        internal double started;
    }

    // Clips by name; a played clip counts as playing until its length has passed (looping clips until stopped).
    public sealed class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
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
        public int GetClipCount() => States.Count;

        bool Running(AnimationState s) => s.enabled && ((s.clip.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop) || HeadlessPlayer.clock - s.started < s.length);
        public bool isPlaying => States.Any(Running);
        public bool IsPlaying(string name) { var s = this[name]; return s != null && Running(s); }

        public bool Play() => clip != null && Play(States.FirstOrDefault(s => s.clip == clip)?.name ?? clip.name);
        public bool Play(string name)
        {
            var s = this[name];
            if (s == null) { Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
            foreach (var o in States) o.enabled = false;
            s.enabled = true;
            s.started = HeadlessPlayer.clock;
            s.time = 0;
            return true;
        }
        public void CrossFade(string name) => Play(name);
        public void Stop() { foreach (var s in States) s.enabled = false; }
        public void Stop(string name) { var s = this[name]; if (s != null) s.enabled = false; }
        public void Rewind() { foreach (var s in States) { s.time = 0; s.started = HeadlessPlayer.clock; } }
        public void Rewind(string name) { var s = this[name]; if (s != null) { s.time = 0; s.started = HeadlessPlayer.clock; } }
    }
}

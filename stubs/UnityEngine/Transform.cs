// Stand-in for the Unity engine (headless): Transform and RectTransform (the object tree and its layout values).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value); }
        internal Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            set => localPosition = _parent == null ? value : Div(value - _parent.position, _parent.lossyScale);
        }
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        public void Translate(Vector3 translation) => position += translation; // rotation is not modelled

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.go.name == part)) == null) return null;
            return t;
        }

        List<Transform> Siblings => _parent != null ? _parent.children : go.inScene ? HeadlessPlayer.roots.Select(g => (Transform)g.tr).ToList() : new List<Transform> { this };
        public int GetSiblingIndex() => Siblings.IndexOf(this);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetSiblingIndex(int index)
        {
            if (_parent != null) Move(_parent.children, this, index);
            else if (go.inScene) Move(HeadlessPlayer.roots, go, index);
        }
        static void Move<T>(List<T> list, T item, int index)
        {
            list.Remove(item);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), item);
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            bool was = go.inScene && go.activeInHierarchy;
            var world = position;
            bool scene = p == null ? go.inScene : p.go.inScene;
            Unlink();
            Attach(p, scene);
            if (worldPositionStays) position = world;
            bool now = go.inScene && go.activeInHierarchy;
            if (!was && now) HeadlessPlayer.Wake(go);
            else if (was && !now) HeadlessPlayer.Sleep(go);
        }

        internal void Unlink()
        {
            if (_parent != null) _parent.children.Remove(this);
            else HeadlessPlayer.roots.Remove(go);
            _parent = null;
        }
        internal void Attach(Transform p, bool? inScene = null)
        {
            _parent = p;
            p?.children.Add(this);
            bool scene = inScene ?? (p == null || p.go.inScene);
            SetScene(scene);
            if (scene && p == null) HeadlessPlayer.roots.Add(go);
        }
        void SetScene(bool scene)
        {
            go.inScene = scene;
            foreach (var c in children) c.SetScene(scene);
        }
        internal void SetParentRaw(Transform p) { _parent = p; p.children.Add(this); }

        internal virtual void CopyFrom(Transform s)
        {
            localPosition = s.localPosition; localScale = s.localScale;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);

        /// <summary>
        /// Here anchoredPosition is simply the x and y of localPosition. In Unity the two agree
        /// only when the anchors' reference point lies on the parent's pivot, and otherwise they
        /// differ by that offset.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, new Vector2(1, 1) - pivot); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, new Vector2(1, 1) - pivot);
            set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }
        // sizeDelta plus the anchors' share of the parent's rect, around the pivot.
        public Rect rect
        {
            get
            {
                var ps = (_parent as RectTransform)?.rect.size ?? Vector2.zero;
                var size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, ps);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            var r = (RectTransform)s;
            anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta;
        }
    }
}

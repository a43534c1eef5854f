// Stand-in for the DOTween plug-in: the tweens the game starts, run over the engine's clock by one updater object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween has many more ease types; this stub has only these two. Step computes every ease
    /// that is not Linear as OutQuad, which is also DOTween's default.
    /// </summary>
    public enum Ease { Linear, OutQuad }

    public delegate void TweenCallback();

    public class Tween
    {
        public TweenCallback onComplete;
        internal float delay, duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.Object target;
        internal Action start;
        internal Action<float> apply;
        bool started;

        /// <summary>
        /// In DOTween, SetEase, SetDelay and OnComplete are generic extension methods that return
        /// the caller's own type. Here they return Tween, so a Sequence comes back from a chained
        /// call as a plain Tween.
        /// </summary>
        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        /// <summary>Advances the tween; true once it is over (or its target is destroyed).</summary>
        internal virtual bool Step(float dt)
        {
            if (!(target is null) && target == null) return true;
            elapsed += dt;
            if (elapsed < delay) return false;
            if (!started) { started = true; start?.Invoke(); }
            float p = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
            apply?.Invoke(ease == Ease.Linear ? p : 1 - (1 - p) * (1 - p));
            if (p < 1) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.active.Remove(t);
            t.delay += atPosition;
            tweens.Add(t);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            float end = 0;
            foreach (var t in tweens) end = Math.Max(end, t.delay + t.duration);
            tweens.Add(new Tween { delay = end, onComplete = callback });
            return this;
        }

        public Sequence Play() => this;

        internal override bool Step(float dt)
        {
            foreach (var t in tweens.ToArray()) if (t.Step(dt)) tweens.Remove(t);
            if (tweens.Count > 0) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static Updater updater;

        class Updater : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in active.ToArray()) if (t.Step(Time.deltaTime)) active.Remove(t);
            }
        }

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            if (updater == null || GameObject.Find("/[DOTween]") != updater.gameObject) // gone, or the player was reset
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<Updater>();
            }
            active.Add(t);
            return t;
        }

        internal static Tween To(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 to)
        {
            Vector3 from = default;
            return Add(new Tween
            {
                target = target, duration = duration, start = () => from = get(),
                apply = p => set(new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p))
            });
        }

        internal static Tween To(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float to)
        {
            float from = 0;
            return Add(new Tween { target = target, duration = duration, start = () => from = get(), apply = p => set(from + (to - from) * p) });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform t, Vector3 to, float duration) => DOTween.To(t, duration, () => t.position, v => t.position = v, to);
        public static Tween DOLocalMove(this Transform t, Vector3 to, float duration) => DOTween.To(t, duration, () => t.localPosition, v => t.localPosition = v, to);
        public static Tween DOScale(this Transform t, Vector3 to, float duration) => DOTween.To(t, duration, () => t.localScale, v => t.localScale = v, to);
        public static Tween DOFade(this CanvasGroup g, float to, float duration) => DOTween.To(g, duration, () => g.alpha, a => g.alpha = a, to);

        public static Tween DOAnchorPosY(this RectTransform t, float to, float duration) =>
            DOTween.To(t, duration, () => t.anchoredPosition.y, y => t.anchoredPosition = new Vector2(t.anchoredPosition.x, y), to);
    }
}

// Stand-in for DOTween (DG.Tweening), the tweening asset: delayed calls, sequences and the tweens the game
// uses, really run each frame by a hidden updater object. Not DOTween's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// Only Restart here; DOTween's LoopType also has Yoyo and Incremental.
    /// </summary>
    public enum LoopType { Restart }
    /// <summary>
    /// Only two eases here; DOTween's Ease has many more, such as InQuad and OutBounce.
    /// </summary>
    public enum Ease { Linear, OutQuad }

    public class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal bool unscaled, killed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Action<float> apply;
        internal UnityEngine.Object target;

        internal void Step(float delta)
        {
            elapsed += delta;
            bool done = loops >= 0 && elapsed >= duration * loops;
            float t = duration <= 0 || done ? 1 : (elapsed % duration) / duration;
            if (apply != null) apply(ease == Ease.Linear ? t : 1 - (1 - t) * (1 - t));
            if (!done) return;
            killed = true;
            if (onComplete != null) onComplete();
        }

        /// <summary>
        /// Takes no argument here; DOTween's Kill has an optional complete flag that first sends
        /// the tween to its end.
        /// </summary>
        public void Kill() { killed = true; }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();

        public Sequence() { ease = Ease.Linear; apply = Apply; }

        public Sequence Append(Tween tween)
        {
            DOTweenUpdater.Remove(tween);
            parts.Add(tween);
            duration += tween.duration;
            return this;
        }

        void Apply(float t)
        {
            float at = t * duration;
            foreach (Tween part in parts)
            {
                float local = part.duration <= 0 ? 1 : Mathf.Clamp01(at / part.duration);
                if (at >= 0 && part.apply != null) part.apply(part.ease == Ease.Linear ? local : 1 - (1 - local) * (1 - local));
                at -= part.duration;
            }
        }
    }

    /// <summary>The hidden object whose Update moves every tween.</summary>
    public class DOTweenUpdater : MonoBehaviour
    {
        static DOTweenUpdater instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenUpdater>();
            }
            instance.tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) { if (instance != null) instance.tweens.Remove(tween); }

        void Update()
        {
            foreach (Tween tween in tweens.ToList())
            {
                if (!tween.killed && !(tween.target is null) && tween.target == null) tween.killed = true;
                if (!tween.killed) tween.Step(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                if (tween.killed) tweens.Remove(tween);
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return DOTweenUpdater.Add(new Sequence()); }

        /// <summary>
        /// Internal and callback-based here; DOTween's public To takes a getter, a setter, an end
        /// value and a duration.
        /// </summary>
        internal static Tweener To(UnityEngine.Object target, float duration, Action<float> apply)
        {
            return DOTweenUpdater.Add(new Tweener { target = target, duration = duration, apply = apply });
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTweenUpdater.Add(new Tween { duration = delay, onComplete = callback, unscaled = ignoreTimeScale });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween { tween.loops = loops; return tween; }
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween { tween.ease = ease; return tween; }
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween { tween.unscaled = isIndependentUpdate; return tween; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Material material, Color endValue, float duration)
        {
            Color? start = null;
            return DOTween.To(material, duration, t => material.color = Color.Lerp((start ?? (start = material.color)).Value, endValue, t));
        }

        public static Tweener DOFade(this CanvasGroup group, float endValue, float duration)
        {
            float? start = null;
            return DOTween.To(group, duration, t => group.alpha = Mathf.Lerp((start ?? (start = group.alpha)).Value, endValue, t));
        }

        public static Tweener DOScale(this Transform transform, Vector3 endValue, float duration)
        {
            Vector3? start = null;
            return DOTween.To(transform, duration, t => transform.localScale = Vector3.Lerp((start ?? (start = transform.localScale)).Value, endValue, t));
        }
    }
}

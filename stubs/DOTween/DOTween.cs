// Stand-in for DOTween (DG.Tweening), not the library itself: the members the game calls. Tweens
// really move their values over the frames of the engine stand-in and call their callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, OutBack }
    public enum LoopType { Restart, Yoyo, Incremental }

    public class Tween
    {
        internal float duration, elapsed, delay;
        internal bool ignoreTimeScale, paused, autoKill = true;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.Object target;
        internal Action<float> apply = _ => { };
        internal TweenCallback onComplete, onUpdate, onKill;
        public bool active { get; internal set; } = true;
        public object id;

        internal Tween() { DOTween.Add(this); }

        public bool IsActive() => active;
        public bool IsPlaying() => active && !paused;
        public void Pause() => paused = true;
        public void Play() => paused = false;
        public void PlayForward() => paused = false;
        public void Restart() { elapsed = 0; loopsDone = 0; paused = false; }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) Complete();
            active = false;
            onKill?.Invoke();
        }

        public void Complete()
        {
            if (!active) return;
            apply(loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0f : 1f);
            active = false;
            onComplete?.Invoke();
        }

        internal void Advance(float unscaled, float scaled)
        {
            if (!active || paused) return;
            if (target is object && !target) { active = false; return; }
            float dt = ignoreTimeScale ? unscaled : scaled;
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f) return;
                dt = -delay;
            }
            elapsed += dt;
            if (elapsed < duration)
            {
                apply(Eval(elapsed / duration));
                onUpdate?.Invoke();
                return;
            }
            loopsDone++;
            bool back = loopType == LoopType.Yoyo && loopsDone % 2 == 0;
            apply(back ? 0f : 1f);
            onUpdate?.Invoke();
            if (loops < 0 || loopsDone < loops)
            {
                elapsed = 0f;
                return;
            }
            if (autoKill) active = false;
            onComplete?.Invoke();
            if (!autoKill) paused = true;
        }

        float Eval(float t)
        {
            if (loopType == LoopType.Yoyo && loopsDone % 2 == 1) t = 1f - t;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                case Ease.OutBack: { float c = 1.70158f, u = t - 1f; return 1f + (c + 1f) * u * u * u + c * u * u; }
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.ignoreTimeScale = isIndependentUpdate; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target as UnityEngine.Object; return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Driver driver;

        class Driver : MonoBehaviour
        {
            void Update() => Tick();
        }

        internal static void Add(Tween t)
        {
            if (driver == null)
            {
                driver = new GameObject("[DOTween]").AddComponent<Driver>();
                UnityEngine.Object.DontDestroyOnLoad(driver.gameObject);
            }
            tweens.Add(t);
        }

        static void Tick()
        {
            foreach (var t in tweens.ToArray()) t.Advance(Time.unscaledDeltaTime, Time.deltaTime);
            tweens.RemoveAll(t => !t.active);
        }

        internal static Tweener Make(UnityEngine.Object target, float duration, Action<float> apply) =>
            new Tweener { target = target, duration = duration, apply = apply };

        /// <summary>A tween of a Vector3 read when the tween starts, as DOTween reads it.</summary>
        internal static Tweener Vector(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            Vector3? from = null;
            return Make(target, duration, k =>
            {
                if (from == null) from = get();
                set(Vector3.LerpUnclamped(from.Value, to, k));
            });
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
            DOTween.Make(null, 0f, _ => { }).SetDelay(delay).SetUpdate(ignoreTimeScale).OnComplete(callback);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Vector(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(Vector3.one * endValue, duration);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration)
        {
            float? from = null;
            return DOTween.Make(t, duration, k =>
            {
                if (from == null) from = t.anchoredPosition.y;
                t.anchoredPosition = new Vector2(t.anchoredPosition.x, Mathf.LerpUnclamped(from.Value, endValue, k));
            });
        }
    }

    /// <summary>The DOTweenAnimation component: its tween is set in the Inspector, so here it only
    /// plays, pauses and restarts.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1f;
        public float delay;
        public bool autoPlay = true;
        public void DOPlay() { }
        public void DOPause() { }
        public void DORestart() { }
        public void DOKill() { }
    }
}

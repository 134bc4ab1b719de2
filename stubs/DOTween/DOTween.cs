// Stand-in for DOTween (DG.Tweening), not the library itself: the members the game calls. Tweens
// really move their values over the frames of the engine stand-in and call their callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public delegate void TweenCallback<in T>(T value);
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, OutQuart, OutBack, InOutBack }
    public enum PathType { Linear, CatmullRom }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum LoopType { Restart, Yoyo, Incremental }

    public class Tween
    {
        internal float duration, elapsed, delay;
        internal bool ignoreTimeScale, paused, autoKill = true, relative;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.Object target;
        internal Action<float> apply = _ => { };
        public TweenCallback onComplete, onUpdate, onKill, onStepComplete;
        public bool active { get; internal set; } = true;
        public object id;

        internal Tween() { DOTween.Add(this); }

        public bool IsActive() => active;
        public bool IsPlaying() => active && !paused;
        public void Pause() => paused = true;
        public void Play() => paused = false;
        public void PlayForward() => paused = false;
        /// <summary>
        /// Unlike DOTween's Restart, the delay is not replayed. Advance has already counted it down
        /// to zero or below, and nothing here restores it.
        /// </summary>
        public void Restart() { elapsed = 0; loopsDone = 0; paused = false; }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) Complete();
            active = false;
            onKill?.Invoke();
        }

        /// <summary>
        /// Here Complete always ends the tween, even with autoKill off, so Play no longer moves it.
        /// In DOTween, a tween with autoKill off stays alive after Complete.
        /// </summary>
        public void Complete()
        {
            if (!active) return;
            apply(loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0f : 1f);
            active = false;
            onComplete?.Invoke();
        }

        internal virtual void Advance(float unscaled, float scaled)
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
            onStepComplete?.Invoke();
            if (loops < 0 || loopsDone < loops)
            {
                elapsed = 0f;
                return;
            }
            // A tween auto-killed on finishing never calls onKill here, whereas DOTween fires
            // OnKill for every killed tween.
            if (autoKill) active = false;
            onComplete?.Invoke();
            if (!autoKill) paused = true;
        }

        float Eval(float t)
        {
            // Only Yoyo changes direction. Incremental loops replay the same values here, while
            // DOTween adds each loop's change to the next.
            if (loopType == LoopType.Yoyo && loopsDone % 2 == 1) t = 1f - t;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                case Ease.OutQuart: return 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t);
                case Ease.InOutBack: { float c = 1.70158f * 1.525f; return t < 0.5f ? (2f * t) * (2f * t) * ((c + 1f) * 2f * t - c) / 2f : ((2f * t - 2f) * (2f * t - 2f) * ((c + 1f) * (t * 2f - 2f) + c) + 2f) / 2f; }
                case Ease.OutBack: { float c = 1.70158f, u = t - 1f; return 1f + (c + 1f) * u * u * u + c * u * u; }
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public class Tweener : Tween { }

    /// <summary>Tweens run one after another (Append) or together (Join), as one tween.</summary>
    public class Sequence : Tween
    {
        readonly List<(Tween tween, float start)> items = new List<(Tween, float)>();
        float lastStart, time;

        /// <summary>
        /// Complete and Kill(true) on a sequence fire only its own onComplete. Its apply does
        /// nothing, so unlike DOTween its tweens are not moved to their ends.
        /// </summary>
        internal Sequence() { }

        static float Length(Tween t) => t.delay + t.duration * Math.Max(1, t.loops);

        Sequence Add(Tween t, float start)
        {
            DOTween.Remove(t);
            items.Add((t, start));
            lastStart = start;
            duration = Math.Max(duration, start + Length(t));
            return this;
        }

        public Sequence Append(Tween t) => Add(t, duration);
        public Sequence AppendInterval(float interval) { duration += interval; lastStart = duration; return this; }
        public Sequence AppendCallback(TweenCallback callback) => Add(DOVirtual.DelayedCall(0f, callback, false), duration);
        public Sequence Join(Tween t) => Add(t, lastStart);

        internal override void Advance(float unscaled, float scaled)
        {
            if (!active || paused) return;
            // A sequence's own delay, loops and ease are ignored here, while DOTween applies them
            // to sequences too.
            float dt = ignoreTimeScale ? unscaled : scaled;
            time += dt;
            foreach (var (tween, start) in items)
                if (time >= start && tween.active)
                    tween.Advance(Math.Min(dt, time - start), Math.Min(dt, time - start));
            if (time < duration) return;
            // At its end each of its tweens stands at its own end.
            foreach (var (tween, _) in items) tween.Complete();
            active = false;
            onComplete?.Invoke();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.ignoreTimeScale = isIndependentUpdate; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        /// <summary>The end value is taken as an offset from where the tween starts.</summary>
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        /// <summary>
        /// A target that is not a UnityEngine.Object is dropped, so Kill or IsTweening with it
        /// finds nothing. DOTween keeps any object as target.
        /// </summary>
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

        public static Sequence Sequence() => new Sequence();

        static bool Matches(Tween t, object targetOrId) => t.active && (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId));
        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false) => tweens.Any(t => Matches(t, targetOrId) && (!alsoCheckIfIsPlaying || !t.paused));

        public static int Kill(object targetOrId, bool complete = false)
        {
            var found = tweens.Where(t => Matches(t, targetOrId)).ToList();
            foreach (var t in found) t.Kill(complete);
            return found.Count;
        }

        internal static int Play(object target)
        {
            var found = tweens.Where(t => Matches(t, target)).ToList();
            foreach (var t in found) t.Play();
            return found.Count;
        }

        internal static void Remove(Tween t) => tweens.Remove(t);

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

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float? from = null;
            return Make(null, duration, k =>
            {
                if (from == null) from = getter();
                setter(Mathf.LerpUnclamped(from.Value, endValue, k));
            });
        }

        internal static Tweener Make(UnityEngine.Object target, float duration, Action<float> apply) =>
            new Tweener { target = target, duration = duration, apply = apply };

        /// <summary>A tween of a Vector3 read when the tween starts, as DOTween reads it.</summary>
        internal static Tweener Vector(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            // SetRelative is ignored here: the end value is used as given. Only DOLocalRotate in
            // this stub reads relative.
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
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate) =>
            DOTween.Make(null, duration, k => onVirtualUpdate(Mathf.LerpUnclamped(from, to, k)));

        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
            DOTween.Make(null, 0f, _ => { }).SetDelay(delay).SetUpdate(ignoreTimeScale).OnComplete(callback);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Vector(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(Vector3.one * endValue, duration);
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Vector(t, () => t.position, v => t.position = v, endValue, duration);
        /// <summary>
        /// snapping is ignored. DOTween rounds the values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.Vector(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);

        /// <summary>
        /// Euler angles are lerped one by one, so 350 to 10 degrees turns through 180. DOTween's
        /// default rotation takes the short 20 degrees instead.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Vector(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);

        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 endValue, float duration) =>
            DOTween.Vector(t, () => t.anchoredPosition3D, v => t.anchoredPosition3D = v, endValue, duration);

        /// <summary>To the Euler angles given; FastBeyond360 turns the whole way, past 360.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // mode is ignored and every mode lerps Euler angles. Unlike DOTween, Fast does not
            // take the shortest way.
            Vector3? from = null;
            Tweener tween = null;
            tween = DOTween.Make(t, duration, k =>
            {
                if (from == null) from = t.localEulerAngles;
                t.localEulerAngles = Vector3.LerpUnclamped(from.Value, tween.relative ? from.Value + endValue : endValue, k);
            });
            return tween;
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float? from = null;
            return DOTween.Make(t, duration, k =>
            {
                if (from == null) from = t.localPosition.y;
                t.localPosition = new Vector3(t.localPosition.x, Mathf.LerpUnclamped(from.Value, endValue, k), t.localPosition.z);
            });
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float? from = null;
            return DOTween.Make(t, duration, k =>
            {
                if (from == null) from = t.localPosition.x;
                t.localPosition = new Vector3(Mathf.LerpUnclamped(from.Value, endValue, k), t.localPosition.y, t.localPosition.z);
            });
        }

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
        {
            // The start color is read when the tween is made, not when it first runs as in
            // DOTween, so a delayed or sequenced tween starts from the old color. DOColor on
            // Graphic does the same.
            Color from = r.color;
            return DOTween.Make(r, duration, k => r.color = Color.Lerp(from, endValue, k));
        }

        /// <summary>From where it stands through the waypoints; CatmullRom curves through them.</summary>
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            List<Vector3> points = null;
            return DOTween.Make(t, duration, k =>
            {
                if (points == null) points = new[] { t.localPosition }.Concat(path).ToList();
                // Each leg gets an equal share of the time whatever its length, whereas DOTween's
                // default path moves at constant speed.
                float f = Mathf.Clamp01(k) * (points.Count - 1);
                int i = Math.Min((int)f, points.Count - 2);
                float u = f - i;
                Vector3 p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, points.Count - 1)];
                t.localPosition = pathType == PathType.Linear ? Vector3.Lerp(p1, p2, u)
                    : 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u * u + (3f * p1 - p0 - 3f * p2 + p3) * u * u * u);
            });
        }

        public static int DOPlay(this Component target) => DOTween.Play(target);
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
        {
            float? from = null;
            return DOTween.Make(g, duration, k =>
            {
                if (from == null) from = g.alpha;
                g.alpha = Mathf.LerpUnclamped(from.Value, endValue, k);
            });
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this UnityEngine.UI.Graphic g, Color endValue, float duration)
        {
            Color from = g.color;
            return DOTween.Make(g, duration, k => g.color = new Color(Mathf.LerpUnclamped(from.r, endValue.r, k), Mathf.LerpUnclamped(from.g, endValue.g, k), Mathf.LerpUnclamped(from.b, endValue.b, k), Mathf.LerpUnclamped(from.a, endValue.a, k)));
        }

        public static Tweener DOFade(this UnityEngine.UI.Graphic g, float endValue, float duration)
        {
            float? from = null;
            return DOTween.Make(g, duration, k =>
            {
                if (from == null) from = g.color.a;
                g.color = new Color(g.color.r, g.color.g, g.color.b, Mathf.LerpUnclamped(from.Value, endValue, k));
            });
        }

        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration)
        {
            Vector2? from = null;
            return DOTween.Make(t, duration, k =>
            {
                if (from == null) from = t.sizeDelta;
                t.sizeDelta = Vector2.LerpUnclamped(from.Value, endValue, k);
            });
        }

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

    /// <summary>The DOTweenAnimation component: what it animates is set in the Inspector, so here
    /// its tween only runs for its duration when played.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1f;
        public float delay;
        /// <summary>
        /// autoPlay and delay are never read here, and the tween runs only after DOPlay or
        /// DORestart. DOTween plays it on start when autoPlay is set.
        /// </summary>
        public bool autoPlay = true;
        public Tween tween = new Tween { active = false, autoKill = false };
        /// <summary>Plays the tween: from its start the first time, as DOTween makes it then.</summary>
        public void DOPlay() { if (tween.active) tween.Play(); else DORestart(); }
        public void DOPause() => tween.Pause();
        public void DORestart() { tween.duration = duration; tween.active = true; tween.Restart(); }
        public void DOKill() => tween.Kill();
        public void DORewind() { tween.Restart(); tween.Pause(); }
    }
}

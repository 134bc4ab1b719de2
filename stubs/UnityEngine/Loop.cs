// Stand-in for the Unity engine (UnityEngine.dll), not the engine itself: the MonoBehaviour life
// cycle called by reflection as Unity calls it, coroutines, Invoke and Time. EngineLoop.Step
// advances one frame; the host and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (awoken && go != null && go.activeInHierarchy) Loop.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => m_enabled && go != null && go.activeInHierarchy;
    }

    /// <summary>Plays nothing: an animator remembers its parameters and the state it was told to play.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
        public void SetTrigger(string name) => parameters[name] = true;
        public string playing { get; private set; }
        public void Play(string stateName) => playing = stateName;
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) => playing = stateName;
    }

    /// <summary>No physics runs here: a rigidbody holds its settings.</summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public float length = 1f;
        public bool enabled = true;
    }

    /// <summary>Plays nothing: the legacy animation knows its clips' states and which one it was told to play.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing { get; private set; }
        public bool isPlaying => playing != null;

        public AnimationState this[string name]
        {
            get
            {
                if (name == null) return null;
                // A name that isn't a clip of this animation gets a new state here, whereas
                // Unity's indexer returns null. Likewise Play below accepts any non-null name and
                // returns true, where Unity returns false for a missing clip.
                if (!states.TryGetValue(name, out var state)) states[name] = state = new AnimationState { name = name };
                return state;
            }
        }

        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        public bool Play(string animation, PlayMode mode)
        {
            if (animation == null) return false;
            // Time never advances the state, so a clip never ends and isPlaying stays true until
            // Stop. In Unity a clip that doesn't loop stops at its end.
            playing = animation;
            this[animation].time = 0f;
            return true;
        }
        public bool IsPlaying(string name) => playing == name;
        public void Stop() => playing = null;
        public void Sample() { }
    }

    /// <summary>Makes no sound: an audio source knows its clip, its volume and whether it plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or Pause, whereas Unity's turns false once a clip that
        /// doesn't loop has played out.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    /// <summary>Hears nothing: the listener only keeps the master volume and the pause of all audio.</summary>
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    /// <summary>Draws nothing: a particle system only knows whether it plays.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float time;
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Loop.Start(this, routine);
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Loop.Call(this, methodName));
        public void StopCoroutine(Coroutine routine) => Loop.Stop(c => c == routine);
        public void StopCoroutine(IEnumerator routine) => Loop.Stop(c => c.root == routine);
        public void StopCoroutine(string methodName) => Loop.Stop(c => c.owner == this && c.method == methodName);
        public void StopAllCoroutines() => Loop.Stop(c => c.owner == this);

        public void Invoke(string methodName, float time) => Loop.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Loop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Loop.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Loop.CancelInvoke(this, methodName);
        public bool IsInvoking() => Loop.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Loop.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float end;
        public WaitForSecondsRealtime(float time) { end = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < end;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone => true;
        public virtual float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup => (float)Loop.clock.Elapsed.TotalSeconds;
        public static float timeSinceLevelLoad => time;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime => time;
        /// <summary>
        /// This is not smoothed: it is just deltaTime, whereas Unity's averages recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    /// <summary>The player loop of the stand-in: one Step is one frame.</summary>
    public static class EngineLoop
    {
        /// <summary>Advances one frame of deltaTime seconds: Start, FixedUpdate, Update, Invoke,
        /// coroutines, LateUpdate, end of frame, then the objects destroyed in the frame.</summary>
        public static void Step(float deltaTime = 1f / 60f) => Loop.Step(deltaTime);

        /// <summary>Tells every script the application quits (OnApplicationQuit), as Unity does.</summary>
        public static void Quit() => Loop.Broadcast("OnApplicationQuit", null);

        /// <summary>Sends OnApplicationPause(paused) to every script, as the phone does, with the focus
        /// lost before a pause and regained after it (OnApplicationFocus), as Unity on Android.</summary>
        public static void Pause(bool paused)
        {
            if (paused) Loop.Broadcast("OnApplicationFocus", new object[] { false });
            Loop.Broadcast("OnApplicationPause", new object[] { paused });
            if (!paused) Loop.Broadcast("OnApplicationFocus", new object[] { true });
        }
    }

    internal static class Loop
    {
        internal static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<(float at, Action act)> later = new List<(float, Action)>();
        static readonly List<Invoked> invokes = new List<Invoked>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        class Invoked { public MonoBehaviour owner; public string method; public float at, repeat; }

        internal static object Call(Component c, string name, object[] args = null)
        {
            var m = Find(c.GetType(), name, args?.Length ?? 0);
            if (m == null) return null;
            try
            {
                var ret = m.Invoke(c, args);
                // An enumerator returned by Awake or OnEnable also runs as a coroutine here; Unity
                // runs only Start of these three as one.
                if (ret is IEnumerator e && c is MonoBehaviour mb && (name == "Start" || name == "OnEnable" || name == "Awake")) return Start(mb, e);
                return ret;
            }
            catch (TargetInvocationException ex) when (!(ex.InnerException is Diagnostics.ForcedCrashException))
            {
                Debug.LogException(ex.InnerException ?? ex);
                return null;
            }
        }

        static MethodInfo Find(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            return methods[(type, name, argc)] = found;
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (c.go.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && Object.Alive(mb) && mb.go.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || !Object.Alive(mb)) continue;
                if (active) Wake(mb);
                else
                {
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                    Stop(r => r.owner == mb);
                }
            }
            foreach (var child in go.transform.m_children.ToArray())
                if (child.gameObject.selfActive) ActiveChanged(child.gameObject, active);
        }

        internal static void Broadcast(string message, object[] args)
        {
            foreach (var mb in behaviours.ToArray())
                if (Object.Alive(mb) && mb.isActiveAndEnabled) Call(mb, message, args);
        }

        /// <summary>Awaits resume in the frame loop, on the thread that runs it, as Unity's do.</summary>
        sealed class MainThreadContext : System.Threading.SynchronizationContext
        {
            internal readonly List<(System.Threading.SendOrPostCallback, object)> posted = new List<(System.Threading.SendOrPostCallback, object)>();
            public override void Post(System.Threading.SendOrPostCallback d, object state) { lock (posted) posted.Add((d, state)); }
        }

        static readonly MainThreadContext context = new MainThreadContext();

        static void RunPosted()
        {
            (System.Threading.SendOrPostCallback, object)[] now;
            lock (context.posted) { now = context.posted.ToArray(); context.posted.Clear(); }
            foreach (var (d, state) in now) d(state);
        }

        internal static void Step(float dt)
        {
            if (System.Threading.SynchronizationContext.Current != context) System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = behaviours.Where(Object.Alive).ToArray();
            foreach (var mb in live)
                if (Object.Alive(mb) && mb.isActiveAndEnabled && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            // FixedUpdate runs exactly once per frame whatever fixedDeltaTime is, and
            // Time.fixedTime is just Time.time. Unity calls FixedUpdate zero or more times per
            // frame on its own fixed clock.
            Each(live, "FixedUpdate");
            Each(live, "Update");
            RunPosted();
            RunLater();
            RunInvokes();
            Resume(false);
            Each(live, "LateUpdate");
            Resume(true);
            while (doomed.Count > 0)
            {
                var now = doomed.ToArray();
                doomed.Clear();
                foreach (var o in now) DestroyNow(o);
            }
            behaviours.RemoveAll(b => !Object.Alive(b));
        }

        static void Each(MonoBehaviour[] live, string message)
        {
            foreach (var mb in live)
                if (Object.Alive(mb) && mb.isActiveAndEnabled && mb.started) Call(mb, message);
        }

        internal static void Later(float seconds, Action act) => later.Add((Time.time + seconds, act));

        static void RunLater()
        {
            foreach (var l in later.Where(l => l.at <= Time.time).ToArray())
            {
                later.Remove(l);
                l.act();
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invokes.Add(new Invoked { owner = owner, method = method, at = Time.time + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));

        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Any(i => i.owner == owner && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!Object.Alive(i.owner)) { invokes.Remove(i); continue; }
                if (i.at > Time.time || !i.owner.isActiveAndEnabled) continue;
                if (i.repeat > 0f) i.at += i.repeat;
                else invokes.Remove(i);
                Call(i.owner, i.method);
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(Predicate<Coroutine> which)
        {
            foreach (var c in coroutines.Where(c => which(c)).ToArray())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) when (!(ex is Diagnostics.ForcedCrashException))
                {
                    Debug.LogException(ex);
                    more = false;
                    c.stack.Clear();
                }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); }
                    continue;
                }
                var y = e.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.wait = y;
                c.frame = Time.frameCount;
                if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            switch (c.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= c.until && Time.frameCount > c.frame;
                case CustomYieldInstruction y: return !endOfFrame && !y.keepWaiting;
                case Coroutine other: return !endOfFrame && other.done;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                default: return !endOfFrame && Time.frameCount > c.frame;
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || !Object.Alive(c.owner)) { coroutines.Remove(c); continue; }
                if (Ready(c, endOfFrame)) Advance(c);
            }
        }

        internal static void DestroyAtEndOfFrame(Object o)
        {
            if (!doomed.Contains(o)) doomed.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is GameObject go)
            {
                foreach (var child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (var c in go.components.ToArray()) Gone(c, active);
                go.transform.m_parent?.m_children.Remove(go.transform);
                go.OnDestroyed();
                Scene.Remove(go);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is ignored here without a word, whereas Unity refuses it
                // and logs an error.
                if (c is Transform) return;
                Gone(c, c.go.activeInHierarchy);
                c.go.components.Remove(c);
            }
            else o.OnDestroyed();
        }

        static void Gone(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                if (active && mb.enabled && mb.awoken) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                Stop(r => r.owner == mb);
                CancelInvoke(mb, null);
            }
            c.OnDestroyed();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The host runs one scene, which no scene file names: its name is empty, as an
    /// unsaved scene's is.</summary>
    public struct Scene
    {
        public string name => "";
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();
    }
}

namespace UnityEngine.AI
{
    /// <summary>The baked navigation surface of a scene; agents here need none.</summary>
    public class NavMeshSurface : MonoBehaviour { }

    /// <summary>No navigation mesh here: an agent walks straight toward its destination at its speed each frame.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        /// <summary>
        /// This is always true, whereas Unity's agent reports false when it isn't placed on a
        /// navigation mesh.
        /// </summary>
        public bool isOnNavMesh => true;
        public bool hasPath { get; private set; }
        Vector3 target;
        public Vector3 velocity { get; private set; }

        public Vector3 destination
        {
            get => hasPath ? target : transform.position;
            set => SetDestination(value);
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0f;

        public void ResetPath() { hasPath = false; velocity = Vector3.zero; }

        void Update()
        {
            if (!hasPath || isStopped) { velocity = Vector3.zero; return; }
            Vector3 to = target - transform.position;
            float step = speed * Time.deltaTime;
            if (to.magnitude <= Mathf.Max(step, stoppingDistance))
            {
                transform.position = to.magnitude <= step ? target : transform.position;
                velocity = Vector3.zero;
                if (to.magnitude <= step) hasPath = false;
                return;
            }
            velocity = to.normalized * speed;
            transform.position += velocity * Time.deltaTime;
        }
    }
}

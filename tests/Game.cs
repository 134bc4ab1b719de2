using System;
using System.Collections.Generic;
using System.IO;
using PririTo;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The game as the host runs it, in this process: the start object is created as the first
    /// scene would, with PlayerPrefs in a folder of its own, and frames run until the game starts.
    /// </summary>
    public sealed class Game : IDisposable
    {
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));

        public Game()
        {
            Application.persistentDataPath = DataPath;
            Start();
            // A new player's game opens with the intro tutorial (TutorialTests go through it); it
            // is closed here, so that it lies over none of the screens the other tests open.
            StepUntil(() => Mgr.uiMgr.Get<TutorialPanel>()?.m_panel != null);
            Mgr.uiMgr.Close<TutorialPanel>();
        }

        public void Start()
        {
            var player = DataStatic.player;
            new GameObject(nameof(PririToMain)).AddComponent<PririToMain>();
            StepUntil(() => DataStatic.player != null && DataStatic.player != player);
        }

        /// <summary>The phone closes the game and opens it again: PlayerPrefs are read from the file.</summary>
        public void Restart(string dataPath = null)
        {
            dataPath = dataPath ?? Application.persistentDataPath;
            UnityEngine.Object.Destroy(PririToMain.Instance.gameObject);
            Step();
            Application.persistentDataPath = dataPath;
            Start();
        }

        /// <summary>
        /// A new player: the game starts over a save of its own, its intro tutorial closed; the
        /// game's save is back when it is disposed.
        /// </summary>
        public IDisposable NewPlayer()
        {
            var player = new Game.Player(this);
            Restart(player.path);
            StepUntil(() => Mgr.uiMgr.Get<TutorialPanel>()?.m_panel != null);
            Mgr.uiMgr.Close<TutorialPanel>();
            return player;
        }

        sealed class Player : IDisposable
        {
            readonly Game game;
            public readonly string path = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));

            public Player(Game game) => this.game = game;

            public void Dispose()
            {
                game.Restart(game.DataPath);
                try { Directory.Delete(path, true); } catch (IOException) { }
            }
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) EngineLoop.Step(0.1f);
        }

        /// <summary>Frames of 0.1 s, a few milliseconds apart, so that replies over the network arrive.</summary>
        public static void StepUntil(Func<bool> done, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                EngineLoop.Step(0.1f);
                System.Threading.Thread.Sleep(5);
            }
            Assert.True(done(), "not reached in " + maxFrames + " frames");
        }

        /// <summary>A private field of a script, as a test reads it.</summary>
        public static T Private<T>(object o, string field) =>
            (T)o.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);

        /// <summary>What the event carries each time it fires; undo takes the listener off again.</summary>
        public static System.Collections.Generic.List<object[]> Listen(Events e, System.Collections.Generic.List<Action> undo)
        {
            var got = new System.Collections.Generic.List<object[]>();
            Action<object[]> h = args => got.Add(args);
            AppEntry.Evt.AddListener(e, h);
            undo.Add(() => AppEntry.Evt.RemoveListener(e, h));
            return got;
        }

        public void Dispose()
        {
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }

        /// <summary>Frames at real speed, as Unity runs them: each frame's deltaTime is the time since the last.</summary>
        public static void RealTimeStepUntil(Func<bool> done, double maxSeconds)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (double last = 0, now; !done() && last < maxSeconds; last = now)
            {
                System.Threading.Thread.Sleep(20);
                now = clock.Elapsed.TotalSeconds;
                EngineLoop.Step((float)(now - last));
            }
            Assert.True(done(), "not reached in " + maxSeconds + " s");
        }
    }

    /// <summary>
    /// The engine's part for the scene's clips: a clip named here raises its animation event
    /// through the AnimCom beside its Animation once it has played Length seconds, and a looping
    /// clip again each Length seconds it plays on.
    /// </summary>
    public sealed class Clips : MonoBehaviour
    {
        public const float Length = 0.5f;
        public readonly Dictionary<string, (string evt, bool loop)> events = new Dictionary<string, (string, bool)>();

        void Update()
        {
            foreach (var com in FindObjectsOfType<AnimCom>())
            {
                var anim = com.GetComponent<Animation>();
                if (anim == null || anim.playing == null || !events.TryGetValue(anim.playing, out var e)) continue;
                var state = anim[anim.playing];
                float before = state.time;
                state.time += Time.deltaTime;
                if ((int)(state.time / Length) > (int)(before / Length) && (e.loop || before < Length)) com.AnimEvt(e.evt);
            }
        }
    }

    /// <summary>
    /// The engine's part for triggers: each frame, a body whose box overlaps another's (rotation
    /// aside) gets OnTriggerEnter on the frame they meet and OnTriggerStay while they touch.
    /// </summary>
    public sealed class Triggers : MonoBehaviour
    {
        readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        void Update()
        {
            var boxes = FindObjectsOfType<BoxCollider>();
            foreach (var a in boxes)
                foreach (var b in boxes)
                {
                    Vector3 d = a.transform.TransformPoint(a.center) - b.transform.TransformPoint(b.center);
                    Vector3 reach = (Vector3.Scale(a.size, a.transform.lossyScale) + Vector3.Scale(b.size, b.transform.lossyScale)) / 2;
                    if (a == b || Mathf.Abs(d.x) > reach.x || Mathf.Abs(d.y) > reach.y || Mathf.Abs(d.z) > reach.z)
                    {
                        touching.Remove((a, b));
                        continue;
                    }
                    if (touching.Add((a, b))) a.SendMessage("OnTriggerEnter", b);
                    a.SendMessage("OnTriggerStay", b);
                }
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<Game>
    {
    }
}

using System;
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

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<Game>
    {
    }
}

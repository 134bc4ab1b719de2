/*
 * Checks LocalLoadHelper's queue: the same path asked for by several callers is read once and
 * delivered to each caller, a stopped request is dropped, and failures reach every error callback.
 * It also checks that a throwing callback does not stall later loads and that a bare name loads a
 * sprite from Resources.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class LocalLoadTests
    {
        [Fact]
        public void AQueuedFileLoadsOnceForEveryCallerReportsProgressAndAStoppedOneIsDropped()
        {
            var dir = Path.Combine(Application.persistentDataPath, "local");
            Directory.CreateDirectory(dir);
            var path = Path.Combine(dir, "orders.csv");
            File.WriteAllText(path, "id,num\n1,20\n");
            var stopped = Path.Combine(dir, "stopped.csv");
            File.WriteAllText(stopped, "x");

            var got = new List<EURLResponse>();
            var progress = new List<float>();
            bool stoppedLoaded = false;
            var helper = LocalLoadHelper.inst;
            // Two callers ask for the same path, with a stopped file queued between them. The stop
            // happens before any frame runs.
            helper.StartLoad(path, eAssetType.Text, r => got.Add((EURLResponse)r), progress.Add, null);
            helper.StartLoad(stopped, eAssetType.Text, r => stoppedLoaded = true, null, null);
            helper.StartLoad(path, eAssetType.Text, r => got.Add((EURLResponse)r), progress.Add, null);
            helper.StopLocalLoad(stopped);

            Game.StepUntil(() => got.Count == 2);
            Assert.Equal("id,num\n1,20\n", System.Text.Encoding.UTF8.GetString(got[0].bytes));
            // Both callers get the same array, so the file was read once.
            Assert.Same(got[0].bytes, got[1].bytes);
            Assert.Equal(path, got[1].url);
            Assert.NotEmpty(progress);
            // Each of the two callers receives the same number of progress reports, so the total
            // is even.
            Assert.Equal(0, progress.Count % 2);

            // After more frames the stopped file has still not loaded, and the request list is
            // empty.
            Game.Step(5);
            Assert.False(stoppedLoaded);
            Assert.Empty(helper.listLocalRequest);
        }

        [Fact]
        public void AFileOrBundleThatDoesNotLoadGoesToTheErrorCallbacksOfEveryCaller()
        {
            var missing = Path.Combine(Application.persistentDataPath, "missing");
            var errors = new List<string>();
            bool loaded = false;
            foreach (var type in new[] { eAssetType.Text, eAssetType.AssetBundle })
            {
                // Each missing path is requested twice for each of the two types, so 4 errors are
                // expected.
                LocalLoadHelper.inst.StartLoad(missing + type, type, r => loaded = true, null, errors.Add);
                LocalLoadHelper.inst.StartLoad(missing + type, type, r => loaded = true, null, errors.Add);
            }
            Game.StepUntil(() => errors.Count == 4);
            Assert.False(loaded);
        }

        [Fact]
        public void ACallbackThatThrowsLeavesLaterLoadsGoing()
        {
            var path = Path.Combine(Application.persistentDataPath, "thrown.csv");
            File.WriteAllText(path, "x");
            bool threw = false, loaded = false;
            // The first callback throws. The second load must still complete for the test to
            // finish.
            LocalLoadHelper.inst.StartLoad(path, eAssetType.Text, r => { threw = true; throw new System.InvalidOperationException("caller"); }, null, null);
            Game.StepUntil(() => threw);
            LocalLoadHelper.inst.StartLoad(path, eAssetType.Text, r => loaded = true, null, null);
            Game.StepUntil(() => loaded);
        }

        [Fact]
        public void ASpriteLoadsFromResources()
        {
            Sprite sprite = null;
            // A name without a folder or extension is loaded from Resources as a Sprite.
            LocalLoadHelper.inst.StartLoad("LoadingBackground", eAssetType.Texture, r => sprite = (Sprite)r, null, null);
            Game.StepUntil(() => sprite != null);
            Assert.Equal("LoadingBackground", sprite.name);
        }
    }
}

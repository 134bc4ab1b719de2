/*
 * Tests the remote config, the web manager and NetWorkHttp against the running game fixture.
 * Remote config is first read from its defaults. The game is then restarted with
 * FIREBASE_REMOTE_CONFIG pointing at a JSON file, so the fetched values replace the defaults; the
 * variable is cleared in finally so later restarts see only the defaults. The web tests use a
 * LocalServer whose handler picks a status and body for each request, and they step game frames
 * until a callback fires, because replies come back through the game loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class ServiceTests
    {
        /// <summary>
        /// The shared Game fixture, handed in by xUnit through the collection; it supplies the data
        /// path and Restart.
        /// </summary>
        readonly Game game;

        public ServiceTests(Game game)
        {
            this.game = game;
        }

        static void WaitFor(Func<bool> done)
        {
            // Polls at most 200 times, 20 ms apart, which is about four seconds. It advances no
            // game frames, it only waits; the final assert fails the test if done never turned
            // true.
            for (int i = 0; i < 200 && !done(); i++) Thread.Sleep(20);
            Assert.True(done());
        }

        [Fact]
        public void RemoteConfigAnswersFromTheDefaultsUntilValuesAreFetchedThenFromTheFetchedValues()
        {
            WaitFor(() => Mgr.remoteMgr.IsFetched());
            // Before any file is supplied these are the built-in defaults, including
            // HELICOPTER_OPEN read as false.
            Assert.Equal(10, Mgr.remoteMgr.GetLongValue(RemoteConfigManager.AND_INT));
            Assert.Equal("https://links.example/mail", Mgr.remoteMgr.GetStringValue(RemoteConfigManager.MAIL_URL));
            Assert.Equal(3.5, Mgr.remoteMgr.GetDoubleValue(RemoteConfigManager.NOAD_POP_TIME));
            Assert.False(Mgr.remoteMgr.GetBoolValue(RemoteConfigManager.HELICOPTER_OPEN));

            var file = Path.Combine(game.DataPath, "remote-config.json");
            // The values have mixed types: AND_INT is a number, HELICOPTER_OPEN is the string
            // "true" and AB_TEST_IAP the string "false". The asserts below show that a "true"
            // string reads as true or 1.0, and "false" reads as 0.0 both as a double and as a
            // float.
            File.WriteAllText(file, "{\"AND_INT\": 20, \"MAIL_URL\": \"http://127.0.0.1/mail\", \"HELICOPTER_OPEN\": \"true\", \"ADJUST_REVENUE_PER\": 0.75, \"AB_TEST_IAP\": \"false\"}");
            Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG", file);
            try
            {
                game.Restart();
                // Waits for the new value itself, because the fetch completes some time after the
                // restart.
                WaitFor(() => Mgr.remoteMgr.GetLongValue(RemoteConfigManager.AND_INT) == 20);
                Assert.Equal("http://127.0.0.1/mail", Mgr.remoteMgr.GetStringValue(RemoteConfigManager.MAIL_URL));
                Assert.True(Mgr.remoteMgr.GetBoolValue(RemoteConfigManager.HELICOPTER_OPEN));
                Assert.Equal(1.0, Mgr.remoteMgr.GetDoubleValue(RemoteConfigManager.HELICOPTER_OPEN));
                Assert.Equal(0.75, Mgr.remoteMgr.GetDoubleValue(RemoteConfigManager.ADJUST_REVENUE_PER));
                // INSTER_CD is not in the file, so 600 comes from the defaults even after the
                // fetch.
                Assert.Equal(600, Mgr.remoteMgr.GetLongValue(RemoteConfigManager.INSTER_CD));
                Assert.Equal(0.0, Mgr.remoteMgr.GetDoubleValue(RemoteConfigManager.AB_TEST_IAP));
                Assert.Equal(0.0, ((RemoteConfigManager)Mgr.remoteMgr).GetFloatValue(RemoteConfigManager.AB_TEST_IAP));
            }
            finally
            {
                Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG", null);
            }
        }

        [Fact]
        public void TheWebManagerPostsAndHandsBackTheReplyOrTheError()
        {
            // The handler answers 200 "pong" only to a POST on /ok; any other method or path gets
            // 500 with an empty body.
            using (var server = new LocalServer((req, body) => req.HttpMethod == "POST" && req.Url.AbsolutePath == "/ok" ? (200, "pong") : (500, "")))
            {
                string reply = null, error = null;
                Mgr.webMgr.SendWebRequest(server.Url + "ok", r => reply = r, e => error = e);
                Game.StepUntil(() => reply != null || error != null);
                Assert.Equal("pong", reply);
                Assert.Null(error);

                // Only reply is reset, because error stayed null in the first round.
                reply = null;
                Mgr.webMgr.SendWebRequest(server.Url + "missing", r => reply = r, e => error = e);
                Game.StepUntil(() => reply != null || error != null);
                Assert.Null(reply);
                // The error text handed to the failure callback carries the status code, 500.
                Assert.Contains("500", error);
            }
        }

        [Fact]
        public void NetWorkHttpPostsFormsAndGetsPages()
        {
            var posted = new List<string>();
            var logged = new List<string>();
            // Both lists are filled from callbacks and read by the asserts, so every write takes
            // the list's lock.
            Application.LogCallback log = (text, stack, type) => { lock (logged) logged.Add(text); };
            using (var server = new LocalServer((req, body) => { lock (posted) posted.Add(req.HttpMethod + " " + body); return (req.Url.AbsolutePath == "/fail" ? 500 : 200, "served " + req.Url.AbsolutePath); }))
            {
                Application.logMessageReceived += log;
                try
                {
                    bool? ok = null;
                    // The form goes out URL-encoded: the space in the value becomes '+' and the
                    // pairs are joined with '&', giving the body the server records below.
                    NetWorkHttp.Instance.Post(server.Url + "form", new Dictionary<string, string> { { "name", "Potato Co" }, { "level", "3" } }, r => ok = r);
                    Game.StepUntil(() => ok != null);
                    Assert.True(ok);
                    Assert.Contains("POST name=Potato+Co&level=3", posted);
                    // NetWorkHttp writes each reply body to the Unity log after a fixed prefix,
                    // which is how the test sees the text the server sent.
                    Assert.Contains("网页返回值：served /form", logged);

                    // Get takes no callback, so the only sign that it finished is the log line.
                    NetWorkHttp.Instance.Get(server.Url + "page");
                    Game.StepUntil(() => logged.Contains("网页返回值：served /page"));

                    ok = null;
                    // A 500 reply makes the callback report false.
                    NetWorkHttp.Instance.Post(server.Url + "fail", new Dictionary<string, string>(), r => ok = r);
                    Game.StepUntil(() => ok != null);
                    Assert.False(ok);

                    ok = null;
                    // Once the server is disposed the request cannot connect, and the callback
                    // still runs with false.
                    server.Dispose();
                    NetWorkHttp.Instance.Post(server.Url + "form", new Dictionary<string, string>(), r => ok = r);
                    Game.StepUntil(() => ok != null);
                    Assert.False(ok);
                }
                finally
                {
                    Application.logMessageReceived -= log;
                }
            }
        }
    }
}

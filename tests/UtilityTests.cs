/*
 * Tests the engine's small helpers: the FLM timed-callback list, SupportBehavior's per-frame hooks
 * and delayed callbacks, the ball flight paths, BigInteger extension maths with ShortScaleString
 * formatting, the random pickers and the forced crash. Timing checks count frames of the shared
 * game, 0.1 s of real time each, so a callback due at 0.55 s has fired after six frames. Objects
 * built for a test are destroyed at its end, and hooks or time scales that a test changes are put
 * back.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using PririTo;
using UnityEngine;
using UnityEngine.Diagnostics;
using UnityEngine.UI;
using Xunit;
using Vector3 = UnityEngine.Vector3;

namespace Program.Tests
{
    [Collection("game")]
    public class UtilityTests
    {
        [Fact]
        public void TimedCallbacksFireWhenDueAndRemovingOrRetimingOneKeepsTheRestGoing()
        {
            var fired = new List<string>();
            Action a = () => fired.Add("a"), b = () => fired.Add("b"), c = () => fired.Add("c"), d = () => fired.Add("d");
            var flm = new FLM();
            // FLM advances only when its Update runs, so Update is hooked onto the per-frame host
            // here and unhooked at the end.
            SupportBehavior.AddUpdateAction(flm.Update);
            flm.Add(0.25f, a);
            flm.Add(0.55f, b);
            flm.Add(0.85f, c);
            flm.Remove(a);
            // Re-timed before the current task, c comes first; d, added next, comes last.
            flm.ModifySec(c, 0.15f);
            flm.Add(1.05f, d);
            int finished = 0;
            flm.SetFinishCb(() => finished++);

            // Times count from the start: with 0.1 s frames, c at 0.15 has fired by 0.2 s, b at
            // 0.55 by 0.6 s and d at 1.05 by 1.1 s; the removed a never fires.
            Game.Step(2);
            Assert.Equal(new[] { "c" }, fired);
            Game.Step(4);
            Assert.Equal(new[] { "c", "b" }, fired);
            Game.Step(5);
            Assert.Equal(new[] { "c", "b", "d" }, fired);
            Game.Step(5);
            SupportBehavior.RemoveUpdateAction(flm.Update);
            // The finish callback runs once, after the last task has fired.
            Assert.Equal(1, finished);
        }

        [Fact]
        public void ThePerFrameHostRunsEachActionOnceAFrameAndDelayedCallbacksOnScaledOrUnscaledTime()
        {
            int updates = 0, fixedUpdates = 0, lateUpdates = 0;
            var fired = new List<string>();
            Action update = () => updates++, fixedUpdate = () => fixedUpdates++, lateUpdate = () => lateUpdates++;
            Action scaled = () => fired.Add("scaled"), unscaled = () => fired.Add("unscaled"), removed = () => fired.Add("removed");
            SupportBehavior.AddUpdateAction(update);
            // Adding the same action twice still runs it once a frame, so eight frames give eight
            // calls.
            SupportBehavior.AddUpdateAction(update);
            SupportBehavior.AddFixedUpdateAction(fixedUpdate);
            SupportBehavior.AddLateUpdateAction(lateUpdate);
            // At half speed the scaled 0.35 s delay needs 0.7 s of real time and the unscaled one
            // 0.35 s, so after four frames (0.4 s) only the unscaled callback has fired and after
            // eight (0.8 s) both have.
            Time.timeScale = 0.5f;
            try
            {
                SupportBehavior.inst.AddCbAfter(0.35f, scaled);
                SupportBehavior.inst.AddCbAfter(0.35f, unscaled, true);
                SupportBehavior.inst.AddCbAfter(0.1f, removed);
                // A callback removed before it is due never fires, and m_cbs is empty once the
                // others have run.
                SupportBehavior.StaticRemoveCb(removed);
                Game.Step(4);
                Assert.Equal(new[] { "unscaled" }, fired);
                Game.Step(4);
                Assert.Equal(new[] { "unscaled", "scaled" }, fired);
            }
            finally
            {
                Time.timeScale = 1f;
                SupportBehavior.RemoveUpdateAction(update);
                SupportBehavior.RemoveFixedUpdateAction(fixedUpdate);
                SupportBehavior.RemoveLateUpdateAction(lateUpdate);
            }
            Assert.Equal(new[] { 8, 8, 8 }, new[] { updates, fixedUpdates, lateUpdates });
            Assert.Empty(SupportBehavior.inst.m_cbs);
        }

        [Fact]
        public void ABallFliesAnArcToItsTargetAndStaysThere()
        {
            var ball = new GameObject("Ball").AddComponent<BallCom>();
            // With gravity -10, falling from y 0 to -1 in 1 s needs an upward start speed of 4,
            // which gives the arc in the comment below.
            ball.GRAVITY = -10f;
            ball.FlyTo(new Vector3(4, -1, 2), 1f);
            // Five frames of 0.1 s reach t = 0.5 of the 1 s flight.
            Game.Step(5);
            // Half way along its arc, y = 4t - 5t², where its path puts it.
            var mid = ball.transform.localPosition;
            // x and z move evenly, 4·0.5 and 2·0.5; y is 4·0.5 - 5·0.25 = 0.75.
            Assert.Equal(2f, mid.x, 3);
            Assert.Equal(0.75f, mid.y, 3);
            Assert.Equal(1f, mid.z, 3);
            Assert.Equal(mid.y, ball.m_currentPath.GetPointAt(ball.GetCurrentTime()).y, 3);
            Assert.InRange(ball.GetRadarPercent(), 0.45f, 0.55f);
            // Downhill, y -0.45 comes at 0.9 s on the path, not before it started.
            Assert.Equal(0.9f, ball.GetTimeAtY(-0.45f), 3);
            // Ten more frames pass the end of the 1 s flight; the ball sits exactly on the target
            // and further frames leave it there.
            Game.Step(10);
            var end = ball.transform.localPosition;
            Assert.Equal(new Vector3(4, -1, 2), end);
            Game.Step(3);
            Assert.Equal(end, ball.transform.localPosition);
            UnityEngine.Object.Destroy(ball.gameObject);
        }

        [Fact]
        public void ABallisticPathReachesItsEndAtItsTimeThroughItsApexAndACurveBendsToItsMiddle()
        {
            // The asserted points fit y = 10t - 5t² over the 2 s flight: apex 5 at t = 1 above the
            // ground midpoint (2, 1), and y = 3.75 at t = 0.5.
            var path = new Radar(Vector3.zero, new Vector3(4, 0, 2), 2f);
            Assert.Equal(new Vector3(4, 0, 2), path.GetPointAt(2f));
            Assert.Equal(new Vector3(2, 5, 1), path.GetVertex());
            Assert.Equal(0.5f, path.GetSecAroundY(3.75f), 4);
            Assert.Equal(3.75f, path.GetPointAroundY(3.75f).y, 4);
            // z reaches 1 at t = 1, which is also the apex.
            Assert.Equal(new Vector3(2, 5, 1), path.GetPointAroundZ(1f));
            Assert.Equal(9.75f, path.GetSpeedAt(0f).y, 3);
            // A quadratic Bezier at half its 2 s duration is 0.25·P0 + 0.5·P1 + 0.25·P2 = (1, 1,
            // 0).
            Assert.Equal(new Vector3(1, 1, 0), new Bezier(Vector3.zero, new Vector3(1, 2, 0), new Vector3(2, 0, 0), 2f).GetPointAt(1f));
        }

        [Fact]
        public void BigNumbersMultiplyByFractionsDivideToFloatsAndNumbersShortenBelowTheThreshold()
        {
            var n = new BigInteger(1000);
            // 1000 times 0.1f comes out exactly 100.
            Assert.Equal(new BigInteger(2500), n.Mutifloat(2.5f));
            Assert.Equal(new BigInteger(100), n.Mutifloat(0.1f));
            Assert.Equal(new BigInteger(1250), n.MutiDouble("1.25"));
            Assert.Equal(new BigInteger(24690000), new BigInteger(12345).MutiDouble("2e3"));
            // 12345 × 0.0015 = 18.5175, and the fraction is dropped, giving 18.
            Assert.Equal(new BigInteger(18), new BigInteger(12345).MutiDouble("1.5e-3"));
            // The product must be exactly 3·10^30, an integer far above the point where doubles
            // still hold every integer.
            Assert.Equal(BigInteger.Pow(10, 30) * 3, new BigInteger(2).MutiDouble("1.5e30"));
            Assert.Equal(new BigInteger(1100000000), new BigInteger(1000000).MutiDouble("1.1e3"));
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // Under de-DE the comma is the decimal separator, yet "1.25" and "2.5e-1" must still
            // parse with a dot, so parsing does not follow the current culture.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(new BigInteger(1250), n.MutiDouble("1.25"));
                Assert.Equal(new BigInteger(250), n.MutiDouble("2.5e-1"));
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(2.5f, new BigInteger(10).DivideToFloat(new BigInteger(4)));
            Assert.Equal(5f, new BigInteger(10).DivideToFloat(new BigInteger(2)));
            Assert.Equal(new BigInteger(1000), 10f.PowBigInt(3));

            // Values this small keep all their digits; the second argument of parseInt sets two
            // decimals, and parseLong shows one.
            Assert.Equal("999.5", ShortScaleString.parseDouble(999.5));
            Assert.Equal("-12.00", ShortScaleString.parseInt(-12, 2));
            Assert.Equal("12.0", ShortScaleString.parseLong(12));
            var go = new GameObject("ShortScale");
            var input = new GameObject("Input").AddComponent<InputField>();
            var output = new GameObject("Output").AddComponent<Text>();
            var example = go.AddComponent<ShortScaleExample>();
            example.inputTarget = input;
            example.outputTarget = output;
            // After one frame a numeric input is written out with two decimals; text that is not a
            // number leaves the last output in place.
            input.text = "42.5";
            Game.Step();
            Assert.Equal("42.50", output.text);
            input.text = "many";
            Game.Step();
            Assert.Equal("42.50", output.text);
            UnityEngine.Object.Destroy(go);
        }

        [Fact]
        public void RandomPicksKeepToTheirRules()
        {
            // Twenty rounds check that each rule holds on repeated draws, not just once.
            for (int i = 0; i < 20; i++)
            {
                // A weight of 0 means "a" can never be picked.
                Assert.Equal("b", RandomUtils.GetRand(new Dictionary<object, float> { { "a", 0f }, { "b", 3f } }));
                var picks = RandomUtils.GetRandEnums(2, new List<int> { 1, 2, 3 });
                Assert.NotEqual(picks[0], picks[1]);
                Assert.Equal(2, RandomUtils.GetRandExcept(new List<int> { 1, 2 }, 1));
                Assert.Contains(RandomUtils.GetRandomSign(), new[] { -1f, 1f });
                var onLine = RandomUtils.GetRandomVector3InLine(Vector3.zero, new Vector3(2, 0, 4));
                // Points on the segment from the origin to (2, 0, 4) have z = 2x.
                Assert.Equal(onLine.x * 2, onLine.z, 4);
                var inCircle = RandomUtils.GetRandomVector3InCircle(new Vector3(1, 5, 1), 2f);
                // Points in the circle keep the centre's height and lie within the radius plus a
                // small float margin.
                Assert.Equal(5f, inCircle.y);
                Assert.True((inCircle - new Vector3(1, 5, 1)).magnitude <= 2.001f);
                Assert.Equal(1, ToolUtils.GetRandomIndex(new List<float> { 0f, 1f }));
                Assert.InRange(ToolUtils.randDouble(100.0), 0.0, 100.0);
            }
            var visited = new List<int>();
            // Returning false lets the walk go on, so every item is visited once in some order;
            // sorting takes the order out of the check.
            RandomUtils.RandomForeach(new List<int> { 1, 2, 3 }, x => { visited.Add(x); return false; });
            visited.Sort();
            Assert.Equal(new[] { 1, 2, 3 }, visited);
        }

        [Fact]
        public void AForcedCrashBringsTheCategoryDown()
        {
            // Crash throws here, and the exception carries the category it was given.
            var crash = Assert.Throws<ForcedCrashException>(() => ForceCrashUtils.Crash(ForcedCrashCategory.Abort));
            Assert.Equal(ForcedCrashCategory.Abort, crash.category);
        }
    }
}

/*
 * Tests the game's UI widgets and time helpers on the shared game, 0.1 s of real time per stepped
 * frame. Each test builds its widget from bare GameObjects or opens it through Mgr.uiMgr, steps
 * frames and checks what shows. Widgets whose fields must be set before they wake are built on
 * inactive objects and switched on afterwards. Global state that a test touches, such as
 * Time.timeScale, event listeners and the current day, is put back in finally blocks so later
 * tests in the collection start clean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PririTo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class WidgetTests
    {
        readonly Game game;

        public WidgetTests(Game game) => this.game = game;

        static Transform UIRoot => Mgr.uiMgr.GetUIRoot().transform;

        /// <summary>
        /// Components added to an inactive object get no Awake or OnEnable until it is switched on,
        /// so the test can set their fields first.
        /// </summary>
        static GameObject Inactive(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        [Fact]
        public void AToastFadesInUnderTheUIRootAndIsGoneAfterItsTime()
        {
            TipPanel.Show("Saved");
            // The toast just shown is the newest child of the UI root.
            var toast = UIRoot.GetChild(UIRoot.childCount - 1).gameObject;
            var com = toast.GetComponent<TipPanelCom>();
            Assert.Equal("Saved", com.InfoTxt.text);
            // The text starts transparent and is opaque after 4 frames (0.4 s); the toast is still
            // there at 2.4 s and gone by 2.8 s, which Unity's == null detects for destroyed
            // objects.
            Assert.Equal(0f, com.InfoTxt.color.a);
            Game.Step(4);
            Assert.Equal(1f, com.InfoTxt.color.a, 3);
            Game.Step(20);
            Assert.True(toast != null);
            Game.Step(4);
            Assert.True(toast == null);

            // A second argument of 1 makes this toast slide; after 11 frames it sits 0.23 of the
            // screen height below the centre, and 10 frames later it is gone.
            TipPanel.Show("Sliding", 1f);
            var slide = UIRoot.GetChild(UIRoot.childCount - 1);
            Game.Step(11);
            Assert.Equal(-0.23f * Screen.height, slide.localPosition.y, 1);
            Game.Step(10);
            Assert.True(slide == null);
        }

        [Fact]
        public void APopUpShowsItsTextReplacesAnOpenOneAndClosesAfterTwoSeconds()
        {
            // One replaced before its view comes leaves no view behind.
            PromptPopPanel.ShowStr("zero");
            PromptPopPanel.ShowStr("first");
            // The pop-up's view loads a few frames after ShowStr, so its Get returns no view until
            // then.
            Game.StepUntil(() => Mgr.uiMgr.Get<PromptPopPanel>()?.m_panel != null);
            var first = Mgr.uiMgr.Get<PromptPopPanel>();
            Assert.Equal("first", first.m_panel.TipsTextTxt.text);
            // 1.1 s have passed, so the first pop-up's two seconds would end 0.9 s later.
            Game.Step(11);

            PromptPopPanel.ShowStr("second");
            Game.StepUntil(() => Mgr.uiMgr.Get<PromptPopPanel>()?.m_panel != null);
            // The replaced pop-up is destroyed and only one view is left under the root.
            Assert.True(first.gameObject == null);
            Assert.Single(UIRoot.GetComponentsInChildren<PromptPopPanelCom>());
            // The first one's time is up, not the second's.
            Game.Step(12);
            // By now more than 2.3 s have passed since the first pop-up and at least 1.2 s since
            // the second; nine more frames take the second past its two seconds and it closes.
            Assert.Equal("second", Mgr.uiMgr.Get<PromptPopPanel>().m_panel.TipsTextTxt.text);
            Game.Step(9);
            Assert.Null(Mgr.uiMgr.Get<PromptPopPanel>());
        }

        [Fact]
        public void TheRedDotsAreLookedAtWhenTheMainScreenOpensAndWhenTheManagerScreenGoesBack()
        {
            var undo = new List<Action>();
            // Listen records the arguments of each raise of an event and adds its unsubscribe to
            // undo, which the finally block runs.
            var manager = Game.Listen(Events.ManagerRecend, undo);
            var shop = Game.Listen(Events.ShopRecend, undo);
            var map = Game.Listen(Events.RedPointCtrl, undo);
            var seat = Game.Listen(Events.InspectRedPoint, undo);
            // Clearing the job's red point lets the last check show that returning from the
            // manager screen sets it.
            Job.instance.redPoint = false;
            try
            {
                // Opening a new player's main screen raises each of the first three events exactly
                // once and the seat event not at all.
                using (game.NewPlayer())
                {
                    // No manager, the shop's offline manager to be had for an ad, the first
                    // chapter's map reward not reached on day 0, nothing made yet.
                    Assert.Equal(new object[] { false, "" }, Assert.Single(manager));
                    Assert.Equal(new object[] { true, "" }, Assert.Single(shop));
                    Assert.Equal(new object[] { false, "Map" }, Assert.Single(map));
                    Assert.Empty(seat);

                    // Nothing in the game hires a manager yet: one is written in.
                    DataStatic.player.playerInfo.managers.Add(new ManagerInfo { id = 1, isUnlocked = true });
                    var offer = Mgr.uiMgr.Add<OfflineManagerPanel>();
                    Game.StepUntil(() => offer.m_panel != null);
                    offer.m_panel.BuyBtn.onClick.Invoke();
                    offer.m_panel.BuyBtn.onClick.Invoke();
                    // Day 1 reaches the map reward that day 0 did not, so the map dot turns on
                    // when the manager screen goes back.
                    DataStatic.currentDay = 1;
                    var managers = Mgr.uiMgr.Add<ManagerPanel>();
                    Game.StepUntil(() => managers.m_panel != null);
                    // Closing the manager screen raises the events again with the new state: a
                    // manager owned, the offer taken, the map reward reached and the job's red
                    // point set.
                    managers.m_panel.CloseBtn.onClick.Invoke();
                    Assert.Equal(new object[] { true, "" }, manager.Last());
                    Assert.Equal(new object[] { false, "" }, shop.Last());
                    Assert.Equal(new object[] { true, "Map" }, map.Last());
                    Assert.True(Job.instance.redPoint);
                }
            }
            finally
            {
                // The day and the listeners are put back even when an assertion fails.
                DataStatic.currentDay = 0;
                undo.ForEach(u => u());
            }
        }

        [Fact]
        public void CoinsFlyOneAfterAnotherAndAreDestroyedWhereTheyLand()
        {
            var coin = new GameObject("Coin");
            bool started = false;
            Game.Step();
            // Three coins fly from the origin to (300, 500); only the first exists at once.
            ResourceAnimEffCom.CreateResourceEffect(() => started = true, coin, Vector3.zero, new Vector3(300, 500, 0), 3);
            // Coins are counted by their clone name among the children of the UI root.
            Func<int> flying = () => Enumerable.Range(0, UIRoot.childCount).Count(i => UIRoot.GetChild(i).name == "Coin(Clone)");
            Assert.Equal(1, flying());
            // Coins start a fraction of a real second apart, before the first lands.
            for (int i = 0; i < 300 && !started; i++)
            {
                System.Threading.Thread.Sleep(5);
                EngineLoop.Step(0.005f);
            }
            Assert.True(started);
            Assert.Equal(3, flying());
            // Each coin is destroyed where it lands, so the count falls to zero.
            Game.StepUntil(() => flying() == 0);
        }

        [Fact]
        public void BulletTimeSlowsTimeToItsTargetAndEndsTwoSecondsOn()
        {
            bool done = false;
            try
            {
                // One frame takes the scale from 1 to 0.9, and five more reach the 0.5 target and
                // hold it there while the effect is running.
                TimeScaleTweenCom.ChangeTimeScale(0.5f, 20f, () => done = true);
                Game.Step();
                Assert.Equal(0.9f, Time.timeScale, 3);
                Game.Step(5);
                Assert.Equal(0.5f, Time.timeScale, 3);
                Assert.True(TimeScaleTweenCom.IsTimeScaleing());
                // Within 60 frames the effect ends, the running flag clears and the slow-down
                // sound is silent again.
                Game.StepUntil(() => done, 60);
                Assert.False(TimeScaleTweenCom.IsTimeScaleing());
                Assert.Equal(0f, Mgr.audioMgr.SlowDown.volume);

                // Frozen time ends too.
                done = false;
                TimeScaleTweenCom.ChangeTimeScale(0f, 20f, () => done = true);
                Game.StepUntil(() => done, 60);
                Assert.False(TimeScaleTweenCom.IsTimeScaleing());
            }
            finally
            {
                // The scale is reset even if the effect never ends.
                Time.timeScale = 1f;
            }
        }

        [Fact]
        public void ClocksCountAppGameAndEnemyTimeAndPausingStopsTheGameScale()
        {
            var clocks = TimeScaleStatic.inst;
            clocks.SetEnemyTimeScale(2f);
            Game.Step();
            // At timeScale 0.5 two frames are 0.2 s of app time and 0.1 s of game time; enemy
            // time, scaled again by 2, comes to 0.2 s.
            float app = clocks.GetAppTime(), game = clocks.GetGameTime(), enemy = clocks.GetEnemyTime();
            Time.timeScale = 0.5f;
            try { Game.Step(2); }
            finally { Time.timeScale = 1f; }
            Assert.Equal(0.2f, clocks.GetAppTime() - app, 4);
            Assert.Equal(0.1f, clocks.GetGameTime() - game, 4);
            Assert.Equal(0.2f, clocks.GetEnemyTime() - enemy, 4);

            // While the game is paused, game time and its delta stay still and SetGameTimeScale
            // has no effect: the scale reads 0.
            TimeScaleStatic.PauseGame();
            game = clocks.GetGameTime();
            Game.Step();
            Assert.Equal((game, 0f), (clocks.GetGameTime(), clocks.GetGameTimeDeltaTime()));
            clocks.SetGameTimeScale(2f);
            Assert.True(TimeScaleStatic.IsGamePause());
            Assert.Equal(0f, clocks.GetGameTimeScale());
            // After resuming, the scale of 2 holds, and one frame at 2 adds 0.2 s to the game time
            // read at the pause.
            TimeScaleStatic.ResumeGame();
            clocks.SetGameTimeScale(2f);
            Assert.Equal(2f, clocks.GetGameTimeScale());
            Game.Step();
            clocks.SetGameTimeScale(1f);
            Assert.Equal(0.2f, clocks.GetGameTime() - game, 4);
        }

        [Fact]
        public void ALongPressButtonClickCallsItsMethodAndPlaysItsSound()
        {
            var button = new GameObject("Long").AddComponent<LongPressButton>();
            int calls = 0;
            button.MethodCallBack = new UnityEngine.Events.UnityEvent();
            button.MethodCallBack.AddListener(() => calls++);
            button.AudioNameStr = "click";
            // A click calls MethodCallBack and plays the clip named by AudioNameStr on an
            // AudioSource of the [Audio] object.
            button.OnPointerClick(null);
            Assert.Equal(1, calls);
            Assert.Contains(GameObject.Find("[Audio]").GetComponents<AudioSource>(), s => s.clip != null && s.clip.name == "click" && s.isPlaying);
            UnityEngine.Object.Destroy(button.gameObject);
        }

        [Fact]
        public void AMultiClickButtonFiresOnceATapAndHeldRepeatsAtAShrinkingGap()
        {
            var go = new GameObject("Multi");
            // bg and clickEff must be set before the button runs; effects are counted from the
            // "play eff" log line.
            var trigger = go.AddComponent<UGUIEventTriggerCom>();
            var animator = go.AddComponent<Animator>();
            var button = go.AddComponent<UIMultiClickButton>();
            button.bg = new GameObject("bg").AddComponent<Image>();
            button.clickEff = new GameObject("eff").AddComponent<ParticleSystem>();
            int calls = 0, effects = 0;
            button.SetCallback(() => calls++);
            Application.LogCallback log = (text, stack, type) => { if (text == "play eff") effects++; };
            Application.logMessageReceived += log;
            try
            {
                // A quick tap fires once, on the press; five frames later the one effect has
                // played and bg is enabled again.
                Game.Step(2);
                trigger.OnPointerDown(null);
                trigger.OnPointerUp(null);
                Assert.Equal(1, calls);
                Game.Step(5);
                Assert.Equal(1, effects);
                Assert.True(button.bg.enabled);

                // A press fires at once; its release does not fire again.
                trigger.OnPointerDown(null);
                Game.Step(2);
                trigger.OnPointerUp(null);
                Assert.Equal(2, calls);
                Game.Step(6);

                // After 0.4 s held only the press has fired, because the first repeat comes at 0.5
                // s; by 1.0 s the repeats at 0.5 s and 0.875 s bring the count to 5, and frame
                // timing may add a sixth.
                trigger.OnPointerDown(null);
                Game.Step(4);
                Assert.True(animator.GetBool("guideLongTap"));
                Assert.Equal(3, effects);
                Assert.Equal(3, calls);
                Game.Step(6);
                // The gap shrinks 0.5, 0.375, 0.28 ... down to 0.05: by now under a frame.
                Assert.InRange(effects, 5, 6);
                Assert.InRange(calls, 5, 6);
                Game.Step(14);
                // Once the gap is shorter than a frame, each frame adds exactly one call and one
                // effect.
                int held = effects, heldCalls = calls;
                Game.Step(3);
                Assert.Equal((held + 3, heldCalls + 3), (effects, calls));
                // The release fires nothing more and clears the long-tap flag.
                trigger.OnPointerUp(null);
                Assert.False(animator.GetBool("guideLongTap"));
                Assert.Equal(heldCalls + 3, calls);
                // The release ends the running effect: the bg is back.
                Assert.True(button.bg.enabled);

                // Without an animator a long tap ends as well.
                UnityEngine.Object.Destroy(animator);
                trigger.OnPointerDown(null);
                Game.Step(4);
                trigger.OnPointerUp(null);
                Assert.True(button.bg.enabled);
            }
            finally
            {
                Application.logMessageReceived -= log;
                UnityEngine.Object.Destroy(go);
            }
        }

        [Fact]
        public void ATabButtonTakesTheSelectedColourAndShowsItsTabAlone()
        {
            // Buttons and tabs are filled in before the object is switched on, so the component
            // finds them when it is enabled and marks the first button selected.
            var go = Inactive("Tabs");
            var tabsCom = go.AddComponent<TabColorAreaCom>();
            tabsCom.selectColor = Color.red;
            tabsCom.unSelectColor = Color.gray;
            tabsCom.buttons = new List<Button>();
            tabsCom.tabs = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                var b = new GameObject("Button" + i);
                b.AddComponent<Image>();
                tabsCom.buttons.Add(b.AddComponent<Button>());
                tabsCom.tabs.Add(new GameObject("Tab" + i));
            }
            go.SetActive(true);
            Assert.Equal(Color.red, tabsCom.buttons[0].image.color);
            // A click on the third button shows only its tab and gives only that button the
            // selected colour.
            tabsCom.buttons[2].OnPointerClick(null);
            Assert.Equal(new[] { false, false, true }, tabsCom.tabs.Select(t => t.activeSelf));
            Assert.Equal(new[] { Color.gray, Color.gray, Color.red }, tabsCom.buttons.Select(b => b.image.color));
        }

        [Fact]
        public void ASnappingListMovesToAnItemAndReportsEachNewCentreItem()
        {
            var go = Inactive("List");
            var scroll = go.AddComponent<ScrollRect>();
            scroll.content = new GameObject("Content").AddComponent<RectTransform>();
            for (int i = 0; i < 5; i++) new GameObject("Item" + i).transform.SetParent(scroll.content);
            var list = go.AddComponent<ScrollLimiterList>();
            var changes = new List<(int, int)>();
            // The callback receives the new centre index first and the old one second.
            list.onCenterItemChanged = (now, old) => changes.Add((now, old));
            go.SetActive(true);
            // Enabling the list switches the scroll to unrestricted movement.
            Assert.Equal(ScrollRect.MovementType.Unrestricted, scroll.movementType);

            bool arrived = false;
            // Reaching item 3 takes eight or nine frames; with five items, index 3 sits at 3/4 of
            // the normalized range, which gives 0.75.
            list.Select(3, () => arrived = true);
            Game.Step(7);
            Assert.False(arrived);
            Game.Step(2);
            Assert.True(arrived);
            Assert.Equal(0.75f, scroll.horizontalNormalizedPosition, 4);
            Assert.Equal(3, list.CenterIndex);
            Assert.Equal(3, list.GetCenterItem());
            // Moving from 0 to 3 passes each item in turn, so the first change is (1, 0) and the
            // last is (3, 2).
            Assert.Equal((1, 0), changes[0]);
            Assert.Equal((3, 2), changes.Last());
            UnityEngine.Object.Destroy(go);
        }
    }
}

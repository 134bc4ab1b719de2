/*
 * Runs the offline-time counter, the offline earnings panel, the exit panel's offline-manager
 * offer and the OffLineMan sprite helper. Pausing the engine stands in for the app losing focus:
 * the counter writes a UTC stamp file. Away overwrites that stamp to lie secondsAgo in the past,
 * so the next unpause is seen as a return after that long. Tests that change the player work on
 * game.NewPlayer() and dispose it. Each test removes its log and event hooks and closes any
 * offline panel left open.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class OfflineTests
    {
        /// <summary>
        /// The shared game, given to the constructor by xUnit's collection fixture for the "game"
        /// collection.
        /// </summary>
        readonly Game game;

        public OfflineTests(Game game)
        {
            this.game = game;
        }

        /// <summary>
        /// Path of the file the counter keeps its time stamp in.
        /// </summary>
        static string Stamp => PathUtils.GetPath_SaveFile_Time();

        /// <summary>The phone goes away: the counter writes its stamp, which is then made secondsAgo old.</summary>
        static void Away(int secondsAgo)
        {
            // The pause comes first, so the counter's own write lands before this one and cannot
            // replace it.
            EngineLoop.Pause(true);
            // Written in the counter's fixed format in UTC; the next tests read it back the same
            // way.
            File.WriteAllText(Stamp, DateTime.UtcNow.AddSeconds(-secondsAgo).ToString("yyyy-MM-dd HH:mm:ss"));
        }

        static T Loaded<T>(T ui) where T : PririTo.UIObject
        {
            // Steps frames until the panel's gameObject exists, since a panel fetched with Get may
            // still be loading.
            Game.StepUntil(() => ui.gameObject != null);
            return ui;
        }

        [Fact]
        public void BackAfterMoreThanTenMinutesPaysTheSecondsBeyondInGoldOpensTheEarningsAndItsCloseRefreshes()
        {
            var newPlayer = game.NewPlayer();
            var player = DataStatic.player.playerInfo;
            var chapters = player.chapters;
            var chapter = DataStatic.player.CurrentChapter();
            var logs = new List<string>();
            Application.LogCallback log = (text, stack, type) => logs.Add(text);
            Application.logMessageReceived += log;
            try
            {
                // Losing focus writes the time; gold is paid only where there is a chapter.
                File.Delete(Stamp);
                EngineLoop.Pause(true);
                // With no stamp file, a pause writes one holding the current UTC time, read here
                // with a Z suffix, and it must be within 5 s of now.
                Assert.InRange((DateTime.UtcNow - DateTime.Parse(File.ReadAllText(Stamp) + "Z").ToUniversalTime()).TotalSeconds, 0, 5);
                EngineLoop.Pause(false);
                // Chapters are removed only for this return; the saved list is put back before the
                // next one.
                player.chapters = null;
                Away(1000);
                EngineLoop.Pause(false);
                Assert.Null(Mgr.uiMgr.Get<OfflinePanel>());

                player.chapters = chapters;
                // 500 s is under the ten minutes, so money stays at the new player's 1000 and no
                // panel opens.
                Away(500);
                EngineLoop.Pause(false);
                Assert.Equal(1000, chapter.GetMoney());
                Assert.Null(Mgr.uiMgr.Get<OfflinePanel>());

                // 1000 s away is 400 s past 600, paid as 400 gold: 1000 + 400 = 1400. The log
                // reports both the gold and the 1000 s away.
                Away(1000);
                EngineLoop.Pause(false);
                Assert.Equal(1400, chapter.GetMoney());
                Assert.Contains("统计：earn 400 gold ReasonsLate leftTime1000", logs);
                var panel = Loaded(Mgr.uiMgr.Get<OfflinePanel>());
                Assert.Equal("400", panel.m_panel.MoneyNumTxt.text);
                // Continue closes the panel and leaves audio unpaused; the main panel's gold text
                // already reads 1400, and a vibrate log is expected.
                panel.m_panel.continueBtn.onClick.Invoke();
                Assert.Null(Mgr.uiMgr.Get<OfflinePanel>());
                Assert.False(AudioListener.pause);
                Assert.Equal("1400", UnityEngine.Object.FindObjectOfType<MainPanelCom>().goldTrans.GetComponentInChildren<Text>().text);
                Assert.Contains("Handheld.Vibrate", logs);
                // A second long return opens the panel again, and its close button likewise leaves
                // audio unpaused.
                Away(1000);
                EngineLoop.Pause(false);
                Loaded(Mgr.uiMgr.Get<OfflinePanel>()).m_panel.CloseBtn.onClick.Invoke();
                Assert.Null(Mgr.uiMgr.Get<OfflinePanel>());
                Assert.False(AudioListener.pause);

                // The stamp is also kept every 30 s.
                File.Delete(Stamp);
                Game.Step(301);
                Assert.True(File.Exists(Stamp));
            }
            finally
            {
                Application.logMessageReceived -= log;
                // Reset in case a failed assertion left audio paused.
                AudioListener.pause = false;
                Mgr.uiMgr.Close<OfflinePanel>();
                newPlayer.Dispose();
            }
        }

        [Fact]
        public void TheTimeAwayIsPaidOnceAndItsStampReadsTheSameOnAnyCalendar()
        {
            var newPlayer = game.NewPlayer();
            var chapter = DataStatic.player.CurrentChapter();
            var culture = CultureInfo.CurrentCulture;
            try
            {
                // The focus the game gets as it starts, after the start paid, pays nothing more.
                Away(1000);
                EngineLoop.Pause(false);
                var paid = chapter.GetMoney();
                // SendMessage calls the counter's OnApplicationFocus directly, as the engine does
                // when focus returns.
                GameObject.Find("OfflineTimeCounter").SendMessage("OnApplicationFocus", true);
                Assert.Equal(paid, chapter.GetMoney());

                // The Thai culture's default calendar is the Buddhist one, yet the stamp must
                // still parse as Gregorian time with the invariant culture and lie within 5 s of
                // now.
                CultureInfo.CurrentCulture = new CultureInfo("th-TH");
                EngineLoop.Pause(true);
                CultureInfo.CurrentCulture = culture;
                var stamp = DateTime.ParseExact(File.ReadAllText(Stamp), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                Assert.InRange((DateTime.UtcNow - stamp).TotalSeconds, 0, 5);
                EngineLoop.Pause(false);
            }
            finally
            {
                // Put back in case an assertion failed while the Thai culture was current.
                CultureInfo.CurrentCulture = culture;
                Mgr.uiMgr.Close<OfflinePanel>();
                newPlayer.Dispose();
            }
        }

        [Fact]
        public void TheExitOfferSellsTheOfflineManagerForARewardedAdAndCancelOrCloseCloseIt()
        {
            var logs = new List<string>();
            Application.LogCallback log = (text, stack, type) => logs.Add(text);
            int shown = 0;
            // Counts raises of UpdateIndGoldShow; a completed purchase must raise it exactly once.
            Action gold = () => shown++;
            Application.logMessageReceived += log;
            AppEntry.Evt.AddListener(Events.UpdateIndGoldShow, gold);
            try
            {
                var exit = Loaded(Mgr.uiMgr.Add<ExitPanel>());
                // Clicking the offline-man extend area opens OfflineManagerPanel; null is passed
                // as the pointer data.
                exit.m_panel.OfflineMan_Extend.OnPointerClick(null);
                var offer = Loaded(Mgr.uiMgr.Get<OfflineManagerPanel>());
                var p = offer.m_panel;
                Assert.Equal(("Shop_OfflineMan x1", "1"), (p.BtnTitleTxt.text, p.CostTxt.text));

                // No ad is loaded yet: nothing is given, and one loads.
                p.BuyBtn.onClick.Invoke();
                Assert.False(DataStatic.shop.shopInfo.hasOfflineManager);
                Assert.Same(offer, Mgr.uiMgr.Get<OfflineManagerPanel>());
                // The second press finds the ad the first one loaded. It grants the offline
                // manager, raises the gold update once, logs the purchase and the ad success, and
                // closes the offer.
                p.BuyBtn.onClick.Invoke();
                Assert.True(DataStatic.shop.shopInfo.hasOfflineManager);
                Assert.Equal(1, shown);
                Assert.Contains("统计：buy 1 ind True  1", logs);
                Assert.Contains("统计：adsuccess {\"location\":\"offlineman\"}", logs);
                Assert.Null(Mgr.uiMgr.Get<OfflineManagerPanel>());

                // Cancel and Close are each checked on a fresh panel; neither grants anything, so
                // shown stays at 1.
                foreach (Func<OfflineManagerPanelCom, Button> button in new Func<OfflineManagerPanelCom, Button>[] { c => c.CancelBtn, c => c.CloseBtn })
                {
                    offer = Loaded(Mgr.uiMgr.Add<OfflineManagerPanel>());
                    button(offer.m_panel).onClick.Invoke();
                    Assert.Null(Mgr.uiMgr.Get<OfflineManagerPanel>());
                }
                Assert.Equal(1, shown);
            }
            finally
            {
                Application.logMessageReceived -= log;
                AppEntry.Evt.RemoveListener(Events.UpdateIndGoldShow, gold);
                // Clears the bought flag and saves it, so the purchase does not carry into later
                // tests.
                DataStatic.shop.shopInfo.hasOfflineManager = false;
                DataStatic.shop.Save();
            }
        }

        [Fact]
        public void TheOfflineManPutsItsSidesAboveItsBodyAndFadesItsSpritesFromItsColourStoppingEarlierFades()
        {
            var go = new GameObject("OffLineMan");
            try
            {
                // The MeshRenderer's material colour gives the RGB the sprites fade with.
                go.AddComponent<MeshRenderer>().material.color = new Color(1f, 0.5f, 0.25f);
                var man = go.AddComponent<OffLineMan>();
                SpriteRenderer Sprite(string name)
                {
                    var child = new GameObject(name);
                    child.transform.SetParent(go.transform);
                    return child.AddComponent<SpriteRenderer>();
                }
                man.Left = Sprite("Left");
                man.Right = Sprite("Right");
                man.Body = Sprite("Body");

                // The sides sort one above the given order and the body at it.
                man.SetOrderLayer(10);
                Assert.Equal((11, 11, 10), (man.Left.sortingOrder, man.Right.sortingOrder, man.Body.sortingOrder));

                // A fade from 0 to 1 over 10 sets the body to the material's RGB with alpha 0 at
                // once; one frame later a side is only partly visible.
                man.AnimAlpha(0f, 1f, 10f);
                Assert.Equal(new Color(1f, 0.5f, 0.25f, 0f), man.Body.color);
                Game.Step();
                Assert.InRange(man.Left.color.a, 0.01f, 0.5f);
                // A new fade from 1 to 0 over 0.5 replaces the first. Alpha jumps to 1, and ten
                // frames later all three sprites are at 0, so the earlier fade no longer raises
                // them.
                man.AnimAlpha(1f, 0f, 0.5f);
                Assert.Equal(1f, man.Right.color.a);
                Game.Step(10);
                Assert.Equal(new[] { 0f, 0f, 0f }, new[] { man.Left.color.a, man.Right.color.a, man.Body.color.a });
            }
            finally
            {
                // Destroyed and then stepped, since Unity removes the object at the end of the
                // frame.
                UnityEngine.Object.Destroy(go);
                Game.Step();
            }
        }
    }
}

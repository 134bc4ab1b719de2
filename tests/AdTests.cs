/*
 * Drives the ad flows against the running game: the ad manager's preload and show calls, and the
 * no-ads, double-profit and interstitial panels opened through the UI manager. Each panel test
 * opens its panel with Open, which steps frames until the UI manager holds it. It then presses the
 * panel's buttons by calling OnPointerClick with null and checks what reached the app event bus,
 * the log or the audio sources. Listeners, the Heard recorder and changed statics (store paid
 * flag, no-ads state, cool-down, tracking switch) are set up inside try and undone in finally,
 * because every test shares one game.
 */
using System;
using System.Collections.Generic;
using PririTo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one at a time, which these tests need because they share
    /// the game's static state.
    /// </summary>
    [Collection("game")]
    public class AdTests
    {
        /// <summary>The sounds playing at each frame's end, before the finished ones are taken away.</summary>
        class Heard : MonoBehaviour
        {
            public readonly List<string> sounds = new List<string>();

            /// <summary>
            /// Runs after the frame's Update calls, so sounds started in that frame are already
            /// playing; a clip is added once for each frame it plays, so the checks use Contains.
            /// </summary>
            void LateUpdate()
            {
                foreach (var s in GameObject.Find("[Audio]").GetComponents<AudioSource>())
                    if (s.clip != null && s.isPlaying) sounds.Add(s.clip.name);
            }
        }

        /// <summary>
        /// Panels appear over several frames, so the game is stepped until the UI manager holds a T
        /// whose gameObject exists, and that instance is returned.
        /// </summary>
        static T Open<T>(Action open) where T : UIObject
        {
            open();
            Game.StepUntil(() => Mgr.uiMgr.Get<T>()?.gameObject != null);
            return Mgr.uiMgr.Get<T>();
        }

        [Fact]
        public void TheAdServiceStartsInTheChainAndShowsRewardedVideosAndInterstitials()
        {
            var ads = Mgr.adMgr;
            Assert.Contains(ads, Mgr.inst.mgrList);
            Assert.True(ads.IsInited());
            // The rewarded interstitial is ready from start-up, with no preload call.
            Assert.True(ads.IsRewardADReady(ADManager.REWARDED_INTERSTITIAL));

            var reports = new List<string>();
            Assert.False(ads.IsRewardADReady("test_video"));
            ads.PreloadRewardVideo("test_video");
            Assert.True(ads.IsRewardADReady("test_video"));
            // The callbacks run before ShowRewardVideoAD returns, so reports holds the reward and
            // then the close by the next assert.
            ads.ShowRewardVideoAD("test_video", r => reports.Add("reward " + r), () => reports.Add("close"));
            ads.PreloadInterstitial("test_interstitial");
            Assert.True(ads.IsInterstitialADReady("test_interstitial"));
            ads.ShowInterstitialAD("test_interstitial", () => reports.Add("interstitial close"));
            Assert.Equal(new[] { "reward True", "close", "interstitial close" }, reports);

            // With none loaded there is no reward, and one loads for the next time.
            reports.Clear();
            ads.ShowRewardVideoAD("test_unloaded", r => reports.Add("reward " + r), () => reports.Add("close"));
            Assert.Equal(new[] { "reward False" }, reports);
            Assert.True(ads.IsRewardADReady("test_unloaded"));
        }

        [Fact]
        public void TheNoAdsOfferCountsDownAsksTheStoreAndRunsItsCallbackOnCancel()
        {
            int continued = 0, updates = 0;
            Action<object[]> update = args => updates++;
            // Counts how often UpdateNoAdShow fires; it stays 0 while the store answers unpaid.
            AppEntry.Evt.AddListener(Events.UpdateNoAdShow, update);
            try
            {
                var panel = Open<NoadPanel>(() => NoadPanel.ShowView(() => continued++));
                var time = panel.m_panel.LearnMoreBtn.transform.GetChild(1).GetComponent<Text>();
                // A time event with 5 writes "NO AD:5s" into the second child of the learn-more
                // button.
                AppEntry.Evt.FireEvent(Events.UpdateNoadBtnByTime, null, 5);
                Assert.Equal("NO AD:5s", time.text);

                // The store answers unpaid: the offer stands and the asker goes on.
                panel.m_panel.LearnMoreBtn.OnPointerClick(null);
                Assert.True(NoadPanel.CanShow);
                // The unpaid purchase ran the continue callback once and fired no UpdateNoAdShow.
                Assert.Equal((1, 0), (continued, updates));
                AppStore.paid = true;
                // Now the purchase succeeds: the offer is withdrawn, UpdateNoAdShow fires once,
                // hasNoAds is set, and continued stays at 1.
                panel.m_panel.LearnMoreBtn.OnPointerClick(null);
                Assert.False(NoadPanel.CanShow);
                Assert.Equal((1, 1), (continued, updates));
                Assert.True(DataStatic.shop.shopInfo.hasNoAds);

                panel.m_panel.CancelBtn.OnPointerClick(null);
                // Cancel runs the continue callback a second time and removes the panel.
                Assert.Equal(2, continued);
                Assert.Null(Mgr.uiMgr.Get<NoadPanel>());
                AppEntry.Evt.FireEvent(Events.UpdateNoadBtnByTime, null, 4);
                // The text stays at 5s, so the closed panel no longer listens for the time event.
                Assert.Equal("NO AD:5s", time.text);
                Game.Step();
            }
            finally
            {
                // Undoes the purchase and saves the shop, so the other tests see ads again.
                AppEntry.Evt.RemoveListener(Events.UpdateNoAdShow, update);
                AppStore.paid = false;
                NoadPanel.CanShow = true;
                DataStatic.shop.shopInfo.hasNoAds = false;
                DataStatic.shop.Save();
            }
        }

        [Fact]
        public void DoubleProfitShowsTheOneTimeAdThenTheRegularOneThenGrantsTheDoubleDirectly()
        {
            var earnings = new List<object>();
            var answers = new List<object>();
            int doubled = 0;
            Action<object[]> earning = args => earnings.Add(args[0]);
            Action<object[]> answer = args => answers.Add(args[0]);
            Action<object[]> yield = args => doubled++;
            AppEntry.Evt.AddListener(Events.OfflineEarning, earning);
            AppEntry.Evt.AddListener(Events.GetADCoolDownTime, answer);
            AppEntry.Evt.AddListener(Events.ReceiveDoubleYield, yield);
            var heard = new GameObject("Heard").AddComponent<Heard>();
            // Kept so that finally can put the cool-down back after it is set to 600.
            double cooldown = DataStatic.InsterCD;
            try
            {
                var panel = Open<DoubleProfitPanel>(() => Mgr.uiMgr.Add<DoubleProfitPanel>());
                Assert.Contains("sfx_ui_index_pop_up_window", heard.sounds);
                // The first confirm uses up the one-time rewarded interstitial.
                Assert.True(Mgr.adMgr.HasRewardedInterstitial1TimeToShow());
                panel.m_panel.ConfirmBtn.OnPointerClick(null);
                Assert.False(Mgr.adMgr.HasRewardedInterstitial1TimeToShow());
                panel.m_panel.ConfirmBtn.OnPointerClick(null);
                // The cool-down is set before the third confirm.
                DataStatic.InsterCD = 600;
                panel.m_panel.ConfirmBtn.OnPointerClick(null);
                Game.Step();
                Assert.Contains("sfx_ui_general_click_btn", heard.sounds);
                // After the three confirms, OfflineEarning fired with true three times,
                // GetADCoolDownTime answered true twice, one double yield was granted and the
                // panel closed.
                Assert.Equal(new object[] { true, true, true }, earnings);
                Assert.Equal(new object[] { true, true }, answers);
                Assert.Equal(1, doubled);
                Assert.Null(Mgr.uiMgr.Get<DoubleProfitPanel>());

                earnings.Clear();
                panel = Open<DoubleProfitPanel>(() => Mgr.uiMgr.Add<DoubleProfitPanel>());
                // A false cool-down answer while the panel is open, then Cancel, gives two false
                // earnings and closes the panel.
                AppEntry.Evt.FireEvent(Events.GetADCoolDownTime, false);
                panel.m_panel.CancelBtn.OnPointerClick(null);
                Assert.Equal(new object[] { false, false }, earnings);
                Assert.Null(Mgr.uiMgr.Get<DoubleProfitPanel>());
                panel = Open<DoubleProfitPanel>(() => Mgr.uiMgr.Add<DoubleProfitPanel>());
                panel.m_panel.CloseBtn.OnPointerClick(null);
                Assert.Null(Mgr.uiMgr.Get<DoubleProfitPanel>());
                // A closed offer no longer answers the cool-down.
                AppEntry.Evt.FireEvent(Events.GetADCoolDownTime, false);
                Assert.Equal(new object[] { false, false }, earnings);
                Game.Step();
            }
            finally
            {
                AppEntry.Evt.RemoveListener(Events.OfflineEarning, earning);
                AppEntry.Evt.RemoveListener(Events.GetADCoolDownTime, answer);
                AppEntry.Evt.RemoveListener(Events.ReceiveDoubleYield, yield);
                UnityEngine.Object.Destroy(heard.gameObject);
                DataStatic.InsterCD = cooldown;
            }
        }

        [Fact]
        public void TheInterstitialPopupShowsItsTextsAndAMaskTapRestoresTheFlagAndTracksOnce()
        {
            var logged = new List<string>();
            Application.LogCallback log = (text, stack, type) => logged.Add(text);
            Application.logMessageReceived += log;
            var heard = new GameObject("Heard").AddComponent<Heard>();
            // Switched on for this test and back to 0 in finally.
            ADConfig.CASUAL_M_POP_TRACKING = 1;
            try
            {
                var panel = Open<InterstitialADPanel>(() => InterstitialADPanel.OpenPanel(250));
                Assert.Equal("Ad Break", panel.m_panel.TitleTxt.text);
                Assert.Equal("Reward: 250", panel.m_panel.ContentTxt.text);
                Assert.Contains("FEVER", heard.sounds);
                // The flag is false while the popup is open, and the popup's transform is listed
                // in UIManager.adViews.
                Assert.False(Mgr.adMgr.interstitialADPanelShow);
                Assert.Contains(panel.m_tf, UIManager.adViews);

                panel.m_panel.MaskBtn.OnPointerClick(null);
                // The mask tap sets the flag back to true, closes the popup and removes it from
                // adViews.
                Assert.True(Mgr.adMgr.interstitialADPanelShow);
                Assert.Null(Mgr.uiMgr.Get<InterstitialADPanel>());
                Assert.DoesNotContain(panel.m_tf, UIManager.adViews);
                // Single asserts that exactly one log line has this text.
                Assert.Single(logged, l => l == "统计：interstitial_panel_cancel False");
                Game.Step();
            }
            finally
            {
                Application.logMessageReceived -= log;
                UnityEngine.Object.Destroy(heard.gameObject);
                ADConfig.CASUAL_M_POP_TRACKING = 0;
            }
        }
    }
}

/*
 * Drives the settings, rate-us and exit screens by calling their buttons' pointer handlers
 * directly. It then reads back the saved settings, PlayerPrefs, toasts, view objects and the Unity
 * log. KeepSettings snapshots the four saved toggles and the first-open mark, and returns a
 * closure that writes them back in finally, so each test can flip settings freely. It also sets
 * the first-open mark, so opening the settings screen does not replace the test's setup with
 * defaults. Store is the log line the game writes in place of opening the store page; the rating
 * tests count it.
 */
using System.Collections.Generic;
using System.Linq;
using PririTo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class SettingTests
    {
        /// <summary>
        /// Every store opening adds this exact line to the log, so its count is the number of times
        /// the store was opened.
        /// </summary>
        const string Store = "OpenURL market://details?id=com.DefaultCompany.Program";

        /// <summary>
        /// Waits for the GameObject rather than the view field, since these tests reach the panel
        /// through m_panel right after.
        /// </summary>
        static T Open<T>() where T : UIObject, new()
        {
            var ui = Mgr.uiMgr.Add<T>();
            Game.StepUntil(() => ui.gameObject != null);
            return ui;
        }

        /// <summary>
        /// Each toggle button shows its state through a child named Selected; active means that
        /// button matches the current setting.
        /// </summary>
        static bool Selected(Button button) => button.transform.Find("Selected").gameObject.activeSelf;

        /// <summary>
        /// Searches every live TipPanelCom, so a toast raised by an earlier step is still found
        /// while it exists.
        /// </summary>
        static bool Toast(string text) => Object.FindObjectsOfType<TipPanelCom>().Any(t => t.InfoTxt.text == text);

        /// <summary>The settings as they were, put back after a test (saved), and the first-open mark.</summary>
        static System.Action KeepSettings()
        {
            bool bgm = SaveStatic.GetSettinginfoBgm(), sound = SaveStatic.GetSettinginfoSound();
            bool vibrate = SaveStatic.GetSettinginfoVibrate(), shadow = SaveStatic.GetSettinginfoShadow();
            int first = PlayerPrefs.GetInt("checkfirst");
            // With the mark at 1 the settings screen treats itself as opened before and leaves the
            // saved toggles alone; the first-open test deletes the key to reach the other path.
            PlayerPrefs.SetInt("checkfirst", 1);
            return () =>
            {
                SaveStatic.SaveSettinginfoBgm(bgm);
                SaveStatic.SaveSettinginfoSound(sound);
                SaveStatic.SaveSettinginfoVibrate(vibrate);
                SaveStatic.SaveSettinginfoShadow(shadow);
                PlayerPrefs.SetInt("checkfirst", first);
                // Save writes PlayerPrefs to storage, so the restored values also hold across a
                // restart of the game fixture.
                PlayerPrefs.Save();
            };
        }

        [Fact]
        public void EitherButtonOfAPairFlipsItsSettingMarksTheButtonsAndTheSettingReachesTheSoundAndTheSave()
        {
            var restore = KeepSettings();
            // Sound is forced off before opening so its marks are known: On unselected, Off
            // selected. Music and vibration keep whatever was saved.
            SaveStatic.SaveSettinginfoSound(false);
            var panel = Open<SettingPanel>();
            var p = panel.m_panel;
            try
            {
                bool bgm = SaveStatic.GetSettinginfoBgm(), vibrate = SaveStatic.GetSettinginfoVibrate();
                // The expected marks pair each On button with its setting and each Off button with
                // the negation.
                Assert.Equal(new[] { bgm, !bgm, false, true, vibrate, !vibrate },
                    new[] { p.MusicOnBtn, p.MusicOffBtn, p.SoundOnBtn, p.SoundOffBtn, p.VibrationOnBtn, p.VibrationOffBtn }.Select(Selected));
                // The click flips the setting rather than setting it to off. With music saved on,
                // Off turns it off; with music saved off, the same click turns it on. The marks
                // swap with it.
                p.MusicOffBtn.OnPointerClick(null);
                Assert.Equal(!bgm, SaveStatic.GetSettinginfoBgm());
                Assert.Equal((!bgm, bgm), (Selected(p.MusicOnBtn), Selected(p.MusicOffBtn)));
                p.MusicOnBtn.OnPointerClick(null);
                Assert.Equal(bgm, SaveStatic.GetSettinginfoBgm());

                SaveStatic.SaveSettinginfoSound(true);
                SaveStatic.SaveSettinginfoVibrate(true);
                // Both settings were forced on, so SoundOn flips sound off and VibrationOff flips
                // vibration off, which shows either button of a pair flips.
                p.SoundOnBtn.OnPointerClick(null);
                p.VibrationOffBtn.OnPointerClick(null);
                Assert.Equal((false, true), (Selected(p.SoundOnBtn), Selected(p.SoundOffBtn)));
                Assert.Equal((false, true), (Selected(p.VibrationOnBtn), Selected(p.VibrationOffBtn)));
                // The vibration flip reaches VibrationUtils at once.
                Assert.False(VibrationUtils.vibrate);
                var audio = GameObject.Find("[Audio]");
                int sources = audio.GetComponents<AudioSource>().Length;
                // With sound off, PlaySound adds no AudioSource to the [Audio] object; an
                // unchanged count is how the test sees the sound was muted.
                Mgr.audioMgr.PlaySound("Coin", 1f);
                Assert.Equal(sources, audio.GetComponents<AudioSource>().Length);

                // A flip is saved: the settings read back from the save keep it.
                SaveStatic.LoadSettingInfo();
                Assert.Equal((false, false), (SaveStatic.GetSettinginfoSound(), SaveStatic.GetSettinginfoVibrate()));
                // The close button unregisters the screen at once.
                p.CloseBtn.OnPointerClick(null);
                Assert.Null(Mgr.uiMgr.Get<SettingPanel>());
            }
            finally
            {
                // Also runs when an assert failed before the close button was reached.
                Mgr.uiMgr.Close<SettingPanel>();
                restore();
            }
        }

        [Fact]
        public void TheFirstOpenWritesTheDefaultsAndLaterOpensZeroTheCoinWhenItsTwoCopiesDiffer()
        {
            var restore = KeepSettings();
            try
            {
                // With the mark gone, the next open takes the first-open path.
                PlayerPrefs.DeleteKey("checkfirst");
                SaveStatic.SaveSettinginfoSound(false);
                SaveStatic.SaveSettinginfoBgm(false);
                // The first open sets the mark to 1 and turns sound and music on, overriding the
                // false values saved just before.
                Open<SettingPanel>();
                Assert.Equal(1, PlayerPrefs.GetInt("checkfirst"));
                Assert.True(SaveStatic.GetSettinginfoSound() && SaveStatic.GetSettinginfoBgm());
                Mgr.uiMgr.Close<SettingPanel>();

                // On open the two coin copies are compared: equal copies (5 and 5) leave the coin
                // alone and raise no toast.
                PlayerPrefs.SetInt("coin", 5);
                PlayerPrefs.SetInt("coincoin", 5);
                Open<SettingPanel>();
                Mgr.uiMgr.Close<SettingPanel>();
                Assert.Equal(5, PlayerPrefs.GetInt("coin"));
                Assert.False(Toast("3.Do not try to cheat!"));

                // With copies of 5 and 7 the open zeroes coin and shows the cheat toast.
                PlayerPrefs.SetInt("coincoin", 7);
                Open<SettingPanel>();
                Mgr.uiMgr.Close<SettingPanel>();
                Assert.Equal(0, PlayerPrefs.GetInt("coin"));
                Assert.True(Toast("3.Do not try to cheat!"));
            }
            finally
            {
                PlayerPrefs.DeleteKey("coin");
                PlayerPrefs.DeleteKey("coincoin");
                restore();
                // Steps 30 frames so the closed screens finish their frames before the next test.
                Game.Step(30);
            }
        }

        [Fact]
        public void RestoreAsksTheStoreTheClickAreaOpensTheLanguagesAndCloseSavesClearsTheAdTapAndUnbinds()
        {
            var restore = KeepSettings();
            var logged = new List<string>();
            Application.LogCallback log = (text, stack, type) => logged.Add(text);
            Application.logMessageReceived += log;
            // Vibration is on, so the restore click also vibrates, which shows up as the logged
            // Handheld.Vibrate line.
            SaveStatic.SaveSettinginfoVibrate(true);
            try
            {
                var panel = Open<SettingPanel>();
                var p = panel.m_panel;
                Assert.Equal(new[] { "Music", "Sound", "Vibration" }, new[] { p.MusicTitleTxt.text, p.SoundTitleTxt.text, p.VibrationTitleTxt.text });

                // Restore logs its store request, shows the success toast and vibrates.
                p.RestoreBtn.OnPointerClick(null);
                Assert.True(Toast("Restore successfully"));
                Assert.Contains("商店：restore", logged);
                Assert.Contains("Handheld.Vibrate", logged);

                // With the vibration off, neither the phone nor a haptic vibrates.
                p.VibrationOffBtn.OnPointerClick(null);
                logged.Clear();
                p.RestoreBtn.OnPointerClick(null);
                // Hiring on the managers screen is a second vibration source (the haptic log
                // line); with vibration off, neither line appears after both actions.
                var managers = Mgr.uiMgr.Add<ManagerPanel>();
                Game.StepUntil(() => managers.m_panel != null);
                managers.m_panel.HireBtn.onClick.Invoke();
                Mgr.uiMgr.Close(managers);
                Assert.DoesNotContain("Handheld.Vibrate", logged);
                Assert.DoesNotContain("Haptic LightImpact", logged);

                // The click area's event trigger opens the language screen; Get returns it before
                // its view loads, hence the wait.
                p.ClickAreaImg.GetComponent<UGUIEventTriggerCom>().OnPointerClick(null);
                var languages = Mgr.uiMgr.Get<LanguagePanel>();
                Game.StepUntil(() => languages.gameObject != null);
                Mgr.uiMgr.Close<LanguagePanel>();

                // Setting the ad-tap flag lets the test see that closing the settings screen
                // clears it.
                Mgr.adMgr.didTapAdsBtn = true;
                bool bgm = SaveStatic.GetSettinginfoBgm();
                p.CloseBtn.OnPointerClick(null);
                Assert.False(Mgr.adMgr.didTapAdsBtn);
                // After the close the buttons' listeners are gone, so invoking MusicOn no longer
                // changes the saved music setting.
                p.MusicOnBtn.onClick.Invoke();
                Assert.Equal(bgm, SaveStatic.GetSettinginfoBgm());
                Game.Step();
                // The view is destroyed one frame after the close.
                Assert.True(panel.gameObject == null);
            }
            finally
            {
                Application.logMessageReceived -= log;
                restore();
                Game.Step(30);
            }
        }

        [Fact]
        public void TheLanguageTitleShowsTheCurrentLanguageAndFollowsAChangeUntilTheScreenCloses()
        {
            var restore = KeepSettings();
            var language = Mgr.localizationMgr.GetCurLanguage();
            var p = Open<SettingPanel>().m_panel;
            try
            {
                // The title shows the current language's own name, in a font named after that
                // language.
                Assert.Equal(("English", "English"), (p.LanguageBtnTitle.text, p.LanguageBtnTitle.font.name));
                // A language change updates the open screen's title, its font and its other texts
                // at once.
                Mgr.localizationMgr.ChangeLanguage(SystemLanguage.ChineseSimplified);
                Assert.Equal(("简体中文", "ChineseSimplified"), (p.LanguageBtnTitle.text, p.LanguageBtnTitle.font.name));
                Assert.Equal("音效", p.SoundTitleTxt.text);

                // Once closed, the screen no longer follows changes, so switching back leaves the
                // title on the Chinese name.
                Mgr.uiMgr.Close<SettingPanel>();
                Mgr.localizationMgr.ChangeLanguage(language);
                Assert.Equal("简体中文", p.LanguageBtnTitle.text);
            }
            finally
            {
                Mgr.localizationMgr.ChangeLanguage(language);
                Mgr.uiMgr.Close<SettingPanel>();
                restore();
            }
        }

        [Fact]
        public void AStarGrowsItselfAndTheStarsBeforeItShrinksTheRestAndSetsTheRating()
        {
            // The saved star count is kept so finally can write it back.
            int star = RateAndroidData.Ins.Star;
            var p = Open<RateUsPanel>().m_panel;
            try
            {
                // Index 0 is one star. That star grows to 1 and the other four stay at 0.8 once
                // three frames have let the scales settle; values are rounded to three places
                // before comparing.
                p.StarBtnGroupAndroid[0].OnPointerClick(null);
                Game.Step(3);
                Assert.Equal(new[] { 1f, 0.8f, 0.8f, 0.8f, 0.8f }, p.StarImgGroupAndroid.Select(s => (float)System.Math.Round(s.transform.localScale.x, 3)));
                // With one star the button offers Submit and the smile shows sprite "0_1".
                Assert.Equal(("Submit", "0_1"), (p.RateBtnTextAndroid.text, p.Smile.sprite.name));

                // Index 3 is four stars. The first four grow to 1, the fifth stays at 0.8, Star
                // becomes 4 and the button reads Rate Now.
                p.StarBtnGroupAndroid[3].OnPointerClick(null);
                Game.Step(3);
                Assert.Equal(new[] { 1f, 1f, 1f, 1f, 0.8f }, p.StarImgGroupAndroid.Select(s => (float)System.Math.Round(s.transform.localScale.x, 3)));
                Assert.Equal(4, RateAndroidData.Ins.Star);
                Assert.Equal("Rate Now", p.RateBtnTextAndroid.text);
            }
            finally
            {
                // The next test shows that closing unrated with four stars opens the store. Star
                // is therefore dropped to 1 for this close, and the saved value is written back
                // afterwards.
                RateAndroidData.Ins.Star = 1;
                Mgr.uiMgr.Close<RateUsPanel>();
                RateAndroidData.Ins.Star = star;
            }
        }

        [Fact]
        public void RatingBelowFourStarsOpensTheFeedbackElseTheStoreOnceAndClosingUnratedWithFourOpensTheStore()
        {
            // The rated flag and the star count are kept, because the test changes both and
            // finally writes them back.
            bool rated = PlayerStatic.HasRateUs();
            int star = RateAndroidData.Ins.Star;
            var logged = new List<string>();
            Application.LogCallback log = (text, stack, type) => logged.Add(text);
            Application.logMessageReceived += log;
            try
            {
                PlayerStatic.SetHasRateUs(false);
                var rate = Open<RateUsPanel>();
                // Only the Android part of the rate screen exists here, so every click below goes
                // to the Android buttons.
                Assert.True(rate.m_panel.IosTrans == null);
                // Three stars (index 2) followed by Rate is below four: the feedback screen opens
                // instead of the store, and the rate screen closes.
                rate.m_panel.StarBtnGroupAndroid[2].OnPointerClick(null);
                rate.m_panel.RateBtnAndroid.OnPointerClick(null);
                var advice = Mgr.uiMgr.Get<AdvicePanel>();
                Game.StepUntil(() => advice.gameObject != null);
                Assert.True(rate.gameObject == null);
                Mgr.uiMgr.Close<AdvicePanel>();
                Assert.DoesNotContain(Store, logged);

                rate = Open<RateUsPanel>();
                // Five stars followed by Rate marks the player as rated, opens the store exactly
                // once, and the screen is gone within two frames.
                rate.m_panel.StarBtnGroupAndroid[4].OnPointerClick(null);
                rate.m_panel.RateBtnAndroid.OnPointerClick(null);
                Assert.True(PlayerStatic.HasRateUs());
                Game.Step(2);
                Assert.True(rate.gameObject == null);
                Assert.Single(logged, Store);

                // Unrated again with four stars, Close does not remove the screen straight away.
                // Two frames later it is gone and unregistered, and the store has opened a second
                // time.
                PlayerStatic.SetHasRateUs(false);
                rate = Open<RateUsPanel>();
                rate.m_panel.StarBtnGroupAndroid[3].OnPointerClick(null);
                rate.m_panel.CloseBtnAndroid.OnPointerClick(null);
                Assert.True(rate.gameObject != null);
                Game.Step(2);
                Assert.True(rate.gameObject == null);
                Assert.Null(Mgr.uiMgr.Get<RateUsPanel>());
                Assert.Equal(2, logged.Count(l => l == Store));

                // A new popup starts unrated: closing it opens no store.
                rate = Open<RateUsPanel>();
                rate.m_panel.CloseBtnAndroid.OnPointerClick(null);
                Game.Step(2);
                Assert.Equal(2, logged.Count(l => l == Store));
            }
            finally
            {
                Application.logMessageReceived -= log;
                PlayerStatic.SetHasRateUs(rated);
                RateAndroidData.Ins.Star = star;
            }
        }

        [Fact]
        public void ExitQuitsAndCancelSlidesTheHalvesOutThenClosesAndUnregisters()
        {
            var exit = Open<ExitPanel>();
            var p = exit.m_panel;
            try
            {
                // The exit button asks the application to quit.
                p.ExitBtn.OnPointerClick(null);
                Assert.True(Application.isQuitting);

                // Cancel does not close at once: the screen stays registered while its halves
                // slide out, and after three frames it is unregistered and destroyed.
                p.CancelBtn.OnPointerClick(null);
                Assert.Same(exit, Mgr.uiMgr.Get<ExitPanel>());
                Game.Step(3);
                Assert.Null(Mgr.uiMgr.Get<ExitPanel>());
                Assert.True(exit.gameObject == null);
                // Once the screen is closed the event no longer reaches it, and the description
                // keeps its earlier text.
                DataStatic.shop.shopInfo.hasOfflineManager = true;
                AppEntry.Evt.FireEvent(Events.OnHasOfflineManagerChange);
                Assert.Equal("领取", p.OfflineMan_Desc.text);
            }
            finally
            {
                DataStatic.shop.shopInfo.hasOfflineManager = false;
            }
        }

        [Fact]
        public void TheOfflineOfferFollowsTheOfflineManagerAndItsButtonClosesTheExitScreen()
        {
            var exit = Open<ExitPanel>();
            var p = exit.m_panel;
            try
            {
                // With no offline manager the description shows its first text; the change event
                // then switches it to the second.
                Assert.Equal("领取", p.OfflineMan_Desc.text);
                DataStatic.shop.shopInfo.hasOfflineManager = true;
                AppEntry.Evt.FireEvent(Events.OnHasOfflineManagerChange);
                Assert.Equal("继续领取", p.OfflineMan_Desc.text);

                // The extend button closes the exit screen and opens the offline manager screen.
                p.OfflineMan_Extend.OnPointerClick(null);
                Assert.Null(Mgr.uiMgr.Get<ExitPanel>());
                var offer = Mgr.uiMgr.Get<OfflineManagerPanel>();
                Game.StepUntil(() => offer.gameObject != null);
                Mgr.uiMgr.Close(offer);
                // With the exit screen closed, switching the flag back leaves the description on
                // the second text.
                DataStatic.shop.shopInfo.hasOfflineManager = false;
                AppEntry.Evt.FireEvent(Events.OnHasOfflineManagerChange);
                Assert.Equal("继续领取", p.OfflineMan_Desc.text);
            }
            finally
            {
                DataStatic.shop.shopInfo.hasOfflineManager = false;
                Mgr.uiMgr.Close<ExitPanel>();
            }
        }
    }
}

/*
 * Integration tests for the main screen. Most tests restart the game over the current save, wait
 * until MainPanel has its view, and then press its buttons or fire the events it listens for.
 * Saved player data, player prefs, static flags and listeners that a test changes are restored in
 * finally blocks or through game.NewPlayer. The steps are counted either in game frames
 * (Game.Step, Game.StepUntil) or in real time (Game.RealTimeStepUntil) when a wall clock or
 * unscaled animation decides the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class MainHudTests
    {
        /// <summary>
        /// The shared game of the "game" collection, which xUnit passes to the constructor.
        /// </summary>
        readonly Game game;

        public MainHudTests(Game game)
        {
            this.game = game;
        }

        /// <summary>The main screen as the start opens it, after a restart over the save as it stands.</summary>
        MainPanel Main()
        {
            game.Restart();
            Game.StepUntil(() => Mgr.uiMgr.Get<MainPanel>()?.m_panel != null);
            return Mgr.uiMgr.Get<MainPanel>();
        }

        [Fact]
        public void TheStartOpensTheMainScreenBoundToItsViewWithItsHandlers()
        {
            var main = Main();
            // The view's mainPanel field points back to the view itself.
            Assert.Same(main.m_panel, main.m_panel.mainPanel.m_panel);
            main.m_panel.ogEffect.SetActive(false);
            main.m_panel.goldEffect.SetActive(false);
            AppEntry.Evt.FireEvent(Events.OnAccelBuffBegin);
            Assert.True(main.m_panel.ogEffect.activeSelf);
            AppEntry.Evt.FireEvent(Events.OnDoubleCoinBuffBegin);
            Assert.True(main.m_panel.goldEffect.activeSelf);
        }

        [Fact]
        public void ABuffStartsAtItsTimeOfDayAndTheNextIsScheduled()
        {
            var player = DataStatic.player.playerInfo;
            var saved = player.buffs;
            // The start time is three seconds from now, cut to whole seconds so it matches the
            // HH:mm:ss format the buff stores.
            var begin = DateTime.Today + TimeSpan.Parse(DateTime.Now.AddSeconds(3).ToString("HH:mm:ss"));
            // Skipped within ten seconds of midnight, where the time of day would wrap and the
            // buff could not start today.
            if (DateTime.Now.AddSeconds(10).Date != DateTime.Now.Date)
            {
                return;
            }
            // The "00:00:00" entry has already passed, so the entry three seconds ahead must be
            // the one the screen schedules next.
            player.buffs = new List<BuffInfo> { new BuffInfo { BuffType = (int)BuffType.Accel, BeginTime = new List<string> { "00:00:00", begin.ToString("HH:mm:ss") }, Amount = 2 } };
            DataStatic.player.Save();
            try
            {
                game.Restart();
                Game.RealTimeStepUntil(() => Mgr.uiMgr.Get<MainPanel>()?.m_panel != null, 5);
                var main = Mgr.uiMgr.Get<MainPanel>();
                main.m_panel.ogEffect.SetActive(false);
                // The effect is turned off after loading, so it can only come back on when the
                // scheduled buff starts.
                Game.RealTimeStepUntil(() => main.m_panel.ogEffect.activeSelf, 6);
                // The buff must begin between 0.5 s before and 1 s after the planned time.
                Assert.InRange((DateTime.Now - begin).TotalSeconds, -0.5, 1);
            }
            finally
            {
                DataStatic.player.playerInfo.buffs = saved;
                DataStatic.player.Save();
            }
        }

        [Fact]
        public void AnOrderStageShowsItsTextFliesToItsSlotAndPostsAtTenAndFifteenOnce()
        {
            var undo = new List<Action>();
            // Each list returned by Game.Listen holds the arguments of one firing per entry, and
            // the undo actions in finally unhook the listeners.
            var person = Game.Listen(Events.MainPanelStagePerson, undo);
            var appraise = Game.Listen(Events.AppraiseGuide, undo);
            var main = Main();
            PlayerPrefs.DeleteKey("AppraiseCA");
            try
            {
                AppEntry.Evt.FireEvent(Events.UpdateOrderStage, new OrderInfo { orderId = 1230507, Value = 7, OrderNum = 1 });
                Assert.Equal("2305 Level", main.m_panel.stage.text);
                // The red dot of the workshop item shows the order's Value of 7.
                Assert.Equal((7, 0), RedDotSys.values[RedDotType.WSItemCom]);
                var slot = main.m_panel.transform.Find("OrderBtn/Scroll View/Scroll View/Viewport/Content/S2");
                var icon = main.m_panel.transform.GetChild(main.m_panel.transform.childCount - 1);
                Assert.Equal("OrderStage(Clone)", icon.name);
                // After six steps the stage icon has flown to slot S2 and is hidden.
                Game.Step(6);
                Assert.Equal(slot.position, icon.position);
                Assert.False(icon.gameObject.activeSelf);

                // A Value of 10 shows the icon again and posts the person event once.
                AppEntry.Evt.FireEvent(Events.UpdateOrderStage, new OrderInfo { Value = 10 });
                Assert.True(icon.gameObject.activeSelf);
                Assert.Single(person);
                AppEntry.Evt.FireEvent(Events.UpdateOrderStage, new OrderInfo { Value = 15 });
                // Firing 15 twice still posts the appraise event only once.
                AppEntry.Evt.FireEvent(Events.UpdateOrderStage, new OrderInfo { Value = 15 });
                Assert.Single(appraise);
                Assert.Equal(15, BubbleMgr.Ins.stage);

                var bubble = new GameObject("Bubble");
                AppEntry.Evt.FireEvent(Events.OnAddBubble, bubble);
                AppEntry.Evt.FireEvent(Events.DestoryAllBubble);
                Game.Step();
                // Unity's == reports the bubble as null once the destroy-all event has removed it
                // and a frame has passed.
                Assert.True(bubble == null);
                AppEntry.Evt.FireEvent(Events.RefreshView);
                Assert.False(main.m_panel.lockGo.activeSelf);
            }
            finally
            {
                undo.ForEach(u => u());
            }
        }

        [Fact]
        public void TheGiftBagShowsWhileTodaysClassThreePackRunsAndActivitiesCountItsTimeDown()
        {
            var main = Main();
            // The button is hidden by hand, so the assertions after eleven steps show the screen
            // turning it back on.
            Assert.True(main.m_panel.GiftBagButton.gameObject.activeSelf);
            main.m_panel.GiftBagButton.gameObject.SetActive(false);
            Game.Step(11);
            Assert.True(main.m_panel.GiftBagButton.gameObject.activeSelf);
            // The pack runs today until 23:59:59: the fill is what is left of it.
            Assert.Equal((86399 - (int)DateTime.Now.TimeOfDay.TotalSeconds) / 86399f, main.m_panel.giftBagBtnCoundDown.background_img.fillAmount, 2);
            var model = Game.Private<MainModel>(main, "m_model");
            int left = model.giftPackTimeNum;
            // Ten steps take one unit off the gift pack's counter.
            Game.Step(10);
            Assert.Equal(left - 1, model.giftPackTimeNum);
        }

        [Fact]
        public void EachMenuButtonOpensItsScreen()
        {
            var main = Main();
            var tutorial = DataStatic.tutorial.tutorialInfo;
            bool done = tutorial.hasFinishNewTutorial;
            // With the tutorial unfinished, the shop button opens nothing.
            tutorial.hasFinishNewTutorial = false;
            main.m_panel.ShopBtn.onClick.Invoke();
            Assert.Null(Mgr.uiMgr.Get<ShopPanel>());
            tutorial.hasFinishNewTutorial = true;
            var buttons = new (Func<MainPanelCom, Button> button, Func<PririTo.UIObject> screen)[]
            {
                (c => c.SetBtn, () => Mgr.uiMgr.Get<SettingPanel>()),
                (c => c.StaBtn, () => Mgr.uiMgr.Get<StatisticsPanel>()),
                (c => c.MapBtn, () => Mgr.uiMgr.Get<MapPanel>()),
                (c => c.ShopBtn, () => Mgr.uiMgr.Get<ShopPanel>()),
                (c => c.ManagerBtn, () => Mgr.uiMgr.Get<ManagerPanel>()),
                (c => c.WSItem, () => Mgr.uiMgr.Get<WorkItemPanel>()),
                (c => c.OrderBtn, () => Mgr.uiMgr.Get<OrderSelectPanel>()),
                (c => c.SuperMarketBtn, () => Mgr.uiMgr.Get<SupermarketPanel>()),
                (c => c.WSBtn, () => Mgr.uiMgr.Get<WorkShopPanel>()),
                (c => c.VIPBtn, () => Mgr.uiMgr.Get<VIPPanel>()),
            };
            try
            {
                // Each screen must be absent before its button is pressed and present after it;
                // the two steps let the screen settle before the next button.
                foreach (var (button, screen) in buttons)
                {
                    Assert.Null(screen());
                    button(main.m_panel).onClick.Invoke();
                    Assert.NotNull(screen());
                    Game.Step(2);
                }
            }
            finally
            {
                tutorial.hasFinishNewTutorial = done;
                // The restart drops every screen the loop opened.
                game.Restart();
            }
        }

        [Fact]
        public void TheMainScreenIsFoundUnderTheSettingsAndOnTopAgainWhenTheirCloseButtonClosesThem()
        {
            using (game.NewPlayer())
            {
                var main = Mgr.uiMgr.Get<MainPanel>();
                Game.StepUntil(() => main.m_panel != null);
                main.m_panel.SetBtn.onClick.Invoke();
                var settings = Mgr.uiMgr.Get<SettingPanel>();
                Game.StepUntil(() => settings.m_panel != null);
                Assert.Same(main, Mgr.uiMgr.Get<MainPanel>());
                settings.m_panel.CloseBtn.onClick.Invoke();
                // The close button removes the settings screen, and the main screen is again the
                // top layer.
                Assert.Null(Mgr.uiMgr.Get<SettingPanel>());
                // The supermarket's tap asks for the screen on top.
                Assert.Same(main, Mgr.uiMgr.GetTopLayer());
            }
        }

        [Fact]
        public void CloseAllPanelsSavesEveryStoreAndQuits()
        {
            Main();
            var undo = new List<Action>();
            var saves = Game.Listen(Events.SaveOrder, undo);
            try
            {
                DataStatic.player.playerInfo.gem = 77;
                AppEntry.Evt.FireEvent(Events.CloseAllPanels);
                // Closing all panels posts the order save once, sets the quitting flag and writes
                // the player data to prefs, where the changed gem count appears.
                Assert.Single(saves);
                Assert.True(Application.isQuitting);
                Assert.Contains("\"gem\":77", PlayerPrefs.GetString(eKeys.PlayerInfo.ToString()));
            }
            finally
            {
                undo.ForEach(u => u());
            }
        }

        [Fact]
        public void TheMenuSlidesOutWithItsButtonsAndASecondPressClosesItAndTheNodeAndLanguageFollowEvents()
        {
            var main = Main();
            var com = main.m_panel;
            // The menu's slide offset is set to −300, so after five steps the moving node must sit
            // at y −300.
            com.toHideScreenVct = new Vector2(0, -300);
            // Both buttons are hidden first, so opening the menu can be seen showing them.
            com.HelicopterBtn.gameObject.SetActive(false);
            com.VIPBtn.gameObject.SetActive(false);
            com.MenuBtn.onClick.Invoke();
            Game.Step(5);
            Assert.Equal(-300f, com.move.anchoredPosition.y, 2);
            Assert.True(com.HelicopterBtn.gameObject.activeSelf && com.VIPBtn.gameObject.activeSelf);
            // A second press slides the node back to 0 and hides the helicopter button again.
            com.MenuBtn.onClick.Invoke();
            Game.Step(5);
            Assert.Equal(0f, com.move.anchoredPosition.y, 2);
            Assert.False(com.HelicopterBtn.gameObject.activeSelf);

            // The node event stores the target as beforMoveVct, and the node reaches it within six
            // steps.
            AppEntry.Evt.FireEvent(Events.OnMoveMainNode, new Vector3(5, 6, 0));
            Assert.Equal(new Vector3(5, 6, 0), com.beforMoveVct);
            Game.Step(6);
            Assert.Equal(new Vector3(5, 6, 0), com.move.localPosition);

            // Any installed language other than the current one. Setting the system language to it
            // and firing UpdateLang must switch to it; finally restores English and the first
            // language.
            var other = Mgr.localizationMgr.GetExistLanguage().First(l => l != Mgr.localizationMgr.GetCurLanguage());
            var before = Mgr.localizationMgr.GetCurLanguage();
            Application.systemLanguage = other;
            try
            {
                AppEntry.Evt.FireEvent(Events.UpdateLang);
                Assert.Equal(other, Mgr.localizationMgr.GetCurLanguage());
            }
            finally
            {
                Application.systemLanguage = SystemLanguage.English;
                Mgr.localizationMgr.ChangeLanguage(before);
            }
        }

        [Fact]
        public void TheHelicopterButtonSendsItOutAndWaitsForItsMoveAndItsFirstStateShowsTheGem()
        {
            var undo = new List<Action>();
            var moves = Game.Listen(Events.OnHelicopterMove, undo);
            var main = Main();
            // Both keys are deleted, so the helicopter starts from its first state.
            PlayerPrefs.DeleteKey(GameDataKey.HelicopterShow);
            PlayerPrefs.DeleteKey(GameDataKey.HelicopterFirstMove);
            try
            {
                main.m_panel.HelicopterBtn.onClick.Invoke();
                // A second press before the move callback sends no second move, so only one move
                // (Left) is recorded.
                main.m_panel.HelicopterBtn.onClick.Invoke();
                Assert.Equal(new object[] { HelicopterDir.Left }, moves.Single());
                // Once the callback reports Left, the next press sends the helicopter Right.
                AppEntry.Evt.FireEvent(Events.OnHelicopterBtnCB, HelicopterDir.Left);
                main.m_panel.HelicopterBtn.onClick.Invoke();
                Assert.Equal(HelicopterDir.Right, moves.Last()[0]);

                moves.Clear();
                main.m_panel.helicopterGem.SetActive(false);
                // The state event moves the helicopter Right again and shows the gem.
                AppEntry.Evt.FireEvent(Events.OnChangeHelicopterState);
                Assert.Equal(HelicopterDir.Right, moves.Single()[0]);
                Assert.True(main.m_panel.helicopterGem.activeSelf);
            }
            finally
            {
                undo.ForEach(u => u());
            }
        }

        [Fact]
        public void TheFirstManagerOfAKindTheOrderReachesIsUnlockedWithItsAnimation()
        {
            var player = DataStatic.player.playerInfo;
            var saved = player.managers;
            // Two locked managers with ids 7 and 8 are saved before the restart, so the main
            // screen loads them.
            player.managers = new List<ManagerInfo> { new ManagerInfo { id = 7 }, new ManagerInfo { id = 8 } };
            DataStatic.player.Save();
            try
            {
                var main = Main();
                PlayerPrefs.SetInt(GameDataKey.CurOrder, 7);
                // With the current order at 7, the event unlocks both saved managers. The manager
                // button is hidden while the animation plays and shown again once the animation is
                // destroyed.
                AppEntry.Evt.FireEvent(Events.ShowUnlockManger, new List<int>());
                Assert.True(DataStatic.player.playerInfo.managers.All(m => m.isUnlocked));
                Assert.False(main.m_panel.ManagerBtn.gameObject.activeSelf);
                var anim = main.m_panel.ManagerBtn.transform.parent.Find("NewManagerAnim(Clone)");
                Assert.True(anim.gameObject.activeInHierarchy);
                Game.RealTimeStepUntil(() => main.m_panel.ManagerBtn.gameObject.activeSelf, 5);
                Assert.True(anim == null);
            }
            finally
            {
                PlayerPrefs.DeleteKey(GameDataKey.CurOrder);
                DataStatic.player.playerInfo.managers = saved;
                DataStatic.player.Save();
            }
        }

        [Fact]
        public void TwoKindsOfManagerTheOrderReachesAreUnlockedOneAnimationAfterTheOther()
        {
            using (game.NewPlayer())
            {
                var rows = Mgr.protoMgr.GetData().m_ManagerData;
                // An extra data row, id 24 of manager type 7, is added to the shared table and
                // removed again in finally.
                var row = new ManagerData { Id = 24, ManagerType = 7, Priority = 24 };
                rows.Add(row);
                try
                {
                    var main = Mgr.uiMgr.Get<MainPanel>();
                    Game.StepUntil(() => main.m_panel != null);
                    DataStatic.player.playerInfo.managers = new List<ManagerInfo> { new ManagerInfo { id = 7 }, new ManagerInfo { id = 24 } };
                    PlayerPrefs.SetInt(GameDataKey.CurOrder, 24);
                    AppEntry.Evt.FireEvent(Events.ShowUnlockManger, new List<int>());
                    // Each distinct animation object seen is collected. The wait ends when two
                    // have been seen, none is present now and the button is back.
                    var anims = new HashSet<Transform>();
                    Game.RealTimeStepUntil(() =>
                    {
                        var anim = main.m_panel.ManagerBtn.transform.parent.Find("NewManagerAnim(Clone)");
                        if (anim != null) anims.Add(anim);
                        return anims.Count == 2 && anim == null && main.m_panel.ManagerBtn.gameObject.activeSelf;
                    }, 5);
                    Assert.True(DataStatic.player.playerInfo.managers.All(m => m.isUnlocked));
                }
                finally
                {
                    rows.Remove(row);
                }
            }
        }

        [Fact]
        public void TheMapOpensWithEveryChapterModelAndTheMoneyPopupClosesOnEachButton()
        {
            using (game.NewPlayer())
            {
                var main = Mgr.uiMgr.Get<MainPanel>();
                Game.StepUntil(() => main.m_panel != null);
                main.m_panel.MapBtn.onClick.Invoke();
                Game.StepUntil(() => Mgr.uiMgr.Get<MapPanel>()?.m_panel != null);
                var models = Game.Private<List<ChapterModel>>(Mgr.uiMgr.Get<MapPanel>(), "_chapterModels");
                // Only the first of the two chapters is unlocked for a new player.
                Assert.Equal(new[] { false, true }, models.Select(m => m.isLock));
                Mgr.uiMgr.Close(Mgr.uiMgr.Get<MapPanel>(), true);

                // The money popup is opened again for each button, and each of the three buttons
                // must close it.
                foreach (var button in new Func<MoneyPanelCom, Button>[] { c => c.ConfirmBtn, c => c.CancelBtn, c => c.CloseBtn })
                {
                    MoneyPanel.AddMoneyPanel();
                    Game.StepUntil(() => Mgr.uiMgr.Get<MoneyPanel>()?.m_panel != null);
                    button(Mgr.uiMgr.Get<MoneyPanel>().m_panel).onClick.Invoke();
                    Assert.Null(Mgr.uiMgr.Get<MoneyPanel>());
                }
            }
        }

        [Fact]
        public void AnActivitysSavedCodeNamesItsBuff()
        {
            var info = new ActivityInfo();
            var codes = new Dictionary<int, BuffType>
            {
                { 1, BuffType.AddRewards }, { 2, BuffType.SMART }, { 3, BuffType.HappyFactor }, { 11, BuffType.AUTO }, { 12, BuffType.ASSEMBLYLINE },
                { 13, BuffType.DOUBLECUTTING }, { 14, BuffType.KINGHAPPYFACTOR }, { 16, BuffType.KINGAUTO }, { 17, BuffType.KINGASSEMBLY }, { 18, BuffType.KINGSMART }, { 15, BuffType.SMART },
            };
            foreach (var c in codes)
            {
                info.UpdateInfo(1, 60, c.Key);
                Assert.Equal(c.Value, info.GetBuffType());
            }
        }
    }
}

/*
 * Runs the manager screens inside the shared game. Each test swaps in a fixed set of saved
 * managers and one unlocked chapter holding 120 money. It opens panels through Mgr.uiMgr and steps
 * frames until their views exist. Then it presses buttons and fires events, checking texts,
 * scales, logged strings and recorded event arguments. The nested Save fixture owns everything a
 * test touches: the player's managers, chapters and gems, the event listeners and the log hook.
 * Its Dispose closes every panel these tests open, puts the player's data back, saves it and steps
 * a frame, so the next test in the collection starts from the same state.
 */
using System;
using System.Collections.Generic;
using PririTo;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The sheet's managers 1 (Wash), 2 (Cut), 7 and 8 (Pack): one star, upgrade cards 1, 2, 4,
    /// costs 100, 200, 400, 5 advanced points each.
    /// </summary>
    [Collection("game")]
    public class ManagerTests
    {
        /// <summary>The player's managers and a current chapter with money, for one test.</summary>
        sealed class Save : IDisposable
        {
            /// <summary>
            /// The player's real managers, chapters and gem count, kept so Dispose can put them
            /// back after the test replaced them.
            /// </summary>
            readonly List<ManagerInfo> managers;
            readonly List<ChapterInfo> chapters;
            readonly int gem;
            /// <summary>
            /// Arguments of each raise of a listened event, in firing order; tests assert on its
            /// single entry.
            /// </summary>
            public readonly List<object[]> told = new List<object[]>();
            /// <summary>
            /// Text of every Unity log message during the test; haptic and analytics calls are
            /// checked through these strings.
            /// </summary>
            public readonly List<string> logs = new List<string>();
            /// <summary>
            /// The events Tell was added to, so Dispose removes it from exactly these.
            /// </summary>
            readonly Events[] events;

            public Save(Events[] events, params ManagerInfo[] saved)
            {
                // Reads the live player info and remembers its lists and gems before replacing
                // them, so the fixture can restore them.
                var player = DataStatic.player.playerInfo;
                managers = player.managers;
                chapters = player.chapters;
                gem = player.gem;
                // A new list in the given order, so the game edits this list and not the params
                // array; the order decides the set rows below.
                player.managers = new List<ManagerInfo>(saved);
                // A single unlocked chapter 1 with 120 money; the cost and gem tests below work
                // from this amount.
                player.chapters = new List<ChapterInfo> { new ChapterInfo { id = 1, isUnlocked = true, money = "120" } };
                this.events = events;
                foreach (var e in events) AppEntry.Evt.AddListener(e, Tell);
                Application.logMessageReceived += Log;
            }

            void Tell(object[] args) => told.Add(args);

            void Log(string text, string stack, LogType type) => logs.Add(text);

            public void Dispose()
            {
                // Unhooked before the panels close, so anything they log or fire while closing is
                // not added to this test's lists.
                foreach (var e in events) AppEntry.Evt.RemoveListener(e, Tell);
                Application.logMessageReceived -= Log;
                // Every panel type these tests open is closed with force, so one left open by a
                // failed assertion does not carry into the next test.
                Mgr.uiMgr.Close<ManagerDetailsPanel>(force: true);
                Mgr.uiMgr.Close<DetailsPanel>(force: true);
                Mgr.uiMgr.Close<ManagerPanel>(force: true);
                Mgr.uiMgr.Close<ResourceNotEnoughPanel>(force: true);
                var player = DataStatic.player.playerInfo;
                player.managers = managers;
                player.chapters = chapters;
                player.gem = gem;
                // Writes the restored data back and steps one frame so closing work finishes
                // before the next test.
                DataStatic.player.Save();
                Game.Step();
            }
        }

        /// <summary>
        /// Steps frames until the panel's view has been built, with 30 as the limit passed to
        /// StepUntil, then hands the same panel back so calls can be chained.
        /// </summary>
        static T Open<T>(T screen) where T : UIObject
        {
            Game.StepUntil(() => screen.mView != null, 30);
            return screen;
        }

        /// <summary>
        /// An unlocked manager of the given sheet id at level lv, 0 by default.
        /// </summary>
        static ManagerInfo Info(int id, int lv = 0) => new ManagerInfo { id = id, lv = lv, isUnlocked = true };

        [Fact]
        public void TheScreenGroupsTheSavedManagersBySetSwitchesTabsAndGoesBack()
        {
            using (var save = new Save(new[] { Events.RedPointEvent }, Info(1), Info(7), Info(2), Info(8)))
            {
                var logs = save.logs;
                var panel = Open(Mgr.uiMgr.Add<ManagerPanel>());
                var com = panel.m_panel;
                // Saved order 1, 7, 2, 8 gives rows Wash, Pack, Cut: managers are grouped by set,
                // and sets appear in the order of their first manager in the save.
                var sets = com.LeftCont.datas.ConvertAll(d => ((ManagerMusterModel)d).ManagerType);
                Assert.Equal(new List<eManagerType> { eManagerType.Wash, eManagerType.Pack, eManagerType.Cut }, sets);
                // The selected tab's title is scaled to 1.2 and the others stay at 1; the panel
                // opens on Production.
                Assert.Equal(Vector3.one * 1.2f, com.ProductionTitleTxt.transform.localScale);
                Assert.Equal(Vector3.one, com.HireTitleTxt.transform.localScale);

                // Switching to Sales moves the 1.2 scale without a haptic log; the Hire switch
                // below does log one.
                com.SalesBtn.onClick.Invoke();
                Assert.Equal(Vector3.one * 1.2f, com.SalesTitleTxt.transform.localScale);
                Assert.Equal(Vector3.one, com.ProductionTitleTxt.transform.localScale);
                Assert.DoesNotContain("Haptic LightImpact", logs);
                com.HireBtn.onClick.Invoke();
                Assert.Equal(Vector3.one * 1.2f, com.HireTitleTxt.transform.localScale);
                Assert.Equal(Vector3.one, com.SalesTitleTxt.transform.localScale);
                Assert.Contains("Haptic LightImpact", logs);
                // The analytics line checked here is already logged after the Hire press, before
                // the close button is pressed.
                Assert.Contains("统计：manager_close button", logs);

                // Closing removes the panel and raises RedPointEvent exactly once, with the
                // Manager red-point type as its first argument.
                com.CloseBtn.onClick.Invoke();
                Assert.Null(Mgr.uiMgr.Get<ManagerPanel>());
                Assert.Equal(eInspectRedPointType.Manager, Assert.Single(save.told)[0]);
            }
        }

        [Fact]
        public void ASetRowShowsItsImageAndItsManagersWhateverItsRow()
        {
            // Saved order 7, 1, 8: Pack, holding managers 7 and 8, comes first and Wash second.
            using (new Save(new Events[0], Info(7), Info(1), Info(8)))
            {
                var list = Open(Mgr.uiMgr.Add<ManagerPanel>()).m_panel.LeftCont;
                var rows = list.items.ConvertAll(i => (ManagerMuster)i);
                Assert.Equal("ManagerMuster_Pack", rows[0].m_panel.ManagerMusterImg.sprite.name);
                Assert.Equal(2, rows[0].m_panel.Content.items.Count);
                // Refreshing the list must not add the row's manager nodes a second time.
                list.Refresh();
                Assert.Equal(2, rows[0].m_panel.Content.items.Count);
                // The second row's set has one manager.
                Assert.Equal("ManagerMuster_Wash", rows[1].m_panel.ManagerMusterImg.sprite.name);
                Assert.IsType<ManagerNode>(Assert.Single(rows[1].m_panel.Content.items));
            }
        }

        [Fact]
        public void AManagerAnswersItsSavedValuesAndItsRowsRules()
        {
            // Manager 2 is a Cut manager; level 3 lies past its three-entry price list, which the
            // upgrade assertions rely on.
            using (new Save(new Events[0], new ManagerInfo { id = 2, lv = 3, unusedCardNum = 2, isAutoOrder = true }))
            {
                var model = Assert.Single(ManagerModel.Instance.GetManagerCardModels());
                Assert.Equal(3, model.GetLv());
                Assert.Equal(2, model.GetUnusedCardNum());
                Assert.True(model.IsAutoOrder());
                Assert.Equal(eManagerType.Cut, model.GetManagerType());
                // GetStarStr turns a level into its star text; only the values for 3, 5 and 7 are
                // pinned here.
                Assert.Equal("★★★", model.GetStarStr(3));
                Assert.Equal("★1", model.GetStarStr(5));
                Assert.Equal("M1", model.GetStarStr(7));
                Assert.Equal(0.994f, model.GetCurrentOrderGap(), 4);
                // Advanced properties at level 3: Outputplus and ManageCost give 15, three levels
                // of the sheet's 5 points, WarehouseCapacity gives 0 and Experience gives 4.
                Assert.Equal(15, model.GetAdvancedProperties(SkillType.Outputplus, 3));
                Assert.Equal(15, model.GetAdvancedProperties(SkillType.ManageCost, 3));
                Assert.Equal(0, model.GetAdvancedProperties(SkillType.WarehouseCapacity, 3));
                Assert.Equal(4, model.GetAdvancedProperties(SkillType.Experience, 3));
                // Levels past the row's price list pay its last price.
                Assert.Equal(4, model.GetCurrentUpgradeCard());
                Assert.Equal(400, model.GetCurrentUpgradeCost().num);
            }
        }

        [Fact]
        public void ACardOpensTheDetailsWhichFollowMoneyPulseOpenTheManagerDetailsAndClose()
        {
            using (new Save(new Events[0], Info(1)))
            {
                // The only row, Wash with manager 1, and its first card; clicking the card opens
                // DetailsPanel.
                var row = (ManagerMuster)Open(Mgr.uiMgr.Add<ManagerPanel>()).m_panel.LeftCont.items[0];
                row.m_panel.Content.items[0].OnClickItem();
                var details = Open(Mgr.uiMgr.Get<DetailsPanel>());
                var com = details.m_panel;
                // Level 0 shows "+" with experience 0 of 1 and an empty bar.
                Assert.Equal("+", com.LevelTxt.text);
                Assert.Equal("0.10", com.nextProfitTxt.text);
                Assert.Equal("Manager 监", com.TitleTxt.text);
                Assert.Equal("manager_selliing", com.CharacterImageImg.sprite.name);
                Assert.Equal("0/1", com.ExpText.text);
                Assert.Equal(0f, com.ExpSlider.value);

                // The first level costs 100 of the chapter's 120.
                DataStatic.player.Subtract(ePropId.Money, 30, 0, false, true, null);
                Assert.False(com.LevelUpBtn.interactable);
                // Setting money to 500 directly does not refresh the button, and a currency event
                // for Gem does not either; the Subtract that follows, down to 499, does.
                DataStatic.player.CurrentChapter().SetMoney(500);
                AppEntry.Evt.FireEvent(Events.OnCurrencyChange, 1, ePropId.Gem);
                Assert.False(com.LevelUpBtn.interactable);
                DataStatic.player.Subtract(ePropId.Money, 1, 0, false, true, null);
                Assert.True(com.LevelUpBtn.interactable);

                // The card pulses: scale 1.1 after 2 frames, 1 after 4, 1.1 after 6 and 1 after 9.
                details.LevelUpTween();
                var card = com.CharacterCardImg.transform;
                Game.Step(2);
                Assert.Equal(1.1f, card.localScale.x, 2);
                Game.Step(2);
                Assert.Equal(1f, card.localScale.x, 2);
                Game.Step(2);
                Assert.Equal(1.1f, card.localScale.x, 2);
                Game.Step(3);
                Assert.Equal(1f, card.localScale.x, 2);

                // The detail button opens ManagerDetailsPanel; the Button on its root object
                // closes it when clicked.
                com.DetailBtn.onClick.Invoke();
                var tip = Open(Mgr.uiMgr.Get<ManagerDetailsPanel>());
                Assert.StartsWith("Manager1", tip.m_panel.DescTxt.text);
                tip.gameObject.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                Assert.Null(Mgr.uiMgr.Get<ManagerDetailsPanel>());

                com.CloseBtn.onClick.Invoke();
                Assert.Null(Mgr.uiMgr.Get<DetailsPanel>());
                DataStatic.player.CurrentChapter().SetMoney(50);
                // AddDetailPanel opens the details directly, here for manager 1 at level 3 while
                // the chapter holds 50.
                DetailsPanel.AddDetailPanel(new ManagerModel(Info(1, 3)));
                com = Open(Mgr.uiMgr.Get<DetailsPanel>()).m_panel;
                // At the last priced level the bar is full; 50 money does not pay its 400.
                Assert.Equal("3", com.LevelTxt.text);
                Assert.Equal(1f, com.ExpSlider.value);
                Assert.False(com.LevelUpBtn.interactable);
                DataStatic.player.CurrentChapter().SetMoney(400);
                // The panel is refreshed here through InfosPanel.UpdatePlayerInfo; 400 pays the
                // 400 cost exactly, so the button turns on.
                InfosPanel.UpdatePlayerInfo(DataManager.Instance.playerData);
                Assert.True(com.LevelUpBtn.interactable);
                // Raising CloseDetailsPanel closes the panel as well as its close button does.
                AppEntry.Evt.FireEvent(Events.CloseDetailsPanel);
                Assert.Null(Mgr.uiMgr.Get<DetailsPanel>());
            }
        }

        [Fact]
        public void TheNotEnoughDialogPointsTheJumpAtTheShopReportsItselfAndClosingGivesTheGems()
        {
            // Only ShowFloatingAnimation is recorded, to catch the gem fly-out when the dialog
            // closes.
            using (var save = new Save(new[] { Events.ShowFloatingAnimation }, Info(1, 2)))
            {
                var logs = save.logs;
                var dialog = Mgr.uiMgr.Add<ResourceNotEnoughPanel>();
                // Manager is assigned before any frame is stepped, so it is in place when the view
                // is built.
                dialog.Manager = new ManagerModel(DataStatic.player.playerInfo.managers[0]);
                var com = Open(dialog).m_panel;
                // One star: the shop's fifth place.
                Assert.Equal(5, com.JumpBtn.jumpIndex);
                Assert.Equal("Shop", com.JumpBtn.jumpPanel);
                // Opening logs the addscreen line with the dialog's name; closing logs the
                // matching removescreen line.
                Assert.Contains("统计：addscreen CardNotEnough", logs);
                com.JumpBtn.onClick.Invoke();
                Assert.Contains("统计：Button_ClickShop_InBillboard Shop", logs);

                // The next level's 400 is 280 beyond the chapter's 120: 2.8, so 3 gems at the shop's 1000 money and 10 gems a pack.
                int gem = DataStatic.player.playerInfo.GetGem();
                // Closing grants the gems and raises one float event whose first argument is "Gem"
                // and whose third is the count.
                com.CloseBtn.onClick.Invoke();
                Assert.Equal(gem + 3, DataStatic.player.playerInfo.GetGem());
                var fly = Assert.Single(save.told);
                Assert.Equal("Gem", fly[0]);
                Assert.Equal(3, fly[2]);
                Assert.Null(Mgr.uiMgr.Get<ResourceNotEnoughPanel>());
                Assert.Contains("统计：removescreen CardNotEnough", logs);
            }
        }
    }
}

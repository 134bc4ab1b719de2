/*
 * Drives a running game through the workshop feature and checks the results. It covers the refresh
 * and accel timers kept in player prefs, the rolled items brought back on restart, output
 * collection paying into the chapter, the unlock queue and the buy animation, the speed-up
 * dialog's gem, free and ad paths, the workshop model on its own, and reel animation with UI
 * shader materials. The tests share the WorkshopManager singleton and the CManager model store. So
 * each test clears its WorkShopItemModel records and resets accel time to 0, leaving the next test
 * a clean state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PririTo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, which these need because they all
    /// change the same singleton and the same prefs.
    /// </summary>
    [Collection("game")]
    public class WorkshopTests
    {
        readonly Game game;

        public WorkshopTests(Game game)
        {
            this.game = game;
        }

        static WorkshopManager Workshop => WorkshopManager.Inst;

        /// <summary>
        /// Registers an item with the given model id, the config entry at infoId and time 0, and
        /// returns what AddModel gives back.
        /// </summary>
        static WorkShopItemModel Item(int modelId, int infoId) =>
            CManager.AddModel(new WorkShopItemModel { id = modelId, info = WorkShopConfig.Configs[infoId], time = 0 });

        /// <summary>
        /// The predicate matches every item model, so all of them are removed, queued and rolled
        /// alike.
        /// </summary>
        static void Clear() => CManager.RemoveModels<WorkShopItemModel>(m => true);

        [Fact]
        public void TheStartWritesTheTimersARefreshRollsThreeItemsForTheNextStartTooAndTheOutputsPayTheBonus()
        {
            // Everything up to the end of this block runs under a fresh player, which is disposed
            // when the block ends.
            using (game.NewPlayer())
            {
                Assert.False(Workshop.IsUnlocked());
                // In the first hour no item shows yet: collecting pays 4025's output all the same.
                Game.Step(25);
                // Expected coins: count x 2 is cut to an int, divided by 1.8 and cut again; a
                // count of 10 gives 20 / 1.8 = 11.1, so 11.
                var earned = DataStatic.player.CurrentChapter().GetMoney() + (int)((int)(CManager.GetModel<WorkShopItemModel>(m => m.info.Id == 4025).count * 2) / 1.8f);
                Workshop.CheckItem();
                Assert.Equal(earned, DataStatic.player.CurrentChapter().GetMoney());
                // A new record's refresh is an hour on; a start past it rolls three, a day on.
                Assert.InRange(Workshop.GetRefreshTime() - Workshop.GetUnlockCompleteTime(), 3600, 3601);
                // Sets the saved RefreshTime to ten seconds ago and saves it, so the next start
                // finds a refresh already due.
                var timer = CPlayerPrefs.GetJObject<WorkShopReuseTimer>();
                double due = TimeUtils.GetNowSec() - 10;
                timer["RefreshTime"] = due;
                CPlayerPrefs.SetJObject<WorkShopReuseTimer>(timer);
                CPlayerPrefs.Save();
                // With the models cleared, the restart has to roll the items from the saved timer
                // and not find the old ones.
                Clear();
                game.Restart();
                // Groups below 4 are the rolled items; the tuple holds every field the later
                // restore check compares.
                var rolled = CManager.GetModels<WorkShopItemModel>(m => m.info.group < 4).Select(m => (m.id, m.info.Id, m.info.group, m.skillId, m.time)).ToList();
                Assert.Equal(new[] { 4000, 4003, 4006 }, rolled.Select(m => m.id));
                Assert.Equal(new[] { 2, 1, 0 }, rolled.Select(m => m.group));
                // The next refresh counts a day from the old due time, not from now.
                Assert.Equal(due + 86400, Workshop.GetRefreshTime());

                // A new program holds no models: the next start brings the rolled ones back.
                Workshop.SetAccelTime(30);
                Clear();
                game.Restart();
                Assert.Equal(30, Workshop.GetAccelTime());
                Assert.Equal(due + 86400, Workshop.GetRefreshTime());
                Assert.Equal(rolled, CManager.GetModels<WorkShopItemModel>(m => m.info.group < 4).Select(m => (m.id, m.info.Id, m.info.group, m.skillId, m.time)));

                // The outputs count one a second; one at its least (10) shows the bonus, again 10 s
                // on; collecting pays the coins of 4025's output (count x 2 / 1.8) into the chapter.
                Workshop.SetAccelTime(0);
                var undo = new List<Action>();
                // Listen records each ShowBonusObj event and puts its removal into undo.
                var shown = Game.Listen(Events.ShowBonusObj, undo);
                var output = CManager.GetModel<WorkShopItemModel>(m => m.info.Id == 4025);
                try
                {
                    // Gives up after 200 steps; the first show must come when the output reaches
                    // 10.
                    Game.StepUntil(() => shown.Count > 0, 200);
                    Assert.Equal(10f, output.count);
                    Game.Step(150);
                    Assert.Equal(2, shown.Count);
                    var chapter = DataStatic.player.CurrentChapter();
                    var money = chapter.GetMoney() + (int)((int)(output.count * 2) / 1.8f);
                    Workshop.CheckItem();
                    Assert.Equal(money, chapter.GetMoney());
                }
                finally
                {
                    // Removes the listener even when an assert fails, so later tests don't collect
                    // its events.
                    undo.ForEach(u => u());
                    Clear();
                }
            }
        }

        [Fact]
        public void TheUnlockQueueIsScheduledAndABoughtItemMovesTheOthersWhenItsAnimationEnds()
        {
            Clear();
            var first = Item(1, 4000);
            var bought = Item(2, 4001);
            var last = Item(3, 4002);
            Item(4003, 4006);
            // An accel time of 500 s makes the queue's completion time depend on it.
            Workshop.SetAccelTime(500);
            Workshop.StartUnlock();
            double complete = Workshop.GetUnlockCompleteTime();
            // It unlocks its work (60 s) and a second before the queue's completion.
            Assert.InRange(first.unlockTime, (int)(complete - TimeUtils.GetNowSec()) - 61, (int)(complete - TimeUtils.GetNowSec()) - 60);
            Assert.Equal(complete, last.time);

            // Buying opens the accel animation; the other items keep their times until the
            // animation closes.
            Workshop.BuyItem(4001);
            Assert.NotNull(Mgr.uiMgr.Get<UIWorkShopAccAnim>());
            Assert.Equal(complete, first.time);
            Game.StepUntil(() => Mgr.uiMgr.Get<UIWorkShopAccAnim>() == null, 30);
            // Once the animation ends, the first item comes forward 120 s, the bought item takes
            // the completion time, and the last comes 500 - 120 = 380 s before it.
            Assert.Equal(complete - 120, first.time);
            Assert.Equal(complete, bought.time);
            Assert.Equal(complete - (500 - 120), last.time);
            Assert.Equal(3, Workshop.GetShowWorkShopItem().Count);

            // A new item that is unlocked now also takes the queue's completion time once its
            // animation closes.
            Item(4006, 4012);
            Workshop.UnlockWorkShop();
            Game.StepUntil(() => Mgr.uiMgr.Get<UIWorkShopUnlockAnim>() == null, 30);
            Assert.Equal(complete, CManager.GetModel<WorkShopItemModel>(m => m.info.Id == 4012).time);
            Workshop.SetAccelTime(0);
            Clear();
        }

        /// <summary>
        /// Adds the dialog and steps until its view object exists, so the buttons can be clicked.
        /// </summary>
        static AcceleratePanel OpenSpeedUp()
        {
            var panel = Mgr.uiMgr.Add<AcceleratePanel>();
            Game.StepUntil(() => panel.m_panel != null);
            return panel;
        }

        [Fact]
        public void TheSpeedUpDialogPaysGemsOrUsesTheFreeBoostAndAnAdPricesTheNextBoost()
        {
            Clear();
            Item(1, 4000);
            Item(2, 4001);
            var player = DataStatic.player.playerInfo;
            // 200 gems and 100 s of accel set up a boost that is paid for with gems.
            player.SetGem(200);
            Workshop.SetAccelTime(100);
            int boosts = 0;
            Action<object[]> boost = args => boosts++;
            AppEntry.Evt.AddListener(Events.OnAccelBuffBegin, boost);
            try
            {
                var panel = OpenSpeedUp();
                panel.m_panel.ConfirmBtn.OnPointerClick(null);
                // The queued work: 60 s and 120 s.
                Assert.Equal(20, player.GetGem());
                Assert.Equal(0, Workshop.GetAccelTime());
                Assert.Null(Mgr.uiMgr.Get<AcceleratePanel>());
                Assert.Equal(1, boosts);
                Game.Step();

                // With only 20 gems left, confirming changes nothing and the dialog stays open;
                // Cancel then uses the free boost and marks it used.
                Workshop.SetAccelTime(100);
                panel = OpenSpeedUp();
                panel.m_panel.ConfirmBtn.OnPointerClick(null);
                Assert.Equal(20, player.GetGem());
                Assert.NotNull(Mgr.uiMgr.Get<AcceleratePanel>());
                panel.m_panel.CancelBtn.OnPointerClick(null);
                Assert.True((bool)CPlayerPrefs.GetJObject<WorkShopBoostFreeInfo>()["isUsedFree"]);
                Assert.Equal(0, Workshop.GetAccelTime());
                Assert.Null(Mgr.uiMgr.Get<AcceleratePanel>());
                Game.Step();

                // The free boost is gone; the ad button's first tap loads an ad, the next boosts.
                Workshop.SetAccelTime(100);
                // The free boost is used, so Cancel now leaves the accel time as it was.
                panel = OpenSpeedUp();
                panel.m_panel.CancelBtn.OnPointerClick(null);
                Assert.Equal(100, Workshop.GetAccelTime());
                float count = X_GameTools.i_BoostCount;
                panel.m_panel.RewardButton.Btn.OnPointerClick(null);
                panel.m_panel.RewardButton.Btn.OnPointerClick(null);
                // The boost count goes up by one in the tools, in PlayerPrefs and in the analytics
                // counter.
                Assert.Equal(count + 1, X_GameTools.i_BoostCount);
                Assert.Equal((int)count + 1, PlayerPrefs.GetInt("BoostCount"));
                Assert.Equal((int)count + 1, CollectdataForALGA.BoostUnclockNum);
                // If Boost has no entry yet, dice stays 0 and the check below expects 6.
                CampTreeManager.Inst.dice.TryGetValue((int)MenuType.Boost, out int dice);
                // The unlock screen's boost runs once its view is up.
                Game.StepUntil(() => boosts >= 3);
                // The ad boost adds 6 to the camp tree's Boost dice.
                Assert.Equal(dice + 6, CampTreeManager.Inst.dice[(int)MenuType.Boost]);
                // Closes every panel the ad path opened, so none is left open for the next test.
                Mgr.uiMgr.Close<AcceleratePanel>();
                Mgr.uiMgr.Close<UICoinUnlockPanel>();
                Mgr.uiMgr.Close<UIBoostRewardPanel>();
                Game.Step();
            }
            finally
            {
                // Removed in finally so a failing assert leaves no counter listening.
                AppEntry.Evt.RemoveListener(Events.OnAccelBuffBegin, boost);
                Workshop.SetAccelTime(0);
                Clear();
            }
        }

        [Fact]
        public void TheWorkshopModelCountsItsUnlockDrawsFourItemsAndLevelsThem()
        {
            var info = new WorkShopInfo();
            var model = new WorkShopModel(info);
            // StartUnlock makes IsUnlocked true and puts completion about ten minutes ahead;
            // Unlocked makes it false again, counts one unlock and sets Stage1.
            model.StartUnlock();
            Assert.True(model.IsUnlocked());
            Assert.InRange(model.GetUnlockCompleteTime(), 590, 600);
            model.Unlocked();
            Assert.False(model.IsUnlocked());
            Assert.Equal(1, info.UnlockTime);
            Assert.Equal(MachineStage.Stage1, model.Stage);

            model.RefreshWSItems();
            // The draw finishes over later steps; the test waits up to 20 steps for IsFirst to
            // clear.
            Game.StepUntil(() => !info.IsFirst, 20);
            Assert.Equal(4, model.GetShowWorkShopItems().Count);
            Assert.Equal(4, info.ItemNews.Count);
            var item = model.GetShowWorkShopItems()[0];
            model.SkillUpgrade(item.Id);
            Assert.Equal(1, item.info.Lv);

            // The skill time is set five seconds in the past, so the upgrade is already over.
            item.SkillTime = (DateTime.Now.AddSeconds(-5), 2);
            int unlocked = 0;
            Action<object[]> count = args => unlocked++;
            AppEntry.Evt.AddListener(Events.WsItemUnLock, count);
            // The second check must find nothing left to do: only one WsItemUnLock event is
            // raised.
            model.CheckItemUpgradeEnd();
            model.CheckItemUpgradeEnd();
            AppEntry.Evt.RemoveListener(Events.WsItemUnLock, count);
            Assert.True(item.UnLock);
            Assert.Equal(1, unlocked);
        }

        [Fact]
        public void ReelsStepTheirImagesAndToldToStopGoBackToRest()
        {
            var images = new List<Image>();
            foreach (var y in new[] { 0f, 50f, 120f })
            {
                var image = new GameObject("Reel").AddComponent<Image>();
                image.transform.localPosition = new Vector3(0, y, 0);
                images.Add(image);
            }
            // Registered under key 7, so the static list's stop and reward calls reach this reel.
            var reel = new UIRollerAnimManager(0, images, 100f, 2f);
            UIRollerAnimList.Add(7, reel);
            reel.SetAnim(0.5f);
            Game.Step(2);
            // Each step moves them up by the speed (10), the one past the offset back to the
            // bottom; the one nearer the middle of the travel grows more.
            Assert.Equal(new[] { 20f, 70f, 10f }, images.Select(i => i.transform.localPosition.y));
            Assert.Equal(1.3f, images[1].transform.localScale.x, 3);
            Assert.False(UIRollerAnimList.IsStop(7));
            // The image is put back at 120 before the stop, so that stop begins from a known
            // layout.
            images[2].transform.localPosition = new Vector3(0, 120, 0);
            reel.isReadyStop = true;
            Game.Step(6);
            Assert.True(UIRollerAnimList.IsStop(7));
            // After stopping, the middle image is back at its starting height of 50.
            Assert.Equal(new Vector3(0, 50, 0), images[1].transform.localPosition);
            // This reel gets Gem, the first id in the list.
            UIRollerAnimList.SetRewardId(new List<ePropId> { ePropId.Gem, ePropId.Money, ePropId.Star });
            Assert.Equal(ePropId.Gem, reel.rewardId);
            UIRollerAnimList.Remove(7);
            reel.Dispose();

            var gray = new GameObject("Gray").AddComponent<Image>();
            UIShader.SetUIGray(gray);
            var material = gray.material;
            // Gray and blur each set a material with their own name.
            Assert.Equal("UISpriteGray", material.name);
            UIShader.SetUIVague(gray);
            Assert.Equal("UISpriteBlur", gray.material.name);
            UIShader.SetUIGray(gray);
            // Setting gray again gives back the same material instance, not a new one.
            Assert.Same(material, gray.material);
            UIShader.Recovery(gray);
            // Recovery takes the material off the image.
            Assert.Null(gray.material);
        }
    }
}

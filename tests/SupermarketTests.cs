/*
 * Drives the supermarket manager and its save model through the shared Game fixture. Fresh resets
 * the saved supermarket info and the MiscData counters and re-runs Init; each test then checks
 * shelf slots, stock, orders, production bonuses, replacements, free slots or unlock timing. Tests
 * that change global levels, listeners or times restore them in finally blocks, and two tests
 * restart the game to show the state survives a save and reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class SupermarketTests
    {
        readonly Game game;

        public SupermarketTests(Game game)
        {
            this.game = game;
        }

        /// <summary>
        /// With unlockedHoursAgo, Init sees the supermarket unlocked three hours back and builds
        /// its stock accordingly; isInit false makes Init rebuild rather than keep the old lists.
        /// </summary>
        static SupermarketManager Fresh(bool unlockedHoursAgo = false)
        {
            var info = DataStatic.player.playerInfo.supermarketInfo;
            info.IsUnlocked = unlockedHoursAgo;
            info.isInit = false;
            info.UnlockTimeStr = DateTime.Now.AddHours(-3).ToString();
            MiscData.OfflineTime = 0;
            MiscData.OrderStage = 0;
            MiscData.stage = 0;
            SupermarketManager.Inst.Init();
            // Cleared after Init so later code sees it locked, while the lists Init built stay in
            // the manager.
            info.IsUnlocked = false;
            return SupermarketManager.Inst;
        }

        static int[] Ids(List<PropInfo> props) => props.Select(p => p.PropId).ToArray();

        [Fact]
        public void TheStartSetsUpTheShelfSlotsAndTheStockAndUnlockedGoodsJoinTheStock()
        {
            var market = Fresh();
            // Four slots: goods 101 and 103 with 5 each, then two empty 90 slots, the first of
            // them random; the stock starts with 102 alone.
            Assert.Equal(new[] { 101, 103, 90, 90 }, Ids(market.GetCapacityProps()));
            Assert.Equal(new[] { 5, 5, 0, 0 }, market.GetCapacityProps().Select(p => p.PropNum));
            Assert.True(market.GetCapacityProps()[2].isRand);
            Assert.Equal(new[] { 102 }, Ids(market.GetInStockProps()));

            market = Fresh(unlockedHoursAgo: true);
            // Unlocked three hours ago, goods 104 to 106 join the stock after 102.
            Assert.Equal(new[] { 102, 104, 105, 106 }, Ids(market.GetInStockProps()));
        }

        [Fact]
        public void OrdersAskForGoodsInStockAndAFailedOneTakesItsGoodsOffTheStock()
        {
            var market = Fresh();
            // Lowers the prop level for this test; finally restores it to the full number of
            // supermarket props.
            MiscData.propLv = 2;
            try
            {
                // Creating an order may yield no goods, so it retries up to 50 times, setting the
                // stage back to DoneOrder before each try.
                for (int i = 0; i < 50 && market.GetOrderProps().Count == 0; i++)
                {
                    market.SupermarketOrderStage = eSupermarketOrderStage.DoneOrder;
                    market.CreateOrder();
                }
                Assert.Equal(eSupermarketOrderStage.Inproduce, market.SupermarketOrderStage);
                // The first good is one in stock; more may follow from the order's choices.
                var ordered = market.GetOrderProps()[0];
                Assert.All(market.GetOrderProps(), p => Assert.Contains(p.GetPropId(), MiscData.OrderProps));
                Assert.Equal(ePropId.Wooden_short_Pants + 1, ordered.GetPropId());
                // A coat of 40 s takes two to three times that.
                Assert.InRange(ordered.PropNum, 80, 120);

                // Stock set to 100 so the removal shows: a failed order takes away the sum of its
                // units of that good.
                market.GetInStockProps()[0].PropNum = 100;
                market.SupermarketOrderStage = eSupermarketOrderStage.Fail;
                int taken = market.GetOrderProps().Where(p => p.PropId == ordered.PropId).Sum(p => p.PropNum);
                market.AcceptOrder();
                Assert.Equal(100 - taken, market.GetInStockProps()[0].PropNum);
                // The next order is rolled at once.
                Assert.Equal(eSupermarketOrderStage.Inproduce, market.SupermarketOrderStage);
                market.SupermarketOrderStage = eSupermarketOrderStage.Success;
                market.AcceptOrder();
                Assert.Equal(eSupermarketOrderStage.Inproduce, market.SupermarketOrderStage);
                // Cancelling empties the current order without rolling a new one.
                market.CancelOrder();
                Assert.Empty(market.GetOrderProps());
            }
            finally
            {
                MiscData.propLv = StaticGlobalDataManager.SupermarketPropIds.Length;
            }
        }

        [Fact]
        public void AProductionBonusGivesTheStockProduceTimeThatTicksIntoGoodsOut()
        {
            var market = Fresh();
            int flights = 0;
            Action<object[]> fly = args => flights++;
            AppEntry.Evt.AddListener(Events.CreateCoinAddToNumFly, fly);
            try
            {
                // 100 offline seconds at stage 1 give the offline rounds counted below.
                MiscData.OfflineTime = 100;
                MiscData.stage = 1;
                market.ProduceBonus(1);
            }
            finally
            {
                // The listener is removed before the assertions, so a failing one cannot leave it
                // attached.
                AppEntry.Evt.RemoveListener(Events.CreateCoinAddToNumFly, fly);
                MiscData.OfflineTime = 0;
            }
            var good = market.GetInStockProps()[0];
            // Four offline rounds and the bonus each take one out of the stock of 5.
            Assert.Equal(0, good.PropNum);
            Assert.Equal(1, MiscData.OrderStage);
            // The bonus sets the good's out-stock time to 11 and its produce time to 24.
            Assert.Equal(11f, good.OutStockTime);
            Assert.Equal(24, good.ProduceTime);
            Assert.True(good.outstockCount > 0);
            // Exactly one coin-flight event is raised for the one bonus.
            Assert.Equal(1, flights);
            Assert.Equal(eSupermarketOrderStage.Inproduce, market.SupermarketOrderStage);
        }

        [Fact]
        public void StagesPastThirtyGiveTheirBonusToTheGoodsInStock()
        {
            var market = Fresh(unlockedHoursAgo: true);
            MiscData.stage = 32;
            market.ProduceBonus(0);
            // The one offline round takes a good out; stages 1, 4 ... 31 give good 105 1 to 11.
            Assert.Equal(32, MiscData.OrderStage);
            // 4 × 5 − 1 + 66: four goods of 5 each, one taken out, and 1 + 2 + … + 11 = 66 added.
            Assert.Equal(4 * 5 - 1 + 66, market.GetInStockProps().Sum(p => p.PropNum));
        }

        [Fact]
        public void AGoodGoesToItsShelfSlotOrAnEmptyOneUntilEverySlotIsFull()
        {
            var market = Fresh();
            // Pants go to their own slot, 5 to 6; good 104 has no slot and takes the first empty
            // one, index 2.
            market.AddCapacityProp(new PropInfo(ePropId.Wooden_short_Pants, 1, false));
            Assert.Equal(6, market.GetCapacityProps()[0].PropNum);
            market.AddCapacityProp(new PropInfo((ePropId)104, 1, false));
            Assert.Equal(104, market.GetCapacityProps()[2].PropId);
            Assert.Equal(1, market.GetCapacityProps()[2].PropNum);
            Assert.False(market.IsMaxLimit());

            // With every slot at 10 the limit is reached, and a further add leaves the count at
            // 10.
            foreach (var slot in market.GetCapacityProps()) slot.PropNum = 10;
            Assert.True(market.IsMaxLimit());
            market.AddCapacityProp(new PropInfo(ePropId.Wooden_short_Pants, 1, false));
            Assert.Equal(10, market.GetCapacityProps()[0].PropNum);
        }

        [Fact]
        public void ReplacedPropsChangeOnTheShelfOrInStockAndALevelChangeLeavesTheShownMainMenu()
        {
            var market = Fresh();
            // The replace event swaps the id wherever the old good sits, on the shelf or in stock.
            AppEntry.Evt.FireEvent(Events.ReplaceProps, ePropId.Wooden_short_Pants, (ePropId)105);
            Assert.Equal(105, market.GetCapacityProps()[0].PropId);
            AppEntry.Evt.FireEvent(Events.ReplaceProps, (ePropId)102, (ePropId)106);
            Assert.Equal(106, market.GetInStockProps()[0].PropId);

            Game.Step(3);
            Assert.IsType<MainPanel>(Mgr.uiMgr.GetTopLayer());
            // A level change with the main menu on top starts no asset load.
            AppEntry.Evt.FireEvent(Events.GameFactoryLvChange);
            Assert.False(((CacheManager)Mgr.cacheMgr).IsLoadingAsset());
            Game.Step(3);
        }

        [Fact]
        public void ANewPlayersOrdersAskForItsStockItKeepsShelfStockOrderAndPointsOverTwoStartsAndItsBonusLands()
        {
            // NewPlayer is disposed at the end, so whatever this player changes is undone.
            using (game.NewPlayer())
            {
                var market = SupermarketManager.Inst;
                // However the goods are drawn, each order asks first for the one good in stock.
                for (int i = 0; i < 10; i++)
                {
                    Assert.Equal(102, market.GetOrderProps()[0].PropId);
                    market.SupermarketOrderStage = eSupermarketOrderStage.Success;
                    market.AcceptOrder();
                }
                // PassBuild before the restart leaves the construction points at their maximum
                // once reloaded.
                market.PassBuild();
                market.AddCapacityProp(new PropInfo((ePropId)104, 1, false));
                var order = market.GetOrderProps().Select(p => (p.PropId, p.PropNum)).ToList();
                // The main screen saves every store as the player quits; the next start reads them.
                Game.StepUntil(() => Mgr.uiMgr.Get<MainPanel>()?.m_panel != null);
                AppEntry.Evt.FireEvent(Events.CloseAllPanels);
                game.Restart();
                Assert.Equal(StaticGlobalDataManager.Max_Construction_Points, market.CurConstructionPoints);
                Assert.Equal(order, market.GetOrderProps().Select(p => (p.PropId, p.PropNum)));
                Assert.Equal(new[] { 101, 103, 104, 90 }, Ids(market.GetCapacityProps()));
                Assert.Equal(new[] { 102 }, Ids(market.GetInStockProps()));

                // A failed order takes its goods off the stock; the next starts afresh and, with
                // nothing in stock to ask for, stays empty.
                int taken = order.Where(p => p.PropId == 102).Sum(p => p.PropNum);
                market.SupermarketOrderStage = eSupermarketOrderStage.Fail;
                market.AcceptOrder();
                // 5 − taken: the new player's stock of 5 less the failed order's units of 102.
                Assert.Equal(5 - taken, market.GetInStockProps()[0].PropNum);
                Assert.Empty(market.GetOrderProps());

                // A bonus's coins land in the chapter's money, a gem reward in the player's gems.
                var chapter = DataStatic.player.CurrentChapter();
                var money = chapter.GetMoney();
                // The bonus adds 100 coins to the current chapter's money.
                market.GetBonus();
                Assert.Equal(money + 100, chapter.GetMoney());
                int gems = DataStatic.player.playerInfo.GetGem();
                AppEntry.Evt.FireEvent(Events.CreateRewards, new Reward { type = eRewardType.gem, num = 5 });
                Assert.Equal(gems + 5, DataStatic.player.playerInfo.GetGem());
            }
        }

        [Fact]
        public void FreeSlotsAreTheDailyLimitLessTodaysUseAndKeepAcrossARestart()
        {
            var market = SupermarketManager.Inst;
            market.ResetUsedFreeSlotToday();
            // The daily limit is 3 after a reset.
            Assert.Equal(3, market.GetFreeSlot());
            market.AddUsedFreeSlotToday();
            market.RecordLastFreeSlotTime();
            game.Restart();
            // One slot used before the restart leaves 2 of 3 after it.
            Assert.Equal(2, SupermarketManager.Inst.GetFreeSlot());
            Assert.InRange((DateTime.Now - SupermarketManager.Inst.GetLastFreeSlotTime()).TotalMinutes, 0, 5);
            // A model over the same saved info reads 1 used, and resetting through it shows in the
            // manager at once because both work on that info.
            var model = new SuperMarketModel(DataStatic.player.playerInfo.supermarketInfo);
            Assert.Equal(1, model.GetUsedFreeSlotToday());
            model.ResetUsedFreeSlotToday();
            Assert.Equal(3, market.GetFreeSlot());
        }

        [Fact]
        public void TheSaveModelKeepsThePlayersSupermarketAndCountsItsUnlockDown()
        {
            var info = DataStatic.player.playerInfo.supermarketInfo;
            var model = new SuperMarketModel(info);
            var goods = new List<PropInfo> { new PropInfo((ePropId)102, 3, false) };
            model.SetInStockProps(goods);
            model.SetCurCPoints(40);
            model.SetAccelTime(5);
            // SetAccelTime adds rather than replaces: 5 + 5 = 10.
            model.SetAccelTime(5);
            // Same shows the model stores the list itself in the info, not a copy.
            Assert.Same(goods, info.InStockProps);
            Assert.Equal(40, info.CurConstructionPoints);
            Assert.Equal(10, model.GetAccelTime());

            // With a 600 s unlock the completion time counts down from 600; the 590 to 600 range
            // allows for time passed, and a second model over the same info reads the same.
            DataStatic.SuperMarketUnlockTime = 600;
            try
            {
                model.StartUnlock();
                Assert.InRange(model.GetUnlockCompleteTime(), 590, 600);
                Assert.InRange(new SuperMarketModel(info).GetUnlockCompleteTime(), 590, 600);
                model.Unlocked();
                Assert.True(info.IsUnlocked);
            }
            finally
            {
                // Restores a zero unlock time and a locked supermarket for later tests.
                DataStatic.SuperMarketUnlockTime = 0;
                info.IsUnlocked = false;
            }
        }
    }
}

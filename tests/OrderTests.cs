/*
 * Exercises the order system through the shared game fixture. Each test builds a fresh player with
 * Saved, advances simulated time with Game.Step and checks OrderManager, user data and the order
 * screens. Game.Step moves about 0.1 s per step, so 101 steps are just over ten seconds and 601
 * are just over a minute. Tests that listen to events collect the removals that Game.Listen
 * returns and run them in finally, so listeners never carry into later tests. Restart checks what
 * a save brings back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The collection makes every class that touches OrderManager.Ins, DataStatic and Mgr share one
    /// Game fixture, and it keeps those classes from running in parallel.
    /// </summary>
    [Collection("game")]
    public class OrderTests
    {
        readonly Game game;

        /// <summary>
        /// xUnit passes in the collection's shared Game. The test only keeps it here for NewPlayer
        /// and Restart.
        /// </summary>
        public OrderTests(Game game)
        {
            this.game = game;
        }

        /// <summary>
        /// A new player's first chapter, with the wash machine built and the cutter built with all
        /// the chapter's money (the warehouse takes cut potatoes), and the given managers; the new
        /// player goes when the test ends.
        /// </summary>
        sealed class Saved : IDisposable
        {
            /// <summary>
            /// Disposing this ends the new player, so Saved must always be used in a using block.
            /// </summary>
            readonly IDisposable newPlayer;
            public readonly ChapterInfo chapter;

            public Saved(Game game, params ManagerInfo[] unlocked)
            {
                newPlayer = game.NewPlayer();
                chapter = DataStatic.player.CurrentChapter();
                // Single makes the setup fail unless the chapter has exactly one cut machine.
                MachineController.Inst().Build(MachineController.Inst().GetMachines(eMachineType.Cut).Single());
                // The managers are replaced before Init, so Init sees only the managers given.
                // With no arguments the list is empty and no manager slots exist.
                DataStatic.player.playerInfo.managers = unlocked.ToList();
                // Init runs last so the order manager reads the built machine and the new manager
                // list.
                OrderManager.Ins.Init();
            }

            /// <summary>
            /// A saved manager order of manager 1, restored as the start would.
            /// </summary>
            public OrderInfo ManagerOrder()
            {
                // The order's id 50, manager 1 and 30-second wait gap are checked later: a
                // replacement must keep the gap and take a different id.
                var order = new OrderInfo { orderId = 50, OrderType = EOrderType.Manager, OrderObjType = EOrderObjType.Auto, OrderStatus = EOrderStatus.Producing, AutoOrderInfo = new AutoOrderInfo { ManagerId = 1, OrderWaitTimeGap = 30 } };
                // The saved orders are swapped for just this one, and Init restores them as a
                // start would.
                chapter.currentOrders = new List<OrderInfo> { order };
                OrderManager.Ins.Init();
                // Returns the manager's own restored object, not the one built above, so the
                // assertions see the fields that OrderManager updates.
                return OrderManager.Ins.GetAllOrders().Single();
            }

            public void Dispose()
            {
                newPlayer.Dispose();
            }
        }

        [Fact]
        public void TheStartRestoresTheSavedOrdersAndTimersThatTheSaveEventWrote()
        {
            using (var saved = new Saved(game))
            {
                // Finishing the guide leaves a manual copy whose id is the current MaxOrderId.
                OrderManager.Ins.InspectGuideOrder();
                OrderManager.Ins.CompleteGuideOrder();
                int id = UserDataManager.Inst.GetData().MaxOrderId;
                Game.Step(5);
                // The save event is what writes the interval timer into user data, and it fires
                // before Save so the timer is stored.
                AppEntry.Evt.FireEvent(Events.SaveOrder);
                DataStatic.player.Save();
                Assert.True(UserDataManager.Inst.GetData().OrderTimeTen > 0f);
                // After the reload, the guide's copy must come back by its id and the timer must
                // be read back above zero.
                game.Restart();
                Assert.Contains(OrderManager.Ins.GetManualOrders(), o => o.orderId == id);
                Assert.True(UserDataManager.Inst.GetData().OrderTime > 0f);
            }
        }

        [Fact]
        public void EveryTenSecondsAWaitingOrderAsksForAnUnlockedProductUntilTheCap()
        {
            using (new Saved(game))
            {
                // About ten seconds with no managers make exactly one order, for cut potatoes,
                // still waiting to be taken.
                Game.Step(101);
                var orders = OrderManager.Ins.GetAllOrders();
                Assert.Single(orders);
                Assert.Equal((int)ePropId.Cutted, orders[0].TargetProp.PropId);
                Assert.Equal(EOrderStatus.Waiting, orders[0].OrderStatus);
                // With the stored manual count zeroed, another ten seconds must leave the manual
                // order count where it was.
                UserDataManager.Inst.GetData().TotalManualOrderNum = 0;
                int normal = OrderManager.Ins.GetManualOrders().Count;
                Game.Step(100);
                Assert.Equal(normal, OrderManager.Ins.GetManualOrders().Count);
            }
        }

        [Fact]
        public void AtTheTopWarehouseLevelTheIntervalMakesNoOrder()
        {
            using (new Saved(game))
            {
                // The level equals the number of warehouse levels, the top one. A full minute then
                // makes no order.
                UserDataManager.Inst.GetData().WarehouseLvl = ResManager.Inst.WarehouseLvlDic.Count;
                Game.Step(601);
                Assert.Empty(UserDataManager.Inst.GetData().AllOrders);
            }
        }

        [Fact]
        public void TheChapterOddsChangeAtTheirLevelsAndNoIntervalOrderComesWhileTheSlotsAreDone()
        {
            using (new Saved(game))
            {
                // The array is fetched by reflection, and it is the manager's own, so the writes
                // below change its live odds.
                var ordinaryChance = Game.Private<float[]>(OrderManager.Ins, "ordinaryChance");
                // Day 64 and day 0 both leave the first odd at 0.5 after ChangerChapter.
                DataStatic.currentDay = 64;
                OrderManager.Ins.ChangerChapter();
                Assert.Equal(0.5f, ordinaryChance[0]);
                DataStatic.currentDay = 0;
                OrderManager.Ins.ChangerChapter();
                Assert.Equal(0.5f, ordinaryChance[0]);
                ordinaryChance[0] = 0.8f;
                ordinaryChance[1] = 0.18f;

                var dic = UserDataManager.Inst.GetData().AutoOrderDic;
                // Every auto slot, Max_Auto_Order_Count of them keyed from 100 up, is filled and
                // marked Completed. A minute of steps must then make no order at all.
                for (int i = 0; i < OSAStatic.Max_Auto_Order_Count; i++)
                {
                    dic[100 + i] = new AutoOrderExt(100 + i, 1000) { ProductStatus = EProductStatus.Completed };
                }
                UserDataManager.Inst.GetData().TotalManualOrderNum = 0;
                Game.Step(601);
                Assert.Empty(OrderManager.Ins.GetAllOrders());
            }
        }

        [Fact]
        public void AnUnlockedManagerGetsASlotItsOrderFollowsTheSlotAndALastStageIsHeldForTheGift()
        {
            // Each Listen call adds its own removal here, and finally runs them all.
            var undo = new List<Action>();
            var gifts = Game.Listen(Events.RefreshGiftBagShow, undo);
            using (var saved = new Saved(game, new ManagerInfo { id = 1, isUnlocked = true }))
            {
                try
                {
                    var order = saved.ManagerOrder();
                    Game.Step();
                    // The slot is keyed by the manager's id, and the restored order holds that
                    // same object.
                    var slot = UserDataManager.Inst.GetData().AutoOrderDic[1];
                    Assert.Same(slot, order.AutoOrderExt);
                    Assert.Equal(60f, slot.MaxTime);
                    // A step also adds a non-manager order beside the manager's.
                    Assert.Contains(OrderManager.Ins.GetAllOrders(), o => o.OrderType != EOrderType.Manager);
                    // A 0.45 s slot restarted from zero reaches stage 1 within five steps, about
                    // half a second, while the order keeps producing.
                    slot.MaxTime = 0.45f;
                    slot.NowTime = 0f;
                    slot.ShowStage = 0;
                    Game.Step(5);
                    Assert.Equal(1, slot.ShowStage);
                    Assert.Equal(EOrderStatus.Producing, order.OrderStatus);

                    // With RequestCount at 5, six more steps hold the slot in production, post one
                    // gift bag refresh and set MapMouse's flag.
                    UserDataManager.Inst.GetData().RequestCount = 5;
                    Game.Step(6);
                    Assert.Equal(EProductStatus.InProduction, slot.ProductStatus);
                    Assert.Single(gifts);
                    Assert.True(MapMouse.Inst.isMouse);

                    // Zeroing RequestCount lets the held slot finish, and the order completes with
                    // it.
                    UserDataManager.Inst.GetData().RequestCount = 0;
                    Game.Step(6);
                    Assert.Equal(EProductStatus.Completed, slot.ProductStatus);
                    Assert.Equal(EOrderStatus.Completed, order.OrderStatus);
                }
                finally
                {
                    // The flag lives on a shared instance, so it is cleared even when an assertion
                    // failed.
                    MapMouse.Inst.isMouse = false;
                    undo.ForEach(u => u());
                }
            }
        }

        [Fact]
        public void RemovingAManagerOrderReplacesItForThatManagerAndQueriesFilterByStatus()
        {
            using (var saved = new Saved(game, new ManagerInfo { id = 1, isUnlocked = true }))
            {
                var order = saved.ManagerOrder();
                // The countdown found by order id is the same slot object the order carries.
                Assert.Same(order.AutoOrderExt, OrderManager.Ins.GetAutoOrderCountDownByOrderId(order.orderId));
                Assert.Single(OrderManager.Ins.GetAutoOrders());
                Assert.Empty(OrderManager.Ins.GetManualOrders());
                // After removal, one step makes a replacement for manager 1 with a new id and the
                // same 30-second gap.
                OrderManager.Ins.RemoveOrderByOrderId(order.orderId);
                Game.Step();
                var next = OrderManager.Ins.GetAllOrders().Single(o => o.OrderType == EOrderType.Manager);
                Assert.NotEqual(order.orderId, next.orderId);
                Assert.Equal(1, next.AutoOrderInfo.ManagerId);
                Assert.Equal(30f, next.AutoOrderInfo.OrderWaitTimeGap);

                // Once the order is marked Completed, removing by manager id drops it from the
                // list.
                next.OrderStatus = EOrderStatus.Completed;
                OrderManager.Ins.RemoveOrderByManagerId(1);
                Assert.DoesNotContain(next, OrderManager.Ins.GetAllOrders());
            }
        }

        [Fact]
        public void AcceptingAWaitingOrderAndCompletingOnePostTheirEvents()
        {
            var undo = new List<Action>();
            var accepted = Game.Listen(Events.AcceptOrderById, undo);
            var completed = Game.Listen(Events.CompleteOrderById, undo);
            using (new Saved(game))
            {
                try
                {
                    OrderManager.Ins.InspectGuideOrder();
                    // Accepting the guide id with false posts no accept event.
                    OrderManager.Ins.AcceptOrderById(GuideDataManager.orderGuideID, false);
                    Assert.Empty(accepted);
                    OrderManager.Ins.CompleteGuideOrder();
                    int id = UserDataManager.Inst.GetData().MaxOrderId;
                    // The accept event carries its name, the id, 1, the true flag and the Normal
                    // type.
                    OrderManager.Ins.AcceptOrderById(id, true);
                    Assert.Equal(new object[] { "AcceptOrderById", id, 1, true, EOrderType.Normal }, accepted.Single());
                    // CompleteGuideOrder already posted a completion, so it is cleared before this
                    // completion is checked.
                    completed.Clear();
                    OrderManager.Ins.CompleteOrderById(id, true);
                    Assert.Equal(new object[] { "CompleteOrderById", id, true, 1 }, completed.Single());
                }
                finally
                {
                    undo.ForEach(u => u());
                }
            }
        }

        [Fact]
        public void TheTutorialOrderAsksForOneWashedPotatoAndItsCompletionAddsAWaitingCopy()
        {
            var undo = new List<Action>();
            var completed = Game.Listen(Events.CompleteOrderById, undo);
            using (new Saved(game))
            {
                try
                {
                    // Inspecting the guide order adds nothing to the order list.
                    OrderManager.Ins.InspectGuideOrder();
                    Assert.Empty(OrderManager.Ins.GetAllOrders());
                    OrderManager.Ins.CompleteGuideOrder();
                    // The completion event's second argument is the guide's id.
                    Assert.Equal(GuideDataManager.orderGuideID, completed.Single()[1]);
                    // The copy is the only manual order, with id 1, 4 stars, time 15 and washed
                    // potatoes as its target.
                    var copy = OrderManager.Ins.GetManualOrders().Single();
                    Assert.Equal(1, copy.orderId);
                    Assert.Equal(4, copy.BaseStarNum);
                    Assert.Equal(15, copy.OrderTime);
                    Assert.Equal((int)ePropId.Washed, copy.TargetProp.PropId);
                }
                finally
                {
                    undo.ForEach(u => u());
                }
            }
        }

        /// <summary>
        /// orderInfo is set before any step, so the view that loads on a later step is built from
        /// this order.
        /// </summary>
        static OrderPanel Open(OrderInfo order)
        {
            var panel = Mgr.uiMgr.Add<OrderPanel>();
            panel.orderInfo = order;
            Game.StepUntil(() => panel.m_panel != null);
            return panel;
        }

        [Fact]
        public void OrdersMadeSinceTheStartTakeNewIdsAndShowAndTheScreenEndsAWaitMovesTheTargetsStockAndPaysAnOrderForGood()
        {
            var undo = new List<Action>();
            var rewards = Game.Listen(Events.CreateRewards, undo);
            using (var saved = new Saved(game))
            {
                Game.Step(601);
                var orders = OrderManager.Ins.GetAllOrders();
                // Every order made over the minute has its own id, and the list screen shows one
                // row per order.
                Assert.Equal(orders.Count, orders.Select(o => o.orderId).Distinct().Count());
                var list = Mgr.uiMgr.Add<OrderSelectPanel>();
                Game.StepUntil(() => list.m_panel != null);
                Assert.Equal(orders.Count, list.m_panel.OrderList.items.Count);
                Mgr.uiMgr.Close(list, true);

                var order = OrderManager.Ins.GetManualOrders()[0];
                // The wait is set to 90. Fifteen steps take about 1.5 s, leaving about 88.5, which
                // is inside 88 to 89.
                OrderManager.Ins.SetOrderByOrderId(order.orderId, 90);
                Game.Step(15);
                Assert.InRange(order.WaitTime, 88, 89);
                var player = DataStatic.player.playerInfo;
                // The warehouse holds four washed potatoes and one cut potato.
                saved.chapter.propsInWarehouse = new List<PropInfo> { PropInfo.GetNew(ePropId.Washed, 4), PropInfo.GetNew(ePropId.Cutted, 1) };
                var panel = Open(order);
                try
                {
                    var row = Game.Private<OrderItem>(panel, "OwnOrderItem");
                    // The waiting row shows status 2 and costs "2" gems.
                    Assert.Equal(2, row.status);
                    Assert.Equal("2", row.m_panel.CostTextTxt.text);
                    // With 1 gem the pass does nothing and the wait stays. With 3 gems it spends
                    // 2, leaving 1, clears the wait and sets the row to -1.
                    player.SetGem(1);
                    panel.m_panel.DemPassBtn.onClick.Invoke();
                    Assert.True(order.WaitTime > 0);
                    player.SetGem(3);
                    panel.m_panel.DemPassBtn.onClick.Invoke();
                    Assert.Equal(1, player.GetGem());
                    Assert.Equal(-1, row.status);
                    Assert.Equal(0, order.WaitTime);
                    Mgr.uiMgr.Close(panel, true);

                    // Opened again, the order is short of its one cut potato, the one the warehouse
                    // holds: with no ad loaded yet nothing comes; the watched ad moves that stock
                    // into the order, pays the order's worth and settles it, and the settled row
                    // takes no more.
                    panel = Open(order);
                    panel.m_panel.AdPassBtn.Btn.onClick.Invoke();
                    Assert.Empty(rewards);
                    panel.m_panel.AdPassBtn.Btn.onClick.Invoke();
                    panel.m_panel.AdPassBtn.Btn.onClick.Invoke();
                    Assert.Equal(10, ((Reward)rewards.Single()[0]).num);
                    Assert.Equal(1, order.Progress);
                    // The washed potatoes stay in the warehouse, the cut potato leaves it, and the
                    // bag ends with two cut potatoes and one gem.
                    Assert.Equal(4, GoodsManager.Inst.GetGoodNum((int)ePropId.Washed));
                    Assert.Equal(0, GoodsManager.Inst.GetGoodNum((int)ePropId.Cutted));
                    Assert.Equal(2, BagManager.GetBagSingleNum((int)ePropId.Cutted));
                    Assert.Equal(1, BagManager.GetBagSingleNum((int)ePropId.Gem));
                    // About 10 for the settled order (its price floats), and the ad's 10 that the start's listener credits.
                    Assert.InRange((int)saved.chapter.GetMoney(), 19, 21);
                    // Closing the order screen reopens the order list, which is then closed so the
                    // save and restart start from no screens.
                    panel.m_panel.CloseBtn.onClick.Invoke();
                    Assert.Null(Mgr.uiMgr.Get<OrderPanel>());
                    Game.StepUntil(() => Mgr.uiMgr.Get<OrderSelectPanel>()?.m_panel != null);
                    Mgr.uiMgr.Close(Mgr.uiMgr.Get<OrderSelectPanel>(), true);
                    AppEntry.Evt.FireEvent(Events.SaveOrder);
                    game.Restart();
                    // The settled order is not restored, while the bag's two cut potatoes are.
                    Assert.DoesNotContain(OrderManager.Ins.GetAllOrders(), o => o.orderId == order.orderId);
                    Assert.Equal(2, BagManager.GetBagSingleNum((int)ePropId.Cutted));
                }
                finally
                {
                    undo.ForEach(u => u());
                    // The panel is closed again here in case an assertion stopped the test while
                    // it was open.
                    Mgr.uiMgr.Close(panel, true);
                }
            }
        }

        [Fact]
        public void TheNewOrderRewardOfAPropTheBagLacksTakesOneEntryThatTheScreenKeepsCounting()
        {
            using (new Saved(game))
            {
                // The order is built by hand and never added to the order list. The screen only
                // needs it to open.
                var order = new OrderInfoExt { orderId = 3 };
                order.AddProp(new OrderProp((int)ePropId.Cutted, 2, 1, 0, false));
                var panel = Open(order);
                try
                {
                    // Two notifications leave one gem entry in the bag with a count of 2, and the
                    // screen's prop list holds that same entry once.
                    panel.OnNotification("NewOrderReward", null);
                    panel.OnNotification("NewOrderReward", null);
                    var gem = Assert.Single(BagManager.Instance.bagListCache, p => p.PropId == (int)ePropId.Gem);
                    Assert.Equal(2, gem.PropNum);
                    Assert.Single(panel.m_panel.PropList.datas, gem);
                }
                finally
                {
                    Mgr.uiMgr.Close(panel, true);
                }
            }
        }

        [Fact]
        public void AnOrderRowShowsItsIconAndSelectionAndItsClickOpensTheOrderAndClosesTheList()
        {
            using (new Saved(game))
            {
                var order = new OrderInfoExt { orderId = 3, Progress = 2 };
                order.AddProp(new OrderProp((int)ePropId.Washed, 2, 1, 0, false));
                // Added straight to the user data, this order becomes the list's only row.
                UserDataManager.Inst.GetData().AllOrders.Add(order);
                var list = Mgr.uiMgr.Add<OrderSelectPanel>();
                Game.StepUntil(() => list.m_panel != null);
                var row = (OrderSelectItem)list.m_panel.OrderList.items.Single();
                // The row's view component is read from the list's second child.
                var com = list.m_panel.OrderList.transform.GetChild(1).GetComponent<OrderSelectItemCom>();
                // The icon's parent image uses the sprite named after the washed prop's id number.
                Assert.Equal(((int)ePropId.Washed).ToString(), com.HeadIconImg.transform.parent.GetComponent<UnityEngine.UI.Image>().sprite.name);
                row.SetSelect(true);
                Assert.True(com.SelectImg.gameObject.activeSelf);

                // Every click handler on the row is called, as a tap would call them.
                foreach (var tap in com.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>()) tap.OnPointerClick(null);
                Game.StepUntil(() => Mgr.uiMgr.Get<OrderPanel>()?.m_panel != null);
                Assert.Same(order, Mgr.uiMgr.Get<OrderPanel>().orderInfo);
                // Its stock was in: the empty bag takes one washed potato as the order settles.
                Assert.Equal(1, BagManager.GetBagSingleNum((int)ePropId.Washed));
                Assert.Null(Mgr.uiMgr.Get<OrderSelectPanel>());
                Mgr.uiMgr.Close(Mgr.uiMgr.Get<OrderPanel>(), true);
            }
        }
    }
}

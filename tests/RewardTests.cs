/*
 * Exercises the reward box, the bag and gift bag rows, and the prop preview. Box opens
 * RandomBoxPanel on red, blue and red items centred at index 2. Its Dispose closes any results
 * screen and then the box, and steps once so the closes take effect. Spin taps the button and
 * waits out the spin. Tests that change shared state, such as the bag, the tutorial flag or event
 * listeners, undo it in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PririTo;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// This class shares the "game" collection's fixture, so it never runs beside the other classes
    /// that touch Mgr.uiMgr.
    /// </summary>
    [Collection("game")]
    public class RewardTests
    {
        readonly Game game;

        public RewardTests(Game game) => this.game = game;

        /// <summary>The reward box opened on three items at index 2, rolling three a spin; closed after.</summary>
        sealed class Box : IDisposable
        {
            public readonly RandomBoxPanel panel;

            public Box()
            {
                // The three given models carry only a type. Spins replace them with rolled models.
                var items = new[] { ItemType.LittleRed, ItemType.LittleBlue, ItemType.LittleRed }.Select(t => new WorkShopItemModel { ItemType = t }).ToList();
                RandomBoxPanel.OpenUI(items, 2);
                panel = Mgr.uiMgr.Get<RandomBoxPanel>();
                Game.StepUntil(() => panel.m_panel != null, 30);
            }

            public UGUIListAdapter List => panel.m_panel.listAdapter;

            /// <summary>
            /// Reads the adapter's current data, so after a spin this holds the rolled items and
            /// not the three given.
            /// </summary>
            public List<WorkShopItemModel> Rolled => List.datas.Cast<WorkShopItemModel>().ToList();

            /// <summary>A spin: 2 s turning, 1 s waiting, 0.8 s to the stop.</summary>
            public void Spin()
            {
                // The button hides while the spin runs and shows again once it stops.
                panel.m_panel.SpinBtn.onClick.Invoke();
                Assert.False(panel.m_panel.SpinBtn.gameObject.activeSelf);
                // At about 0.1 s per step, 39 steps cover the 3.8 s spin with one step to spare.
                Game.Step(39);
                Assert.True(panel.m_panel.SpinBtn.gameObject.activeSelf);
            }

            public void Dispose()
            {
                // A stop at the last item opens the results screen, so it is closed first, then
                // the box.
                Mgr.uiMgr.Close<ChestOpenPanel>(force: true);
                Mgr.uiMgr.Close(panel, true);
                Game.Step();
            }
        }

        [Fact]
        public void TheBoxShowsItsItemsAtTheIndexWithTheirIconsAndTheDiamonds()
        {
            using (var box = new Box())
            {
                Game.Step();
                Assert.Equal(new[] { "Icon_LittleRed", "Icon_LittleBlue", "Icon_LittleRed" },
                    box.List.items.Cast<RandomBoxItem>().Select(c => c.m_panel.RandomBoxItemImg.sprite.name));
                // The centre index is the one given to OpenUI.
                Assert.Equal(2, box.panel.m_panel.listScroll.CenterIndex);
                Assert.Equal("Diamond.png", box.panel.m_panel.Diamond4Img.sprite.name);
                Assert.True(box.panel.m_panel.SpinBtn.gameObject.activeSelf);

                // A tap before the first spin picks a shown item.
                box.List.OnClickItem(1);
                Assert.Equal(ItemType.LittleBlue, box.List.ItemClick().type);
            }
        }

        [Fact]
        public void ASpinRollsItsItemsAndStopsAtTheNextIndexEachTime()
        {
            using (var box = new Box())
            {
                // Each spin rolls three items of the two types, with counts from 2 to 4. The first
                // spin stops at index 0, after the opening index 2, and the next stops at 1.
                box.Spin();
                var rolled = box.Rolled;
                Assert.Equal(3, rolled.Count);
                Assert.InRange(rolled[0].ItemType, ItemType.LittleBlue, ItemType.LittleRed);
                Assert.All(rolled, r => Assert.InRange(r.Num, 2, 4));
                Assert.Equal(0, box.panel.m_panel.listScroll.CenterIndex);
                box.Spin();
                Assert.Equal(1, box.panel.m_panel.listScroll.CenterIndex);
                // Two spins do not reach the last item, so no results screen opens.
                Assert.Null(Mgr.uiMgr.Get<ChestOpenPanel>());
            }
        }

        [Fact]
        public void TheStopAtTheLastItemSweepsTheLightAndOpensTheResultsAndACellTapStopsThere()
        {
            int sounds = 0;
            using (var box = new Box())
            {
                // The third spin stops at index 2, the last item. That stop opens the results with
                // the rolled counts, qualities and icons and fires the confetti.
                box.Spin();
                box.Spin();
                box.Spin();
                var rolled = box.Rolled;
                var results = Mgr.uiMgr.Get<ChestOpenPanel>();
                Assert.Equal(rolled.Select(r => (r.Num, r.Quality)), results.itemModels.Select(m => (m.Num, m.Quality)));
                Assert.Equal("Icon_" + rolled[0].ItemType, results.itemModels[0].Icon);
                Assert.True(box.panel.m_panel.ConfettiBlastRainbow.gameObject.activeSelf);
                // The light sweeps until it reaches x 960.
                Game.StepUntil(() => box.panel.m_panel.LightImg.localPosition.x == 960f, 6);
                Mgr.uiMgr.Close(results, true);

                // The scroll starts over from the first item.
                box.Spin();
                Assert.Equal(0, box.panel.m_panel.listScroll.CenterIndex);
                Assert.Null(Mgr.uiMgr.Get<ChestOpenPanel>());

                // A cell tap after the spins plays one source of that clip, picks the rolled item
                // at that index and centres the scroll on it within nine steps.
                box.List.OnClickItem(1);
                sounds = GameObject.Find("[Audio]").GetComponents<AudioSource>().Count(s => s.clip != null && s.clip.name == "41" && s.isPlaying);
                Assert.Equal(box.Rolled[1].ItemType, box.List.ItemClick().type);
                Game.Step(9);
                Assert.Equal(1, box.panel.m_panel.listScroll.CenterIndex);
            }
            // The sound count is taken while the box is open and checked after it closes.
            Assert.Equal(1, sounds);
        }

        [Fact]
        public void TheBagAndGiftBagSlotsShowTheirPropsAndTheRewardScreensOpenWithTheirViews()
        {
            // The order screen's bag: the prop's icon, "X" and its count, the white tint.
            var bag = UserDataManager.Inst.GetData().Bag;
            // Both props go into the shared bag, so finally takes them out again.
            var prop = PropInfo.GetNew(ePropId.Washed, 4);
            var rare = PropInfo.GetNew(ePropId.RareChest, 1);
            bag.Add(prop);
            bag.Add(rare);
            var order = Mgr.uiMgr.Add<OrderPanel>();
            order.orderInfo = new OrderInfoExt { orderId = 3 };
            try
            {
                Game.StepUntil(() => order.m_panel != null, 30);
                var cells = order.m_panel.PropList.items.Cast<PropItem>().ToList();
                // The washed potato's cell is second to last, just before the rare chest's.
                var slot = cells[cells.Count - 2];
                Assert.Equal("X4", slot.m_panel.NumTxt.text);
                Assert.Equal("Icon_Washed", slot.m_panel.IconImg.sprite.name);
                Assert.Equal(UITools.HexToColor("89A5A9"), slot.m_panel.PropItemImg.color);
                // The rare chest's row gives it the blue tint.
                Assert.Equal(UITools.HexToColor("89FDFF"), cells.Last().m_panel.PropItemImg.color);
            }
            finally
            {
                bag.Remove(prop);
                bag.Remove(rare);
                Mgr.uiMgr.Close(order, true);
            }

            // A gift bag row's contents: icons at 100 x 100 and "x" counts.
            DataStatic.tutorial.tutorialInfo.hasFinishNewTutorial = true;
            // Setting the tutorial flag first lets the shop open, and finally clears the flag
            // again.
            ShopPanel.OpenUI();
            try
            {
                Game.StepUntil(() => Mgr.uiMgr.Get<ShopPanel>()?.m_panel != null, 30);
                // The first gift bag row holds a gem cell with "x3" and a second cell with "x1".
                var row = (GiftBagItem)Mgr.uiMgr.Get<ShopPanel>().m_panel.GiftBagContent.items[0];
                var cells = row.m_panel.RewardContent.items.Cast<PropItem2>().ToList();
                Assert.Equal(new[] { "x3", "x1" }, cells.Select(c => c.m_panel.ItemNumTxt.text));
                Assert.Equal("Icon_Gem", cells[0].m_panel.IconImg.sprite.name);
                Assert.Equal(new Vector2(100f, 100f), cells[0].m_panel.IconImg.rectTransform.sizeDelta);
            }
            finally
            {
                DataStatic.tutorial.tutorialInfo.hasFinishNewTutorial = false;
                Mgr.uiMgr.Close<ShopPanel>(force: true);
            }

            // These two screens are only checked to build their views, then closed and stepped
            // once.
            var chest = Mgr.uiMgr.Add<ChestOpenPanel>();
            var slots = Mgr.uiMgr.Add<SlotMachinePanel>();
            Game.StepUntil(() => chest.m_panel != null && slots.m_panel != null, 30);
            Mgr.uiMgr.Close(chest, true);
            Mgr.uiMgr.Close(slots, true);
            Game.Step();
        }

        [Fact]
        public void ThePreviewStepsThroughItsPropsBehindTheNodeButtonAndTheLastTapClosesIt()
        {
            // Toasts are collected through a plain listener that finally removes.
            var toasts = new List<object[]>();
            Action<object[]> toast = args => toasts.Add(args);
            AppEntry.Evt.AddListener(Events.SpecialToast, toast);
            try
            {
                GetPropsPanel.OpenUI(new List<PropInfo> { GamePropsManager.GetCurrentPropInfo("Gem"), GamePropsManager.GetCurrentPropInfo("Coupon") });
                var preview = Mgr.uiMgr.Get<GetPropsPanel>();
                Game.StepUntil(() => preview.m_panel != null, 30);
                var view = preview.m_panel;
                Assert.Equal("Gem", view.TitleTxt.text);
                // The mask stays hidden until the last prop is shown.
                Assert.False(view.MaskBtn.gameObject.activeSelf);

                // The first tap shows the node button and leaves the title on the gem. The node
                // button then moves to the coupon, hides itself and shows the mask.
                view.Btn.onClick.Invoke();
                Assert.True(view.ManagerNodeBtn.gameObject.activeSelf);
                Assert.Equal("Gem", view.TitleTxt.text);
                view.ManagerNodeBtn.onClick.Invoke();
                Assert.False(view.ManagerNodeBtn.gameObject.activeSelf);
                Assert.Equal("Coupon", view.TitleTxt.text);
                Assert.True(view.MaskBtn.gameObject.activeSelf);

                // A tap on the mask closes the preview and posts one special toast whose first
                // argument is 5.
                view.MaskBtn.onClick.Invoke();
                Assert.Null(Mgr.uiMgr.Get<GetPropsPanel>());
                Assert.Equal(5, Assert.Single(toasts)[0]);
                Game.Step(5);
            }
            finally
            {
                AppEntry.Evt.RemoveListener(Events.SpecialToast, toast);
                Mgr.uiMgr.Close<GetPropsPanel>(force: true);
            }
        }

        [Fact]
        public void ThePreviewShowsAPropsLevelBarAndDotFromItsCountAndRowSavesItsLevelAndAMoneyListCloses()
        {
            using (game.NewPlayer())
            {
                // The rare chest's levels take 2, 4 and 8 of it. One the player doesn't hold is
                // new; a held one is the player's own.
                var first = GamePropsManager.GetCurrentPropInfo("RareChest");
                // The held chest has 4 at level 1, and the bag holds nothing else for this new
                // player.
                var held = PropInfo.GetNew(ePropId.RareChest, 4);
                held.PropLvel = 1;
                UserDataManager.Inst.GetData().Bag.Add(held);
                GetPropsPanel.OpenUI(new List<PropInfo> { first, GamePropsManager.GetCurrentPropInfo("RareChest") });
                var preview = Mgr.uiMgr.Get<GetPropsPanel>();
                Game.StepUntil(() => preview.m_panel != null, 30);
                var view = preview.m_panel;
                // The first chest shows "LV.0" with the bar at half. After the next taps, the held
                // one shows "LV.1" with a full bar and its red dot.
                Assert.Equal(("LV.0", 0.5f), (view.LevelTextTxt.text, view.ProgressBarImg.fillAmount));
                Assert.True(view.ProgressBgImg.gameObject.activeSelf);
                Assert.False(view.RedPointImg.gameObject.activeSelf);

                view.Btn.onClick.Invoke();
                view.ManagerNodeBtn.onClick.Invoke();
                Assert.Equal(("LV.1", 1f), (view.LevelTextTxt.text, view.ProgressBarImg.fillAmount));
                Assert.True(view.RedPointImg.gameObject.activeSelf);
                view.MaskBtn.onClick.Invoke();
                Game.Step(5);
                // The close saved the shown prop at its level.
                var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerInfo>(PlayerPrefs.GetString(eKeys.PlayerInfo.ToString()));
                Assert.Equal(1, Assert.Single(saved.userData.Bag).PropLvel);

                var undo = new List<Action>();
                var currency = Game.Listen(Events.OnCurrencyChange, undo);
                // A money preview closes on its first tap, and five steps let the close finish.
                GetPropsPanel.OpenUI(new List<PropInfo> { GamePropsManager.GetCurrentPropInfo("Money") });
                preview = Mgr.uiMgr.Get<GetPropsPanel>();
                Game.StepUntil(() => preview.m_panel != null, 30);
                preview.m_panel.Btn.onClick.Invoke();
                Game.Step(5);
                undo.ForEach(u => u());
                // Unity's == reports a destroyed object as null, so this checks that the preview's
                // object was destroyed.
                Assert.True(preview.gameObject == null);
                // The coins' close tells the readers which currency changed.
                Assert.All(currency, args => Assert.Equal(ePropId.Money, args[1]));
                Assert.NotEmpty(currency);
            }
        }

        [Fact]
        public void ATapWhileThePreviewsNodePlaysWaitsForTheNextAndAPropBelowMaxShowsItsBarAfterOneAtMax()
        {
            using (game.NewPlayer())
            {
                // The gem has no levels, so it is at its max; the new rare chest is not.
                GetPropsPanel.OpenUI(new List<PropInfo> { GamePropsManager.GetCurrentPropInfo("Gem"), GamePropsManager.GetCurrentPropInfo("RareChest") });
                var preview = Mgr.uiMgr.Get<GetPropsPanel>();
                Game.StepUntil(() => preview.m_panel != null, 30);
                var view = preview.m_panel;
                Assert.False(view.ProgressBgImg.gameObject.activeSelf);

                // While the node's manager plays, a tap does nothing. Once it stops, the tap and
                // the node button move on to the chest.
                view.Manager.IsPlay = true;
                view.Btn.onClick.Invoke();
                view.Manager.IsPlay = false;
                view.Btn.onClick.Invoke();
                view.ManagerNodeBtn.onClick.Invoke();
                Assert.Equal("RareChest", view.TitleTxt.text);
                // The chest is below its max, so its bar and unlock button show after the gem,
                // which showed none.
                Assert.True(view.ProgressBgImg.gameObject.activeSelf);
                Assert.True(view.UnLockBtn.gameObject.activeSelf);
                view.MaskBtn.onClick.Invoke();
                Game.Step(5);
                Assert.Null(Mgr.uiMgr.Get<GetPropsPanel>());
            }
        }
    }
}

/*
 * Exercises the shop panel, its coupon and gift-bag rows, and the gift-bag popup by driving the
 * running game through its UI manager and event bus. A disposable Shop helper marks the tutorial
 * finished, opens the panel and steps frames until its view exists. Disposing it clears the flag,
 * force-closes any reward or prompt panel the test raised, and clicks the close button if the
 * panel is still registered. Tests that change shared state such as the paid flag, the bought
 * product or the popup callback put it back in finally blocks, so the next test starts from the
 * same game.
 */
using System;
using System.Linq;
using PririTo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Joining the "game" collection makes xUnit run these tests one at a time with the other
    /// classes in it, so the global managers and DataStatic state they touch are never changed by
    /// two tests at once.
    /// </summary>
    [Collection("game")]
    public class ShopTests
    {
        /// <summary>The shop as the HUD's button opens it, the tutorial over; closed again after.</summary>
        sealed class Shop : IDisposable
        {
            /// <summary>
            /// Resolved only after the view has loaded, so tests can read both its page data and
            /// its m_panel view directly.
            /// </summary>
            public readonly ShopPanel panel;

            public Shop()
            {
                // OpenUI opens nothing while the tutorial is unfinished, as the button test shows,
                // so the flag must be set before the call.
                DataStatic.tutorial.tutorialInfo.hasFinishNewTutorial = true;
                ShopPanel.OpenUI();
                // Steps at most 30 frames until the view exists; the null-conditional covers the
                // frames where the panel is not yet registered with the UI manager.
                Game.StepUntil(() => Mgr.uiMgr.Get<ShopPanel>()?.m_panel != null, 30);
                panel = Mgr.uiMgr.Get<ShopPanel>();
            }

            /// <summary>
            /// Casts the list's adapter at that index, so asking for the wrong row type fails the
            /// cast.
            /// </summary>
            public T Row<T>(UGUIListAdapter list, int index) where T : BaseItemAdapter => (T)list.items[index];

            public void Dispose()
            {
                // Cleared first so later tests see the tutorial unfinished, which the button test
                // relies on.
                DataStatic.tutorial.tutorialInfo.hasFinishNewTutorial = false;
                Mgr.uiMgr.Close<GetPropsPanel>(force: true);
                Mgr.uiMgr.Close<PromptPopPanel>(force: true);
                // A test may already have closed the panel with its button, so the button is
                // clicked only if the manager still holds a shop.
                if (Mgr.uiMgr.Get<ShopPanel>() != null) panel.m_panel.CloseBtn.onClick.Invoke();
                // One frame lets the closes take effect before the next test opens anything.
                Game.Step();
            }
        }

        /// <summary>
        /// True when any AudioSource on the "[Audio]" object is playing a clip of that name; if
        /// that object is absent, GetComponents is called on null and throws.
        /// </summary>
        static bool Playing(string sound) =>
            GameObject.Find("[Audio]").GetComponents<AudioSource>().Any(s => s.clip != null && s.clip.name == sound && s.isPlaying);

        [Fact]
        public void TheShopOpensPastTheTutorialWithItsPagesGiftBagsAndTabsAndClosesWithItsButton()
        {
            using (var shop = new Shop())
            {
                var panel = shop.panel;
                // Five pages in ShopPageType order, each with the item count the shop data gives
                // it; the COIN page holds shop ids 1 and 2.
                Assert.Equal(new[] { 1, 4, 2, 4, 1 }, panel.shopItemInfos.Select(p => p.Count));
                Assert.Equal(new[] { 1, 2 }, panel.shopItemInfos[(int)ShopPageType.COIN].Select(i => i.ShopId));
                Assert.Equal(5, panel.m_panel.shopNodeList.items.Count);
                Assert.Equal(new[] { 20, 21 }, panel.m_panel.GiftBagContent.datas.Cast<ShopItemInfo>().Select(i => i.ShopId));
                // Six tab labels against five pages; the first tab is the one selected on open.
                Assert.Equal(new[] { "VIP", "Special", "Coin", "Coupon", "Gem", "Giftbag" }, panel.m_panel.TabComp.tabs.Select(t => t.desc));
                Assert.Equal(0, panel.m_panel.TabComp.CurIdx);

                // The shop data refresh rebuilds the pages; after the close nothing listens.
                var pages = panel.shopItemInfos;
                AppEntry.Evt.FireEvent(Events.RefreshShopPanel);
                // NotSame shows the refresh assigns a new page collection rather than editing the
                // old one.
                Assert.NotSame(pages, panel.shopItemInfos);
                panel.m_panel.CloseBtn.onClick.Invoke();
                Assert.Null(Mgr.uiMgr.Get<ShopPanel>());
                // The panel object outlives its close, so its field can still be read to show that
                // a later refresh no longer replaces it.
                pages = panel.shopItemInfos;
                AppEntry.Evt.FireEvent(Events.RefreshShopPanel);
                Assert.Same(pages, panel.shopItemInfos);
            }
        }

        [Fact]
        public void TheShopButtonPlaysTheSoundOnlyPastTheTutorialAndDropsACouponAskWhileTheShopIsOpen()
        {
            // This test opens without the helper because it needs the tutorial unfinished for its
            // first half.
            try
            {
                ShopPanel.OpenUI();
                // With the tutorial unfinished no shop is opened and no sound plays; a prompt
                // appears instead.
                Assert.Null(Mgr.uiMgr.Get<ShopPanel>());
                Assert.False(Playing("DiamondShopOnOff"));
                Game.StepUntil(() => Mgr.uiMgr.Get<PromptPopPanel>()?.m_panel != null, 30);
                // The prompt text is compared exactly, so any change to that string breaks this
                // assertion.
                Assert.Equal("点击商店界面异常", Mgr.uiMgr.Get<PromptPopPanel>().m_panel.TipsTextTxt.text);
                Mgr.uiMgr.Close<PromptPopPanel>(force: true);

                DataStatic.tutorial.tutorialInfo.hasFinishNewTutorial = true;
                // The sound is checked before any frame is stepped, so it starts within the OpenUI
                // call itself.
                ShopPanel.OpenUI((int)ProductIdType.BUY_COUPON);
                Assert.True(Playing("DiamondShopOnOff"));
                var shop = Mgr.uiMgr.Get<ShopPanel>();
                Game.StepUntil(() => shop.m_panel != null, 30);
                // A second open while the shop is up keeps the same panel instance and raises a
                // prompt rather than another shop.
                ShopPanel.OpenUI((int)ProductIdType.BUY_COUPON);
                Assert.Same(shop, Mgr.uiMgr.Get<ShopPanel>());
                Game.StepUntil(() => Mgr.uiMgr.Get<PromptPopPanel>()?.m_panel != null, 30);
                shop.m_panel.CloseBtn.onClick.Invoke();
            }
            finally
            {
                // Restores the unfinished tutorial and clears any prompt even when an assertion
                // above failed.
                DataStatic.tutorial.tutorialInfo.hasFinishNewTutorial = false;
                Mgr.uiMgr.Close<PromptPopPanel>(force: true);
                Game.Step();
            }
        }

        [Fact]
        public void TheCouponNodeShowsSelectedAndItsTipsToggleWithTheCouponPackPrice()
        {
            using (var shop = new Shop())
            {
                // The first node of the page list; SetSelect drives its look directly, without
                // clicking a tab.
                var node = shop.Row<ShopNode>(shop.panel.m_panel.shopNodeList, 0);
                var tips = node.m_panel.Tips.transform.Find("tips").gameObject;
                node.SetSelect(true);
                // Selected: the title turns gold (255, 237, 1), the background uses the _0 sprite,
                // and the tips stay hidden until clicked.
                Assert.Equal((Color)new Color32(255, 237, 1, 255), node.m_panel.TitleTxt.color);
                Assert.Equal("Coin_Right_Title_0", node.m_panel.TitleBgImg.sprite.name);
                Assert.False(tips.activeSelf);

                // Clicking Tips reveals the "tips" child holding the pack's price text.
                node.m_panel.Tips.onClick.Invoke();
                Assert.True(tips.activeSelf);
                Assert.Equal("4.99USD", tips.transform.Find("Text").GetComponent<Text>().text);
                // Deselecting switches colour and sprite to the _1 variants but leaves the tips
                // shown, so the two are independent.
                node.SetSelect(false);
                Assert.Equal((Color)new Color32(190, 178, 254, 255), node.m_panel.TitleTxt.color);
                Assert.Equal("Coin_Right_Title_1", node.m_panel.TitleBgImg.sprite.name);
                Assert.True(tips.activeSelf);
            }
        }

        [Fact]
        public void AGiftBagRowShowsItsBagSellsItOnlyPaidPreviewsItsPropsAndCountsDownWhenFirstAndSelected()
        {
            // Remembered so the unpaid tap can be shown to leave the recorded purchase unchanged.
            string bought = DataStatic.shop.shopInfo.BuyProduct;
            using (var shop = new Shop())
            {
                var row = shop.Row<GiftBagItem>(shop.panel.m_panel.GiftBagContent, 0);
                var view = row.m_panel;
                Assert.Equal("Shop_GiftBag_0", view.TitleTxt.text);
                Assert.Equal("2.99USD", view.ItemNumTxt.text);
                // Only the first gift bag shows the hot badge; the second row's is hidden.
                Assert.True(view.HotImg.gameObject.activeSelf);
                Assert.False(shop.Row<GiftBagItem>(shop.panel.m_panel.GiftBagContent, 1).m_panel.HotImg.gameObject.activeSelf);
                // Rewards are read as (prop id, count) pairs in display order: 3 gems, then 1
                // money.
                Assert.Equal(new[] { (ePropId.Gem, 3), (ePropId.Money, 1) },
                    view.RewardContent.datas.Cast<PropInfo>().Select(p => (p.GetPropId(), p.PropNum)));

                // The store answers unpaid: nothing is bought or shown.
                view.GetBtn.onClick.Invoke();
                // Two frames give a purchase result time to open a reward panel, if one were
                // coming.
                Game.Step(2);
                Assert.Null(Mgr.uiMgr.Get<GetPropsPanel>());
                Assert.Equal(bought, DataStatic.shop.shopInfo.BuyProduct);

                // The tips button opens a preview of the rewards titled with the first one, with
                // its mask button hidden.
                view.TipsBtn.onClick.Invoke();
                Game.StepUntil(() => Mgr.uiMgr.Get<GetPropsPanel>()?.m_panel != null, 30);
                var preview = Mgr.uiMgr.Get<GetPropsPanel>();
                Assert.Equal("Gem", preview.m_panel.TitleTxt.text);
                Assert.False(preview.m_panel.MaskBtn.gameObject.activeSelf);
                Mgr.uiMgr.Close<GetPropsPanel>(force: true);

                // Only the first row counts down, from when it is selected, and then hides its tips.
                shop.Row<GiftBagItem>(shop.panel.m_panel.GiftBagContent, 1).SetSelect(true);
                // Selecting the second row hides its tips button straight away.
                Assert.False(shop.Row<GiftBagItem>(shop.panel.m_panel.GiftBagContent, 1).m_panel.TipsBtn.gameObject.activeSelf);
                row.SetSelect(true);
                // After 500 frames the first row's tips still show and after 610 they are gone, so
                // its countdown ends between the two.
                Game.Step(500);
                Assert.True(view.TipsBtn.gameObject.activeSelf);
                Game.Step(110);
                Assert.False(view.TipsBtn.gameObject.activeSelf);
            }
        }

        [Fact]
        public void APaidGiftBagIsKeptAsBoughtAndShown()
        {
            // Kept so the finally block can restore the saved purchase after the paid tap records
            // a new one.
            string bought = DataStatic.shop.shopInfo.BuyProduct;
            try
            {
                using (var shop = new Shop())
                {
                    // Set inside the helper so the store answers paid for this tap; finally turns
                    // it back off.
                    AppStore.paid = true;
                    shop.Row<GiftBagItem>(shop.panel.m_panel.GiftBagContent, 1).m_panel.GetBtn.onClick.Invoke();
                    Assert.Equal("giftbag_1", DataStatic.shop.shopInfo.BuyProduct);
                    // Key 21 is the second gift bag's shop id, the one just bought, counted once.
                    Assert.Equal(1, ShopDataMgr.Instance.HasBoughtGiftDic[21]);
                    // Waits for the reward panel so the helper's dispose has one to force-close.
                    Game.StepUntil(() => Mgr.uiMgr.Get<GetPropsPanel>()?.m_panel != null, 30);
                }
            }
            finally
            {
                AppStore.paid = false;
                // Undoes the purchase in memory and in the save, so other tests see no bought gift
                // bag.
                ShopDataMgr.Instance.HasBoughtGiftDic.Remove(21);
                DataStatic.shop.shopInfo.BuyProduct = bought;
                DataStatic.shop.Save();
            }
        }

        [Fact]
        public void TheGiftBagPopupPutsTheRecommendedPackFirstAndEachCloseRunsTheQueueCallbackOnce()
        {
            int called = 0;
            // Counts how often the queue callback runs; each way of closing the popup should add
            // exactly one.
            PopupWindowsControl.CurrentPopupWindowsShopPanelCallBack = () => called++;
            try
            {
                // Recommends gift bag 21; the title format is filled from the description, "-{0}%"
                // with "30" giving "-30%".
                ShopDataMgr.Instance.RecommendedPackageEcho = new PackageEcho
                {
                    recommendedType = GuiType.GIFT_BAG, recommendedItemId = 21, recommendedTitle = "-{0}%", recommendedDescription = "30"
                };
                var popup = OpenPopup();
                Assert.Equal("-30%", popup.m_panel.HotTitleTxt.text);
                // With a recommendation the hot badge sits under the top image.
                Assert.Same(popup.m_panel.TopImg.transform, popup.m_panel.HotImg.transform.parent);
                Assert.Equal("Shop_GiftBag_1", popup.m_panel.TitleTxt.text);
                Assert.Equal("9.99USD", popup.m_panel.ItemDesc2Txt.text);
                // Opening consumes the echo, so the next open falls back to the default first
                // pack.
                Assert.Null(ShopDataMgr.Instance.RecommendedPackageEcho);
                popup.m_panel.MaskBtn.onClick.Invoke();
                Assert.Equal(1, called);
                Assert.Null(Mgr.uiMgr.Get<GiftBagPopPanel>());

                popup = OpenPopup();
                // With no echo the first gift bag, Shop_GiftBag_0, leads.
                Assert.Equal("Shop_GiftBag_0", popup.m_panel.TitleTxt.text);
                popup.m_panel.CloseBtn.onClick.Invoke();
                Assert.Equal(2, called);
                // The third close is forced through the UI manager rather than a button and still
                // runs the callback, bringing the count to 3.
                OpenPopup();
                Mgr.uiMgr.Close<GiftBagPopPanel>(force: true);
                Assert.Equal(3, called);
            }
            finally
            {
                // Clears the callback and echo so no later popup calls into this test's counter.
                PopupWindowsControl.CurrentPopupWindowsShopPanelCallBack = null;
                ShopDataMgr.Instance.RecommendedPackageEcho = null;
                Mgr.uiMgr.Close<GiftBagPopPanel>(force: true);
                Game.Step();
            }
        }

        /// <summary>
        /// Opens the popup and waits at most 30 frames for its view, then returns the panel.
        /// </summary>
        static GiftBagPopPanel OpenPopup()
        {
            GiftBagPopPanel.OpenUI();
            Game.StepUntil(() => Mgr.uiMgr.Get<GiftBagPopPanel>()?.m_panel != null, 30);
            return Mgr.uiMgr.Get<GiftBagPopPanel>();
        }
    }
}

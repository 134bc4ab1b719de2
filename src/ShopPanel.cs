/*
 * Runs the shop screen: it groups shop items by page, lists the gift bags and builds the tab bar
 * once shop data has arrived. OpenUI is the entry point. It checks guide and bonus state, refuses
 * a coupon request while a shop is open, and otherwise adds the panel and records the product id.
 * InspectGuide later uses that id to pick a tab and point the camera's SnapUtility at an item.
 * Init fills the pages and gift bags, hooks the refresh and tab events, then awaits data before
 * building six tabs, whose availability TabState reads. The close button unhooks the events, and
 * Close signals the gift bag rows and reports leaving the shop.
 */
using System;
using System.Collections.Generic;
using PririTo;
using UnityEngine;
using Object = UnityEngine.Object;


public class ShopPanel : UIObject
{
    public ShopPanelCom m_panel;
    /// <summary>
    /// Five page lists in the order VIP, MEMBER, COIN, COUPON, GEM, matching the first five tabs
    /// that JumpTo builds. The whole list is rebuilt on each refresh.
    /// </summary>
    public List<List<ShopItemInfo>> shopItemInfos;
    private List<ShopItemInfo> _giftBag;
    private ShopItemInfo _vipInfo;
    private ShopItemInfo _offlineManInfo;
    /// <summary>
    /// The product id given to OpenUI, which defaults to BUY_GAME_COINS_1. InspectGuide uses it as
    /// both the tab index and the child index.
    /// </summary>
    private int _showShopId;

    public override void Init()
    {
        m_panel = (ShopPanelCom)m_Pro;
        if (m_panel == null)
        {
            Debug.LogError("ShopPanel  is Empty");
            return;
        }

        InitView();
        Mgr.analyMgr.LaunchEnterShop();
    }

    public static void OpenUI(int shopId = -1)
    {
        // Opening requires a finished guide, guide step NEW_20 in status 2, no active advance
        // bonus and no pending induce-buy data.
        var isActive =
            DataManager.Instance.playerData.GuideFlag.guideFin &&
            DataManager.Instance.playerData.GuideFlag.GetGuideStatus((int)GuideStatus.NEW_20) == 2
            && PlayerAdvanceBonus.CheckIsActicity() == false
            //bonus期间不弹窗通知
            && PlayerAdvanceBonus.getInstance().BusterInduceBuyDataInfo == null;

        if (isActive)
        {
            // A coupon request is dropped while the shop, where coupons are sold, is already open.
            // With a single & both sides are always evaluated.
            if (shopId == (int)ProductIdType.BUY_COUPON & Mgr.uiMgr.Get<ShopPanel>() != null)
            {
                isActive = false;
            }
            else
            {
                Mgr.audioMgr.PlaySound("DiamondShopOnOff", 1f);
                if (shopId == -1)
                {
                    // A call with no id lands on the first game-coin product.
                    shopId = (int)ProductIdType.BUY_GAME_COINS_1;
                }

                var shop = Mgr.uiMgr.Add<ShopPanel>();
                shop.SetJumpProductId(shopId);
            }
        }

        // Every refusal, including the coupon case above, posts the message.
        if (!isActive)
        {
            //直播间推出公屏通知
            PromptPopPanel.ShowStr("点击商店界面异常");
        }

        // Runs on every call, whether or not the shop opened.
        Mgr.analyMgr.ReportApplicationState();
    }

    public void SetJumpProductId(int shopId)
    {
        this._showShopId = shopId;
    }

    private void InitView()
    {
        UpdateShopPages();
        UpdateGiftBag();
        // A tab event for index 2 (the COIN tab) runs the same path that the TabIndexChanged
        // listener will run later.
        UpdateTipView(new[]
        {
            new UGUITabButton.SelectEvent()
            {
                currentIdx = 2
            }
        });

        InitEvent();
        // JumpTo is async void, so this returns at its first await and the tabs appear only once
        // ShopDataMgr reports arrival. Any exception inside is caught by JumpTo itself.
        this.JumpTo((int)ShopPageType.COIN);
    }

    private void InitEvent()
    {
        AppEntry.Evt.AddListener(Events.RefreshShopPanel, RefreshShopProps);
        AppEntry.Evt.AddListener(Events.TabIndexChanged, UpdateTipView);

        m_panel.CloseBtn.onClick.AddListener(CloseBtnCB);
    }

    private void RefreshShopProps(object[] param)
    {
        UpdateShopPages();
    }

    private void UpdateShopPages()
    {
        // A fresh outer list on each call, so SetData receives the newly filtered pages.
        shopItemInfos = new List<List<ShopItemInfo>>();
        shopItemInfos.Add(ShopDataMgr.Instance.shopItems.FindAll(e => e.Page == (int)ShopPageType.VIP));
        shopItemInfos.Add(ShopDataMgr.Instance.shopItems.FindAll(e => e.Page == (int)ShopPageType.MEMBER));
        shopItemInfos.Add(ShopDataMgr.Instance.shopItems.FindAll(e => e.Page == (int)ShopPageType.COIN));
        shopItemInfos.Add(ShopDataMgr.Instance.shopItems.FindAll(e => e.Page == (int)ShopPageType.COUPON));
        shopItemInfos.Add(ShopDataMgr.Instance.shopItems.FindAll(e => e.Page == (int)ShopPageType.GEM));
        m_panel.shopNodeList.SetData(shopItemInfos);
    }

    private async void JumpTo(int shopId)
    {
        //先等着服务器数据全部拉去回来

        try
        {
            await ShopDataMgr.Instance.Arrived();
            // Resets the current tab to the first one before the tab list is replaced.
            m_panel.TabComp.CurIdx = 0;

            var list = new List<UGUITabButton.TabItemData>
            {
                //VIP
                new UGUITabButton.TabItemData()
                {
                    desc = "VIP",
                    onReadyCheck = TabState
                },

                //推荐
                new UGUITabButton.TabItemData()
                {
                    desc = "Special",
                    onReadyCheck = TabState
                },
                //金币
                new UGUITabButton.TabItemData()
                {
                    desc = "Coin",
                    onReadyCheck = TabState
                },
                new UGUITabButton.TabItemData()
                {
                    desc = "Coupon",
                    onReadyCheck = TabState
                },
                //宝石
                new UGUITabButton.TabItemData()
                {
                    desc = "Gem",
                    onReadyCheck = TabState
                },
                //礼包
                new UGUITabButton.TabItemData()
                {
                    desc = "Giftbag",
                    onReadyCheck = TabState
                }
            };
            // Six tabs against five page lists: the sixth, Giftbag, has no page entry, so TabState
            // falls back to _giftBag for it.
            m_panel.TabComp.UpdateTabList(list);
        }
        catch (Exception e)
        {
        }
    }

    private void UpdateGiftBag()
    {
        // Both bounds are inclusive, so BUY_GIFTBAG0 and BUY_GIFTBAG7 are both listed.
        _giftBag = ShopDataMgr.Instance.shopItems.FindAll(e =>
            (int)ProductIdType.BUY_GIFTBAG0 <= e.ShopId && e.ShopId <= (int)ProductIdType.BUY_GIFTBAG7);
        m_panel.GiftBagContent.SetData(_giftBag);
    }

    /// <summary>
    /// A tab can be chosen when its page, or the gift bags for the last, has items.
    /// </summary>
    private bool TabState(int idx)
    {
        // With five pages, idx 4 reads the GEM page, while idx 5 fails the bound and reports
        // whether any gift bag exists.
        return idx < shopItemInfos.Count ? shopItemInfos[idx].Count > 0 : _giftBag.Count > 0;
    }

    /// <summary>
    /// 关闭区广告
    /// </summary>
    private void OpenVipNoadUI()
    {
    }

    /// <summary>
    /// 打开离线收益界面
    /// </summary>
    private void OpenOfflineMan()
    {
    }

    private void UpdateTipView(object[] param)
    {
        UpdateTipsStage();
    }


    private void UpdateTipsStage()
    {
    }

    public async void InspectGuide()
    {
        try
        {
            var idx = _showShopId;
            // Selects the tab before the await, so the tab changes even before shop data is ready.
            m_panel.TabList.SetCurIndex(idx);
            await ShopDataMgr.Instance.Arrived();
            var snapUtil = Camera.main.GetComponent<SnapUtility>();
            if (snapUtil == null)
            {
                // Reuses a SnapUtility already on the main camera and adds one only when it is
                // missing.
                snapUtil = Camera.main.gameObject.AddComponent<SnapUtility>();
            }

            // Scrolls the buy list back to the top before looking up the target child.
            m_panel.BuyboxScrollRect.verticalNormalizedPosition = 1f;
            var info = GameObjectUtility.FindFirstChild(m_panel.BuyboxScrollRect.content.transform, idx, -1, true);
            var offsetZ = Vector3.zero;
            if (info.ItemId == (int)ProductIdType.BUY_GAME_COINS_1001)
            {
                // Only the BUY_GAME_COINS_1001 item gets a shifted snap target; every other item
                // uses a zero offset.
                offsetZ = new Vector3(18f, 250f, 0.0f);
            }

            snapUtil.SetTarget(info.Item, offsetZ);
        }
        catch (Exception e)
        {
        }
    }

    #region UI回调逻辑


    private void CloseBtnCB()
    {
        // Listeners are removed before the state report and the close, so no refresh or tab event
        // reaches the panel while it closes.
        DestroyEvent();
        Mgr.analyMgr.ReportApplicationState();
        RealClose();
    }

    private void DestroyEvent()
    {
        AppEntry.Evt.RemoveListener(Events.RefreshShopPanel, RefreshShopProps);
        AppEntry.Evt.RemoveListener(Events.TabIndexChanged, UpdateTipView);
    }

    public override void Close()
    {
        // Pairs with the report in Init. The gift bag rows go with the view.
        base.Close();
        AppEntry.Evt.FireEvent(Events.GiftBagPanelDestroy);
        Mgr.analyMgr.LaunchLeaveShop();
    }

    #endregion
}

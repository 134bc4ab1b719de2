/*
 * Builds a popup of gift bag, month card and super store offers from the shop data, and can mark a
 * recommended pack with a hot badge and discount text. Init runs ADInit, then InitView, which
 * wires the mask and close buttons and runs InitGiftBag, then registers the panel root as an ad
 * view. Close releases the ad setup and strips the button listeners. CloseUI resets the
 * popup-chain state, runs the chain's callback and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using PririTo;
using DG.Tweening;
using System.Collections.Generic;
using System;
public partial class GiftBagPopPanel : UIObject
{
    public GiftBagPopPanelCom m_panel;
    /// <summary>
    /// Set from the first VipNoAD item in the shop list each time InitGiftBag runs.
    /// </summary>
    private ShopItemInfo _vipInfo;
    /// <summary>
    /// Rebuilt on every InitGiftBag. FindAll returns a new list, so sorting it leaves
    /// ShopDataMgr.shopItems in its own order.
    /// </summary>
    private List<ShopItemInfo> _giftBag;
    public override void Init()
    {
        // ADInit here pairs with ADRelease in Close. AddADView runs last, after the view has been
        // filled.
        base.Init();
        ADInit();
        InitView();
        UIManager.AddADView(m_tf);
    }

    /// <summary>
    /// 打开ui
    /// </summary>
    static public void OpenUI() 
    {
        // InitView runs on every open, once the view has loaded (Init), so listeners and the
        // pack list are rebuilt each time before the panel is registered as an ad view.
        Mgr.uiMgr.Add<GiftBagPopPanel>(false);
    }
    static private void OpenRecommendedPanel(int shopGiftItemId) 
    {
        //itemid大于0表示推荐专属礼包 目前每次打开游戏就会推荐 直到购买
        if (shopGiftItemId > 0 && !ShopDataMgr.Instance.HasBoughtGiftDic.ContainsKey(shopGiftItemId))
        {
            // The id is stored before the panel opens. Ids of 0 or below, and ids already in
            // HasBoughtGiftDic, open nothing and leave popOutItemID as it was.
            ShopDataMgr.Instance.popOutItemID = shopGiftItemId;
            OpenUI();
        }
    }
    public void InitView() 
    {
        InitEvent();
        InitGiftBag();
    }
    private void InitEvent() 
    {
        // The button handlers are removed in RemoveEvent, which Close calls, and the Closed one as
        // CloseUI runs, so reopening does not stack handlers and a close runs CloseUI once.
        Closed += CloseUI;
        m_panel.MaskBtn.onClick.AddListener(CloseUI);
        m_panel.CloseBtn.onClick.AddListener(CloseUI);
    }
    private void InitGiftBag(object param = null) 
    {
        _giftBag = ShopDataMgr.Instance.shopItems.FindAll(e =>
        e.ShopItemType == ShopItemType.GiftBag || e.ShopItemType == ShopItemType.MonthCard || e.ShopItemType == ShopItemType.SuperStore);
        _vipInfo = ShopDataMgr.Instance.shopItems.Find(e => e.ShopItemType == ShopItemType.VipNoAD);
        PackageEcho packageEcho = ShopDataMgr.Instance.RecommendedPackageEcho;
        // The badge and title change only when the recommendation is of the GIFT_BAG type and its
        // item id is among the listed offers.
        if (packageEcho != null && packageEcho.recommendedType == GuiType.GIFT_BAG)
        {
            if (_giftBag.Exists(x => x.ShopId == packageEcho.recommendedItemId))
            {
                // Reparents the hot badge under TopImg, then places it at a fixed local offset
                // within that image.
                m_panel.HotImg.transform.parent = m_panel.TopImg.transform;
                m_panel.HotImg.transform.localPosition = new Vector3(121.0f, 182.0f, 0f);
                m_panel.HotTitleTxt.text = packageEcho.recommendedTitle;
                if (Mgr.localizationMgr.GetCurLanguage() == SystemLanguage.ChineseSimplified)
                {
                    // recommendedDescription must parse as a decimal. For example, "20" gives (100
                    // - 20) / 10 = 8 and "25" gives 7.5, and the "0.#" format then shows at most
                    // one decimal place.
                    decimal dec = (100 - decimal.Parse(packageEcho.recommendedDescription)) / 10;
                    dec = TimeTool.GetDecimalFormat(dec);
                    string s = dec.ToString("0.#");
                    m_panel.HotTitleTxt.text = string.Format(m_panel.HotTitleTxt.text, s);
                }
                else
                {
                    m_panel.HotTitleTxt.text = string.Format(m_panel.HotTitleTxt.text, packageEcho.recommendedDescription);
                }
            }
            // Runs for any GIFT_BAG recommendation, whether or not the item was found in the list.
            EnterOptionController.SetRecommendData(0, 0, 0);
        }
        _giftBag.Sort((value, info) =>
        {
            if (packageEcho != null && packageEcho.recommendedType == GuiType.GIFT_BAG)
            {
                // When a pack is recommended, the comparer returns 1 whenever the second item is
                // that pack and -1 otherwise.
                return packageEcho.recommendedItemId == info.ShopId ? 1 : -1;
            }
            // With no pack recommended the order stays.
            return 0;
        });
        // Picks the first gift bag after sorting; if there is none it takes a month card, and if
        // there is none of those a super store item. With no match, no info request is made.
        ShopItemInfo itemInfo = _giftBag.Find(e => e.ShopItemType == ShopItemType.GiftBag);
        itemInfo = itemInfo == null ? _giftBag.Find(e => e.ShopItemType == ShopItemType.MonthCard) : itemInfo;
        itemInfo = itemInfo == null ? _giftBag.Find(e => e.ShopItemType == ShopItemType.SuperStore) : itemInfo;
        if (itemInfo != null) ShopDataMgr.Instance.GetShopItemInfo(itemInfo.ShopItemType, itemInfo.ShopId, OnShopItemInfo, param);
        // The analytics event is sent on every InitGiftBag, even when no offer was found.
        Mgr.analyMgr.ShowGiftPop();
    }
    public void OpenVipNoadUI() 
    {
    }
    private void CloseUI()
    {
        Closed -= CloseUI;
        // Clears the buy-finished mark for the current popup id and calls CheckMonthTime(0) before
        // the chain callback runs. The callback is skipped when it is null.
        ShopGiftbagHelper.SetGiftBuyFinishedItem(PopupWindowsControl.currentPopupId, false);
        ShopGiftbagHelper.CheckMonthTime(0);
        PopupWindowsControl.CurrentPopupWindowsShopPanelCallBack?.Invoke();
        // The panel closes itself last, after the chain state has been reset.
        Mgr.uiMgr.Close<GiftBagPopPanel>();
    }

    private void RemoveEvent()
    {
        // The null checks guard against missing buttons. RemoveAllListeners also drops any
        // listeners added to these buttons elsewhere.
        if (m_panel.MaskBtn != null)
            m_panel.MaskBtn.onClick.RemoveAllListeners();
        if (m_panel.CloseBtn != null)
            m_panel.CloseBtn.onClick.RemoveAllListeners();
    }

    public override void Close()
    {
        // The buttons are cleared after the base close and the ad release, so a reopened panel
        // starts with only the listeners InitEvent adds.
        base.Close();
        ADRelease();
        RemoveEvent();
    }
}

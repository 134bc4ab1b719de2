using UnityEngine;
using UnityEngine.UI;
using ADInternal;
using PririTo;
using DG.Tweening;
using System.Collections.Generic;
using System;
public partial class GiftBagPopPanel : UIObject
{
    public GiftBagPopPanelCom m_panel;
    private ShopItemInfo _vipInfo;
    private List<ShopItemInfo> _giftBag;
    public override void Init()
    {
        base.Init();
        ADInit();
    }

    /// <summary>
    /// 打开ui
    /// </summary>
    static public void OpenUI() 
    {
        // InitView runs on every open, after OpenUI returns the instance, so listeners and the
        // pack list are rebuilt each time before the panel is registered as an ad view.
        GiftBagPopPanel panel = UIManager.Instance.OpenUI<GiftBagPopPanel>(GUI.GIFTBAGPOP, false) as GiftBagPopPanel;
        panel.InitView();
        UIManager.AddADView(panel.m_tf);
    }
    static private void OpenRecommendedPanel(int shopGiftItemId) 
    {
        //itemid大于0表示推荐专属礼包 目前每次打开游戏就会推荐 直到购买
        if (shopGiftItemId > 0 && !DataManager.Instance.GetShopContInfo().HasBoughtGiftDic.ContainsKey(shopGiftItemId))
        {
            // Only ids above zero that are not yet in HasBoughtGiftDic reach here, and the id is
            // stored before the panel is opened.
            DataManager.Instance.PlayerDataPool.GiftbagInfo.popOutItemID = shopGiftItemId;
            UIManager.Instance.OpenUI(GUI.GIFTBAGPOP);
        }
    }
    public void InitView() 
    {
        InitEvent();
        InitGiftBag();
    }
    private void InitEvent() 
    {
        // Every handler added here is removed in RemoveEvent, which Close calls, so reopening does
        // not stack handlers.
        Closed += CloseUI;
        m_panel.MaskBtn.onClick.AddListener(CloseUI);
        m_panel.CloseBtn.onClick.AddListener(CloseUI);
    }
    private void InitGiftBag(object param = null) 
    {
        _giftBag = DataManager.Instance.GetShopContInfo().ShopGiftbagList.FindAll(e =>
        e.itemtype == ShopItemType.GIFT || e.itemtype == ShopItemType.MONTH_CARD || e.itemtype == ShopItemType.SUPER_STORE);
        _vipInfo = DataManager.Instance.GetShopContInfo().ShopGiftbagList.Find(e => e.itemtype == ShopItemType.NOAD_CARD);
        PackageEcho packageEcho = DataManager.Instance.GetShopContInfo().RecommendedPackageEcho;
        if (packageEcho != null && packageEcho.recommendedType == GuiType.GIFT_BAG)
        {
            if (_giftBag.Exists(x => x.itemid == packageEcho.recommendedItemId))
            {
                m_panel.HotImg.transform.parent = m_panel.TopImg.transform;
                m_panel.HotImg.transform.localPosition = new Vector3(121.0f, 182.0f, 0f);
                m_panel.HotTitleTxt.text = packageEcho.recommendedTitle;
                if (LanguageConfig.CurrentLanguage == LanguageConfig.Chinese)
                {
                    // recommendedDescription must be numeric text or decimal.Parse throws. For
                    // example "30" gives (100 - 30) / 10 = 7, shown as "7", and "25" gives 7.5,
                    // shown as "7.5".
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
            // Runs whenever the echo targets the gift bag, even when the recommended id is not in
            // the list.
            EnterOptionController.SetRecommendData(0, 0, 0);
        }
        _giftBag.Sort((value, info) =>
        {
            if (packageEcho != null && packageEcho.recommendedType == GuiType.GIFT_BAG)
            {
                return packageEcho.recommendedItemId == info.itemid ? 1 : -1;
            }
            return 1;
        });
        // Picks the first GIFT in the sorted list, then falls back to MONTH_CARD, then
        // SUPER_STORE. If none exist, no shop info is requested.
        ShopItemInfo itemInfo = _giftBag.Find(e => e.itemtype == ShopItemType.GIFT);
        itemInfo = itemInfo == null ? _giftBag.Find(e => e.itemtype == ShopItemType.MONTH_CARD) : itemInfo;
        itemInfo = itemInfo == null ? _giftBag.Find(e => e.itemtype == ShopItemType.SUPER_STORE) : itemInfo;
        if (itemInfo != null) UserDataManager.GetShopItemInfo(itemInfo.itemtype, itemInfo.itemid, OnShopItemInfo, param);
        PublicSendPoint.showGiftPopSendPoint();  
    }
    public void OpenVipNoadUI() 
    {
    }
    private void CloseUI()
    {
        ShopGiftbagHelper.SetGiftBuyFinishedItem(PopupWindowsControl.currentPopupId, false);
        ShopGiftbagHelper.CheckMonthTime(0);
        // The popup callback runs before this panel is closed.
        PopupWindowsControl.CurrentPopupWindowsShopPanelCallBack?.Invoke();
        UIManager.Instance.CloseUI<GiftBagPopPanel>(GUI.GIFTBAGPOP);
    }

    private void RemoveEvent()
    {
        Closed -= CloseUI;
        if (m_panel.MaskBtn != null)
            m_panel.MaskBtn.onClick.RemoveAllListeners();
        if (m_panel.CloseBtn != null)
            m_panel.CloseBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// The null checks in RemoveEvent let it run even after the buttons have been destroyed.
    /// </summary>
    public override void Close()
    {
        base.Close();
        ADRelease();
        RemoveEvent();
    }
}

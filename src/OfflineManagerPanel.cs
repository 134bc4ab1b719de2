/*
 * Offers the offline manager from the shop. It finds shop item 201, shows that item's name, amount
 * and cost on the scale button, and plays a rewarded video ad when the button is pressed. Only
 * when the ad reports a reward does it log the purchase, add the item's amount to the player's
 * count of the item named by cfg, fire a gold-display update and close. The cancel and close
 * buttons only close the panel, and Close removes the listeners InitEvent added before the base
 * close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PririTo;
using System.Numerics;
/// <summary>
/// 离线奖励界面
/// </summary>
public class OfflineManagerPanel : UIObject
{

    public OfflineManagerPanelCom m_panel;
    private ShopItemInfo offlineMan;

    /// <summary>
    /// 构造函数
    /// </summary>
    public OfflineManagerPanel() {
        InitConfig("OfflineManagerPanel");
    }

    public override void Init()
    {
        InitView();
        InitEvent();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void InitView() {
        List<ShopItemInfo> shopItemCfgs = ShopDataMgr.Instance.shopItems; // 获取商店所有配置
        // An item with ShopId 201 must exist in shopItems, since offlineMan is used without a null
        // check here and in Buy.
        offlineMan = shopItemCfgs.Find(e => { return e.ShopId == 201; });
        m_panel.ScaleBtn.SetInfo(offlineMan.Name, offlineMan.amount, offlineMan.cost);
        
    }
    /// <summary>
    /// 绑定按钮事件
    /// </summary>
    private void InitEvent() {
        m_panel.CancelBtn.onClick.AddListener(CloseUI);
        m_panel.CloseBtn.onClick.AddListener(CloseUI);
        m_panel.ScaleBtn.SetBtnCB(Buy);
    }
    /// <summary>
    /// 购买
    /// </summary>
    private void Buy()
    {
        // The callback runs after the ad finishes; Buy returns at once, and the panel stays open
        // until a reward closes it.
        Mgr.adMgr.ShowRewardVideoAD("offlineman_adbtn", rewarded =>
        {
            // With no ad ready there is no reward.
            if (!rewarded)
            {
                return;
            }
            Mgr.analyMgr.SuccessBuyItem(offlineMan.cost, "ind", true, null, BigInteger.Parse(offlineMan.amount));
            // cfg and amount are strings read with int.Parse, so a non-numeric value throws
            // FormatException; for example, a count of 2 and an amount of "1" store 3.
            var offlineManNum = PlayerDataHelper.GetItemNum(int.Parse(offlineMan.cfg));
            PlayerDataHelper.SetItemNum(int.Parse(offlineMan.cfg), offlineManNum + int.Parse(offlineMan.amount));
            AppEntry.Evt.FireEvent(Events.UpdateIndGoldShow);
            Mgr.analyMgr.SendCustomEvent("adsuccess", new Dictionary<string, object> { { "location", "offlineman" } });
            CloseUI();
        }, null);
        return;
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    private void CloseUI()
    {
        Mgr.uiMgr.Close<OfflineManagerPanel>();
    }
    /// <summary>
    /// 删除事件
    /// </summary>
    private void DestoryEvent() {
        // Removing the same method groups that InitEvent added detaches those button listeners.
        m_panel.CancelBtn.onClick.RemoveListener(CloseUI);
        m_panel.CloseBtn.onClick.RemoveListener(CloseUI);
        m_panel.ScaleBtn.DestroyEvent();
    }
    /// <summary>
    /// 界面销毁
    /// </summary>
    public override void Close()
    {
        DestoryEvent();
        base.Close();
    }
}

using PririTo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;

public class OrderPanel : UIObject
{
    public OrderPanelCom m_panel;

    private List<PropInfo> playerProps;
    private List<OrderInfo> manualOrders;
    private List<OrderInfo> autoOrders;

    private BigInteger whNum;
    private BigInteger discount = 0;

    private OrderItem OwnOrderItem;
    private float time;
    private bool isFirst;

    private int CostGem;

    /// <summary>
    /// The order the screen opens for; its row is OwnOrderItem, on the view's OrderItem.
    /// </summary>
    public OrderInfo orderInfo;


    public override void Init()
    {
        base.Init();
        OwnOrderItem = new OrderItem();
        OwnOrderItem.Init(m_panel.OrderItem.gameObject);
        OwnOrderItem.UpdateView(0, orderInfo);
        InitView();
        InitEvent();
        OnNotification("UpdateRes", null);
    }

    private void InitView()
    {
        playerProps = new List<PropInfo>();
        if (DataManager.Instance.playerData.Bag.Num > 0)
        {
            for (int i = 0; i < BagManager.Instance.bagListCache.Count; i++)
            {
                if (BagManager.Instance.bagListCache[i].PropNum>0)
                {
                    playerProps.Add(BagManager.Instance.bagListCache[i]);
                }
            }
        }
        m_panel.PropList.Init(playerProps.Count);
        foreach (var item in playerProps)
        {
            m_panel.PropList.AddData(item);
        }
        //仓库
        whNum = DataManager.Instance.playerData.WareHouse.GetAllPropNum();
        UpdateWareHouseInfo();

        InfosPanel.UpdatePlayerInfo(DataManager.Instance.playerData);
        //超过5分钟重置新手订单
        if (DataManager.Instance.playerData.NewOrder.IsEnd == 0 && DataTools.time - DataTools.StrToLong(DataManager.Instance.playerData.NewOrder.RefreshTime) > 5 * 60f)
        {
            DataManager.Instance.playerData.NewOrder.IsEnd = -1;
        }

        RefreshNewOrderTime();
    }

    private void InitEvent()
    {
        m_panel.CloseBtn.OnClickAdd(CloseBtn);

        m_panel.DemPassBtn.OnClickAdd(DemPassBtnCb);

        m_panel.AdPassBtn.SetListener(AdPassBtnCB);

        Mgr.audioMgr.PlaySound("store_open", 1f);

    }

    //24小时
    void RefreshNewOrderTime()
    {
        time = 24 * 60 * 60;
        var nowTime = DataTools.time;
        if (DataManager.Instance.playerData.NewOrder.IsEnd != 1)
        {
            var outTime = nowTime - DataTools.StrToLong(DataManager.Instance.playerData.NewOrder.RefreshTime);
            if (outTime < time)
            {
                time = (float)DataTools.GetTime(time - outTime);
            }
        }
    }

    private void UpdateOrder(object[] param = null)
    {
        int type = -1;
        if (param != null)
        {
            type = (int)param[0];
        }
        var list = DataManager.Instance.playerData.ManualOrders;

        for (int i = 0; i < list.Count;)
        {
            List<PropInfo> propNums= SDataManager.Instance.GetPropLvByRewardID(list[i]);

            int num = (int)Mathf.Ceil((float)list[i].Progress / list[i].Value);

            int propNum = propNums[0].PropNum* SDataManager.Instance.GetActivityIntensityNum(list[i].OrderActivityData.ActivityIntensityFactor);

            if (propNum == 0)
            {
                propNum = 1;
            }

            if (num*propNum >= list[i].Value)
            {
                BagProp(list[i].TargetProp.PropId).PropNum++;
                
                double coin = propNum * SDataManager.Instance.GetGold(list[i].TargetProp.PropId) * (1 + UnityEngine.Random.Range(-1f, 1f) * SDataManager.Instance.globalData.OrderReward.FloatingPrice);
                DataStatic.player.CurrentChapter().SetMoney(DataStatic.player.CurrentChapter().GetMoney() + (int)coin);
                // The screen's own order settled: its row is done and takes no more.
                if (list[i] == OwnOrderItem.OrderInfo)
                {
                    OwnOrderItem.status = -1;
                }
                list.Remove(list[i]);
                if (type == 100)
                {
                    continue;
                }
                else if (type == -1)
                {
                    type = 0;
                }       
            }
            else
            {
                i++;
            }
        }
        for (int j = playerProps.Count - 1; j >= 0; j--)
        {
            if (playerProps[j].PropNum <= 0)
            {
                playerProps.RemoveAt(j);
                m_panel.PropList.RemoveData(j);
            }
        }
        m_panel.PropList.RefreshData(type);
        foreach (var item in playerProps)
        {
            m_panel.PropList.AddData(item);
        }

        if (OwnOrderItem.status == -1)
        {
            OwnOrderItem.SetStatus();
        }
        //策划需要自动订单快速刷新  不需要ux
        if (SDataManager.Instance.globalData.ItemOrderShowCd < SDataManager.Instance.globalData.ItemOrderCd)
        {
            var content = DataManager.Instance.playerData.NewOrder.OrderDatas.FindAll(e => e.IsOver == true);
            if (content != null && content.Count < SDataManager.Instance.globalData.OrderAutoLimit)
            {
                m_panel.AutoOrderList.Refresh();
            }

        }
       
    }



    //仓库
    void UpdateWareHouseInfo(object[] param = null)
    {
        var lv = SDataManager.Instance.GetWareHouseLevelBy(DataManager.Instance.playerData.WareHouse.Level);
        discount = 0;
        if (lv != null)
        {
            var discountStr = lv.DiscountDescShow.Replace("%", "");
            discount = BigInteger.Parse(discountStr) * 100;
        }
        m_panel.TitleTxt.text = "" + Mgr.localizationMgr.GetStr("BuildIcon_1_name");
        m_panel.NewOrderNodeTxt.text = Mgr.localizationMgr.GetStr("UI_neworderdesk_title");
        m_panel.DescTxt.text = ""+ Mgr.localizationMgr.GetStr("BuildIcon_1_detail");
        var sprite = Resources.Load<Sprite>("UIAtlas/MainScene/WareHouse_4");
        if (sprite != null)
        {
            m_panel.OrderPanelRImg.texture = sprite.texture;
        }
    }


    public async void InspectGuide()
    {
         GuideModel guide = DataManager.Instance.playerData.GuideFlag;
        bool showGuide = !guide.Reward.Receive && (guide.Reward.Num > 0) && SGuideCfg.m_active && SGuideCfg.msg.FindIndex(x=>x.PreStepsId == guide.Steps && x.Id == guide.Steps + 1) != -1;
        SoLogger.Log("showGuide进来了么"+showGuide+"  激活了么"+SGuideCfg.m_active);
        if (showGuide)
        {
            await Task.Delay(1);
            UpdateWareHouseInfo();
            string text = string.Format(Mgr.localizationMgr.GetStr("UI_Tutoriallvlup_checkwh_01"), whNum);
            SoLogger.Log("showGuide的循环器" + text);
            if ((guide.Reward.Num > DataManager.Instance.playerData.ManualOrders.Count) && guide.Reward.Num > 0)
            {
              
                TipPanel.Show(text);
            }
            else
            {
                string text1 = string.Format(Mgr.localizationMgr.GetStr("UI_Tutoriallvlup_checkwh_02"), whNum);
                TipPanel.Show(text1);
            }
        }
    }

    private void CloseBtn()
    {
#if UNITY_EDITOR
        SoLogger.Log("关闭用海德火");
#endif
        Mgr.uiMgr.Close<OrderPanel>();
        Mgr.uiMgr.Add<OrderSelectPanel>();
        Mgr.uiMgr.Get<OrderSelectPanel>()?.RefreshUI();
        Mgr.audioMgr.PlaySound("order_close", 1f);
    }

    private void DemPassBtnCb()
    {
        if (OwnOrderItem.status==2)
        {
            SoLogger.Log("超时一键完成 " + OwnOrderItem.m_panel.CostTextTxt.text + "  " + DataStatic.player.playerInfo.GetGem());
            CostGem = Int32.Parse(OwnOrderItem.m_panel.CostTextTxt.text);
            if (DataStatic.player.playerInfo.GetGem() < CostGem)
            {
                m_panel.CostTextTxt.DOColor(Color.red,0.1f).SetLoops(4, LoopType.Yoyo);
                return;
            }

            Mgr.audioMgr.PlaySound("use_Gem", 1f);
            DataStatic.player.playerInfo.SetGem(DataStatic.player.playerInfo.GetGem() - CostGem);
            OwnOrderItem.status = -1;
            OwnOrderItem.SetStatus();
            Mgr.uiMgr.Get<OrderSelectPanel>()?.RefreshCd(DataManager.Instance.playerData.NewOrder.Time);
            DataManager.Instance.playerData.NewOrder.Time = 0;
            Mgr.audioMgr.PlaySound("store_close_select", 0.7f);
            Mgr.audioMgr.PlaySound("order_close", 1f);

            DataManager.Instance.SavePlayerData();
            Mgr.uiMgr.Get<OrderSelectPanel>()?.RefreshUI();
            return;
        }
        if (OwnOrderItem.status!=3)
        {
            return;
        }
        OwnOrderItem.status = -1;
        OwnOrderItem.SetStatus();
        
        Mgr.audioMgr.PlaySound("use_Gem", 1f);
        BigInteger pre = DataManager.Instance.playerData.NewOrder.Time;
            DataManager.Instance.playerData.NewOrder.Time = pre * SDataManager.Instance.globalData.ItemOrderShowCd.SPEED / 100;
        Mgr.uiMgr.Get<OrderSelectPanel>()?.RefreshCd(pre * SDataManager.Instance.globalData.ItemOrderShowCd.SPEED / 100);
        Mgr.uiMgr.Get<OrderPanel>()?.m_panel.Alice.Skip();
        Mgr.uiMgr.Get<OrderPanel>()?.TakeStockAndReward();
        DataManager.Instance.SavePlayerData();
        Mgr.uiMgr.Get<OrderSelectPanel>()?.RefreshUI();

    }

    //看广告获得
    private void AdPassBtnCB()
    {
        if (OwnOrderItem.status!=3)
        {
            return;
        }
        Mgr.audioMgr.PlaySound("bedo_click_HD", 1f);

        DataManager.Instance.playerData.NewOrder.CanOrder = true;
        // The advertisement reward comes once its rewarded video is watched; with none ready, none.
        Mgr.adMgr.ShowRewardVideoAD("NewOrder", result =>
        {
            if (!result)
            {
                return;
            }
            DataOperation.Instance.GetSingleReward(new List<Reward> { SDataManager.Instance.globalData.AdsReward(OwnOrderItem.OrderInfo) }, transform.position, () => 
            {
                m_panel.Alice.Skip();
                TakeStockAndReward();

                Mgr.uiMgr.Get<OrderSelectPanel>()?.RefreshUI();
            }, new RewardEnum() { life = ItemOperationEnum.OrderView, selfReward = ItemOperationEnum.AdvertisementRewardDeBai });
        }, null);
    }

    private void TimeSchedule()
    {
        Mgr.adMgr.ShowRewardVideoAD("NewOrder", result =>
        {
            if (Mgr.uiMgr.Get<OrderPanel>() == null)
            {
                return;
            }
            if (result)
            {
                Mgr.uiMgr.Get<OrderPanel>()?.OnNotification("NewOrderReward", null);
            }
            else
            {
                PromptPopPanel.ShowStr(Mgr.localizationMgr.GetStr("ui_connectfail"));
                SoLogger.Log("网络情况" + result);
            }
        }, null);

    }

    public void TakeStockAndReward()
    {
        PropInfo OrderReward = PropInfo.GetNew((ePropId)DataManager.Instance.playerData.NewOrder.OrderReward[0], DataManager.Instance.playerData.NewOrder.OrderReward[1]);
        var id = new List<int> { OrderReward.PropId };
        var index = playerProps.FindIndex(e => id.Contains(e.PropId));
        var index1 = DataManager.Instance.playerData.WareHouse.PropNums.FindIndex(e => e.PropId == OwnOrderItem.OrderInfo.TargetProp.PropId);
        bool isAnim = OrderReward.PropId == OwnOrderItem.OrderInfo.TargetProp.PropId;
        whNum = GoodsManager.Inst.GetGoodNum(OwnOrderItem.OrderInfo.TargetProp.PropId);
        if (0 < (int)whNum)
        {
            var n = BagProp(OwnOrderItem.OrderInfo.TargetProp.PropId);
            n.PropNum += (int)whNum;
            var data = OwnOrderItem.OrderInfo;
            data.Progress += (int)whNum;
            OwnOrderItem.updateOrder = data;
            OwnOrderItem.UpdateSliderView();
            if(index1 != -1)
            DataManager.Instance.playerData.WareHouse.PropNums[index1].PropNum -= (int)whNum;
        }
        else
        {
            if (index1 != -1)
            {
                DataManager.Instance.playerData.WareHouse.PropNums.RemoveAt(index1);
            }
        }
        Mgr.uiMgr.Get<OrderSelectPanel>()?.RefreshUI();

        OwnOrderItem.RefreshNoView(true);

        isFirst = false;
        RecountWarehouse();
        OnNotification("UpdateRes", null);
        if (isAnim)
        {
            var num = BagManager.GetBagSingleNum(OrderReward.PropId);
            var v2 = m_panel.PropList._scrollRect.content.localPosition;
            v2 += new Vector3(num / 8 * 110, 0, 0);
            m_panel.PropList._scrollRect.content.DOLocalMove(v2, 0.2f + num / 8 * 0.05f).SetEase(Ease.InOutQuad).OnKill<Tween>(() =>
            {
                var v = m_panel.PropList._scrollRect.content.parent.TransformPoint(m_panel.PropList._scrollRect.content.localPosition + new Vector3(num % 8 * 110, 0, 0));
                AnimManager.Instance?.PlayItemShootAnim(v, OrderReward.PropId, null, null);

            });
        }
        if (index != -1)
        {
            playerProps[index].PropNum += OrderReward.PropNum;
        }
        else
        {
            var data = PropInfo.GetNew((ePropId)OrderReward.PropId, OrderReward.PropNum);
            BagManager.Instance.bagListCache.Add(data);
            playerProps.Add(data);
            m_panel.PropList.AddData(data);
        }
        DataManager.Instance.SavePlayerData();
    }

    /// <summary>
    /// The prop's entry in the bag; one of none is added when the bag has none.
    /// </summary>
    private PropInfo BagProp(int propId)
    {
        var prop = playerProps.FirstOrDefault(e => e.PropId == propId);
        if (prop == null)
        {
            prop = PropInfo.GetNew((ePropId)propId, 0);
            BagManager.Instance.bagListCache.Add(prop);
            playerProps.Add(prop);
        }
        return prop;
    }

    /// <summary>
    /// A notice to the screen: "UpdateRes" settles the orders, "NewOrderReward" (a watched video)
    /// takes the new-order reward.
    /// </summary>
    public void OnNotification(string name, object param)
    {
        if (name == "UpdateRes")
        {
            UpdateOrder();
        }
        else if (name == "NewOrderReward")
        {
            TakeStockAndReward();
        }
    }

    /// <summary>
    /// Once stock is taken, the warehouse is counted again.
    /// </summary>
    private void RecountWarehouse()
    {
        whNum = DataManager.Instance.playerData.WareHouse.GetAllPropNum();
    }

    public override void Close()
    {
        base.Close();
    }

}

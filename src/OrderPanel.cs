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


    public override void Init()
    {
        base.Init();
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
                if (BagManager.Instance.bagListCache[i].num>0)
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

        AudioMgr.Instance.PlayEffect("store_open.mp3");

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
            IO.Swagger.Model.Reward reward = SDataManager.Instance.GetRewardById(list[i].OrderActivityData.Reward);

            List<IO.Swagger.Model.PropNum> propNums= SDataManager.Instance.GetPorpLvByRewardID(reward);

            int num = (int)Mathf.Ceil((float)list[i].Progress / (float)list[i].Value);

            int propNum = propNums[0].Num* SDataManager.Instance.GetActivityIntesityNum(list[i].OrderActivityData.ActivityIntensityFactor);

            if (propNum == 0)
            {
                propNum = 1;
            }

            if (num*propNum >= list[i].Value)
            {
                playerProps.FirstOrDefault(e => e.prop.PropId == list[i].PropInfo.prop.PropId).num++;
                
                double coin = propNum * list[i].PropInfo.prop.Gold * (1 + UnityEngine.Random.Range(-1f, 1f) * SDataManager.Instance.globalData.OrderReward.FloatingPrice);
                NumFormat.AddInitResult(ref DataManager.Instance.playerData.ResItems.Coin, (int)coin);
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
            if (playerProps[j].num <= 0)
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
            discount = BigInteger.Parse(new DecimalNum(discountStr, 2).ToString());
        }
        m_panel.TitleTxt.text = "" + LocalizationManager.Instance.getLocalizedText(TableManager.GetPicIcon("BuildIcon_1")?.NameLocalization);
        m_panel.NewOrderNodeTxt.text = LocalizationManager.Instance.getLocalizedText("UI_neworderdesk_title");
        m_panel.DescTxt.text = ""+ LocalizationManager.Instance.getLocalizedText(TableManager.GetPicIcon("BuildIcon_1")?.DetailLocalization);
        var sprite = ABManager.FindSpriteAtlas("UIAtlas/MainScene", "WareHouse_4");
        if (sprite != null)
        {
            m_panel.OrderPanelRImg.texture = sprite;
        }
    }


    public async void InspectGuide()
    {
         GuideModel guide = DataManager.Instance.playerData.GuideFlag;
        bool showGuide = !guide.Reward.Receive && (guide.Reward.Num > 0) && SGuideCfg.m_active && SGuideCfg.msg.FindIndex(x=>x.PreStepsId == guide.Steps && x.Id == guide.Steps + 1) != -1;
        Debugx.Log("showGuide进来了么"+showGuide+"  激活了么"+SGuideCfg.m_active);
        if (showGuide)
        {
            await Task.Delay(1);
            UpdateWareHouseInfo();
            string text = string.Format(TableManager.GetLanguage("UI_Tutoriallvlup_checkwh_01"), NumFormat.ToDisPlay(whNum));
            Debugx.Log("showGuide的循环器" + text);
            if ((guide.Reward.Num > DataManager.Instance.playerData.ManualOrders.Count) && guide.Reward.Num > 0)
            {
              
                UIMgr.Instance.Get< ShopTipsPanel>()?.SendMsg(new MsgData(MsgType.UpdateText, null, text));
            }
            else
            {
                string text1 = string.Format(TableManager.GetLanguage("UI_Tutoriallvlup_checkwh_02"), NumFormat.ToDisPlay(whNum));
                UIMgr.Instance.Get< ShopTipsPanel>()?.SendMsg(new MsgData(MsgType.UpdateText, null, text1));
            }
        }
    }

    private void CloseBtn()
    {
#if UNITY_EDITOR
        Debugx.Log("关闭用海德火");
#endif
        UIMgr.Instance.Close(UIPrefab.OrderPanel);
        UIMgr.Instance.Open(UIPrefab.OrderSelectPanel);
        UIMgr.Instance.Get<OrderSelectPanel>()?.RefreshUI();
        UIMgr.Instance.Get<NewOrderView>()?.UpdateUI();
        AudioMgr.Instance.PlayEffect("order_close.mp3");
    }

    private void DemPassBtnCb()
    {
        if (OwnOrderItem.status==2)
        {
            Debugx.Log("超时一键完成 " + OwnOrderItem.m_panel.CostTextTxt.text + "  " + (int)BigInteger.Parse(NumFormat.StrTransferToResultAndUnit(DataManager.Instance.playerData.ResItems.Gem)));
            CostGem = Int32.Parse(OwnOrderItem.m_panel.CostTextTxt.text);
            if ((int)BigInteger.Parse(NumFormat.StrTransferToResultAndUnit(DataManager.Instance.playerData.ResItems.Gem)) < CostGem)
            {
                m_panel.CostTextTxt.DOColor(Color.red,0.1f).SetLoops(4, LoopType.Yoyo);
                return;
            }

            AudioMgr.Instance.PlayEffect("use_Gem.mp3");
            NumFormat.AddInitResult(ref DataManager.Instance.playerData.ResItems.Gem, -CostGem);
            OwnOrderItem.status = -1;
            OwnOrderItem.SetStatus();
            UIMgr.Instance.Get<OrderSelectPanel>()?.RefreshCd(DataManager.Instance.playerData.NewOrder.Time);
            DataManager.Instance.playerData.NewOrder.Time = 0;
            AudioMgr.Instance.PlayEffect("store_close_select.mp3", 0.7f);
            AudioMgr.Instance.PlayEffect("order_close.mp3");

            DataManager.Instance.UpDataPlayerData();
            UIMgr.Instance.Get<NewOrderView>()?.UpdateView();
            return;
        }
        if (OwnOrderItem.status!=3)
        {
            return;
        }
        OwnOrderItem.status = -1;
        OwnOrderItem.SetStatus();
        
        AudioMgr.Instance.PlayEffect("use_Gem.mp3");
        BigInteger pre = DataManager.Instance.playerData.NewOrder.Time;
            DataManager.Instance.playerData.NewOrder.Time = pre * SDataManager.Instance.globalData.ItemOrderShowCd.SPEED / 100;
        UIMgr.Instance.Get<OrderSelectPanel>()?.RefreshCd(pre * SDataManager.Instance.globalData.ItemOrderShowCd.SPEED / 100);
        UIMgr.Instance.Get<OrderPanel>()?.m_panel.Alice.Skip();
        UIMgr.Instance.Get<OrderPanel>()?.DestroyEvent();
        DataManager.Instance.UpDataPlayerData();
        UIMgr.Instance.Get<NewOrderView>()?.UpdateView();

    }

    //看广告获得
    private void AdPassBtnCB()
    {
        if (OwnOrderItem.status!=3)
        {
            return;
        }
        AudioMgr.Instance.PlayEffect("bedo_click_HD.mp3");

        DataManager.Instance.playerData.NewOrder.CanOrder = true;
        DataOperation.Instance.GetSignleReward(new List<Reward> { SDataManager.Instance.globalData.AdsReward }, transform.position, () => 
        {
            m_panel.Alice.Skip();
            DestroyEvent();

            UIMgr.Instance.Get<NewOrderView>()?.UpdateView();
        }, new RewardEnum() { life = ItemOperationEnum.OrderView, slefReward = ItemOperationEnum.AdvertisementRewardDeBai });
    }

    private void TimeSchedule()
    {
        MaxManager.Instance.ShowVideo("NewOrder", result =>
        {
            if (UIMgr.Instance.IsOpen(UIPrefab.OrderPanel) == false)
            {
                return;
            }
            if (result)
            {
                UIMgr.Instance.Get<OrderPanel>()?.OnNotification("NewOrderReward", null);
            }
            else
            {
                PromptPopPanel.ShowStr(TableManager.GetLanguage("ui_connectfail"));
                Debugx.Log("网络情况" + result);
            }
        });

    }

    public void DestroyEvent()
    {
        IO.Swagger.Model.PropNum OrderReward = new IO.Swagger.Model.PropNum
        {
            Prop = new IO.Swagger.Model.Prop
            {
                PropId = DataManager.Instance.playerData.NewOrder.OrderReward[0]
            },
            Num = DataManager.Instance.playerData.NewOrder.OrderReward[1]
        };
        var id = new List<string> { OrderReward.Prop.PropId };
        var index = playerProps.FindIndex(e => id.Contains(e.prop.PropId));
        var index1 = DataManager.Instance.playerData.WareHouse.PropNums.FindIndex(e => e.Prop.PropId == OrderReward.Prop.PropId);
        bool isAnim = OrderReward.Prop.PropId == OwnOrderItem.OrderInfo.PropInfo.prop.PropId;
        if (OwnOrderItem.OrderInfo.PropInfo.num < (int)whNum)
        {
            var n = playerProps.FirstOrDefault(e => e.prop.PropId == OwnOrderItem.OrderInfo.PropInfo.prop.PropId);
            n.num += (int)whNum;
            var data = DataManager.Instance.playerData.ManualOrders.FirstOrDefault(e => e.PropInfo.prop.PropId == OwnOrderItem.OrderInfo.PropInfo.prop.PropId);
            data.Progress += (int)whNum;
            OwnOrderItem.updateOrder = data;
            OwnOrderItem.UpdateSliderView();
            if(index1 != -1)
            DataManager.Instance.playerData.WareHouse.PropNums[index1].Num -= (int)whNum;
        }
        else
        {
            if (index1 != -1)
            {
                DataManager.Instance.playerData.WareHouse.PropNums.RemoveAt(index1);
            }
        }
        UIMgr.Instance.Get<OrderSelectPanel>()?.RefreshUI();

        UIMgr.Instance.Get<NewOrderView>()?.UpdateUI();
        OwnOrderItem.RefreshNoView(true);

        isFirst = false;
        OneAction();
        OnNotification("UpdateRes", null);
        if (isAnim)
        {
            var num = BagManager.GetBagSingleNum(OrderReward.Prop.PropId);
            var v2 = m_panel.PropList._scrollRect.content.localPosition;
            v2 += new Vector3(num / 8 * 110, 0, 0);
            m_panel.PropList._scrollRect.content.DOLocalMove(v2, 0.2f + num / 8 * 0.05f).SetEase(Ease.InOutQuad).OnKill<Tween>(() =>
            {
                var v = m_panel.PropList._scrollRect.content.parent.TransformPoint(m_panel.PropList._scrollRect.content.localPosition + new Vector3(num % 8 * 110, 0, 0));
                AnimManager.Instance?.PlayItemShootAnim(v, OrderReward.Prop.PropId, null, null);

            });
        }
        if (index != -1)
        {
            playerProps[index].num += OrderReward.Num;
        }
        else
        {
            var data = new PropInfo()
            {
                prop = TableManager.GetPropById(OrderReward.Prop.PropId).Clone(),
                num = OrderReward.Num
            };
            m_panel.PropList.AddData(data);
        }

    }
    public override void Close()
    {
        base.Close();
    }

}

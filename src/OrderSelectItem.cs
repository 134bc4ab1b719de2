/*
 * One row of the order selection list. UpdateView keeps the row index and order, then loads the
 * target prop's sprite from the "props" library. A click finds the matching manual order, opens
 * OrderPanel on it, closes the selection screen and checks the guide.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OrderSelectItem : BaseItemAdapter
{
    private OrderSelectItemCom m_panel;
    private OrderInfo orderInfo;
    private int index = 0;
    public override void Init(GameObject gameObject)
    {
        base.Init(gameObject);
        m_panel = gameObject.GetComponent<OrderSelectItemCom>();
    }

    public override void UpdateView(int idx, object param)
    {
        index = idx;
        orderInfo = (OrderInfo)param;
        // A row with no target prop loads no sprite and keeps its old look.
        if (orderInfo.TargetProp == null)
        {
            return;
        }

        bool isEnough = DataManager.Instance.playerData.WareHouse.IsEnoughByPropId(orderInfo.TargetProp.PropId);

        var parent = m_panel.HeadIconImg.transform.parent;
        SpriteLibrary.UseSpriteLibraryToLoadSprite(parent?.gameObject,"props",orderInfo.TargetProp.PropId);
        if (orderInfo.TargetProp.PropId.ToString().StartsWith("Drinks"))
        {
            if (DataManager.Instance.playerData.NewOrder.IsEnd > 0)
            {
                m_panel.HeadIconImg.transform.parent.localScale = Vector3.one;
                m_panel.HeadIconImg.raycastTarget = false;
                return;
            }
            m_panel.HeadIconImg.type = Image.Type.Simple;
            m_panel.HeadIconImg.preserveAspect = true;
            m_panel.HeadIconImg.transform.parent.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            m_panel.HeadIconImg.raycastTarget = false;
        }
    }

    public override void SetSelect(bool isSelect)
    {
        m_panel.SelectImg.gameObject.SetActive(isSelect);
        base.SetSelect(isSelect);
    }

    public override void OnClickItem()
    {
        // Rows count from the list's end: with 5 manual orders, row 0 maps to dataId 4 and row 4
        // maps to 0.
        var dataId = DataManager.Instance.playerData.ManualOrders.Count - 1 - index;
        OrderInfo item;
        // When NewOrder.IsEnd is above zero, the order is taken by position. Otherwise it is the
        // first manual order on the same target prop, so two orders on one prop both open the
        // first.
        if (DataManager.Instance.playerData.NewOrder.IsEnd>0)
        {
             item = DataManager.Instance.playerData.ManualOrders[dataId];
        }
        else
        {
           item = DataManager.Instance.playerData.ManualOrders.FirstOrDefault(e => e.TargetProp.PropId == orderInfo.TargetProp.PropId);
        }
        // With no match the click does nothing and the selection screen stays open.
        if (item != null)
        {
            Mgr.uiMgr.Get<OrderSelectPanel>()?.FreeToggle();
            // OrderPanel's Init builds its own row from orderInfo, so the order is set on the
            // screen that Add returns.
            Mgr.uiMgr.Add<OrderPanel>().orderInfo = item;
            Mgr.uiMgr.Close<OrderSelectPanel>();
            Mgr.audioMgr.PlaySound("order_check", 1f);

            Mgr.uiMgr.Get<OrderPanel>().InspectGuide();
            
        }
    }

    public override void Dispose()
    {
        // Hides SelectImg before the base dispose.
        SetSelect(false);
        base.Dispose();
    }
}

using System.Collections.Generic;
using System.Numerics;
using PririTo;
using UnityEngine.UI;

/// <summary>
/// The list of waiting orders, newest first, and the new-order wait; a row opens its order.
/// </summary>
public class OrderSelectPanel : UIObject
{
    public OrderSelectPanelCom m_panel;

    public override void Init()
    {
        base.Init();
        RefreshUI();
    }

    /// <summary>
    /// Before the view has loaded there is nothing to fill: Init fills it then.
    /// </summary>
    public void RefreshUI()
    {
        if (m_panel == null)
        {
            return;
        }
        List<OrderInfo> orders = DataManager.Instance.playerData.ManualOrders;
        m_panel.OrderList.Init(orders.Count);
        for (int i = orders.Count - 1; i >= 0; i--)
        {
            m_panel.OrderList.AddData(orders[i]);
        }
        RefreshCd(DataManager.Instance.playerData.NewOrder.Time);
    }

    public void RefreshCd(BigInteger time)
    {
        if (m_panel == null)
        {
            return;
        }
        m_panel.CdTxt.text = time.ToString();
    }

    /// <summary>
    /// No row stays selected.
    /// </summary>
    public void FreeToggle()
    {
        m_panel.OrderList.selected = -1;
    }
}

public class OrderSelectPanelCom : UnityEngine.MonoBehaviour
{
    public UGUIListAdapter OrderList;

    public Text CdTxt;
}

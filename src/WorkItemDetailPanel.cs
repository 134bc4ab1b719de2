/*
 * A UIObject panel with a static OpenUI and an instance InitView that each take a
 * WorkShopItemModel; it keeps the model in _wsiModel and its WorkItemDetailPanelCom view in
 * m_panel.
 */
using UnityEngine;
using PririTo;
using UnityEngine.UI;
using DG.Tweening;

public class WorkItemDetailPanel : UIObject
{
    
    public WorkItemDetailPanelCom m_panel;

    private WorkShopItemModel _wsiModel;
    public override void Init()
    {
    }

    public static void OpenUI(WorkShopItemModel workShopItemModel)
    {
    }

    public void InitView(WorkShopItemModel workShopItemModel)
    {
    }

    private void InitEvents()
    {
    }

    void CloseUI()
    {
    }

    void DestoryEvents()
    {
    }

    public override void Close()
    {
    }
}

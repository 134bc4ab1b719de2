/*
 * A BaseItemAdapter item that keeps its WorkItemCom view in m_panel and a WorkShopItemModel in
 * _wsiModel, overriding Init, UpdateView, OnClickItem and Dispose.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorkItem : BaseItemAdapter
{
    
    public WorkItemCom m_panel;

    public override void Init(GameObject gameObject)
    {
    }

    private WorkShopItemModel _wsiModel;
    public override void UpdateView(int index, object param)
    {
    }

    public override void OnClickItem()
    {
    }

    public override void Dispose()
    {
    }
}

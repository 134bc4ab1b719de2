/*
 * Item adapter for one manager card. UpdateView caches the card's ManagerNodeCom, keeps the
 * ManagerModel it is given and passes it to ShowView; a null param keeps the previous model. A
 * click hands that stored model to DetailsPanel.AddDetailPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ManagerNode : BaseItemAdapter
{
    public ManagerNodeCom m_panel;
    private ManagerModel _managerModel;
    private bool unlockDotween = false;
    public override void Init(GameObject gameObject)
    {
        base.Init(gameObject);
    }

    public override void UpdateView(int index, object param)
    {
        base.UpdateView(index, param);
        if (m_panel == null) m_panel = m_gameObject.GetComponent<ManagerNodeCom>();
        if (param == null) return;
        // The cast throws InvalidCastException when the row's data is not a ManagerModel.
        _managerModel = (ManagerModel)param;
        ShowView(_managerModel);
    }
    /// <summary>
    /// 显示视图
    /// </summary>
    public void ShowView(ManagerModel managerModel)
    {

    }

    private void OnManagerCardTip(object[] param)
    {
        
    }

    private void OnClickUnlockBtn()
    {
        
    }

    public override void OnClickItem()
    {
        base.OnClickItem();
        DetailsPanel.AddDetailPanel(_managerModel);
    }

    public override void Dispose()
    {
        base.Dispose();
    }
}

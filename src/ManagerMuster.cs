using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// One row of a manager set list, bound from a ManagerMusterModel.
/// </summary>
public class ManagerMuster : BaseItemAdapter
{
    public ManagerMusterCom m_panel;
    public ManagerMusterModel musterModel;
    public override void Init(GameObject gameObject)
    {
        base.Init(gameObject);
    }

    public override void UpdateView(int index, object param)
    {
        base.UpdateView(index, param);
        // The component is looked up once and then reused whenever this item is rebound.
        if (m_panel == null) m_panel = m_gameObject.GetComponent<ManagerMusterCom>();
        if (param == null) return;
        musterModel = (ManagerMusterModel)param;
        // The row index selects the node in nodeModels, so it must be within that list's range.
        ManagerNodeModel nodeModel = musterModel.nodeModels[index];
        if (nodeModel == null) return;
        ConResLoader.GetInstance().GetSpriteAsyn(nodeModel.managerMuster.MusterImgPath, m_panel.ManagerMusterImg);
    }

    public override void Dispose()
    {
        base.Dispose();
    }
}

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
        // Every manager of the set shares its image; the first one names it.
        ManagerModel nodeModel = musterModel.Managers[0];
        if (nodeModel == null) return;
        m_panel.ManagerMusterImg.sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, "ManagerMuster_" + nodeModel.GetManagerType());
        // The set's managers are the cards of its row, in place of those it showed.
        m_panel.Content.SetData(musterModel.Managers);
    }

    public override void Dispose()
    {
        base.Dispose();
    }
}

/*
 * List item adapter for one mission entry. It pairs a MissionItemCom view with a MissionModel and
 * handles updates by index, the get button and item clicks.
 */
using UnityEngine;

public class MissionItem : BaseItemAdapter
{
    public MissionItemCom m_panel;
    MissionModel missionModel;
    public override void Init(GameObject gameObject)
    {
    }
    void InitEvent()
    {
    }

    public override void UpdateView(int index, object param)
    {
    }
    void GetBtnCB()
    {
    }

    public override void OnClickItem()
    {
    }

    public override void Dispose()
    {
    }
}

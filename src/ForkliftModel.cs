using UnityEngine;

/// <summary>
/// A forklift of a chapter: its saved ForkliftInfo and its ForkliftData row (by id). Its capacity
/// grows by CapacityPlus a level.
/// </summary>
public class ForkliftModel
{
	public ForkliftInfo forklift;

	public ForkliftData data;

	public ForkliftModel(ForkliftInfo info)
	{
		forklift = info;
		data = Mgr.protoMgr.GetData().m_ForkliftData?.Find(d => d.Id == info.id);
	}

	public int capacity => data.Capacity + data.CapacityPlus * Mathf.Max(0, forklift.lv - 1);

	public bool unlocked => forklift.isUnlocked;
}

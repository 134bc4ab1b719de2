using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A machine of a chapter: its saved MachineInfo and its MachineData row (by dataId). Manager
/// machines carry their managers; the line fields place it on a production line.
/// </summary>
public class MachineModel
{
	public MachineInfo info;

	public MachineData data;

	public List<ManagerModel> managers = new List<ManagerModel>();

	public bool isManagerMachine;

	public int managerId;

	public int currentLineDay;

	public int siblingIndex;

	public int sibilingIndexInCurrntWorking;

	/// <summary>
	/// Unlocked since the chapter last showed it: it opens with its unlock effect.
	/// </summary>
	public bool isNew;

	public MachineModel(MachineInfo info)
	{
		this.info = info;
		data = Mgr.protoMgr.GetData().m_MachineData?.Find(d => d.Id == info.dataId);
	}

	public int id => info.dataId;

	public bool unlocked => info.isUnlocked;

	public int speedLv => info.speedLv;

	public int lvTableId => info.dataId;

	/// <summary>
	/// Milliseconds of one work loop: SecPerCase, less SecPerCasePlus for each speed level above 1,
	/// and never under 0.1 s.
	/// </summary>
	public int duration => (int)(Mathf.Max(0.1f, data.SecPerCase - data.SecPerCasePlus * Mathf.Max(0, speedLv - 1)) * 1000);

	/// <summary>
	/// The machine's config row.
	/// </summary>
	public MachineData GetLvTemplate()
	{
		return data;
	}
}

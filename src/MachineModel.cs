using System.Collections.Generic;
using System.Numerics;
using Newtonsoft.Json;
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

	/// <summary>
	/// A machine is built once unlocked.
	/// </summary>
	public bool IsBuilt => unlocked;

	public int ModelId => id;

	public int Level => info.lv;

	public eMachineType machineType => info.machineType;

	public string Name => data.AssetName;

	/// <summary>
	/// The manager levels the row names ("0,2" gives [0, 2]).
	/// </summary>
	public int[] NeedManagerLv => TableUtility.Str2ints(data.NeedManagerLv, ',');

	/// <summary>
	/// Machines are paid for with the chapter's money.
	/// </summary>
	public ePropId CurrencyType => ePropId.Money;

	public int MaxLv => Building_Model.MaxLevel;

	/// <summary>
	/// The player's level, the chapter reached, that the machine's upgrades need.
	/// </summary>
	public int NeedLevel => data.NeedLevel;

	public bool IsLevelEnough => (DataStatic.player.CurrentChapter()?.id ?? 0) >= NeedLevel;

	/// <summary>
	/// IncomeCost, times IncomeCostPlus for each level above 1: 100 and 1.1 cost 121 at level 3.
	/// </summary>
	public BigInteger GetNextLevelNeedPrice()
	{
		return BigInteger.Parse(data.IncomeCost).Mutifloat(Mathf.Pow(data.IncomeCostPlus, Mathf.Max(0, Level - 1)));
	}

	/// <summary>
	/// The price of building the machine.
	/// </summary>
	public BigInteger GetNeedPrice()
	{
		return BigInteger.Parse(data.UnlockCost);
	}

	/// <summary>
	/// The income of one case at level lv: Income, plus IncomePlus for each level above 1, times the
	/// jump value of each jump level reached.
	/// </summary>
	public float GetIncome(int lv)
	{
		float income = data.Income + data.IncomePlus * Mathf.Max(0, lv - 1);
		for (int i = 0; i < data.IncomeJumpLvs.Length; i++)
		{
			if (lv >= data.IncomeJumpLvs[i])
			{
				income *= data.IncomeJumpValues[i];
			}
		}
		return income;
	}

	/// <summary>
	/// The machine type of the id.
	/// </summary>
	public static eMachineType GetTypeById(int id)
	{
		return (eMachineType)id;
	}

	/// <summary>
	/// A new machine like this one, over a copy of its saved state.
	/// </summary>
	public MachineModel Clone()
	{
		return new MachineModel(JsonConvert.DeserializeObject<MachineInfo>(JsonConvert.SerializeObject(info)));
	}
}

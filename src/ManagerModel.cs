using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps a manager's saved state (_info), its static data (_data), card sprites and skill lists.
/// Level-dependent values come from Logic. Fixed values come from _data.
/// </summary>
public class ManagerModel
{
	private ManagerInfo _info;
	private ManagerData _data;

	/// <summary>
	/// One saved manager with its ManagerData row (by id).
	/// </summary>
	public ManagerModel(ManagerInfo info)
	{
		_info = info;
		_data = Mgr.protoMgr.GetData().m_ManagerData.Find(d => d.Id == info.id);
	}

	/// <summary>
	/// The player's managers, for the manager screen.
	/// </summary>
	public static readonly ManagerModels Instance = new ManagerModels();

	/// <summary>
	/// The manager screen's tab that lists it: the managers of the line's machines under
	/// Production, the others under Sales.
	/// </summary>
	public ManagerPanel.NodeId NodeId
	{
		get { return GetManagerType() <= eManagerType.Pack ? ManagerPanel.NodeId.Production : ManagerPanel.NodeId.Sales; }
	}

	/// <summary>
	/// The last level the row prices.
	/// </summary>
	public int GetMaxLv()
	{
		return _data.UpgradeCard.Length;
	}

	/// <summary>
	/// Kept for a screen or for the scene, when it stands in CManager.
	/// </summary>
	public GOEdit.ReleaseType type;

	/// <summary>
	/// The manager's order production: its status, the stage it shows, the stages it sells and the
	/// prop its machine type makes.
	/// </summary>
	public EProductStatus ProductStatus;

	/// <summary>
	/// The main screen's view of the manager: the order at which it opens, its kind, and whether it
	/// is unlocked.
	/// </summary>
	public int OpenConsitionvalue => _data.Priority;

	public int Classify => _data.ManagerType;

	public bool Unlock
	{
		get { return _info.isUnlocked; }
		set { _info.isUnlocked = value; }
	}

	public int CurMShowStage;

	public int MaxSellCount => _data.AutoOrder;

	public int PropId
	{
		get
		{
			MachineData row = Mgr.protoMgr.GetData().m_MachineData.Find(d => d.MachineType == _data.MachineType);
			return row == null ? 0 : row.OutPropType;
		}
	}

	public int id
	{
		get { return _info.id; }
	}

	/// <summary>
	/// Takes over another model of the same manager: its saved state and row.
	/// </summary>
	public void Update(ManagerModel other)
	{
		_info = other._info;
		_data = other._data;
		_skills = null;
		_advSkill = null;
	}
	private Sprite _card;
	private Sprite _card_dis;

	private List<SkillModel> _skills;

	private List<SkillModel> _advSkill;

	/// <summary>
	/// 0–4 give that many stars (0 or negative gives ""). 5 and 6 give "★1" and "★2". Above 6 gives
	/// "M" plus the excess, so 7 gives "M1".
	/// </summary>
	public string GetStarStr(int star)
	{
		string result = "";
		if (star < 5)
		{
			for (int i = 0; i < star; i++)
			{
				result += "★";
			}

			return result;
		}

		if (star > 6)
		{
			return "M" + (star - 6);
		}
		else
		{
			return "★" + (star - 4);
		}
	}

	public bool IsAutoOrder()
	{
		return _info.isAutoOrder;
	}

	public void SetAutoOrder(bool value)
	{
		_info.isAutoOrder = value;
	}


	public bool IsUnlocked()
	{
		return _info.isUnlocked;
	}

	public int GetUnusedCardNum()
	{
		return _info.unusedCardNum;
	}

	public int GetusedCardNum()
	{
		return _info.usedCardNum;
	}

	public void SetUnusedCardNum(int n)
	{
		_info.unusedCardNum = n;
	}

	public void SetUsedCardNum(int n)
	{
		_info.usedCardNum = n;
	}

	public int GetId()
	{
		return _data.Id;
	}

	public int GetLv()
	{
		return _info.lv;
	}

	public void SetLv(int lv)
	{
		_info.lv = lv;
	}

	public string GetName()
	{
		return _data.Name;
	}

	public int GetStar()
	{
		return _data.Star;
	}

	public eManagerType GetManagerType()
	{
		return (eManagerType)_data.ManagerType;
	}

	public eMachineType GetMachineType()
	{
		return (eMachineType)_data.MachineType;
	}

	public int GetPositionId()
	{
		return _data.PositionId;
	}

	public float GetCurrentAddPlus()
	{
		return Logic.GetOutputPlusByLv(_info.lv);
	}

	/// <summary>
	/// Indexes past the end clamp to the last element. An empty array or a negative index throws.
	/// </summary>
	private T GetValueOrLastOne<T>(T[] list, int index)
	{
		if (index >= list.Length)
		{
			return list[list.Length - 1];
		}

		return list[index];
	}

	public float GetCurrentSpdPlus()
	{
		return Logic.GetSpdPlusByLv(_info.lv);
	}


	public int GetCurrentWareHouse()
	{
		return _data.WareHouse;
	}

	public float GetCurrentOrderGap()
	{
		// Falls 0.002 per level: level 100 gives 0.8, level 500 gives 0, and higher levels go
		// negative.
		return 1f - 0.002f * _info.lv;
	}

	public int GetCurrentAutoOrder()
	{
		return _data.AutoOrder;
	}

	public int GetCurrentCapacity()
	{
		return _data.Capacity;
	}

	public int GetCurrentUpgradeCard()
	{
		return GetUpgradeCard(_info.lv);
	}

	public CostRes GetCurrentUpgradeCost()
	{
		return GetUpgradeCost(_info.lv);
	}

	public float GetSpdPlusByLv(int lv)
	{
		return Logic.GetSpdPlusByLv(lv);
	}

	public float GetAddPlusByLv(int lv)
	{
		return Logic.GetOutputPlusByLv(lv);
	}


	/// <summary>
	/// Returns the same value for every level. So does GetCapacity.
	/// </summary>
	public int GetWareHouseByLv(int lv)
	{
		return _data.WareHouse;
	}

	public float GetOrderGap(int lv)
	{
		return Logic.GetOrderCD(this, lv);
	}

	public int GetAutoOrder(int lv)
	{
		return Logic.GetOrderCDReduce(this, lv);
	}

	public int GetCapacity(int lv)
	{
		return _data.Capacity;
	}

	public int GetUpgradeCard(int lv)
	{
		return GetValueOrLastOne(_data.UpgradeCard, lv);
	}

	public CostRes GetUpgradeCost(int lv)
	{
		return new CostRes { num = GetValueOrLastOne(_data.UpgradeRes, lv) };
	}

	public Sprite GetCard()
	{
		return _card;
	}

	public Sprite GetCardDis()
	{
		return _card_dis;
	}

	public eAdvancedModel GetManagerAdvModel()
	{
		return (eAdvancedModel)_data.ManageAdv;
	}

	/// <summary>
	/// The advanced skill list must contain an entry of this type, because the lookup result is
	/// used directly.
	/// </summary>
	public int GetCurrentLvAdvancedProperties(SkillType skillType)
	{
		return GetAdvancedProperties(skillType, GetAdvSkills().Find(e => { return e.skillType == skillType; }).lv);
	}

	/// <summary>
	/// Experience uses the base formula (level 3 gives 4). Other types use per-level points,
	/// truncated to int.
	/// </summary>
	public int GetAdvancedProperties(SkillType skillType, int lv)
	{
		if (skillType == SkillType.Experience)
		{
			return (int) GetParamBySkillType(skillType, lv);
		}

		else
		{
			return (int) GetAdvParamBySkillType(skillType, lv);
		}
	}

	private float GetParamBySkillType(SkillType skillType, int lv)
	{
		if (skillType == SkillType.Outputplus)
		{
			return Logic.GetOutputPlusByLv(lv);
		}
		else if (skillType == SkillType.SpeedPlus)
		{
			return Logic.GetSpdPlusByLv(lv);
		}
		else if (skillType == SkillType.Capacity)
		{
			return GetCapacity(lv);
		}
		else if (skillType == SkillType.WarehouseCapacity)
		{
			return GetWareHouseByLv(lv);
		}
		else if (skillType == SkillType.OrderGap)
		{
			return GetOrderGap(lv);
		}
		else if (skillType == SkillType.AutoOrder)
		{
			return GetAutoOrder(lv);
		}
		else if (skillType == SkillType.Experience)
		{
			return 1 + 1 * lv;
		}

		return 0;
	}

	private float GetAdvParamBySkillType(SkillType skillType, int lv)
	{
		if (skillType == SkillType.Outputplus)
		{
			// Points times level: 5 points at level 3 gives 15. Types not listed here give 0.
			return (_data.OutputCPoints * lv);
		}
		else if (skillType == SkillType.SpeedPlus)
		{
			return (_data.SpeedCPoints * lv);
		}
		else if (skillType == SkillType.Capacity)
		{
			return (_data.CapacityCPoints * lv);
		}
		else if (skillType == SkillType.OrderGap)
		{
			return (_data.OrderGapCPoints * lv);
		}
		else if (skillType == SkillType.ManageCost)
		{
			return (_data.ManageCostCPoints * lv);
		}

		return 0;
	}

	public List<SkillModel> GetSkills()
	{
		return _skills;
	}

	/// <summary>
	/// Built on first use. An empty result is rebuilt on every call.
	/// </summary>
	public List<SkillModel> GetAdvSkills()
	{
		if (_advSkill == null || _advSkill.Count == 0)
		{
			_advSkill = Logic.GetManagerAdvancedSkills(this);
		}

		return _advSkill;
	}

	/// <summary>
	/// Rebuilds both lists so they match the current data.
	/// </summary>
	public void UpdatSkill()
	{
		_skills = CSVLoader.LoadSkills(this);
		_advSkill = Logic.GetManagerAdvancedSkills(this);
	}
}

using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The workshop items of the config table (WorkShopItemData rows), as WorkShopItemInfo by id and
/// in table order.
/// </summary>
public static class WorkShopConfig
{
	public static Dictionary<int, WorkShopItemInfo> Configs = new Dictionary<int, WorkShopItemInfo>();

	public static List<WorkShopItemInfo> Infos = new List<WorkShopItemInfo>();

	public static void LoadAll()
	{
		Infos = Mgr.protoMgr.GetData().m_WorkShopItemData.Select(WorkShopItemInfo.FromData).ToList();
		Configs = Infos.ToDictionary(info => info.Id);
	}
}

/// <summary>
/// The workshop model's config: the items (Levels) and how long each unlock stage takes.
/// </summary>
public static class ConfigManager
{
	public static WorkShopItemInfo[] Levels
	{
		get
		{
			if (WorkShopConfig.Infos.Count == 0)
			{
				WorkShopConfig.LoadAll();
			}
			return WorkShopConfig.Infos.ToArray();
		}
	}

	/// <summary>
	/// Six unlock stages of 10, 20 ... 60 minutes, costing 5000, 10000 ... 30000 money.
	/// </summary>
	public static readonly WorkShopLevel[] Workshops = Enumerable.Range(0, 6).Select(i => new WorkShopLevel { Group = (MachineStage)i, Time = 10 * (i + 1), Cost = 5000 * (i + 1) }).ToArray();
}

public class WorkShopLevel
{
	public MachineStage Group;

	/// <summary>
	/// Minutes.
	/// </summary>
	public int Time;

	/// <summary>
	/// The money the stage's unlock costs.
	/// </summary>
	public int Cost;
}

/// <summary>
/// The level of a workshop item's skill, by item id (level 1 until set).
/// </summary>
public class SkillLevelConfig
{
	private static readonly Dictionary<int, SkillLevelConfig> levels = new Dictionary<int, SkillLevelConfig>();

	public int Id;

	public int Level = 1;

	public static SkillLevelConfig GetConfigById(int id)
	{
		SkillLevelConfig config;
		return levels.TryGetValue(id, out config) ? new SkillLevelConfig { Id = id, Level = config.Level } : new SkillLevelConfig { Id = id };
	}

	public static void Set(List<SkillLevelConfig> configs)
	{
		foreach (var config in configs)
		{
			levels[config.Id] = config;
		}
	}
}

/// <summary>
/// The business rows a skill level gives (row id = skill id x 100 + level): how much an
/// advertising device adds, 1% a level.
/// </summary>
public static class ExcelManager
{
	public static S307Gamebusiness GetRejectProperty<T>(int id)
	{
		return new S307Gamebusiness { AdvertisingDeviceImprove = 0.01f * (id % 100) };
	}
}

public class S307Gamebusiness
{
	public float AdvertisingDeviceImprove;
}

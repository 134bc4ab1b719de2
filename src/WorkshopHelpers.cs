using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// Time and text helpers of the workshop model: a compressed text, the time now and an unlock's
/// start time as text.
/// </summary>
public static class Helper
{
	public static string ZipStr(string text)
	{
		using (var output = new MemoryStream())
		{
			using (var zip = new GZipStream(output, CompressionMode.Compress))
			{
				byte[] bytes = Encoding.UTF8.GetBytes(text);
				zip.Write(bytes, 0, bytes.Length);
			}
			return Convert.ToBase64String(output.ToArray());
		}
	}

	public static string GetNowTimeStr()
	{
		return DateTime.Now.ToString("o", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// When the unlock of the stage began.
	/// </summary>
	public static DateTime GetUnlockDateTime(string timeStr, MachineStage stage)
	{
		return DateTime.Parse(timeStr, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}
}

public enum ManualEnum
{
	WORKSHOP_TIP,
	VERY_PRIORITY_GUIDE,
	FIRST_PRIORITY_GUIDE,
	SECOND_PRIORITY_GUIDE,
	PRIORITY_GUIDE,
	REALLY_FIRST_GUIDE,
	ULTIMATE_GUIDE,
	SUPREME_GUIDE
}

/// <summary>
/// The guide tips waiting to show, the top one first, and the ones already shown.
/// </summary>
public class GuideManager
{
	public static readonly GuideManager Inst = new GuideManager();

	public readonly List<ManualEnum> nodes = new List<ManualEnum>();

	public bool HasGuided(ManualEnum tip)
	{
		return nodes.Contains(tip);
	}

	public void RemoveManualNode(ManualEnum tip)
	{
		nodes.Remove(tip);
	}

	public void AddGuideNodeAtTopShow(ManualEnum tip)
	{
		nodes.Insert(0, tip);
	}
}

/// <summary>
/// The player's balloon action, star and cost values and the departure bonus.
/// </summary>
public class BalloonStarManager
{
	public static readonly BalloonStarManager Inst = new BalloonStarManager();

	public int actionValue;

	public int starValue;

	public int costValue;

	public float departPackageBonus;

	public void AddPlayerCurBalloonActionValue(int value)
	{
		actionValue += value;
	}

	public void AddPlayerCurBalloonStarValue(int value)
	{
		starValue += value;
	}

	public void AddPlayerCostValue(int value)
	{
		costValue += value;
	}

	public void SetDepartPackageBonus(float bonus)
	{
		departPackageBonus = bonus;
	}
}

/// <summary>
/// The coin sound follows the coins taken.
/// </summary>
public class DynamicAudio
{
	public static readonly DynamicAudio Inst = new DynamicAudio();

	public void CalculateOnlyCoinNum(int coins)
	{
		Mgr.audioMgr.PlaySound("Coin", Math.Min(1f, coins / 100f));
	}
}

/// <summary>
/// The bonuses taken, announced to whoever lists them.
/// </summary>
public static class ManualMainManager
{
	public static readonly BonusList GetBonusList = new BonusList();
}

public class BonusList
{
	public readonly List<int> bonuses = new List<int>();

	public void Emit(int coins)
	{
		bonuses.Add(coins);
	}
}

/// <summary>
/// A reward of a prop: which and how many.
/// </summary>
public class ADRewardBean
{
	public int propId;

	public int num;

	public ADRewardBean(int propId, int num)
	{
		this.propId = propId;
		this.num = num;
	}
}

/// <summary>
/// Adding resources to the player: coins go out as a coin reward, gems to the player's gems.
/// </summary>
public static class UICoinFrame
{
	public static void TryAddRes(ADRewardBean bean, Action cb, int times)
	{
		if (bean.propId == (int)ePropId.Gem)
		{
			DataStatic.player.playerInfo.SetGem(DataStatic.player.playerInfo.GetGem() + bean.num * times);
		}
		else
		{
			AppEntry.Evt.FireEvent(Events.CreateRewards, new Reward { type = eRewardType.coin, num = bean.num * times });
		}
		if (cb != null)
		{
			cb();
		}
	}
}

/// <summary>
/// A building of the chapter by machine type and level; a type's level is the highest level of
/// the saved machines of that type.
/// </summary>
public class Building_Model
{
	public const int MaxLevel = 100;

	public eMachineType m_buildingType;

	public int m_buildingLevel;

	public static int GetLevelBuildingByType(eMachineType type)
	{
		int level = 0;
		foreach (MachineModel machine in DataStatic.machines)
		{
			if (machine.info.machineType == type)
			{
				level = Math.Max(level, machine.info.lv);
			}
		}
		return level;
	}
}

/// <summary>
/// A snapshot of the workshop's unlock queue.
/// </summary>
public class WorkShopUnlockInfo
{
	public int id;

	public List<WorkShopItemModel> unlockTimeList;

	public int maxTime;

	public int accTime;

	public double unlockCompleteTime;
}

/// <summary>
/// What a model is kept for: a screen, or the scene.
/// </summary>
public static class GOEdit
{
	public enum ReleaseType
	{
		UI,
		Scene
	}
}

/// <summary>
/// A workshop speed-up that went through.
/// </summary>
public class WorkShopSuccessModel
{
}

/// <summary>
/// The package of the camp tree kind that the open window offers.
/// </summary>
public class WindowManager
{
	public static WindowManager Inst;

	public string GetPackageIdBycampTreeType(CampTreeType type)
	{
		return type.ToString();
	}
}

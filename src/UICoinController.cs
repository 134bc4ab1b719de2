using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A controller of the coin and boost screens: whether the boost reward is served by the service
/// and whether it is to boost again, and the bonus it shows.
/// </summary>
public class UIBase
{
	public bool serviceBoostReward;

	public bool reBoostReward;

	public bool bonusShown;

	public void ShowBonus()
	{
		bonusShown = true;
	}
}

/// <summary>
/// The coin speed and the workshop boost: the speed shown, the boosts queued, the reuse time of
/// the boost and the prices of unlocking coins.
/// </summary>
public class UICoinController : UIBase
{
	public static readonly UICoinController Inst = new UICoinController();

	public float m_koinSpeedUITxt = 1f;

	public float coinSpeed = 1f;

	public int coinPrice;

	public int unlockPriceNum;

	public List<object> m_boostList = new List<object>();

	public bool boostReuseTimer;

	public float ReUseTime;

	public List<float> myWorkshopSpeedList = new List<float>();

	public float WorkShopBoostSpeed = 1f;

	public float GetReuseTime()
	{
		return ReUseTime;
	}
}

public enum eManagerList
{
	StatisticsManager,
	UICoinController
}

/// <summary>
/// The shared managers by kind.
/// </summary>
public static class ManagerPool
{
	private static readonly StatisticsManager statistics = new StatisticsManager();

	public static T GetManager<T>(eManagerList kind) where T : class
	{
		return kind == eManagerList.UICoinController ? UICoinController.Inst as T : statistics as T;
	}
}

/// <summary>
/// Counts of the boosts taken and the hours boosted.
/// </summary>
public static class X_GameTools
{
	public static float i_BoostHour;

	public static float i_BoostCount;
}

public enum UI_CoinType
{
	Diamond,
	Boost
}

/// <summary>
/// A price of a kind of coin: what it costs in which resource and how many times it was unlocked.
/// </summary>
public class df_1_bean
{
	public UI_CoinType CoinType;

	public int CoinValue;

	public ePropId CostType;

	public int UnlockCount;
}

/// <summary>
/// The price lists: a boost costs 10 gems more each time.
/// </summary>
public class ConfigCenter
{
	public static readonly ConfigCenter Inst = new ConfigCenter();

	public ApDataConfig GetApDataConfig()
	{
		return new ApDataConfig();
	}
}

public class ApDataConfig
{
	/// <summary>
	/// The price of a kind at its first unlock.
	/// </summary>
	public df_1_bean getPriceList(string kind, bool isUnlock)
	{
		int price;
		GetShowPrice(UI_CoinType.Boost, 0, out price);
		return new df_1_bean { CoinType = UI_CoinType.Boost, CoinValue = price, CostType = ePropId.Gem };
	}

	public void GetShowPrice(UI_CoinType type, int index, out int price)
	{
		price = 10 * (Mathf.Max(0, index) + 1);
	}
}

public enum TimerType
{
	CountDown
}

/// <summary>
/// A timer of a kind and its action's progress.
/// </summary>
public class TimerModel
{
	public TimerType type;

	public ActionTools actionTools = new ActionTools();
}

public class ActionTools
{
	public bool isRuning;

	public float curentTime;

	public float lastTime;
}

public enum MenuType
{
	Boost = 2
}

public enum CampTreeType
{
	BOOST
}

public enum BuildingType
{
	SuperCoinMachine
}

/// <summary>
/// The camp tree: the coins it unlocked and the dice gained by menu.
/// </summary>
public class CampTreeManager
{
	public static readonly CampTreeManager Inst = new CampTreeManager();

	public readonly List<int> unlockedCoins = new List<int>();

	public readonly Dictionary<int, int> dice = new Dictionary<int, int>();

	public void UnlockCoinByIndex(int index)
	{
		unlockedCoins.Add(index);
	}

	public void GainCampDice(int menu, int num)
	{
		int had;
		dice.TryGetValue(menu, out had);
		dice[menu] = had + num;
	}
}

/// <summary>
/// A boost of the game is this game's accelerate buff.
/// </summary>
public class GameClient
{
	public static readonly GameClient Inst = new GameClient();

	public void BoostGame()
	{
		AppEntry.Evt.FireEvent(Events.OnAccelBuffBegin);
	}
}

/// <summary>
/// Paying gems: when the player has enough they go, onPaid runs and the payment is made.
/// </summary>
public static class UIConfirmPanel
{
	public static bool TryPayDiamond(int gems, System.Action onFail, System.Action onPaid)
	{
		PlayerInfo player = DataStatic.player.playerInfo;
		if (player.GetGem() < gems)
		{
			if (onFail != null)
			{
				onFail();
			}
			return false;
		}
		player.SetGem(player.GetGem() - gems);
		DataStatic.player.Save();
		onPaid();
		return true;
	}
}

/// <summary>
/// The main screen's coin type text.
/// </summary>
public class MainUIViewController
{
	public static readonly MainUIViewController Inst = new MainUIViewController();

	public string coinTypeString = "coin";
}

public enum eUpdateId
{
	AccelerateDone
}

/// <summary>
/// Updates fired by id: they go on the event bus.
/// </summary>
public class UpdateManagerFire
{
	public static readonly UpdateManagerFire singleton = new UpdateManagerFire();

	public void Emit(eUpdateId id)
	{
		AppEntry.Evt.FireEvent(Events.AccelerateDone, id);
	}
}

public static class ConfigUtils
{
	/// <summary>
	/// Minutes as "N min", or hours and minutes as "Hh Mmin" from an hour.
	/// </summary>
	public static string getMinuteOrHourAndTime(int minutes)
	{
		return minutes < 60 ? minutes + "min" : (minutes / 60) + "h" + (minutes % 60) + "min";
	}
}

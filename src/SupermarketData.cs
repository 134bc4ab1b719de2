using System.Collections.Generic;
using System;

/// <summary>
/// The supermarket's state beside its save model: the debt checked at start, the seconds since it
/// was unlocked (from the player's supermarket record) and each shelf slot's extra limit.
/// </summary>
public static class SupermarketData
{
	public static int needPayValue;

	public static int[] Limit = new int[StaticGlobalDataManager.Max_Shelf_Display_Num];

	public static int Unlock
	{
		get
		{
			SupermarketInfo info = DataStatic.player == null ? null : DataStatic.player.playerInfo.supermarketInfo;
			DateTime since;
			if (info == null || !info.IsUnlocked || !DateTime.TryParse(info.UnlockTimeStr, out since))
			{
				return 0;
			}
			return (int)(TimeUtils.GetDateTime() - since).TotalSeconds;
		}
	}
}

/// <summary>
/// The supermarket's running numbers, kept while the game runs: the goods level, the goods an
/// order may ask for, the time away, the order stage and the stage reached.
/// </summary>
public static class MiscData
{
	public const int Coin_RewardModel_Consumetion_Container_Id = 1;

	public static List<ePropId> OrderProps = new List<ePropId>();

	public static float OfflineTime;

	public static int OrderStage;

	public static int stage;

	public static int propLv = StaticGlobalDataManager.SupermarketPropIds.Length;

	public static int GetPropLv()
	{
		return propLv;
	}
}

using System;

/// <summary>
/// A workshop item: its config (info), its place in the unlock queue (unlockTime, time), its
/// skill, what it has put out (count, from leastOutput the bonus shows) and, for the workshop
/// model, its level and upgrade lock (SkillTime: start and seconds; UnLock once over).
/// </summary>
public class WorkShopItemModel
{
	public WorkShopItemInfo info;

	public int id;

	public int unlockTime;

	public double time;

	public int skillId;

	public float count;

	public (DateTime, int) SkillTime;

	public bool UnLock;

	/// <summary>
	/// As an item of the reward box: its type, quality and count.
	/// </summary>
	public ItemType ItemType;

	public ItemQuality Quality;

	public int Num;

	public WorkShopItemModel()
	{
	}

	public WorkShopItemModel(int itemId)
	{
		id = itemId;
		info = WorkShopConfig.Configs[itemId];
	}

	public int Id
	{
		get { return id; }
	}

	public float leastOutput
	{
		get { return info.leastOutput; }
	}

	/// <summary>
	/// The coins its output is worth.
	/// </summary>
	public int GetMoneyCount()
	{
		return (int)(count * info.money);
	}

	/// <summary>
	/// Its data follows its config again, at its level.
	/// </summary>
	public void UpdateData()
	{
		int lv = info.Lv;
		info = (WorkShopItemInfo)WorkShopConfig.Configs[info.Id].Clone();
		info.Lv = lv;
	}

	public void LevelUp()
	{
		info.Lv++;
	}
}

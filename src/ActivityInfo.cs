/// <summary>
/// Holds one saved activity record (id, maximum time, end time and a numeric buff code) and maps
/// that code to a BuffType.
/// </summary>
public class ActivityInfo : BaseSaveInfo
{
	/// <summary>
	/// endTime defaults to -1 when left out, whereas InitDefault resets it to 0.
	/// </summary>
	public void UpdateInfo(int id, int maxTime, int type, long endTime = -1L)
	{
		this.Id = id;
		this.MaxTime = maxTime;
		this.EndTime = endTime;
		this.AddBuffType = type;
	}

	public override void InitDefault()
	{
		this.Id = 0;
		this.MaxTime = 0;
		this.EndTime = 0L;
		this.AddBuffType = 0;
	}

	/// <summary>
	/// Codes 1, 3, 11, 12, 13, 14, 16, 17 and 18 each map to their own buff; every other code,
	/// including 0, 2, 15 and negatives, falls through to SMART.
	/// </summary>
	public BuffType GetBuffType()
	{
		if (this.AddBuffType <= 12)
		{
			switch (this.AddBuffType)
			{
			case 1:
				return BuffType.AddRewards;
			case 2:
				break;
			case 3:
				return BuffType.HappyFactor;
			default:
				if (this.AddBuffType == 11)
				{
					return BuffType.AUTO;
				}
				if (this.AddBuffType == 12)
				{
					return BuffType.ASSEMBLYLINE;
				}
				break;
			}
		}
		else
		{
			if (this.AddBuffType == 13)
			{
				return BuffType.DOUBLECUTTING;
			}
			if (this.AddBuffType == 14)
			{
				return BuffType.KINGHAPPYFACTOR;
			}
			if (this.AddBuffType == 16)
			{
				return BuffType.KINGAUTO;
			}
			if (this.AddBuffType == 17)
			{
				return BuffType.KINGASSEMBLY;
			}
			if (this.AddBuffType == 18)
			{
				return BuffType.KINGSMART;
			}
		}
		return BuffType.SMART;
	}

	public int Id;

	public int AddBuffType;

	public long EndTime;

	public int MaxTime;
}

/// <summary>
/// A reward to hand out: what and how many.
/// </summary>
public class Reward
{
	public eRewardType type;

	public int num;
}

public enum eRewardType
{
	coin,
	gem
}

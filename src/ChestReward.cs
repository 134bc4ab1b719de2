/// <summary>
/// Plain holder of a chest reward: money as a BigInteger, stars, managers and an index.
/// </summary>
public class ChestReward
{
	public System.Numerics.BigInteger Money;
	public int Star;
	public System.Collections.Generic.List<ManagerModel> RewardManager;
	public int RewardIndex;
}

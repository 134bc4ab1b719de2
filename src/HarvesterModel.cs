/// <summary>
/// A harvester of a field: its saved HarvesterInfo and the potatoes it holds, out of at most
/// maxPotatoNum.
/// </summary>
public class HarvesterModel
{
	public HarvesterInfo info;

	public int currentPotatoNum;

	public int maxPotatoNum = 10;

	public HarvesterModel(HarvesterInfo info)
	{
		this.info = info;
	}

	public int id => info.id;
}

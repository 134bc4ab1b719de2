/// <summary>
/// A transport truck of a chapter: its saved TransportTruckInfo, the potatoes it carries and the
/// line it drives.
/// </summary>
public class TransportTruckModel
{
	/// <summary>
	/// Potatoes a load needs before the factory shows more than its first cart.
	/// </summary>
	public const int NUM_INCOME_PER_FLOOR = 10;

	public TransportTruckInfo info;

	public int currentPotatoNum;

	public int line;

	public TransportTruckModel(TransportTruckInfo info)
	{
		this.info = info;
	}

	public int id => info.id;
}

/// <summary>
/// A price: how many of which resource.
/// </summary>
public class CostRes
{
	public ePropId type = ePropId.Money;

	public int num;
}

/// <summary>
/// Holds a purchase count and the last buy time, stored as a string.
/// </summary>
public class ProductInfo {
    public int Times;
    public string LastBuyTime;
}

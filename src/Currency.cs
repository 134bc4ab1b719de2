/// <summary>
/// Type codes and item ids for each currency; the two sets match except construction points, typed
/// 5 but with id 15.
/// </summary>
public static class Currency
{
    public const int MoneyType = 1;
    public const int StarType = 2;
    public const int GemType = 3;
    public const int CouponType = 4;
    public const int ConstructionPointsType = 5;

    public const int MoneyId = 1;
    public const int StarId = 2;
    public const int GemId = 3;
    public const int CouponId = 4;
    public const int ConstructionPointsId = 15;
}

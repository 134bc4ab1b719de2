/// <summary>
/// 购买花费类型
/// </summary>
public enum ShopItemCostType {
    /// <summary>
    /// Values start at 1, so default(ShopItemCostType), which is 0, matches no named member.
    /// </summary>
    Money = 1,
    Star = 2,
    Gem = 3,
    Ad = 4,
    Iap = 5
}

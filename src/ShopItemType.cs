/// <summary>
/// 商店道具类型
/// </summary>
public enum ShopItemType {
    /// <summary>
    /// Values start at 1, so the default value 0 matches no named member.
    /// </summary>
    Money = 1,
    Star = 2,
    Gem = 3,
    GiftBag = 4,
    Chest = 5,
    VipNoAD = 6,
    Coupon = 7,
    OfflineManager = 8,
    ConstructionPoints = 9,
    MonthCard = 10,
    SuperStore = 11,
}

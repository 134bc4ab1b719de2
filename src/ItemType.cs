/// <summary>
/// 道具类型
/// </summary>
public enum ItemType {
    None,
    /// <summary>
    /// 货币
    /// </summary>
    Currency,
    /// <summary>
    /// 可花费道具
    /// </summary>
    Consumables,
    /// <summary>
    /// 购买道具-添加属性
    /// </summary>
    Goods,
    /// <summary>
    /// 灵魂道具
    /// </summary>
    Soul,
    /// <summary>
    /// buff道具
    /// </summary>
    Buff,
    /// <summary>
    /// The reward box's items, rolled from LittleBlue to LittleRed.
    /// </summary>
    LittleBlue,
    LittleRed,
    /// <summary>
    /// Count is 8, one past LittleRed, and includes None. Keep Count last so it stays correct.
    /// </summary>
    Count
}

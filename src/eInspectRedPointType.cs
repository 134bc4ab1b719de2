/// <summary>
/// 需要查看红点的面板
/// </summary>
public enum eInspectRedPointType {
    /// <summary>
    /// All is 0 and Max is 6, one past Seat, the last panel.
    /// </summary>
    All = 0,
    Manager = 1,
    Order = 2,
    Shop = 3,
    SubSeat = 4,
    Seat = 5,
    Max = 6,
}

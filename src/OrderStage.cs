/// <summary>
/// 订单生命周期
/// </summary>
public enum OrderStage
{
    Unclaimed,
    Claimed,
    /// <summary>
    /// Implicit values run from 0 to 3 in order, so Finish is 2 and Cancel is 3.
    /// </summary>
    Finish,
    Cancel,
    None,
    Has
}

/// <summary>
/// 操作类型
/// </summary>
public enum OperationType
{
    /// <summary>
    /// 资源掉落
    /// </summary>
    InCome,
    /// <summary>
    /// 加速
    /// </summary>
    Speed,
    /// <summary>
    /// A machine card upgrades its machine, or builds it.
    /// </summary>
    Upgrade,
    Build
}

/// <summary>
/// 操作阶段
/// </summary>
public enum PanelItemOperationStage
{
    Lock, //未解锁
    Build, //解锁
    Upgrade, //升级
    Expansion, //扩建
    Completer, //完成
    /// <summary>
    /// JumpTo is 5 and Manager is 6. Add new members at the end so earlier values stay stable.
    /// </summary>
    JumpTo,
    Manager
}

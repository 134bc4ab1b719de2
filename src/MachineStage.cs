/// <summary>
/// 机器阶段
/// </summary>
public enum MachineStage {
    Locked,
    /// <summary>
    /// Values are 0, 1 and 2 in declaration order, so inserting a member shifts the ones after it.
    /// </summary>
    Unlocking,
    Unlock,
    /// <summary>
    /// The first unlocked stage of the workshop model's count of unlocks.
    /// </summary>
    Stage1 = Unlocking
}

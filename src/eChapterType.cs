/// <summary>
/// Numbering starts at 1, so a zero value names no chapter type.
/// </summary>
public enum eChapterType {
    /// <summary>
    /// 永久解锁
    /// </summary>
    Normal = 1,
    /// <summary>
    /// 限时解锁
    /// </summary>
    Limit = 2,
}

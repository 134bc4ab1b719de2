/// <summary>
/// 向量类型
/// </summary>
public enum VectorType {
    /// <summary>
    /// 本地坐标
    /// </summary>
    LocalPos,
    /// <summary>
    /// 世界坐标
    /// </summary>
    Pos,
    /// <summary>
    /// 本地朝向
    /// </summary>
    LocalAngle,
    /// <summary>
    /// 世界朝向
    /// </summary>
    Angle,
    /// <summary>
    /// 本地缩放
    /// </summary>
    LocalScale,
}

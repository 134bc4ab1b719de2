/// <summary>
/// Each hint entry is a path string paired with its eRedPointType.
/// </summary>
public class RedPoint
{
    /// <summary>
    /// 路径
    /// </summary>
    public string path;
    /// <summary>
    /// 小红点类型
    /// </summary>
    public eRedPointType redPointType;
}

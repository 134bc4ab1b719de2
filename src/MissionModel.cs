using System.Numerics;

/// <summary>
/// Outside code can change this model only through UpdateCurrentValue and the IsGet setter.
/// </summary>
public class MissionModel
{
    private MissionInfo _info;
    private MissionData _data;
    private BigInteger _maxValue;
    private PropInfo _propInfo;
    private eMissionType _missionType;
    private eMissionChildType _missionChildType;
    /// <summary>
    /// MaxValue is a BigInteger while CurrentValue is an int, so comparing them converts the int
    /// implicitly.
    /// </summary>
    public BigInteger MaxValue { get; }
    public PropInfo Prop { get; }
    public string Desc { get; }
    public eMissionType MissionType { get; }
    public int CurrentValue { get; }
    public int MissionId { get; }
    public int Id { get; }
    public eMissionChildType MissionChildType { get; }
    public int ExtParam { get; }
    public MissionInfo Info { get; }
    public int ChapterRefresh { get; }
    public void UpdateCurrentValue(int value) { }
    public bool IsGet { get; set; }
}

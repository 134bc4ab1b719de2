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
    /// A mission row and its saved progress (PlayerInfo.currentMissions, by MissionId), which a
    /// mission not yet saved gets.
    /// </summary>
    public MissionModel(MissionData data)
    {
        _data = data;
        var saved = DataStatic.player.playerInfo.currentMissions;
        _info = saved.Find(e => e.MissionId == data.MissionID);
        if (_info == null)
        {
            _info = MissionInfo.GetNewMissionInfo(data.MissionID, 0);
            saved.Add(_info);
        }
        Info = _info;
        Id = data.Id;
        MissionId = data.MissionID;
        MaxValue = BigInteger.Parse(data.TargetValue);
        Desc = data.Desc;
        MissionType = (eMissionType)data.MissionType;
        MissionChildType = (eMissionChildType)data.MissionChildType;
        ExtParam = data.ExtParam;
        ChapterRefresh = data.ChapterRefresh;
        priority = data.Priority;
        iconSpName = data.IconSpName;
    }

    /// <summary>
    /// MaxValue is a BigInteger while CurrentValue is an int, so comparing them converts the int
    /// implicitly.
    /// </summary>
    public BigInteger MaxValue { get; }
    public PropInfo Prop { get; }
    public string Desc { get; }
    public eMissionType MissionType { get; }
    public int CurrentValue => _info.Value;
    public int MissionId { get; }
    public int Id { get; }
    public eMissionChildType MissionChildType { get; }
    public int ExtParam { get; }
    public MissionInfo Info { get; }
    public int ChapterRefresh { get; }
    public int priority { get; }
    public string iconSpName { get; }

    /// <summary>
    /// The saved progress changes and the home-screen node shows it.
    /// </summary>
    public void UpdateCurrentValue(int value)
    {
        _info.Value = value;
        AppEntry.Evt.FireEvent(Events.UpdateMissionNodeShow);
    }

    /// <summary>
    /// Whether the mission is completed, its reward taken; the node moves on to the next.
    /// </summary>
    public bool IsGet
    {
        get { return _info.IsGet; }
        set
        {
            _info.IsGet = value;
            AppEntry.Evt.FireEvent(Events.UpdateMissionNodeShow);
        }
    }
}

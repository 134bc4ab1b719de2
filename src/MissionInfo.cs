/// <summary>
/// Saved progress of one mission: its id, a value and an IsGet flag.
/// </summary>
public class MissionInfo : BaseSaveInfo
{
    public override void InitDefault()
    {
    }

    /// <summary>
    /// IsGet keeps its default, false.
    /// </summary>
    public static MissionInfo GetNewMissionInfo(int missionId, int value)
    {
        return new MissionInfo { MissionId = missionId, Value = value };
    }

    public MissionInfo()
    {
    }

    public int MissionId;

    public int Value;

    public bool IsGet;
}

/*
 * Holds one row of mission configuration, serialized with protobuf-net. GetData creates a new
 * instance from a DataRow, reading each of the twelve columns by its field name and unboxing it,
 * and no column is split into an array. Clone makes a new instance holding the same values.
 */
using ProtoBuf;
using System.Data;

/// <summary>
/// Tags 1 to 12 follow field order. A new field needs an unused tag such as 13 so earlier stored
/// bytes stay readable.
/// </summary>
[ProtoContract]
public class MissionData
{

    [ProtoMember(1)]
    public int Id;

    [ProtoMember(2)]
    public int MissionID;

    [ProtoMember(3)]
    public string TargetValue;

    [ProtoMember(4)]
    public string Reward;

    [ProtoMember(5)]
    public string Desc;

    [ProtoMember(6)]
    public int MissionType;

    [ProtoMember(7)]
    public int MissionChildType;

    [ProtoMember(8)]
    public int ExtParam;

    [ProtoMember(9)]
    public int ChapterRefresh;

    [ProtoMember(10)]
    public int Group;

    /// <summary>
    /// The order in which the mission node and list show the missions, smallest first.
    /// </summary>
    [ProtoMember(11)]
    public int Priority;

    [ProtoMember(12)]
    public string IconSpName;

    /// <summary>
    /// The result does not depend on the instance the method is called on. A missing column, or a
    /// column whose stored type differs from the field's type, makes the lookup or the cast throw.
    /// </summary>
    public MissionData GetData(DataRow r)
    {
        MissionData db = new MissionData();
        db.Id = (int) r[nameof(Id)];
        db.MissionID = (int) r[nameof(MissionID)];
        db.TargetValue = (string) r[nameof(TargetValue)];
        db.Reward = (string) r[nameof(Reward)];
        db.Desc = (string) r[nameof(Desc)];
        db.MissionType = (int) r[nameof(MissionType)];
        db.MissionChildType = (int) r[nameof(MissionChildType)];
        db.ExtParam = (int) r[nameof(ExtParam)];
        db.ChapterRefresh = (int) r[nameof(ChapterRefresh)];
        db.Group = (int) r[nameof(Group)];
        db.Priority = (int) r[nameof(Priority)];
        db.IconSpName = (string) r[nameof(IconSpName)];
        return db;
    }

    public MissionData Clone()
    {
        // Every field is an int or a string, so the copy shares nothing that can be changed, and
        // editing it leaves the source as it was.
        MissionData db = new MissionData();
        db.Id = Id;
        db.MissionID = MissionID;
        db.TargetValue = TargetValue;
        db.Reward = Reward;
        db.Desc = Desc;
        db.MissionType = MissionType;
        db.MissionChildType = MissionChildType;
        db.ExtParam = ExtParam;
        db.ChapterRefresh = ChapterRefresh;
        db.Group = Group;
        db.Priority = Priority;
        db.IconSpName = IconSpName;
        return db;
    }
}

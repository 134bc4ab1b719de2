using ProtoBuf;
using System.Data;

/// <summary>
/// Tags 1 to 19 define the protobuf wire format; renumbering or reusing one misreads serialised
/// data, so new fields need new numbers.
/// </summary>
[ProtoContract]
public class ChapterData
{
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
    public int Order;
    [ProtoMember(3)]
    public string DisplayName;
    [ProtoMember(4)]
    public string SceneName;
    [ProtoMember(5)]
    public string InitCoin;
    [ProtoMember(6)]
    public string ChapterIcon;
    [ProtoMember(7)]
    public string SceneInfo;
    [ProtoMember(8)]
    public int ChapterType;
    [ProtoMember(9)]
    public float K;
    [ProtoMember(10)]
    public string UnlockCost;
    [ProtoMember(11)]
    public int CanUnlcokWashMachineNum;
    [ProtoMember(12)]
    public int CanUnlcokMachineNum;
    [ProtoMember(13)]
    public int ManagerId;
    [ProtoMember(14)]
    public int ChestId;
    [ProtoMember(15)]
    public int MinAutoLv;
    /// <summary>
    /// Empty arrays are not written, so this deserialises as null, not empty.
    /// </summary>
    [ProtoMember(16)]
    public int[] UnlockedMachineId;
    [ProtoMember(17)]
    public int AddCost;
    [ProtoMember(18)]
    public int AddCostPlus;
    [ProtoMember(19)]
    public int MaxNum;

    public ChapterData GetData(DataRow r)
    {
        return null;
    }

    public ChapterData Clone()
    {
        return null;
    }
}

using ProtoBuf;
using System.Data;

/// <summary>
/// Each tag number is the field's identity on the wire; keep it stable when renaming or reordering
/// fields, and give added fields unused numbers.
/// </summary>
[ProtoContract]
public class ForkliftData
{
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
    public int ForkliftId;
    [ProtoMember(3)]
    public string Name;
    [ProtoMember(4)]
    public float Speed;
    [ProtoMember(5)]
    public float SpeedPlus;
    [ProtoMember(6)]
    public int Capacity;
    [ProtoMember(7)]
    public int CapacityPlus;
    [ProtoMember(8)]
    public string UpgradeCost;
    [ProtoMember(9)]
    public float UpgradeCostPlus;
    [ProtoMember(10)]
    public int MaxNum;
    [ProtoMember(11)]
    public string NumCost;
    [ProtoMember(12)]
    public int MaxLv;
    [ProtoMember(13)]
    public int ManagerId;

    public ForkliftData GetData(DataRow r)
    {
        return null;
    }

    public ForkliftData Clone()
    {
        return null;
    }
}

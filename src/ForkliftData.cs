/*
 * Holds one forklift configuration row as a protobuf contract with thirteen tagged fields, filled
 * from a DataRow by GetData and copied field by field into a new instance by Clone. GetData finds
 * each column through nameof, so column names must equal the field names.
 */
using ProtoBuf;
using System.Data;

[ProtoContract]
public class ForkliftData
{
    /// <summary>
    /// Tag numbers fix the serialized layout, so they must stay stable once data has been written.
    /// </summary>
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
        ForkliftData db = new ForkliftData();
        // Each unboxing cast needs the cell to hold exactly that type; a DBNull or differently
        // typed cell throws InvalidCastException.
        db.Id = (int) r[nameof(Id)];
        db.ForkliftId = (int) r[nameof(ForkliftId)];
        db.Name = (string) r[nameof(Name)];
        db.Speed = (float) r[nameof(Speed)];
        db.SpeedPlus = (float) r[nameof(SpeedPlus)];
        db.Capacity = (int) r[nameof(Capacity)];
        db.CapacityPlus = (int) r[nameof(CapacityPlus)];
        db.UpgradeCost = (string) r[nameof(UpgradeCost)];
        db.UpgradeCostPlus = (float) r[nameof(UpgradeCostPlus)];
        db.MaxNum = (int) r[nameof(MaxNum)];
        db.NumCost = (string) r[nameof(NumCost)];
        db.MaxLv = (int) r[nameof(MaxLv)];
        db.ManagerId = (int) r[nameof(ManagerId)];
        return db;
    }

    public ForkliftData Clone()
    {
        ForkliftData db = new ForkliftData();
        // All fields are value types or immutable strings, so this copy shares no mutable state
        // with the original.
        db.Id = Id;
        db.ForkliftId = ForkliftId;
        db.Name = Name;
        db.Speed = Speed;
        db.SpeedPlus = SpeedPlus;
        db.Capacity = Capacity;
        db.CapacityPlus = CapacityPlus;
        db.UpgradeCost = UpgradeCost;
        db.UpgradeCostPlus = UpgradeCostPlus;
        db.MaxNum = MaxNum;
        db.NumCost = NumCost;
        db.MaxLv = MaxLv;
        db.ManagerId = ManagerId;
        return db;
    }
}

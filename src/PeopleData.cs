/*
 * Holds one row of people configuration for protobuf-net. GetData builds a new instance from a
 * DataRow using columns named after the fields, and Clone copies all seven fields into a new
 * instance.
 */
using ProtoBuf;
using System.Data;

[ProtoContract]
public class PeopleData
{

    [ProtoMember(1)]
    public int Id;

    [ProtoMember(2)]
    public int PeopleType;

    [ProtoMember(3)]
    public int SumCoins;

    [ProtoMember(4)]
    public float MinWalkSpeed;

    [ProtoMember(5)]
    public float MaxWalkSpeed;

    [ProtoMember(6)]
    public string Prefab;

    [ProtoMember(7)]
    public int peopleLevel;

    public PeopleData GetData(DataRow r)
    {
        PeopleData db = new PeopleData();
        db.Id = (int) r[nameof(Id)];
        db.PeopleType = (int) r[nameof(PeopleType)];
        db.SumCoins = (int) r[nameof(SumCoins)];
        // Both speed columns must hold boxed floats, because a double value fails the unboxing
        // cast.
        db.MinWalkSpeed = (float) r[nameof(MinWalkSpeed)];
        db.MaxWalkSpeed = (float) r[nameof(MaxWalkSpeed)];
        db.Prefab = (string) r[nameof(Prefab)];
        // The lookup uses nameof(peopleLevel), so the column name must also begin with a
        // lower-case letter.
        db.peopleLevel = (int) r[nameof(peopleLevel)];
        return db;
    }

    public PeopleData Clone()
    {
        PeopleData db = new PeopleData();
        db.Id = Id;
        db.PeopleType = PeopleType;
        db.SumCoins = SumCoins;
        db.MinWalkSpeed = MinWalkSpeed;
        db.MaxWalkSpeed = MaxWalkSpeed;
        db.Prefab = Prefab;
        db.peopleLevel = peopleLevel;
        return db;
    }
}

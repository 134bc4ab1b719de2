/*
 * Holds one harvester configuration row as a protobuf contract; GetData fills a new instance from
 * a DataRow by field-named columns and Clone copies every field.
 */
using ProtoBuf;
using System.Data;

[ProtoContract]
public class HarvesterData
{
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
    public int HarvesterId;
    [ProtoMember(3)]
    public string IncomeCost;
    [ProtoMember(4)]
    public float IncomeCostPlus;
    [ProtoMember(5)]
    public string Income;
    [ProtoMember(6)]
    public float IncomePlus;
    [ProtoMember(7)]
    public float fillSec;

    public HarvesterData GetData(DataRow r)
    {
        HarvesterData db = new HarvesterData();
        db.Id = (int) r[nameof(Id)];
        db.HarvesterId = (int) r[nameof(HarvesterId)];
        db.IncomeCost = (string) r[nameof(IncomeCost)];
        // Float fields unbox only from Single-typed cells; a Double or DBNull cell throws
        // InvalidCastException.
        db.IncomeCostPlus = (float) r[nameof(IncomeCostPlus)];
        db.Income = (string) r[nameof(Income)];
        db.IncomePlus = (float) r[nameof(IncomePlus)];
        // The column must be named fillSec, exactly as the field, because nameof supplies the
        // lookup key.
        db.fillSec = (float) r[nameof(fillSec)];
        return db;
    }

    public HarvesterData Clone()
    {
        HarvesterData db = new HarvesterData();
        db.Id = Id;
        db.HarvesterId = HarvesterId;
        db.IncomeCost = IncomeCost;
        db.IncomeCostPlus = IncomeCostPlus;
        db.Income = Income;
        db.IncomePlus = IncomePlus;
        db.fillSec = fillSec;
        return db;
    }
}

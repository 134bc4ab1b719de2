/*
 * Holds one row of potato-field configuration for protobuf-net. GetData fills a new instance from
 * a DataRow, taking each column by its field name and turning the UnlockChapter text into an int
 * array through TableUtility. Clone makes a new instance with the same field values.
 */
using ProtoBuf;
using System.Data;

[ProtoContract]
public class PotatoFieldData
{

    [ProtoMember(1)]
    public int Id;

    [ProtoMember(2)]
    public int PotatoFieldId;

    [ProtoMember(3)]
    public string UnlockPrice;

    [ProtoMember(4)]
    public string Area;

    [ProtoMember(5)]
    public string ProduceQuantity;

    [ProtoMember(6)]
    public string Name;

    [ProtoMember(7)]
    public int[] UnlockChapter;

    public PotatoFieldData GetData(DataRow r)
    {
        PotatoFieldData db = new PotatoFieldData();
        db.Id = (int) r[nameof(Id)];
        db.PotatoFieldId = (int) r[nameof(PotatoFieldId)];
        db.UnlockPrice = (string) r[nameof(UnlockPrice)];
        db.Area = (string) r[nameof(Area)];
        db.ProduceQuantity = (string) r[nameof(ProduceQuantity)];
        db.Name = (string) r[nameof(Name)];
        // A value in this column that is not a string, such as DBNull, fails the cast before any
        // parsing starts.
        db.UnlockChapter = TableUtility.Str2ints((string) r[nameof(UnlockChapter)], ',');
        return db;
    }

    public PotatoFieldData Clone()
    {
        PotatoFieldData db = new PotatoFieldData();
        db.Id = Id;
        db.PotatoFieldId = PotatoFieldId;
        db.UnlockPrice = UnlockPrice;
        db.Area = Area;
        db.ProduceQuantity = ProduceQuantity;
        db.Name = Name;
        // The array is copied by reference, so the clone and the source share it.
        db.UnlockChapter = UnlockChapter;
        return db;
    }
}

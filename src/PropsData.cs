/*
 * Holds one row of prop data for protobuf-net: an id, an icon and a name key. GetData reads these
 * three columns of a DataRow by field name into a new instance, and Clone copies the three fields.
 */
using ProtoBuf;
using System.Data;

[ProtoContract]
public class PropsData
{

    [ProtoMember(1)]
    public int Id;

    [ProtoMember(2)]
    public string Icon;

    [ProtoMember(3)]
    public string NameKey;

    public PropsData GetData(DataRow r)
    {
        PropsData db = new PropsData();
        db.Id = (int) r[nameof(Id)];
        db.Icon = (string) r[nameof(Icon)];
        db.NameKey = (string) r[nameof(NameKey)];
        return db;
    }

    public PropsData Clone()
    {
        PropsData db = new PropsData();
        db.Id = Id;
        db.Icon = Icon;
        db.NameKey = NameKey;
        return db;
    }
}

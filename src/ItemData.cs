/*
 * Holds one item configuration row as a protobuf contract, built from a DataRow by GetData and
 * duplicated by Clone; the two string-array fields come from semicolon-separated cells passed
 * through TableUtility.Str2strs.
 */
using ProtoBuf;
using System.Data;

[ProtoContract]
public class ItemData
{
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public int Type;
    [ProtoMember(4)]
    public int Type2;
    [ProtoMember(5)]
    public string Icon;
    [ProtoMember(6)]
    public string BigIcon;
    [ProtoMember(7)]
    public string Desc;
    [ProtoMember(8)]
    public string[] Skills;
    [ProtoMember(9)]
    public string[] ExtItem;

    public ItemData GetData(DataRow r)
    {
        ItemData db = new ItemData();
        db.Id = (int) r[nameof(Id)];
        db.Name = (string) r[nameof(Name)];
        db.Type = (int) r[nameof(Type)];
        db.Type2 = (int) r[nameof(Type2)];
        db.Icon = (string) r[nameof(Icon)];
        db.BigIcon = (string) r[nameof(BigIcon)];
        db.Desc = (string) r[nameof(Desc)];
        // Both list columns use ';' as separator, unlike the ',' used for chapter machine ids.
        db.Skills = TableUtility.Str2strs((string) r[nameof(Skills)], ';');
        db.ExtItem = TableUtility.Str2strs((string) r[nameof(ExtItem)], ';');
        return db;
    }

    public ItemData Clone()
    {
        ItemData db = new ItemData();
        db.Id = Id;
        db.Name = Name;
        db.Type = Type;
        db.Type2 = Type2;
        db.Icon = Icon;
        db.BigIcon = BigIcon;
        db.Desc = Desc;
        // The arrays are assigned, not copied, so editing an element through the clone also
        // changes the original.
        db.Skills = Skills;
        db.ExtItem = ExtItem;
        return db;
    }
}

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
    /// <summary>
    /// Empty arrays are not written, so Skills and ExtItem come back null, not empty, after
    /// deserialisation.
    /// </summary>
    [ProtoMember(8)]
    public string[] Skills;
    [ProtoMember(9)]
    public string[] ExtItem;

    public ItemData GetData(DataRow r)
    {
        return null;
    }

    public ItemData Clone()
    {
        return null;
    }
}

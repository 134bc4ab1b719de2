/*
 * Declares a protobuf contract of six tagged fields for a guide step, whose tag numbers 1 to 6 fix
 * the serialized layout.
 */
using ProtoBuf;
using System.Data;

[ProtoContract]
public class GuideData
{
    [ProtoMember(1)]
    public int GuideId;
    [ProtoMember(2)]
    public int Type;
    [ProtoMember(3)]
    public string Target;
    [ProtoMember(4)]
    public string Desc;
    [ProtoMember(5)]
    public int NextGuideId;
    [ProtoMember(6)]
    public int SavePoint;

    public GuideData GetData(DataRow r)
    {
        return null;
    }

    public GuideData Clone()
    {
        return null;
    }
}

/*
 * Declares a protobuf contract of five tagged fields for one login activity entry; tags 1 to 5 fix
 * its serialized layout.
 */
using ProtoBuf;
using System.Data;

[ProtoContract]
public class LoginActivityData
{
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
    public int Index;
    [ProtoMember(3)]
    public string Desc;
    [ProtoMember(4)]
    public string Props;
    [ProtoMember(5)]
    public string Icon;

    public LoginActivityData GetData(DataRow r)
    {
        return null;
    }

    public LoginActivityData Clone()
    {
        return null;
    }
}

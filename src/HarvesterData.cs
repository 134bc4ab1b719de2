using ProtoBuf;
using System.Data;

/// <summary>
/// The ProtoMember numbers, not the field names, identify values in serialised data, so keep them
/// fixed.
/// </summary>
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
        return null;
    }

    public HarvesterData Clone()
    {
        return null;
    }
}

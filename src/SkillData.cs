/*
 * Carries one skill row as eleven protobuf-net fields tagged 1 to 11.
 */
using System;
using ProtoBuf;

[ProtoContract]
[Serializable]
public class SkillData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public string Name;
	[ProtoMember(3)]
	public int Lv;
	[ProtoMember(4)]
	public int Type;
	[ProtoMember(5)]
	public int ExtParam;

	[ProtoMember(6)]
	public int CalculationType;

	[ProtoMember(7)]
	public string Icon;
	[ProtoMember(8)]
	public string Desc;
	[ProtoMember(9)]
	public float BaseParam;
	/// <summary>
	/// Being an array, Params is written as a repeated protobuf field, one entry per element.
	/// </summary>
	[ProtoMember(10)]
	public float[] Params;

	[ProtoMember(11)]
	public int ParamType;

	public SkillData GetData(DataRow r)
	{
		return null;
	}

	public SkillData Clone()
	{
		return null;
	}
}

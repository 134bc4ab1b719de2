using System;
using ProtoBuf;

/// <summary>
/// ProtoMember numbers 1 to 9 key the stored binary fields; renumbering misreads existing data.
/// </summary>
[ProtoContract]
[Serializable]
public class WorkShopItemData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int ItemId;
	[ProtoMember(3)]
	public string Name;
	[ProtoMember(4)]
	public int Type;
	[ProtoMember(5)]
	public int Probability;
	[ProtoMember(6)]
	public int MaxLv;
	[ProtoMember(7)]
	public string[] Cost;
	[ProtoMember(8)]
	public int[] CostTime;
	[ProtoMember(9)]
	public int MachineType;

	public WorkShopItemData GetData(DataRow r)
	{
		return null;
	}

	public WorkShopItemData Clone()
	{
		return null;
	}
}

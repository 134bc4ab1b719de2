/*
 * Holds one shop's settings as public fields that protobuf-net serializes under ProtoMember tags 1
 * to 27. [Serializable] also admits the type to .NET runtime serialization, and the class itself
 * performs no calculation on the values it carries.
 */
using System;
using ProtoBuf;

[ProtoContract]
[Serializable]
public class ShopData
{
	/// <summary>
	/// Stored binary data is matched by these tag numbers, not by field name or declaration order,
	/// so renumbering or reusing a tag loads old data into the wrong field.
	/// </summary>
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int ShopType;
	[ProtoMember(3)]
	public string UnlockCost;
	[ProtoMember(4)]
	public int InitSNum;
	[ProtoMember(5)]
	public int MaxSNum;
	[ProtoMember(6)]
	public int[] Products;
	[ProtoMember(7)]
	public int[] UnlockStoreLvl;
	[ProtoMember(8)]
	public int[] StoreModelLvl;
	[ProtoMember(9)]
	public float PProduceSec;
	[ProtoMember(10)]
	public float PProduceSecUp;
	[ProtoMember(11)]
	public string PCDUpCoin;
	[ProtoMember(12)]
	public float PCDUpPow;
	[ProtoMember(13)]
	public int PMaxLv;
	[ProtoMember(14)]
	public string PFIT;
	[ProtoMember(15)]
	public string PFITUp;
	[ProtoMember(16)]
	public string PFITUpCoin;
	[ProtoMember(17)]
	public float PFITUpPow;
	[ProtoMember(18)]
	public int[] PFITUpMulti;
	[ProtoMember(19)]
	public float SPersonSec;
	[ProtoMember(20)]
	public float SPersonSecUp;
	[ProtoMember(21)]
	public int SMaxLv;
	[ProtoMember(22)]
	public string SPersonUpCoin;
	[ProtoMember(23)]
	public float SPersonUpPow;
	[ProtoMember(24)]
	public int[] PpUnlockShopModelLv;
	[ProtoMember(25)]
	public string[] SpUnlockCoin;
	[ProtoMember(26)]
	public int[] MaxQueueNum;
	[ProtoMember(27)]
	public int[] MaxGoods;

	public ShopData GetData(DataRow r)
	{
		return null;
	}

	public ShopData Clone()
	{
		return null;
	}
}

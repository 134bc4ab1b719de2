using System;
using ProtoBuf;

/// <summary>
/// Binary fields are matched by ProtoMember number, not by name or order; keep numbers 1 to 13
/// fixed.
/// </summary>
[ProtoContract]
[Serializable]
public class ShopItemData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int Type;
	[ProtoMember(3)]
	public float Cost;
	[ProtoMember(4)]
	public int Num;
	[ProtoMember(5)]
	public int RefreshTime;
	[ProtoMember(6)]
	public string Icon;
	[ProtoMember(7)]
	public int CostType;
	[ProtoMember(8)]
	public string Name;
	[ProtoMember(9)]
	public string Props;
	[ProtoMember(10)]
	public string ProductId;
	[ProtoMember(11)]
	public float Discount;
	/// <summary>
	/// A gift bag's class and the time of day it ends ("HH:mm:ss").
	/// </summary>
	[ProtoMember(12)]
	public int GiftbagClass;
	[ProtoMember(13)]
	public string EndTime;

	/// <summary>
	/// Num is not a column of the sheet: it stays 0.
	/// </summary>
	public ShopItemData GetData(DataRow r)
	{
		ShopItemData db = new ShopItemData();
		db.Id = (int) r[nameof(Id)];
		db.Type = (int) r[nameof(Type)];
		db.Cost = (float) r[nameof(Cost)];
		db.RefreshTime = (int) r[nameof(RefreshTime)];
		db.Icon = (string) r[nameof(Icon)];
		db.CostType = (int) r[nameof(CostType)];
		db.Name = (string) r[nameof(Name)];
		db.Props = (string) r[nameof(Props)];
		db.ProductId = (string) r[nameof(ProductId)];
		db.Discount = (float) r[nameof(Discount)];
		db.GiftbagClass = (int) r[nameof(GiftbagClass)];
		db.EndTime = (string) r[nameof(EndTime)];
		return db;
	}

	public ShopItemData Clone()
	{
		return null;
	}
}

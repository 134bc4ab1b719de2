/*
 * Reads one workshop item from a DataRow into fifteen protobuf-tagged fields, turning two text
 * cells into arrays, and copies it with Clone.
 */
using System;
using ProtoBuf;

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
	[ProtoMember(10)]
	public int Group;
	[ProtoMember(11)]
	public int WorkTime;
	[ProtoMember(12)]
	public int UpgradeWeight;
	[ProtoMember(13)]
	public int Color;
	[ProtoMember(14)]
	public float LeastOutput;
	[ProtoMember(15)]
	public float Money;

	public WorkShopItemData GetData(DataRow r)
	{
		WorkShopItemData db = new WorkShopItemData();
		// Each cell is looked up by the field's own name through nameof, so renaming a field also
		// changes which column is read.
		db.Id = (int) r[nameof(Id)];
		db.ItemId = (int) r[nameof(ItemId)];
		db.Name = (string) r[nameof(Name)];
		db.Type = (int) r[nameof(Type)];
		db.Probability = (int) r[nameof(Probability)];
		db.MaxLv = (int) r[nameof(MaxLv)];
		// The two cells use different separators: Cost is split on ';' into strings and CostTime
		// on ',' into ints, so swapping them would misread both.
		db.Cost = TableUtility.Str2strs((string) r[nameof(Cost)], ';');
		db.CostTime = TableUtility.Str2ints((string) r[nameof(CostTime)], ',');
		db.MachineType = (int) r[nameof(MachineType)];
		db.Group = (int) r[nameof(Group)];
		db.WorkTime = (int) r[nameof(WorkTime)];
		db.UpgradeWeight = (int) r[nameof(UpgradeWeight)];
		db.Color = (int) r[nameof(Color)];
		db.LeastOutput = (float) r[nameof(LeastOutput)];
		db.Money = (float) r[nameof(Money)];
		return db;
	}

	public WorkShopItemData Clone()
	{
		WorkShopItemData db = new WorkShopItemData();
		db.Id = Id;
		db.ItemId = ItemId;
		db.Name = Name;
		db.Type = Type;
		db.Probability = Probability;
		db.MaxLv = MaxLv;
		// Arrays are copied by reference, so changing an element of the clone's Cost or CostTime
		// also changes the source object.
		db.Cost = Cost;
		db.CostTime = CostTime;
		db.MachineType = MachineType;
		db.Group = Group;
		db.WorkTime = WorkTime;
		db.UpgradeWeight = UpgradeWeight;
		db.Color = Color;
		db.LeastOutput = LeastOutput;
		db.Money = Money;
		return db;
	}
}

using System.Collections.Generic;

/// <summary>
/// The supermarket's fixed numbers: shelf slots and their first goods, the goods and where each
/// starts (index under 100: that shelf slot; 100 or more: in stock), order sizes and cost times,
/// production bonuses by stage, the points and limits, and each good's data.
/// </summary>
public static class StaticGlobalDataManager
{
	public const int Max_Shelf_Display_Num = 4;

	public static readonly ePropId[] Shelf_Display_Init_Prop_Ids = { ePropId.Wooden_short_Pants, ePropId.None, ePropId.None, ePropId.None };

	public static readonly ePropId[] SupermarketPropIds = { ePropId.Wooden_short_Pants, (ePropId)102, (ePropId)103, (ePropId)104, (ePropId)105, ePropId.Cat_Crown };

	public static readonly int[] SupermarketInStockRepoInitIndex = { 0, 100, 1, 100, 100, 100, 100 };

	public const int InstockInitNum = 5;

	public const int SupermarketInStockPropNum = 6;

	public const int Order_Time_Init_Second = 60;

	public const int Order_Prop_Min_Num = 1;

	public const int Order_Prop_Max_Num = 3;

	public const int Order_CostTime_Min_Food = 1;

	public const int Order_CostTime_Max_Food = 2;

	public const int Order_CostTime_Min_Clothes = 2;

	public const int Order_CostTime_Max_Clothes = 3;

	public const int Order_Bonus_Produce_Time_Init_Second = 30;

	public const int Order_Bonus_Produce_Time_Iteratstage_Second = 5;

	public const int Order_Bonus_Produce_Time_Max_Second = 120;

	public const int Stage_Bonus_Plus_Count = 3;

	public static readonly PropInfo[] Stage_Produce_Prop_Ids_0 = { new PropInfo(ePropId.Wooden_short_Pants, 1, false) { OutStockTime = 1 } };

	public static readonly PropInfo[] Stage_Produce_Prop_Ids_1 = { new PropInfo((ePropId)102, 1, false) { OutStockTime = 1 } };

	public static readonly PropInfo[] Stage_Produce_Prop_Ids_2 = { new PropInfo((ePropId)103, 1, false) { OutStockTime = 1 } };

	public const int Stage_Produce_Prop_Amount_0 = 1;

	public const int Stage_Produce_Prop_Amount_1 = 1;

	public const int Stage_Produce_Prop_Amount_2 = 1;

	public const int Max_Construction_Points = 100;

	public const int Max_Per_RepositoryGrid_Has_Count = 10;

	public const int Repository_Rand_Prop_Ratio = 20;

	public static readonly SupermarketGlobal SupermarketGlobalData = new SupermarketGlobal();

	/// <summary>
	/// Each good's price and produce time rise with its place and its conversion falls; odd goods
	/// are food, even ones coats.
	/// </summary>
	public static PropData GetPropData(ePropId prop)
	{
		int place = (int)prop - (int)ePropId.Christmas_Gold_Foil;
		if (place < 1 || place > SupermarketPropIds.Length)
		{
			return new PropData();
		}
		return new PropData
		{
			price = 10 * place,
			produceSec = 20 + 10 * place,
			conversion = 1f / place,
			category = place % 2 == 1 ? ePropCategory.Food : ePropCategory.Coat
		};
	}

	/// <summary>
	/// A good an order may ask for at the goods level: one of the first lv goods at random, which
	/// are also the order's choices.
	/// </summary>
	public static ePropId GetSpecialPropId(int lv, out List<ePropId> orderProps)
	{
		orderProps = new List<ePropId>();
		for (int i = 0; i < lv && i < SupermarketPropIds.Length; i++)
		{
			orderProps.Add(SupermarketPropIds[i]);
		}
		return orderProps.Count == 0 ? ePropId.None : orderProps[UnityEngine.Random.Range(0, orderProps.Count)];
	}
}

public class SupermarketGlobal
{
	public float SupermarketUnLockCost = 5000000f;

	public float SupermarketUnLockProfit = 1f;

	public int SupermarketMaxProp;

	/// <summary>
	/// Free shelf slots a day.
	/// </summary>
	public int freeLimit = 3;
}

/// <summary>
/// A good's data: price, produce time and conversion, and whether it is food or a coat.
/// </summary>
public class PropData
{
	public int price;

	public int produceSec;

	public int produceMin;

	public float conversion;

	public ePropCategory category;
}

public enum ePropCategory
{
	Food,
	Coat
}

/// <summary>
/// Declares shared game enums and integer codes, an order timer for a manager, a flat record of
/// purchase and device strings, and a state base class whose Enter, Execute and Exit hooks do
/// nothing unless a subclass overrides them. The order timer holds the file's timing logic: its
/// caller must invoke ReadyToDelivery once per frame to advance it.
/// </summary>
public enum ActionType : int
{
	None = 0,
	Scale = 1,
	Brightness = 2,
}

public enum ActivityType : int
{
	SevenDayLogin = 0,
	GiftBag = 1,
}

public enum AdBtnState : int
{
	Loading = 0,
	Complete = 1,
	Coupon = 2,
	Noad = 3,
}

public enum AdditionType : int
{
	Money = 0,
	Star = 1,
	Gem = 2,
	Coupon = 3,
	ConstructionPoints = 4,
	MachineIncome = 5,
	OrderMoney = 6,
	VendingMachineMaxNum = 7,
	ForkliftSpeed = 8,
	Manager = 9,
	SalesManager = 10,
	Departure = 11,
	/// <summary>
	/// Count follows the kinds numbered 0 to 11, so its value equals how many kinds come before it.
	/// </summary>
	Count = 12,
}

public class AutoOrderExt
{
	public int ManagerId;
	public float NowTime;
	public float MaxTime;

	/// <summary>
	/// A manager's order slot: it produces for MaxTime seconds a stage, up to its last stage, and
	/// is then complete.
	/// </summary>
	public EProductStatus ProductStatus;
	public bool IsComplete;
	public bool IsOrderStart;
	public int ShowStage;
	/// <summary>
	/// With the default of 1, the first full MaxTime raises ShowStage from 0 to 1 and the second
	/// marks the order complete, so an order takes MaxSellCount + 1 periods.
	/// </summary>
	public int MaxSellCount = 1;
	public float ProductTime;

	public AutoOrderExt()
	{
	}

	public AutoOrderExt(int managerId, int duration)
	{
		ManagerId = managerId;
		MaxTime = duration;
		IsOrderStart = true;
		ProductStatus = EProductStatus.InProduction;
	}

	public float Duration => MaxTime;

	public float RestCountDownTime => MaxTime - NowTime;

	public void ReadyToDelivery()
	{
		// When NowTime reaches MaxTime it resets to 0 instead of keeping the overshoot, so each
		// period can run slightly longer than MaxTime.
		NowTime += UnityEngine.Time.deltaTime;
		if (NowTime < MaxTime)
		{
			return;
		}
		NowTime = 0f;
		if (ShowStage >= MaxSellCount)
		{
			IsComplete = true;
			ProductStatus = EProductStatus.Completed;
		}
		else
		{
			ShowStage++;
		}
	}

	public void SetRemainTime()
	{
		// Stores the seconds left in the current period at the moment of the call; ReadyToDelivery
		// does not update it.
		ProductTime = RestCountDownTime;
	}
}

public class BIEntity
{
	public string product_id;
	public string package_name;
	public string purchase_token;
	public string adid;
	public string dcid;
	public string region;
	public string language;
	public string device_model;
	public string os_version;
	public string app_version;
	public string app_version_code;
}

public abstract class BaseState
{
	public virtual void Enter() { }
	public virtual void Execute() { }
	public virtual void Exit() { }

	protected void Log(string msg)
	{
		// Tags each message with the concrete subclass's type name.
		SoLogger.Log(msg, GetType().Name);
	}
}

/// <summary>
/// The state of a car that has stopped where it is.
/// </summary>
public class BaseStopState : BaseState
{
}

public class BubbleInfo
{
	public BubbleType BType;
	public UnityEngine.Transform Target;
	public float Duration;
	public int RubbleId;
	public UnityEngine.Vector3 Offset;
	public PropInfo Prop;
}

public enum BubbleType : int
{
	Progress = 0,
	Upgrade = 1,
	ADReward = 2,
	UpgradePlugin = 3,
	CanUnlock = 4,
}

public enum BuffType : int
{
	Default = 0,
	Accel = 1,
	Double = 2,
	VIP = 3,
	Helicopter = 4,
	/// <summary>
	/// The kinds an activity's buff code names (ActivityInfo.GetBuffType).
	/// </summary>
	AddRewards,
	/// <summary>
	/// Members from AddRewards on take implicit values 5 upward, so inserting a member renumbers
	/// every one after it.
	/// </summary>
	HappyFactor,
	AUTO,
	ASSEMBLYLINE,
	DOUBLECUTTING,
	KINGHAPPYFACTOR,
	KINGAUTO,
	KINGASSEMBLY,
	KINGSMART,
	SMART,
}

public enum ButtonTypes : int
{
	NotDefined = 0,
	Previous = 1,
	Next = 2,
}

public static class CalculationType
{
	public const int LevelPower = 1;
	public const int AllLevel = 2;
	public const int Default = 3;
}

public enum ChestType : int
{
	ShopPanel_GUIDE = 0,
	ShopPanel_FREECHEST = 1,
	ShopPanel_RARECHEST = 2,
	ShopPanel_EPICCHEST = 3,
}

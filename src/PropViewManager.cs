using UnityEngine;

/// <summary>
/// The supermarket screen's shelf pictures: the slot that last grew, and the slots and order marks
/// by good.
/// </summary>
public class PropViewManager : MonoBehaviour
{
	public static PropViewManager Inst;

	public GameObject CapacityUpObject;

	public Transform PropsStrCapacityObject;

	public Transform PropsStrOrderObject;

	private void Awake()
	{
		Inst = this;
	}
}

/// <summary>
/// The names of the shelf pictures and their animations.
/// </summary>
public static class eUIFactoryAnimElement
{
	public const string container = "container";

	public const string container_up = "container_up";

	public const string Capacity = "Capacity";

	public const string Capacity_up = "Capacity_up";

	public const string Order = "Order";

	public const string OrderNode_state_up = "OrderNode_state_up";
}

public enum eTouchParticleOriginTrans
{
	Self,
	Mouse
}

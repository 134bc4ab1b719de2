using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A tap on the object calls onClick with the object; Get finds the object's listener or adds one.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static EventTriggerListener Get(GameObject go)
	{
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
		if (listener == null)
		{
			listener = go.AddComponent<EventTriggerListener>();
		}
		return listener;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}
}

/// <summary>
/// Draws a widget on a canvas of its own, at order + offset, or that much above the order it had
/// when relative.
/// </summary>
public class UIParams : MonoBehaviour
{
	public void SetSortingOrder(GameObject go, int order, int offset, bool relative)
	{
		Canvas canvas = go.GetComponent<Canvas>();
		if (canvas == null)
		{
			canvas = go.AddComponent<Canvas>();
		}
		canvas.overrideSorting = true;
		canvas.sortingOrder = (relative ? canvas.sortingOrder : 0) + order + offset;
	}
}

/// <summary>
/// How a guide step is done: a tap in its area, a tap at the top, or a drag.
/// </summary>
public enum ClickType
{
	TOUCH_IN_AREA,
	TOUCH_IN_TOP,
	TOUCH_DRAG
}

public static class GuideConst
{
	/// <summary>
	/// The PlayerPrefs key of the height the guide's click area keeps over the follow axis.
	/// </summary>
	public const string GUIDE_CAMERA_Y_NUM = "GUIDE_CAMERA_Y_NUM";
}

public static class AppInfo
{
	public const int GUIDE_UPADTE = 1;
}


/// <summary>
/// The level's follow axis, the widget the guide's click area keeps its height over. This game's
/// level has none.
/// </summary>
public class LevelControl
{
	public static readonly LevelControl Instance = new LevelControl();

	public Transform AxletranForm;
}

/// <summary>
/// The camera rig of the game the guide came from, with its gold icon. This game's scene has none.
/// </summary>
public class CamaraManager
{
	public static CamaraManager Instance;

	public Transform GoldTrans;
}

public static class CanvasExtensions
{
	/// <summary>
	/// The world point in the canvas's own units, to whole units.
	/// </summary>
	public static Vector2Int WorldToCanvasInt(this Canvas canvas, Vector3 pos)
	{
		Vector3 local = canvas.transform.InverseTransformPoint(pos);
		return new Vector2Int(Mathf.RoundToInt(local.x), Mathf.RoundToInt(local.y));
	}
}

public static class iTools
{
	/// <summary>
	/// Puts child under parent at the sibling index.
	/// </summary>
	public static void AddChildTran(Transform parent, Transform child, int index)
	{
		child.SetParent(parent, false);
		child.SetSiblingIndex(index);
	}
}

/// <summary>
/// The entrance records of the game the guide came from, which a guide step may read. This game
/// keeps none, so there is nothing to read.
/// </summary>
public class EntranceModelData
{
}

public class EntranceControl
{
	public EntranceControl(EntranceModelData data)
	{
	}

	public void ReaderData(int id)
	{
	}
}

/// <summary>
/// The guide hands, by index, under the screens' root, each made when first asked for. A trail
/// takes its hand from the start point to the end point, again and again.
/// </summary>
public class TransformManager
{
	public static readonly TransformManager Instance = new TransformManager();

	private readonly Dictionary<int, GameObject> hands = new Dictionary<int, GameObject>();

	public GameObject GetHand(int index)
	{
		GameObject hand;
		if (!hands.TryGetValue(index, out hand) || hand == null)
		{
			hand = new GameObject("Hand" + index);
			hand.AddComponent<RectTransform>();
			hand.AddComponent<Image>();
			hand.transform.SetParent(Mgr.uiMgr.GetUIRoot().transform, false);
			hands[index] = hand;
		}
		return hand;
	}

	public void AddTrail(Vector3 startPos, Vector3 endPos, int handIndex, string name)
	{
		Transform hand = GetHand(handIndex).transform;
		hand.gameObject.SetActive(true);
		hand.position = startPos;
		hand.DOMove(endPos, 1f).SetLoops(-1);
	}
}

/// <summary>
/// The warehouse screen, its crusher and its assist transports, of the game the guide came from.
/// This game has none of them: no guide sits under a warehouse screen and no assist transport is
/// listed.
/// </summary>
public class WarehousePanel : MonoBehaviour
{
	public WarehousePanelCom m_panel;
}

public class WarehousePanelCom : MonoBehaviour
{
	public Transform CenterNode;
}

public class CrusherCom : BaseObjectCom
{
	public void ChangeTriangle()
	{
	}
}

public class AssistTransCom : MonoBehaviour
{
	public void ScheduleGuide()
	{
	}
}

public class AssistTransModel
{
	public Vector2Int CurrentIndex;
}

public class WarehouseAssistController
{
	public static readonly WarehouseAssistController Instance = new WarehouseAssistController();

	public readonly List<AssistTransModel> AssistTransList = new List<AssistTransModel>();
}

public class UnlockIndex
{
	public int Row;

	public int Col;
}

public class WarehouseMachineManager
{
	public UnlockIndex unlockIndexEnd = new UnlockIndex();
}

public class WarehouseCenter
{
	public WarehouseMachineManager MachineManager = new WarehouseMachineManager();
}

public class WarehouseController
{
	public static readonly WarehouseController Instance = new WarehouseController();

	private readonly WarehouseCenter center = new WarehouseCenter();

	public WarehouseCenter GetCenter()
	{
		return center;
	}
}

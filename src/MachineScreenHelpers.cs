using System;
using System.Collections.Generic;
using System.Numerics;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Texts and names of the machine screens: a machine's income per case, a price, the name of a
/// machine type by its id and the icon of a type.
/// </summary>
public static class GameTools
{
	/// <summary>
	/// The income of one case of the machine, at its next level when isNext. Talent link groups
	/// add nothing: this game has no talents.
	/// </summary>
	public static string GetCurrentMachineShowInfo(MachineModel model, TableLinkGroup mgrGroup, bool isNext = false,
		TableLinkGroup linkGroup = null)
	{
		return model.GetIncome(isNext ? model.Level + 1 : model.Level).ToString("0.##");
	}

	/// <summary>
	/// Whole numbers up to a million, then as a power of ten: 1234567 gives "1.23e6".
	/// </summary>
	public static string FormatNumberPower(BigInteger value)
	{
		return value < 1000000 ? value.ToString() : ((double)value).ToString("0.##e0");
	}

	public static string GetNumberName(int id)
	{
		return MachineModel.GetTypeById(id).ToString();
	}

	public static string GetMachineTypeIconName(eMachineType type)
	{
		return "Machine_" + type;
	}
}

public static class Tools
{
	/// <summary>
	/// Whether a manager's bonus works on machines of the type: the type's manager is hired.
	/// </summary>
	public static bool CheckIsUseMachineApplysMgr(eMachineType type)
	{
		ManagerModel manager = MachineController.Inst().GetManager(type);
		return manager != null && manager.IsUnlocked();
	}
}

/// <summary>
/// Whether the screen is wider than the 16:9 of the 1920 x 1080 layout.
/// </summary>
public static class ScreenTools
{
	public static bool IsBigScreen
	{
		get { return DeviceUtil.screenAspect > 16f / 9f + 0.001f; }
	}
}

/// <summary>
/// The scene camera's place over the machines, where it stood when the chapter's camera woke.
/// </summary>
public static class GameEnum
{
	public static Vector3 MachinePos;
}

/// <summary>
/// Moves the scene camera to a place at a size (it stops following what it followed), then runs
/// the callback.
/// </summary>
public class CameraFoucsTo
{
	private readonly Vector3 pos;
	private readonly int size;
	private readonly Action cb;

	public CameraFoucsTo(Vector3 pos, int size, Action cb)
	{
		this.pos = pos;
		this.size = size;
		this.cb = cb;
	}

	public void Execute()
	{
		CameraCom cam = Managers.camera.camCom;
		if (cam != null)
		{
			cam.followTarget = null;
			cam.transform.position = pos;
			Camera camera = cam.GetComponent<Camera>();
			if (camera != null)
			{
				camera.orthographicSize = size;
			}
		}
		if (cb != null)
		{
			cb();
		}
	}
}

/// <summary>
/// Float texts of the framework the machine screens came from, shown once dropped. This game drops
/// none for later, so there is none to show.
/// </summary>
public static class FloatTextManager
{
	public static void ShwoDropFloatText()
	{
	}
}

public static class MMAnim
{
	public static class Utils
	{
		/// <summary>
		/// A tap on the object punches its children in (up a tenth and back) and cb runs when they
		/// have.
		/// </summary>
		public static void AddPunchScaleChildEvent(GameObject go, Action cb)
		{
			EventTriggerListener.Get(go).onClick = g =>
			{
				foreach (Transform child in go.transform)
				{
					child.DOScale(1.1f, 0.1f).OnComplete(() => child.DOScale(1f, 0.1f));
				}
				DOVirtual.DelayedCall(0.2f, () => cb());
			};
		}
	}
}

/// <summary>
/// What the machine list is told to update.
/// </summary>
public class MachinesCom
{
	public enum UpdateUIType
	{
		AnimFinish,
		BuildMachine
	}
}

public static class LayoutExtensions
{
	/// <summary>
	/// Lays the widget's rect out again at once, after its text or children changed.
	/// </summary>
	public static void SetLayoutAlready(this Component widget)
	{
		LayoutRebuilder.ForceRebuildLayoutImmediate(widget.GetComponent<RectTransform>());
	}
}

/// <summary>
/// A screen's guide finger: set active, it points at a button, and a tap on it does what that
/// button does.
/// </summary>
public class UIRoot : MonoBehaviour, IPointerClickHandler
{
	public UnityEvent FingerClickEvent;

	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (FingerClickEvent != null)
		{
			FingerClickEvent.Invoke();
		}
	}
}

public enum LinkSubTypeManager
{
	MachineApplyMgr,
	AssistVerify
}

/// <summary>
/// The talent links of one kind. This game has no talents: each kind links an empty group.
/// </summary>
public class TableLinkGroup
{
}

public static class TalentInfo
{
	public static readonly Dictionary<LinkSubTypeManager, TableLinkGroup> TableLink =
		new Dictionary<LinkSubTypeManager, TableLinkGroup>
		{
			{LinkSubTypeManager.MachineApplyMgr, new TableLinkGroup()},
			{LinkSubTypeManager.AssistVerify, new TableLinkGroup()}
		};
}

public enum GuideGatherType
{
	MachineFirstTime
}

public enum GuideDetailName
{
	MachineFirstAuto,
	MachineMiddleUseFirstTimeGuideSub
}

public static class SubTypeManager
{
	public const GuideDetailName MachineMiddleUseFirstTimeGuideSub = GuideDetailName.MachineMiddleUseFirstTimeGuideSub;
}

/// <summary>
/// When the guides of a gathering open: at once.
/// </summary>
public class TableGuideGatherGroup
{
	public int InspectOpenTime;
}

/// <summary>
/// A guide step shows for machines below this level.
/// </summary>
public class TableGuideSubGroup
{
	public int LessOrEqualThanLevel;
}

/// <summary>
/// The machine screens' guides: each is due until it has opened once, kept in PlayerPrefs as
/// "Guide" + its name = "OK", as the machines' first-tap tips are.
/// </summary>
public class GuideInfo
{
	public static readonly GuideInfo Inst = new GuideInfo();

	public long GuideOpenTime;

	public readonly Dictionary<GuideGatherType, TableGuideGatherGroup> TableGuideGather =
		new Dictionary<GuideGatherType, TableGuideGatherGroup>
		{
			{GuideGatherType.MachineFirstTime, new TableGuideGatherGroup()}
		};

	/// <summary>
	/// The named guide at its step: it shows for machines below the step's level.
	/// </summary>
	public GuideModel GetGuideModel(GuideGatherType gather, GuideDetailName name, int step)
	{
		return new GuideModel {GuideDetailName = name, guideSubGroup = new TableGuideSubGroup {LessOrEqualThanLevel = step}};
	}

	public bool CheckHasGuide(GuideDetailName name)
	{
		return PlayerPrefs.GetString("Guide" + name) != "OK";
	}
}

public class GuideModel
{
	/// <summary>
	/// The order desk's guide: its reward and the step reached.
	/// </summary>
	public GuideReward Reward = new GuideReward();

	public int Steps;

	public GuideDetailName GuideDetailName;

	public TableGuideSubGroup guideSubGroup;

	/// <summary>
	/// A guide overlay's step (GuidePanel.AddGuide): its tab, how it is done, its texts, the size
	/// of a new player's click area, its target and, for a drag, where the drag runs. None of it is
	/// saved with the order desk's guide.
	/// </summary>
	[JsonIgnore] public int TabId;
	[JsonIgnore] public ClickType Click;
	[JsonIgnore] public string Title = "";
	[JsonIgnore] public string Content = "";
	[JsonIgnore] public bool AlwaysPoint;
	[JsonIgnore] public float ZIndex;
	[JsonIgnore] public bool IsNew;
	[JsonIgnore] public UnityEngine.Vector2 NewSize;
	[JsonIgnore] public int Id;
	[JsonIgnore] public bool IsSetUpDataBase;
	[JsonIgnore] public Component Target;
	[JsonIgnore] public bool IsSetDragParam;
	[JsonIgnore] public Vector3 DragStartPos;
	[JsonIgnore] public Vector3 DragEndPos;

	public void GuideOpen()
	{
		PlayerPrefs.SetString("Guide" + GuideDetailName, "OK");
	}

	/// <summary>
	/// Whether the new player's tutorial is over.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public bool guideFin
	{
		get { return DataStatic.tutorial.tutorialInfo.hasFinishNewTutorial; }
	}

	/// <summary>
	/// A tutorial step's status: 2 when done. The save keeps no step of the tutorial but its end,
	/// so every step is done once it is over, and none before.
	/// </summary>
	public int GetGuideStatus(int step)
	{
		return guideFin ? 2 : 0;
	}
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's managers as the manager screen reads them: one model a saved manager, in the
/// order of the save, and the managers of a set (a manager type).
/// </summary>
public class ManagerModels
{
	/// <summary>
	/// The manager the screen opens on; nothing picks one, so the screen opens on Production.
	/// </summary>
	public ManagerModel currentManagerModel;

	/// <summary>
	/// No sets are kept: the screen builds them from the cards.
	/// </summary>
	public List<ManagerMusterModel> GetManagerMusterModel()
	{
		return null;
	}

	public List<ManagerModel> GetManagerCardModels()
	{
		return (DataStatic.player.playerInfo.managers ?? new List<ManagerInfo>()).Select(m => new ManagerModel(m)).ToList();
	}

	public List<ManagerModel> GetManagerNodeModelByID(eManagerType id)
	{
		return GetManagerCardModels().FindAll(m => m.GetManagerType() == id);
	}

	/// <summary>
	/// What a kind of manager keeps in store: the id of its unlocked manager, 0 while none is.
	/// </summary>
	public StorageItemInfo GetStorageItemInfo(int classify)
	{
		ManagerModel unlocked = GetManagerCardModels().Find(m => m.Classify == classify && m.IsUnlocked());
		return new StorageItemInfo { itemId = unlocked == null ? 0 : unlocked.GetId() };
	}
}

/// <summary>
/// The manager-details popup of the details screen's detail button: the manager's name and each
/// of its skills with its value at the manager's level. A tap closes it.
/// </summary>
public class ManagerDetailsPanel : PririTo.UIObject
{
	public DescItemCom m_panel;

	public ManagerModel manager;

	public ManagerDetailsPanel()
	{
		// Over the details screen, which keeps the pop-up layer.
		uiLayer = PririTo.eUILayer.Guide;
	}

	public override void Init()
	{
		m_panel.DescTxt.text = string.Join("\n", new[] { manager.GetName() }.Concat(manager.GetAdvSkills()
			.Select(s => s.skillType + " +" + manager.GetAdvancedProperties(s.skillType, s.lv))));
		gameObject.GetComponent<Button>().onClick.AddListener(RealClose);
	}
}

/// <summary>
/// Whether the manager screen opens on the tab of the current manager; nothing turns it on.
/// </summary>
public static class CDataModel
{
	public static bool filtrateMing;
}

/// <summary>
/// The manager screen's tabs, in the order of their buttons.
/// </summary>
public partial class ManagerPanel
{
	public enum NodeId
	{
		Production,
		Sales,
		Hire
	}
}

/// <summary>
/// A red dot on a button or a cell: its object is shown while there is something new.
/// </summary>
public class RedPointCom : MonoBehaviour
{
}

public enum ItemQuality
{
	White,
	Blue,
	Purple,
	Orange,
	Red
}

/// <summary>
/// An item as a slot shows it: its icon, quality and count, and the size of its slot when that is
/// fixed.
/// </summary>
public class ItemModel
{
	public string Icon;
	public ItemQuality Quality;
	public int Num;
	public bool IsTargetByFixed;
	public float SizeX;
	public float SizeY;
}

public static class ItemInfo
{
	/// <summary>
	/// The first ItemData row of the type; its icon shows in the slot.
	/// </summary>
	public static ItemModel GetModelByType(ItemType type)
	{
		return GetModel(Mgr.protoMgr.GetData().m_ItemData.Find(d => d.Type == (int)type));
	}

	/// <summary>
	/// The model of an item's row: a prop's slot shows its own item, tinted by the quality its row
	/// gives as its Type2.
	/// </summary>
	public static ItemModel GetModel(ItemData row)
	{
		return new ItemModel { Icon = row == null ? null : row.Icon, Quality = row == null ? ItemQuality.White : (ItemQuality)row.Type2 };
	}
}

public static class UITools
{
	/// <summary>
	/// The tints of the qualities, White to Red.
	/// </summary>
	private static readonly Color[] qualityColors =
	{
		new Color(0x89 / 255f, 0xA5 / 255f, 0xA9 / 255f), new Color(0x89 / 255f, 0xFD / 255f, 1f),
		new Color(1f, 0xA7 / 255f, 1f), new Color(1f, 0xD5 / 255f, 0x89 / 255f), new Color(1f, 0x8D / 255f, 0x99 / 255f)
	};

	/// <summary>
	/// Where the art of the screens' own images lies.
	/// </summary>
	public const string CustomPath = "Custom/";

	/// <summary>
	/// An index drawn by the weights: index i with the chance weights[i] out of their sum.
	/// </summary>
	public static int GetProbability(int[] weights)
	{
		int r = Random.Range(0, weights.Sum());
		int i = 0;
		for (; r >= weights[i]; i++)
		{
			r -= weights[i];
		}
		return i;
	}

	/// <summary>
	/// The colour of a hex code "RRGGBB".
	/// </summary>
	public static Color HexToColor(string hex)
	{
		int rgb = System.Convert.ToInt32(hex, 16);
		return new Color((rgb >> 16 & 0xFF) / 255f, (rgb >> 8 & 0xFF) / 255f, (rgb & 0xFF) / 255f);
	}

	public static void SetImageSprite(Image image, string name)
	{
		image.sprite = Resources.Load<Sprite>(name);
	}

	/// <summary>
	/// The object's image takes the tint of the quality, and so do its children's when asked.
	/// </summary>
	public static void SetGameObjectColor(ItemQuality quality, GameObject go, bool withChildren)
	{
		foreach (Image image in withChildren ? go.GetComponentsInChildren<Image>() : go.GetComponents<Image>())
		{
			image.color = qualityColors[(int)quality];
		}
	}

	public static void ReSetImageNativeSize(Image image)
	{
		image.SetNativeSize();
	}

	public static void SizeDelta_X_Y(RectTransform rect, float x, float y)
	{
		rect.sizeDelta = new Vector2(x, y);
	}
}

public static class GameExtension
{
	public static void SetActive(GameObject go, bool active)
	{
		go.SetActive(active);
	}
}

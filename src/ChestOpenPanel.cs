/*
 * A UIObject panel for opening a chest. It keeps its view component, reward and item lists, and
 * click and index counters. It also holds public card, cash and star value tables and a card
 * reward pool keyed by ChestType.
 */
using System.Collections.Generic;
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChestOpenPanel : UIObject
{
	public ChestOpenPanelCom m_panel;

	private List<ChestReward> _rewardList;

	/// <summary>
	/// The results the reward box opens it with: each rolled item's model, count and quality.
	/// </summary>
	public List<ItemModel> itemModels;

	public ManagerNode _managerNode;

	private Animator anim;

	private int _clickTimes;

	private int _index;

	public int[] Card_min;

	public int[] Card_max;

	public float[] CashValue_min;

	public float[] CashValue_max;

	public int[] StarValue;

	/// <summary>
	/// Reading a ChestType that has no entry through the indexer throws KeyNotFoundException.
	/// </summary>
	public Dictionary<ChestType, List<int>> CardRewardPool;

	private bool _initData;

	public static void OpenChest(ChestType type)
	{
	}

	public static void OpenChapterChest(ChestType type)
	{
	}

	public override void Init()
	{
	}

	/// <summary>
	/// cloud is optional and is false when a caller passes only the chest type.
	/// </summary>
	public void SetItem(ChestType value, bool cloud = false)
	{
	}

	private void InitData(ChestType value, bool cloud = false)
	{
	}

	private void OnClickTouchArea()
	{
	}

	private void ShowRewardInfo(int clicktime)
	{
	}

	private List<int> GetManagersByRarity(ChestType chestType)
	{
		return default(List<int>);
	}

	private List<ManagerModel> GetRandomManagers(List<int> ids, int maxNum)
	{
		return default(List<ManagerModel>);
	}

	private void Update()
	{
	}

	public override void Close()
	{
	}

	public ChestOpenPanel()
	{
	}
}

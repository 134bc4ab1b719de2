/*
 * Shows a workshop building as locked or unlocked and handles clicks on it. While locked, it lists
 * the model's costs, and a click either opens the build panel (Type 2) or pays the costs over
 * several frames and starts the unlock. Once unlocked, a click plays the unlock effect. UpdateInfo
 * reruns on every RefreshWorkShop event, which the paying coroutine fires itself, and the state
 * field keeps one click from being handled twice.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WorkShopCom : BaseObjectCom
{
	public void OnEnable()
	{
		this.state = WorkShopState.NONE;
	}

	public void Init(WorkShopModel workShopModel)
	{
		// Init must run before any click or refresh, since both read this model.
		this._workShopMode = workShopModel;
		this.InitEvents();
		this.UpdateInfo(null);
	}

	private void InitEvents()
	{
		AppEntry.Evt.AddListener(Events.RefreshWorkShop, new Action<object[]>(this.UpdateInfo));
	}

	private void UpdateInfo(params object[] param)
	{
		// Lock and UnLock are indexed by workshop Type: only the current Type's lock, or its unlock
		// once its unlock runs, shows.
		for (int i = 0; i < this.Lock.Count; i++)
		{
			this.Lock[i].SetActive(i == this._workShopMode.Type && !this._workShopMode.IsUnlocked());
			this.UnLock[i].SetActive(i == this._workShopMode.Type && this._workShopMode.IsUnlocked());
		}
		if (this._workShopMode.IsUnlocked())
		{
			return;
		}
		bool flag = true;
		List<PropInfo> costList = this._workShopMode.CostList;
		for (int i = 0; i < costList.Count; i++)
		{
			// Every cost with a positive count takes its icon from the propCom slot at the same
			// index, so propCom needs a slot for each such index.
			if (costList[i].PropNum > 0)
			{
				if (flag)
				{
					costList[i].Icon = this.propCom[i].costIcon;
					if (this.propCom[i].moneySign != null)
					{
						this.propCom[i].moneySign.SetActive(true);
					}
				}
				else
				{
					costList[i].Icon = null;
				}
			}
		}
		this.cost.SetCost(costList, false);
	}

	private void DestoryEvents()
	{
		AppEntry.Evt.RemoveListener(Events.RefreshWorkShop, new Action<object[]>(this.UpdateInfo));
	}

	private void OnDestroy()
	{
		this.DestoryEvents();
		this.cost.OnCleanClicked(false);
	}

	public override void OnClick()
	{
		if (this.state == WorkShopState.UNLOCK)
		{
			return;
		}
		// state stays UNLOCK on the unlocked and Type 2 paths, so further clicks are ignored until
		// OnEnable resets it; only the paying path clears it, after 0.1 seconds.
		this.state = WorkShopState.UNLOCK;
		if (this._workShopMode.IsUnlocked())
		{
			this.unlockEff.gameObject.SetActive(true);
			this.unlockSignal.SetActive(false);
			this.unlockBuild.transform.localScale = new Vector3(2f, 2f, 2f);
			this.unlockBuild.transform.DOScale(1f, 0.25f);
			return;
		}
		List<PropInfo> costList = this._workShopMode.CostList;
		// Costs of zero or less are removed in place from the model's own list, going backwards so
		// the remaining indexes stay valid.
		for (int i = costList.Count - 1; i >= 0; i--)
		{
			if (costList[i].PropNum <= 0)
			{
				costList.RemoveAt(i);
			}
		}
		if (this._workShopMode.Type == 2)
		{
			Mgr.uiMgr.Add<WorkShopBuildPanel>();
			return;
		}
		StartCoroutine(this.TriggerCost(costList));
		DOVirtual.DelayedCall(0.1f, delegate()
		{
			this.state = WorkShopState.NONE;
		});
	}

	public List<GameObject> Lock;

	public List<GameObject> UnLock;

	public ParticleSystem unlockEff;

	public GameObject unlockSignal;

	public GameObject unlockBuild;

	private WorkShopModel _workShopMode;

	private WorkShopState state;

	public List<CostPropCom> propCom;

	public CostCom cost;

	/// <summary>
	/// Pays every cost from the player's props, then starts the workshop's unlock; short of any
	/// one, nothing is paid.
	/// </summary>
	private System.Collections.IEnumerator TriggerCost(List<PropInfo> costList)
	{
		foreach (PropInfo p in costList)
		{
			if (!DataStatic.player.IsEnough(p.GetPropId(), p.PropNum))
			{
				yield break;
			}
		}
		foreach (PropInfo p in costList)
		{
			DataStatic.player.Subtract(p.GetPropId(), p.PropNum, 0, true, true, null);
			// Pays one prop per frame.
			yield return null;
		}
		this._workShopMode.StartUnlock();
		AppEntry.Evt.FireEvent(Events.RefreshWorkShop);
	}
}

public enum WorkShopState
{
	NONE,
	UNLOCK
}

/// <summary>
/// One cost slot over the workshop: the prop's icon and, for money, its sign.
/// </summary>
public class CostPropCom : MonoBehaviour
{
	public Sprite costIcon;

	public GameObject moneySign;
}

/// <summary>
/// The costs shown over a building.
/// </summary>
public class CostCom : MonoBehaviour
{
	public List<PropInfo> costs = new List<PropInfo>();

	public void SetCost(List<PropInfo> list, bool clicked)
	{
		// Stores the caller's list object itself, so later changes to that list show here.
		this.costs = list;
	}

	public void OnCleanClicked(bool clicked)
	{
		this.costs = new List<PropInfo>();
	}
}

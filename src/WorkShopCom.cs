using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WorkShopCom : BaseObjectCom
{
	public void OnEnable()
	{
		// Resets the click guard whenever the workshop is enabled again.
		this.state = WorkShopState.NONE;
	}

	public void Init(WorkShopModel workShopModel)
	{
		this._workShopMode = workShopModel;
		this.InitEvents();
		this.UpdateInfo(null);
	}

	private void InitEvents()
	{
		GameUtils.AddEvent(10123, new Action<object[]>(this.UpdateInfo));
	}

	private void UpdateInfo(params object[] param)
	{
		// Lock and UnLock are indexed by workshop Type and need an entry for every type used.
		this.Lock[this._workShopMode.Type].SetActive(!this._workShopMode.isUnLock);
		this.UnLock[this._workShopMode.Type].SetActive(this._workShopMode.isUnLock);
		if (this._workShopMode.isUnLock)
		{
			return;
		}
		bool flag = true;
		List<PropInfo> costList = this._workShopMode.CostList;
		// Each cost with a positive Num takes the icon of the propCom slot at the same index, so
		// propCom needs at least as many entries as CostList.
		for (int i = 0; i < costList.Count; i++)
		{
			if (costList[i].Num > 0)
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
		GameUtils.RemoveEvent(10123, new Action<object[]>(this.UpdateInfo));
	}

	private void OnDestroy()
	{
		this.DestoryEvents();
		this.cost.OnCleanClicked(false);
	}

	public override void OnClick()
	{
		// state guards re-entry. Only the paying path resets it to NONE, 0.1 s later. The other
		// paths leave it at UNLOCK until OnEnable.
		if (this.state == WorkShopState.UNLOCK)
		{
			return;
		}
		this.state = WorkShopState.UNLOCK;
		if (this._workShopMode.isUnLock)
		{
			this.unlockEff.gameObject.SetActive(true);
			this.unlockSignal.SetActive(false);
			this.unlockBuild.transform.localScale = new Vector3(2f, 2f, 2f);
			this.unlockBuild.transform.DOScale(1f, 0.25f);
			return;
		}
		List<PropInfo> costList = this._workShopMode.CostList;
		// Removes zero-cost entries from the model's own list in place. Walking backwards keeps
		// the indices valid.
		for (int i = costList.Count - 1; i >= 0; i--)
		{
			if (costList[i].Num <= 0)
			{
				costList.RemoveAt(i);
			}
		}
		// Type 2 opens the album unlock panel instead of paying here.
		if (this._workShopMode.Type == 2)
		{
			FacadeMediator.UI.ShowUI(PanelCallCode.ALBUM_UNLOCK.ToString(), delegate(UIPanelShowInfo info)
			{
				if (info != null)
				{
					info.selfPanel.SetInfo(this._workShopMode);
				}
			});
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
}

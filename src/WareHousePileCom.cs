/*
 * Shows a warehouse pile of food cases grouped by type in pileCases. Received cases are spawned
 * under PropTrans one add at a time, and taken cases leave one by one through a tween. After each
 * change the per-type anchors under PropTrans are raised to match the counts. The static isBusy
 * flag lets only one add run across all piles, and onPileNumChangeCb runs after each added batch
 * and each case taken. Start must run before any add, since it builds the dictionary and the
 * anchor list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WareHousePileCom : BasePileCom
{
	protected override void Start()
	{
		this.eventPath = "WareHousePile";
		this.PropTransform.Clear();
		// PropTransform holds the children PropTrans has at Start, in hierarchy order; indexes 0,
		// 1 and 2 are the anchors for cut, fried and packed cases.
		foreach (Transform item in this.PropTrans)
		{
			this.PropTransform.Add(item);
		}
		this.pileCases = new Dictionary<ePropId, List<GameObject>>();
	}

	private void HandleCasePos()
	{
		int count = this.GetCaseNum(global::ePropId.Cutted);
		int count2 = this.GetCaseNum(global::ePropId.Fried);
		int count3 = this.GetCaseNum(global::ePropId.Packed);
		// Every case goes back to the local origin of PropTrans, its parent.
		for (int i = 0; i < count; i++)
		{
			this.pileCases[global::ePropId.Cutted][i].transform.localPosition = Vector3.zero;
		}
		for (int j = 0; j < count2; j++)
		{
			this.pileCases[global::ePropId.Fried][j].transform.localPosition = Vector3.zero;
		}
		for (int k = 0; k < count3; k++)
		{
			this.pileCases[global::ePropId.Packed][k].transform.localPosition = Vector3.zero;
		}
		// Each anchor is lifted 0.07 per case of its type: 4 fried cases put PropTransform[1] at
		// local y 0.28, and an anchor whose type has no cases keeps its position.
		if (count != 0 && this.pileCases.ContainsKey(global::ePropId.Cutted))
		{
			this.PropTransform[0].localPosition = Vector3.up * 0.07f * count;
		}
		if (count2 != 0 && this.pileCases.ContainsKey(global::ePropId.Fried))
		{
			this.PropTransform[1].localPosition = Vector3.up * 0.07f * count2;
		}
		if (count3 != 0 && this.pileCases.ContainsKey(global::ePropId.Packed))
		{
			this.PropTransform[2].localPosition = Vector3.up * 0.07f * count3;
		}
	}

	protected GameObject GetPrefabByType(ePropId t)
	{
		switch (t)
		{
		case global::ePropId.Cutted:
			return this.cuttedPrefab;
		case global::ePropId.Fried:
			return this.friedPrefab;
		case global::ePropId.Packed:
			return this.packedPrefab;
		default:
			// Any type other than cut, fried and packed uses packagePrefab.
			return this.packagePrefab;
		}
	}

	/// <summary>
	/// The pile holds as much as the chapter's warehouse manager allows.
	/// </summary>
	public void InitPiles(ChapterModel m)
	{
		if (m.warehouseManager != null)
		{
			this.SetCapacity(m.warehouseManager.GetCurrentWareHouse());
		}
	}

	public void InitEvt()
	{
		AppEntry.Evt.AddListener(Events.RefreshWarehouseCapacity, this.RefreshCapacity);
	}

	public void DestroyEvts()
	{
		AppEntry.Evt.RemoveListener(Events.RefreshWarehouseCapacity, this.RefreshCapacity);
	}

	private void RefreshCapacity(object[] args)
	{
		// args[0] must be a boxed int, or the cast throws.
		this.SetCapacity((int)args[0]);
	}

	public void SetCapacity(int c)
	{
		this.capacity = c;
	}

	protected Vector3 GetCurrentPos()
	{
		Vector3 zero = Vector3.zero;
		float num = 100f;
		foreach (Transform transform in this.PropTrans)
		{
			Vector3 position = transform.position;
			float num2 = Vector3.Distance(position, this.PropTrans.position);
			// The first child is taken while the result is still the zero vector; after that a
			// child replaces it only if it is nearer to PropTrans than the best so far and within
			// 2 units. With no children the zero vector is returned.
			if (zero == Vector3.zero || (num2 < num && num2 < 2f))
			{
				num = num2;
				zero = transform.position;
			}
		}
		return zero;
	}

	protected Transform GetCurrentPosParent()
	{
		Transform result = null;
		float num = 100f;
		foreach (Transform transform in this.PropTransform)
		{
			float num2 = Vector3.Distance(transform.position, base.transform.position);
			// Picks the anchor nearest this object with no distance limit, or null if there are no
			// anchors.
			if (result == null || num2 < num)
			{
				num = num2;
				result = transform;
			}
		}
		return result;
	}

	public void WareHouseReceive(int num, ePropId t, Vector3 startPos)
	{
		base.StartCoroutine(this.waitToAdd(num, t, startPos));
	}

	private IEnumerator waitToAdd(int num, ePropId t, Vector3 startPos)
	{
		// Because isBusy is static, one add runs at a time across all warehouse piles, and the
		// others wait frame by frame.
		while (WareHousePileCom.isBusy)
		{
			yield return null;
		}
		WareHousePileCom.isBusy = true;
		this.adding = true;
		this.SetWareHouseProps(num, t, startPos);
		this.Sort();
		// The sound and callback come 0.05 seconds after the cases spawn, and the lock is held one
		// more frame after that.
		yield return new WaitForSeconds(0.05f);
		if (t == global::ePropId.Packed)
		{
			Mgr.audioMgr.PlaySound("Packaged", 1f);
		}
		if (this.onPileNumChangeCb != null)
		{
			this.onPileNumChangeCb(this);
		}
		yield return null;
		WareHousePileCom.isBusy = false;
		this.adding = false;
		yield break;
	}

	public void SetWareHouseProps(int num, ePropId t, Vector3 startPos)
	{
		for (int i = 0; i < num; i++)
		{
			GameObject prefabByType = this.GetPrefabByType(t);
			GameObject gameObject = global::UnityEngine.Object.Instantiate<GameObject>(prefabByType, this.PropTrans);
			// Each case starts at startPos in world space, then tweens up to local y 1.3 and spins
			// over 0.3 seconds.
			gameObject.transform.position = startPos;
			if (this.pileCases.ContainsKey(t))
			{
				this.pileCases[t].Add(gameObject);
			}
			else
			{
				this.pileCases.Add(t, new List<GameObject>
				{
					gameObject
				});
			}
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.DOLocalMoveY(1.3f, 0.3f, false);
			gameObject.transform.DOLocalRotate(new Vector3(0f, 180f, 360f), 0.3f, RotateMode.FastBeyond360);
			this.HandleCasePos();
		}
	}

	public int GetCaseNum()
	{
		int count = 0;
		foreach (List<GameObject> cases in this.pileCases.Values)
		{
			count += cases.Count;
		}
		return count;
	}

	public int GetCaseNum(ePropId t)
	{
		if (!this.pileCases.ContainsKey(t))
		{
			return 0;
		}
		return this.pileCases[t].Count;
	}

	public void Sort()
	{
	}

	public List<GameObject> WareHouseTakeAway(PropInfo prop, Vector3 endPos, Action cb, List<GameObject> awayObjs)
	{
		// Runs as a chain: each step takes one case and, once that case's 0.2 second move
		// finishes, calls itself again until PropNum reaches 0, then invokes cb and returns null.
		if (prop.PropNum == 0)
		{
			if (cb != null)
			{
				cb();
			}
			return null;
		}
		// The dictionary indexer throws KeyNotFoundException when the pile has no entry for this
		// type; CanTake checks both the entry and the count.
		GameObject randFromList = this.pileCases[prop.GetPropId()].GetRandFromList(false);
		if (awayObjs == null)
		{
			awayObjs = new List<GameObject>();
		}
		this.pileCases[prop.GetPropId()].Remove(randFromList);
		awayObjs.Add(randFromList);
		randFromList.transform.DOLocalMove(new Vector3(0.5f, 0f, 0f), 0.2f, false).OnComplete(delegate()
		{
			foreach (GameObject gameObject in awayObjs)
			{
				// All taken cases are restacked above endPos 0.07 apart, earliest highest: with 3
				// taken, index 0 sits at 0.21 and index 2 at 0.07.
				gameObject.transform.position = endPos + Vector3.up * 0.07f * (awayObjs.Count - awayObjs.IndexOf(gameObject));
			}
			prop.PropNum--;
			if (this.onPileNumChangeCb != null)
			{
				this.onPileNumChangeCb(this);
			}
			this.WareHouseTakeAway(prop, endPos, cb, awayObjs);
		});
		// The first call returns the list that later steps keep filling, so the caller sees each
		// taken case as it is added.
		return awayObjs;
	}

	public GameObject GetCurrentPosCase(ePropId p)
	{
		GameObject result = null;
		float num = 100f;
		foreach (GameObject gameObject in this.pileCases[p])
		{
			float num2 = Vector3.Distance(gameObject.transform.position, base.transform.position);
			// Only cases within 1 unit of this object count; the result is null if none are that
			// close, and the method throws if the type has no entry.
			if ((result == null || num2 < num) && num2 < 1f)
			{
				num = num2;
				result = gameObject;
			}
		}
		return result;
	}

	public int GetCaseParentIndex(Transform t)
	{
		for (int i = 0; i < this.PropTransform.Count; i++)
		{
			if (t == this.PropTransform[i])
			{
				return i;
			}
		}
		// A transform that is not an anchor gives index 1.
		return 1;
	}

	public override bool CanReceive()
	{
		// Reports true while any pile is adding, whatever the base check says.
		return WareHousePileCom.isBusy || base.CanReceive();
	}

	public bool CanTake(ePropId type, int num)
	{
		return this.pileCases.ContainsKey(type) && this.pileCases[type].Count >= num;
	}

	public void ClearPile()
	{
		// Destroys every case the pile holds: they sit under PropTrans beside the anchors.
		foreach (List<GameObject> cases in this.pileCases.Values)
		{
			for (int j = 0; j < cases.Count; j++)
			{
				global::UnityEngine.Object.Destroy(cases[j]);
			}
		}
		this.pileCases.Clear();
	}

	public void ChangeProp(ePropId cur, ePropId tar)
	{
		if (!this.pileCases.ContainsKey(cur))
		{
			return;
		}
		List<GameObject> list = this.pileCases[cur];
		this.pileCases.Remove(cur);
		// Each case of cur is replaced, last first, by a tar case at the same world position;
		// cur's entry is removed before the loop, and new cases are appended to any existing tar
		// list.
		for (int i = list.Count - 1; i >= 0; i--)
		{
			GameObject gameObject = list[i];
			GameObject gameObject2 = global::UnityEngine.Object.Instantiate<GameObject>(this.GetPrefabByType(tar), this.PropTrans);
			gameObject2.transform.position = gameObject.transform.position;
			if (this.pileCases.ContainsKey(tar))
			{
				this.pileCases[tar].Add(gameObject2);
			}
			else
			{
				this.pileCases.Add(tar, new List<GameObject>
				{
					gameObject2
				});
			}
			list.Remove(gameObject);
			global::UnityEngine.Object.Destroy(gameObject);
			gameObject2.transform.DOLocalRotate(new Vector3(0f, 180f, 360f), 0.3f, RotateMode.FastBeyond360);
			this.HandleCasePos();
		}
	}

	public GameObject cuttedPrefab;

	public GameObject friedPrefab;

	public GameObject packedPrefab;

	public Dictionary<ePropId, List<GameObject>> pileCases;

	public const float PATH_ANIM_SEC = 0f;

	public int capacity = 6;

	public Action<WareHousePileCom> onPileNumChangeCb;

	/// <summary>
	/// Set while any warehouse pile adds a case.
	/// </summary>
	private static bool isBusy;

	/// <summary>
	/// Whether this pile holds isBusy: its add stops if it goes, so it lets the others add again.
	/// </summary>
	private bool adding;

	private void OnDisable()
	{
		if (this.adding)
		{
			WareHousePileCom.isBusy = false;
			this.adding = false;
		}
	}

	/// <summary>
	/// The cases the warehouse keeps on this pile, apart from the ones shown.
	/// </summary>
	public WareHousePileModel model = new WareHousePileModel();

	/// <summary>
	/// The pile's carriers follow its model, and its listeners hear of it.
	/// </summary>
	public void UpdateStatus()
	{
		this.curCarrierNum = this.model.caseNum;
		if (this.onPileNumChangeCb != null)
		{
			this.onPileNumChangeCb(this);
		}
	}
}

public class WareHousePileModel
{
	/// <summary>
	/// The kinds of case a pile holds: cut, fried and packed.
	/// </summary>
	public const int MAX_FOOD_TYPE = 3;

	public int caseNum;

	public int explandState;

	public int idx;
}

public enum eState
{
	State_Idle,
	State_Busy
}

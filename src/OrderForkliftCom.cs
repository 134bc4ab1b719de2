/*
 * Extends ForkliftCom for orders: it takes cases from a list of warehouse piles and delivers them
 * to an order truck pile. It keeps a cut, a fried and a packed prefab, and tracks the prop it is
 * currently handling.
 */
using System.Collections.Generic;
using DG.Tweening;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using MoreMountains.NiceVibrations;
using TMPro;
using UnityEngine;

public class OrderForkliftCom : ForkliftCom
{
	public List<WareHousePileCom> wareHousePiles;

	public GameObject cuttedPrefab;

	public GameObject friedPrefab;

	public GameObject packedPrefab;

	/// <summary>
	/// Groups the spawned case objects by prop id. Dictionary keys are unique, so each ePropId owns
	/// at most one list.
	/// </summary>
	public Dictionary<ePropId, List<GameObject>> allCases;

	public PropInfo currentProp;

	public OrderTruckRootCom orderTruckPile;

	public string testWaitToTake;

	protected override void Start()
	{
	}

	protected override void Update()
	{
	}

	public void GoToTake(PropInfo prop)
	{
	}

	public override void GoToTake()
	{
	}

	public override void GoToGive()
	{
	}

	public GameObject GetPrefabByType(ePropId t)
	{
		return null;
	}

	public void TakeObj(PropInfo prop)
	{
	}

	public override void Take(int num)
	{
	}

	public void GiveAll()
	{
	}

	public override void Give(int num)
	{
	}

	/// <summary>
	/// Overrides the base case count; as written it returns 0 whatever is carried.
	/// </summary>
	public override int GetCurrentCaseNum()
	{
		return 0;
	}

	public void ChangeWareHouseProps(ePropId cur, ePropId tar)
	{
	}
}

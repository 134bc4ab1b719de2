/*
 * Pickup state for an OrderForkliftCom. Its constructor receives the forklift, a list of take
 * splines, the warehouse piles and an order truck root. It also keeps a target pile, a target
 * spline, and a public waitToTake flag.
 */
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;
using DG.Tweening;

public class OrderForkliftTakeState : BaseState
{
	private OrderForkliftCom forklift;

	private List<CurvySpline> takeSplines;

	private List<WareHousePileCom> piles;

	private WareHousePileCom targetPile;

	private CurvySpline targetSpline;

	public OrderTruckRootCom orderRoot;

	public bool waitToTake;

	public OrderForkliftTakeState(OrderForkliftCom f, List<CurvySpline> ts, List<WareHousePileCom> ps, OrderTruckRootCom o)
	{
	}

	/// <summary>
	/// Hands back a pile for the given prop and its position through index; as written it sets
	/// index to 0 and returns null.
	/// </summary>
	private WareHousePileCom GetMaxNumPile(out int index, PropInfo prop)
	{
		index = 0;
		return null;
	}

	public override void Enter()
	{
	}

	public void OnReachPoint(int id)
	{
	}

	public PropInfo GetCanTakeNum()
	{
		return null;
	}

	private void OnAnimEvt(string evt)
	{
	}

	public override void Execute()
	{
	}

	private void StartTakeCases()
	{
	}

	public override void Exit()
	{
	}
}

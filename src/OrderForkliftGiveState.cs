/*
 * Delivery state for an OrderForkliftCom. Its constructor receives the forklift, the spline to
 * drive and the order truck root, and the waitToGive flag sits alongside them.
 */
using UnityEngine;
using FluffyUnderware.Curvy;
using DG.Tweening;

public class OrderForkliftGiveState : BaseState
{
	private OrderForkliftCom forklift;

	private CurvySpline spline;

	private OrderTruckRootCom pile;

	private bool waitToGive;

	public OrderForkliftGiveState(OrderForkliftCom f, CurvySpline s, OrderTruckRootCom r)
	{
	}

	public override void Enter()
	{
	}

	public void OnReachPoint(int id)
	{
	}

	private void StartGiveCases()
	{
	}

	private void OnAnimEvt(string evt)
	{
	}

	public override void Execute()
	{
	}

	public override void Exit()
	{
	}
}

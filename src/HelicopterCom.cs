/*
 * A Unity MonoBehaviour that stores helicopter flight settings, warehouse, machine, wash and
 * center pile lists, coroutine handles and BigInteger income values. Each method body is empty,
 * and each IEnumerator method returns null, so none of the Unity messages (Start, Update,
 * OnDestroy) does any work.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using BigInteger = System.Numerics.BigInteger;
using Random = UnityEngine.Random;

public class HelicopterCom : MonoBehaviour
{
	private GameObject helicopter;

	private Vector3 effectOffset;

	private float flySpeed;

	private float shotMoveTime;

	private Vector3 startPos;

	private float posY_low;

	private float posY_high;

	private Vector3 waitPos;

	private Vector3 wareHousePos;

	private Vector3 targetPos;

	private Vector3 endPos;

	private float boxFlyTime;

	/// <summary>
	/// Public, so Unity serializes it and it can be assigned in the Inspector, like the two root
	/// GameObjects below.
	/// </summary>
	public List<WareHousePileCom> giveWareHousePiles;

	private List<PropInfo> wareHouseProps;

	private int wareHousePropNum;

	private Coroutine warePropsFly;

	private List<MachineCom> machines;

	private MachineCom cutCenterMachine;

	private MachineCom fryCenterMachine;

	private MachineCom packCenterMachine;

	private List<BasePileCom> piles;

	private List<BasePileCom> packOutPile;

	private List<BasePileCom> fryOutPile;

	private List<BasePileCom> cutOutPile;

	private List<BasePileCom> cutInPile;

	/// <summary>
	/// Holds several Coroutine handles in one list, while the warehouse, wash and center flights
	/// each keep a single handle.
	/// </summary>
	private List<Coroutine> machinePropsFly;

	public GameObject wash_inPileRoot;

	private List<BasePileCom> wash_inPile;

	private int washPropNum;

	private Coroutine washPropsFly;

	public GameObject center_inPileRoot;

	private List<BasePileCom> center_inPile;

	private Coroutine centerPropsFly;

	/// <summary>
	/// BigInteger has no fixed upper bound, so income totals cannot overflow as an int or long
	/// would.
	/// </summary>
	private BigInteger currentIncome;

	private BigInteger singleMoney;

	private Ray ray;

	private RaycastHit hit;

	private void Start() { }

	private void InitEvent() { }

	private void Update() { }

	private void OnClick() { }

	private void OnInitHelicopterPanelData(object[] param) { }

	private void OnShowHelicopter(object[] param) { }

	private void Hover() { }

	private void OnHelicopterMove(object[] param) { }

	private IEnumerator WarePropsFly(int num)
	{
		return null;
	}

	private void WareHouseOver() { }

	private void FindMachine(int pileType, int pileIndex) { }

	private IEnumerator MachinePropsFly(List<BasePileCom> _piles, int pileType, int pileIndex, int coroutineId)
	{
		return null;
	}

	private void MachineOver() { }

	private IEnumerator WashPropsFly(int count)
	{
		return null;
	}

	private void WashOver() { }

	private IEnumerator CenterPropsFly(int count)
	{
		return null;
	}

	private void CenterOver() { }

	private void HelicopterLeave() { }

	private void OnBackHelicopter(object[] param) { }

	private void DestroyEvent() { }

	private void OnDestroy() { }

	/// <summary>
	/// The explicit values 0 to 3 fix the int each pile kind maps to when cast; for example, 2 is
	/// FryOut.
	/// </summary>
	private enum ePileType
	{
		CutIn = 0,
		CutOut = 1,
		FryOut = 2,
		PackOut = 3
	}
}

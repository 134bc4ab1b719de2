using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// A pile of props in the chapter: what it holds and needs (val), whether it is locked, its kind
/// (a supply pile forklifts take from, a pile they give to), the spline that leads to it and the
/// carriers counted on it.
/// </summary>
public class BasePileCom : ReceiverCom
{
	public PileValue val = new PileValue();

	public eType type;

	public CurvySpline spline;

	public string eventPath;

	public List<Transform> PropTransform = new List<Transform>();

	public Transform PropTrans;

	public GameObject packagePrefab;

	public CenterMachineCom centerMachine;

	public List<LineCom> lines = new List<LineCom>();

	public int curCarrierNum;

	public int targetCarrierNum;

	public int goodsType;

	/// <summary>
	/// Locked while not unlocked: one lock, read under two names.
	/// </summary>
	public bool isLock => !val.unlocked;

	public eType GetTypeID()
	{
		return type;
	}

	public bool IsLockedState()
	{
		return isLock;
	}

	public void BeTake(int num)
	{
		val.currentNum = Mathf.Max(0, val.currentNum - num);
	}

	public override void Receive(int num, Vector3 pos)
	{
		val.currentNum += num;
	}

	public override bool CanReceive()
	{
		return true;
	}
}

/// <summary>
/// A pile's state: unlocked, cases held, cases brought toward its need (model.need).
/// </summary>
public class PileValue
{
	public bool unlocked;

	public int currentNum;

	public int currentNeed;

	public PileModel model = new PileModel();
}

public class PileModel
{
	public int need;
}

public enum eType
{
	suppile,
	getpile,
	givepile
}

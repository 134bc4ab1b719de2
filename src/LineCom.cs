using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

public class LineCom : MonoBehaviour
{
	/// <summary>
	/// Scans from the end, so this returns the last unlocked machine in list order, or null if none
	/// is unlocked.
	/// </summary>
	public MachineCom GetNewestUnlockedMachine()
	{
		for (int i = this.machines.Count - 1; i >= 0; i--)
		{
			MachineCom machineCom = this.machines[i];
			if (machineCom.model.unlocked)
			{
				return machineCom;
			}
		}
		return null;
	}

	/// <summary>
	/// The line takes its id from the chapter's lines, by its place among them.
	/// </summary>
	public void Init(int index, List<int> lines)
	{
		this.id = lines[index];
	}

	/// <summary>
	/// The piles of the line's machines open with an unlocked chapter.
	/// </summary>
	public void InitPiles(ChapterModel m)
	{
		foreach (MachineCom machine in this.machines)
		{
			foreach (BasePileCom pile in machine.GetComponentsInChildren<BasePileCom>())
			{
				pile.val.unlocked = !m.isLock;
			}
		}
	}

	public void InitEvts()
	{
	}

	public void Destroy()
	{
	}

	/// <summary>
	/// The line's truck drives its model; a line without one has no truck.
	/// </summary>
	public void InitTransportTruck(TransportTruckModel m)
	{
		this.transportTruckCom.gameObject.SetActive(m != null);
		if (m != null)
		{
			this.transportTruckCom.Init(m);
		}
	}

	/// <summary>
	/// The money effect plays on the lines it names.
	/// </summary>
	public void DoMoneyEff(int[] lineIds)
	{
		if (System.Array.IndexOf(lineIds, this.id) >= 0)
		{
			this.moneyEff.Play();
		}
	}

	public TransportTruckCom transportTruckCom;

	public ParticleSystem moneyEff;

	public List<MachineCom> machines;

	public int id;

	/// <summary>
	/// The line's conveyor, the points the pile machine's boxes go to, and how many boxes wait
	/// at point1 for a carrier.
	/// </summary>
	public CurvySpline currentSpline;

	public PileMachinesAnimationPositions pileMachinesAnimationPositions;

	public int curCarrierNum;

	/// <summary>
	/// The line's carrier of boxes and how many boxes it is to carry.
	/// </summary>
	public CarrierCom curCarrierCom;

	public int targetCarrierNum;
}

/// <summary>
/// A carrier of boxes: where it takes them.
/// </summary>
public class CarrierCom : MonoBehaviour
{
	public GameObject dest;
}

[System.Serializable]
public class PileMachinesAnimationPositions
{
	public GameObject point1;

	public GameObject point3;
}

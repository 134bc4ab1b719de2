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

using System.Collections.Generic;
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
}

using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// The warehouse: its piles are its children; it counts the cases coming in. Transport trucks
/// drive positionTruckDrive to it, leave on exitTruckSpl and unload at one of its unload places.
/// </summary>
public class WarehouseCom : MonoBehaviour
{
	public int takingCase;

	public CurvySpline positionTruckDrive;

	public CurvySpline exitTruckSpl;

	public List<UnloadPlace> unloadPlaces = new List<UnloadPlace>();

	public void TakingCase(int num)
	{
		takingCase += num;
	}
}

/// <summary>
/// One unload place of the warehouse: where the truck stands (truckPosCom.t), and the road it
/// unloads along from there.
/// </summary>
[System.Serializable]
public class UnloadPlace
{
	public TruckPosCom truckPosCom;

	public CurvySpline unloadSpl;
}

public class TruckPosCom : MonoBehaviour
{
	public Transform t;
}

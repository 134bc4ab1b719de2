using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// On a transport truck: the warehouse it unloads at, and its unload place there (placeIndex).
/// TakeAllObj hands the whole load to it.
/// </summary>
public class WarehouseTriggerCom : MonoBehaviour
{
	public WarehouseCom warehouse;

	public int placeIndex;

	/// <summary>
	/// The boss truck's load is counted in at the warehouse and goes on to the line, as an
	/// unloading truck's does.
	/// </summary>
	public void TakeAllObj()
	{
		TransportTruckCom truck = GetComponent<TransportTruckCom>();
		warehouse.TakingCase(truck.model.currentPotatoNum);
		truck.GiveLoadToLine();
		truck.model.currentPotatoNum = 0;
	}

	/// <summary>
	/// A truck come from its field meets its unload place: it unloads along the place's road.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		TransportTruckCom truck = GetComponent<TransportTruckCom>();
		if (warehouse != null && truck.StateObj is TransportTruckGoOutFieldState && other.GetComponent<TruckPosCom>() == warehouse.unloadPlaces[placeIndex].truckPosCom)
		{
			CurvySpline road = warehouse.unloadPlaces[placeIndex].unloadSpl;
			truck.UnloadPotatos(road[0], road);
		}
	}
}

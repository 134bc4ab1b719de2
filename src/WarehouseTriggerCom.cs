using UnityEngine;

/// <summary>
/// On a transport truck: the warehouse it unloads at. TakeAllObj hands the whole load to it.
/// </summary>
public class WarehouseTriggerCom : MonoBehaviour
{
	public WarehouseCom warehouse;

	public void TakeAllObj()
	{
		TransportTruckCom truck = GetComponent<TransportTruckCom>();
		warehouse.TakingCase(truck.model.currentPotatoNum);
		truck.model.currentPotatoNum = 0;
	}
}

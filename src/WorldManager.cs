using UnityEngine;

/// <summary>
/// The chapter scene's warehouse, found in the scene.
/// </summary>
public class WorldManager
{
	public static readonly WorldManager Instance = new WorldManager();

	public WarehouseCom GetBestWarehouse()
	{
		return Object.FindObjectOfType<WarehouseCom>();
	}

	public GameObject GetWareHouse()
	{
		return GetBestWarehouse().gameObject;
	}
}

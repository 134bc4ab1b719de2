using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop floor's prefabs in the scene: the customer cars by kind, the shopper, and where each
/// shop's floor starts. A car kind can start when the scene has its prefab.
/// </summary>
public class GameObjectPoolSys : MonoBehaviour
{
    private static GameObjectPoolSys instance;

    public CustomerCars allInOne = new CustomerCars();

    public ShopPrefabs ShopAllInOne = new ShopPrefabs();

    public List<Transform> customerOffsets;

    public static GameObjectPoolSys GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<GameObjectPoolSys>();
        }
        return instance;
    }

    public bool StartCustomerCar(int index)
    {
        return index < allInOne.customCars.Count && allInOne.customCars[index] != null;
    }
}

[Serializable]
public class CustomerCars
{
    public List<GameObject> customCars = new List<GameObject>();
}

[Serializable]
public class ShopPrefabs
{
    public GameObject customer;
}

/// <summary>
/// The scene's flying effects: a sale's money flies from the till to the player.
/// </summary>
public class CanvasView
{
    private static readonly CanvasView instance = new CanvasView();

    public static CanvasView GetInstance()
    {
        return instance;
    }

    public void SupermarketSaleRobotFly(CalculatingCom till, int money)
    {
        till.gameObject.SetActive(false);
        AppEntry.Evt.FireEvent(Events.CreateRewards, new Reward { type = eRewardType.coin, num = money });
    }
}

/// <summary>
/// The till over a shopkeeper while it bills.
/// </summary>
public class CalculatingCom : MonoBehaviour
{
    public void Show(Vector3 pos)
    {
        gameObject.SetActive(true);
        transform.position = pos;
    }
}

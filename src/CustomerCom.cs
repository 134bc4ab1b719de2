/*
 * Spawns customer cars with their shoppers and moves the cars along Curvy splines to the
 * supermarket and back. Start collects one return spline from each child of the parent, picks a
 * shared speed and the first spawn time, and hooks spline move-end events and the global
 * car-move-back event. customCars, curvyIndexList and customers grow together, so index i names
 * the same car, shop spline and shopper in all three. Update spawns cars and advances the shop
 * splines' _MoveTime. ReachSupermarketEvent re-initialises the arriving car's shopper and opens
 * its door, and OnCustomerCarMoveBack sends shoppers, workers and cars on their way back.
 */
using FluffyUnderware.Curvy.Controllers;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

public class CustomerCom : MonoBehaviour
{
    /// <summary>
    /// Picked once in Start between 2 and 7 and shared by all cars; it scales the frame time added
    /// to a spline's _MoveTime.
    /// </summary>
    private float carSpeed;
    private List<GameObject> customCars;
    public List<FluffyUnderware.Curvy.CurvySpline> shopCurvys;
    /// <summary>
    /// Shop spline index, 0 or 1, for each car, kept in step with customCars and customers.
    /// </summary>
    private List<int> curvyIndexList;
    private List<GameObject> customers;
    private Vector3 enterPos;

    public List<GoodsShelvesCom> customerTarget;
    public List<ShopWorkerCom> shopWorkerList;


    /// <summary>
    /// One entry per child of the parent, this object included; GetComponent yields null for a
    /// child without a spline.
    /// </summary>
    private List<FluffyUnderware.Curvy.CurvySpline> backCurvys;

    [SerializeField]
    private float time = 0;
    /// <summary>
    /// Seconds left before another stopped shop spline may start moving.
    /// </summary>
    private float customerCarCD = 0;
    private NavMeshSurface planeNavMesh;

    void Start()
    {
        carSpeed = Random.Range(2.0f, 7.0f);
        // The starting value is at least 5, so the first spawn attempt happens on the first
        // Update; after that, attempts come every 5 seconds.
        time = Random.Range(5f, 10f);
        backCurvys = new List<FluffyUnderware.Curvy.CurvySpline>();
        var parent = transform.parent;
        for (int i = 0; i < parent.childCount; i++)
        {
            backCurvys.Add(parent.GetChild(i).GetComponent<FluffyUnderware.Curvy.CurvySpline>());
        }
        customCars = new List<GameObject>();
        customers = new List<GameObject>();
        curvyIndexList = new List<int>();
        enterPos = Vector3.zero;
        customerCarCD = 0.0f;
        planeNavMesh = FindObjectOfType<NavMeshSurface>();
        InitEvent();
    }

    private void InitEvent()
    {
        for (int i = 0; i < backCurvys.Count; i++)
        {
            backCurvys[i].Events.OnMoveEnd.AddListener(MoveEndEvent);
        }

        for (int i = 0; i < shopCurvys.Count; i++)
        {
            shopCurvys[i].Events.OnMoveEnd.AddListener(ReachSupermarketEvent);
        }

        AppEntry.Evt.AddListener(Events.OnCustomerCarMoveBack, OnCustomerCarMoveBack);
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > 5f)
        {
            time = 0;
            CreateCustomerCar();
        }

        for (int i = 0; i < customCars.Count; i++)
        {
            // The 3-second cooldown lets at most one stopped spline start moving every 3 seconds.
            // The NaN check keeps an invalid _MoveTime from being advanced; a spline is advanced
            // once a frame, by its first car, however many cars ride it.
            if (customerCarCD <= 0f && shopCurvys[curvyIndexList[i]].MoveFirst == false)
            {
                shopCurvys[curvyIndexList[i]].MoveFirst = true;
                customerCarCD = 3.0f;
            }
            if (shopCurvys[curvyIndexList[i]].MoveFirst == true && curvyIndexList.IndexOf(curvyIndexList[i]) == i)
            {
                if (!float.IsNaN(shopCurvys[curvyIndexList[i]]._MoveTime))
                {
                    shopCurvys[curvyIndexList[i]]._MoveTime += (Time.deltaTime * carSpeed);
                }
            }
        }

        if (customerCarCD > 0f)
        {
            customerCarCD -= Time.deltaTime;
        }
    }

    private void CreateCustomerCar()
    {
        // The integer overload excludes the upper bound, so index is 0 to 3 and selects one of
        // four car prefabs.
        var index = Random.Range(0, 4);
        
        // When the pool refuses the start, nothing is spawned and the timer still resets.
        if (GameObjectPoolSys.GetInstance().StartCustomerCar(index))
        {
            GameObject newCar =
                Instantiate(GameObjectPoolSys.GetInstance().allInOne.customCars[index],
                Vector3.zero,
                Quaternion.identity);
            newCar.SetActive(false);
            // A value from 0 to 99 below 60 sends about 60% of cars to shop spline 0 and the rest
            // to shop spline 1.
            int random = Random.Range(0,100);
            int shopindex;
            if (random < 60)
            {
                newCar.GetComponent<FluffyUnderware.Curvy.CurvySplineMove>().Spline = shopCurvys[0];
                shopindex = 0;
            }
            else
            {
                newCar.GetComponent<FluffyUnderware.Curvy.CurvySplineMove>().Spline = shopCurvys[1];
                shopindex = 1;
            }
            newCar.GetComponent<FluffyUnderware.Curvy.CurvySplineMove>().MovementMethod = FluffyUnderware.Curvy.Generator.C_MovementMode.Custom;
            customCars.Add(newCar);
            curvyIndexList.Add(shopindex);

            GameObject customer = Instantiate(GameObjectPoolSys.GetInstance().ShopAllInOne.customer,
                Vector3.zero,
                Quaternion.identity);
            // The shopper is initialised now with the car's current stand point, and again with
            // the updated point when the car arrives.
            customer.GetComponent<CustomerShoppingCom>().Init(
                shopCurvys[shopindex].transform.GetChild(0).position,
                shopindex,
                newCar.transform.Find("NPCStandPos").position,
                customerTarget, shopWorkerList);
            customers.Add(customer);
        }
    }

    /// <summary>
    /// Finds the arriving car by matching its mover with the event's mover; the index found selects
    /// the shop spline and shopper from the parallel lists.
    /// </summary>
    public void ReachSupermarketEvent(CurvySplineMoveEventArgs arg)
    {
        int count = 0;
        GameObject car = null;
        for (int i = 0; i < customCars.Count; i++)
        {
            if (customCars[i].GetComponentInChildren<FluffyUnderware.Curvy.CurvySplineMove>() == arg.Mover)
            {
                car = customCars[i];
                count = i;
                break;
            }
        }
        var shopIndex = curvyIndexList[count];

        // Doubles the spline's _MoveTime on arrival, for example 4 becomes 8.
        shopCurvys[shopIndex]._MoveTime = shopCurvys[shopIndex]._MoveTime * 2f;
        var carPos = arg.Mover.transform.Find("NPCStandPos");
        customers[count].GetComponent<CustomerShoppingCom>().Init(
            shopCurvys[curvyIndexList[count]].transform.GetChild(0).position,
            curvyIndexList[count],
            carPos.position,
            customerTarget, shopWorkerList);
        car.transform.Find("Door").gameObject.SetActive(true);
        car.transform.Find("Door").GetComponent<Animator>().SetTrigger("open");
    }

    private void OnCustomerCarMoveBack(object[] param)
    {
        int shopWorkerCount = 0;

        for(int i = 0; i < customers.Count; i++)
        {
            // Gone or agent-disabled shoppers become null entries rather than being removed, which
            // keeps list indices aligned with customCars.
            if (customers[i] == null || customers[i].GetComponent<NavMeshAgent>().enabled == false)
            {
                customers[i] = null;
                continue;
            }
            Vector3 customV = customers[i].transform.position;
            customV.y = 0f;
            if (Managers.market.IsCustomerFinishedShopping(customV))
            {
                customers[i].GetComponent<CustomerShoppingCom>().ForceMoveCounter();
            }
        }

        Debug.Log(shopWorkerCount + "   " + shopWorkerList.Count);
        // shopWorkerCount counts the null workers seen so far, so i - shopWorkerCount is the
        // worker's position among non-null entries and picks that car's return spline; for [null,
        // w], w uses curvyIndexList[0].
        for (int i = 0; i < shopWorkerList.Count; i++)
        {
            if (shopWorkerList[i] == null)
            {
                shopWorkerCount += 1;
            }
            else
            {
                if (shopWorkerList[i].inTruck == true)
                {
                    shopWorkerList[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    shopWorkerList[i].transform.GetChild(0).gameObject.SetActive(true);
                    shopWorkerList[i].MoveTo(backCurvys[curvyIndexList[i - shopWorkerCount]]);
                }
            }
        }
        // Every car's shop spline stops moving. A car is sent to the return spline for its shop
        // index only when IsCustomerHasCar reports true for enterPos.
        for(int i = 0; i < customCars.Count; i++)
        {
            shopCurvys[curvyIndexList[i]].MoveFirst = false;
            if (Managers.market.IsCustomerHasCar(enterPos))
            {
                customCars[i].GetComponent<FluffyUnderware.Curvy.CurvySplineMove>().MoveTo(backCurvys[curvyIndexList[i]], 15);
            }
        }
    }

    public void MoveEndEvent(CurvySplineMoveEventArgs arg)
    {
        // Only a car that ends on the fourth return spline is hidden, and it stays in customCars.
        if (arg.Mover.Spline == backCurvys[3])
        {
            customCars[customCars.IndexOf(arg.Mover.gameObject)].SetActive(false);
        }
    }

    private void DestroyEvent()
    {
        for (int i = 0; i < backCurvys.Count; i++)
        {
            backCurvys[i].Events.OnMoveEnd.RemoveListener(MoveEndEvent);
        }

        for (int i = 0; i < shopCurvys.Count; i++)
        {
            shopCurvys[i].Events.OnMoveEnd.RemoveListener(ReachSupermarketEvent);
        }
        AppEntry.Evt.RemoveListener(Events.OnCustomerCarMoveBack, OnCustomerCarMoveBack);
    }

    /// <summary>
    /// Unhooks the spline and global listeners added in InitEvent.
    /// </summary>
    private void OnDestroy()
    {
        DestroyEvent();
    }

}

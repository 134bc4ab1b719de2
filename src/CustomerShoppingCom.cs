/*
 * Walks one shopper with a NavMeshAgent past the shelves in target, pairs it with a shop worker
 * and bills the sale once. Init stores positions, aims at the first shelf, picks a worker for the
 * shopper's shop and sends that worker to the counter. Update moves on to the next shelf each
 * second and sends the agent back to enterPos once every shelf is passed and it has stopped. It
 * also brings the worker beside the shopper and starts billing when they are close. count reaching
 * target.Count marks the shopper finished.
 */
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Generator;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

public class CustomerShoppingCom : MonoBehaviour
{
    private Vector3 effectOffset;
    private Vector3 enterPos;
    private int curvyIndex;
    private Vector3 carPos;
    private List<GoodsShelvesCom> target;
    private ShopWorkerCom shopWorker;
    private Vector3 checkoutCounterPos;

    private NavMeshAgent agent;
    private Animator anim;
    private int count;

    private float time;
    private float waitCD;

    private bool isPaied;

    /// <summary>
    /// Removes null and non-shopkeeper entries from the caller's list in place, so the shared list
    /// shrinks for every later caller. The last remaining worker whose number fits the shop becomes
    /// shopWorker: shop 1 skips number 0 and shop 0 skips number 1. A worker set by an earlier call
    /// stays if none fits.
    /// </summary>
    public void Init(Vector3 _enterPos, int _curvyIndex, Vector3 _carPos, List<GoodsShelvesCom> _target, List<ShopWorkerCom> _shopWorkerList)
    {
        enterPos = _enterPos;
        curvyIndex = _curvyIndex;  //shop is 1 or 0
        carPos = _carPos;
        target = _target;
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        time = 0;
        count = 0;
        effectOffset = new Vector3(0f, 4f, 0f);
        SetTarget();
        for (int i = 0; i < _shopWorkerList.Count; i++)
        {
            //init shopWorker
            if (_shopWorkerList[i] == null)
            {
                _shopWorkerList.Remove(_shopWorkerList[i]);
                // Stepping i back after Remove keeps the entry that shifted into slot i from being
                // skipped.
                i--;
                continue;
            }
            if (!_shopWorkerList[i].isShopKeeper)
            {
                _shopWorkerList.Remove(_shopWorkerList[i]);
                i--;
                continue;
            }

            if (curvyIndex == 1)
            {
                if (_shopWorkerList[i].number == 0)
                {
                    continue;
                }
            }
            else
            {
                if (_shopWorkerList[i].number == 1)
                {
                    continue;
                }
            }


            shopWorker = _shopWorkerList[i];
        }
        // With no worker the shopper still walks the shelves, but Update stops after handling its
        // own movement.
        if (shopWorker == null )
        {
            return;
        }
        //find the goodsShelf
        GoodsShelvesCom goodsShelf = null;
        foreach (var shelf in target)
        {
            if (shelf.index == shopWorker.number)
            {
                goodsShelf = shelf;
                break;
            }
        }
        //find the bill postion
        if (goodsShelf == null)
        {
            Debug.LogError("失败:" + shopWorker.number);
            return;
        }
        // The counter position is the BillPos child of the parent of the shelf whose index equals
        // the worker's number.
        checkoutCounterPos = goodsShelf.transform.parent.Find("BillPos").position;
        ShopWorkerCom shopKeeper = null;
        // Takes the first worker with the same number, which can be shopWorker itself, and passes
        // its position as MoveTo's second argument.
        foreach (var worker in _shopWorkerList)
        {
            if (worker.number == shopWorker.number)
            {
                shopKeeper = worker;
                break;
            }
        }
        if (shopKeeper != null)
        {
            shopWorker.MoveTo(checkoutCounterPos, shopKeeper.transform.position);
        }
        else
        {
            Debug.Log(shopWorker.number + "   null@");
        }
    }

    void Update()
    {
        //customers
        anim.SetInteger("state", (int)agent.velocity.magnitude);
        time += Time.deltaTime;
        // count advances every second whether or not the agent reached the shelf, so with three
        // shelves the shopper is finished after about three seconds.
        if (time > 1f)
        {
            time = 0;
            count++;
            SetTarget();
        }
        if (agent.isActiveAndEnabled&&!agent.isStopped && agent.isOnNavMesh)
        {
            agent.transform.eulerAngles = new Vector3(agent.transform.eulerAngles.x, Mathf.Abs(Quaternion.LookRotation(agent.velocity.normalized).eulerAngles.y), agent.transform.eulerAngles.z);
        }


        // After the last shelf, once the agent has stopped, its path is cleared and it heads back
        // to enterPos.
        if (agent.isActiveAndEnabled&& count >= target.Count && agent.isStopped)
        {
            Debug.LogError("comeback");
            agent.ResetPath();
            agent.transform.eulerAngles = Vector3.zero;
            agent.destination = enterPos;
        }

        if (shopWorker == null)
        {
            return;
        }

        //shopKeeper
        if (isPaied == true)
        {
            shopWorker.Bill(agent.isStopped);
        }
        // While the worker is at its default position, it is moved to one unit beside the shopper,
        // on the side where it already stands.
        if (shopWorker.defaultPosition == true)
        {
            if (shopWorker.transform.position.x>agent.transform.position.x)
            {
                shopWorker.MoveTo(new Vector3(agent.transform.position.x + 1f, shopWorker.transform.position.y, agent.transform.position.z), agent.transform.position);
            }
            else
            {
                shopWorker.MoveTo(new Vector3(agent.transform.position.x-1f, shopWorker.transform.position.y, agent.transform.position.z), agent.transform.position);
            }
        }
        // Billing starts only once, guarded by isPaied, and requires finished shopping and a
        // worker within 1.05 units.
        if ((shopWorker.transform.position - agent.transform.position).magnitude <= 1.05f
            && isPaied == false
            && count >= target.Count)
        {
            isPaied = true;
            shopWorker.MoveTo(shopWorker.transform.position, agent.transform.position);
            shopWorker.Bill(true);
            shopWorker.transform.eulerAngles = new Vector3(0f, Quaternion.LookRotation((agent.transform.position - shopWorker.transform.position).normalized).eulerAngles.y, 0f);
            //老板计费
            shopWorker.calculating.Show(agent.transform.position + effectOffset);  //计费UI初始化
            CanvasView.GetInstance().SupermarketSaleRobotFly(shopWorker.calculating, 1500);
        }
    }

    public bool IsFinished => count >= target.Count;

    /// <summary>
    /// The shopper stops shopping and goes to the counter.
    /// </summary>
    public void ForceMoveCounter()
    {
        // Setting count to target.Count marks the shopper finished, so SetTarget stops re-aiming
        // it and billing can start.
        count = target.Count;
        agent.SetDestination(checkoutCounterPos);
    }

    public void SetTarget()
    {
        if (count >= target.Count)
        {
            return;
        }
        // The destination is the shelf position plus the pool's offset for this shop index.
        waitCD = target[count].Attribute.GetWaitTime;
        agent.SetDestination(GameObjectPoolSys.GetInstance().customerOffsets[curvyIndex].position +
            target[count].transform.position);
    }
}

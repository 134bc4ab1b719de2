/*
 * Runs one truck order at a time for the warehouse piles. A change to warehouse props, or the end
 * of a delivery, makes RestoreOrders pick an order. ReceiveOrder then swaps the two trucks, drives
 * the new one in and sets up its slots. On arrival a pile hands over the goods, and Receive
 * animates them into a slot and fires TruckLoaded. FinishOrder then sends the truck off, pays the
 * reward and looks for the next order. targetOrder is the shared state: null means no order is in
 * hand, and the pile callbacks and this chain all read it.
 */
using DG.Tweening;
using FluffyUnderware.Curvy;
using PririTo;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class OrderTruckRootCom : BasePileCom
{
    public CurvySpline spline;

    public OrderTruckCom truck;

    public OrderTruckCom currentTruck;

    /// <summary>
    /// OnTruckArrive sets this and TruckGo clears it, so CanReceive answers false while a truck is
    /// driving.
    /// </summary>
    private bool isTruckArrived;

    /// <summary>
    /// Null while the truck is free; RestoreOrders picks a new order only while this is null.
    /// </summary>
    public OrderInfo targetOrder;

    public OrderForkliftCom forklift;

    public List<WareHousePileCom> wareHouses = new List<WareHousePileCom>();

    protected override void Start()
    {
        base.Start();
        InitPiles();
        isTruckArrived = false;
        // The first spline of the truck group replaces whatever was assigned in the editor.
        spline = CurvyMgrCom.Instance.orderTruckRelated.Splines[0];
        Init();
        InitEvts();
    }

    public void InitPiles()
    {
        // The chapter and Start both call this; each pile's callback is added once.
        foreach (WareHousePileCom pile in wareHouses)
        {
            pile.onPileNumChangeCb -= OnPileNumChange;
            pile.onPileNumChangeCb += OnPileNumChange;
        }
    }

    private void OnPileNumChange(WareHousePileCom pile)
    {
        // Before the first order there is no progress to count.
        if (targetOrder == null)
        {
            return;
        }
        // Progress is the sum of current carriers over every warehouse pile: piles holding 2 and 3
        // give 5. The stage update is then broadcast.
        targetOrder.Value = wareHouses.Sum(p => p.curCarrierNum);
        AppEntry.Evt.FireEvent(Events.UpdateOrderStage, targetOrder);
    }

    public void RefreshWarehouseCapacity(object[] param)
    {
        // Every warehouse gets the same cap, the one the event carries.
        int capacity = (int)param[0];
        SoLogger.Log("refresh capacity to " + capacity);
        for (int i = 0; i < wareHouses.Count; i++)
        {
            wareHouses[i].SetCapacity(capacity);
        }
        // Listeners are told once, after every pile holds the new cap.
        AppEntry.Evt.FireEvent(Events.OnWareHousePileNumChange);
    }

    public void Init()
    {
        centerMachine = UnityEngine.Object.FindObjectOfType<CenterMachineCom>();
    }

    public void InitEvts()
    {
        // Start and the chapter both call this; the handler is registered once.
        AppEntry.Evt.RemoveListener(Events.ChangeWareHouseProps, ChangeWareHouseProps);
        AppEntry.Evt.AddListener(Events.ChangeWareHouseProps, ChangeWareHouseProps);
        AppEntry.Evt.RemoveListener(Events.TruckLoaded, FinishOrder);
        AppEntry.Evt.AddListener(Events.TruckLoaded, FinishOrder);
    }

    private void ChangeWareHouseProps(object[] param)
    {
        RestoreOrders();
    }

    /// <summary>
    /// Free of an order, the truck comes for the first waiting order whose goods the warehouse
    /// holds and one of its piles can load; from then on the goods are the truck's.
    /// </summary>
    private void RestoreOrders()
    {
        if (targetOrder != null)
        {
            return;
        }
        // An order qualifies only when it is Waiting, the reported stock of its prop reaches the
        // wanted amount, and some warehouse pile can hand that amount over; the first match in
        // list order wins. For example, an order for 5 with 8 in stock and a pile able to take 5
        // qualifies.
        OrderInfo order = OrderManager.Ins.GetAllOrders().Find(o => o.OrderStatus == EOrderStatus.Waiting && GoodsManager.Inst.GetGoodNum(o.TargetProp.PropId) >= o.TargetProp.PropNum && wareHouses.Exists(p => p.CanTake(o.TargetProp.GetPropId(), o.TargetProp.PropNum)));
        if (order != null)
        {
            // The props entry for that id drops by the ordered amount before the truck is sent, so
            // 8 becomes 3.
            WareHouseData.Props().Find(p => p.PropId == order.TargetProp.PropId).PropNum -= order.TargetProp.PropNum;
            ReceiveOrder(order);
        }
    }

    private void OrderNumAdd(object[] args)
    {
        OrderInfo orderInfo = (OrderInfo)args[0];
        // Each warehouse pile whose goods type matches an entry raises its target carrier count by
        // that entry's amount; piles of other types stay unchanged.
        foreach (KeyValuePair<int, int> item in Goods(orderInfo))
        {
            for (int num = 0; num < wareHouses.Count; num++)
            {
                if (wareHouses[num].goodsType == item.Key)
                {
                    wareHouses[num].targetCarrierNum += item.Value;
                }
            }
        }
    }

    private void CancelOrder(object[] args)
    {
        // This undoes OrderNumAdd. Goods ids and amounts are gathered into lists that share
        // indexes, and each pile whose type appears lowers its target by the amount at that type's
        // index.
        int num = 0;
        OrderInfo orderInfo = (OrderInfo)args[0];
        List<int> list = new List<int>();
        List<int> list2 = new List<int>();
        foreach (KeyValuePair<int, int> item in Goods(orderInfo))
        {
            list.Add(item.Key);
            list2.Add(item.Value);
        }
        for (int i = 0; i < wareHouses.Count; i++)
        {
            if (list.Contains(wareHouses[i].goodsType))
            {
                num = list.IndexOf(wareHouses[i].goodsType);
                wareHouses[i].targetCarrierNum -= list2[num];
            }
        }
    }

    /// <summary>
    /// The loaded truck leaves with its order: the screens that ReceiveOrder hid come back and the
    /// camera is free. Where it ends (point 2) the order is done: it leaves the orders and pays the
    /// chapter its goods' worth, unless it was settled meanwhile, and the truck is free for the next.
    /// </summary>
    private void FinishOrder(object[] args)
    {
        OrderInfo order = targetOrder;
        truck.FinishLoadAndGo();
        // Each index below eUILayer.Length is cast back to a layer, so every enum value placed
        // before Length is shown.
        for (int i = 0; i < (int)eUILayer.Length; i++)
        {
            Mgr.uiMgr.ShowUIByeUiLayer((eUILayer)i);
        }
        Managers.camera.camCom.canMove = true;
        // Assigning replaces any earlier arrival callback, so only this order's handler runs when
        // the truck reaches its end point.
        truck.onArrivePointCb = () =>
        {
            if (DataManager.Instance.playerData.ManualOrders.Remove(order))
            {
                // Remove is true only while the order is still among the manual orders, so it pays
                // at most once. Coins are the amount times the prop's gold value, cast to int: 10
                // props at 3 gold give 30.
                AppEntry.Evt.FireEvent(Events.CreateRewards, new Reward { type = eRewardType.coin, num = (int)(order.TargetProp.PropNum * SDataManager.Instance.GetGold(order.TargetProp.PropId)) });
            }
            targetOrder = null;
            // Clearing the order first lets RestoreOrders pass its null check and choose the next
            // one.
            RestoreOrders();
        };
    }

    private void UpdateOrderStage(object[] args)
    {
        // Without an OrderInfo in args[0], this logs and returns. It counts the update it hears
        // and sends none of its own, or each update would call itself again.
        if (args.Length < 1 || !(args[0] is OrderInfo orderInfo))
        {
            Debug.LogError("Insufficient or invalid arguments for UpdateOrderNumbersCool.");
            return;
        }
        // Value is rebuilt from zero, and only piles whose type is in the order add their current
        // carriers. A matching pile with 4 and a non-matching pile with 7 give 4, and the second
        // pile logs an error.
        orderInfo.Value = 0;
        for (int i = 0; i < wareHouses.Count; i++)
        {
            if (!Goods(orderInfo).TryGetValue(wareHouses[i].goodsType, out var value))
            {
                Debug.LogError("Goods type " + wareHouses[i].goodsType + " not found in order!");
            }
            else
            {
                value = wareHouses[i].targetCarrierNum;
                orderInfo.Value += wareHouses[i].curCarrierNum;
            }
        }
    }

    private void OnWareHousePileNumChange(object[] args)
    {
    }

    public override bool CanReceive()
    {
        // Piles may hand goods over only while a truck is parked after OnTruckArrive.
        if (!isTruckArrived)
        {
            return false;
        }
        _ = IsTargetReached();
        return true;
    }

    public bool IsTargetReached()
    {
        return true;
    }

    public void Receive(PropInfo prop, Vector3 pos)
    {
        // The prefab is loaded under the prop id's name and placed at pos; its local height is
        // then set to 0 and its scale to one.
        GameObject tmpCaseObj = UnityEngine.Object.Instantiate(Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Prefab, prop.GetPropId().ToString()));
        tmpCaseObj.transform.position = pos;
        tmpCaseObj.transform.localPosition = new Vector3(tmpCaseObj.transform.localPosition.x, 0f, tmpCaseObj.transform.localPosition.z);
        tmpCaseObj.AddComponent<PropCom>().Init(prop);
        tmpCaseObj.transform.localScale = Vector3.one;
        // With no order in hand, the box stays where it was placed and only the wood sound plays.
        if (targetOrder != null)
        {
            int propedId = prop.PropId;
            // Goods holds one entry, so this list has one key, and any match is at index 0, which
            // is slot 0.
            List<int> order = Goods(targetOrder).Keys.ToList();
            for (int i = 0; i < order.Count; i++)
            {
                if (propedId == order[i])
                {
                    Mgr.audioMgr.PlaySound("Treasure_Droping", 1f);
                    TaskCCom cCom = tmpCaseObj.AddComponent<TaskCCom>();
                    // The delegate captures i, and i keeps the matched index because the break
                    // follows straight after.
                    cCom.Insert(new STask(delegate
                    {
                        // Once the 0.3 s linear move to the slot ends, the slot update fires. A
                        // further task, queued with 0.5, fires the toast and TruckLoaded with the
                        // key count, then destroys the box.
                        cCom.commonTask.AnimMove_YOnly(truck.slots[i].transform.position, 0f, 0.3f, Ease.Linear, delegate
                        {
                            AppEntry.Evt.FireEvent(Events.OnOrderSlotUpdate);
                            Mgr.audioMgr.PlaySound("Treasure_Pop", 1f);
                            cCom.Insert(new STask(delegate
                            {
                                AppEntry.Evt.FireEvent(Events.SpecialToast, 1, Input.mousePosition, 7);
                                // TruckLoaded reaches FinishOrder, which does not read this
                                // argument.
                                AppEntry.Evt.FireEvent(Events.TruckLoaded, order.Count);
                                UnityEngine.Object.Destroy(tmpCaseObj);
                            }, () => false), 0.5f);
                        });
                    }, () => false));
                    break;
                }
            }
        }
        Mgr.audioMgr.PlaySound("Receive_Wood", 1f);
    }

    public void TruckGo()
    {
        // num spaces the outgoing truck's target by line index. The first line uses z −25, and
        // later lines use point3's z minus 40, plus 2.8 per index; the second line gives point3.z
        // − 37.2.
        int num = 0;
        isTruckArrived = false;
        truck.transform.SetParent(CurvyMgrCom.Instance.orderTruckRelated.transform);
        currentTruck.transform.SetParent(CurvyMgrCom.Instance.orderTruckRelated.transform);
        // The trucks swap roles: the one just loaded becomes currentTruck, and the other becomes
        // truck and drives in.
        OrderTruckCom orderTruckCom = currentTruck;
        currentTruck = truck;
        truck = orderTruckCom;
        foreach (LineCom line in lines)
        {
            // Every line's carrier heads for the first line's point3, and every line's target
            // resets to 0.
            line.curCarrierCom.dest = lines[0].pileMachinesAnimationPositions.point3.gameObject;
            line.targetCarrierNum = 0;
            truck.transform.DOMove(new Vector3(line.pileMachinesAnimationPositions.point3.gameObject.transform.position.x, 0f, ((num > 0) ? (line.pileMachinesAnimationPositions.point3.gameObject.transform.position.z - 40f) : (-25f)) + num * 2.8f), 10f);
            num++;
        }
        // The incoming truck starts from a fixed local spot and drives linearly to the loading
        // spot in 6 s, then OnTruckArrive runs.
        truck.transform.localPosition = new Vector3(-47f, 1.36f, -26f);
        truck.transform.DOMove(new Vector3(-2.8f, 0f, 24.9f), 6f).SetEase(Ease.Linear).OnComplete(OnTruckArrive);
        // Each of the five passes accepts the same order. It removes and re-adds the order
        // handlers, which keeps each one registered once, and fires UpdateOrderStage with that
        // order.
        for (int num2 = 0; num2 < 5; num2++)
        {
            OrderInfo orderInfo = AcceptOrder();
            AppEntry.Evt.RemoveListener(Events.OrderNumChange, OrderNumAdd);
            AppEntry.Evt.RemoveListener(Events.CancelOrder, CancelOrder);
            AppEntry.Evt.RemoveListener(Events.FinishOrder, FinishOrder);
            AppEntry.Evt.RemoveListener(Events.UpdateOrderStage, UpdateOrderStage);
            AppEntry.Evt.RemoveListener(Events.OnWareHousePileNumChange, OnWareHousePileNumChange);
            AppEntry.Evt.AddListener(Events.OrderNumChange, OrderNumAdd);
            AppEntry.Evt.AddListener(Events.CancelOrder, CancelOrder);
            AppEntry.Evt.AddListener(Events.FinishOrder, FinishOrder);
            AppEntry.Evt.AddListener(Events.UpdateOrderStage, UpdateOrderStage);
            AppEntry.Evt.AddListener(Events.OnWareHousePileNumChange, OnWareHousePileNumChange);
            AppEntry.Evt.FireEvent(Events.UpdateOrderStage, orderInfo);
        }
    }

    public void ReceiveOrder(OrderInfo order)
    {
        // TruckGo runs first, so the slots set up below belong to the truck after the swap; it
        // accepts the order being received.
        targetOrder = order;
        TruckGo();
        foreach (KeyValuePair<int, int> good in Goods(order))
        {
            UnityEngine.Debug.Log("orderid:" + good.Key);
            for (int num = 0; num < wareHouses.Count; num++)
            {
                if (wareHouses[num].goodsType == good.Key)
                {
                    // Goods(order)[good.Key] equals good.Value, so each matching pile's target
                    // rises by the ordered amount.
                    wareHouses[num].targetCarrierNum += Goods(order)[good.Key];
                }
            }
        }
        // All slots hide first, then one shows per goods entry. With a single entry only slot 0
        // shows, and its progress is set from that id's item data and the amount.
        for (int i = 0; i < truck.slots.Count; i++)
        {
            truck.slots[i].SetActive(value: false);
        }
        for (int j = 0; j < Goods(order).Keys.Count; j++)
        {
            truck.slots[j].SetActive(value: true);
            truck.slots[j].GetComponentInChildren<GridProgressCom>().InitTaskComplete(Mgr.protoMgr.GetData().m_ItemData.Find(item => item.Id == Goods(order).Keys.ToList()[j]), Goods(order).Values.ToList()[j]);
        }
        Mgr.uiMgr.ClearAll();
        Managers.camera.camCom.canMove = false;
        AppEntry.Evt.FireEvent(Events.FollowTruck, CurvyMgrCom.Instance.orderTruckRelated.transform.GetChild(1).GetChild(1));
    }

    /// <summary>
    /// The order being received is accepted: its stage becomes Has.
    /// </summary>
    private OrderInfo AcceptOrder()
    {
        // This writes to targetOrder directly, so targetOrder must be set before TruckGo runs.
        targetOrder.IsDataInit = true;
        return targetOrder;
    }

    /// <summary>
    /// The goods of an order by prop id: its target prop and how many.
    /// </summary>
    private static Dictionary<int, int> Goods(OrderInfo order)
    {
        // A new dictionary with one entry is built on every call.
        return new Dictionary<int, int> { { order.TargetProp.PropId, order.TargetProp.PropNum } };
    }

    private void OnTruckArrive()
    {
        UnityEngine.Debug.Log("ontruckarrive");
        isTruckArrived = true;
        // The order's goods go from a warehouse pile onto the truck.
        PropInfo goods = targetOrder.TargetProp;
        // The first pile that can hand over the goods sends them toward the truck; its completion
        // callback passes the order's prop and the truck's position to Receive.
        WareHousePileCom pile = wareHouses.Find(p => p.CanTake(goods.GetPropId(), goods.PropNum));
        pile.WareHouseTakeAway(PropInfo.GetNew(goods.GetPropId(), goods.PropNum), truck.transform.position, () => Receive(goods, truck.transform.position), null);
        // The other truck's parent moves to (−30, 0, 3) in 6 s, and the truck is then placed under
        // the group's first child.
        currentTruck.transform.parent.DOMove(new Vector3(-30f, 0f, 3f), 6f).SetEase(Ease.Linear).OnComplete(delegate
        {
            currentTruck.transform.SetParent(CurvyMgrCom.Instance.orderTruckRelated.transform.GetChild(0));
        });
    }

    public void DestroyEvts()
    {
        // Runs the same listener removal as OnDestroy.
        OnDestroy();
    }

    private void OnDestroy()
    {
        AppEntry.Evt.RemoveListener(Events.RefreshWarehouseCapacity, RefreshWarehouseCapacity);
        AppEntry.Evt.RemoveListener(Events.ChangeWareHouseProps, ChangeWareHouseProps);
        AppEntry.Evt.RemoveListener(Events.TruckLoaded, FinishOrder);
        // And what TruckGo registers.
        AppEntry.Evt.RemoveListener(Events.OrderNumChange, OrderNumAdd);
        AppEntry.Evt.RemoveListener(Events.CancelOrder, CancelOrder);
        AppEntry.Evt.RemoveListener(Events.FinishOrder, FinishOrder);
        AppEntry.Evt.RemoveListener(Events.UpdateOrderStage, UpdateOrderStage);
        AppEntry.Evt.RemoveListener(Events.OnWareHousePileNumChange, OnWareHousePileNumChange);
    }
}

/*
 * Runs the game's order book as a singleton: it generates manual orders (ordinary or senior) and
 * manager-driven auto orders, ticks their timers each frame, and removes or replaces them as they
 * finish. Init loads the timers, the order list and the per-manager AutoOrderExt map from
 * UserDataManager's save data and subscribes to events. OnUpdate then drives generation and the
 * per-frame updates. SaveOrder writes the same objects back. Most work is gated on the full-screen
 * guide having reached its End step. Completion and acceptance are passed on to
 * OrderProcessingCenter as posted events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Debug = UnityEngine.Debug;
using Application = UnityEngine.Application;

public class OrderManager : IDisposable
{
    //模块实例，用于调用代码部分的方法
    static readonly OrderManager inst = new OrderManager();

    public static OrderManager Ins => inst;

    private float orderTime = 0f;   // 每10秒刷新一次玩家充满仓库 额外 随机生成一个订单 
    /// <summary>
    /// Seconds since the last CreateManualOrders attempt; reset once it reaches
    /// OSAStatic.OrderTimeTempAddCD.
    /// </summary>
    private float orderTimeTen = 0f;

    private float waitTime = 0f;    // the part of a second the manual waits have yet to count

    /// <summary>
    /// Chance of making an ordinary rather than a senior order: index 0 before chapter 2, index 1
    /// from chapter 2 on. ChangerChapter rewrites both values at fixed levels.
    /// </summary>
    private float[] ordinaryChance = new float[2];

    /// <summary>
    /// Keyed by manager id; holds at most one production tracker per manager and is capped at
    /// OSAStatic.Max_Auto_Order_Count by UpdateManagerAddition.
    /// </summary>
    private Dictionary<int, AutoOrderExt> autoOrderReceivingTime;


    /// <summary>
    /// After Init this is the very list held by the save data, so edits here are what SaveOrder
    /// stores.
    /// </summary>
    private List<OrderInfo> allOrders;

    private bool isInit;
    
    private int acceptOrderTimeCD = 5;
    
    private bool refreshOrder = false;  //刷新订单列表


    private int _addProp = 0; //附加道具数
    
    private int _addStar = 0; //附加星星数

    private int _subCD = 0; //附加缩减CD时间

    private int _rewardPer = 0; //附加奖励率

    /// <summary>
    /// Whether the first order stage is done, and whether the orders were refreshed once.
    /// </summary>
    public bool _isFirstStageFinish;

    public static bool isFirstRefresh;

    /// <summary>
    /// Returns null when no order has that id.
    /// </summary>
    public OrderInfo GetOrderInfo(int orderId)
    {
        return allOrders.Find(o => o.orderId == orderId);
    }

    public void Init()
    {
        // Collections and the default chances are only created on the first call; later calls just
        // reload state from the save.
        if (!isInit)
        {
            if (allOrders == null)
            {
                allOrders = new List<OrderInfo>();
            }
            else
            {
                allOrders.Clear();
            }

            autoOrderReceivingTime = new Dictionary<int, AutoOrderExt>();

            ordinaryChance =  new float[] { 0.8f, 0.18f };

            isInit = true;
        }

        orderTime = UserDataManager.Inst.GetData().OrderTime;

        orderTimeTen = UserDataManager.Inst.GetData().OrderTimeTen;

        acceptOrderTimeCD = UserDataManager.Inst.GetData().AcceptOrderTimeCD;

        // Replaces the fresh dictionary with the saved one, so this map and the save data share
        // one instance.
        autoOrderReceivingTime = UserDataManager.Inst.GetData().AutoOrderDic;


        // Removing before adding keeps repeated Init calls from registering every handler twice.
        DestroyEvent();

        InitEvent();

        var lst = UserDataManager.Inst.GetData().AllOrders;

        allOrders = lst;
        foreach (var order in lst)
        {
            order.SaveViewInfo();
        }

        // Lets the next InspectOrder fire the one-time shop and order-check refresh.
        refreshOrder = true;
    }

    private void InitEvent()
    {

        AppEntry.Evt.AddListener(Events.ChangeWareHouseProps, ChangeWareHouseProps);
        AppEntry.Evt.AddListener(Events.InspectOrder, InspectOrder);
        PririToMgrProxy.AddUpdateListener(OnUpdate);
        AppEntry.Evt.AddListener(Events.SaveOrder, SaveOrder);
        AppEntry.Evt.AddListener(Events.UpdateAutoOrderStage, UpdateAutoOrderStage);
    }

    private void DestroyEvent()
    {
        AppEntry.Evt.RemoveListener(Events.ChangeWareHouseProps, ChangeWareHouseProps);
        AppEntry.Evt.RemoveListener(Events.InspectOrder, InspectOrder);
        PririToMgrProxy.RemoveUpdateListener(OnUpdate);
        AppEntry.Evt.RemoveListener(Events.SaveOrder, SaveOrder);
        AppEntry.Evt.RemoveListener(Events.UpdateAutoOrderStage, UpdateAutoOrderStage);
    }

    private void ChangeWareHouseProps(object[] param)
    {
        // Ignored until the guide has ended.
        if (FullScreenGuideManager.Instance.CurGuideStep < EnumFullScreenGuideStep.End)
            return;
        var propId = (int)param[0];

        if (GoodsManager.Inst.GetGoodNum(propId) > 0)
        {
            var curWareHouseCount = UserDataManager.Inst.GetData().WarehouseLvl;
            Dictionary<int, WarehouseLvlModel> dic = ResManager.Inst.WarehouseLvlDic;
            // At the top warehouse level there is no next level to compare against.
            if (curWareHouseCount >= dic.Count)
            {
                return;
            }
            // Warehouse levels are keyed from the current level upward; this reads the limit of
            // the next level. Example: limit 50 and 48 held gives deltaCount 2.
            int ncount = dic[curWareHouseCount + 1].WarehouseLimit;
            var deltaCount = ncount - GoodsManager.Inst.GetGoodNum(propId);

            // Inspects orders only when the stock is between 1 and HaveOrderGuideObj.orderId short
            // of that limit.
            if (deltaCount >= 1 && deltaCount <= HaveOrderGuideObj.orderId)
            {
                InspectOrder();
            }
        }
    }

    //订单预处理
    private void InspectOrder()
    {
        //开场时轻微预处理
        if (!isInit)
        {
            Init();
        }

        // Fires InitShop and HaveOrderCheck once per Init, then clears the flag.
        if (refreshOrder)
        {
            //先预处理一遍
            AppEntry.Evt.FireEvent(Events.InitShop, ESystemTabType.Orders.ToString());
            AppEntry.Evt.FireEvent(Events.HaveOrderCheck, string.Empty);
            refreshOrder = false;
        }
    }

    //每帧更新订单
    private void OnUpdate()
    {
        // Stops ticking while the guide is unfinished, unless the guide is being visited.
        if (FullScreenGuideManager.Instance.CurGuideStep != EnumFullScreenGuideStep.End && !FullScreenGuideManager.Instance.IsVisit)
            return;

        if (!ResManager.Inst.LoadSuccess)
            return;
        if (FullScreenGuideManager.Instance.CurGuideStep == EnumFullScreenGuideStep.CountChest)
            return;

        // Both timers advance only on frames that pass the guards above, so paused guide time is
        // not counted.
        orderTime += Time.deltaTime;
        orderTimeTen += Time.deltaTime;

        CreateManualOrders();//创建手动单
        // With the default chances, 0.8 of timed orders are ordinary in chapters 0 and 1, and 0.18
        // after that.
        float stageRate = ordinaryChance[MapManager.Inst.GetChapter() < 2 ? 0 : 1];//前两章订单概率
        if (FullScreenGuideManager.Instance.CurGuideStep == EnumFullScreenGuideStep.End)
        {
            if (orderTime >= OSAStatic.Order_Interval)
            {
                // When enough auto orders are already completed, the interval restarts without a
                // new order.
                if (autoOrderReceivingTime.Where(w => w.Value.ProductStatus == EProductStatus.Completed).ToList().Count >= OSAStatic.Max_Auto_Order_Count)
                    orderTime = 0;
                else
                {
                    Dictionary<int, ManagerModel> managerDic = PropUpgradeManager.Inst.GetFullManagerDic();
                    var enumerable = managerDic.Where(w => w.Value.ProductStatus == EProductStatus.Completed);
                    if (enumerable.Count() >= OSAStatic.Max_Auto_Order_Count)
                        orderTime = 0;
                    else
                    {
                        if (Random.Range(0, 1f) < stageRate)
                        {
                            AddNewOrdinaryOrder();
                        }
                        else
                        {
                            AddNewSeniorOrder();
                        }
                        // Every path through this block restarts the interval, so at most one
                        // order is made per Order_Interval.
                        orderTime = 0;
                    }
                }

            }
            if (FullScreenGuideManager.Instance.CurGuideStep == EnumFullScreenGuideStep.End)
            {
                UpdateManagerAddition();//创建自动单
                UpdateAutoOrderStage();//订单生产交付
                ClearManualOrderCD();//手动单冷却更新
            }

        }
    }

    //保存订单
    private void SaveOrder()
    {
        // Stores the live collections by reference, not copies, with the timers.
        var data = UserDataManager.Inst.GetData();

        data.OrderTime = orderTime;

        data.OrderTimeTen = orderTimeTen;

        data.AcceptOrderTimeCD = acceptOrderTimeCD;

        //保存订单数据
        data.AutoOrderDic = autoOrderReceivingTime;

        data.AllOrders = allOrders;
    }

    //添加普通订单
    private void AddNewOrdinaryOrder()
    {
             // Each ordinary order asks for one unit of one product.
             int npropnum = 1;
             
             int minTime = OSAStatic.Order_Normal_MinTime;
        
             int maxTime = OSAStatic.Order_Normal_MaxTime;
             
             int minAddStarNum = OSAStatic.MinAddStar_Normal;
             
             int maxAddStarNum = OSAStatic.MaxAddStar_Normal;
             
             // Called before the product roll, so MaxOrderId advances here even if the order is
             // later dropped.
             int nOrderId = GetOrderId();

             // At the top warehouse level no order is made.
             if (nOrderId == -1)
             {
                 return;
             }

                //产生一个订单初始化
                var order = new OrderInfoExt()
                {
                    orderId = nOrderId,
                    OrderNum = 1,
                    OrderType = EOrderType.Normal,
                    OrderStatus = EOrderStatus.Generate,
                    BassBouns = 0,
                    BaseStarNum = 0,
                };
                var props = PropUpgradeManager.Inst.GetCurUnLockProp();

                foreach (var propInfo in props)
                {
                    propInfo.SaveLast();
                    propInfo.ModifyCal();
                }

                // Indices of displayed, unlocked products, with favoured ones listed twice.
                List<int> list = RandomNum(props);

                // With no product unlocked there is nothing to order.
                if (list.Count == 0)
                {
                    return;
                }

                //随机一个数字
                int index = list[UnityEngine.Random.Range(0, list.Count)];

                var produceProp = props[index];

                if (produceProp != null)
                {
                    order.AddProp(new OrderProp(produceProp.GoodsIdPop, npropnum,produceProp.PropLvel, produceProp.CurProductTime,false));

                    int minProdectTime = GoodsManager.Inst.GetGoodCFG(produceProp.GoodsIdPop).GoodsModel.ProduceTime;

                    // ProduceTime cut by TimerDecreaseLv percent and truncated. Example: 60 with
                    // level 10 gives 54.
                    int maxTimeReal = (int)(minProdectTime * (1 - (float)UserDataManager.Inst.GetData().TimerDecreaseLv / 100));

                    UnityEngine.Debug.Log("当期最大马部钕短：" + maxTimeReal);

                    // VIP-rate products ask for VipProduceNum units; others ask for 1.
                    int orderNum = produceProp.IsVipRate ? UserDataManager.Inst.GetData().VipProduceNum : 1;

                    order.SetOrderTime(maxTime, minTime, maxTimeReal, orderNum);

                    // A roll from minAddStarNum up to but not including maxAddStarNum, scaled up
                    // by Curriculumlvl percent and truncated. Example: roll 10 at level 25 gives
                    // 12.
                    order.SetAddStartNum((int)(UnityEngine.Random.Range(minAddStarNum, maxAddStarNum) * (1 + (float)UserDataManager.Inst.GetData().Curriculumlvl / 100)));

                    //添加新订单
                    allOrders.Add(order);
                }

    }
    //添加高级订单
    private void AddNewSeniorOrder(int seller = 0)
    {
        int minTime = OSAStatic.Order_Normal_MinTime;
        
        int maxTime = OSAStatic.Order_Normal_MaxTime;
        
        int minAddStarNum = OSAStatic.MinAddStar_Normal;
        
        int maxAddStarNum = OSAStatic.MaxAddStar_Normal;
           
        int nOrderId = GetOrderId();

        // At the top warehouse level no order is made.
        if (nOrderId == -1)
        {
            return;
        }

        //产生一个订单初始化
        var order = new OrderInfoExt()
        {
            orderId = nOrderId,
            OrderNum = 1,
            OrderType = EOrderType.Senior,
            OrderStatus = EOrderStatus.Generate,
            BassBouns = 0,
            BaseStarNum = 0,
        };
        var props = PropUpgradeManager.Inst.GetCurUnLockProp();

        foreach (var propInfo in props)
        {
            propInfo.SaveLast();
            propInfo.ModifyCal();
        }

        List<int> list = RandomNum(props);

        // With no product unlocked there is nothing to order.
        if (list.Count == 0)
        {
            return;
        }

        //随机一个数字
        int index = list[UnityEngine.Random.Range(0, list.Count)];

        var produceProp = props[index];

        if (produceProp != null)
        {
            int npropnum = 1;

            order.AddProp(new OrderProp(produceProp.GoodsIdPop, npropnum,produceProp.PropLvel, produceProp.CurProductTime,false));
            
            int minProdectTime = GoodsManager.Inst.GetGoodCFG(produceProp.GoodsIdPop).GoodsModel.ProduceTime;
                    
            int maxTimeReal = (int)(minProdectTime * (1 - (float)UserDataManager.Inst.GetData().TimerDecreaseLv / 100));
                    
            Debug.Log("当期最大马部钕短：" + maxTimeReal);
                    
            int orderNum = produceProp.IsVipRate ? UserDataManager.Inst.GetData().VipProduceNum : 1;
                    
            order.SetOrderTime(maxTime, minTime,maxTimeReal,orderNum);
                    
            order.SetAddStartNum((int)(UnityEngine.Random.Range(minAddStarNum,maxAddStarNum)*(1+(float)UserDataManager.Inst.GetData().Curriculumlvl/100)));

            //添加新订单
            allOrders.Add(order);
        }

    }

    //添加自动产出订单
    private void AddNewAutoOrder(int managerId, float orderGap)
    {
        // The indexer throws if managerId is not in the full manager dictionary.
        var managerMod = PropUpgradeManager.Inst.GetFullManagerDic()[managerId];

        int nOrderId = GetOrderId();
        
        UnityEngine.Debug.Log($"AddNewAutoOrder nOrderId {nOrderId}，curStage {managerMod.CurMShowStage}，MaxSellCount {managerMod.MaxSellCount}");

         OrderInfo orderInfo = new OrderInfo
         {
             orderId = nOrderId,

             OrderNum = 1,

             OrderType = EOrderType.Manager,

             OrderObjType = EOrderObjType.Auto,

             BaseStarNum = 0,

             BassBouns = 0,

             AutoOrderInfo = new AutoOrderInfo
             {
                 TimerCount = 0,

                 OrderWaitTimeGap = orderGap,

                 ManagerId = managerMod.GetId(),

                 PropId = managerMod.PropId,
                 
                 ShowStage = managerMod.CurMShowStage,
                 
                 MaxSellCount = managerMod.MaxSellCount,
             }
         };

         //添加新订单
        allOrders.Add(orderInfo.Convert2OrderInfoExt());

    }
    
    /// <summary>
    /// Builds a weighted index list over props, holding the displayed, unlocked products. Each
    /// index appears once, or twice when a roll beats OrderProb/1000 times a level weight. Example:
    /// OrderProb 20 at level 3 gives 0.02 * 20 = 0.4, so 40% of the time it is doubled.
    /// </summary>
    private List<int> RandomNum(List<PropInfo> props)
    {
        List<int> addIndex = new List<int>();

        foreach (var num in props.Where(num => num.DisPlaySelect && !num.IsLock))
        {
            addIndex.Add(props.IndexOf(num));
        }

        List<int> RatioRandoms = new List<int>();

        // Weight per product level; level 0 weighs 0, and levels above 6 use the level-6 weight.
        float[] Prop_Random_LvRatio = new float[7] { 0, 25f, 25f, 20f, 15f, 10f, 5f };

        foreach (int index in addIndex)
        {
            float GoodsOrderRate = props[index].OrderProb;

            //概率控制
            float productRate = GoodsOrderRate / 1000;

            var _priChance = productRate * Prop_Random_LvRatio[(props[index].PropLvel > 6) ? 6 : props[index].PropLvel];

            // Random.value lies in 0..1 inclusive, so a chance of 1 or more always doubles the
            // entry.
            if (_priChance >= UnityEngine.Random.value)
            {
                RatioRandoms.Add(index);

                RatioRandoms.Add(index);
            }
            else
            {
                RatioRandoms.Add(index);
            }
        }
        
        return RatioRandoms;
    }
    
    /// <summary>
    /// Returns -1 at the top warehouse level; otherwise MaxOrderId takes the id returned. Before
    /// the guide ends, non-senior calls return MaxOrderId+2, even when no order was renumbered.
    /// </summary>
    private int GetOrderId(bool isSenior=false)
    {
        int curWareHouseCount = UserDataManager.Inst.GetData().WarehouseLvl;

        Dictionary<int, WarehouseLvlModel> dic = ResManager.Inst.WarehouseLvlDic;

        //最大订单
        if (curWareHouseCount >= dic.Count)
        {
            return -1;
        }

        int maxOrderId = UserDataManager.Inst.GetData().MaxOrderId;

        //是否有空订单
        if (!isSenior && FullScreenGuideManager.Instance.CurGuideStep<EnumFullScreenGuideStep.End)
        {
            // During the guide, a generated order numbered below the guide order id is moved above
            // MaxOrderId and takes on the guide order's view info.
            var curOrder = allOrders.Find(order => order.OrderStatus == EOrderStatus.Generate && order.orderId < GuideDataManager.orderGuideID);
            if (curOrder != null)
            {
                curOrder.ResetOrderId(maxOrderId + 1);

                //一定存在
                var viewInfo = allOrders.Find(order => order.orderId == GuideDataManager.orderGuideID);
                
                if (viewInfo != null)
                    curOrder.CopyViewInfo(viewInfo);
                
                curOrder.SaveViewInfo();
                
                UserDataManager.Inst.GetData().OrderViewInfoDict[curOrder.orderId] = (true, false, false);
                
            }

            // Skips one id so the renumbered order (maxOrderId+1) and the new one don't clash.
            // Example: MaxOrderId 10 gives 11 to the old order and returns 12.
            UserDataManager.Inst.GetData().MaxOrderId = maxOrderId + 2;

            return maxOrderId + 2;
        }
        
        UserDataManager.Inst.GetData().MaxOrderId = maxOrderId + 1;

        return maxOrderId + 1;
    }

    /// <summary>
    /// Every OrderTimeTempAddCD seconds after the guide, adds one manual order if the player is
    /// below the manual order cap.
    /// </summary>
    private void CreateManualOrders()
    {
        if (FullScreenGuideManager.Instance.CurGuideStep < EnumFullScreenGuideStep.End)
            return;

        switch (FullScreenGuideManager.Instance.CurGuideStep)
        {
            case EnumFullScreenGuideStep.CountChest:
                break;
            case EnumFullScreenGuideStep.End:

                if (orderTimeTen >= OSAStatic.OrderTimeTempAddCD)
                {
                    // Reset before the checks, so a blocked attempt still waits a full interval.
                    orderTimeTen = default;
                    int curWareHouseCount = UserDataManager.Inst.GetData().WarehouseLvl;
                    Dictionary<int, WarehouseLvlModel> dic = ResManager.Inst.WarehouseLvlDic;
                    if (curWareHouseCount >= dic.Count)
                    {
                        return;
                    }

                    int boxVolume = UserDataManager.Inst.GetData().TotalManualOrderNum;//手动上限

                    // Only Normal-type orders that are Waiting or Inspect count toward
                    // TotalManualOrderNum; senior ones do not.
                    int rCount = allOrders.Count(order =>
                        order.OrderType == EOrderType.Normal &&
                        (order.OrderStatus == EOrderStatus.Waiting || order.OrderStatus == EOrderStatus.Inspect));

                    if (rCount < boxVolume)
                    {
                        // Fixed 80/20 split here, independent of ordinaryChance.
                        if (UnityEngine.Random.Range(0, 1f) < 0.8f)
                        {
                            AddNewOrdinaryOrder();
                        }
                        else
                        {
                            AddNewSeniorOrder(1);
                        }
                    }
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Moves each in-production auto tracker toward delivery, longest remaining time first. It then
    /// copies tracker state onto the matching manager orders.
    /// </summary>
    private void UpdateAutoOrderStage(object[] param = null)
    {
         //管理员产出订单
         var reqCnt = UserDataManager.Inst.GetData().RequestCount;
         var unlockMaxCount = ShopManager.Inst.GetShopNoAllGetCount();
         var chemicalGetCount = UserDataManager.Inst.GetData().GetCount;
         unlockMaxCount += chemicalGetCount;
         // Auto orders already started but not complete.
         int autoCount = autoOrderReceivingTime.Count(order => order.Value.IsComplete == false && order.Value.IsOrderStart);

         autoOrderReceivingTime
        .Where(pair => pair.Value.ProductStatus == EProductStatus.InProduction)
        .OrderByDescending(pair => pair.Value.RestCountDownTime)
        .ToList()
        .ForEach(pair =>
        {
            // When requests plus running auto orders exceed the unlocked count plus one, and the
            // tracker is at its last show stage, it is held back from delivery. The pair-mouse
            // gift is shown instead.
            if ((reqCnt + autoCount > (unlockMaxCount + 1)) && pair.Value.ShowStage == pair.Value.MaxSellCount)
            {
                if (!GameObject.Find("DragonBlockGift(Clone)") && !MapMouse.Inst.isMouse)
                {
                    if (SystemsInfo.IsUnlockSystem(ESystems.PropsUpgrade))
                        PropsUpgradeExitPage.Inst.OpenPairMouses();
                    else
                        AppEntry.Evt.FireEvent(Events.UnLockSystem, ESystems.PropsUpgrade.ToString());
                    PropsUpgradeExitPage.Inst.ShowMouseGift(1);
                    Mgr.audioMgr.PlaySound("xiaoxiong", 1f);
                }
                // Set even when the gift was not shown, so the gift shows only while the flag was
                // false and no gift object exists.
                MapMouse.Inst.isMouse = true;
            }
            else
            {
                pair.Value.ReadyToDelivery();
            }
        });

        foreach (var order in allOrders)
        {
            // Skips non-manager orders, completed ones and those whose manager has no tracker.
            if (order.OrderType != EOrderType.Manager ||
                order.OrderStatus == EOrderStatus.Completed ||
                !autoOrderReceivingTime.ContainsKey(order.AutoOrderExt.ManagerId))
            {
                continue;
            }

            var autoOrderExt = autoOrderReceivingTime[order.AutoOrderExt.ManagerId];
            autoOrderExt.SetRemainTime();
            order.OrderView.SetRestOrderProduceTime(order.AutoOrderExt.ProductTime);
            // The tracker's product status decides how the order is cleaned up.
            order.CleanAutoOrderByStatus(autoOrderExt.ProductStatus);
        }
    }

    /// <summary>
    /// Gives each unlocked manager without a tracker one, until the cap is reached. Each new
    /// tracker also adds a manual order, ordinary or senior by the chapter's chance.
    /// </summary>
    private void UpdateManagerAddition()
    {
        float stageRate = ordinaryChance[MapManager.Inst.GetChapter() < 2 ? 0 : 1];//前两章订单概率
        var managerDic = PropUpgradeManager.Inst.GetFullManagerDic();
        if (autoOrderReceivingTime.Count < OSAStatic.Max_Auto_Order_Count)
        {
            foreach (var man in managerDic)
            {
                if (man.Value.IsUnlocked() && !autoOrderReceivingTime.ContainsKey(man.Value.GetId()))
                {
                    int managerId = man.Value.GetId();
                    // The base interval scaled by the manager's level factor and truncated.
                    // Example: interval 10 and factor 1.5 give 15.
                    int orderGap = (int)(OSAStatic.Order_Interval * man.Value.GetOrderGap(man.Value.GetLv()));

                    AutoOrderExt ext = new AutoOrderExt(managerId, orderGap);
                    
                    UnityEngine.Debug.Log($"添加一个订单管理器 ID{managerId}，交货时长{orderGap}");
                    
                    autoOrderReceivingTime.Add(managerId, ext);

                    if (UnityEngine.Random.Range(0, 1f) < stageRate)
                    {
                        AddNewOrdinaryOrder();
                    }
                    else
                    {
                        AddNewSeniorOrder();
                    }

                }

                // Checked after each manager so the loop stops as soon as the cap is met.
                if (autoOrderReceivingTime.Count >= OSAStatic.Max_Auto_Order_Count)//小于5个订单
                {
                    break;
                }

            }
        }
    }
    
    //完成订单
    public void CompleteOrderById(int orderId, bool isDouble = false)
    {
        // The order name, id and doubling flag are placed ahead of whatever CheckIfComplete
        // returns, then posted as one parameter array.
        var param = OrderProcessingCenter.Inst.CheckIfComplete();
        param.InsertRange(0, new object[]
        {
            "CompleteOrderById", orderId,
            isDouble
        });
        OrderProcessingCenter.Inst.PostEvent(Events.CompleteOrderById, true, param: param.ToArray());
    }

    //获取自动订单的订单条对象
    public AutoOrderExt GetAutoOrderCountDownByOrderId(int orderId)
    {
        var orderInfo = allOrders.Find(order => order.orderId == orderId);

        // Only producing manager orders have a countdown; a missing id or other states give null.
        if (orderInfo is { OrderType: EOrderType.Manager, OrderStatus: EOrderStatus.Producing })
        {
            return orderInfo.AutoOrderExt;
        }

        return null;
    }

    //获取手动订单
    public List<OrderInfo> GetManualOrders(bool isFirst = false)
    {
        if (isFirst)
        {
            return allOrders.FindAll(order =>
                order.OrderType == EOrderType.Normal &&
                (order.OrderStatus == EOrderStatus.Waiting || order.OrderStatus == EOrderStatus.Inspect));
        }

        return allOrders.FindAll(et =>
            et.OrderType == EOrderType.Normal && (et.OrderStatus == EOrderStatus.Waiting || et.OrderStatus == EOrderStatus.Inspect));
    }

    //获取自动订单
    public List<OrderInfo> GetAutoOrders()
    {
        // Every Producing order, which in practice means manager orders.
        return allOrders.FindAll(et => et.OrderStatus == EOrderStatus.Producing);
    }

    //获取所有订单（不包括完成订单）
    public List<OrderInfo> GetAllOrders()
    {
        // Leaves out Generate and Completed orders.
        return allOrders.FindAll(et => et.OrderStatus is EOrderStatus.Producing or EOrderStatus.Inspect or EOrderStatus.Waiting);
    }

    //按订单ID移除
    public void RemoveOrderByOrderId(int orderId,bool refreshNow=true)
    {
        var order = allOrders.FirstOrDefault(order => order.orderId == orderId);

        // Only manager orders that are producing or completed are removed; any other id does
        // nothing.
        if (order is { OrderType: EOrderType.Manager, OrderStatus: EOrderStatus.Producing or EOrderStatus.Completed })
        {
            autoOrderReceivingTime.Remove(order.AutoOrderExt.ManagerId);

            allOrders.Remove(order);
            
            var data = UserDataManager.Inst.GetData();
            
            // The save is pointed at the updated collections at once.
            data.AutoOrderDic = autoOrderReceivingTime;
            
            data.AllOrders = allOrders;
            
            // Replaces the order with a fresh one for the same manager and gap only while trackers
            // are below the cap minus one. Example: with a cap of 5, it does so at 3 or fewer. The
            // tracker itself is not recreated here; UpdateManagerAddition adds one for an unlocked
            // manager that lacks it.
            if (autoOrderReceivingTime.Count < OSAStatic.Max_Auto_Order_Count-1)
            {
                int managerId = order.AutoOrderExt.ManagerId;

                float orderGap = order.AutoOrderExt.Duration;
                
                AddNewAutoOrder(managerId,orderGap);
            }


            if (refreshNow)
            {
                AppEntry.Evt.FireEvent(Events.RefreshOrder,
                    order.OrderObjType.ToString());
            }

            data.OrderViewInfoDict.Remove(order.orderId);
        }
    }


    //按管理员ID移除
    public void RemoveOrderByManagerId(int manId)
    {
        // Matches only a completed manager order for this manager; it also needs the manager's
        // tracker to exist.
        var order = allOrders.FirstOrDefault(order => order.OrderType == EOrderType.Manager &&
                                                      order.OrderStatus == EOrderStatus.Completed &&
                                                      order.AutoOrderExt.ManagerId == manId);
        if (order != null && autoOrderReceivingTime.ContainsKey(manId))
        {
            autoOrderReceivingTime.Remove(manId);

            allOrders.Remove(order);
            
            if (autoOrderReceivingTime.Count < OSAStatic.Max_Auto_Order_Count-1)
            {
                float orderGap = order.AutoOrderExt.Duration;
                
                AddNewAutoOrder(manId,orderGap);
            }

            AppEntry.Evt.FireEvent(Events.RefreshOrder, order.OrderObjType.ToString());
            
            var data = UserDataManager.Inst.GetData();
            
            data.OrderViewInfoDict.Remove(order.orderId);

        }
    }

    //清除手动订单冷却
    public void ClearManualOrderCD()
    {
        // Called every frame from OnUpdate, so the refresh events below fire each frame too.
        var orders = allOrders.FindAll(order => order.OrderType == EOrderType.Normal && order.OrderStatus == EOrderStatus.Waiting);
        if (null != orders)
        {
            // The waits (whole seconds) run down by the seconds gone.
            waitTime += Time.deltaTime;
            // Carries the fraction between frames. Example: three frames of 0.4 s subtract 0, 0
            // and 1 second, leaving 0.2.
            int seconds = (int)waitTime;
            waitTime -= seconds;
            foreach (var order in orders)
            {
                // Wait times never go below zero.
                order.SetWaitTime(Mathf.Max(0, order.WaitTime - seconds));
            }

            AppEntry.Evt.FireEvent(Events.RefreshOrder, EOrderType.Normal.ToString());

            AppEntry.Evt.FireEvent(Events.HaveOrderCheck, string.Empty);

        }

    }

    //按订单ID接受
    public void AcceptOrderById(int orderId, bool isDouble)        
    {
        //调用剧情
        FullScreenGuideManager.Instance.OpenMaWenSpur(() =>
        {
            // Looked up when the story callback runs, so an order that left Waiting meanwhile is
            // not accepted.
            var orderInfo = allOrders.Find(o => o.orderId == orderId);

            if (orderInfo?.OrderStatus == EOrderStatus.Waiting)
            {
                OrderProcessingCenter.Inst.PostEvent(Events.AcceptOrderById, true, "AcceptOrderById", orderInfo.orderId, OrderProcessingManager.Inst.InitData(1), isDouble, orderInfo.OrderType);
            }
        });
    }

    //按订单ID设置订单
    public void SetOrderByOrderId(int orderId, int value)
    {
        // Sets the wait time, in the whole seconds that ClearManualOrderCD counts down.
        allOrders.Where(order => order.orderId == orderId).FirstOrDefault().SetWaitTime(value);
    }

    //切换章节时调整订单概率
    public void ChangerChapter()
    {
        // Acts only on these exact levels: level 64 of chapter 1 lowers the ordinary chances, and
        // level 108 of chapter 2 restores the defaults.
        if (MapManager.Inst.GetChapter() == 1 && MapManager.Inst.GetCurLevel() == 64)
        {
            ordinaryChance[0] = 0.5f;

            ordinaryChance[1] = 0.3f;
        }

        if (MapManager.Inst.GetChapter() == 2 && MapManager.Inst.GetCurLevel() == 108)
        {
            ordinaryChance[0] = 0.8f;

            ordinaryChance[1] = 0.18f;
        }
    }

    //删除&释放
    public void Dispose()
    {

    }

    /// <summary>
    /// Adds the fixed tutorial order: one level-1 washed potato, 4 base stars, time 15.
    /// </summary>
    public void InspectGuideOrder()
    {
        //准备订单
        var order = new OrderInfoExt()
        {
            orderId = GuideDataManager.orderGuideID,
            OrderNum = 1,
            OrderType = EOrderType.Normal,
            OrderStatus = EOrderStatus.Generate,
            BassBouns = 0,
            BaseStarNum = 4,
        };

        // The first call sets the manager up as the start does, then starts with no orders.
        if (!isInit)
        {
            Init();
            allOrders.Clear();
            autoOrderReceivingTime.Clear();
            isInit = true;
        }

        // A washed potato at level 1 with zero product time, not a VIP order.
        order.AddProp(new OrderProp((int)ePropId.Washed, 1, 1,0,false));

        order.SetOrderTime(15);
        
        allOrders.Add(order);
        
        UserDataManager.Inst.GetData().OrderViewInfoDict[order.orderId] = (true, false, false);
    }

    public void CompleteGuideOrder()
    {
        // Read before the completion is posted, so the replacement below is copied from it.
        var orderInfo = allOrders.Find(o => o.orderId == GuideDataManager.orderGuideID);

        OrderProcessingCenter.Inst.PostEvent(Events.CompleteOrderById, deleteOnPut: true,param:new object[]
        {
            "CompleteOrderById",GuideDataManager.orderGuideID,false
        });

        //更新替代订单
        var newOrderInfo = orderInfo.Convert2OrderInfoExt();
        var maxOrderId = UserDataManager.Inst.GetData().MaxOrderId;
        // The copy takes the next id and goes straight to Waiting, so it shows as an open manual
        // order.
        newOrderInfo.ResetOrderId(maxOrderId+1);
        newOrderInfo.OrderStatus = EOrderStatus.Waiting;
        UserDataManager.Inst.GetData().MaxOrderId = maxOrderId+1;

        allOrders.Add(newOrderInfo);
    }
}

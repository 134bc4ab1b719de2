using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class SupermarketManager : IDisposable
{
    public static SupermarketManager Inst { get; } = new SupermarketManager();

    private int _maxConstructionPoints = StaticGlobalDataManager.Max_Construction_Points;
    public int MaxConstructionPoints
    {
        get { return _maxConstructionPoints; }
    }

    private int _curConstructionPoints = 0;
    public int CurConstructionPoints
    {
        get { return _curConstructionPoints; }
    }

    // A finished order stands first, so the first CreateOrder rolls one.
    private eSupermarketOrderStage _supermarketOrderStage = eSupermarketOrderStage.DoneOrder;
    /// <summary>
    /// The order's stage; whoever sees the customer's order succeed or fail sets it.
    /// </summary>
    public eSupermarketOrderStage SupermarketOrderStage
    {
        get { return _supermarketOrderStage; }
        set { _supermarketOrderStage = value; }
    }

    private List<PropInfo> _inStockProps = null;
    private List<PropInfo> _orderProps = null;
    private List<PropInfo> _capacityProps = null;
    private float _time;
    private int _bonusProduceTime = 0;
    private double _unlockTime = -1;
    private int MaxPropNum = 0;
    private SuperMarketModel _model;

    public void Init()
    {
        //清空背债检测
        SupermarketData.needPayValue = 0;

        // The player's supermarket record is the save; a new record's points are 0.
        _model = new SuperMarketModel(DataStatic.player.playerInfo.supermarketInfo);
        SetCurConstructionPoints(_model.GetCurCPoints());

        MaxPropNum = StaticGlobalDataManager.Max_Shelf_Display_Num;
        _inStockProps = new List<PropInfo>(MaxPropNum);
        _orderProps = new List<PropInfo>(MaxPropNum);
        _capacityProps = new List<PropInfo>(MaxPropNum);

        for (int i = 0; i < StaticGlobalDataManager.Max_Shelf_Display_Num; ++i)
        {
            ePropId shelfDisplayInit = StaticGlobalDataManager.Shelf_Display_Init_Prop_Ids[i];
            bool isRand = shelfDisplayInit == ePropId.None;
            _capacityProps.Add(new PropInfo(isRand ? ePropId.Supermarker_Rand_Goods : shelfDisplayInit, 0, isRand));
        }
        // 按道具等級道具3個
        for (var i = 0; i < Mathf.Min(3, StaticGlobalDataManager.SupermarketInStockRepoInitIndex.Length); i++)
        {
            var j = i;
            var prop = StaticGlobalDataManager.SupermarketInStockRepoInitIndex[j];
            PropInfo TempInfo = new PropInfo(StaticGlobalDataManager.SupermarketPropIds[j], StaticGlobalDataManager.InstockInitNum, false);
            if (prop < 100)
            {
                --_capacityProps[prop].PropNum;
                // A full shelf gives up the slot's old good for the new one.
                if (_capacityProps.Count == StaticGlobalDataManager.Max_Shelf_Display_Num)
                {
                    _capacityProps.RemoveAt(prop);
                }
                _capacityProps.Insert(prop, TempInfo);
            }
            else
            {
                _inStockProps.Add(TempInfo);
            }
        }
        // A record set up before brings its shelf, stock and order back, and the manager works on
        // its lists; a new record takes the ones just made.
        if (DataStatic.player.playerInfo.supermarketInfo.isInit)
        {
            _capacityProps = _model.GetCapacityProps();
            _inStockProps = _model.GetInStockProps();
            _orderProps = _model.GetOrderProps();
        }
        else
        {
            _model.SetCapacityProps(_capacityProps);
            _model.SetInStockProps(_inStockProps);
            _model.SetOrderProps(_orderProps);
            DataStatic.player.playerInfo.supermarketInfo.isInit = true;
        }
        // A saved order is in production; with none, a new one is rolled.
        _supermarketOrderStage = _orderProps.Count > 0 ? eSupermarketOrderStage.Inproduce : eSupermarketOrderStage.DoneOrder;
        CreateOrder();

        InitEvent();

        _bonusProduceTime = 1;

        InitUnlocked();
    }

    private void InitUnlocked()
    {
        _unlockTime = -1;
        var seconds = SupermarketData.Unlock;
        var requestConstructTime = 21000.0f * seconds / StaticGlobalDataManager.SupermarketGlobalData.SupermarketUnLockCost;
        var incomePropPerMinute = 16061.0f / StaticGlobalDataManager.SupermarketGlobalData.SupermarketUnLockProfit;

        var unlockTimes = new List<int>();
        var propGrowth = 0.17f;
        var n = 15;
        var j = 3;
        var profit = StaticGlobalDataManager.SupermarketGlobalData.SupermarketUnLockProfit;
        for (var i = (int)ePropId.Wooden_short_Pants; i <= (int)ePropId.Cat_Crown; ++i)
        {
            var prop = (ePropId)i;
            var refPropData = StaticGlobalDataManager.GetPropData(prop);
            if (refPropData.price == 0)
                continue;
            var productDur = (int)(refPropData.produceSec + refPropData.produceMin * 60.0f);
            productDur = ((int)(0.8f * productDur) / 5) * 5;
            productDur = Mathf.Max(productDur, 5);
            var requireTime = Mathf.Max(1, (int)((1 - 0.05f * Mathf.Log(Mathf.Abs(4.0f * Mathf.Pow(propGrowth, n) - 1.0f))) * requestConstructTime / refPropData.conversion));
            var profitPerMinute = incomePropPerMinute * refPropData.conversion;
            requireTime *= n;
            profitPerMinute *= profit;
            var unlockTime = productDur + (int)(requireTime / profitPerMinute * 60.0f);
            if (unlockTime >= 0 && seconds >= unlockTime * 60)
            {
                unlockTimes.Add(unlockTime);
                if (unlockTimes.Count >= StaticGlobalDataManager.SupermarketInStockPropNum - j)
                    break;
            }
        }
        var x = Mathf.Min(3, StaticGlobalDataManager.SupermarketInStockRepoInitIndex.Length);
        for (var i = 0; i < unlockTimes.Count; ++i)
        {
            var p = StaticGlobalDataManager.SupermarketInStockRepoInitIndex[x + i];
            if (p >= 100)
            {
                var prop = StaticGlobalDataManager.SupermarketPropIds[x + i];
                var TempInfo = new PropInfo(prop, StaticGlobalDataManager.InstockInitNum, false);
                // A good already in the saved stock stays as it is.
                if (_inStockProps.Find(e => e.GetPropId() == prop) == null)
                    _inStockProps.Add(TempInfo);
            }
        }
        _inStockProps.Sort((PropInfo pa, PropInfo pb) =>
        {
            var propDataA = StaticGlobalDataManager.GetPropData(pa.GetPropId());
            var propDataB = StaticGlobalDataManager.GetPropData(pb.GetPropId());
            var pricePerSecondA = propDataA.conversion * Mathf.Pow(propGrowth * Mathf.Max(1, pa.GetPropId() - ePropId.Christmas_Gold_Foil), n) * propDataA.price;
            var pricePerSecondB = propDataB.conversion * Mathf.Pow(propGrowth * Mathf.Max(1, pb.GetPropId() - ePropId.Christmas_Gold_Foil), n) * propDataB.price;
            return pricePerSecondA < pricePerSecondB ? -1 : (pricePerSecondA > pricePerSecondB ? 1 : 0);
        });
    }

    private void InitEvent()
    {
        // Each start sets the supermarket up again, so the listeners are taken off first.
        AppEntry.Evt.RemoveListener(Events.GameFactoryLvChange, ManagerLvChange);
        AppEntry.Evt.RemoveListener(Events.ReplaceProps, ChangeWareHouseProps);
        AppEntry.Evt.AddListener(Events.GameFactoryLvChange, ManagerLvChange);
        AppEntry.Evt.AddListener(Events.ReplaceProps, ChangeWareHouseProps);
    }

    public void CreateOrder()
    {
        if (_supermarketOrderStage == eSupermarketOrderStage.DoneOrder
            || _supermarketOrderStage == eSupermarketOrderStage.FaileOrder)
        {
            _supermarketOrderStage = eSupermarketOrderStage.Inproduce;
            _time = StaticGlobalDataManager.Order_Time_Init_Second;
            _orderProps.Clear();

            int randNum = UnityEngine.Random.Range(StaticGlobalDataManager.Order_Prop_Min_Num, StaticGlobalDataManager.Order_Prop_Max_Num);
            for (int indexProp = 0; indexProp < randNum; indexProp++)
            {
                ePropId id = StaticGlobalDataManager.GetSpecialPropId(MiscData.GetPropLv(), out MiscData.OrderProps);
                if (id == ePropId.None)
                    continue;

                PropInfo[] instock = _inStockProps.ToArray();
                var produceProp = Array.Find(instock, e => e.GetPropId() == id);
                bool isContain = _orderProps.Find(e => e.GetPropId() == id) != null;
                if (!isContain && produceProp != null && produceProp.PropNum > 0)
                {
                    PropData prop = StaticGlobalDataManager.GetPropData(id);
                    int num = 4;
                    do
                    {
                        var rate = UnityEngine.Random.Range((float)StaticGlobalDataManager.Order_CostTime_Min_Food, (float)StaticGlobalDataManager.Order_CostTime_Max_Food);
                        if (prop.category == ePropCategory.Coat)
                            rate = UnityEngine.Random.Range((float)StaticGlobalDataManager.Order_CostTime_Min_Clothes, (float)StaticGlobalDataManager.Order_CostTime_Max_Clothes);
                        var result = (int)(prop.produceSec * rate);
                        if (result <= 20)
                            result = 20;
                        _orderProps.Add(new PropInfo(id, result, true));

                        if (_orderProps.Count >= randNum)
                            break;

                        if (indexProp + 1 >= randNum)
                            break;
                        ++indexProp;
                        id = MiscData.OrderProps[UnityEngine.Random.Range(0, MiscData.OrderProps.Count)];
                        prop = StaticGlobalDataManager.GetPropData(id);
                    } while (--num > 0);
                    break;
                }
                // Another try while a good in stock can still be ordered.
                else if (_inStockProps.Exists(e => e.PropNum > 0 && MiscData.OrderProps.Contains(e.GetPropId()) && !_orderProps.Exists(o => o.GetPropId() == e.GetPropId())))
                    indexProp--;
            }


        }
    }

    public void AcceptOrder()
    {
        if (_supermarketOrderStage == eSupermarketOrderStage.Success)
        {
            _supermarketOrderStage = eSupermarketOrderStage.DoneOrder;
        }
        else if (_supermarketOrderStage == eSupermarketOrderStage.Fail)
        {
            _supermarketOrderStage = eSupermarketOrderStage.FaileOrder;
            for (int index = 0; index < _orderProps.Count; ++index)
            {
                var prop = _orderProps[index];
                var refProp = Array.Find(_inStockProps.ToArray(), e => e.GetPropId() == prop.GetPropId());
                if (refProp != null)
                    refProp.PropNum -= prop.PropNum;
            }
        }
        CreateOrder();
    }

    /// <summary>
    /// The main screen's view.
    /// </summary>
    private const string MAIN_MENU = "MainPanel";

    private void ManagerLvChange(params object[] param)
    {
        if (Mgr.uiMgr.GetTopLayer() == null || Mgr.uiMgr.GetTopLayer().mViewPath != MAIN_MENU)
        {
            Mgr.cacheMgr.LoadAssetAsync(MAIN_MENU, null);
        }
    }

    private int GetBonusProduceTime()
    {
        int bonusProduceTime = StaticGlobalDataManager.Order_Bonus_Produce_Time_Init_Second + MiscData.OrderStage * StaticGlobalDataManager.Order_Bonus_Produce_Time_Iteratstage_Second;
        if (bonusProduceTime > StaticGlobalDataManager.Order_Bonus_Produce_Time_Max_Second)
            bonusProduceTime = StaticGlobalDataManager.Order_Bonus_Produce_Time_Max_Second;

        return bonusProduceTime;
    }

    private void UpdateOffLineBonus()
    {
        List<PropInfo> infos = new List<PropInfo>();
        double fullWarehouseTime = 0;
        var pps = new List<PropInfo>(_inStockProps);
        var fullTime = GetFullWarehouseTime(out bool isFull);
        if (isFull && fullTime > 0)
        {
            fullWarehouseTime = MiscData.OfflineTime / fullTime;
            MiscData.OfflineTime = MiscData.OfflineTime % fullTime;
        }

        // 所有道具生产的都要清空
        _inStockProps.ForEach((e) => { e.ProduceTime = 0; });

        int totalNum = (int)(MiscData.OfflineTime / StaticGlobalDataManager.Order_Bonus_Produce_Time_Init_Second) + 1;
        int stage = MiscData.OrderStage;
        for (int index = 0; index < totalNum; ++index)
        {
            ++stage;
            int bonusProduceTime = StaticGlobalDataManager.Order_Bonus_Produce_Time_Init_Second + (int)(stage * StaticGlobalDataManager.Order_Bonus_Produce_Time_Iteratstage_Second);
            if (bonusProduceTime > StaticGlobalDataManager.Order_Bonus_Produce_Time_Max_Second)
                bonusProduceTime = StaticGlobalDataManager.Order_Bonus_Produce_Time_Max_Second;

            var canInStocks = pps.FindAll(e => e.PropNum > 0);
            if (canInStocks == null || canInStocks.Count == 0)
            {
                break;
            }

            PropInfo produceProp = RandomUtils.GetRand(canInStocks);
            var target = infos.Find(e => e.GetPropId() == produceProp.GetPropId());
            if (target != null)
                target.ProduceTime += bonusProduceTime;
            else
                infos.Add(new PropInfo(produceProp.GetPropId(), bonusProduceTime));

            produceProp.PropNum--;
            if (MiscData.OfflineTime <= 0)
            {
                break;
            }
        }

        if (isFull && fullTime > 0)
        {
            foreach (var info in infos)
                info.ProduceTime = (int)(info.ProduceTime * fullWarehouseTime);
        }

        for (var i = 0; i < infos.Count; ++i)
        {
            var buff = infos[i];
            var outBuff = _inStockProps.Find(e => e.GetPropId() == buff.GetPropId());
            if (outBuff != null)
                outBuff.outstockCount += buff.ProduceTime;
        }
    }

    private void UpdateStage()
    {
        MiscData.stage = Mathf.Max(1, MiscData.stage);
        if (MiscData.OrderStage < MiscData.stage)
        {
            int targetStage = MiscData.stage;
            for (int indexStage = MiscData.OrderStage; indexStage < targetStage; indexStage++)
            {
                List<PropInfo> bonus = null;
                int produceAmount = 0;
                int propPlusCount = indexStage % StaticGlobalDataManager.Stage_Bonus_Plus_Count;

                int level = indexStage / StaticGlobalDataManager.Stage_Bonus_Plus_Count;
                int propLevelPlus = (indexStage % StaticGlobalDataManager.Stage_Bonus_Plus_Count) * StaticGlobalDataManager.Stage_Bonus_Plus_Count;

                switch (propPlusCount)
                {
                    case 0:
                        bonus = new List<PropInfo>(StaticGlobalDataManager.Stage_Produce_Prop_Ids_0);
                        produceAmount = StaticGlobalDataManager.Stage_Produce_Prop_Amount_0;
                        break;
                    case 1:
                        bonus = new List<PropInfo>(StaticGlobalDataManager.Stage_Produce_Prop_Ids_1);
                        produceAmount = StaticGlobalDataManager.Stage_Produce_Prop_Amount_1;
                        break;
                    case 2:
                        bonus = new List<PropInfo>(StaticGlobalDataManager.Stage_Produce_Prop_Ids_2);
                        produceAmount = StaticGlobalDataManager.Stage_Produce_Prop_Amount_2;
                        break;
                }

                int produceAmountPlus = level * produceAmount;

                for (int index = bonus.Count - 1; index >= 0; index--)
                {
                    PropInfo prop = bonus[index];
                    ePropId targetPropId = prop.GetPropId() + propLevelPlus;
                    int targetProduceAmount = (int)prop.OutStockTime + produceAmountPlus;
                    var p = _inStockProps.Find(a => a.GetPropId() == targetPropId);
                    if (p != null)
                    {
                        p.PropNum += targetProduceAmount;
                    }
                    else break;

                    if (indexStage / 30 > 0)
                    {
                        // The goods levelTopUp and more below the target get as much, where they are in stock.
                        int levelTopUp = (indexStage / 30) * 6;
                        if (indexStage % 30 == 0)
                            _inStockProps.Find(a => a.GetPropId() == targetPropId - levelTopUp)?.PropNum += targetProduceAmount;
                        if (indexStage % 30 == 1 && levelTopUp <= 6)
                            _inStockProps.Find(a => a.GetPropId() == targetPropId - (levelTopUp + 6))?.PropNum += targetProduceAmount;
                        if (indexStage % 30 == 2 && levelTopUp <= 12)
                            _inStockProps.Find(a => a.GetPropId() == targetPropId - (levelTopUp + 12))?.PropNum += targetProduceAmount;
                    }
                }

                MiscData.OrderStage += 1;
            }

            Save();
        }
    }

    public void ProduceBonus(int num)
    {
        Debug.Log($"走到生產行列了");
        UpdateOffLineBonus();
        UpdateStage();
        float time = MiscData.OfflineTime;
        int totalNum = (int)(time / StaticGlobalDataManager.Order_Bonus_Produce_Time_Init_Second) + 1;
        int offLineBonus = (int)((time % StaticGlobalDataManager.Order_Bonus_Produce_Time_Init_Second) / 10.0f);

        if (_supermarketOrderStage == eSupermarketOrderStage.Success
            || _supermarketOrderStage == eSupermarketOrderStage.Fail
            || _supermarketOrderStage == eSupermarketOrderStage.DoneOrder
            || _supermarketOrderStage == eSupermarketOrderStage.FaileOrder)
        {
            offLineBonus = 0;
            totalNum = 0;
            SoLogger.Log($"Now supermarket stage = {_supermarketOrderStage}", "Supermaket_Debug");
        }

        for (int index = 0; index < num; ++index)
        {
            PropInfo produceProp = RandomUtils.GetRand(_inStockProps.FindAll(e => e.PropNum > 0));
            if (produceProp == null)
            {
                break;
            }

            if (index < num - 1)
            {
                if (offLineBonus > 0)
                    produceProp.OutStockTime += offLineBonus;
                if (totalNum > 0)
                    produceProp.ProduceTime += (int)(time / totalNum);
            }
            else
            {
                if (offLineBonus > 0)
                {
                    produceProp.OutStockTime += (offLineBonus
                        + (int)time % StaticGlobalDataManager.Order_Bonus_Produce_Time_Init_Second);
                }
                if (offLineBonus > 0 && totalNum > 0)
                {
                    produceProp.ProduceTime += (int)(time / totalNum);
                }
            }
            produceProp.PropNum--;

            OnUpdate();
            AppEntry.Evt.FireEvent(Events.CreateCoinAddToNumFly, 10, 1);
        }

        DataStatic.player.Save();
        _supermarketOrderStage = eSupermarketOrderStage.Inproduce;
        _time = 0;
    }

    private void SetCurConstructionPoints(int value)
    {
        _curConstructionPoints = Mathf.Clamp(value, 0, StaticGlobalDataManager.Max_Construction_Points);
        _model.SetCurCPoints(_curConstructionPoints);
    }

    private void OnUpdate()
    {
        foreach (var prop in _inStockProps)
        {
            if (prop.ProduceTime > 0)
            {
                --prop.ProduceTime;
                ++prop.outstockCount;

                if (prop.isCapacity)
                {
                    prop.isCapacity = false;
                    //shelf
                    if (PropViewManager.Inst.CapacityUpObject != null)
                    {
                        var parent = PropViewManager.Inst.CapacityUpObject.transform.Find($"{eUIFactoryAnimElement.container}_Prop_{(int)prop.GetPropId()}");
                        if (parent != null)
                        {
                            var text = parent.GetComponentInChildren<UnityEngine.UI.Text>();
                            if (text != null && prop.LimitTime <= 0)
                                text.text = "1";
                            var animator = parent.GetComponent<Animator>();
                            if (animator != null)
                                animator.CrossFade(eUIFactoryAnimElement.container_up, 0, 0);
                        }
                        if (parent != null)
                            AppEntry.Evt.FireEvent(Events.PlayTouchParticle, 68, parent.gameObject, eTouchParticleOriginTrans.Self, new Vector2(0, 0));
                        Mgr.audioMgr.PlaySound("Sound_butten_container_up", 1f);
                    }
                    PropViewManager.Inst.CapacityUpObject = PropViewManager.Inst.PropsStrCapacityObject.Find($"Capacity_{(int)prop.GetPropId()}").gameObject;
                    PropViewManager.Inst.CapacityUpObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
                    foreach (Transform trans in PropViewManager.Inst.CapacityUpObject.transform)
                        trans.gameObject.SetActive(true);

                    var capacityParent = PropViewManager.Inst.CapacityUpObject.transform.Find($"{eUIFactoryAnimElement.Capacity}_Prop_{(int)prop.GetPropId()}");
                    if (capacityParent != null)
                    {
                        var animator = capacityParent.GetComponent<Animator>();
                        if (animator != null)
                            animator.Play(eUIFactoryAnimElement.Capacity_up);

                        var text = capacityParent.GetComponentInChildren<UnityEngine.UI.Text>();
                        if (text != null && prop.LimitTime <= 0)
                            text.text = "1";
                    }

                    var order = PropViewManager.Inst.PropsStrOrderObject
                        .Find($"{eUIFactoryAnimElement.Order}_Prop_{(int)prop.GetPropId()}");
                    if (order)
                    {
                        order.gameObject.SetActive(false);
                        var animator = order.GetComponent<Animator>();
                        if (animator)
                        {
                            animator.Play(eUIFactoryAnimElement.OrderNode_state_up);
                        }
                    }
                }
            }
            else if (prop.outstockCount + 0.125f >= prop.OutStockTime)
            {
                prop.Clear();
            }
        }

        Save();
    }

    private void InspectGuide()
    {
#if !UNITY_EDITOR
        NetSocketClient.Me.Send(new ReqCompleteNewbieGuideTask(EGuideScriptID.EGameGuideShelfFullBar));
        AppEntry.Evt.FireEvent(Events.CompleteGuideEvent, EGuideScriptID.EGameGuideShelfFullBar);
#endif
    }

    IEnumerator WaitInMainPanel()
    {
        yield return null;
    }

    private void Save()
    {
        DataStatic.player.Save();
    }

    public bool IsMaxLimit()
    {
        int[] limit = SupermarketData.Limit;
        var add = StaticGlobalDataManager.SupermarketGlobalData.SupermarketMaxProp;
        for (int index = 0; index < _capacityProps.Count; ++index)
        {
            if (_capacityProps[index].PropNum + limit[index] + add < StaticGlobalDataManager.Max_Per_RepositoryGrid_Has_Count)
                return false;
        }

        return true;
    }

    public void AddCapacityProp(PropInfo addProp)
    {
        if (IsMaxLimit())
        {
            AppEntry.Evt.FireEvent(Events.PlayTouchParticle, 37);
            return;
        }
        if (addProp.GetPropId() != ePropId.None)
        {
            var prop = _capacityProps.Find(e => e.GetPropId() == addProp.GetPropId());
            if (prop != null)
            {
                prop.AddInStockTime(1);

                return;
            }
        }

        ePropId[] probabilityPropIds = null;
        for (var i = 0; i < StaticGlobalDataManager.SupermarketPropIds.Length; ++i)
        {
            if (StaticGlobalDataManager.SupermarketPropIds[i] == addProp.GetPropId())
            {
                var t = StaticGlobalDataManager.SupermarketInStockRepoInitIndex;
                if (t[i > 2 ? (i + 1) : i] >= 100)
                {
                    probabilityPropIds = new ePropId[4];
                    probabilityPropIds[0] = ePropId.Supermarker_Rand_White;
                    probabilityPropIds[1] = ePropId.Supermarker_Rand_Pink;
                    probabilityPropIds[2] = ePropId.Supermarker_Rand_Purple;
                    probabilityPropIds[3] = ePropId.Supermarker_Rand_Orange;
                }
                else
                {
                    probabilityPropIds = new ePropId[3];
                    probabilityPropIds[0] = ePropId.Supermarker_Rand_White;
                    probabilityPropIds[1] = i == 0 ? ePropId.Supermarker_Rand_Pink : ePropId.Supermarker_Rand_Purple;
                    probabilityPropIds[2] = ePropId.Supermarker_Rand_Orange;
                }
                break;
            }
        }

        if (probabilityPropIds == null || probabilityPropIds.Length <= 0)
        {
            probabilityPropIds = new ePropId[4];
            probabilityPropIds[0] = ePropId.Supermarker_Rand_White;
            probabilityPropIds[1] = ePropId.Supermarker_Rand_Pink;
            probabilityPropIds[2] = ePropId.Supermarker_Rand_Purple;
            probabilityPropIds[3] = ePropId.Supermarker_Rand_Orange;
        }

        List<PropInfo> assingCapacityProp = new List<PropInfo>();
        for (int index = 0; index < _capacityProps.Count; index++)
        {
            bool isRandPropSaves = false;
            PropInfo cursorProp = _capacityProps[index];
            if (cursorProp.GetPropId() == addProp.GetPropId())
            {
                cursorProp.AddInStockTime(1);
                break;
            }

            if (cursorProp.isRand)
            {
                for (int indexRand = 0; indexRand < probabilityPropIds.Length; indexRand++)
                {
                    if (probabilityPropIds[indexRand] == cursorProp.GetPropId())
                    {
                        isRandPropSaves = true;
                    }
                }
            }

            if (isRandPropSaves)
            {
                int attributeRand20 = UnityEngine.Random.Range(0, 100);
                if (attributeRand20 < StaticGlobalDataManager.Repository_Rand_Prop_Ratio)
                {
                    cursorProp.PropId = addProp.PropId;
                    cursorProp.AddInStockTime(1);
                    cursorProp.isRand = false;
                    assingCapacityProp.Add(cursorProp);
                    break;
                }
            }
            else if (addProp.GetPropId() != ePropId.None && addProp.GetPropId() == cursorProp.GetPropId())
            {
                cursorProp.AddInStockTime(1);
                break;
            }
            else if (cursorProp.PropNum <= 0)
            {
                cursorProp.PropId = addProp.PropId;
                cursorProp.AddInStockTime(1);
                break;
            }

        }

        PropInfo rangeCapacityProp = new PropInfo(ePropId.None, 0, false);
        if (assingCapacityProp.Count > 0)
        {

            rangeCapacityProp = RandomUtils.GetRand(assingCapacityProp);
        }

        for (int index = 0; index < _capacityProps.Count; index++)
        {
            PropInfo assingCapacityCursor = _capacityProps[index];
            if (assingCapacityProp.Count > 0)
            {
                if (rangeCapacityProp == assingCapacityCursor)
                    continue;
            }

            for (int indexProbability = 1; indexProbability < probabilityPropIds.Length; indexProbability++)
            {
                if (probabilityPropIds[indexProbability] == assingCapacityCursor.GetPropId())
                {
                    assingCapacityCursor.isRand = true;
                    break;
                }
            }
        }
    }

    public List<PropInfo> GetInStockProps() { return _inStockProps; }
    public List<PropInfo> GetOrderProps() { return _orderProps; }
    public List<PropInfo> GetCapacityProps() { return _capacityProps; }

    public bool CanInStock()
    {
        if (-1 != _bonusProduceTime)
        {
            return 0 == _bonusProduceTime;
        }
        return (null != System.Array.Find(_inStockProps.ToArray(), e => e.PropNum > 0f));
    }

    public void GetBonus()
    {
        Reward r = new Reward
        {
            type = eRewardType.coin,
            num = (int)MathUtils.CoinFormula(MiscData.Coin_RewardModel_Consumetion_Container_Id, 1)
        };
        AppEntry.Evt.FireEvent(Events.CreateRewards, r);
        Mgr.audioMgr.PlaySound("Sound_rewards_choose_b", 1f);
    }

    public float GetProduceProgress()
    {
        return _time / StaticGlobalDataManager.Order_Time_Init_Second;
    }

    public int GetFullWarehouseTime(out bool isFull)
    {
        int total = 0;
        int inStockProps = 0;
        for (int index = 0; index < _inStockProps.Count; ++index)
        {
            var label = _inStockProps[index];
            if (label != null && label.PropNum > 0)
            {
                inStockProps += (label.outstockCount < 0)
                    ? -label.outstockCount
                    : label.outstockCount;

                total += label.PropNum * StaticGlobalDataManager.Order_Bonus_Produce_Time_Init_Second;
            }
        }
        isFull = total > 0;
        return inStockProps;
    }

    public void SetBonusProduceTime(int time)
    {
        _bonusProduceTime = time;
    }

    public void PassBuild()
    {
        _supermarketOrderStage = eSupermarketOrderStage.Inproduce;
        _time = 0;
        SetCurConstructionPoints(MaxConstructionPoints);
    }

    public void FinishOrder()
    {
        _orderProps.Clear();
        _time = 0;
    }

    public void CancelOrder()
    {
        _orderProps.Clear();
    }

    private void ChangeWareHouseProps(params object[] param)
    {
        ePropId cur = (ePropId)param[0];
        ePropId targetId = (ePropId)param[1];

        bool isFind = false;
        for (int capacity = 0; capacity < _capacityProps.Count; capacity++)
        {
            if (cur == _capacityProps[capacity].GetPropId())
            {
                _capacityProps[capacity].SetPropId(targetId);
                isFind = true;
                break;
            }
        }

        if (!isFind)
        {
            PropInfo addProp = _inStockProps.Find((e) =>
            {
                return e.GetPropId() == cur;
            });

            if (addProp != null)
            {
                addProp.SetPropId(targetId);
            }
        }
    }

    public void Dispose()
    {
        GC.SuppressFinalize(this);
    }

    public void Clear() { }

    public DateTime GetLastFreeSlotTime()
    {
        string key = string.Format("{0}_{1}_{2}", "supermarket_LastFreeSlotTime", TimeUtils.GetDateTime().Year, TimeUtils.GetDateTime().Month);
        return SavePlayerPrefs.GetDateTime(key, TimeUtils.GetDateTime());
    }

    public int GetUsedFreeSlotToday()
    {
        string keyDay = $"supermarket_UsedFreeSlot_{TimeUtils.GetDateTime().Year}_{TimeUtils.GetDateTime().Month}_{TimeUtils.GetDateTime().Day}";
        return SavePlayerPrefs.GetInt(keyDay, 0);
    }

    public void ResetUsedFreeSlotToday()
    {
        string keyDay = $"supermarket_UsedFreeSlot_{TimeUtils.GetDateTime().Year}_{TimeUtils.GetDateTime().Month}_{TimeUtils.GetDateTime().Day}";
        SavePlayerPrefs.SetInt(keyDay, 0);
    }

    public int GetFreeSlot()
    {
        return StaticGlobalDataManager.SupermarketGlobalData.freeLimit - GetUsedFreeSlotToday();
    }

    public void AddUsedFreeSlotToday()
    {
        string key = $"supermarket_UsedFreeSlot_{TimeUtils.GetDateTime().Year}_{TimeUtils.GetDateTime().Month}_{TimeUtils.GetDateTime().Day}";
        SavePlayerPrefs.SetInt(key, GetUsedFreeSlotToday() + 1);
    }

    public void RecordLastFreeSlotTime()
    {
        var key = $"supermarket_LastFreeSlotTime_{TimeUtils.GetDateTime().Year}_{TimeUtils.GetDateTime().Month}";
        SavePlayerPrefs.SetDateTime(key, TimeUtils.GetDateTime());
        SavePlayerPrefs.Save();
    }
}

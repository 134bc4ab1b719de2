/*
 * Binds one chapter's inspector-assigned scene objects to a ChapterModel and routes global events
 * to them. Init stores the model and then sets up piles, the center machine, fields, lines,
 * trucks, the pile machine, order trucks, managers, the supermarket and the workshop, in that
 * order. Init also adds two listeners whatever the lock state. InitEvts must run after Init
 * because it reads chapterModel.isLock; it wires child events and five more listeners only for an
 * unlocked chapter. Most handlers compare a chapter id in their arguments with
 * chapterModel.chapter, and the lookup methods search the inspector lists linearly.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class TransportTruckClickerCom : MonoBehaviour
{
    private void OnClick()
    {

    }
}

public class ChapterCom : MonoBehaviour
{
    /// <summary>
    /// Set by Init and read by most methods here, so Init must run before InitEvts, InitMachines or
    /// any handler.
    /// </summary>
    private ChapterModel chapterModel;

    /// <summary>
    /// The four forklift groups pair by index with the model lists of InitForklifts: step1 with f1,
    /// step2 with f2, wareHouse1 with f5 and wareHouse2 with f6.
    /// </summary>
    public List<ForkliftCom> step1forklifts;
    public List<ForkliftCom> step2forklifts;
    public List<ForkliftCom> wareHouse1forklifts;
    public List<ForkliftCom> wareHouse2forklifts;

    public List<PotatoFieldCom> potatoFields;
    public CenterMachineCom centerMachine;
    /// <summary>
    /// Index i matches chapterModel.machines[i] in OnMachineUnlocked and the sorted ms[i] in
    /// InitMachines, so the inspector order must follow machine order.
    /// </summary>
    public List<MachineCom> cleanMachines;
    public PileMachineCom pileMachine;
    public List<LineCom> lineMachines;
    public OrderTruckRootCom orderTruckRoot;
    public VipCarCom vipCar;
    /// <summary>
    /// For both manager groups, HideManagers touches only the first entry's background.
    /// </summary>
    public List<PotatoManagerCom> sellingManager;
    public List<PotatoManagerCom> transportManager;
    public PotatoManagerCom warehouseManager;
    public List<WareHousePileCom> warehousePiles;
    public List<VendingMachine> vendingMachines;
    public SupermarketCom supermarketCom;
    public WorkShopCom workShopCom;

    public void Init(ChapterModel chpModel)
    {
        chapterModel = chpModel;
        
        InitPiles();

        centerMachine.Init(chpModel.centerMachine);

        InitPotatoFields(chpModel.potatoFields);

        // Each line gets its position in the list plus the whole line model list, so the order of
        // lineMachines must match the model data. The lines have their ids before their trucks.
        for (int i = 0; i < lineMachines.Count; i++)
        {
            lineMachines[i].Init(i, chpModel.lines);
        }

        InitTransportTrucks(chpModel.transportTrucks);
        InitPileMachine();

        InitOrderTruckRoot();

        InitManagers();

        InitSupermarket(chapterModel.superMarket);
        // Added for every chapter, locked or not, unlike the listeners in InitEvts; OnDestroy
        // removes it.
        AppEntry.Evt.AddListener(Events.ChangeWareHouseProps, ChangeWareHouseProps);
        
        InitWorkShop(chapterModel.workShop);
        
        AppEntry.Evt.AddListener(Events.UpdateVendingMachines, UpdateVendingMachines);
    }

    /// <summary>
    /// A locked chapter skips all pile setup, including the order truck, pile machine, line and
    /// warehouse piles.
    /// </summary>
    private void InitPiles()
    {
        if (!chapterModel.isLock)
        {
            orderTruckRoot.InitPiles();
            pileMachine.InitPiles(chapterModel.pileMachine);
            foreach (var line in lineMachines)
            {
                line.InitPiles(chapterModel);
            }
            foreach (var wp in warehousePiles)
            {
                wp.InitPiles(chapterModel);
            }
        }
    }

    private void InitOrderTruckRoot()
    {
        orderTruckRoot.Init();
    }

    /// <summary>
    /// Calls InitEvts on each child group and adds listeners, but only when the chapter is
    /// unlocked; for a locked chapter the call does nothing.
    /// </summary>
    public void InitEvts()
    {
        if (!chapterModel.isLock)
        {
            centerMachine.InitEvts();
            foreach (var machineCom in cleanMachines)
            {
                machineCom.InitEvts();
            }

            foreach (var forkliftCom in step1forklifts)
            {
                forkliftCom.InitEvts();
            }


            foreach (var forkliftCom in step2forklifts)
            {
                forkliftCom.InitEvts();
            }


            foreach (var forkliftCom in wareHouse1forklifts)
            {
                forkliftCom.InitEvts();
            }


            foreach (var forkliftCom in wareHouse2forklifts)
            {
                forkliftCom.InitEvts();
            }


            foreach (var potatoField in potatoFields)
            {
                potatoField.InitEvts();
            }

            foreach (var l in lineMachines)
            {
                l.InitEvts();
            }

            orderTruckRoot.InitEvts();
            foreach (var t in transportManager)
            {
                t.InitEvt();
            }

            foreach (var t in warehousePiles)
            {
                t.InitEvt();
            }

            // These five listeners exist only for an unlocked chapter; OnDestroy removes them
            // together with the two added in Init.
            AppEntry.Evt.AddListener(Events.OnMachineUnlocked, OnMachineUnlocked);
            AppEntry.Evt.AddListener(Events.OnMoneyEff, OnMoneyEff);
            AppEntry.Evt.AddListener(Events.OnClickManagerRoom, OnClickManagerRoom);
            AppEntry.Evt.AddListener(Events.OnClickWareHouse, OnClickWareHouse);
            AppEntry.Evt.AddListener(Events.OnUnlockManager, OnUnlockManager);
        }
    }

    /// <summary>
    /// Runs for locked chapters as well, so children get their teardown calls even when InitEvts
    /// skipped them; lines and the pile machine use Destroy rather than DestroyEvts.
    /// </summary>
    void OnDestroy()
    {
        foreach (var machineCom in cleanMachines)
        {
            machineCom.DestroyEvts();
        }

        foreach (var potatoField in potatoFields)
        {
            potatoField.DestroyEvents();
        }

        foreach (var forkliftCom in step1forklifts)
        {
            forkliftCom.DestroyEvts();
        }

        foreach (var forkliftCom in step2forklifts)
        {
            forkliftCom.DestroyEvts();
        }

        foreach (var forkliftCom in wareHouse1forklifts)
        {
            forkliftCom.DestroyEvts();
        }

        foreach (var forkliftCom in wareHouse2forklifts)
        {
            forkliftCom.DestroyEvts();
        }

        centerMachine.DestroyEvts();
        orderTruckRoot.DestroyEvts();

        foreach (var l in lineMachines)
        {
            l.Destroy();
        }

        pileMachine.Destroy();

        foreach (var t in transportManager)
        {
            t.DestroyEvts();
        }

        foreach (var t in warehousePiles)
        {
            t.DestroyEvts();
        }

        AppEntry.Evt.RemoveListener(Events.OnMoneyEff, OnMoneyEff);
        AppEntry.Evt.RemoveListener(Events.OnMachineUnlocked, OnMachineUnlocked);
        AppEntry.Evt.RemoveListener(Events.OnClickManagerRoom, OnClickManagerRoom);
        AppEntry.Evt.RemoveListener(Events.OnClickWareHouse, OnClickWareHouse);
        AppEntry.Evt.RemoveListener(Events.ChangeWareHouseProps, ChangeWareHouseProps);
        AppEntry.Evt.RemoveListener(Events.UpdateVendingMachines, UpdateVendingMachines);
        AppEntry.Evt.RemoveListener(Events.OnUnlockManager, OnUnlockManager);
    }

    /// <summary>
    /// Hides only the first manager's background; an empty list makes the indexer throw.
    /// </summary>
    void HideManagers(List<PotatoManagerCom> list)
    {
        list[0].bg.SetActive(false);
    }

    /// <summary>
    /// Every selling and transport manager gets the same group model. The warehouse canvas is drawn
    /// only for an unlocked chapter, and the cooling machine is hidden until the supermarket is
    /// unlocked.
    /// </summary>
    private void InitManagers()
    {
        foreach (var pm in sellingManager)
        {
            pm.Init(chapterModel.sellingManager);
        }

        foreach (var pm in transportManager)
        {
            pm.Init(chapterModel.transportManager);
        }

        warehouseManager.Init(chapterModel.warehouseManager);
        if (!chapterModel.isLock)
        {
            warehouseManager.UpdateCanvasView();
        }

        if (!chapterModel.superMarket.IsUnlocked())
        {
            warehouseManager.HideCoolingMachine();
        }

        // The break stops the scan at the first unlocked manager, so each group's background is
        // hidden at most once here.
        foreach (var pm in sellingManager)
        {
            if (pm.isLock == false)
            {
                HideManagers(sellingManager);
                break;
            }
        }

        foreach (var pm in transportManager)
        {
            if (pm.isLock == false)
            {
                HideManagers(transportManager);
                break;
            }
        }
    }

    /// <summary>
    /// args[0] is the unlocked machine id and args[1] the chapter. Each still-locked clean machine
    /// whose model id is at most that id is unlocked and switched to its own id; for example, with
    /// model ids 1, 2, 3 and machineId 2, machines 0 and 1 unlock if locked and machine 2 stays
    /// locked.
    /// </summary>
    private void OnMachineUnlocked(object[] args)
    {
        int machineId = (int) args[0];
        int chapterId = (int) args[1];

        if (chapterModel.chapter == chapterId)
        {
            for (int i = 0; i < cleanMachines.Count; i++)
            {
                if (chapterModel.machines[i].id <= machineId && !cleanMachines[i].model.unlocked)
                {
                    cleanMachines[i].Lock(false);
                    cleanMachines[i].ChangeMachine(chapterModel.machines[i].id);
                }
            }
        }
    }

    /// <summary>
    /// There is no chapter check, so every chapter's lines get the amounts in args[0] and every
    /// vending machine is told to pick up.
    /// </summary>
    private void OnMoneyEff(object[] args)
    {
        int[] nums = (int[]) args[0];

        foreach (var t in lineMachines)
        {
            t.DoMoneyEff(nums);
        }

        foreach (var t in vendingMachines)
        {
            t.Pickup();
        }
    }

    /// <summary>
    /// args[0] is the chapter and args[1] says whether the warehouse room was clicked. A warehouse
    /// click shows only the warehouse manager's bubble.
    /// </summary>
    private void OnClickManagerRoom(object[] args)
    {
        int chapterId = (int) args[0];
        bool isWH = (bool) args[1];
        if (chapterModel.chapter == chapterId)
        {
            if (!isWH)
            {
                foreach (var pm in sellingManager)
                {
                    pm.ShowBubble();
                }

                foreach (var pm in transportManager)
                {
                    pm.ShowBubble();
                }
            }

            warehouseManager.ShowBubble();
        }
    }

    /// <summary>
    /// Unlike OnClickManagerRoom, this takes no warehouse flag and always shows every manager
    /// bubble.
    /// </summary>
    private void OnClickWareHouse(object[] args)
    {
        int chapterId = (int) args[0];
        if (chapterModel.chapter == chapterId)
        {
            foreach (var pm in sellingManager)
            {
                pm.ShowBubble();
            }

            foreach (var pm in transportManager)
            {
                pm.ShowBubble();
            }

            warehouseManager.ShowBubble();
        }
    }

    /// <summary>
    /// Ignores args and the chapter, and reads only the first manager of each group, whereas
    /// InitManagers checks every manager.
    /// </summary>
    private void OnUnlockManager(object[] args)
    {
        if (sellingManager[0].isLock == false)
        {
            HideManagers(sellingManager);
        }

        if (transportManager[0].isLock == false)
        {
            HideManagers(transportManager);
        }
    }

    /// <summary>
    /// Sorts the caller's list in place by ascending id. The sorted ms[i] then pairs with
    /// cleanMachines[i], so ms needs at least as many entries as there are clean machines.
    /// </summary>
    public void InitMachines(List<MachineModel> ms)
    {
        ms.Sort(delegate(MachineModel m1, MachineModel m2) { return m1.id - m2.id; });

        // After the sort the last entry has the highest machineId. Its machine value is applied to
        // every clean machine once Init has found the machine's meshes.
        int usingMachineId = ms[ms.Count - 1].id;
        for (int i = 0; i < cleanMachines.Count; i++)
        {
            if (ms[i] == null)
            {
                Debug.LogError("machine error " + i);
            }

            cleanMachines[i].Init(ms[i], !chapterModel.isLock);
            cleanMachines[i].ChangeMachine(usingMachineId);

            // Only the first machine in a run of consecutive new machines plays the unlock effect;
            // for isNew flags false, true, true, the effect plays at index 1 only. If that
            // machine's id exceeds chapterModel.machines[i].id, it is switched to the model's id,
            // overriding the highest-id switch above.
            if (ms[i].isNew)
            {
                if (i <= 0 || ms[i - 1].isNew == false)
                {
                    if (ms[i].id > chapterModel.machines[i].id)
                    {
                        cleanMachines[i].ChangeMachine(chapterModel.machines[i].id);
                    }

                    cleanMachines[i].PlayUnlockEff();
                }
            }
        }
    }

    /// <summary>
    /// Returns the first clean machine whose GetId matches, or null if none does.
    /// </summary>
    public MachineCom GetMachineById(int id)
    {
        foreach (var c in cleanMachines)
        {
            if (c.GetId() == id)
            {
                return c;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first field whose id matches, or null.
    /// </summary>
    public PotatoFieldCom GetPotatoFieldById(int id)
    {
        foreach (var c in potatoFields)
        {
            if (c.id == id)
            {
                return c;
            }
        }

        return null;
    }

    /// <summary>
    /// The id is compared with each line's id, so the truck is found through its line and the
    /// result is null when no line has that id.
    /// </summary>
    public TransportTruckCom GetTransportTruckById(int id)
    {
        foreach (var c in lineMachines)
        {
            if (c.id == id)
            {
                return c.transportTruckCom;
            }
        }

        return null;
    }

    /// <summary>
    /// Searches the four groups in order, step1, step2, wareHouse1 and then wareHouse2, and returns
    /// the first forklift whose id matches, or null.
    /// </summary>
    public ForkliftCom GetForkliftByForkliftId(int forkliftId)
    {
        foreach (var forkliftCom in step1forklifts)
        {
            if (forkliftCom.GetId() == forkliftId)
            {
                return forkliftCom;
            }
        }

        foreach (var forkliftCom in step2forklifts)
        {
            if (forkliftCom.GetId() == forkliftId)
            {
                return forkliftCom;
            }
        }

        foreach (var forkliftCom in wareHouse1forklifts)
        {
            if (forkliftCom.GetId() == forkliftId)
            {
                return forkliftCom;
            }
        }

        foreach (var forkliftCom in wareHouse2forklifts)
        {
            if (forkliftCom.GetId() == forkliftId)
            {
                return forkliftCom;
            }
        }

        return null;
    }

    public void InitCenterMachine(CenterMachineModel m)
    {
        centerMachine.Init(m);
    }

    /// <summary>
    /// The i-th forklift of each group takes the i-th model, so each model list needs at least as
    /// many entries as its group.
    /// </summary>
    public void InitForklifts(List<ForkliftModel> f1,
        List<ForkliftModel> f2,
        List<ForkliftModel> f5,
        List<ForkliftModel> f6)
    {
        for (int i = 0; i < step1forklifts.Count; i++)
        {
            step1forklifts[i].Init(f1[i]);
        }

        for (int i = 0; i < step2forklifts.Count; i++)
        {
            step2forklifts[i].Init(f2[i]);
        }

        for (int i = 0; i < wareHouse1forklifts.Count; i++)
        {
            wareHouse1forklifts[i].Init(f5[i]);
        }

        for (int i = 0; i < wareHouse2forklifts.Count; i++)
        {
            wareHouse2forklifts[i].Init(f6[i]);
        }
    }

    /// <summary>
    /// In a locked chapter every field is marked locked before its model is applied; fields and
    /// models pair by index.
    /// </summary>
    public void InitPotatoFields(List<PotatoFieldModel> potatos)
    {
        SetLock(potatoFields);
        for (int i = 0; i < potatoFields.Count; i++)
        {
            potatoFields[i].Init(potatos[i]);
        }
    }

    /// <summary>
    /// Each line takes the first truck whose line field equals the line's id. A line with no such
    /// truck gets null.
    /// </summary>
    public void InitTransportTrucks(List<TransportTruckModel> trucks)
    {
        foreach (var lc in lineMachines)
        {
            TransportTruckModel truck = null;
            foreach (var t in trucks)
            {
                if (t.line == lc.id)
                {
                    truck = t;
                    break;
                }
            }

            lc.InitTransportTruck(truck);
        }
    }

    public void InitPileMachine()
    {
        pileMachine.Init(chapterModel.pileMachine);
    }

    /// <summary>
    /// Does nothing for an unlocked chapter; otherwise calls SetLock on every item.
    /// </summary>
    private void SetLock<T>(List<T> list) where T : BaseObjectCom
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (chapterModel.isLock)
            {
                list[i].SetLock();
            }
        }
    }

    private void InitSupermarket(SuperMarketModel superMarketModel)
    {
        supermarketCom.Init(superMarketModel);
    }

    public void UpdateWareHouseProps(object[] param)
    {
    }

    /// <summary>
    /// param[0] is the prop, param[1] its stage and param[2] the chapter; other chapters ignore
    /// the event.
    /// </summary>
    public void ChangeWareHouseProps(object[] param)
    {
        int chapter = (int) param[2];
        if (chapterModel.chapter == chapter)
        {
            warehouseManager.ChangeWareHousePropsView();
        }
    }

    /// <summary>
    /// Redraws the warehouse canvas without the lock check that InitManagers applies.
    /// </summary>
    public void UpdateWHProps()
    {
        warehouseManager.UpdateCanvasView();
    }

    private void InitWorkShop(WorkShopModel workShopModel)
    {
        workShopCom.Init(workShopModel);
    }

    /// <summary>
    /// param[0] is the chapter, and only vending machines flagged isRoot are refreshed.
    /// </summary>
    private void UpdateVendingMachines(object[] param)
    {
        int chapter = (int) param[0];
        if (chapter == chapterModel.chapter)
        {

            foreach (var com in vendingMachines)
            {
                if (com.isRoot)
                {
                    com.Refresh();
                }
            }
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using UnityEngine;

public class ChapterInfo : BaseSaveInfo
{
    /// <summary>
    /// The chapter's other parts, each from its own rows: the forklifts in the list of their step
    /// (ForkliftId), the fields, open where their UnlockChapter names the chapter, and the trucks.
    /// </summary>
    public void InitOtherDefault()
    {
        DataSources data = Mgr.protoMgr.GetData();
        List<ForkliftInfo> Step(int step) => data.m_ForkliftData.Where(f => f.ForkliftId == step).Select(f => ForkliftInfo.GetDefault(f.Id, isUnlocked)).ToList();
        step1Forklifts = Step(1);
        step2Forklifts = Step(2);
        step5Forklifts = Step(5);
        step6Forklifts = Step(6);
        potatoFields = data.m_PotatoFieldData.Select(f => PotatoFieldInfo.GetDefault(f.Id, f.UnlockChapter?.Contains(id) == true)).ToList();
        transportTrucks = data.m_TransportTruckData.Select(t =>
        {
            TransportTruckInfo truck = TransportTruckInfo.GetDefault(isUnlocked);
            truck.id = t.Id;
            return truck;
        }).ToList();
    }

    /// <summary>
    /// A new chapter of its ChapterData row (by id): InitCoin as its money, one machine for each
    /// machine row, those of UnlockedMachineId built once the chapter is open, and its other parts.
    /// </summary>
    public override void InitDefault()
    {
        DataSources data = Mgr.protoMgr.GetData();
        ChapterData chapter = data.m_ChapterData.Find(c => c.Id == id);
        money = chapter.InitCoin;
        machines = data.m_MachineData.Select(m =>
        {
            MachineInfo machine = MachineInfo.GetDefault((eMachineType)m.MachineType, m.PositionId, isUnlocked && chapter.UnlockedMachineId?.Contains(m.Id) == true);
            machine.dataId = m.Id;
            return machine;
        }).ToList();
        propsInWarehouse = new List<PropInfo>();
        currentOrders = new List<OrderInfo>();
        centerMachineInfo = new CenterMachineInfo();
        InitOtherDefault();
    }

    /// <summary>
    /// The money field holds the amount as a string. BigInteger has no fixed size, so amounts may
    /// exceed the long range.
    /// </summary>
    public BigInteger GetMoney()
    {
        BigInteger m;
        return BigInteger.TryParse(money, out m) ? m : default(BigInteger);
    }

    public void SetMoney(BigInteger m)
    {
        money = m.ToString();
    }

    /// <summary>
    /// Overload that takes the amount in string form rather than as a BigInteger.
    /// </summary>
    public void SetMoney(string m)
    {
        money = m;
    }

    public int id;

    public string money;

    public bool isUnlocked;

    public List<MachineInfo> machines;

    public List<ForkliftInfo> step1Forklifts;

    public List<ForkliftInfo> step2Forklifts;

    public List<ForkliftInfo> step5Forklifts;

    public List<ForkliftInfo> step6Forklifts;

    public List<PotatoFieldInfo> potatoFields;

    public List<TransportTruckInfo> transportTrucks;

    public List<PropInfo> propsInWarehouse;

    public List<OrderInfo> currentOrders;

    public CenterMachineInfo centerMachineInfo;

    public bool GetReward;
}

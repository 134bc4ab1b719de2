using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using UnityEngine;

// Token: 0x0200024F RID: 591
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

    // Token: 0x04000C89 RID: 3209
    public int id;

    // Token: 0x04000C8A RID: 3210
    public string money;

    // Token: 0x04000C8B RID: 3211
    public bool isUnlocked;

    // Token: 0x04000C8C RID: 3212
    public List<MachineInfo> machines;

    // Token: 0x04000C8D RID: 3213
    public List<ForkliftInfo> step1Forklifts;

    // Token: 0x04000C8E RID: 3214
    public List<ForkliftInfo> step2Forklifts;

    // Token: 0x04000C8F RID: 3215
    public List<ForkliftInfo> step5Forklifts;

    // Token: 0x04000C90 RID: 3216
    public List<ForkliftInfo> step6Forklifts;

    // Token: 0x04000C91 RID: 3217
    public List<PotatoFieldInfo> potatoFields;

    // Token: 0x04000C92 RID: 3218
    public List<TransportTruckInfo> transportTrucks;

    // Token: 0x04000C93 RID: 3219
    public List<PropInfo> propsInWarehouse;

    // Token: 0x04000C94 RID: 3220
    public List<OrderInfo> currentOrders;

    // Token: 0x04000C95 RID: 3221
    public CenterMachineInfo centerMachineInfo;

    // Token: 0x04000C96 RID: 3222
    public bool GetReward;
}

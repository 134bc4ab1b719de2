using System.Collections.Generic;
using System.Numerics;
using UnityEngine;

// Token: 0x0200024F RID: 591
public class ChapterInfo : BaseSaveInfo
{
    public void InitOtherDefault()
    {
    }

    /// <summary>
    /// The lists and centerMachineInfo have no initializers and start null until assigned.
    /// </summary>
    public override void InitDefault()
    {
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

using System.Collections.Generic;
using UnityEngine;

// Token: 0x0200024E RID: 590
public class CenterMachineInfo : BaseSaveInfo
{
    /// <summary>
    /// No field has an initializer, so factoryNum stays null until something assigns it.
    /// </summary>
    public override void InitDefault()
    {
    }

    // Token: 0x04000C84 RID: 3204
    public int id;

    // Token: 0x04000C85 RID: 3205
    public int incomeLv;

    // Token: 0x04000C86 RID: 3206
    public int caseNumLv;

    // Token: 0x04000C87 RID: 3207
    public int produceNum;

    // Token: 0x04000C88 RID: 3208
    public List<int> factoryNum;
}

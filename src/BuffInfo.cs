using System.Collections.Generic;
using UnityEngine;

// Token: 0x0200024D RID: 589
public class BuffInfo : BaseSaveInfo
{
    public static BuffInfo GetNew(BuffType t, int time = 0)
    {
        return null;
    }

    /// <summary>
    /// Inside this class, BuffType in an expression names the int field below, not the enum type.
    /// </summary>
    public BuffType GetBuffType()
    {
        return (BuffType)BuffType;
    }

    public bool IsOutOfTime()
    {
        return default(bool);
    }

    public override void InitDefault()
    {
    }

    // Token: 0x04000C81 RID: 3201
    public int Id;

    // Token: 0x04000C82 RID: 3202
    public int EndTime;

    // Token: 0x04000C83 RID: 3203
    public int BuffType;

    /// <summary>
    /// The buff's start times of a day ("HH:mm:ss"), from BeginIndex on, Amount of them.
    /// </summary>
    public List<string> BeginTime = new List<string>();

    public int BeginIndex;

    public int Amount;
}

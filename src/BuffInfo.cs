using System.Collections.Generic;
using UnityEngine;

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

    public int Id;

    public int EndTime;

    public int BuffType;

    /// <summary>
    /// The buff's start times of a day ("HH:mm:ss"), from BeginIndex on, Amount of them.
    /// </summary>
    public List<string> BeginTime = new List<string>();

    public int BeginIndex;

    public int Amount;
}

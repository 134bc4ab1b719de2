/*
 * Saved record of an id, two levels, a produce count and factory numbers; InitDefault changes
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CenterMachineInfo : BaseSaveInfo
{
    public override void InitDefault()
    {
    }

    public int id;

    public int incomeLv;

    public int caseNumLv;

    public int produceNum;

    public List<int> factoryNum;
}

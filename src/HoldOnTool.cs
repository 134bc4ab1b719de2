/*
 * An IMgr that holds a hold time, an init flag and another IMgr; its methods do nothing or return
 * false.
 */
using UnityEngine;

public class HoldOnTool : IMgr
{
    private float holdSec;
    private bool isInited;
    IMgr targetMgr;

    public void Init()
    {
    }

    public bool IsInited() => default(bool);

    public bool CanSkip() => default(bool);

    public void Dispose()
    {
    }
}

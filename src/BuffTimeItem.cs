/*
 * A list entry adapter for one buff, holding the buff's BuffInfo and a private BuffTimeItemCom
 * panel reference.
 */
using PririTo;
using UnityEngine;

public class BuffTimeItem : BaseItemAdapter
{
    private BuffTimeItemCom m_panel;

    private BuffInfo buffInfo;
    public override void Init(GameObject gameObject)
    {

    }

    public override void UpdateView(int idx, object param)
    {

    }


    #region OverWrite


    public override void Dispose()
    {
 
    }


    #endregion
}

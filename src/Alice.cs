/*
 * A panel whose Init and Close run the UIObject base setup and teardown.
 */
using UnityEngine;
using DG.Tweening;
using PririTo;

public class Alice : UIObject
{
    public AliceCom m_panel;
    public override void Init()
    {
        base.Init();


    } 

    public override void Close()
    {
        base.Close();

    }

}

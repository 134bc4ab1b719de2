/*
 * A tutorial step that keeps a click target, its screen position, a finish test over event
 * arguments, a function supplying the target, and flags for UI targets and a hand. Its methods
 * have empty bodies, and IsFinish returns false.
 */
using UnityEngine;
using System;

public class ClickTutorial : BaseTutorial
{
    private Events evt;
    private Vector3 screenPosition;
    private Transform clickTarget;

    private Func<object[], bool> evtFinishFunc;

    private Func<Transform> getTargetFunc;
    private bool isUI;
    private bool showHand;
    public void CountScreenPosition()
    {
    }

    public void CountUIPosition()
    {
    }

    public override void Start()
    {
    }

    private void OnUpdate()
    {
    }

    private void OnCallback(object[] args)
    {
    }

    public override bool IsFinish() => default(bool);

    public override void Exit()
    {
    }
}

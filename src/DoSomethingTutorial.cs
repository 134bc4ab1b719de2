/*
 * A tutorial step that holds a callback and a delay in seconds; its methods have empty bodies.
 */
using System;
using UnityEngine;

public class DoSomethingTutorial : BaseTutorial
{
    Action callback;
    private float delaySec;

    public override void Start()
    {
    }

    private async void DoCallback()
    {
    }

    public override void Exit()
    {
    }
}

/*
 * A tutorial step built on BaseTutorial that keeps a target, a camera, an offset, an angle, a size
 * and an animation time. Its methods have empty bodies, and IsFinish returns false.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class CamFollowTutorial : BaseTutorial
{
    private Transform target;
    private Camera camera;
    private Events evt;
    private Vector3 cameraOffset;
    private Vector3 cameraAngle;
    private float cameraSize;
    private float cameraAnimSec;
    public override void Start()
    {
    }

    private void OnUpdate()
    {
    }

    private void OnEvt(object[] args)
    {
    }

    public override bool IsFinish() => default(bool);

    public override void Exit()
    {
    }
}

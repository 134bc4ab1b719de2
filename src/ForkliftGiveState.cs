/*
 * Drives a forklift along one spline to a single pile and unloads there when the give animation
 * fires. A reach point within STOP_DISTANCE of the spline end starts the animation, and its "Give"
 * event credits the load to the pile, capped at the pile's need.
 */
using FluffyUnderware.Curvy;
using UnityEngine;

public class ForkliftGiveState : BaseState
{
    private ForkliftCom forklift;
    private CurvySpline spline;
    private BasePileCom targetPile;
    private const float STOP_DISTANCE = 2.5f;

    public ForkliftGiveState(ForkliftCom f, CurvySpline cs, BasePileCom p)
    {
        forklift = f;
        spline = cs;
        targetPile = p;
    }

    public override void Enter()
    {
        base.Enter();
        forklift.SetOnReachPointCb(OnReachPoint);

        forklift.MoveTo(spline);
        // Removing the handler first keeps a re-entered state from subscribing twice; Exit removes
        // it again.
        forklift.anim.OnAnimEvent -= OnAnimEvt;
        forklift.anim.OnAnimEvent += OnAnimEvt;
    }

    public void OnReachPoint(int id)
    {
        var currdis = forklift.GetSplineDistance();
        if (Mathf.Abs(spline.Length - currdis) > STOP_DISTANCE)
        {
            return;
        }

        if (targetPile != null)
        {
            if (targetPile.IsLockedState())
            {
            }
            else
            {
                forklift.PlayGiveAnim();
            }
        }
    }

    private bool waitToGive = false;

    private void StartGiveCases()
    {
        var caseNum = forklift.GetCurrentCaseNum();
        // Example: need 10, currentNeed 7 and 5 carried gives 12, so excess is 2, currentNeed is
        // clamped to 10 and only 3 cases leave the forklift.
        targetPile.val.currentNeed += caseNum;
        if (targetPile.val.currentNeed > targetPile.val.model.need)
        {
            int originalNeed = targetPile.val.currentNeed - caseNum;
            int excessNeed = targetPile.val.currentNeed - targetPile.val.model.need;

            targetPile.val.currentNeed = targetPile.val.model.need;
            caseNum = caseNum - excessNeed;

            // 当当前检测点被全部获取时，再去检测下一个可用的检测点
            if (originalNeed >= targetPile.val.model.need)
            {
                forklift.GoToGive();
                return;
            }
        }

        forklift.Give(caseNum);
    }

    private void OnAnimEvt(string evt)
    {
        if (evt == ForkliftCom.GIVE_ANIM_EVT)
        {
            StartGiveCases();
        }
    }

    public override void Execute()
    {
        base.Execute();
    }

    public override void Exit()
    {
        base.Exit();
        forklift.anim.OnAnimEvent -= OnAnimEvt;
    }
}

/*
 * Sends a forklift to the nearest unlocked supply pile, loads it when the take animation fires,
 * and hands it on to giving. Enter picks the pile and spline and subscribes to reach points and
 * animation events. A reach point near the spline end plays the take animation, whose "Take" event
 * runs StartTakeCases to move cases from pile to forklift. The forklift then drives back along the
 * same spline and, outside the test states, calls GoToGive.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

public class ForkliftTakeState : BaseState
{
    private ForkliftCom forklift;
    private const float STOP_DISTANCE = 2.5f;
    private List<CurvySpline> splines;
    private List<BasePileCom> piles;
    private CurvySpline targetSpline;
    private BasePileCom targetPile;

    public ForkliftTakeState(ForkliftCom f, List<CurvySpline> ss, List<BasePileCom> ps)
    {
        forklift = f;
        splines = ss;
        piles = ps;
        // splines needs at least one entry, and a second whenever the chosen pile is not piles[0],
        // since Enter then switches to splines[1].
        targetSpline = ss[0];
    }

    public override void Enter()
    {
        base.Enter();

        // The nearest unlocked pile, or null when none is.
        targetPile = GetNearestPile(piles);

        if (targetPile == null)
        {
            Debug.LogErrorFormat("no getpile {0}", piles.Count);
            forklift.Free();
            return;
        }


        if (targetPile != piles[0])
        {
            targetSpline = splines[1];
        }

        forklift.SetOnReachPointCb(OnReachPoint);
        Log($"currentNum {targetPile.val.currentNum}");

        forklift.MoveTo(targetSpline);
        // Unsubscribing first prevents a duplicate handler if the state is entered again; Exit
        // removes it.
        forklift.anim.OnAnimEvent -= OnAnimEvt;
        forklift.anim.OnAnimEvent += OnAnimEvt;
    }

    private BasePileCom GetNearestPile(List<BasePileCom> piles)
    {
        BasePileCom p = null;
        float min = 10000f;
        // -1 marks that no unlocked pile lies closer than 10000, which Enter treats as having no
        // target.
        int nearestIndex = -1;
        for (int i = 0; i < piles.Count; i++)
        {
            p = piles[i];
            if (p.isLock)
            {
                continue;
            }
            var d = Vector3.Distance(forklift.transform.position, p.transform.position);
            if (d < min)
            {
                min = d;
                nearestIndex = i;
            }
        }

        if (nearestIndex >= piles.Count)
        {
            Debug.LogErrorFormat("maxindex {0} count {1}", nearestIndex, piles.Count);
        }

        return nearestIndex < 0 ? null : piles[nearestIndex];
    }

    public void OnReachPoint(int id)
    {
        var currdis = forklift.GetSplineDistance();
        // Only a reach point within 2.5 of the spline end counts as arrival; a pile in locked
        // state gets no animation, so nothing loads.
        if (Mathf.Abs(targetSpline.Length - currdis) > STOP_DISTANCE)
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
                forklift.PlayTakeAnim();
            }
        }
    }

    private bool waitToTake = false;
    private int targetNum;

    /// <summary>
    /// Every take call sets the shown case count to num rather than adding to it.
    /// </summary>
    private void StartTakeCases()
    {
        waitToTake = false;

        // Each load is recorded three times: in targetNum, on the pile through BeTake, and as the
        // forklift's held and shown count.
        void take(int num)
        {
            targetNum = num;
            targetPile.BeTake(num);
            forklift.Take(num);
        }

        Log($"targetPile.val.currentNum {targetPile.val.currentNum}");
        var carried = forklift.GetCurrentCaseNum();
        // An empty pile loads nothing and sends the forklift straight to delivery.
        if (targetPile.val.currentNum == 0)
        {
            forklift.ToStop();
            take(0);
            forklift.Free();
            forklift.GoToGive();
            return;
        }

        // When the pile holds fewer cases than are already carried, what it holds is loaded.
        // Otherwise the load is min(pile, capacity): capacity 6 with pile 4 loads 4, and with pile
        // 10 loads 6.
        if (targetPile.val.currentNum < carried)
        {
            var num = targetPile.val.currentNum;
            Log($"take num {targetPile.val.currentNum} cap {num}");
            take(num);
        }
        else
        {
            int num = 0;
            if (targetPile.val.currentNum >= forklift.GetCapacity())
            {
                num = forklift.GetCapacity();
            }
            else
            {
                num = targetPile.val.currentNum;
            }

            take(num);
        }

        // In the test states the pile is emptied and the state becomes "stopramp", so later clicks
        // and triggers behave normally. The forklift then ends the return run in BaseStopState
        // instead of delivering.
        if (forklift.currentTestState == "runs" || forklift.currentTestState == "ramp" ||
            forklift.currentTestState == "goTakeRamp")
        {
            targetPile.val.currentNum = 0;
            var spline = targetSpline;

            void onFinish(BaseCarCom c)
            {
                c.SetState(new BaseStopState());
            }

            forklift.currentTestState = "stopramp";
            forklift.MoveTo(spline, null, null, onFinish);
            return;
        }

        // Back from the pile, the forklift is free to take again once it has given.
        void onLeftFinish(BaseCarCom c)
        {
            c.ChangeType(false);
            forklift.Free();
            forklift.GoToGive();
        }

        // ChangeType(false) runs before the return move and again in its finish callback.
        this.forklift.ChangeType(false);
        forklift.MoveTo(targetSpline, null, null, onLeftFinish);
    }

    private void OnAnimEvt(string evt)
    {
        if (evt == ForkliftCom.TAKE_ANIM_EVT)
        {
            StartTakeCases();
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

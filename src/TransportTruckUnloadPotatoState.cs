using FluffyUnderware.Curvy;
using UnityEngine;

public class TransportTruckUnloadPotatoState : BaseState
{
    public TransportTruckCom truck;

    private CurvySplineSegment enterPos;
    private CurvySpline spline;

    private bool isFinished;

    private float unloadTime;

    /// <summary>
    /// The potatoes the truck unloaded, which its clip's coins are for.
    /// </summary>
    private int load;

    public TransportTruckUnloadPotatoState(TransportTruckCom t, CurvySplineSegment p, CurvySpline spl)
    {
        truck = t;
        enterPos = p;
        spline = spl;
    }

    public override void Enter()
    {
        isFinished = false;

        // Clones the spline's parent to act as the follow target. It starts at the spline's first
        // point and faces enterPos.
        GameObject unloadFollow = GameObject.Instantiate(spline.transform.parent.gameObject);
        unloadFollow.transform.position = spline[0].transform.position;
        unloadFollow.transform.rotation = enterPos.transform.rotation;

        truck.followCar = unloadFollow;
        truck.onReachPointCb = OnReachPoint;
        truck.animCom.OnAnimEvent += OnAnimEvt;
    }

    public void StartMove()
    {
        truck.Spline = spline;
        truck.SplineCtrlCom.Spline = spline;
    }

    public override void Execute()
    {
        if (isFinished && Time.time - unloadTime >= TransportTruckCom.UNLOAD_POTATO_SEC)
        {
            truck.FindFreeFieldAndGo();
            return;
        }

        // A squared distance under 0.2 is about 0.45 units. This check repeats every frame, so
        // StartMove reassigns the spline again each time; it comes first, so that the pin below
        // holds the unload road's start, not the road the truck arrived on.
        if ((truck.followCar.transform.position - enterPos.Position).sqrMagnitude < 0.2f)
        {
            StartMove();
        }

        // Runs every frame: the start point stays pinned to enterPos while the body follows its
        // chase point 0.5 behind.
        truck.CONFIG_DIST_FOLLOW_TARGET = 0.5f;

        truck.Spline[0].globalPosition = enterPos.Position;

        truck.FollowChasingTarget();
    }

    void OnReachPoint(int id)
    {
        if (id == 4) //Point near exit
        {
            PlayUnloadAnim();
        }
    }

    private void PlayUnloadAnim()
    {
        // Set when the unload animation starts; the truck goes back UNLOAD_POTATO_SEC later.
        isFinished = true;
        unloadTime = Time.time;
        load = truck.model.currentPotatoNum;

        truck.GiveLoadToLine();

        truck.PlayUnloadAnim();
    }

    private void OnAnimEvt(string evt)
    {
        // Without a harvester both the count and the coin label are 0.
        int num = truck.targetHarvester == null ? 0 : load;
        int moneyFloor = truck.targetHarvester == null ? 0 : GAME_VALUE.GetCoinAddToPotatoFloor(truck.targetHarvester.idx, num);

        RectUI followCarText = truck.followCar.GetComponentInChildren<RectUI>(true);
        followCarText.gameObject.SetActive(true);

        followCarText.text3d.text = "+" + moneyFloor;
        AppEntry.Evt.FireEvent(Events.CreateRewards, new Reward { type = eRewardType.coin, num = moneyFloor });

        {
            // The factory animation runs only when num is at least NUM_INCOME_PER_FLOOR. Exactly
            // equal still gives one pass.
            int extraFloor = num - TransportTruckModel.NUM_INCOME_PER_FLOOR;

            if (extraFloor < 0) return;

            AnimCom factoryAnim = truck.currentField.factory.GetComponentInChildren<AnimCom>(true);

            // Integer division. With 12 extra and a spawn speed of 5, delay is 2, so there are 3
            // passes.
            int delay = extraFloor / GAME_VALUE.ANIMATION_BULLET_SPAWN_SPEED;

            for (int i = 0; i < delay + 1; i++) //For delay
            {
                AnimCom.AnimItem item = factoryAnim.GetAnim("sp_anim");

                item.t2.gameObject.SetActive(true);

                if(truck.currentField.factory.factoryCartPos !=null)
                truck.currentField.factory.factoryCartPos.gameObject.SetActive(true);

                // With UNLOAD_POTATO_SEC at 2, the first term is always 4. Each pass hides after 4
                // + (delay-1)*speed seconds; delay 0 or 1 gives 4 s.
                SupportBehavior.inst.AddCbAfter(Mathf.Max(TransportTruckCom.UNLOAD_POTATO_SEC * 2,
                TransportTruckCom.UNLOAD_POTATO_SEC / Mathf.Max(1, (delay))) + Mathf.Max(0, delay - 1) * GAME_VALUE. ANIMATION_BULLET_SPAWN_SPEED, () =>
                {
                    item.t2.gameObject.SetActive(false);

                    if(truck.currentField.factory.factoryCartPos !=null)
                    truck.currentField.factory.factoryCartPos.gameObject.SetActive(false);

                });
            }
        }
    }

    public override void Exit()
    {
        truck.animCom.OnAnimEvent -= OnAnimEvt;
        GameObject.Destroy(truck.followCar);
    }
}

/*
 * A truck's behaviour is a state object swapped into StateObj: each method below that builds a
 * TransportTruck*State replaces the current one. The shown states hook onReachPointCb so that
 * point events from the shared spline controller reach whichever state is current. The truck
 * cycles from waiting for a free spot in its field, to driving out on a field road, to unloading
 * at a warehouse place, and back again. The model holds the load: GiveLoadToLine passes it to a
 * line and PlayUnloadAnim clears it, so the hand-over must run first.
 */
using FluffyUnderware.Curvy;
using System;
using UnityEngine;

public class TransportTruckCom : BaseCarCom
{
    public const string UNLOAD_POTATO_EVT = "UnloadPotatoEvt";


    public const float NORMAL_SPEED = 7f;

    public const string UNLOAD_POTATO_ANIM = "transporttruck_unloadpotato_anim";

    public const float UNLOAD_POTATO_SEC = 2f;

    public TransportTruckModel model;

    public HarvesterCom targetHarvester;

    public PotatoFieldCom currentField;

    private float percent;

    public Action<Collider> onColliderStayCb;
    public Action<Collider> onColliderExitCb;
    public Action<int> onReachPointCb;

    public int currentFieldLineId;

    public GameObject bocketPotatos;

    public GameObject followCar;

    public AnimCom animCom;

    public string testCurrentState; 

    void Start()
    {
        //Init
        StateObj = new TransportTruckFindFreeFieldState(this);
    }

    protected override void Update()
    {
        base.Update();

        // Gives a readable name of the active state, refreshed each frame after the base update.
        testCurrentState = StateObj == null ? "idle" : StateObj.ToString();
    }

    public void Init(TransportTruckModel m)
    {
        model = m;
        // targetHarvester may be unset; in that case no harvester is told about this truck.
        if (targetHarvester != null)
        {
            targetHarvester.currentTruck = this;
        }

        // Start sets the same state, so calling Init after Start replaces that state with a fresh
        // one.
        StateObj = new TransportTruckFindFreeFieldState(this);
    }

    /// <summary>
    /// The id goes to the two-argument overload, whose body matches the one-argument version: the
    /// truck enters on the field's first road, liners[0].
    /// </summary>
    public void ChasingHarvester(int id)
    {
        SplineCtrlCom.Spline = Spline;

        SetFieldAndGoToEnterPos(targetHarvester.@field, id);
    }

    public void UnloadPotatos(CurvySplineSegment p, CurvySpline spl)
    {

        StateObj = new TransportTruckUnloadPotatoState(this, p, spl);
    }

    /// <summary>
    /// The truck leaves its unload place, which is free again, and drives the road it came in on
    /// back to its field for the next load.
    /// </summary>
    public void FindFreeFieldAndGo()
    {
        // placeIndex was stored on the child WarehouseTriggerCom by
        // TransportTruckGoOutFieldState.ArriveEnd, and it is freed on currentField before the
        // truck leaves.
        currentField.FreeExitPos(GetComponentInChildren<WarehouseTriggerCom>().placeIndex);
        // currentFieldLineId was stored by GoToUnloadPotato, so the truck returns on the same
        // field road it used to leave.
        SplineCtrlCom.Spline = currentField.liners[currentFieldLineId].Spline;
        StateObj = new TransportTruckFindFreeFieldState(this);
    }

    /// <summary>
    /// The load goes to the first machine of the truck's line, the one that takes unwashed
    /// potatoes, as an out pile sends on; with no load nothing goes.
    /// </summary>
    public void GiveLoadToLine()
    {
        // A zero or negative load returns here. PlayUnloadAnim zeroes the count after this call,
        // so a repeated unload passes nothing.
        if (model.currentPotatoNum <= 0)
        {
            return;
        }
        LineCom line = Managers.level.GetLineById(model.line);
        // If there is no line or no machine that takes UnWashed, target is null and nothing is
        // received, but PlayUnloadAnim still zeroes the count.
        MachineCom first = line == null ? null : line.machines.Find(m => m.model.data.InPropType == (int)ePropId.UnWashed);
        ReceiverCom target = first == null ? null : first.GetCurrentMesh();
        if (target != null && target.CanReceive())
        {
            target.SetReceiveResNum(ePropId.UnWashed);
            target.Receive(model.currentPotatoNum, transform.position);
        }
    }

    public void GoToUnloadPotato(int lineId)
    {
        currentFieldLineId = lineId;

        // The road the truck came in on, which TransportTruckGoOutFieldState.Enter sets again: the
        // chase point keeps going along it.
        Spline = currentField.liners[lineId].Spline;

        SplineCtrlCom.Spline = Spline;

        StateObj = new TransportTruckGoOutFieldState(this, lineId);
    }

    public void SetFieldAndGoToEnterPos(PotatoFieldCom field)
    {
        currentField = field;

        CurvySpline spline = field.liners[0].Spline;

        SplineCtrlCom.Spline = spline;

        StateObj = new TransportTruckFindFreeFieldState(this);
    }

    public void SetFieldAndGoToEnterPos(PotatoFieldCom field, int id)
    {
        currentField = field;

        CurvySpline spline = field.liners[0].Spline;

        SplineCtrlCom.Spline = spline;

        StateObj = new TransportTruckFindFreeFieldState(this);
    }

    public override void OnReachPoint(int id)
    {
        if (onReachPointCb != null)
            onReachPointCb(id);
    }

    public void SetPercent(float p)
    {
        percent = p;
    }

    public override float GetNormalSpeed()
    {
        return NORMAL_SPEED;
    }

    public float GetPercent()
    {
        return percent;
    }

    public bool IsPotatoFull()
    {
        if (targetHarvester == null)
        {
            return false;
        }

        // The truck counts as full one short of the maximum: with maxPotatoNum 10, a count of 9
        // already returns true.
        return targetHarvester.harvesterModel.currentPotatoNum >= targetHarvester.harvesterModel.maxPotatoNum - 1;
    }


    private void OnTriggerStay(Collider other)
    {
        if (onColliderStayCb != null)
            onColliderStayCb(other);
    }

    private void OnTriggerExit(Collider other)
    {
        if (onColliderExitCb != null)
            onColliderExitCb(other);
    }

    public void PlayUnloadAnim()
    {
        animCom.PlayAnim(UNLOAD_POTATO_ANIM);

        // The count is cleared here, so GiveLoadToLine has to read it before this call.
        model.currentPotatoNum = 0;
    }

    public override void OnClick()
    {
    }

    public int GetId()
    {
        return model.id;
    }
}

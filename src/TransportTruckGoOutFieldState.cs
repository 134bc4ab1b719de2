/*
 * A state that drives the truck out of its field along the road it used, then, at control point 5,
 * reroutes it onto its own copy of the warehouse exit road. That copy ends at an unload place
 * taken from the front of the field's bossTruckIds list. The place index is stored on the truck's
 * WarehouseTriggerCom so that TransportTruckCom.FindFreeFieldAndGo can free it later. Exit
 * destroys the copied road.
 */
using FluffyUnderware.Curvy;
using UnityEngine;

public class TransportTruckGoOutFieldState : BaseState
{
    private TransportTruckCom truck;

    private CurvySpline exitSpline;

    private int lastDrivedLineId;

    public TransportTruckGoOutFieldState(TransportTruckCom t, int lineId)
    {
        truck = t;
        lastDrivedLineId = lineId;
    }

    public override void Enter()
    {
        truck.onReachPointCb = OnReachPoint;
        truck.Spline = truck.currentField.liners[lastDrivedLineId].Spline;

        truck.SplineCtrlCom.Spline = truck.Spline;
    }

    void OnReachPoint(int id)
    {
        if (id == 5) //Point near exit
        {
            ArriveEnd();
        }
    }

    private void ArriveEnd()
    {
        {
            // bossTruckIds must hold at least one entry here; an empty list throws on index 0.
            int posId = truck.currentField.bossTruckIds[0];

            truck.currentField.bossTruckIds.RemoveAt(0);

            WarehouseCom ware = truck.currentField.GetComponentInChildren<WarehouseCom>();

            // The truck's own copy of the shared exit road, so pinning its end moves no other
            // truck's.
            exitSpline = Object.Instantiate(ware.exitTruckSpl, ware.exitTruckSpl.transform.parent);
            truck.Spline = exitSpline;

            truck.SplineCtrlCom.Spline = truck.Spline;

            truck.GetComponentInChildren<WarehouseTriggerCom>().warehouse = ware;
            // The place stays the truck's until it leaves it (TransportTruckCom.FindFreeFieldAndGo).
            truck.GetComponentInChildren<WarehouseTriggerCom>().placeIndex = posId;

            // Control points 2 and 3 are both moved onto the unload place, so the road ends there
            // at that place's rotation; the exit spline needs at least four points.
            truck.Spline[2].globalPosition = ware.unloadPlaces[posId].truckPosCom.t.position;
            truck.Spline[3].globalPosition = ware.unloadPlaces[posId].truckPosCom.t.position;


            truck.Spline[2].globalOrientation = ware.unloadPlaces[posId].truckPosCom.t.rotation;
            truck.Spline[3].globalOrientation = ware.unloadPlaces[posId].truckPosCom.t.rotation;

            truck.SplineCtrlCom.Spline[1].LocalRotation = Quaternion.Euler (new Vector3(0,-54,0));

            Debug.Log("CHANGEEEE EXIT POSSSS TRUCK");
        }
    }

    public override void Execute()
    {
        truck.FollowChasingTarget();
    }

    public override void Exit()
    {
        // exitSpline stays null if point 5 was never reached, and then nothing is destroyed.
        if (exitSpline != null)
            Object.Destroy(exitSpline.gameObject);
    }
}

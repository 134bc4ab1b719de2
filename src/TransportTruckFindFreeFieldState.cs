using FluffyUnderware.Curvy;
using UnityEngine;

public class TransportTruckFindFreeFieldState : BaseState
{
    private TransportTruckCom truck;

    private PotatoFieldCom targetField;

    private CurvySpline enterSpline;

    private bool startEnterField;

    public TransportTruckFindFreeFieldState(TransportTruckCom t)
    {
        truck = t;
    }

    public override void Enter()
    {
        startEnterField = false;

        //Hack
        //Thannsport straigh to comapny
        if (truck.currentField.id == GAME_VALUE.BOSS_FIELD_ID)
        {
            CurvySpline fieldSpline = truck.GetComponent<WarehouseTriggerCom>().warehouse.positionTruckDrive;

            truck.GetComponent<WarehouseTriggerCom>().TakeAllObj();

            truck.SplineCtrlCom.Spline = fieldSpline;
            truck.Spline = fieldSpline;

            // At the drive's end the truck comes back and drives it again with its next load.
            truck.onReachPointCb = id =>
            {
                if (id == fieldSpline.ControlPointCount - 1)
                {
                    truck.SplineCtrlCom.Spline = null;
                    truck.StateObj = new TransportTruckFindFreeFieldState(truck);
                }
            };

            return;
        }

        truck.onReachPointCb = OnReachPoint;
        truck.Spline = truck.SplineCtrlCom.Spline;

        // Keeps the model 0.07 lower. Execute applies the same offset to every target position.
        truck.animCom.transform.localPosition = new Vector3(0, -0.07f, 0);
    }

    public override void Execute()
    {
        Vector3 finalPos;

        float percent = truck.GetPercent();

        Vector3 posSp = truck.Spline.Interpolate(percent);

        // Held at the enter point: asks again each frame for a free exit place.
        if (!truck.SplineCtrlCom.enabled)
        {
            OnReachPoint(truck.currentField.truckEnterPos.indexInCurve);
        }

        if (startEnterField)
        {
            // Each frame closes 5*dt of the gap, about 8% at 60 fps, so the motion eases in.
            truck.transform.localPosition = Vector3.Lerp(truck.transform.localPosition,
                truck.currentField.truckEnterPos.localPosition, 5f * Time.deltaTime);

            finalPos = truck.currentField.truckEnterPos.localPosition + new Vector3(0, -0.07f, 0);

            // A squared distance under 1 means within 1 unit, so the truck hands over to the exit
            // state.
            if ((finalPos - truck.transform.localPosition).sqrMagnitude < 1f)
            {
                truck.GoToUnloadPotato(truck.currentField.liners.FindIndex(l => l.Spline == truck.Spline));
            }
        }
        else
        {
            finalPos = posSp + new Vector3(0, -0.07f, 0);

            truck.transform.localPosition = Vector3.Lerp(truck.transform.localPosition, finalPos, 5f * Time.deltaTime);
        }
    }

    void OnReachPoint(int id)
    {
        if (id == truck.currentField.truckEnterPos.indexInCurve)
        {
            int targetExitPosIndex = truck.currentField.GetFreeExitPosIndex(truck);
            // -1 means no free exit spot. The chase point holds there and the truck faces it until
            // Execute finds one.
            truck.SplineCtrlCom.enabled = targetExitPosIndex != -1;
            if (targetExitPosIndex != -1)
            {
                startEnterField = true;

                // The harvester unloads only after a spot is reserved for this truck, into it.
                truck.targetHarvester.currentTruck = truck;
                truck.targetHarvester.UnloadPotato();
            }
            else
            {
                //Wait until has empty pose
                truck.LookChasingTarget();
            }
        }
    }

    public override void Exit()
    {
    }
}

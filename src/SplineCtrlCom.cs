using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// The point a car chases: it runs its Spline from the start at the car's speed, tells the car how
/// far along it is (SetPercent on a transport truck) and each control point it passes
/// (OnReachPoint). A new spline starts it over; the same one keeps it going.
/// </summary>
public class SplineCtrlCom : MonoBehaviour
{
	public BaseCarCom car;

	private CurvySpline spline;

	private float distance;

	public CurvySpline Spline
	{
		get
		{
			return spline;
		}
		set
		{
			if (spline == value)
			{
				return;
			}
			spline = value;
			distance = 0f;
		}
	}

	private void Update()
	{
		if (spline == null || car == null)
		{
			return;
		}
		float length = spline.Length;
		float from = distance;
		distance = Mathf.Min(length, distance + car.GetNormalSpeed() * Time.deltaTime);
		transform.position = spline.transform.TransformPoint(spline.InterpolateByDistance(distance));
		TransportTruckCom truck = car as TransportTruckCom;
		if (truck != null)
		{
			truck.SetPercent(spline.DistanceToTF(distance));
		}
		for (int i = 0; i < spline.ControlPointCount; i++)
		{
			float d = spline.DistanceAt(i);
			if (d > from && d <= distance)
			{
				car.OnReachPoint(i);
			}
		}
	}
}

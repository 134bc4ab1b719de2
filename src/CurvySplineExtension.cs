using System;
using System.Collections;
using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// Moving objects along a spline and finding the spline's point nearest to one.
/// </summary>
public static class CurvySplineExtension
{
	/// <summary>
	/// A coroutine: puts go on the spline at control point index, then carries it along to the
	/// end at speed units a second, offset and turned as given, and calls onEnd there.
	/// </summary>
	public static IEnumerator InsertGoAndFollowAt(this CurvySpline spline, int index, GameObject go, Action onEnd, float speed, Vector3 offset, Quaternion rotation)
	{
		float distance = spline.TFToDistance(spline.GetNearestPointTF(spline.transform.GetChild(index).localPosition));
		float length = spline.Length;
		while (true)
		{
			go.transform.position = spline.transform.TransformPoint(spline.InterpolateByDistance(distance)) + offset;
			go.transform.rotation = rotation;
			if (distance >= length)
			{
				break;
			}
			yield return null;
			distance = Mathf.Min(length, distance + speed * Time.deltaTime);
		}
		onEnd?.Invoke();
	}

	public static Vector3 GetPositionClosestTo(this CurvySpline spline, Vector3 position)
	{
		float tf = spline.GetNearestPointTF(spline.transform.InverseTransformPoint(position));
		return spline.transform.TransformPoint(spline.Interpolate(tf));
	}
}

using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// A vehicle that runs a spline of the scene's spline groups (cms): Go drives it from the start,
/// reporting each control point it passes. slots are the places its load is shown.
/// </summary>
public class CurvySplineRunerCom : BaseCarCom
{
	public List<GameObject> slots = new List<GameObject>();

	public CurvyMgrCom cms
	{
		get { return CurvyMgrCom.Instance; }
	}

	public void Go(CurvySpline spline)
	{
		MoveTo(spline);
	}
}

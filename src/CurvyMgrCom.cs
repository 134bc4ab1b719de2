using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// The scene's spline groups: the order truck's and the delivery van's.
/// </summary>
public class CurvyMgrCom : MonoBehaviour
{
	public static CurvyMgrCom Instance;

	public CurvySplineGroup orderTruckRelated;

	public CurvySplineGroup vanSplineGroup;

	private void Awake()
	{
		Instance = this;
	}
}

public class CurvySplineGroup : MonoBehaviour
{
	public List<CurvySpline> Splines = new List<CurvySpline>();
}

using System;
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// A vehicle that runs a spline of the scene's spline groups (cms): Go or Init drives it from the
/// start, reporting each control point it passes; pathes name the events of each point. A run ends
/// at the spline's end or when onStop is called: ArrivedEndEvent is raised and lastDistance keeps
/// where it stopped; a run that starts after such a stop raises AfterStartEvent.
/// </summary>
public class CurvySplineRunerCom : BaseCarCom
{
	public List<GameObject> slots = new List<GameObject>();

	public List<PathEvents> pathes = new List<PathEvents>();

	public Transform splineRoot;

	public bool reverse;

	public float? lastDistance;

	public Rigidbody rigidBody;

	public Transform carAstarNode;

	public Transform carAstarEnd;

	/// <summary>
	/// The wheels' steer angle and how fast they turn to it.
	/// </summary>
	public float steerAngle;

	public float steerSpeed;

	protected int _curSplineId;

	private float speed = 5f;

	public event Action AfterStartEvent;

	public event Action ArrivedEndEvent;

	public CurvyMgrCom cms
	{
		get { return CurvyMgrCom.Instance; }
	}

	protected virtual void Start()
	{
	}

	public void Go(CurvySpline spline)
	{
		MoveTo(spline);
	}

	public override float GetNormalSpeed()
	{
		return speed;
	}

	/// <summary>
	/// Drives path at speed (backward when reverse).
	/// </summary>
	public void Init(CurvySpline path, float speed, bool reverse, bool loop, int splineId, bool fromEnd)
	{
		this.speed = speed;
		if (this.reverse != reverse)
		{
			ChangeType(!reverse);
		}
		this.reverse = reverse;
		_curSplineId = splineId;
		MoveTo(path, null, null, c => onStop(_curSplineId));
		if (lastDistance != null && AfterStartEvent != null)
		{
			AfterStartEvent();
		}
	}

	public void SetSteerAngle(int pointId, float angle, float speed, bool start = false)
	{
		steerAngle = angle;
		steerSpeed = speed;
	}

	public void SetIsDriving(bool driving)
	{
		if (!driving)
		{
			ToStop();
		}
	}

	protected void onStop(int splineId)
	{
		SetIsDriving(false);
		lastDistance = GetSplineDistance();
		if (ArrivedEndEvent != null)
		{
			ArrivedEndEvent();
		}
	}
}

/// <summary>
/// The event names of one control point of a path.
/// </summary>
[Serializable]
public class PathEvents
{
	public string[] eventNames = new string[0];
}

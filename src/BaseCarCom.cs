using System;
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// A vehicle of the chapter scene. It drives along a spline at GetNormalSpeed, forward or, after
/// ChangeType, backward; passing a control point calls OnReachPoint with the point's index, and the
/// end of the spline calls the move's finish callback. Its state (SetState) is entered, run each
/// frame and exited in turn.
/// </summary>
public class BaseCarCom : BaseObjectCom
{
	public int id;

	public Transform visual;

	public CarValue val = new CarValue();

	/// <summary>
	/// What the car carries on it.
	/// </summary>
	public List<GameObject> AddedList = new List<GameObject>();

	private BaseState state;

	/// <summary>
	/// The spline the car drives now, the point it chases along it, and how close it keeps to
	/// that point.
	/// </summary>
	public CurvySpline Spline;

	public float CONFIG_DIST_FOLLOW_TARGET = 1f;

	[SerializeField]
	private SplineCtrlCom splineCtrl;

	public SplineCtrlCom SplineCtrlCom
	{
		get
		{
			if (splineCtrl != null)
			{
				splineCtrl.car = this;
			}
			return splineCtrl;
		}
		set
		{
			splineCtrl = value;
		}
	}

	/// <summary>
	/// The car's state: setting it exits the old one and enters the new one.
	/// </summary>
	public BaseState StateObj
	{
		get { return state; }
		set { SetState(value); }
	}

	public void LookChasingTarget()
	{
		transform.LookAt(SplineCtrlCom.transform);
	}

	/// <summary>
	/// The body keeps CONFIG_DIST_FOLLOW_TARGET from the point it chases, facing it.
	/// </summary>
	public void FollowChasingTarget()
	{
		Vector3 target = SplineCtrlCom.transform.position;
		transform.position = target + (transform.position - target).normalized * CONFIG_DIST_FOLLOW_TARGET;
		LookChasingTarget();
	}

	private bool unlocked;

	private bool backward;

	private CurvySpline spline;

	private float distance;

	private bool moving;

	private Action<int> onReachPointCb;

	private Action<BaseCarCom> onFinish;

	protected override void Update()
	{
		if (state != null)
		{
			state.Execute();
		}
		if (!moving)
		{
			return;
		}
		float length = spline.Length;
		float from = distance;
		distance = Mathf.Clamp(distance + (backward ? -1f : 1f) * GetNormalSpeed() * Time.deltaTime, 0f, length);
		transform.position = spline.transform.TransformPoint(spline.InterpolateByDistance(distance));
		for (int k = 0; k < spline.ControlPointCount; k++)
		{
			int i = backward ? spline.ControlPointCount - 1 - k : k;
			float d = spline.DistanceAt(i);
			if (backward ? (d < from && d >= distance) : (d > from && d <= distance))
			{
				OnReachPoint(i);
			}
		}
		if (moving && (backward ? distance <= 0f : distance >= length))
		{
			moving = false;
			Action<BaseCarCom> finish = onFinish;
			onFinish = null;
			if (finish != null)
			{
				finish(this);
			}
		}
	}

	public virtual void OnReachPoint(int id)
	{
		if (onReachPointCb != null)
		{
			onReachPointCb(id);
		}
	}

	public virtual float GetNormalSpeed()
	{
		return 5f;
	}

	protected virtual void OnDestroy()
	{
	}

	public virtual void SetUnlock(bool unlock)
	{
		unlocked = unlock;
	}

	public virtual bool IsUnlocked()
	{
		return unlocked;
	}

	public void SetState(BaseState s)
	{
		if (state != null)
		{
			state.Exit();
		}
		state = s;
		if (state != null)
		{
			state.Enter();
		}
	}

	public BaseState GetState()
	{
		return state;
	}

	public void MoveTo(CurvySpline s)
	{
		MoveTo(s, null, null, null);
	}

	/// <summary>
	/// Drives the spline from its start (from its end when backward); onStart runs now, onReach
	/// replaces the point callback when given, onFinish runs at the other end.
	/// </summary>
	public void MoveTo(CurvySpline s, Action<BaseCarCom> onStart, Action<int> onReach, Action<BaseCarCom> onFinish)
	{
		spline = s;
		distance = backward ? s.Length : 0f;
		transform.position = s.transform.TransformPoint(s.InterpolateByDistance(distance));
		moving = true;
		if (onReach != null)
		{
			onReachPointCb = onReach;
		}
		this.onFinish = onFinish;
		if (onStart != null)
		{
			onStart(this);
		}
	}

	public float GetSplineDistance()
	{
		return distance;
	}

	public void SetOnReachPointCb(Action<int> cb)
	{
		onReachPointCb = cb;
	}

	/// <summary>
	/// The car is free for new work: what it had claimed is released.
	/// </summary>
	public void Free()
	{
		val.Free();
	}

	public void ToStop()
	{
		moving = false;
	}

	/// <summary>
	/// Switches the way the car drives its splines, forward or backward: each call switches, the
	/// flag is not read.
	/// </summary>
	public void ChangeType(bool forward)
	{
		backward = !backward;
	}
}

/// <summary>
/// What a car holds and which kinds of work it has claimed (0 taking, 1 giving).
/// </summary>
public class CarValue
{
	public int currentHold;

	private readonly HashSet<int> occupied = new HashSet<int>();

	public bool IsOccupied(int kind)
	{
		return occupied.Contains(kind);
	}

	public void Occupy(int kind)
	{
		occupied.Add(kind);
	}

	public void Free()
	{
		occupied.Clear();
	}
}

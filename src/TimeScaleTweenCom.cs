/*
 * Eases Time.timeScale down toward targetSpd on one persistent object made by ChangeTimeScale.
 * Once the target is reached and 2 unscaled seconds have passed since Start, it sets the slowdown
 * volume, destroys itself and runs the callback.
 */
using System;
using UnityEngine;

public class TimeScaleTweenCom : MonoBehaviour
{
	public static TimeScaleTweenCom inst;

	public float targetSpd;

	public float scaleSpd;

	public Action callback;

	private static float startTime;

	private void Start()
	{
		startTime = Time.unscaledTime;
	}

	private void Update()
	{
		if (Time.timeScale > targetSpd)
		{
			// The step is per frame, not per second: at scaleSpd 1 it drops 0.005, so going from 1
			// to 0.5 takes 100 frames.
			Time.timeScale -= scaleSpd * 0.005f;
		}
		else
		{
			Time.timeScale = targetSpd;
			// Unscaled time, so these 2 seconds also pass at a target of 0.
			if (!(Time.unscaledTime - startTime > 2f))
			{
				return;
			}
			if (targetSpd < 0.5f)
			{
				// At a target of 0.2, the volume is 0.8.
				Mgr.audioMgr.SlowDown.volume = 1f - targetSpd;
			}
			else
			{
				Mgr.audioMgr.SlowDown.volume = 0f;
			}
			Dispose();
			if (callback != null)
			{
				if (targetSpd == 0f)
				{
					callback();
					Time.timeScale = 1.5f;
				}
				else
				{
					callback();
				}
			}
			callback = null;
		}
	}

	public static void ChangeTimeScale(float tgtScale, float speed, Action cb)
	{
		if (inst == null)
		{
			inst = new GameObject("BulletTimeCom").AddComponent<TimeScaleTweenCom>();
			GameObject.DontDestroyOnLoad(inst.gameObject);
		}
		inst.targetSpd = tgtScale;
		inst.scaleSpd = speed;
		// startTime is set only in Start, so a second call while a tween runs keeps the first
		// timer.
		if (speed <= 0f)
		{
			inst.scaleSpd = 0.01f;
		}
		inst.callback = cb;
	}

	public static void Dispose()
	{
		if (inst != null)
		{
			UnityEngine.Object.Destroy(inst.gameObject);
			inst = null;
		}
		Mgr.audioMgr.SlowDown.volume = 0f;
	}

	public static bool IsTimeScaleing()
	{
		return inst != null;
	}
}

using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Runs its object's tasks in the order they were inserted, each when it is due (at once, or after
/// its delay), unless it is to be skipped by then. commonTask holds the moves a task may start.
/// </summary>
public class TaskCCom : MonoBehaviour
{
	public CommonTask commonTask;

	private readonly Queue<KeyValuePair<float, STask>> tasks = new Queue<KeyValuePair<float, STask>>();

	private void Awake()
	{
		commonTask = new CommonTask(transform);
	}

	public void Insert(STask task)
	{
		Insert(task, 0f);
	}

	public void Insert(STask task, float delay)
	{
		tasks.Enqueue(new KeyValuePair<float, STask>(Time.time + delay, task));
	}

	private void Update()
	{
		while (tasks.Count > 0 && tasks.Peek().Key <= Time.time)
		{
			STask task = tasks.Dequeue().Value;
			if (!task.skip())
			{
				task.run();
			}
		}
	}
}

/// <summary>
/// A task: what it does, and when it is to be skipped instead.
/// </summary>
public class STask
{
	public readonly Action run;

	public readonly Func<bool> skip;

	public STask(Action run, Func<bool> skip)
	{
		this.run = run;
		this.skip = skip;
	}
}

public class CommonTask
{
	private readonly Transform owner;

	public CommonTask(Transform owner)
	{
		this.owner = owner;
	}

	/// <summary>
	/// Moves the owner from one world point to another over sec seconds, then calls cb.
	/// </summary>
	public void AnimMove(Vector3 from, Vector3 to, float sec, Ease ease, Action cb)
	{
		owner.position = from;
		owner.DOMove(to, sec).SetEase(ease).OnComplete(() => cb());
	}

	/// <summary>
	/// Moves the owner to a point raised by y, over sec seconds, then calls cb.
	/// </summary>
	public void AnimMove_YOnly(Vector3 to, float y, float sec, Ease ease, Action cb)
	{
		owner.DOMove(new Vector3(to.x, to.y + y, to.z), sec).SetEase(ease).OnComplete(() => cb());
	}
}

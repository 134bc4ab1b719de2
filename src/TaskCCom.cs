using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Runs its object's tasks one after another: a task starts when the one before it is done.
/// commonTask holds the moves a task may start.
/// </summary>
public class TaskCCom : MonoBehaviour
{
	public CommonTask commonTask;

	private readonly Queue<STask> tasks = new Queue<STask>();

	private STask current;

	private void Awake()
	{
		commonTask = new CommonTask(transform);
	}

	public void Insert(STask task)
	{
		tasks.Enqueue(task);
	}

	private void Update()
	{
		if (current != null && current.isDone())
		{
			current = null;
		}
		if (current == null && tasks.Count > 0)
		{
			current = tasks.Dequeue();
			current.start();
		}
	}
}

/// <summary>
/// A task: what starts it, and when it is done.
/// </summary>
public class STask
{
	public readonly Action start;

	public readonly Func<bool> isDone;

	public STask(Action start, Func<bool> isDone)
	{
		this.start = start;
		this.isDone = isDone;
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
}

/*
 * Provides a lazily created hidden object that runs registered callbacks from Unity's Update,
 * FixedUpdate and LateUpdate. It also advances timed tasks by scaled or unscaled frame time. The
 * static methods reach the lists through inst, so the object is created on first use; once quit
 * starts, inst returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SupportBehavior : MonoBehaviour
{
	public static SupportBehavior inst
	{
		get
		{
			if (SupportBehavior.appDestroyed)
			{
				SupportBehavior.m_inst = null;
				return null;
			}
			if (SupportBehavior.m_inst == null)
			{
				// Awake runs inside AddComponent, so the lists exist before inst returns the new
				// component.
				SupportBehavior.m_inst = new GameObject("SupportBehavior")
				{
					hideFlags = HideFlags.DontSave
				}.AddComponent<SupportBehavior>();
			}
			return SupportBehavior.m_inst;
		}
	}

	private void Awake()
	{
		this.m_onUpdate = new List<Action>();
		this.m_onFixedUpdate = new List<Action>();
		this.m_onLateUpdate = new List<Action>();
		this.m_cbs = new List<SupportTask>();
		this.m_tmpList = new List<Action>();
	}

	public static void AddUpdateAction(Action cb)
	{
		// Delegates compare by method and target, so registering the same method of the same
		// object again is ignored.
		if (SupportBehavior.inst.m_onUpdate.Contains(cb))
		{
			return;
		}
		SupportBehavior.inst.m_onUpdate.Add(cb);
		SupportBehavior.inst.RefreshUpdateList(SupportBehavior.inst.m_onUpdate);
	}

	public static void RemoveUpdateAction(Action cb)
	{
		SupportBehavior.inst.m_onUpdate.Remove(cb);
		SupportBehavior.inst.RefreshUpdateList(SupportBehavior.inst.m_onUpdate);
	}

	public static void AddFixedUpdateAction(Action cb)
	{
		if (SupportBehavior.inst.m_onFixedUpdate.Contains(cb))
		{
			return;
		}
		SupportBehavior.inst.m_onFixedUpdate.Add(cb);
	}

	public static void RemoveFixedUpdateAction(Action cb)
	{
		SupportBehavior.inst.m_onFixedUpdate.Remove(cb);
	}

	public static void AddLateUpdateAction(Action cb)
	{
		if (SupportBehavior.inst.m_onLateUpdate.Contains(cb))
		{
			return;
		}
		SupportBehavior.inst.m_onLateUpdate.Add(cb);
	}

	public static void RemoveLateUpdateAction(Action cb)
	{
		SupportBehavior.inst.m_onLateUpdate.Remove(cb);
	}

	/// <summary>
	/// Copies the list out and back in; contents and order stay as they were.
	/// </summary>
	private void RefreshUpdateList(List<Action> callbacks)
	{
		this.m_tmpList.Clear();
		foreach (Action item in callbacks)
		{
			this.m_tmpList.Add(item);
		}
		callbacks.Clear();
		foreach (Action item2 in this.m_tmpList)
		{
			callbacks.Add(item2);
		}
	}

	private void HandleCbIfUntimescale(bool isUnTimescale)
	{
		// Walking from the end lets RemoveAt drop finished tasks without skipping the next one.
		for (int i = this.m_cbs.Count - 1; i >= 0; i--)
		{
			if (this.m_cbs[i].unscaleTime == isUnTimescale)
			{
				this.m_cbs[i].Update(isUnTimescale ? Time.unscaledDeltaTime : Time.deltaTime);
				if (this.m_cbs[i].done)
				{
					this.m_cbs.RemoveAt(i);
				}
			}
		}
	}

	private void Update()
	{
		// Scaled tasks run before unscaled ones, and both run before the plain update actions.
		this.HandleCbIfUntimescale(false);
		this.HandleCbIfUntimescale(true);
		// Actions must not add or remove update actions while this loop runs, because changing a
		// List during foreach throws.
		foreach (Action action in this.m_onUpdate)
		{
			action();
		}
	}

	private void FixedUpdate()
	{
		foreach (Action action in this.m_onFixedUpdate)
		{
			action();
		}
	}

	private void LateUpdate()
	{
		foreach (Action action in this.m_onLateUpdate)
		{
			action();
		}
	}

	/// <summary>
	/// The task gets s seconds and, with unscaleTime, is advanced by unscaled rather than scaled
	/// delta time.
	/// </summary>
	public void AddCbAfter(float s, Action cb, bool unscaleTime = false)
	{
		this.m_cbs.Add(new SupportTask(cb, s, unscaleTime));
	}

	public void RemoveCb(Action cb)
	{
		this.m_cbs.RemoveCb(cb);
	}

	public static void StaticRemoveCb(Action cb)
	{
		SupportBehavior.inst.RemoveCb(cb);
	}

	private void OnDestroy()
	{
	}

	private void OnApplicationQuit()
	{
		// The flag is static and never cleared, so inst returns null for the rest of the run.
		SupportBehavior.appDestroyed = true;
	}

	private static SupportBehavior m_inst;

	private static bool appDestroyed;

	public List<Action> m_onUpdate;

	public List<Action> m_onFixedUpdate;

	public List<Action> m_onLateUpdate;

	public List<SupportTask> m_cbs;

	private List<Action> m_tmpList;
}

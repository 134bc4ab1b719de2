using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// A potato field of the chapter: the lines trucks drive in it, the point where a truck turns in,
/// the exit places trucks reserve until they leave them (each reservation also queues that place
/// as the truck's unload place at the warehouse, bossTruckIds) and the field's factory.
/// </summary>
public class PotatoFieldCom : BaseObjectCom
{
	public int id;

	public List<FieldLiner> liners = new List<FieldLiner>();

	public FieldEnterPos truckEnterPos;

	public int exitPosCount;

	public List<int> bossTruckIds = new List<int>();

	public FactoryCom factory;

	private readonly Dictionary<int, TransportTruckCom> reserved = new Dictionary<int, TransportTruckCom>();

	public PotatoFieldModel model;

	/// <summary>
	/// The field takes its saved model and id, and hands its harvester model to the harvester that
	/// works it.
	/// </summary>
	public void Init(PotatoFieldModel m)
	{
		model = m;
		id = m.GetId();
		hasUnlocked = m.IsUnlocked();
		foreach (HarvesterCom harvester in FindObjectsOfType<HarvesterCom>())
		{
			if (harvester.@field == this)
			{
				harvester.Init(m.harvester, this);
			}
		}
	}

	public void InitEvts()
	{
		AppEntry.Evt.AddListener(Events.OnFieldUnlocked, OnFieldUnlocked);
	}

	public void DestroyEvents()
	{
		AppEntry.Evt.RemoveListener(Events.OnFieldUnlocked, OnFieldUnlocked);
	}

	/// <summary>
	/// args[0] is the unlocked field's id.
	/// </summary>
	private void OnFieldUnlocked(object[] args)
	{
		if ((int)args[0] == id)
		{
			model.SetUnlocked(true);
			hasUnlocked = true;
		}
	}

	/// <summary>
	/// The first free exit place, now the truck's; -1 when every one is taken.
	/// </summary>
	public int GetFreeExitPosIndex(TransportTruckCom truck)
	{
		for (int i = 0; i < exitPosCount; i++)
		{
			if (!reserved.ContainsKey(i))
			{
				reserved[i] = truck;
				bossTruckIds.Add(i);
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// The truck has left the exit place: it is free again.
	/// </summary>
	public void FreeExitPos(int index)
	{
		reserved.Remove(index);
	}
}

[System.Serializable]
public class FieldLiner
{
	public CurvySpline Spline;
}

/// <summary>
/// The point where trucks turn into the field: its place, and the index of the control point of
/// the road where they do.
/// </summary>
public class FieldEnterPos : MonoBehaviour
{
	public int indexInCurve;

	public Vector3 localPosition
	{
		get { return transform.localPosition; }
	}
}

/// <summary>
/// A field's factory: the cart that shows while potatoes come in.
/// </summary>
public class FactoryCom : MonoBehaviour
{
	public Transform factoryCartPos;
}

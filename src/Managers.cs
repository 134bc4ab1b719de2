using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The chapter scene's services that have no other home in the game: the camera that follows a
/// tapped object, the production lines by day, the replay flag, the guide flag, the backend
/// event queue, the packed-box collection and the stage. Events, sound, screens, analytics, the save and the tables are AppEntry.Evt,
/// Mgr.audioMgr, Mgr.uiMgr, Mgr.analyMgr, DataStatic and Mgr.protoMgr.
/// </summary>
public static class Managers
{
	public static readonly CameraService camera = new CameraService();

	public static readonly LevelService level = new LevelService();

	public static readonly GameDailyService gameDaily = new GameDailyService();

	public static readonly GuideService guide = new GuideService();

	public static readonly BackendEventService backendEvt = new BackendEventService();

	public static readonly HarvestService harvest = new HarvestService();

	public static readonly StageService stage = new StageService();

	public static readonly MarketService market = new MarketService();
}

/// <summary>
/// The shoppers and their cars on the shop floor, found by where they stand (on the ground plane).
/// </summary>
public class MarketService
{
	public bool IsCustomerFinishedShopping(Vector3 pos)
	{
		foreach (var c in Object.FindObjectsOfType<CustomerShoppingCom>())
		{
			Vector3 p = c.transform.position;
			p.y = 0f;
			if (Vector3.Distance(p, pos) < 0.1f)
			{
				return c.IsFinished;
			}
		}
		return false;
	}

	public bool IsCustomerHasCar(Vector3 pos)
	{
		foreach (var car in Object.FindObjectsOfType<FluffyUnderware.Curvy.CurvySplineMove>())
		{
			Vector3 p = car.transform.position;
			p.y = 0f;
			if (Vector3.Distance(p, pos) < 1f)
			{
				return true;
			}
		}
		return false;
	}
}

public class HarvestService
{
	public readonly PackContainer packContainer = new PackContainer();
}

/// <summary>
/// Where packed boxes are collected: the scene's box collection, set when it wakes.
/// </summary>
public class PackContainer
{
	public PackPropCollectionCom commonBoxCollectionCom;
}

public class StageService
{
	public readonly Stage currentStage = new Stage();
}

/// <summary>
/// The stage being played, by index.
/// </summary>
public class Stage
{
	public int index;
}

public class CameraService
{
	/// <summary>
	/// The CameraCom of the scene's camera, set when it wakes.
	/// </summary>
	public CameraCom camCom;
}

public class LevelService
{
	public LineCom GetLineById(int id)
	{
		foreach (var line in Object.FindObjectsOfType<LineCom>())
		{
			if (line.id == id)
			{
				return line;
			}
		}
		return null;
	}
}

public class GameDailyService
{
	/// <summary>
	/// Whether a finished day is being played again.
	/// </summary>
	public bool playagain;
}

public class GuideService
{
	public bool doingGuide;

	public void SetDoingGuide(bool doing)
	{
		doingGuide = doing;
	}
}

/// <summary>
/// Events for the game's backend, queued by channel and sent when the channel is flushed. No
/// backend is reachable here: sending writes each event to the log.
/// </summary>
public class BackendEventService
{
	private readonly Dictionary<string, List<KeyValuePair<string, object>>> queues = new Dictionary<string, List<KeyValuePair<string, object>>>();

	public void AddEvt(string channel, string name, object value)
	{
		List<KeyValuePair<string, object>> queue;
		if (!queues.TryGetValue(channel, out queue))
		{
			queues[channel] = queue = new List<KeyValuePair<string, object>>();
		}
		queue.Add(new KeyValuePair<string, object>(name, value));
	}

	public void Evt(string channel)
	{
		List<KeyValuePair<string, object>> queue;
		if (!queues.TryGetValue(channel, out queue))
		{
			return;
		}
		foreach (var e in queue)
		{
			Debug.Log("后台事件：" + channel + " " + e.Key + " " + JsonConvert.SerializeObject(e.Value));
		}
		queue.Clear();
	}
}

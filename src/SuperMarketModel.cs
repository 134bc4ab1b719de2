using System;
using System.Collections.Generic;
using UnityEngine;

public class SuperMarketModel
{
	private SupermarketInfo _info;
	private DateTime _unlockTime;
	ForkliftModel _supermarketForkliftModel;

	private int _freeSlot;
	private int _freeSlotCD;

	public void StartUnlock()
	{
	}

	public void Unlocked()
	{
	}

	/// <summary>
	/// Seconds left, clamped at 0. With a 3600 s maximum and 1000 s elapsed, it gives 2600. It
	/// follows the local clock, so clock changes shift it.
	/// </summary>
	public double GetUnlockCompleteTime()
	{
		DateTime enterTime = _unlockTime;
		TimeSpan timeSpan = (DateTime.Now - enterTime);
		double timeTotallyLeft = timeSpan.TotalSeconds >= GetMaxUnlockTime() ? 0 : GetMaxUnlockTime() - timeSpan.TotalSeconds;
		return timeTotallyLeft;
	}

	public void SetInStockProps(List<PropInfo> propInfos)
	{
		_info.inStockProps = propInfos;
	}

	public List<PropInfo> GetInStockProps()
	{
		return _info.inStockProps;
	}

	public void SetCapacityProps(List<PropInfo> propInfos)
	{
		_info.capacityProps = propInfos;
	}

	public List<PropInfo> GetCapacityProps()
	{
		return _info.capacityProps;
	}

	public List<PropInfo> GetOrderProps()
	{
		return _info.orderProps;
	}

	public void SetOrderProps(List<PropInfo> propInfos)
	{
		_info.orderProps = propInfos;
	}

	public int GetCurCPoints()
	{
		return _info.curCPoints;
	}

	public void SetCurCPoints(int value)
	{
		_info.curCPoints = value;
	}

	public string GetSupermProduceLastTime()
	{
		return _info.lastProduceTime;
	}

	public void SetSupermProduceLastTime(string timeStr)
	{
		_info.lastProduceTime = timeStr;
	}

	public void SetUnlocked(bool Unlocked)
	{
		_info.isUnlocked = Unlocked;
	}

	public bool IsUnlocked()
	{
		return _info.isUnlocked;
	}

	/// <summary>
	/// Adds to the stored total rather than replacing it.
	/// </summary>
	public void SetAccelTime(int time)
	{
		_info.clocktime += time;
	}

	public int GetAccelTime()
	{
		return _info.clocktime;
	}

	/// <summary>
	/// Round-trips through the current culture's format. SetUnlockTimeStr must parse it under the
	/// same culture.
	/// </summary>
	public string GetUnlockTimeStr()
	{
		return _unlockTime.ToString();
	}


	public void SetUnlockTimeStr(string timeStr)
	{
		_unlockTime = DateTime.Parse(timeStr);
	}

	public ForkliftModel GetForkliftModel()
	{
		return _supermarketForkliftModel;
	}

	public int GetMaxUnlockTime()
	{
		return GameService.superInitUnlockTime;
	}

	/// <summary>
	/// Before any record exists, returns the current time.
	/// </summary>
	public DateTime GetLastFreeSlotTime()
	{
		string timeStr = PlayerPrefs.GetString("LastFreeSlotTime");
		if (timeStr == null || timeStr == "")
		{
			DateTime now = DateTime.Now;
			return now;
		}

		return DateTime.Parse(timeStr);
	}

	public void RecordLastFreeSlotTime()
	{
		string timeStr = DateTime.Now.ToString();
		PlayerPrefs.SetString("LastFreeSlotTime", timeStr);
	}

	public int GetFreeSlot()
	{
		return _freeSlot;
	}

	/// <summary>
	/// Kept in PlayerPrefs and reads 0 until first set. Nothing here resets it at day change;
	/// callers must call ResetUsedFreeSlotToday.
	/// </summary>
	public int GetUsedFreeSlotToday()
	{
		return PlayerPrefs.GetInt("UsedFreeSlot");
	}

	public void ResetUsedFreeSlotToday()
	{
		PlayerPrefs.SetInt("UsedFreeSlot", 0);
	}

	public void AddUsedFreeSlotToday()
	{
		PlayerPrefs.SetInt("UsedFreeSlot", GetUsedFreeSlotToday() + 1);
	}

	public void SetFreeSlotCD(int cd)
	{
		_freeSlotCD = cd;
	}

	public int GetFreeSlotCD()
	{
		return _freeSlotCD;
	}
}

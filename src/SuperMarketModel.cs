/*
 * Holds the player's supermarket record and runs a timed unlock. StartUnlock stamps the current
 * time and saves it as text in the record, the constructor parses that text back, and
 * GetUnlockCompleteTime counts down from GetMaxUnlockTime seconds. Prop lists, construction
 * points, produce time and accel time are read from and written to the record. Free-slot calls
 * pass through to SupermarketManager.Inst, while the free-slot cooldown lives only in this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SuperMarketModel
{
	private SupermarketInfo _info;
	private DateTime _unlockTime;
	ForkliftModel _supermarketForkliftModel;

	/// <summary>
	/// Kept only in memory and not in the record, so a new model starts at 0.
	/// </summary>
	private int _freeSlotCD;

	/// <summary>
	/// The player's supermarket record (PlayerInfo.supermarketInfo), its forklift and the unlock
	/// under way.
	/// </summary>
	public SuperMarketModel(SupermarketInfo info)
	{
		_info = info;
		// The forklift model is built only when the record has one; otherwise GetForkliftModel
		// returns null.
		if (info.forkliftInfo != null)
		{
			_supermarketForkliftModel = new ForkliftModel(info.forkliftInfo);
		}
		// Without a stored time, _unlockTime stays at DateTime.MinValue, so GetUnlockCompleteTime
		// returns 0.
		if (!string.IsNullOrEmpty(info.UnlockTimeStr))
		{
			SetUnlockTimeStr(info.UnlockTimeStr);
		}
	}

	public void StartUnlock()
	{
		_unlockTime = DateTime.Now;
		// The stamp is set first so that the saved string holds this new time.
		_info.UnlockTimeStr = GetUnlockTimeStr();
	}

	public void Unlocked()
	{
		SetUnlocked(true);
	}

	public double GetUnlockCompleteTime()
	{
		TimeSpan timeSpan = (DateTime.Now - _unlockTime);
		// If GetMaxUnlockTime were 600 and 150 s had passed, this gives 450. From 600 s on it
		// gives 0, never a negative value.
		double timeTotallyLeft = timeSpan.TotalSeconds >= GetMaxUnlockTime() ? 0 : GetMaxUnlockTime() - timeSpan.TotalSeconds;
		return timeTotallyLeft;
	}

	public void SetInStockProps(List<PropInfo> propInfos)
	{
		_info.InStockProps = propInfos;
	}

	public List<PropInfo> GetInStockProps()
	{
		return _info.InStockProps;
	}

	public void SetCapacityProps(List<PropInfo> propInfos)
	{
		_info.CapacityProps = propInfos;
	}

	public List<PropInfo> GetCapacityProps()
	{
		return _info.CapacityProps;
	}

	public List<PropInfo> GetOrderProps()
	{
		return _info.OrderProps;
	}

	public void SetOrderProps(List<PropInfo> propInfos)
	{
		_info.OrderProps = propInfos;
	}

	public int GetCurCPoints()
	{
		return _info.CurConstructionPoints;
	}

	public void SetCurCPoints(int value)
	{
		_info.CurConstructionPoints = value;
	}

	public string GetSupermProduceLastTime()
	{
		return _info.ProduceLastTime;
	}

	public void SetSupermProduceLastTime(string timeStr)
	{
		_info.ProduceLastTime = timeStr;
	}

	public void SetUnlocked(bool Unlocked)
	{
		_info.IsUnlocked = Unlocked;
	}

	/// <summary>
	/// 1 while locked, 2 once unlocked: each level past 1 opens that level's parts.
	/// </summary>
	public int Level => IsUnlocked() ? 2 : 1;

	public bool IsUnlocked()
	{
		return _info.IsUnlocked;
	}

	public void SetAccelTime(int time)
	{
		// Adds to the stored total rather than replacing it: SetAccelTime(30) called twice raises
		// it by 60.
		_info.AccelTime += time;
	}

	public int GetAccelTime()
	{
		return _info.AccelTime;
	}

	public string GetUnlockTimeStr()
	{
		// Formats with the current culture; SetUnlockTimeStr parses with the current culture too,
		// so the text reads back under the same culture settings.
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
		return DataStatic.SuperMarketUnlockTime;
	}

	// The free-slot counters are the supermarket manager's, kept under its dated keys, so a new
	// day starts at 0.
	public DateTime GetLastFreeSlotTime()
	{
		return SupermarketManager.Inst.GetLastFreeSlotTime();
	}

	public void RecordLastFreeSlotTime()
	{
		SupermarketManager.Inst.RecordLastFreeSlotTime();
	}

	public int GetFreeSlot()
	{
		return SupermarketManager.Inst.GetFreeSlot();
	}

	public int GetUsedFreeSlotToday()
	{
		return SupermarketManager.Inst.GetUsedFreeSlotToday();
	}

	public void ResetUsedFreeSlotToday()
	{
		SupermarketManager.Inst.ResetUsedFreeSlotToday();
	}

	public void AddUsedFreeSlotToday()
	{
		SupermarketManager.Inst.AddUsedFreeSlotToday();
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

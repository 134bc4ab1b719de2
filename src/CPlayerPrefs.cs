using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// PlayerPrefs with records: a record is a JSON object kept under its type's name. Bools, doubles
/// and times are kept as their text.
/// </summary>
public static class CPlayerPrefs
{
	public static bool HasJObject<T>()
	{
		return PlayerPrefs.HasKey(typeof(T).Name);
	}

	/// <summary>
	/// The record, or an empty one.
	/// </summary>
	public static JObject GetJObject<T>()
	{
		string json = PlayerPrefs.GetString(typeof(T).Name);
		return string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
	}

	public static void SetJObject<T>(JObject jo)
	{
		PlayerPrefs.SetString(typeof(T).Name, jo.ToString());
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static float GetFloat(string key)
	{
		return PlayerPrefs.GetFloat(key);
	}

	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
	}

	public static void SetDouble(string key, double value)
	{
		PlayerPrefs.SetString(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
	}

	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetString(key) == "True";
	}

	/// <summary>
	/// A time kept as a timestamp in seconds; 0 when none was kept.
	/// </summary>
	public static double GetDataTime(string key)
	{
		double value;
		return double.TryParse(PlayerPrefs.GetString(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0;
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}

/// <summary>
/// The workshop records kept through CPlayerPrefs: its timers, its achievement, the level-up
/// draw, the special item and the free boost.
/// </summary>
public class WorkShopReuseTimer { }

public class WorkShopAchieveTimer { }

public class ReadyLevelUpInfo { }

public class Workshop_Special_Info { }

public class WorkShopBoostFreeInfo { }

/// <summary>
/// Keys of the boost countdown in prefs.
/// </summary>
public static class KeyUtils
{
	public const string BoostCountDown = "BoostCountDown";

	public const string BoostCountTime = "BoostCountTime";
}

/*
 * Wraps PlayerPrefs. Ints pass straight through, while a DateTime is stored as its round-trip
 * ("o") text in the invariant culture, so its ticks and Kind come back unchanged.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// PlayerPrefs with dates, kept as round-trip text.
/// </summary>
public static class SavePlayerPrefs
{
	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static DateTime GetDateTime(string key, DateTime defaultValue)
	{
		DateTime value;
		// A missing key or text that does not parse returns defaultValue. RoundtripKind keeps a
		// Utc or Local value as it was saved.
		return DateTime.TryParse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value) ? value : defaultValue;
	}

	public static void SetDateTime(string key, DateTime value)
	{
		PlayerPrefs.SetString(key, value.ToString("o", CultureInfo.InvariantCulture));
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}

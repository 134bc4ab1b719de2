/*
 * Formats durations and dates, and fetches the current time from network sources listed in the
 * TimeSources resource. GetNetTime picks a random source and starts a coroutine that requests it
 * and reads the time from the reply. If the reply can't be read, the coroutine requests a fallback
 * page; other failures restart GetNetTime with a new pick.
 */
using System;
using System.Collections;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

public class TimeUtils
{
	/// <summary>
	/// The setting Resources/TimeSources.json: the network time sources (apis), the text that marks
	/// the time in their replies (keys) and the pages tried when a reply can't be read (pages).
	/// </summary>
	private class TimeSources
	{
		public string[] apis;
		public string[] keys;
		public string[] pages;
	}

	private static TimeSources sources;

	private static TimeSources Sources
	{
		// Loaded and parsed once, on the first access to apis, keys or pages.
		get { return sources ?? (sources = JsonConvert.DeserializeObject<TimeSources>(Resources.Load<TextAsset>("TimeSources").text)); }
	}

	private static string[] apis => Sources.apis;

	private static string[] keys => Sources.keys;

	private static string[] pages => Sources.pages;

	/// <summary>
	/// The requests run as coroutines of the start object.
	/// </summary>
	private static MonoBehaviour inst => PririToMain.Instance;

	public static string GetTimeStrChinese(float s)
	{
		// Shows only the largest unit. Example: 3700 s gives 61 minutes, hence hours 1 and "1小時".
		// Anything under one minute always shows "1分".
		int totalSeconds = (int)s;
		int minutes = totalSeconds / 60;
		int hours = minutes / 60;
		minutes %= 60;
		string result = "";
		if (hours > 0)
		{
			result = hours.ToString() + "小時";
		}
		else if (minutes > 0)
		{
			result = minutes.ToString() + "分";
		}
		else
		{
			result = "1分";
		}
		return result;
	}

	public static string GetTimeStrExact(double s, bool remainMS = false)
	{
		// Example: 3725.5 gives 62 minutes, so hours 1, minutes 2, seconds 5 and "1:02:05";
		// remainMS then appends the fraction 0.5 formatted with ".##".
		int totalSeconds = (int)s;
		int minutes = totalSeconds / 60;
		int hours = minutes / 60;
		minutes %= 60;
		int seconds = totalSeconds % 60;
		string result = "";
		if (hours > 0)
		{
			result = hours.ToString() + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2");
		}
		else
		{
			result = minutes.ToString("D2") + ":" + seconds.ToString("D2");
		}
		if (remainMS)
		{
			result += (s - Math.Floor(s)).ToString(".##");
		}
		return result;
	}

	public static string GetDateTimeStr()
	{
		return TimeUtils.GetDateTimeStr(TimeUtils.GetDateTime());
	}

	public static string GetDateTimeStr(DateTime t)
	{
		return t.ToString(TimeUtils.cultureInfo);
	}

	public static DateTime GetDateTime(string str)
	{
		return DateTime.Parse(str);
	}

	public static DateTime GetDateTime()
	{
		return DateTime.Now;
	}

	public static TimeSpan GetTimeSub(DateTime t1, DateTime t2)
	{
		return t1 - t2;
	}

	public static long GetNowSec()
	{
		// DateTime.Now minus an epoch of unspecified kind is measured on the local clock, so the
		// result differs from a UTC Unix time by the zone offset.
		return (long)TimeUtils.GetTimeSub(TimeUtils.GetDateTime(), new DateTime(1970, 1, 1)).TotalSeconds;
	}

	public static long GetNowMilliSec()
	{
		return (long)TimeUtils.GetTimeSub(TimeUtils.GetDateTime(), new DateTime(1970, 1, 1)).TotalMilliseconds;
	}

	public static void GetNetTime(Action<DateTime> cb)
	{
		// Each attempt, including each retry from the failure callback, draws a fresh random
		// source, and retries have no limit.
		string text = TimeUtils.apis[UnityEngine.Random.Range(0, TimeUtils.apis.Length)];
		TimeUtils.inst.StartCoroutine(TimeUtils.GetNetTimeFromUrl(text, delegate(DateTime dt)
		{
			Debug.Log(text + " GetNetTime " + dt.ToString(TimeUtils.cultureInfo));
			cb(dt);
		}, delegate()
		{
			TimeUtils.GetNetTime(cb);
		}));
	}

	private static IEnumerator GetNetTimeFromUrl(string url, Action<DateTime> cb, Action failCb)
	{
		// apis[2] is read with the world-time parser and falls back to pages[1]; any other source
		// uses the JSON parser and pages[0].
		string netClockUrl = TimeUtils.pages[0];
		if (url == TimeUtils.apis[2])
		{
			netClockUrl = TimeUtils.pages[1];
		}
		// The random query value makes each request URL differ.
		UnityWebRequest unityWebRequest = UnityWebRequest.Get(url + "?a=" + ToolUtils.randDouble(100.0));
		unityWebRequest.SendWebRequest();
		while (!unityWebRequest.isDone)
		{
			yield return 0;
			// Checked after each frame's wait: a protocol error, or a 401 without a connection
			// error, ends the attempt through failCb.
			if (unityWebRequest.result == UnityWebRequest.Result.ProtocolError || (unityWebRequest.result != UnityWebRequest.Result.ConnectionError && unityWebRequest.responseCode == 401L))
			{
				if (failCb != null)
				{
					failCb();
					yield break;
				}
				yield break;
			}
		}
		if (unityWebRequest.downloadHandler.text.Contains("<title>502 Bad Gateway</title>"))
		{
			if (failCb != null)
			{
				failCb();
			}
		}
		else
		{
			bool parseFailed = false;
			try
			{
				DateTime t = (url == TimeUtils.apis[2]) ? TimeUtils.getDateTimeFromNetClockHtmlWorldTime(unityWebRequest.downloadHandler.text) : TimeUtils.getDateTimeFromNetClockJson(unityWebRequest.downloadHandler.text);
				// cb runs inside the try, so an exception thrown by cb is treated as a parse
				// failure and also triggers the fallback page.
				cb(t);
			}
			catch (Exception ex)
			{
				Debug.Log(ex.ToString());
				parseFailed = true;
			}
			if (parseFailed)
			{
				UnityWebRequest unityWebRequest2 = UnityWebRequest.Get(netClockUrl);
				unityWebRequest2.SendWebRequest();
				while (!unityWebRequest2.isDone)
				{
					yield return 0;
					if (unityWebRequest2.result == UnityWebRequest.Result.ProtocolError || (unityWebRequest2.result != UnityWebRequest.Result.ConnectionError && unityWebRequest2.responseCode == 401L))
					{
						if (failCb != null)
						{
							failCb();
							yield break;
						}
						yield break;
					}
				}
				if (unityWebRequest2.downloadHandler.text.Contains("<title>502 Bad Gateway</title>"))
				{
					if (failCb != null)
					{
						failCb();
					}
				}
				else
				{
					try
					{
						string text = unityWebRequest2.downloadHandler.text;
						// Each cut skips keys[2].Length characters from the start of the marker it
						// found. The text up to the next quote is then parsed with DateTime.Parse.
						text = text.Substring(text.IndexOf("yourDateTime") + TimeUtils.keys[2].Length);
						text = text.Substring(text.IndexOf("value=\"") + TimeUtils.keys[2].Length);
						text = text.Substring(0, text.IndexOf("\""));
						cb(TimeUtils.GetDateTime(text));
					}
					catch (Exception ex2)
					{
						Debug.Log(ex2.ToString());
						unityWebRequest2.Dispose();
						if (failCb != null)
						{
							failCb();
						}
					}
				}
			}
		}
		yield break;
	}

	private static DateTime getDateTimeFromNetClockJson(string t)
	{
		string str = t.Substring(t.IndexOf(TimeUtils.keys[0]) + TimeUtils.keys[0].Length);
		// Skips past the second occurrence of keys[0] and reads the next 13 characters as
		// milliseconds since the Unix epoch.
		string str2 = str.Substring(str.IndexOf(TimeUtils.keys[0]) + TimeUtils.keys[0].Length, 13);
		return TimeUtils.unixTime2Date(double.Parse(str2));
	}

	private static DateTime getDateTimeFromNetClockHtmlWorldTime(string t)
	{
		string str = t.Substring(t.IndexOf(TimeUtils.keys[1]) + TimeUtils.keys[1].Length);
		// Takes 8 characters after the second keys[1] and puts the device's local date in front of
		// them, so only the time of day comes from the reply.
		string text = str.Substring(str.IndexOf(TimeUtils.keys[1]) + TimeUtils.keys[1].Length, 8);
		return TimeUtils.GetDateTime(DateTime.Now.ToString("yyyy/MM/dd ") + text);
	}

	public static DateTime unixTime2Date(double unixTime)
	{
		// The epoch has unspecified kind, which ToLocalTime treats as UTC, so 1000 ms gives one
		// second past the epoch in UTC, shifted to local time.
		return new DateTime(1970, 1, 1, 0, 0, 0, 0).AddMilliseconds(unixTime).ToLocalTime();
	}

	private static CultureInfo cultureInfo = new CultureInfo("zh-HK");
}

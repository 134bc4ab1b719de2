/*
 * Random picks built on UnityEngine.Random: weighted choice from a dictionary, uniform choice from
 * lists and enum values, several distinct entries, a random sign, randomized visiting order, and
 * points on a segment or in a flat circle.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomUtils
{
	public static object GetRand(Dictionary<object, float> objs)
	{
		float total = 0f;
		List<KeyValuePair<object, float>> __objs = new List<KeyValuePair<object, float>>();
		foreach(var obj in objs)
		{
			total += obj.Value;
			__objs.Add(new KeyValuePair<object, float>(obj.Key, total));
		}
		
		// Weights add up and the int Range excludes total: weights 2 and 3 give marks 2 and 5 and
		// a value 0–4, so 0–1 picks the first and 2–4 the second; fractions are cut.
		int value = UnityEngine.Random.Range(0, (int)total);
		foreach(var obj in __objs)
		{
			if((int)obj.Value > value)
			{
				return obj.Key;
			}
		}
		
		return null;
	}
	
	public static T GetRand<T>(List<T> ts)
	{	
		if(ts.Count <= 0) return default(T);
		
		int ind = Random.Range(0, ts.Count);
		return ts[ind];
	}
	
	public static T GetRandomEnum<T>()
	{
		var t = typeof(T);
		var values = System.Enum.GetValues(t);
		int ind = Random.Range(0, values.Length);
		var value = values.GetValue(ind);
		
		return (T)value;
	}
	
	public static T GetRandEnum<T>(T t)
	{
		var ts = new List<T>{t};
		return GetRandEnum(ts);
	}
	
	public static T GetRandEnum<T>(List<T> ts)
	{		
		int index = UnityEngine.Random.Range(0, ts.Count);
		return ts[index];
	}
	
	public static List<T> GetRandEnums<T>(int count, List<T> ts)
	{
		// Asking for every item returns the given list itself; otherwise picks come from a copy.
		if(count == ts.Count)
			 return ts;

		List<T> _ts = new List<T>(ts);
		List<T> ret = new List<T>();
		for(int i = 0; i < count; i++)
		{
			T t = GetRandEnum(_ts);
			ret.Add(t);
			// Removing each pick stops repeats; a duplicated value loses only one copy per draw.
			_ts.Remove(t);
		}

		return ret;
	}
	
	public static T GetRandExcept<T>(List<T> list, T t)
	{
		List<T> _ts = new List<T>(list);
		// Only the first match is removed, and the remaining list must not be empty.
		_ts.Remove(t);
		return GetRandEnum(_ts);
	}
	
	public static float GetRandomSign()
	{
		int a = UnityEngine.Random.Range(0, 2);
		if(a == 0) return -1f;
		
		return 1f;
	}
	
    public static void RandomForeach<T>(List<T> list, System.Func<T, bool> func)
	{
		List<T> ts = new List<T>(list);
		while(ts.Count > 0)
		{
			var t = GetRand(ts);
			if(func(t))
			{
				break;
			}
			ts.Remove(t);
		}
	}
	
	public static Vector3 GetRandomVector3InLine(Vector3 p1, Vector3 p2)
	{
		var c = p1 - p2;
		Vector3 v = new Vector3();
		v.x = UnityEngine.Random.Range(Mathf.Min(p1.x, p2.x), Mathf.Max(p1.x, p2.x));
		v.y = UnityEngine.Random.Range(Mathf.Min(p1.y, p2.y), Mathf.Max(p1.y, p2.y));
		// z is set from x along the line through both points, while y is drawn on its own.
		v.z = (p1.z) + (v.x - p1.x) / c.x * c.z;
		return v;
	}
	
	public static Vector3 GetRandomVector3InCircle(Vector3 pos, float radius)
	{
		var offset = Vector2.zero;
		offset = UnityEngine.Random.insideUnitCircle;
		offset *= radius;
		return pos + new Vector3(offset.x, 0f, offset.y);
	}
}

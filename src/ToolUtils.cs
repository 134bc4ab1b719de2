using System;
using System.Collections.Generic;
using UnityEngine;

public static class ToolUtils
{
	/// <summary>
	/// Returns the first index whose own rate is at least a random value in [0,1], or the last
	/// index if none is. Throws on an empty list.
	/// </summary>
	public static int GetRandomIndex(List<float> entityRate)
	{
		int count = entityRate.Count;
		float num = entityRate[0];
		float num2 = UnityEngine.Random.value;
		int result = 0;
		int num3 = 0;
		while (num3 < count - 1 && !(num2 <= num))
		{
			num3++;
			num = entityRate[num3];
			result = num3;
		}
		return result;
	}

	public static double randDouble(double range)
	{
		return UnityEngine.Random.Range(0f, (float)range);
	}
}

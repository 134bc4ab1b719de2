/*
 * Random helpers built on UnityEngine.Random.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ToolUtils
{
	public static int GetRandomIndex(List<float> entityRate)
	{
		int count = entityRate.Count;
		float rate = entityRate[0];
		float roll = UnityEngine.Random.value;
		int result = 0;
		int index = 0;
		// Entries act as ascending thresholds, not weights. With [0.2, 0.5, 1.0] and roll 0.4, the
		// walk passes 0.2 and stops at index 1; if no entry is reached, the last index is
		// returned.
		while (index < count - 1 && !(roll <= rate))
		{
			index++;
			rate = entityRate[index];
			result = index;
		}
		return result;
	}

	public static double randDouble(double range)
	{
		return UnityEngine.Random.Range(0f, (float)range);
	}
}

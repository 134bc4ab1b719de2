/*
 * Formats numbers with short-scale suffixes. The value is divided by 1000 until it falls below a
 * threshold, and the number of divisions indexes a suffix array. The float, int and long overloads
 * widen to double and forward.
 */
using System;
using UnityEngine;

public class ShortScaleString : MonoBehaviour
{
	public static string parseDouble(double value, int precision = 1, double startShortScale = 1000.0, bool useSymbol = true)
	{
		if (Math.Abs(value) < startShortScale)
		{
			return value.ToString("F" + precision.ToString());
		}
		// Each pass divides by 1000 whatever startShortScale is; the threshold only decides when
		// to stop. Example: 1234567 with defaults passes twice, leaving 1.234567 and index 2, so
		// precision 2 gives "1.23" plus suffix 2.
		int suffixIndex = 0;
		double scaled;
		for (scaled = Math.Abs(value); scaled >= startShortScale; scaled /= 1000.0)
		{
			suffixIndex++;
		}
		if (value < 0.0)
		{
			scaled = -scaled;
		}
		if (useSymbol)
		{
			// When the array has no entry at that index, the raw value is returned without
			// precision or suffix.
			if (ShortScaleString.ShortScaleSymbolReference.Length <= suffixIndex)
			{
				return value.ToString();
			}
			return scaled.ToString("F" + precision.ToString()) + ShortScaleString.ShortScaleSymbolReference[suffixIndex];
		}
		else
		{
			if (ShortScaleString.ShortScaleReference.Length <= suffixIndex)
			{
				return value.ToString();
			}
			return scaled.ToString("F" + precision.ToString()) + " " + ShortScaleString.ShortScaleReference[suffixIndex];
		}
	}

	public static string parseFloat(float value, int precision = 1, float startShortScale = 1000f, bool useSymbol = true)
	{
		return ShortScaleString.parseDouble(value, precision, startShortScale, useSymbol);
	}

	public static string parseInt(int value, int precision = 1, int startShortScale = 1000, bool useSymbol = true)
	{
		return ShortScaleString.parseDouble(value, precision, startShortScale, useSymbol);
	}

	public static string parseLong(long value, int precision = 1, int startShortScale = 1000, bool useSymbol = true)
	{
		return ShortScaleString.parseDouble(value, precision, startShortScale, useSymbol);
	}

	private static string[] ShortScaleReference;

	private static string[] ShortScaleSymbolReference;
}

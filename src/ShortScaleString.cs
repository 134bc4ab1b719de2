using System;
using UnityEngine;

public class ShortScaleString : MonoBehaviour
{
	/// <summary>
	/// Divides by 1000 until below startShortScale and uses the step count as the suffix index. For
	/// example, 1234567 with precision 2 gives "1.23" plus entry 2.
	/// </summary>
	public static string parseDouble(double value, int precision = 1, double startShortScale = 1000.0, bool useSymbol = true)
	{
		// Values under the threshold are printed fixed-point with no suffix.
		if (Math.Abs(value) < startShortScale)
		{
			return value.ToString("F" + precision.ToString());
		}
		int num = 0;
		double num2;
		for (num2 = Math.Abs(value); num2 >= startShortScale; num2 /= 1000.0)
		{
			num++;
		}
		// Scaling works on the magnitude, and the sign is restored afterwards.
		if (value < 0.0)
		{
			num2 = -num2;
		}
		if (useSymbol)
		{
			// Past the end of the suffix table, the full unscaled number is returned instead.
			if (ShortScaleString.ShortScaleSymbolReference.Length <= num)
			{
				return value.ToString();
			}
			return num2.ToString("F" + precision.ToString()) + ShortScaleString.ShortScaleSymbolReference[num];
		}
		else
		{
			if (ShortScaleString.ShortScaleReference.Length <= num)
			{
				return value.ToString();
			}
			return num2.ToString("F" + precision.ToString()) + " " + ShortScaleString.ShortScaleReference[num];
		}
	}

	public static string parseFloat(float value, int precision = 1, float startShortScale = 1000f, bool useSymbol = true)
	{
		return ShortScaleString.parseDouble((double)value, precision, (double)startShortScale, useSymbol);
	}

	public static string parseInt(int value, int precision = 1, int startShortScale = 1000, bool useSymbol = true)
	{
		return ShortScaleString.parseDouble((double)value, precision, (double)startShortScale, useSymbol);
	}

	public static string parseLong(long value, int precision = 1, int startShortScale = 1000, bool useSymbol = true)
	{
		return ShortScaleString.parseDouble((double)value, precision, (double)startShortScale, useSymbol);
	}

	private static string[] ShortScaleReference;

	private static string[] ShortScaleSymbolReference;
}

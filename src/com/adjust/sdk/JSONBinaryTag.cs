using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace com.adjust.sdk
{
	public enum JSONBinaryTag
	{
		Array = 1,
		Class,
		Value,
		IntValue,
		DoubleValue,
		BoolValue,
		FloatValue
	}
}

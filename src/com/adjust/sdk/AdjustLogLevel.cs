using System;
using System.Runtime.CompilerServices;

namespace com.adjust.sdk
{
	[Serializable]
	public enum AdjustLogLevel
	{
		Verbose = 1,
		Debug,
		Info,
		Warn,
		Error,
		Assert,
		Suppress
	}
}

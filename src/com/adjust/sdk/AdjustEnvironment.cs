using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace com.adjust.sdk
{
	[Serializable]
	public enum AdjustEnvironment
	{
		Sandbox,
		Production
	}
}

using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace com.adjust.sdk
{
	// Token: 0x020007B4 RID: 1972
	[Serializable]
	public enum AdjustEnvironment
	{
		// Token: 0x04002660 RID: 9824
		Sandbox,
		// Token: 0x04002661 RID: 9825
		Production
	}
}

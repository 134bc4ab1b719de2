using System;
using System.Runtime.CompilerServices;

namespace com.adjust.sdk
{
	// Token: 0x020007B9 RID: 1977
	[Serializable]
	public enum AdjustLogLevel
	{
		// Token: 0x04002679 RID: 9849
		Verbose = 1,
		// Token: 0x0400267A RID: 9850
		Debug,
		// Token: 0x0400267B RID: 9851
		Info,
		// Token: 0x0400267C RID: 9852
		Warn,
		// Token: 0x0400267D RID: 9853
		Error,
		// Token: 0x0400267E RID: 9854
		Assert,
		// Token: 0x0400267F RID: 9855
		Suppress
	}
}

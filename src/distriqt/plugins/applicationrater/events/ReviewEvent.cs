using System;

namespace distriqt.plugins.applicationrater.events
{
	// Token: 0x020005F8 RID: 1528
	[Serializable]
	public class ReviewEvent
	{
		// Token: 0x04001FE2 RID: 8162
		public const string COMPLETE = "review:complete";
	}
}

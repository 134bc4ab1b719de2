using System;

namespace distriqt.plugins.applicationrater.events
{
	[Serializable]
	public class ReviewEvent
	{
		public const string COMPLETE = "review:complete";
	}
}

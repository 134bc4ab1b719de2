using System;

namespace distriqt.plugins.applicationrater.events
{
	[Serializable]
	public class ApplicationRaterEvent
	{
		public const string SELECTED_RATE = "applicationRater:selected:rate";

		public const string SELECTED_LATER = "applicationRater:selected:later";

		public const string SELECTED_DECLINE = "applicationRater:selected:decline";

		public const string DIALOG_DISPLAYED = "applicationRater:dialog:displayed";

		public const string DIALOG_CANCELLED = "applicationRater:dialog:cancelled";
	}
}

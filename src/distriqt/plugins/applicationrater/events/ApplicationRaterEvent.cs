using System;

namespace distriqt.plugins.applicationrater.events
{
	// Token: 0x020005F7 RID: 1527
	[Serializable]
	public class ApplicationRaterEvent
	{
		// Token: 0x04001FDD RID: 8157
		public const string SELECTED_RATE = "applicationRater:selected:rate";

		// Token: 0x04001FDE RID: 8158
		public const string SELECTED_LATER = "applicationRater:selected:later";

		// Token: 0x04001FDF RID: 8159
		public const string SELECTED_DECLINE = "applicationRater:selected:decline";

		// Token: 0x04001FE0 RID: 8160
		public const string DIALOG_DISPLAYED = "applicationRater:dialog:displayed";

		// Token: 0x04001FE1 RID: 8161
		public const string DIALOG_CANCELLED = "applicationRater:dialog:cancelled";
	}
}

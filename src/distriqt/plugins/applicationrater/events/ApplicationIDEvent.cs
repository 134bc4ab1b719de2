using System;

namespace distriqt.plugins.applicationrater.events
{
	// Token: 0x020005F6 RID: 1526
	[Serializable]
	public class ApplicationIDEvent
	{
		// Token: 0x04001FD8 RID: 8152
		public const string RETRIEVED = "applicationId:retrieved";

		// Token: 0x04001FD9 RID: 8153
		public const string ERROR = "applicationId:error";

		// Token: 0x04001FDA RID: 8154
		public string applicationId;

		// Token: 0x04001FDB RID: 8155
		public int errorCode;

		// Token: 0x04001FDC RID: 8156
		public string error;
	}
}

using System;

namespace distriqt.plugins.applicationrater.events
{
	[Serializable]
	public class ApplicationIDEvent
	{
		public const string RETRIEVED = "applicationId:retrieved";

		public const string ERROR = "applicationId:error";

		public string applicationId;

		public int errorCode;

		public string error;
	}
}

/*
 * Data types of the Adjust SDK: what a successful session report carries (adid, message,
 * timestamp, parsed JSON response), and the third-party sharing settings.
 */
namespace com.adjust.sdk
{
	public class AdjustSessionSuccess
	{
		public string Adid { get; set; }

		public string Message { get; set; }

		public string Timestamp { get; set; }

		public System.Collections.Generic.Dictionary<string, object> JsonResponse { get; set; }
	}

	public class AdjustThirdPartySharing
	{
		internal System.Nullable<bool> isEnabled;
		internal System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> granularOptions;
	}
}

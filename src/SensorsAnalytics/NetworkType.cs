namespace SensorsAnalytics
{
	public enum NetworkType
	{
		TYPE_NONE = 0,
		TYPE_2G = 1,
		TYPE_3G = 2,
		TYPE_4G = 4,
		TYPE_WIFI = 8,
		TYPE_5G = 16,
		TYPE_ALL = 255
	}
}

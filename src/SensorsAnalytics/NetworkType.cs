namespace SensorsAnalytics
{
	// Token: 0x020003BB RID: 955
	public enum NetworkType
	{
		// Token: 0x0400166F RID: 5743
		TYPE_NONE = 0,
		// Token: 0x04001670 RID: 5744
		TYPE_2G = 1,
		// Token: 0x04001671 RID: 5745
		TYPE_3G = 2,
		// Token: 0x04001672 RID: 5746
		TYPE_4G = 4,
		// Token: 0x04001673 RID: 5747
		TYPE_WIFI = 8,
		// Token: 0x04001674 RID: 5748
		TYPE_5G = 16,
		// Token: 0x04001675 RID: 5749
		TYPE_ALL = 255
	}
}

namespace ToolBuddy.ThirdParty.VectorGraphics
{
	// Token: 0x0200059B RID: 1435
	public enum ViewportOptions
	{
		// Token: 0x04001E4E RID: 7758
		DontPreserve,
		// Token: 0x04001E4F RID: 7759
		PreserveViewport,
		// Token: 0x04001E50 RID: 7760
		OnlyApplyRootViewBox
	}
}

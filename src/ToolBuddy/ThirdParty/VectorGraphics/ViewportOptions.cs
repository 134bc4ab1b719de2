namespace ToolBuddy.ThirdParty.VectorGraphics
{
	public enum ViewportOptions
	{
		DontPreserve,
		PreserveViewport,
		OnlyApplyRootViewBox
	}
}

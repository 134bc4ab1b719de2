/// <summary>
/// The kinds of the interstitial popup.
/// </summary>
public static class EnumEventVar
{
	public enum InterstitialADPanelType
	{
		Normal
	}
}

/// <summary>
/// Ad settings: the popup ad type whose close is tracked; 0 tracks none.
/// </summary>
public static class ADConfig
{
	public static int CASUAL_M_POP_TRACKING;
}

/// <summary>
/// Whether a popup of the start's pop order is up; closing the interstitial popup turns it off.
/// </summary>
public static class EnterOptionController
{
	public static bool popPanelOn;

	public static void SetOffPopPanel()
	{
		popPanelOn = false;
	}

	/// <summary>
	/// The pack recommended to the player: the screen it shows on, the item and its discount
	/// (percent); a screen type of 0 recommends none.
	/// </summary>
	public static void SetRecommendData(int type, int itemId, int discount)
	{
		ShopDataMgr.Instance.RecommendedPackageEcho = type == 0 ? null : new PackageEcho
		{
			recommendedType = (GuiType)type, recommendedItemId = itemId, recommendedTitle = "{0}",
			recommendedDescription = discount.ToString()
		};
	}
}

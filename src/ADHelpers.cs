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
}

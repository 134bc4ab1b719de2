using UnityEngine;

/// <summary>
/// Fixed values of the chapter scene.
/// </summary>
public static class GameConfig
{
	/// <summary>
	/// How fast forklifts drive, in units a second.
	/// </summary>
	public const float CAR_SPEED = 5f;

	/// <summary>
	/// The game's page in the store, by the game's package name.
	/// </summary>
	public static string MarketURL => "market://details?id=" + Application.identifier;

	/// <summary>
	/// The privacy policy page that the settings screen opens on iOS; none is set here.
	/// </summary>
	public static string PrivacyPolicyUrl = "";

	/// <summary>
	/// The colours of the rate popup's face: for a rating that is sent as feedback, and for one
	/// that goes to the store.
	/// </summary>
	public static Color SmileSubmitColor;

	public static Color SmileRateNowColor;
}

using UnityEngine;

/// <summary>
/// What the rate popup shows and the rating the player gave it: Star is the stars lit, 1 to 5.
/// </summary>
public class RateAndroidData
{
	public static readonly RateAndroidData Ins = new RateAndroidData();

	public SystemLanguage CurLanguage;

	public string Title;

	public string MessageText;

	public string RateBtnText0;

	public string RateBtnText1;

	public int Star;
}

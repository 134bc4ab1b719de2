/// <summary>
/// The analytics service that Mgr.analyMgr holds.
/// </summary>
public class AnalyticsManager
{
	/// <summary>
	/// Reports a player's action on a scene object. The analytics SDK is not part of the game:
	/// the report goes to the log.
	/// </summary>
	public void AddUnitAct(UnitData data)
	{
		UnityEngine.Debug.Log("统计：" + data.activityType + " " + data.unitType + " " + data.levelNum);
	}

	/// <summary>
	/// Reports that the player opened a shop screen (the mission list reports itself so).
	/// </summary>
	public void LaunchEnterShop()
	{
		UnityEngine.Debug.Log("统计：LaunchEnterShop");
	}

	/// <summary>
	/// Reports that the player left a shop screen.
	/// </summary>
	public void LaunchLeaveShop()
	{
		UnityEngine.Debug.Log("统计：LaunchLeaveShop");
	}

	/// <summary>
	/// Reports a tap on a button of a screen: its name and kind.
	/// </summary>
	public void SendUIClickDot(string name, string kind)
	{
		UnityEngine.Debug.Log("统计：" + name + " " + kind);
	}

	/// <summary>
	/// Reports that a screen opened or closed.
	/// </summary>
	public void AddScreen(string name)
	{
		UnityEngine.Debug.Log("统计：addscreen " + name);
	}

	public void RemoveScreen(string name)
	{
		UnityEngine.Debug.Log("统计：removescreen " + name);
	}

	/// <summary>
	/// Reports the state of the app as the player taps a shop button.
	/// </summary>
	public void ReportApplicationState()
	{
		UnityEngine.Debug.Log("统计：ApplicationState");
	}

	/// <summary>
	/// Reports that the gift-bag popup showed.
	/// </summary>
	public void ShowGiftPop()
	{
		UnityEngine.Debug.Log("统计：ShowGiftPop");
	}

	/// <summary>
	/// Reports an event of the game's own by name, with its values.
	/// </summary>
	public void SendCustomEvent(string name, System.Collections.Generic.Dictionary<string, object> values)
	{
		UnityEngine.Debug.Log("统计：" + name + " " + Newtonsoft.Json.JsonConvert.SerializeObject(values));
	}

	/// <summary>
	/// Reports currency earned: how much, of what, why and the detail.
	/// </summary>
	public void Earn(int amount, string currency, string reason, string detail)
	{
		UnityEngine.Debug.Log("统计：earn " + amount + " " + currency + " " + reason + " " + detail);
	}

	/// <summary>
	/// Reports an item bought in a shop: its price, the shop, whether an ad paid for it, the
	/// product and the amount.
	/// </summary>
	public void SuccessBuyItem(float price, string shop, bool ad, string productId, System.Numerics.BigInteger amount)
	{
		UnityEngine.Debug.Log("统计：buy " + price + " " + shop + " " + ad + " " + productId + " " + amount);
	}
}

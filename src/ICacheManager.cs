using System;
using System.Collections.Generic;
using UnityEngine;

public interface ICacheManager : IMgr
{
	/// <summary>
	/// Resources are grouped by asset type, and each key lists names to preload.
	/// </summary>
	void PreLoadAssetBundle(Dictionary<eAssetType, List<string>> resources);

	UnityEngine.Object GetResource(string name);

	void UnLoadResource(string name);

	bool IsLoadingAsset();

	float GetLoadingProgress();

	/// <summary>
	/// Loads an asset on a later frame, as an asynchronous load does, keeps it and hands it to cb.
	/// </summary>
	void LoadAssetAsync(string name, Action<object> cb);

	/// <summary>
	/// What a click on the UI's mask reports to.
	/// </summary>
	IUICallBack GetUICallBack();
}

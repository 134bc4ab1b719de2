/*
 * Contract for loading assets. The FromSD methods return nothing and hand their result to
 * callback, with progress going to progressCb. LoadFromResource and IsExsit answer at once, and
 * both are limited to UnityEngine.Object types.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public interface IAssetManager : IMgr
{
	void LoadFromSD(eAssetType type, string name, Action<UnityWebRequest> callback, Action<float> progressCb);

	void LoadTextureFromSD(string name, Action<Texture2D> callback, Action<float> progressCb);

	void LoadAssetBundleFromSD(string name, Action<AssetBundle> callback, Action<float> progressCb);

	void LoadAudioFromSD(string name, Action<AudioClip> callback, Action<float> progressCb);

	void LoadTxtFromSD(string name, Action<string> callback, Action<float> progressCb);

	T LoadFromResource<T>(eAssetType type, string name) where T : UnityEngine.Object;

	bool IsExsit<T>(eAssetType type, string name) where T : UnityEngine.Object;
}

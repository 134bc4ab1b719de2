/*
 * Contract for loading from a web url to a save path, or from a local path. Each load has a single
 * and a list overload. Results go to cb, errors go to errCb as a string, and progress goes to
 * progressCb. Matching Stop methods take the same urls or paths.
 */
using System;
using System.Collections.Generic;

public interface ILoadManager : IMgr
{
	void LoadFromWeb(string url, string savePath, Action<float> progressCb, Action<string> cb, Action<string> errCb);

	void LoadFromWeb(List<string> url, List<string> savePath, Action<float> progressCb, Action<List<string>> cb, Action<string> errCb);

	void StopLoadFromWeb(string url);

	void StopLoadFromWeb(List<string> url);

	void LoadFromLocal(string path, eAssetType type, Action<float> progressCb, Action<object> cb, Action<string> errCb);

	void LoadFromLocal(List<string> paths, List<eAssetType> types, Action<float> progressCb, Action<List<object>> cb, Action<string> errCb);

	void StopLoadFromLocal(string url);

	void StopLoadFromLocal(List<string> url);
}

/*
 * Loading runs on coroutines started on PririToMain.Instance. Each FromSD loader starts an
 * asynchronous operation and passes it to Load together with a completion closure. Load reports
 * progress every frame, then reports 1. After that, the closure turns the finished operation into
 * the typed result. Asset bundles are read with AssetBundle.LoadFromFileAsync rather than a web
 * request. Init and Dispose do nothing, and IsInited always reports true.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The FromSD loaders read a file from the phone's storage (Application.persistentDataPath) with a
/// web request over later frames and hand back null when it can't be read; LoadFromResource loads
/// from Resources at once.
/// </summary>
public class AssetManager : IAssetManager
{
    public void Init()
    {
    }

    public bool IsInited()
    {
        return true;
    }

    public bool CanSkip()
    {
        return false;
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// The eAssetType argument is not used. The name is joined to persistentDataPath, and that path
    /// is the request URL.
    /// </summary>
    public void LoadFromSD(eAssetType type, string name, Action<UnityWebRequest> callback, Action<float> progressCb)
    {
        var req = UnityWebRequest.Get(Path.Combine(Application.persistentDataPath, name));
        // The callback may be null: the ?. still lets the load run, reporting only progress.
        PririToMain.Instance.StartCoroutine(Load(req.SendWebRequest(), () => callback?.Invoke(req), progressCb));
    }

    /// <summary>
    /// Reports the load's progress each frame until it is done, then finishes it.
    /// </summary>
    private IEnumerator Load(AsyncOperation load, Action done, Action<float> progressCb)
    {
        // If the operation finishes before the first check, progressCb never sees an intermediate
        // value, only the final 1.
        while (!load.isDone)
        {
            progressCb?.Invoke(load.progress);
            yield return null;
        }
        // The last report is always exactly 1f, whatever the operation's own progress read when it
        // finished.
        progressCb?.Invoke(1f);
        done();
    }

    public void LoadTextureFromSD(string name, Action<Texture2D> callback, Action<float> progressCb)
    {
        LoadFromSD(eAssetType.Texture, name, (req) =>
        {
            // The 2x2 size is only a starting size: LoadImage resizes the texture to the decoded
            // image.
            var texture = new Texture2D(2, 2);
            // The && short-circuits, so LoadImage is never tried on a failed request. Data that is
            // not a decodable image also gives null.
            callback(req.result == UnityWebRequest.Result.Success && texture.LoadImage(req.downloadHandler.data) ? texture : null);
        }, progressCb);
    }

    public void LoadAssetBundleFromSD(string name, Action<AssetBundle> callback, Action<float> progressCb)
    {
        // If the file is missing or is not a bundle, load.assetBundle is null when the callback
        // runs.
        var load = AssetBundle.LoadFromFileAsync(Path.Combine(Application.persistentDataPath, name));
        PririToMain.Instance.StartCoroutine(Load(load, () => callback(load.assetBundle), progressCb));
    }

    public void LoadAudioFromSD(string name, Action<AudioClip> callback, Action<float> progressCb)
    {
        LoadFromSD(eAssetType.Audio, name, (req) =>
        {
            // The clip gets as many samples as the file has bytes, mono at 44100 Hz. For example,
            // 88200 bytes give a 2-second clip. The bytes themselves are not written into it.
            callback(req.result == UnityWebRequest.Result.Success ? AudioClip.Create(name, req.downloadHandler.data.Length, 1, 44100, false) : null);
        }, progressCb);
    }

    public void LoadTxtFromSD(string name, Action<string> callback, Action<float> progressCb)
    {
        LoadFromSD(eAssetType.Text, name, (req) =>
        {
            callback(req.result == UnityWebRequest.Result.Success ? req.downloadHandler.text : null);
        }, progressCb);
    }

    public T LoadFromResource<T>(eAssetType type, string name) where T : UnityEngine.Object
    {
        // The type is ignored. Resources.Load gives null when nothing at that path loads as T.
        return Resources.Load<T>(name);
    }

    public bool IsExsit<T>(eAssetType type, string name) where T : UnityEngine.Object
    {
        // The check does a full load of the asset.
        return LoadFromResource<T>(type, name) != null;
    }
}

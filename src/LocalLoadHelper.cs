/*
 * Loads assets one at a time on a persistent MonoBehaviour. StartLoad queues each request by path
 * and merges repeat requests into one. Each frame in which nothing is loading, Update starts a
 * Load coroutine for one queued path. Load reports progress every frame, then calls every merged
 * completion or error callback. Sprites come from Resources, asset bundles from a file, and any
 * other type through UnityWebRequest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// One pending load. The three callback lists run in parallel: entry i of each comes from the same
/// caller.
/// </summary>
public class LocalRequest
{
    public string path;
    public eAssetType type;
    /// <summary>
    /// Appends to the three lists in step, so the lists must already exist; StartLoad creates them
    /// before any call here.
    /// </summary>
    public void Add(Action<object> _cb, Action<float> _progressCb, Action<string> _errorCb)
    {
        cb.Add(_cb);
        progressCb.Add(_progressCb);
        errorCb.Add(_errorCb);
    }

    public List<Action<object>> cb;
    public List<Action<float>> progressCb;
    public List<Action<string>> errorCb;

}

public class LocalLoadHelper : MonoBehaviour
{
    private static LocalLoadHelper m_inst;
    /// <summary>
    /// Created lazily on first access and kept across scene loads, so the queue and any running
    /// load survive scene changes.
    /// </summary>
    public static LocalLoadHelper inst
    {
        get
        {
            if (m_inst == null)
            {
                var go = new GameObject("[LocalLoadHelp]");
                m_inst = go.AddComponent<LocalLoadHelper>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }

            return m_inst;
        }
    }
    /// <summary>
    /// Set by Update and cleared in Load's finally block, so at most one Load coroutine runs at a
    /// time.
    /// </summary>
    private bool isLoading;
    private string loadingPath;

    /// <summary>
    /// Requests still waiting to load. An entry is removed as soon as its load begins.
    /// </summary>
    public Dictionary<string, LocalRequest> listLocalRequest = new Dictionary<string, LocalRequest>();

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    public void StartLoad(string path, eAssetType type, Action<object> cb, Action<float> progressCb,Action<String> errorCb)
    {
        // Two calls with the same path before Update picks it up become one entry holding two
        // callbacks of each kind. The asset is loaded once and both callers receive the result.
        if (!listLocalRequest.ContainsKey(path))
        {
            var req = new LocalRequest()
            {
                cb = new List<Action<object>>(),
                progressCb = new List<Action<float>>(),
                errorCb = new List<Action<string>>(),
                path = path,
                type = type,
            };
            req.cb.Add(cb);
            req.progressCb.Add(progressCb);
            req.errorCb.Add(errorCb);

            listLocalRequest.Add(path, req);
        }
        else
        {
            listLocalRequest[path].Add(cb, progressCb, errorCb);
        }
    }

    private IEnumerator Load(eAssetType type, string path)
    {
        try
        {
            // When the entry is gone, nothing is loaded, and the finally block still clears
            // isLoading.
            if (this.listLocalRequest.ContainsKey(path))
            {
                var item = listLocalRequest[path];
                // The entry is removed and its callbacks are copied into pooled lists before
                // loading. A StartLoad for the same path during the load therefore creates a new
                // entry, which is loaded again afterwards.
                listLocalRequest.Remove(path);
                using (ListPool<Action<object>>.New(out var listCb))
                using (ListPool<Action<float>>.New(out var progressListCb))
                using (ListPool<Action<string>>.New(out var errorListCb)) { 
                    listCb.AddRange(item.cb);
                    progressListCb.AddRange(item.progressCb);
                    errorListCb.AddRange(item.errorCb);
                
                    if(type == eAssetType.Texture)
                    {
                        var po = Resources.LoadAsync<Sprite>(path);
                        po.allowSceneActivation = true;
                        // Every progress callback receives Unity's current progress once per frame
                        // until the operation finishes.
                        while (!po.isDone)
                        {
                            foreach (var progress in progressListCb)
                            {
                                progress?.Invoke(po.progress);
                            }

                            yield return null;
                        }

                        var texture = po.asset as Sprite;
                        // A missing sprite, or an asset that is not a Sprite, reports the path as
                        // the error.
                        if (texture == null)
                        {
                            Fail(errorListCb, path);
                        }
                        else foreach (var onComplete in listCb)
                        {
                            onComplete?.Invoke(texture);
                        }
                    }
                    else if(type == eAssetType.AssetBundle)
                    {
                        var www = AssetBundle.LoadFromFileAsync(path);
                        while (!www.isDone)
                        {
                            foreach (var progress in progressListCb)
                            {
                                progress?.Invoke(www.progress);
                            }

                            yield return null;
                        }

                        var bundle = www.assetBundle;
                        if (bundle == null)
                        {
                            Fail(errorListCb, path);
                        }
                        else foreach (var onComplete in listCb)
                        {
                            onComplete?.Invoke(bundle);
                        }
                    }
                    else
                    {
                        // Any other type treats the path as a URL. Success yields the raw bytes
                        // with that URL; failure passes the request's error text instead of the
                        // path.
                        using (var www = UnityWebRequest.Get(path))
                        {
                            www.SendWebRequest();

                            while (!www.isDone)
                            {

                                foreach (var progress in progressListCb)
                                {
                                    progress?.Invoke(www.downloadProgress);
                                }

                                yield return null;
                            }

                            if (www.result != UnityWebRequest.Result.Success)
                            {
                                Fail(errorListCb, www.error);
                            }
                            else foreach (var onComplete in listCb)
                            {
                                onComplete?.Invoke(new EURLResponse()
                                {
                                    bytes = www.downloadHandler.data,
                                    url = path,
                                });
                            }
                        }
                    }
                }

            }
        }
        finally
        {
            // This runs even when the request was stopped before loading began or a callback threw,
            // so Update can move on.
            isLoading = false;
        }
    }

    private static void Fail(List<Action<string>> errorCbs, string error)
    {
        foreach (var onError in errorCbs)
        {
            onError?.Invoke(error);
        }
    }

    /// <summary>
    /// Removes only a request that has not started. A load already running has removed its own
    /// entry, so it runs on and still calls its callbacks.
    /// </summary>
    public void StopLocalLoad(string path)
    {
        if (this.listLocalRequest.ContainsKey(path))
        {
            listLocalRequest.Remove(path);
        }
    }

    private void Update()
    {
        if (isLoading)
        {
            return;
        }

        if (listLocalRequest.Count <= 0)
        {
            return;
        }

        isLoading = true;
        // Takes whichever entry the dictionary enumerator yields first, which need not be the
        // oldest request.
        var e = listLocalRequest.GetEnumerator();
        e.MoveNext();
        var bundleKey = e.Current.Key;
        var item = this.listLocalRequest[bundleKey];

        // StartCoroutine runs Load up to its first yield at once, so the entry leaves the queue
        // during this call.
        StartCoroutine(Load(item.type, bundleKey));
    }
}

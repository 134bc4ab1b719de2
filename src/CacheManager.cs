using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Keeps loaded assets by name. Loads finish on a later frame, as asynchronous loads do; a preload
/// loads every listed name and reports how far it has come.
/// </summary>
public class CacheManager : ICacheManager
{
    private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
    private int loading;
    private int preloadTotal;
    private int preloadDone;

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
        assets.Clear();
    }

    public void PreLoadAssetBundle(Dictionary<eAssetType, List<string>> resources)
    {
        foreach (var names in resources.Values)
        {
            foreach (var name in names)
            {
                preloadTotal++;
                LoadAssetAsync(name, (asset) => preloadDone++);
            }
        }
    }

    public Object GetResource(string name)
    {
        return assets.GetValue(name);
    }

    public void UnLoadResource(string name)
    {
        assets.Remove(name);
    }

    public bool IsLoadingAsset()
    {
        return loading > 0;
    }

    public float GetLoadingProgress()
    {
        return preloadTotal == 0 ? 1f : (float)preloadDone / preloadTotal;
    }

    public void LoadAssetAsync(string name, Action<object> cb)
    {
        loading++;
        PririToMain.Instance.StartCoroutine(Load(name, cb));
    }

    private IEnumerator Load(string name, Action<object> cb)
    {
        Object asset;
        if (!assets.TryGetValue(name, out asset))
        {
            var request = Resources.LoadAsync(name);
            yield return request;
            asset = request.asset;
            if (asset != null)
            {
                assets[name] = asset;
            }
        }
        else
        {
            yield return null;
        }
        loading--;
        cb?.Invoke(asset);
    }

    /// <summary>
    /// The UI manager closes the screen whose mask was clicked.
    /// </summary>
    public IUICallBack GetUICallBack()
    {
        return Mgr.uiMgr as IUICallBack;
    }
}

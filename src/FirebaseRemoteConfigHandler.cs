/*
 * Wraps the default Firebase Remote Config instance. Init first sets the defaults, then fetches,
 * then activates. The caller's callback receives (activation completed, ActivateAsync result).
 * Steps are chained with ContinueWith, so the callback may run off the main thread. The getters
 * read whatever values are currently active.
 */
using System.Collections.Generic;
using Firebase.RemoteConfig;
using UnityEngine;
using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

public class FirebaseRemoteConfigHandler
{
    public bool fetched;

    public void Init(Dictionary<string, object> defaults, System.Action<bool, bool> fetchedCb)
    {
        SetDefault(defaults, () =>
        {
            Fetch(fetchedCb);
        });
    }

    public void Fetch(Action<bool, bool> fetchedCb)
    {
        // The fetch task's outcome is not checked, so activation runs whether or not the fetch
        // succeeded.
        FirebaseRemoteConfig.DefaultInstance.FetchAsync().ContinueWith(delegate (Task t)
        {
            FirebaseRemoteConfig.DefaultInstance.ActivateAsync().ContinueWith(delegate (Task<bool> f)
            {
                // Set even when activation failed, so it marks that the chain finished, not that
                // it succeeded.
                fetched = true;
                if (f.Status == TaskStatus.RanToCompletion)
                {
                    // f.Result is true when ActivateAsync reported that fetched values were
                    // activated.
                    fetchedCb?.Invoke(true, f.Result);
                }
                else
                {
                    fetchedCb?.Invoke(false, false);
                }
            });
        });
    }

    public bool GetBoolValue(string key)
    {

        return GetRCValue(key).BooleanValue;
    }

    public long GetLongValue(string key)
    {
        return GetRCValue(key).LongValue;
    }

    public string GetStringValue(string key)
    {
        return GetRCValue(key).StringValue;
    }

    public double GetDoubleValue(string key)
    {
        return GetRCValue(key).DoubleValue;
    }

    ConfigValue GetRCValue(string key)
    {
        return FirebaseRemoteConfig.DefaultInstance.GetValue(key);
    }

    private void SetDefault(Dictionary<string, object> defaults, Action cb)
    {
        FirebaseRemoteConfig.DefaultInstance.SetDefaultsAsync(defaults).ContinueWith(delegate (Task t)
        {
            // The task is not inspected, so the fetch starts even if setting the defaults failed.
            cb?.Invoke();
        });
    }
}

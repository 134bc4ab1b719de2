/*
 * Keeps a static registry of UIRollerAnimManager instances keyed by int. Callers can add, remove,
 * ask whether one has stopped, and send one reward list to all of them. The dictionary is created
 * only on the first Add, so every reader treats null as empty.
 */
using UnityEngine;
using System.Collections.Generic;


public static class UIRollerAnimList
{
    private static Dictionary<int, UIRollerAnimManager> uiRollerAnims;

    public static int GetDicCount()
    {
        return uiRollerAnims == null ? 0 : uiRollerAnims.Count;
    }

    public static void Add(int key, UIRollerAnimManager uiRollerAnim)
    {
        if (uiRollerAnims == null)
        {
            uiRollerAnims = new Dictionary<int, UIRollerAnimManager>();
        }

        // Dictionary.Add throws on a duplicate key, so an existing entry is dropped first and the
        // newer manager takes its place.
        if (uiRollerAnims.ContainsKey(key))
            uiRollerAnims.Remove(key);
        uiRollerAnims.Add(key, uiRollerAnim);
    }

    public static void Remove(int key)
    {
        if (uiRollerAnims == null) return;

        if (uiRollerAnims.ContainsKey(key))
            uiRollerAnims.Remove(key);
    }

    public static bool IsStop(int key)
    {
        var ret = false;
        if (uiRollerAnims == null) return false;

        // A key never added, or already removed, reports false, the same as a missing dictionary.
        if (uiRollerAnims.ContainsKey(key))
            ret = uiRollerAnims[key].IsStop;
        return ret;
    }

    public static void SetRewardId(List<ePropId> rewardId)
    {
        if (uiRollerAnims == null) return;

        using (var it = uiRollerAnims.GetEnumerator())
        {
            while (it.MoveNext())
            {
                it.Current.Value.SetRewardId(rewardId);
            }
        }
    }
}

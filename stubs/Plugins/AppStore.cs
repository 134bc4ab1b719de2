// Stand-in for the app store's billing (Unity IAP and the store behind it), not the store: no store
// or payment can be had here, so a purchase answers unpaid. Only a test's own call sets `paid`, to
// see what a paid purchase does.
using System;

public static class AppStore
{
    public static bool paid;

    public static void Purchase(string productId, Action<bool> onResult)
    {
        UnityEngine.Debug.Log("商店：" + productId + (paid ? " paid" : " unpaid"));
        onResult(paid);
    }

    /// <summary>
    /// Asks the store for the purchases made before: none can be had here, so none comes back.
    /// </summary>
    public static void Restore()
    {
        UnityEngine.Debug.Log("商店：restore");
    }
}

namespace UnityEngine.Purchasing
{
    /// <summary>Unity IAP's store listener. The game's purchases go through AppStore, which calls
    /// none of its members.</summary>
    public interface IStoreListener
    {
    }
}

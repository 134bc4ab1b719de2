/*
 * Declares sending a web request, by URL or as a prepared UnityWebRequest, with string success and
 * error callbacks.
 */
using System;
using UnityEngine.Networking;

public interface IWebManager : IMgr {
    void SendWebRequest(string url, Action<string> cb, Action<string> errCb);
    void SendWebRequest(UnityWebRequest req, Action<string> cb, Action<string> errCb);
}

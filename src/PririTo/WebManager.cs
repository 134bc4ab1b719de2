/*
 * Sends HTTP POST requests with UnityWebRequest as a coroutine on PririToMain.Instance and reports
 * either the response text or the error string through the given callbacks. The lifecycle methods
 * return fixed values, and a certificate check accepts only connections without SSL policy errors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.Networking;

namespace PririTo
{
    public class WebManager : IWebManager, IMgr
    {
        #region WWW
        public void Init()
        {
        }

        public bool CanSkip()
        {
            return false;
        }

        public bool IsInited()
        {
            return true;
        }

        public void Dispose()
        {

        }

        public void SendWebRequest(string url, Action<string> cb, Action<string> errCb)
        {
            // The POST carries no body, and the buffer handler is needed so the response text can
            // be read afterwards.
            var req = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
            req.downloadHandler = new DownloadHandlerBuffer();
            SendWebRequest(req, cb, errCb);
        }

        private IEnumerator SendReq(UnityWebRequest req, Action<string> cb, Action<string> errCb)
        {
            yield return req.SendWebRequest();
            // On a network or HTTP error only errCb runs, with the request's error message, and cb
            // is not called.
            if (req.isNetworkError || req.isHttpError)
            {
                errCb(req.error);
                yield break;
            }
            cb(req.downloadHandler.text);
        }

        public void SendWebRequest(UnityWebRequest req, Action<string> cb, Action<string> errCb)
        {
            // Runs as a coroutine of the start object, since this class is not a MonoBehaviour.
            PririToMain.Instance.StartCoroutine(SendReq(req, cb, errCb));
        }

        public  bool RemoteCertificateValidationCallback(System.Object sender,
                                                X509Certificate certificate,
                                                X509Chain chain,
                                                System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Any policy error, such as a name mismatch or an untrusted chain, rejects the
            // certificate.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
        #endregion
    }
}

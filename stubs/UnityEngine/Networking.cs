// Stand-in for the Unity engine (UnityEngine.dll, its Networking module), not the engine itself:
// UnityWebRequest does its real work over HttpClient for http(s) and over the file system for
// local paths; its result is read on the main thread, as a coroutine polls it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Requests run on a background Task through one shared HttpClient, or read local paths from
    /// disk, and Done fills in the response fields. A caller polls isDone, which also waits for a
    /// later frame, before reading those fields.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result;
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes;
        public byte[] data => bytes;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler : IDisposable
    {
        internal byte[] bytes;
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { bytes = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone => webRequest.isDone;
        public override float progress => webRequest.downloadProgress;
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbDELETE = "DELETE";

        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient();
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        Task task;
        int sentFrame;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        /// <summary>Done on a frame after the one it was sent in, as in Unity.</summary>
        public bool isDone => task != null && task.IsCompleted && Time.frameCount > sentFrame;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        /// <summary>
        /// Progress jumps straight from 0 to 1 in this stub, with none of the fractional values
        /// Unity reports during a transfer.
        /// </summary>
        public float downloadProgress => isDone ? 1f : 0f;
        public float uploadProgress => isDone ? 1f : 0f;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);

        public static UnityWebRequest Post(string uri, WWWForm formData) =>
            new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data) { contentType = "application/x-www-form-urlencoded" });

        public static UnityWebRequest Post(string uri, string postData) =>
            new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData)) { contentType = "application/x-www-form-urlencoded" });

        public void SetRequestHeader(string name, string value) => headers[name] = value;
        /// <summary>
        /// Always null in this stub, while Unity returns the named header of the response.
        /// </summary>
        public string GetResponseHeader(string name) => null;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (task == null)
            {
                sentFrame = Time.frameCount;
                task = Task.Run(Run);
            }
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }

        async Task Run()
        {
            try
            {
                var uri = new Uri(url, UriKind.RelativeOrAbsolute);
                if (!uri.IsAbsoluteUri || uri.IsFile)
                {
                    string path = uri.IsAbsoluteUri ? uri.LocalPath : url;
                    if (File.Exists(path)) Done(Result.Success, 200, File.ReadAllBytes(path), null);
                    else Done(Result.ConnectionError, 0, null, "Cannot connect to destination host");
                    return;
                }
                var req = new HttpRequestMessage(new HttpMethod(method), uri);
                if (uploadHandler?.bytes != null)
                {
                    req.Content = new ByteArrayContent(uploadHandler.bytes);
                    if (uploadHandler.contentType != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                foreach (var h in headers)
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                // A timeout of 0 means 100 seconds in this stub, while in Unity a timeout of 0
                // means no timeout.
                using (var cts = new System.Threading.CancellationTokenSource(timeout > 0 ? timeout * 1000 : 100000))
                {
                    var resp = await client.SendAsync(req, cts.Token);
                    var body = await resp.Content.ReadAsByteArrayAsync();
                    int code = (int)resp.StatusCode;
                    if (code >= 400) Done(Result.ProtocolError, code, body, "HTTP/1.1 " + code + " " + resp.ReasonPhrase);
                    else Done(Result.Success, code, body, null);
                }
            }
            catch (Exception e)
            {
                Done(Result.ConnectionError, 0, null, e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host");
            }
        }

        void Done(Result r, long code, byte[] body, string err)
        {
            responseCode = code;
            error = err;
            if (downloadHandler != null)
            {
                downloadHandler.bytes = body;
                downloadHandler.isDone = true;
            }
            result = r;
        }

        /// <summary>
        /// Empty in this stub, so the task keeps running, while Unity's Abort stops the request.
        /// </summary>
        public void Abort() { }
        public void Dispose() { }
    }
}

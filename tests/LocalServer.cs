using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Program.Tests
{
    /// <summary>An HTTP server on 127.0.0.1 for the tests: each request gets handle's status and body.</summary>
    public sealed class LocalServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Url;

        public LocalServer(Func<HttpListenerRequest, string, (int status, string body)> handle, int port = 0)
        {
            if (port == 0)
            {
                // Port 0 asks the system for a free port. The probe reads the port and releases it
                // so HttpListener can bind it.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(async () =>
            {
                // Requests are handled one after another, so a slow handler delays the next
                // request.
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    // GetContextAsync throws once the listener is closed, and returning ends the
                    // loop.
                    try { ctx = await listener.GetContextAsync(); } catch (Exception) { return; }
                    string requestBody = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    var (status, body) = handle(ctx.Request, requestBody);
                    var bytes = Encoding.UTF8.GetBytes(body);
                    ctx.Response.StatusCode = status;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    // Closing the response sends it to the client.
                    ctx.Response.Close();
                }
            });
        }

        /// <summary>
        /// Set on the first Dispose, so later calls return without closing the listener again.
        /// </summary>
        bool closed;

        public void Dispose()
        {
            if (closed) return;
            closed = true;
            listener.Close();
        }
    }
}

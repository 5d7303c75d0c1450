/*
 * Gives the web tests a local HTTP endpoint. The constructor picks a free port, starts listening
 * and launches one loop, which takes requests one at a time, logs each one, passes it to the
 * handler and then closes the response. Tests read Requests to see what a client sent, and they
 * dispose the server to stop the loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using DraveNix.Utilities.Net;

namespace Tests.Web
{
    /// <summary>
    /// A one-thread HttpListener on 127.0.0.1 and a free port, answering every request through
    /// the handler given to it. Requests are recorded as "METHOD /path".
    /// </summary>
    public sealed class LocalHttpServer : IDisposable
    {
        public delegate void Handler(HttpListenerRequest request, HttpListenerResponse response);

        private readonly HttpListener listener = new HttpListener();
        private readonly Handler handler;

        public List<string> Requests { get; } = new List<string>();

        public string Url { get; }

        public LocalHttpServer(Handler handler)
        {
            this.handler = handler;
            Url = $"http://127.0.0.1:{NetUtils.GetRandomUnusedPort()}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // The loop is not awaited. It ends when Close makes GetContextAsync throw.
            Task.Run(ServeAsync);
        }

        public static void Write(HttpListenerResponse response, int status, string contentType, string body)
        {
            // A null body is sent as an empty one. The length is set before the bytes are written,
            // so the client gets a fixed-length response.
            var bytes = Encoding.UTF8.GetBytes(body ?? "");
            response.StatusCode = status;
            if (contentType != null)
            {
                response.ContentType = contentType;
            }
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private async Task ServeAsync()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // Any failure to get a context ends the loop quietly, including the one that
                    // Dispose causes.
                    return;
                }

                // The lock is needed because the loop thread adds entries while a test thread may
                // read the list.
                lock (Requests)
                {
                    Requests.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
                }
                try
                {
                    handler(context.Request, context.Response);
                }
                finally
                {
                    // Closing in finally sends the response even when the handler throws, so the
                    // client is not left waiting. The exception then leaves the loop and ends it.
                    context.Response.Close();
                }
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}

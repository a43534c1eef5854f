// Stand-in for the Unity engine (headless): UnityWebRequest and WWW doing real, synchronous HTTP.
using System;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data = new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(data);
    }

    // The request runs to its end inside Send, so the returned operation is already done.
    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Requests give up after 30 seconds here, while a UnityWebRequest has no timeout unless
        /// its timeout is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string url;
        byte[] body;
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isHttpError => responseCode >= 400;

        internal UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public static UnityWebRequest Put(string url, byte[] bodyData) => new UnityWebRequest(url, "PUT") { body = bodyData };

        public AsyncOperation Send()
        {
            try
            {
                var req = new HttpRequestMessage(new HttpMethod(method), url);
                if (body != null) req.Content = new ByteArrayContent(body);
                using var res = client.Send(req);
                responseCode = (long)res.StatusCode;
                downloadHandler.data = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (isHttpError) error = "HTTP/1.1 " + responseCode + " " + res.ReasonPhrase;
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException || e is InvalidOperationException || e is UriFormatException)
            {
                error = e.Message;
            }
            return new AsyncOperation { isDone = true };
        }

        public void Dispose() { }
    }
}

namespace UnityEngine
{
    // A GET that has finished when constructed; the picture is a blank placeholder texture.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Networking.UnityWebRequest req;
        public WWW(string url)
        {
            req = new Networking.UnityWebRequest(url, "GET");
            req.Send();
        }
        public bool isDone => true;
        public override bool keepWaiting => false;
        public string error => req.error;
        public Texture2D texture => new Texture2D(2, 2);
        public void Dispose() { }
    }
}

// Stand-in for the Unity engine (headless): UnityWebRequest and WWW doing real, synchronous HTTP.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text => Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    // The request runs to its end inside Send, so the returned operation is already done.
    public class UnityWebRequest : IDisposable
    {
        internal static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        public string url { get; set; }
        public string method { get; set; } = "GET";
        public byte[] uploadData { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;
        readonly System.Collections.Generic.Dictionary<string, string> headers = new System.Collections.Generic.Dictionary<string, string>();

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public static UnityWebRequest Get(string url) => new UnityWebRequest(url, "GET");
        public static UnityWebRequest Put(string url, byte[] bodyData) => new UnityWebRequest(url, "PUT") { uploadData = bodyData };
        public static UnityWebRequest Put(string url, string bodyData) => Put(url, Encoding.UTF8.GetBytes(bodyData));
        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest() => Send();
        public UnityWebRequestAsyncOperation Send()
        {
            try
            {
                var req = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadData != null) req.Content = new ByteArrayContent(uploadData);
                foreach (var h in headers)
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var res = client.Send(req);
                responseCode = (long)res.StatusCode;
                downloadHandler.data = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (isHttpError) error = "HTTP/1.1 " + responseCode + " " + res.ReasonPhrase;
            }
            catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException || e is InvalidOperationException || e is UriFormatException)
            {
                isNetworkError = true;
                error = e.Message;
            }
            isDone = true;
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            op.Complete();
            return op;
        }
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    // A GET that has finished when constructed; the body is kept as text, bytes and a placeholder texture.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Networking.UnityWebRequest req;
        public WWW(string url)
        {
            this.url = url;
            req = Networking.UnityWebRequest.Get(url);
            req.Send();
        }
        public string url { get; }
        public bool isDone => true;
        public override bool keepWaiting => false;
        public string error => req.error;
        public string text => req.downloadHandler.text;
        public byte[] bytes => req.downloadHandler.data;
        public Texture2D texture => new Texture2D(2, 2) { _name = url };
        public void Dispose() { }
    }
}

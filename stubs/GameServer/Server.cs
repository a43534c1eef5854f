// Stand-in for the game's HTTP server: the listener on 127.0.0.1, the settings lookup and the console entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public partial class Server : IDisposable
    {
        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true };

        readonly HttpListener _listener = new HttpListener();
        readonly TextWriter _log;
        readonly object _lock = new object();

        public int Port { get; }

        /// <summary>Every message type received, valid token or not, in arrival order.</summary>
        public List<string> Received { get; } = new List<string>();

        Server(int port, TextWriter log)
        {
            Port = port;
            _log = log;
        }

        /// <summary>The port of `red-gift.service-url` in AppMulti.json (copied beside the assembly).</summary>
        public static int ConfiguredPort()
        {
            var path = Path.Combine(AppContext.BaseDirectory, "AppMulti.json");
            var root = JsonNode.Parse(File.ReadAllText(path));
            return new Uri((string)root["default"]["red-gift.service-url"]).Port;
        }

        /// <summary>Listens on http://127.0.0.1:port/api/messages until disposed.</summary>
        public static Server Start(int port, TextWriter log = null)
        {
            var server = new Server(port, log);
            server._listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            server._listener.Start();
            Task.Run(server.Loop);
            return server;
        }

        public void Dispose()
        {
            if (_listener.IsListening) _listener.Stop();
            _listener.Close();
        }

        async Task Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                try { Serve(ctx); }
                catch (Exception e) { _log?.WriteLine($"[GameServer] {e.Message}"); }
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            var res = ctx.Response;
            if (req.HttpMethod != "POST" || req.Url.AbsolutePath != "/api/messages")
            {
                res.StatusCode = 404;
                res.Close();
                return;
            }
            string body;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            string reply;
            lock (_lock) reply = Handle(req.QueryString["accessToken"], body);
            _log?.WriteLine($"[GameServer] {body} -> {reply}");
            var bytes = Encoding.UTF8.GetBytes(reply);
            res.ContentType = "application/json; charset=utf-8";
            res.ContentLength64 = bytes.Length;
            res.OutputStream.Write(bytes, 0, bytes.Length);
            res.Close();
        }

        /// <summary>Answers a JSON array of {type, data} with a JSON array of {type, data}.</summary>
        string Handle(string token, string body)
        {
            var replies = new List<object>();
            JsonArray messages;
            try { messages = JsonNode.Parse(body) as JsonArray; }
            catch (JsonException) { messages = null; }
            if (messages == null)
                replies.Add(Error("400", "request is not a JSON array"));
            else
                foreach (var item in messages)
                {
                    var type = (string)item?["type"];
                    var data = item?["data"] as JsonObject ?? new JsonObject();
                    Received.Add(type);
                    try { replies.Add(new { type, data = Dispatch(token, type, data) }); }
                    catch (Fail f) { replies.Add(Error(f.Code, f.Message)); }
                    catch (Exception e) { replies.Add(Error("500", e.Message)); }
                }
            return JsonSerializer.Serialize(replies, JsonOptions);
        }

        static object Error(string code, string message) => new { type = "system_error", data = new { code, message } };

        class Fail : Exception
        {
            public readonly string Code;
            public Fail(string code, string message) : base(message) { Code = code; }
        }
    }

    public static class Program
    {
        public static void Main()
        {
            using var server = Server.Start(Server.ConfiguredPort(), Console.Out);
            Console.WriteLine($"GameServer listening on http://127.0.0.1:{server.Port}/api/messages (Ctrl+C stops)");
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
        }
    }
}

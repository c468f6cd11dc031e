// Stand-in for the outside telemetry ingestion service (POST .../v2/track) that 024_ApplicationInsight's
// ApplicationInsightClient sends to, both through the TelemetryClient channel and through ExecuteCustomEventWebRequest.
// It takes one JSON item or newline-separated items (gzip or plain), accepts an item that has iKey, name, time and
// data.baseType, and answers {"itemsReceived","itemsAccepted","errors"} with 200 (all), 206 (some) or 400 (none),
// keeping every accepted item so a caller can see what arrived.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace TelemetrySinkStandIn
{
    public class TelemetrySink : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly JavaScriptSerializer _json = new JavaScriptSerializer();
        private readonly List<Dictionary<string, object>> _items = new List<Dictionary<string, object>>();

        /// <summary>Called with a one-line description of each accepted item.</summary>
        public Action<string> OnItem;

        /// <param name="prefix">e.g. http://127.0.0.1:47813/</param>
        public TelemetrySink(string prefix)
        {
            _listener.Prefixes.Add(prefix);
        }

        /// <summary>The accepted items so far.</summary>
        public List<Dictionary<string, object>> Items
        {
            get { lock (_items) return _items.ToList(); }
        }

        /// <summary>The event name, message or page name of each accepted item, in arrival order.</summary>
        public List<string> Names
        {
            get { return Items.Select(Describe).ToList(); }
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        public static Dictionary<string, object> BaseData(Dictionary<string, object> item)
        {
            return (Dictionary<string, object>)((Dictionary<string, object>)item["data"])["baseData"];
        }

        private static string Describe(Dictionary<string, object> item)
        {
            var baseData = BaseData(item);
            object text;
            if (!baseData.TryGetValue("name", out text) && !baseData.TryGetValue("message", out text))
                text = ((Dictionary<string, object>)item["data"])["baseType"];
            return text.ToString();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = _listener.GetContext();
                }
                catch (Exception)
                {
                    return; // closed
                }
                try
                {
                    Answer(ctx);
                }
                catch (Exception ex)
                {
                    Reply(ctx, 500, ex.Message);
                }
            }
        }

        private void Answer(HttpListenerContext ctx)
        {
            if (ctx.Request.HttpMethod != "POST" || !ctx.Request.Url.AbsolutePath.EndsWith("/track"))
            {
                Reply(ctx, 404, "Not found");
                return;
            }

            Stream body = ctx.Request.InputStream;
            if ((ctx.Request.Headers["Content-Encoding"] ?? "").Contains("gzip"))
                body = new GZipStream(body, CompressionMode.Decompress);
            string text;
            using (var reader = new StreamReader(body, Encoding.UTF8))
                text = reader.ReadToEnd();

            var lines = text.Split('\n').Where(l => l.Trim().Length > 0).ToList();
            var errors = new List<object>();
            int accepted = 0;
            for (int i = 0; i < lines.Count; i++)
            {
                string error = null;
                Dictionary<string, object> item = null;
                try
                {
                    item = _json.Deserialize<Dictionary<string, object>>(lines[i]);
                    // Any non-empty iKey is accepted here, whereas the real ingestion service
                    // rejects an instrumentation key it does not know.
                    foreach (var field in new[] { "iKey", "name", "time" })
                        if (!item.ContainsKey(field) || string.IsNullOrEmpty(item[field] as string))
                            error = "Field '" + field + "' on type 'Envelope' is required but missing or empty.";
                    var data = item.ContainsKey("data") ? item["data"] as Dictionary<string, object> : null;
                    if (error == null && (data == null || !data.ContainsKey("baseType") || !(data.ContainsKey("baseData"))))
                        error = "Field 'data' on type 'Envelope' is required but missing or empty.";
                }
                catch (Exception ex)
                {
                    error = "Invalid JSON: " + ex.Message;
                }

                if (error != null)
                {
                    errors.Add(new Dictionary<string, object> { { "index", i }, { "statusCode", 400 }, { "message", error } });
                    continue;
                }
                accepted++;
                lock (_items)
                    _items.Add(item);
                if (OnItem != null)
                    OnItem(((Dictionary<string, object>)item["data"])["baseType"] + ": " + Describe(item));
            }

            int status = accepted == lines.Count ? 200 : accepted > 0 ? 206 : 400;
            Reply(ctx, status, _json.Serialize(new Dictionary<string, object> {
                { "itemsReceived", lines.Count }, { "itemsAccepted", accepted }, { "errors", errors } }));
        }

        private static void Reply(HttpListenerContext ctx, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}

// Stand-in for the outside scenario store portal that 005_SimboxClient's Sync talks to (app.config keys WhitelistUrl,
// AckUrl, RegisterUrl, BrowseUrl). Written from the client's requests:
//   GET  <WhitelistUrl><device id>   -> the device's encrypted whitelist, or 400 "unknown device"
//   PUT  <AckUrl> (encrypted XML)    -> acknowledgement of a whitelist, 400 "unknown device" for a device it does not know
//   GET  <RegisterUrl><device id>, <BrowseUrl> -> the pages where a device would be registered
// It is a licence server and knows no device: every device is refused with 400 "unknown device", the answer that
// the client reports as Result.UnknownDevice. It issues no whitelist to anyone.
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace SimStorePortalStandIn
{
    public class PortalServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private Thread _thread;

        /// <summary>Number of requests answered so far.</summary>
        public int RequestCount { get; private set; }

        /// <summary>The device key of the last request, as sent by the client ("" when none).</summary>
        public string LastDeviceKey { get; private set; }

        /// <param name="prefix">e.g. http://127.0.0.1:47812/</param>
        public PortalServer(string prefix)
        {
            _listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            // Read what the client sent (the acknowledgement body) before answering.
            if (request.HasEntityBody)
                request.InputStream.CopyTo(System.IO.Stream.Null);
            LastDeviceKey = request.QueryString["devicekey"] ?? "";
            RequestCount++;
            var body = Encoding.UTF8.GetBytes("unknown device" + (LastDeviceKey.Length > 0 ? ": " + LastDeviceKey : ""));
            context.Response.StatusCode = 400;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _listener.Close();
        }
    }
}

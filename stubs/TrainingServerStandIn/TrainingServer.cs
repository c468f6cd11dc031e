// Stand-in for the outside training API server (institutions, class sessions) and the login server (access tokens)
// that 008_simmanagerlib's SimManager calls. Written from SimManager's requests:
//   GET /v1/OpenSimulation/institutions?pagenumber=&pagesize=&searchtext=   -> {RecordCount, Items} (name search, pages from 1)
//   GET /hstmsts/httpIssue.svc/?realm=...  (Authorization: Basic base64(user:password:organization)) -> token text, 401 otherwise
//   GET /v1/Simulation/class/sessions?startdate=&endDate=  (Authorization: SAML access_token=...) -> sessions overlapping the range
//   GET /v1/Simulation/class/session?sessionid=            (Authorization: SAML access_token=...) -> the session, 404 if unknown
// Institutions and sessions come from a JSON data file; accounts are given when it starts. It has no account of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace TrainingServerStandIn
{
    public class TrainingServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly JavaScriptSerializer _json = new JavaScriptSerializer();
        private readonly List<Dictionary<string, object>> _institutions = new List<Dictionary<string, object>>();
        private readonly List<Dictionary<string, object>> _sessions = new List<Dictionary<string, object>>();
        private readonly HashSet<string> _accounts = new HashSet<string>();
        private readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();
        private Thread _thread;

        // The fields a session search answers with; GetSession answers with all of them.
        private static readonly string[] SearchResultFields = { "SessionId", "ClassName", "OrganizationNodeId", "CourseName", "StartDate", "EndDate" };

        /// <summary>Number of requests answered so far.</summary>
        public int RequestCount { get; private set; }

        /// <param name="prefix">e.g. http://127.0.0.1:47811/</param>
        /// <param name="dataFile">JSON: {"Institutions":[...], "Sessions":[...]} (dates as yyyy-MM-ddTHH:mm:ss)</param>
        /// <param name="accounts">"user:password:organization" entries that may log in</param>
        public TrainingServer(string prefix, string dataFile, IEnumerable<string> accounts)
        {
            var data = _json.Deserialize<Dictionary<string, object>>(File.ReadAllText(dataFile));
            foreach (var item in (System.Collections.ArrayList)data["Institutions"])
                _institutions.Add((Dictionary<string, object>)item);
            foreach (var item in (System.Collections.ArrayList)data["Sessions"])
            {
                var session = (Dictionary<string, object>)item;
                session["StartDate"] = DateTime.Parse((string)session["StartDate"], CultureInfo.InvariantCulture);
                session["EndDate"] = DateTime.Parse((string)session["EndDate"], CultureInfo.InvariantCulture);
                _sessions.Add(session);
            }
            foreach (var account in accounts)
                _accounts.Add(account);
            _listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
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
                    Reply(ctx, 500, "text/plain", ex.Message);
                }
                RequestCount++;
            }
        }

        private void Answer(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.ToLowerInvariant();
            var query = ctx.Request.QueryString;
            string auth = ctx.Request.Headers["Authorization"] ?? "";

            if (path == "/v1/opensimulation/institutions")
            {
                string search = query["searchtext"] ?? "";
                int page = int.Parse(query["pagenumber"] ?? "1");
                int size = int.Parse(query["pagesize"] ?? "10");
                var found = _institutions.Where(i => ((string)i["InstitutionName"]).IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                ReplyJson(ctx, new Dictionary<string, object> {
                    { "RecordCount", found.Count },
                    { "Items", found.Skip(Math.Max(page - 1, 0) * size).Take(size).ToList() } });
            }
            else if (path == "/hstmsts/httpissue.svc/")
            {
                string account = null;
                if (auth.StartsWith("Basic "))
                    account = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring("Basic ".Length)));
                if (account == null || !_accounts.Contains(account) || string.IsNullOrEmpty(query["realm"]))
                {
                    Reply(ctx, 401, "text/plain", "Invalid credentials");
                    return;
                }
                string token = Guid.NewGuid().ToString("N");
                lock (_tokens)
                    _tokens[token] = account.Split(':')[2];
                Reply(ctx, 200, "text/plain", token);
            }
            else if (path == "/v1/simulation/class/sessions" || path == "/v1/simulation/class/session")
            {
                string token = auth.StartsWith("SAML access_token=") ? auth.Substring("SAML access_token=".Length) : "";
                bool known;
                lock (_tokens)
                    known = _tokens.ContainsKey(token);
                if (!known)
                {
                    Reply(ctx, 401, "text/plain", "Invalid token");
                    return;
                }

                if (path.EndsWith("sessions"))
                {
                    DateTime start = ParseDate(query["startdate"]), end = ParseDate(query["endDate"]);
                    var found = _sessions.Where(s => (DateTime)s["StartDate"] <= end && (DateTime)s["EndDate"] >= start)
                        .Select(s => s.Where(f => SearchResultFields.Contains(f.Key)).ToDictionary(f => f.Key, f => f.Value)).ToList();
                    ReplyJson(ctx, new Dictionary<string, object> { { "RecordCount", found.Count }, { "Items", found } });
                }
                else
                {
                    var session = _sessions.FirstOrDefault(s => string.Equals((string)s["SessionId"], query["sessionid"], StringComparison.OrdinalIgnoreCase));
                    if (session == null)
                        Reply(ctx, 404, "text/plain", "Session not found");
                    else
                        ReplyJson(ctx, session);
                }
            }
            else
            {
                Reply(ctx, 404, "text/plain", "Not found");
            }
        }

        // The client writes its local clock with a literal 'Z'; it is read back on the same clock as the data file.
        private static DateTime ParseDate(string s)
        {
            return DateTime.ParseExact(s, "yyyy-MM-ddTHH:mm:ss'Z'", CultureInfo.InvariantCulture);
        }

        private void ReplyJson(HttpListenerContext ctx, object body)
        {
            Reply(ctx, 200, "application/json", _json.Serialize(body));
        }

        private static void Reply(HttpListenerContext ctx, int status, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}

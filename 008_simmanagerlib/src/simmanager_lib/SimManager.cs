/*
 * Acts as a static client for the simulation server. Each operation has a blocking method that
 * builds a JSON request handler against a URL derived from Config. Each also has an Async twin
 * that runs the blocking method on a thread pool thread through delegate BeginInvoke and reports
 * the result through a static event. The access token saved by GetAccessToken is shared state that
 * GetScheduledSessions and GetSession read, so GetAccessToken must succeed before either of them.
 * Network failures are passed to HandleWebExceptions, which rethrows them as new WebExceptions
 * with fixed messages. The callbacks then turn those exceptions into event args with null results.
 */
using DALRIREX.OS.API;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace simmanager_lib
{
    public class SimManager
    {
        #region Declarations
        #region Data
        /// <summary>
        /// Stays empty until GetAccessToken succeeds. Every GetAccessToken call resets it first, so
        /// a failed login also clears any earlier token.
        /// </summary>
        private static string _accessToken = "";
        /// <summary>
        /// One shared instance is handed to every GetInstitutions caller and exposed through
        /// Institutions. Each call clears and refills it in place, so a reference a caller holds
        /// changes on the next call. It also serves as the lock object.
        /// </summary>
        private static SearchResultDTO<InstitutionDTO> institutions = new SearchResultDTO<InstitutionDTO>();
        private static SearchResultDTO<ClassSessionSearchResultDTO> scheduleSessions = new SearchResultDTO<ClassSessionSearchResultDTO>();
        #endregion

        #region Event handlers

        #region Get Institutions
        /// <summary>
        /// These delegate signatures mirror the blocking methods, so that BeginInvoke and EndInvoke
        /// can run those methods asynchronously.
        /// </summary>
        public delegate SearchResultDTO<InstitutionDTO> GetInstitutionsDelegate(string searchtext, int pagenumber, int pagesize);
        public delegate void GetInstítutionsEventHandler(InstitutionEventArgs arg);
        /// <summary>
        /// The completion events are raised on the thread pool thread that ran the call. UI
        /// subscribers must marshal back to their own thread.
        /// </summary>
        public static event GetInstítutionsEventHandler OnGetInstitutionsCompletedEventHandler;
        #endregion

        #region Get access token
        public delegate string GetAccessTokenDelegate(string username, string password, string organizationID);
        public delegate void GetAccessTokenEventHandler(AccessTokenEventArgs arg);
        public static event GetAccessTokenEventHandler OnGetAccessTokenCompletedEventHandler;
#endregion

        #region Get scheduled sessions
        public delegate SearchResultDTO<ClassSessionSearchResultDTO> GetScheduledSessionsDelegate(string userName, string password, string organizationID, string accessToken, bool thisDeviceOnly = true, bool todayOnly = true);
        public delegate void GetScheduledSessionsEventHandler(ScheduledSessionsEventArgs arg);
        public static event GetScheduledSessionsEventHandler OnGetScheduledSessionsCompletedEventHandler;
        #endregion

        #region Get session
        public delegate ClassSessionDTO GetSessionDelegate(Guid sessionId);
        public delegate void GetSessionEventHandler(SessionEventArgs arg);
        public static event GetSessionEventHandler OnGetSessionCompletedEventHandler;
        #endregion
        #endregion
        #endregion

        #region Properties
        #region Public
        public static string AccessToken
        {
            get
            {
                return _accessToken;
            }
        }

        public static SearchResultDTO<InstitutionDTO> Institutions
        {
            get
            {
                return institutions;
            }
        }

        public static SearchResultDTO<ClassSessionSearchResultDTO>  ScheduledSessions
        {
            get
            {
                return scheduleSessions;
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// Config falls back to a default only when the key is null, so this is false only when
        /// SimManagerServerURL is configured as an empty string.
        /// </summary>
        private static bool IsInitialized
        {
            get
            {
                return !string.IsNullOrEmpty(HostName);
            }
        }

        private static string HostName
        {
            get { return Config.ServerURL; }
        }

        private static string LoginHostName
        {
            get { return Config.LoginURL; }
        }

        /// <summary>
        /// Relative paths are appended straight after the trailing slash. For example,
        /// "institutions?..." becomes "{ServerURL}/v1/OpenSimulation/institutions?...". A server
        /// URL that ends in '/' gives a double slash.
        /// </summary>
        private static string OpenSimulationURL
        {
            get { return string.Format("{0}/v1/OpenSimulation/", HostName); }
        }

        private static string SimulationURL
        {
            get { return string.Format("{0}/v1/Simulation/", HostName); }
        }

        private static string HttpIssueURL
        {
            get { return string.Format("{0}/hstmsts/HttpIssue.svc/", LoginHostName); }
        }
        #endregion
        #endregion

        #region Methods

        #region Private
        /// <summary>
        /// Returns null when IsInitialized is false. Otherwise it prefixes url with
        /// OpenSimulationURL and sets the verb and the JSON content type.
        /// </summary>
        private static WebRequest CreateRequest(string url, string method)
        {
            if (!IsInitialized)
                return null;

            WebRequest req = WebRequest.Create(string.Format("{0}{1}", OpenSimulationURL, url));
            if (req != null)
            {
                req.Method = method;
                req.ContentType = "application/json";
            }
            return req;
        }
        #endregion

        #region Get institutions
        /// <summary>
        /// 
        /// </summary>
        /// <param name="searchtext"></param>
        /// <param name="pagenumber">0-based page number</param>
        /// <param name="pagesize"></param>
        /// <returns></returns>
        public static SearchResultDTO<InstitutionDTO> GetInstitutions(string searchtext = "", int pagenumber = 1, int pagesize = 10)
        {
            // The lock serializes concurrent calls, including Async ones on pool threads, so
            // clearing and refilling cannot interleave. Readers of the Institutions property do
            // not take this lock.
            lock (institutions)
            {
            // Items is emptied before the request, so it stays empty if the call fails.
            // RecordCount is not reset, so it changes only when a call succeeds.
            institutions.Items.Clear();

            // The search text is escaped, and null is treated as "". For example, ("St Mary", 0,
            // 10) requests "institutions?pagenumber=0&pagesize=10&searchtext=St%20Mary". No token
            // is passed, so the empty SAML header is sent.
            var simpost = new HttpWebRequestJsonHandler<SearchResultDTO<InstitutionDTO>>(
                                    OpenSimulationURL + string.Format("institutions?pagenumber={0}&pagesize={1}&searchtext={2}", pagenumber, pagesize, Uri.EscapeDataString(searchtext ?? "")),
                                    simmanager_lib.Method.GET);
            try
            {
                var result = simpost.DoCall();

                institutions.RecordCount = result.RecordCount;
                institutions.Items.AddRange(result.Items);
            }
            catch (WebException wex)
            {
                // HandleWebExceptions always throws, so the return below is reached only on
                // success. The lock statement releases the lock when the exception leaves this
                // block.
                HandleWebExceptions(wex);
            }

            return institutions;
            }
        }


        public static void GetInstitutionsAsync(string searchtext = "", int pagenumber = 1, int pagesize = 10)
        {
            GetInstitutionsDelegate wrappercall = GetInstitutions;
            AsyncCallback callback = new AsyncCallback(GetIstitutionsCallback);
            // The delegate is passed as the AsyncState so the callback can call EndInvoke on the
            // same instance. EndInvoke is what delivers the result or rethrows the failure.
            wrappercall.BeginInvoke(searchtext, pagenumber, pagesize, callback, wrappercall);
        }

        /// <summary>
        /// Only WebException is caught. Any other exception rethrown by EndInvoke leaves this
        /// callback, and no event is raised for it.
        /// </summary>
        private static void GetIstitutionsCallback(IAsyncResult ar)
        {
            try
            {
                GetInstitutionsDelegate context = (GetInstitutionsDelegate)ar.AsyncState;
                var result = context.EndInvoke(ar);
                if (OnGetInstitutionsCompletedEventHandler != null)
                    OnGetInstitutionsCompletedEventHandler(new InstitutionEventArgs() { result = result });
            }
            catch (WebException ex)
            {
                // The message and status come from the WebException that HandleWebExceptions
                // built. For example, an HTTP error arrives as ProtocolError with its fixed text.
                if (OnGetInstitutionsCompletedEventHandler != null)
                    OnGetInstitutionsCompletedEventHandler(new InstitutionEventArgs() { result = null, ErorMessage = ex.Message, Error = ex.Status });
            }
        }
        #endregion

        #region Get access token
        public static string GetAccessToken(string username, string password, string organizationID)
        {
            // Both checks run before any network traffic, and they throw instead of returning "".
            if (String.IsNullOrEmpty(username) || String.IsNullOrEmpty(password))
                throw new simmanager_lib.Response.InvalidCredentials();

            if (String.IsNullOrEmpty(organizationID))
                throw new simmanager_lib.Response.InvalidOrganization();

            string realm = "http://www.identity-provider.example/hlc";

            // Example: "u", "p" and "o" are sent as "Basic " followed by the Base64 of the UTF-8
            // bytes of "u:p:o".
            string svcCredentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}:{1}:{2}", username, password, organizationID)));
            string mAuth = string.Format("Basic {0}", svcCredentials);

            WebClient wclient = new WebClient();
            // The path passed to DownloadString starts with '/', so Uri resolution replaces the
            // base path and keeps only the scheme and host of LoginHostName.
            wclient.BaseAddress = HttpIssueURL;
            wclient.Headers.Add(HttpRequestHeader.Authorization, mAuth);

            _accessToken = "";
            try
            {
                string mLine = wclient.DownloadString(string.Format("/hstmsts/httpIssue.svc/?realm={0}", realm));
                // The whole response body is taken as the token, verbatim.
                _accessToken = mLine;
            }
            catch (WebException)
            {
            }

            return _accessToken;
        }

        public static void GetAccessTokenAsync(string username, string password, string organizationID)
        {
            GetAccessTokenDelegate wrappercall = GetAccessToken;
            AsyncCallback callback = new AsyncCallback(GetAccessTokenCallback);
            wrappercall.BeginInvoke(username, password, organizationID, callback, wrappercall);
        }

        /// <summary>
        /// Every failure, including the validation exceptions, is reported as an empty result, the
        /// same way a failed login is.
        /// </summary>
        private static void GetAccessTokenCallback(IAsyncResult ar)
        {
            try
            {
                GetAccessTokenDelegate context = (GetAccessTokenDelegate)ar.AsyncState;
                var result = context.EndInvoke(ar);
                if (OnGetAccessTokenCompletedEventHandler != null)
                    OnGetAccessTokenCompletedEventHandler(new AccessTokenEventArgs() { result = result });
            }
            catch (Exception)
            {
                if (OnGetAccessTokenCompletedEventHandler != null)
                    OnGetAccessTokenCompletedEventHandler(new AccessTokenEventArgs() { result = "" });
            }
        }
        #endregion Get access token

        #region Get scheduled sessions
        public static SearchResultDTO<ClassSessionSearchResultDTO> GetScheduledSessions(string userName, string password, string organizationID, string accessToken, bool thisDeviceOnly= true, bool todayOnly=true)
        {
            // The token check and the request both use the static AccessToken set by
            // GetAccessToken.
            if (string.IsNullOrEmpty(organizationID))
                throw new simmanager_lib.Response.InvalidOrganization();

            if (string.IsNullOrEmpty(AccessToken))
                throw new simmanager_lib.Response.InvalidToken();

            var sessions = new SearchResultDTO<ClassSessionSearchResultDTO>();
            // With todayOnly, the window runs from today at 00:00 to tomorrow at 00:00. Otherwise
            // it runs from 1000 days before now to 1000 days after.
            var startDate = todayOnly? DateTime.Today : DateTime.Now.AddDays(-1000);
            var endDate = todayOnly? DateTime.Today.AddDays(1) : DateTime.Now.AddDays(1000);
            Guid deviceId = Guid.Empty;

            // DateTime.Today and Now are local values, and ToString does not convert them. The
            // text sent is the local clock time followed by a literal 'Z'.
            var simpost = new HttpWebRequestJsonHandler<SearchResultDTO<ClassSessionSearchResultDTO>>(
                                    SimulationURL + string.Format(@"class/sessions?startdate={0}&endDate={1}", startDate.ToString("yyyy-MM-ddTHH:mm:ssZ"), endDate.ToString("yyyy-MM-ddTHH:mm:ssZ")),
                                    simmanager_lib.Method.GET,
                                    AccessToken);
            try
            {
                // On success the reply replaces the empty initial result. On failure
                // HandleWebExceptions throws, so that initial value is not returned.
                sessions = simpost.DoCall();
            }
            catch (WebException wex)
            {
                HandleWebExceptions(wex);
            }

            return sessions;
        }

        public static void GetScheduledSessionsAsync(string userName, string password, string organizationID, string accessToken, bool thisDeviceOnly = true, bool todayOnly = true)
        {
            GetScheduledSessionsDelegate wrappercall = GetScheduledSessions;
            AsyncCallback callback = new AsyncCallback(GetScheduledSessionsCallback);
            wrappercall.BeginInvoke(userName, password, organizationID, accessToken, thisDeviceOnly, todayOnly, callback, wrappercall);
        }

        /// <summary>
        /// The bare catch reports any failure as a null result, with no message or status.
        /// </summary>
        private static void GetScheduledSessionsCallback(IAsyncResult ar)
        {
            try
            {
                GetScheduledSessionsDelegate context = (GetScheduledSessionsDelegate)ar.AsyncState;
                var result = context.EndInvoke(ar);
                if (OnGetScheduledSessionsCompletedEventHandler != null)
                    OnGetScheduledSessionsCompletedEventHandler(new ScheduledSessionsEventArgs() { result = result });
            }
            catch
            {
                if (OnGetScheduledSessionsCompletedEventHandler != null)
                    OnGetScheduledSessionsCompletedEventHandler(new ScheduledSessionsEventArgs() { result = null });
            }
        }
        #endregion

        #region Get session
        public static ClassSessionDTO GetSession(Guid sessionId)
        {
            Guid sessionid = sessionId;
            ClassSessionDTO session = null;

            // The Guid is formatted in its default hyphenated form. The stored token is sent even
            // when it is empty, because unlike GetScheduledSessions no check runs first.
            var simpost = new HttpWebRequestJsonHandler<ClassSessionDTO>(
                                   SimulationURL + string.Format(@"class/session?sessionid={0}", sessionId),
                                   simmanager_lib.Method.GET, AccessToken);
            try
            {
                session = simpost.DoCall();
            }
            catch (WebException wex)
            {
                HandleWebExceptions(wex);
            }

            return session;
        }

        public static void GetSessionAsync(Guid sessionId)
        {
            GetSessionDelegate wrappercall = GetSession;
            AsyncCallback callback = new AsyncCallback(GetSessionCallback);
            wrappercall.BeginInvoke(sessionId, callback, wrappercall);
        }

        /// <summary>
        /// Only WebException becomes a null result. Any other exception leaves the callback without
        /// raising the event.
        /// </summary>
        private static void GetSessionCallback(IAsyncResult ar)
        {
            try
            {
                GetSessionDelegate context = (GetSessionDelegate)ar.AsyncState;
                var result = context.EndInvoke(ar);
                if (OnGetSessionCompletedEventHandler != null)
                    OnGetSessionCompletedEventHandler(new SessionEventArgs() { result = result });
            }
            catch (WebException)
            {
                if (OnGetSessionCompletedEventHandler != null)
                    OnGetSessionCompletedEventHandler(new SessionEventArgs() { result = null });
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// This method never returns normally. Every status maps to a new WebException with fixed
        /// text, and the original response and exception are not kept. For example, an HTTP 401
        /// reply arrives as ProtocolError and is rethrown with the invalid data or credentials
        /// message.
        /// </summary>
        private static void HandleWebExceptions(WebException wex)
        {
            switch (wex.Status)
            {
                case WebExceptionStatus.ConnectFailure:
                    throw new WebException("Error: The connection to the server could not be established.", WebExceptionStatus.ConnectFailure);

                case WebExceptionStatus.ConnectionClosed:
                    throw new WebException("Error: The connection to the server has been closed.", WebExceptionStatus.ConnectionClosed);

                case WebExceptionStatus.ProtocolError:
                    throw new WebException("Error: The call to the server contains invalid data or the credentials are invalid.", WebExceptionStatus.ProtocolError);

                case WebExceptionStatus.RequestCanceled:
                    throw new WebException("Error: The request could not be completed.", WebExceptionStatus.RequestCanceled);

                case WebExceptionStatus.Timeout:
                    throw new WebException("Error: The request timed out before it has completed.", WebExceptionStatus.Timeout);

                default:
                    // Unmapped statuses become UnknownError with the original status name
                    // appended. For example, NameResolutionFailure gives "An unknown error has
                    // occurred.\nNameResolutionFailure".
                    throw new WebException(string.Format("An unknown error has occurred.\n{0}", wex.Status.ToString()), WebExceptionStatus.UnknownError);
            }
        }
        #endregion
        #endregion
    }
}

/*
 * Talks to one router through its web pages over HTTP: logging in, reading and parsing status
 * pages, downloading the saved configuration, posting forms and uploading files. All traffic goes
 * through Request. Request shares one CookieContainer so the session from TryLogin carries over,
 * follows redirects and returns the path the router finally answered with. Callers compare that
 * path with the page they expected, and landing on the login page means the session is not
 * authorised. Each exchange updates routerState, which tells a failed request apart from refused
 * access and from a connection dropped after sending, recorded as Restarting. The static Apply and
 * ApplyBinary accept any IRouter but work only on this class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;

namespace JaltaVik
{
    /*
     * http://192.168.170.254/
     * 
     * Every request goes over the same cookie session. When the router has a password, its pages
     * answer with /login.asp until the password has been posted there; the session cookie it sets
     * is sent with every later request.
     */
    public class RouterWRN500 : IRouter
    {
        /// <summary>
        /// Creates the router and its data for one address, so callers never name the internal
        /// page classes.
        /// </summary>
        public static class RouterWRN500Factory
        {
            public static IRouter CreateRouter(IPAddress address)
            {
                return new RouterWRN500(address);
            }

            public static IRouterData CreateRouterData()
            {
                return new RouterDataWRN500();
            }
        }

        /// <summary>
        /// A reply whose final path is this page means the router wants the password.
        /// </summary>
        private const string LoginUrl = "/login.asp";
        /* The menu page; it is read before a page that needs a preparation page (wlbasic.asp). */
        private const string PreparationUrl = "/left.asp";
        private const string SaveConfigUrl = "/goform/formSaveConfig";
        /// <summary>
        /// Milliseconds, used both for the whole request and for each read or write.
        /// </summary>
        private const int RequestTimeout = 20000;

        private readonly IPAddress address;
        /// <summary>
        /// One container for the object's lifetime keeps the session cookie between requests.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();
        private RouterState routerState = RouterState.Unknown;

        public RouterWRN500(IPAddress address)
        {
            this.address = address;
        }

        /// <summary>
        /// State of the last exchange: Success, Failed, AccessDenied (login page or 401/403) or
        /// Restarting (the router dropped the connection after the request was sent).
        /// </summary>
        public RouterState RouterState
        {
            get { return routerState; }
        }

        public bool TryLogin(CancellationToken cancellationToken, out bool hasPassword)
        {
            hasPassword = false;
            string path;
            byte[] reply;

            // The status page is requested only to see whether the router redirects to the login
            // page.
            if (!Request(cancellationToken, "GET", "/status.asp", null, null, out path, out reply))
                return false;

            // No redirect to the login page means no password is set, and hasPassword stays false.
            if (path != LoginUrl)
            {
                Log.Info("Router at {0} did not ask for a password", address);
                routerState = RouterState.Success;
                return true;
            }

            hasPassword = true;
            string password = Tools.GetAppSettingOrDefault<string>("RouterPassword", "");
            // The password is URL-escaped so that characters such as & or = do not break the form
            // body.
            if (!Request(cancellationToken, "POST", LoginUrl, "application/x-www-form-urlencoded",
                Encoding.ASCII.GetBytes("password=" + Uri.EscapeDataString(password)), out path, out reply))
                return false;

            // Being sent back to the login page after posting means the password was refused.
            if (path == LoginUrl)
            {
                Log.Error("Login to router at {0} was refused", address);
                routerState = RouterState.AccessDenied;
                return false;
            }

            Log.Info("Logged in to router at {0}", address);
            // routerState was already set to Success by the last Request.
            return true;
        }

        public bool GetRouterPage(IRouterPage routerPage, out string description)
        {
            string path;
            byte[] reply;

            // Values that the page does not give keep their defaults.
            routerPage.SetDefault();

            // The preparation page is read only for pages that require it, and its content is
            // discarded.
            if (routerPage.RequirePreparationPage &&
                !Request(CancellationToken.None, "GET", PreparationUrl, null, null, out path, out reply))
            {
                description = "Unable to read preparation page " + PreparationUrl;
                return false;
            }

            if (!Request(CancellationToken.None, "GET", routerPage.SourceUrl, null, null, out path, out reply))
            {
                description = "Unable to read page " + routerPage.SourceUrl;
                return false;
            }

            // A redirect to any other page fails even though the read succeeded; only a redirect
            // to the login page also changes routerState.
            if (path != routerPage.SourceUrl)
            {
                description = string.Format("Router answered {0} instead of {1}", path, routerPage.SourceUrl);
                Log.Error(description);
                if (path == LoginUrl)
                    routerState = RouterState.AccessDenied;
                return false;
            }

            List<string> errors;
            // The body is decoded as UTF-8 before parsing.
            if (!routerPage.Parse(Encoding.UTF8.GetString(reply), out errors))
            {
                description = string.Join(Environment.NewLine, errors.ToArray());
                Log.Error("Parsing {0} failed: {1}", routerPage.SourceUrl, Tools.ReplaceNewLines(description));
                return false;
            }

            description = routerPage.Description;
            return true;
        }

        public bool GetConfiguration(out byte[] data)
        {
            string path;
            string contentType;

            // This form asks the router for its saved configuration file.
            if (!Request(CancellationToken.None, "POST", SaveConfigUrl, "application/x-www-form-urlencoded",
                Encoding.ASCII.GetBytes("save=Save...&submit-url=%2Fsaveconf.asp"), out path, out data, out contentType))
                return false;

            // The router sends the file itself; an HTML page here means it refused.
            if (contentType == null || !contentType.StartsWith("application/octet-stream"))
            {
                Log.Error("Router answered {0} ({1}) instead of the configuration file", path, contentType);
                // data is cleared so that a caller never receives an HTML page as configuration.
                data = null;
                return false;
            }

            Log.Info("Got {0} bytes of configuration from router", data.Length);
            return true;
        }

        /// <summary>
        /// Posts a form; the router answers with the page given in submit-url, which must be one of
        /// pages.
        /// </summary>
        public static bool Apply(CancellationToken cancellationToken, IRouter irouter, string applyData, string method, string url, string[] pages)
        {
            // Only this class's Request can be used, so any other IRouter is rejected.
            RouterWRN500 router = irouter as RouterWRN500;
            if (router == null)
            {
                Log.Error("{0}: Called with wrong argument for router", method);
                return false;
            }

            Log.Info("{0}: {1} {2}", method, url, applyData);
            string path;
            byte[] reply;
            if (!router.Request(cancellationToken, "POST", url, "application/x-www-form-urlencoded",
                Encoding.ASCII.GetBytes(applyData), out path, out reply))
            {
                Log.Error("{0}: Request to {1} failed", method, url);
                return false;
            }

            // pages lists every acceptable answer, because one form can redirect to more than one
            // page.
            if (!pages.Contains(path))
            {
                Log.Error("{0}: Router answered {1} instead of {2}", method, path, string.Join(" or ", pages));
                if (path == LoginUrl)
                    router.routerState = RouterState.AccessDenied;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Posts a form and hands the outcome (true for an error) to callback.
        /// </summary>
        public bool Apply(CancellationToken cancellationToken, string url, string applyData, Action<bool> callback)
        {
            Log.Info("Apply: {0} {1}", url, applyData);
            string path;
            byte[] reply;
            // A redirect to the login page counts as failure even when the request succeeded; any
            // other page is accepted.
            bool ok = Request(cancellationToken, "POST", url, "application/x-www-form-urlencoded",
                Encoding.ASCII.GetBytes(applyData), out path, out reply) && path != LoginUrl;

            if (callback != null)
                callback(!ok);
            return ok;
        }

        /// <summary>
        /// Uploads a file as multipart/form-data. field and button are the form's field names;
        /// when null the file goes without a field name and no button is sent. The router answers
        /// with errorText in its page when it refuses the file.
        /// </summary>
        public static bool ApplyBinary(CancellationToken cancellationToken, IRouter irouter, byte[] data, string fileName,
            string field, string button, string method, string url, string page, string errorText)
        {
            RouterWRN500 router = irouter as RouterWRN500;
            if (router == null)
            {
                Log.Error("{0}: Called with wrong argument for router", method);
                return false;
            }

            // The boundary is built from the current clock ticks in hex, so it changes from one
            // upload to the next.
            string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
            MemoryStream body = new MemoryStream();
            StringBuilder head = new StringBuilder();
            head.Append("--" + boundary + "\r\n");
            head.Append("Content-Disposition: form-data; ");
            if (field != null)
                head.Append("name=\"" + field + "\"; ");
            // Only the file name part of fileName is sent, never its directory.
            head.Append("filename=\"" + Path.GetFileName(fileName) + "\"\r\n");
            head.Append("Content-Type: application/octet-stream\r\n\r\n");
            byte[] bytes = Encoding.UTF8.GetBytes(head.ToString());
            body.Write(bytes, 0, bytes.Length);
            body.Write(data, 0, data.Length);

            // The CRLF ends the file part before the next boundary.
            StringBuilder tail = new StringBuilder("\r\n");
            if (button != null)
            {
                tail.Append("--" + boundary + "\r\n");
                // The button field carries its own name as its value.
                tail.Append("Content-Disposition: form-data; name=\"" + button + "\"\r\n\r\n" + button + "\r\n");
            }
            // The closing boundary ends with two extra dashes.
            tail.Append("--" + boundary + "--\r\n");
            bytes = Encoding.UTF8.GetBytes(tail.ToString());
            body.Write(bytes, 0, bytes.Length);

            Log.Info("{0}: uploading {1} ({2} bytes) to {3}", method, fileName, data.Length, url);
            string path;
            byte[] reply;
            if (!router.Request(cancellationToken, "POST", url, "multipart/form-data; boundary=" + boundary,
                body.ToArray(), out path, out reply))
            {
                Log.Error("{0}: Upload to {1} failed", method, url);
                return false;
            }

            string text = Encoding.UTF8.GetString(reply);
            // Refusal is judged by errorText in the reply or by the login page; page itself is
            // only logged, never checked.
            if (text.Contains(errorText) || path == LoginUrl)
            {
                Log.Error("{0}: Router refused the file ({1}): {2}", method, path, Tools.ReplaceNewLines(text));
                return false;
            }

            Log.Info("{0}: Router accepted the file and answered {1} (expected {2})", method, path, page);
            return true;
        }

        private bool Request(CancellationToken cancellationToken, string method, string url, string contentType, byte[] body,
            out string path, out byte[] reply)
        {
            string replyType;
            // Overload for callers that do not need the reply's content type.
            return Request(cancellationToken, method, url, contentType, body, out path, out reply, out replyType);
        }

        /// <summary>
        /// Sends one request and follows redirects; path is the page the router finally answered
        /// with.
        /// </summary>
        private bool Request(CancellationToken cancellationToken, string method, string url, string contentType, byte[] body,
            out string path, out byte[] reply, out string replyType)
        {
            path = null;
            reply = null;
            replyType = null;

            // A token that is already cancelled stops the request before any connection is made.
            if (cancellationToken.IsCancellationRequested)
                return false;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + address + url);
            request.Method = method;
            request.CookieContainer = cookies;
            request.AllowAutoRedirect = true;
            request.Timeout = RequestTimeout;
            request.ReadWriteTimeout = RequestTimeout;
            // With KeepAlive off, every request opens a new connection.
            request.KeepAlive = false;
            // Tells the catch whether the body was fully written, which decides between Restarting
            // and Failed.
            bool sent = false;

            try
            {
                // Cancelling aborts the request while it runs; disposing the registration detaches
                // the abort once the request is done.
                using (cancellationToken.Register(request.Abort))
                {
                    if (body != null)
                    {
                        request.ContentType = contentType;
                        request.ContentLength = body.Length;
                        using (Stream stream = request.GetRequestStream())
                        {
                            stream.Write(body, 0, body.Length);
                        }
                    }
                    sent = true;

                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    using (Stream stream = response.GetResponseStream())
                    {
                        MemoryStream content = new MemoryStream();
                        stream.CopyTo(content);
                        reply = content.ToArray();
                        // After automatic redirects ResponseUri is the final address, so path
                        // names the page actually served, for example /login.asp for a request to
                        // /status.asp.
                        path = response.ResponseUri.AbsolutePath;
                        replyType = response.ContentType;
                    }
                }
            }
            catch (WebException ex)
            {
                // An HTTP error status still comes with a response; 401 and 403 count as access
                // denied, every other status as failed.
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response != null)
                {
                    Log.Error("{0} {1} answered {2}", method, url, (int)response.StatusCode);
                    routerState = response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden
                        ? RouterState.AccessDenied : RouterState.Failed;
                }
                else if (sent && !cancellationToken.IsCancellationRequested && ex.Status != WebExceptionStatus.ConnectFailure)
                {
                    // A lost connection after sending, not caused by cancellation and not a failed
                    // connect, is recorded as the router restarting.
                    Log.Info("{0} {1}: connection lost ({2}), the router is restarting", method, url, ex.Status);
                    routerState = RouterState.Restarting;
                }
                else
                {
                    Log.Error(ex, string.Format("{0} {1} failed", method, url));
                    routerState = RouterState.Failed;
                }
                return false;
            }
            catch (IOException ex)
            {
                // An IOException while reading or writing the streams counts as a plain failure.
                Log.Error(ex, string.Format("{0} {1} failed", method, url));
                routerState = RouterState.Failed;
                return false;
            }

            // Success is recorded for any completed exchange, even when the page served is the
            // login page; callers check path for that.
            routerState = RouterState.Success;
            return true;
        }
    }
}

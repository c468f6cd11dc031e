/*
 * Sends one HTTP request with JSON headers and deserializes the JSON reply into T. It also
 * persists per-user settings under a current-user registry key. Each handler wraps a single
 * HttpWebRequest: the constructor fixes the URL, verb and headers, and one DoCall then sends it. A
 * request cannot be sent twice, so callers build a new handler for every call. The Registry
 * properties reopen the same subkey on every get or set and keep no cached state.
 */
using System;
using System.Linq;
using System.Web.Script.Serialization;
using System.Net;
using System.IO;

namespace simmanager_lib
{
    public class HttpWebRequestJsonHandler<T> where T : class
    {
        private HttpWebRequest _req = null;

        public HttpWebRequestJsonHandler(string call, Method method, string accessToken="")
        {
            _req = (HttpWebRequest)HttpWebRequest.Create(call);
            // Enum.GetName turns Method.GET or Method.POST into the verb text "GET" or "POST" that
            // HttpWebRequest expects.
            _req.Method = Enum.GetName(typeof(Method), method);
            _req.Accept = "application/json";
            _req.ContentType = "application/json";
            // The header is added even with the default empty token, and then goes out as "SAML
            // access_token=" with nothing after it.
            _req.Headers.Add(HttpRequestHeader.Authorization, string.Format("SAML access_token={0}", accessToken));
        }

        /// <summary>
        /// Serializes postData to JSON and writes it as the UTF-8 request body before asking for
        /// the response. HttpWebRequest refuses a request stream for GET, so this overload works
        /// only with Method.POST.
        /// </summary>
        public T DoCall(T postData)
        {
            var serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(postData);

            var byteArray = System.Text.Encoding.UTF8.GetBytes(json);

            // The stream must be closed by the end of this block before GetResponse, so that the
            // body is complete when the request is sent.
            using (Stream s = _req.GetRequestStream())
            {
                s.Write(byteArray, 0, byteArray.Length);
            }

            // A non-success HTTP status or a network failure surfaces here as a WebException,
            // which the SimManager callers catch.
            using (WebResponse webResponse = _req.GetResponse())
            using (var reader = new StreamReader(webResponse.GetResponseStream(), System.Text.Encoding.UTF8))
            {
                // The whole body is read, then deserialized. Malformed JSON raises an
                // ArgumentException from the serializer rather than a WebException.
                return serializer.Deserialize<T>(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Sends the request with no body, as the GET calls in SimManager do, and deserializes the
        /// reply the same way as the POST overload.
        /// </summary>
        public T DoCall()
        {
            using (WebResponse webResponse = _req.GetResponse())
            using (var reader = new StreamReader(webResponse.GetResponseStream(), System.Text.Encoding.UTF8))
            {
                var serializer = new JavaScriptSerializer();

                return serializer.Deserialize<T>(reader.ReadToEnd());
            }
        }
    }

    /// <summary>
    /// CreateSubKey opens the key or creates it if it is missing, so reads on a fresh profile
    /// return the "" default instead of failing.
    /// </summary>
    public static class Registry
    {
        public static string Institution
        {
            get
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Zalrevel Medical\SimManager"))
                {
                    // GetValue returns the "" default when the value is missing. The cast throws
                    // InvalidCastException if something other than a string is stored there.
                    var value = key.GetValue("Institution", "");
                    return (string)value;
                }
            }
            set
            {
                var newValue = value;
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Zalrevel Medical\SimManager"))
                {
                    // RegistryKey.SetValue throws ArgumentNullException for a null value, so
                    // assigning null to any of these properties fails.
                    key.SetValue("Institution", newValue);
                }
            }
        }

        public static string Organization
        {
            get
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Zalrevel Medical\SimManager"))
                {
                    var value = key.GetValue("Organization", "");
                    return (string)value;
                }
            }
            set
            {
                var newValue = value;
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Zalrevel Medical\SimManager"))
                {
                    key.SetValue("Organization", newValue);
                }
            }
        }

        public static string Username
        {
            get
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Zalrevel Medical\SimManager"))
                {
                    var value = key.GetValue("Username", "");
                    return (string)value;
                }
            }
            set
            {
                string newValue = value;
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Zalrevel Medical\SimManager"))
                {
                    key.SetValue("Username", newValue);
                }
            }
        }

        public static string Password
        {
            set
            {
                string encoded = value;
                // Convert the given password to a Base64 encoded string to make it unreadable in Regedit.
                // Add some cryptic string around to make it tough to decode from Regedit.
                encoded = helpers.EncodeTo64(DateTime.Now.ToString() + "ZalrevelPre" + encoded + "ZalrevelPost" + DateTime.Now.Ticks.ToString());

                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Zalrevel Medical\SimManager"))
                {
                    key.SetValue("Password", encoded);
                }
            }

            // Reverses the setter. It Base64-decodes the value, drops everything up to and
            // including the first "ZalrevelPre", then cuts at the first "ZalrevelPost" that
            // follows. A missing value decodes to "" and is returned as is, and text without the
            // markers comes back whole. A password that itself contains "ZalrevelPost" comes back
            // cut short at that point. Text that is not valid Base64 makes DecodeFrom64 throw
            // FormatException.
            get
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Zalrevel Medical\SimManager"))
                {
                    var value = key.GetValue("Password", "");

                    // Convert back the stored value, to find the original password.
                    var s = helpers.DecodeFrom64((string)value);
                    var idx = s.IndexOf("ZalrevelPre");
                    if (idx < 0)
                        return s;

                    s = s.Substring(idx + "ZalrevelPre".Length);
                    idx = s.IndexOf("ZalrevelPost");
                    if (idx < 0)
                        return s;

                    return s.Substring(0, idx);
                }
            }
        }

        /// <summary>
        /// Converts between a string's ASCII bytes and Base64 text, for the Password property only.
        /// </summary>
        static class helpers
        {
            public static string EncodeTo64(string toEncode)
            {
                byte[] toEncodeAsBytes = System.Text.Encoding.ASCII.GetBytes(toEncode);
                return System.Convert.ToBase64String(toEncodeAsBytes);
            }

            public static string DecodeFrom64(string encodedData)
            {
                byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
                return System.Text.Encoding.ASCII.GetString(encodedDataAsBytes);
            }
        }
    }
}

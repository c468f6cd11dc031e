/*
 * Sends usage telemetry to Application Insights through one shared client object. Initialize reads
 * a verbosity setting from the installation registry and creates a TelemetryClient. It tags the
 * client with machine identifiers read over WMI, sends an "Application Start" event and starts a
 * run-time stopwatch. The Track methods then filter each item by verbosity and severity and
 * swallow any exception. Close reports the elapsed run time, flushes and releases the client. A
 * separate static path builds Application Insights JSON by hand and posts it over HTTP without the
 * SDK client.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Microsoft.ApplicationInsights;

using System.Management;
using UnifiedTools;
using System.IO;
using System.Threading;

namespace ApplicationInsight
{
    /// <summary>
    /// Single shared instance created on first read of Instance; the constructor is protected, so
    /// other code reaches it through Instance or a subclass.
    /// </summary>
    public class ApplicationInsightClient
    {
        /// <summary>
        /// Stays null until Initialize completes its setup and again after Close; every Track
        /// method checks it, so calls made before Initialize or after Close send nothing.
        /// </summary>
        private TelemetryClient _client = null;

        private static ApplicationInsightClient _instance = null;
        public static ApplicationInsightClient Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new ApplicationInsightClient();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The numbers match Microsoft.ApplicationInsights.DataContracts.SeverityLevel (Verbose 0
        /// to Critical 4), which the casts in TrackTrace rely on.
        /// </summary>
        public enum SeverityLevel
        {
            Critical = 4,
            Error = 3,
            Information = 1,
            Verbose = 0,
            Warning = 2
        }

        public enum VerbosityEnum
        {
            None = 0,
            MDT = 1,
            Default = 2,
            Verbose = 3
        }

        /// <summary>
        /// Stays None unless Initialize parses a setting, and None blocks every Track method except
        /// TrackEventForced.
        /// </summary>
        private VerbosityEnum _verbosity = VerbosityEnum.None;

        /// <summary>
        /// Measures run time from the end of Initialize to Close, which sends it as the
        /// "Application Duration" event.
        /// </summary>
        Stopwatch _watch = new Stopwatch();

        private String _appName = "";
        private bool _isTool = false;



        protected ApplicationInsightClient() { }

        /// <summary>
        /// Does nothing if Initialize never created a client, for example while a debugger was
        /// attached. Because the client is set back to null, Initialize may be called again after
        /// Close.
        /// </summary>
        public void Close()
        {
            if (_client != null)
            {
                if (!_isTool)
                {
                    Dictionary<String, String> infoDictionary =
                            new Dictionary<string, string>(){{"App Name", _appName}};
                    // Critical passes AllowTracking at every verbosity except None. The call stops
                    // _watch, so a later duration read stays frozen.
                    TrackTimedEvent("Application Duration", ApplicationInsightClient.SeverityLevel.Critical, _watch, infoDictionary, null);
                }

                _client.Flush();
                _client.Flush();
                // Flush can return before queued items are transmitted, so the one-second pause
                // gives them time to leave before the client is released.
                Thread.Sleep(1000);
                _client = null;
            }
        }

        /// <summary>
        /// Throws if called again while a client exists. Every lookup below swallows its own
        /// errors, so a missing identifier is sent as an empty string.
        /// </summary>
        public void Initialize(string instrumentationKey, string name, String version, String language, string screenResolution = null, Dictionary<String, String> customProperties = null, bool isTool = false)
        {
            // Set before the once-only check, so even a rejected second call replaces the stored
            // name.
            _appName = name;
            if (_client != null)
                throw new Exception("You can only call ApplicationInsight.Initialize once");

            // Under a debugger the method returns with the client null and verbosity None, which
            // turns every later tracking call into a no-op.
            if (Debugger.IsAttached)
            {
                return;
            }

            {
                // A value that does not parse as a VerbosityEnum name or number, including null,
                // leaves verbosity at None and turns tracking off. For example, "Default" or "2"
                // gives Default.
                string s = InstallationManager.Instance.GetInstallation(InstallationManager.InstallationEnum.AuditLogger).GetProductRegistryEntry("ApplicationInsight");

                VerbosityEnum res = VerbosityEnum.None;
                if (!Enum.TryParse<VerbosityEnum>(s, out res))
                {
                    res = VerbosityEnum.None;
                }

                _verbosity = res;
            }

            _client = new TelemetryClient();
            _client.InstrumentationKey = instrumentationKey;

            // Only the first returned instance is used. If the query fails, the user Id becomes
            // the empty string.
            ManagementObjectSearcher mos = new ManagementObjectSearcher("Select UUID From Win32_ComputerSystemProduct");

            string UUID = "";
            try
            {
                ManagementObjectCollection moc = mos.Get();
                foreach (ManagementObject mo in moc)
                {
                    UUID = mo["UUID"].ToString();
                    break;
                }
            }
            catch { }

            _client.Context.User.Id = UUID;
            // A new GUID on each Initialize, so each run is a separate session.
            _client.Context.Session.Id = Guid.NewGuid().ToString();

            string serNumber = "";
            string encSerNumber = "";
            string boardSerNumber = "";

            try
            {
                ManagementObjectSearcher sq = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BIOS");
                ManagementObjectCollection ser = sq.Get();
                foreach (ManagementObject mo in ser)
                {
                    // A null property value makes ToString throw. The catch then leaves the serial
                    // as an empty string.
                    serNumber = mo.Properties["SerialNumber"].Value.ToString();
                    break;
                }

                // Any value containing the text "Serial Number" is blanked, so that text is never
                // reported as a serial.
                if (serNumber.Contains("Serial Number"))
                {
                    serNumber = "";
                }
            }
            catch { }

            try
            {
                if (String.IsNullOrEmpty(encSerNumber))
                {
                    ManagementObjectSearcher enq = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_SystemEnclosure");
                    ManagementObjectCollection son = enq.Get();

                    foreach (ManagementObject mo in son)
                    {

                        encSerNumber = mo.Properties["SerialNumber"].Value.ToString();
                        break;
                    }

                    if (encSerNumber.Contains("Serial Number"))
                    {
                        encSerNumber = "";
                    }
                }
 }
            catch { }

            try
            {
                if (String.IsNullOrEmpty(boardSerNumber))
                {
                    ManagementObjectSearcher boardq = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BaseBoard");
                    ManagementObjectCollection boardSon = boardq.Get();

                    foreach (ManagementObject mo in boardSon)
                    {

                        boardSerNumber = mo.Properties["SerialNumber"].Value.ToString();
                        break;
                    }

                    if (boardSerNumber.Contains("Serial Number"))
                    {
                        boardSerNumber = "";
                    }
                }
            }
            catch { }

            _client.Context.Device.OperatingSystem = System.Environment.OSVersion.ToString();

            if (version != null)
                _client.Context.Component.Version = version;

            // Null values for language, version or screenResolution are stored as null entries.
            Dictionary<string, string> infoDictionary =
                        new Dictionary<string, string>()
                        {
                            { "App Name", _appName }, 
                            { "Installed Culture", System.Globalization.CultureInfo.InstalledUICulture.Name },
                            { "Language", language }, 
                            { "Version", version }, 
                            { "OS Version", System.Environment.OSVersion.ToString() }, 
                            { "OS Architecture", (System.Environment.Is64BitOperatingSystem ? "x64" : "x86") }, 
                            { "Screen Resolution", screenResolution },
                            { "Serial Number", serNumber },
                            { "Enclosure Serial Number", encSerNumber },
                            { "Baseboard Serial Number", boardSerNumber }
                        };

            // Custom keys must differ from the built-in ones. A repeated key such as "Version"
            // makes Add throw out of Initialize after _client is already set, so a retry hits the
            // once-only exception.
            if (customProperties != null)
            {
                foreach (var pair in customProperties)
                {
                    infoDictionary.Add(pair.Key, pair.Value);
                }
            }

            _isTool = isTool;
            // Tools skip both the start event here and the duration event in Close.
            if (!isTool)
               TrackEvent("Application Start", ApplicationInsightClient.SeverityLevel.Critical, infoDictionary, null);

            _watch.Start();
        }

        /// <summary>
        /// Traces use the stricter AllowTrackingTrace. Under Default, only Warning, Error and
        /// Critical traces are sent.
        /// </summary>
        public void TrackTrace(String message, ApplicationInsightClient.SeverityLevel lvl = ApplicationInsightClient.SeverityLevel.Information, Dictionary<String, String> props = null)
        {
            try
            {
                if (_client != null && _verbosity != VerbosityEnum.None)
                {
                    if (!AllowTrackingTrace(lvl))
                        return;

                    if (props != null)
                        _client.TrackTrace(message, (Microsoft.ApplicationInsights.DataContracts.SeverityLevel)lvl, props);
                    else
                        _client.TrackTrace(message, (Microsoft.ApplicationInsights.DataContracts.SeverityLevel)lvl);
                }
            }
            catch 
            { }
        }

        /// <summary>
        /// No severity filter: any verbosity other than None sends the exception, and any error
        /// thrown by the SDK call is discarded.
        /// </summary>
        public void TrackException(Exception e)
        {
            try
            {
                if (_verbosity == VerbosityEnum.None)
                    return;

                if (_client != null && _verbosity != VerbosityEnum.None)
                    _client.TrackException(e);
            }
            catch { }
            
        }

        /// <summary>
        /// Stops the caller's stopwatch if it is running and sends its whole elapsed milliseconds.
        /// For example, a watch stopped at 1500 ms gives the measurement "Elapsed Time (ms)" =
        /// 1500.0. A null stopwatch throws here, outside any catch.
        /// </summary>
        public void TrackTimedEvent(String name, ApplicationInsightClient.SeverityLevel lvl, Stopwatch stopWatch, Dictionary<String, String> props, Dictionary<String, double> values)
        {
            if (stopWatch.IsRunning)
                stopWatch.Stop();

            long time = stopWatch.ElapsedMilliseconds;

            TrackTimedEvent(name, lvl, time, props, values); 
        }

        public void TrackTimedEvent(String name, ApplicationInsightClient.SeverityLevel lvl, long time, Dictionary<String, String> props, Dictionary<String, double> values)
        {
            try
            {
                if (_verbosity == VerbosityEnum.None)
                    return;

                if (_client == null)
                    return;

                if (!AllowTracking(lvl))
                    return;

                // When values is supplied, the caller's own dictionary receives the elapsed-time
                // entry. If that key is already present, Add throws, the catch swallows it, and
                // the event is not sent.
                if (values == null)
                    values = new Dictionary<string, double>();

                values.Add("Elapsed Time (ms)", (double)time);

                _client.TrackEvent(name, props, values);
            }
            catch { }            
        }


        /// <summary>
        /// Sends only when a client exists and AllowTracking passes. Any exception from the SDK is
        /// dropped.
        /// </summary>
        public void TrackEvent(String name, ApplicationInsightClient.SeverityLevel lvl, Dictionary<String, String> props, Dictionary<String, double> values)
        {

            try
            {
                if (_verbosity == VerbosityEnum.None)
                    return;

                if (_client == null)
                    return;

                if (!AllowTracking(lvl))
                    return;

                _client.TrackEvent(name, props, values);
            }
            catch { }
        }

        /// <summary>
        /// Bypasses verbosity and severity entirely, so it still sends when verbosity is None, as
        /// long as Initialize created a client.
        /// </summary>
        public void TrackEventForced(String name, Dictionary<String, String> props, Dictionary<String, double> values)
        {
            try
            {
                if (_client == null)
                    return;

                _client.TrackEvent(name, props, values);
            }
            catch { }
        }

        /// <summary>
        /// Page views count as Information, which AllowTracking accepts at every verbosity except
        /// None.
        /// </summary>
        public void TrackPage(String name)
        {
            try
            {
                if (_verbosity == VerbosityEnum.None)
                    return;

                if (_client == null)
                    return;

                if (!AllowTracking(ApplicationInsightClient.SeverityLevel.Information))
                    return;

                _client.TrackPageView(name);
            }
            catch { }
        }

        /// <summary>
        /// None blocks everything, MDT and Verbose allow everything, and Default drops only
        /// Verbose. For example, under Default, Information returns true and Verbose returns false.
        /// </summary>
        public bool AllowTracking(ApplicationInsightClient.SeverityLevel lvl)
        {
            if (_client == null)
                return false;

            if (_verbosity == VerbosityEnum.None)
                return false;

            if (_verbosity == VerbosityEnum.MDT)
                return true;

            if (_verbosity == VerbosityEnum.Default)
            {
                if (lvl == SeverityLevel.Verbose) return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike AllowTracking, this does not check the client; TrackTrace checks it before
        /// calling.
        /// </summary>
        private bool AllowTrackingTrace(ApplicationInsightClient.SeverityLevel lvl)
        {
            if (_verbosity == VerbosityEnum.None)
                return false;

            if (_verbosity == VerbosityEnum.MDT)
                return true;

            if (_verbosity == VerbosityEnum.Default)
            {
                if (lvl == SeverityLevel.Verbose || lvl == SeverityLevel.Information) return false;
            }

            return true;
        }

        public void Flush()
        {
            if (_client != null)
            {
                _client.Flush();
            }
        }


        /// <summary>
        /// Public fields with no DataContract attribute, so DataContractJsonSerializer writes every
        /// field under its own name. This gives the JSON shape posted by
        /// ExecuteCustomEventWebRequest.
        /// </summary>
        public class AICustomEventMessage
        {
            public String name = "EventData";
            public String iKey;
            public String time;
            public AICustomEventData data;
        }

        public class AICustomEventData
        {
            public String baseType = "EventData";
            public AICustomEventDataContent baseData;
        }

        public class AICustomEventDataContent
        {
            public int ver = 2;
            public String name;
            public JsonDictionary<string, string> properties;
            public JsonDictionary<string, string> measurements;
        }

        [System.Runtime.Serialization.DataContract]
        public class AIResponse
        {
            [System.Runtime.Serialization.DataMember]
            public int itemsReceived;
            [System.Runtime.Serialization.DataMember]
            public int itemsAccepted;
        }


        /// <summary>
        /// Implementing ISerializable makes the JSON serializer write each entry as a member named
        /// key.ToString(), giving a plain JSON object instead of a key/value array.
        /// </summary>
        [Serializable]
        public class JsonDictionary<K, V> : System.Runtime.Serialization.ISerializable
        {
            private Dictionary<K, V> dict = new Dictionary<K, V>();

            public JsonDictionary()
            {
            }

            public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                foreach (K key in dict.Keys)
                {
                    info.AddValue(key.ToString(), dict[key]);
                }
            }

            /// <summary>
            /// Throws on a duplicate key, which the caller's catch turns into a false result.
            /// </summary>
            public void Add(K key, V value)
            {
                dict.Add(key, value);
            }

            public V this[K index]
            {
                // A missing key throws KeyNotFoundException; the setter adds or replaces.
                get { return dict[index]; }
                set { dict[index] = value; }
            }
        }

        /// <summary>
        /// Static, so it works without Initialize and ignores verbosity. Any failure, including a
        /// null parameters dictionary, a network error or an unreadable response, returns false.
        /// </summary>
        public static bool ExecuteCustomEventWebRequest(String key, String name, Dictionary<String, String> parameters)
        {
            try
            {           
                MemoryStream stream1 = new MemoryStream();

                var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(AICustomEventMessage));

                AICustomEventMessage message = new AICustomEventMessage() { iKey = key };
                // UTC in the pattern yyyy-MM-ddTHH:mm:ss.fffZ, with milliseconds.
                message.time = DateTime.Now.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
                message.data = new AICustomEventData();
                message.data.baseData = new AICustomEventDataContent();
                message.data.baseData.name = name;
                message.data.baseData.properties = new JsonDictionary<string, string>();
                // Left empty; only the string parameters are sent, as properties.
                message.data.baseData.measurements = new JsonDictionary<string, string>();
                foreach (KeyValuePair<string, string> kp in parameters)
                {
                    message.data.baseData.properties.Add(kp.Key, kp.Value);
                }
                              
                using (var client = new System.Net.WebClient())
                {
                    ser.WriteObject(stream1, message);
                    // GetBuffer can return more bytes than were written, so only the first Length
                    // bytes are decoded.
                    String jsonStr = System.Text.Encoding.UTF8.GetString(stream1.GetBuffer(), 0, (int)stream1.Length);

                    // The endpoint comes from the ApplicationInsightTrackUrl app setting when
                    // present, otherwise from the built-in default.
                    String response = client.UploadString(System.Configuration.ConfigurationManager.AppSettings["ApplicationInsightTrackUrl"] ?? "https://dc.services.visualstudio.com/v2/track", jsonStr);

                    var responsejson = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(AIResponse));
                    AIResponse res = responsejson.ReadObject(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(response))) as AIResponse;

                    // True only if the service received at least one item and accepted all of
                    // them. For example, 1 received and 1 accepted gives true, while 1 received
                    // and 0 accepted gives false.
                    return (res.itemsAccepted == res.itemsReceived) && (res.itemsReceived > 0);
                }
            }
            catch (Exception) { return false; }                 
        }

    }
}

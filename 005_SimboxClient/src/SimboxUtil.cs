using System;
using System.Text;
using System.Xml;

namespace Simbox
{
    /// <summary>
    /// Helpers shared by the client library: the scenario zip password, the XML writer settings of
    /// the encrypted files and the Unix-time conversion used for whitelist timestamps.
    /// </summary>
    public static class Util
    {
        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static string GetZipPassword()
        {
            return "SimStore-Scenario-Archive";
        }

        public static XmlWriterSettings DefaultXmlWriterSettings
        {
            get
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = new UTF8Encoding(false);
                settings.Indent = true;
                settings.CloseOutput = false;
                return settings;
            }
        }

        public static long DateTimeToUnixTime(DateTime time)
        {
            return (long)(time.ToUniversalTime() - epoch).TotalSeconds;
        }

        public static DateTime UnixTimeToDateTime(long seconds)
        {
            return epoch.AddSeconds(seconds);
        }
    }
}

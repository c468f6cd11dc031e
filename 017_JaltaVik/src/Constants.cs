/*
 * Gathers the program's fixed name, restart times and network addresses in one static class. Most
 * IPv4 addresses are assembled on each access from app settings read through
 * Tools.GetAppSettingOrDefault: two network octets, the SegmentIP octet, then an octet for the
 * role (manikin, router, range ends). ExecutingAssemblyPath and RouterFirmwareIP are worked out
 * once and then kept in static fields, while the byte settings are read again on every call.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;

namespace JaltaVik
{
    public static class Constants
    {
        public const string InstallationProgramName = "Zalrevel Network Configuration";

        private static string executingAssemblyPath;
        public static string ExecutingAssemblyPath
        {
            get
            {
                if (executingAssemblyPath == null)
                    executingAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return executingAssemblyPath;
            }
        }

        public const int ManikinRestartTime = 200;

        public const int ApplyClientOrAPRestartTime = 110;
        public const int ApplyFirmwareRestartTime = 180;
        public const int ApplyConfigurationRestartTime = 110;
        public const int BandApplyRestartTime = 50;

        private static byte[] networkIP = null;
        public static string NetworkIPText
        {
            get
            {
                byte[] networkIP = NetworkIP;
                // Only the first two octets, e.g. "192.168" with the defaults.
                return networkIP[0] + "." + networkIP[1];
            }
        }
        public static byte[] NetworkIP
        {
            get
            {
                // A successful parse returns a new array without storing it, so the setting is
                // read again on every access; only a failed parse fills the field with 192.168,
                // which is returned from then on.
                if (networkIP == null)
                {
                    try
                    {
                        string globalNetworkIP = Tools.GetAppSettingOrDefault<string>("NetworkIP", "192.168");
                        string[] ips = globalNetworkIP.Split('.');
                        // "192.168" splits into 192 and 168; further parts are ignored, while a
                        // single part or a number above 255 throws and lands in the fallback
                        // below.
                        return new byte[] { byte.Parse(ips[0]), byte.Parse(ips[1]) };
                    }
                    catch (Exception)
                    {
                        networkIP = new byte[] { 192, 168 };
                    }
                }
                return networkIP;
            }
        }
        public static byte SegmentIP
        {
            get { return Tools.GetAppSettingOrDefault<byte>("SegmentIP", 169); }
        }
        public static byte ManikinIP
        {
            get { return Tools.GetAppSettingOrDefault<byte>("ManikinIP", 2); }
        }

        public static IPAddress ManikinIPAddress
        {
            // With all defaults this is 192.168.169.2.
            get { return new IPAddress(new byte[] { NetworkIP[0], NetworkIP[1], SegmentIP, ManikinIP }); }
        }
        public static byte RouterIP
        {
            get { return Tools.GetAppSettingOrDefault<byte>("RouterIP", 254); }
        }

        public static string RouterIPText
        {
            get { return RouterIP.ToString(); }
        }

        public static IPAddress RouterIPAddress
        {
            // With all defaults this is 192.168.169.254.
            get { return new IPAddress(new byte[] { NetworkIP[0], NetworkIP[1], SegmentIP, RouterIP }); }  
        }

        private static IPAddress routerFirmwareIP = null;
        public static IPAddress RouterFirmwareIP
        {
            get
            {
                if (routerFirmwareIP == null)
                {
                    string routerFirmewareIP = Tools.GetAppSettingOrDefault<string>("RouterFirmwareIP", DefaultRouterFirmwareIP.ToString());
                    if (!IPAddress.TryParse(routerFirmewareIP, out routerFirmwareIP))
                        routerFirmwareIP = DefaultRouterFirmwareIP;
                }
                return routerFirmwareIP;
            }
        }

        public static byte ManikinIPStart { get { return Tools.GetAppSettingOrDefault<byte>("ManikinIPStart", 0); } }
        public static IPAddress ManikinIPStartAddress
        {
            get { return new IPAddress(new byte[] { NetworkIP[0], NetworkIP[1], SegmentIP, ManikinIPStart }); }
        }
        public static byte ManikinIPEnd 
        { 
            // With no setting the range ends at octet 200, taken from ManikinRestartTime, so the
            // default manikin range is 0 to 200.
            get { return Tools.GetAppSettingOrDefault<byte>("ManikinIPEnd", ManikinRestartTime); } 
        }
        public static IPAddress ManikinIPEndAddress
        {
            get { return new IPAddress(new byte[] { NetworkIP[0], NetworkIP[1], SegmentIP, ManikinIPEnd }); }
        }

        /// <summary>
        /// The default DHCP pool 201 to 230 starts just above the default manikin range.
        /// </summary>
        public static byte DhcpIPStart { get { return Tools.GetAppSettingOrDefault<byte>("DhcpIPStart", 201); } }
        public static IPAddress DhcpIPStartAddress
        {
            get { return new IPAddress(new byte[] { NetworkIP[0], NetworkIP[1], SegmentIP, DhcpIPStart }); }
        }

        public static byte DhcpIPEnd { get { return Tools.GetAppSettingOrDefault<byte>("DhcpIPEnd", 230); } }
        public static IPAddress DhcpIPEndAddress
        {
            get { return new IPAddress(new byte[] { NetworkIP[0], NetworkIP[1], SegmentIP, DhcpIPEnd }); }
        }

        public static IPAddress SubnetMask
        {
            // A fixed /24 mask, matching addresses built from three fixed octets and a varying
            // last one.
            get { return new IPAddress( new byte[] { 255, 255, 255, 0 }); }
        }

        static readonly IPAddress DefaultRouterFirmwareIP = IPAddress.Parse("192.168.1.254");
    }
}

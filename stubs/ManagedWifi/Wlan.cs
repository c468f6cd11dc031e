// Stand-in for the Managed Wifi API (NativeWifi.WlanClient / NativeWifi.Wlan) over wlanapi.dll.
// The PC's Wi-Fi adapter is a device: this stand-in lists the machine's wireless network interfaces
// and finds no networks on them (there is no scan API to ask), so the Wi-Fi pages run without the
// Windows WLAN service.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace NativeWifi
{
    public static class Wlan
    {
        public enum Dot11AuthAlgorithm : uint
        {
            IEEE80211_Open = 1,
            IEEE80211_SharedKey = 2,
            WPA = 3,
            WPA_PSK = 4,
            WPA_None = 5,
            RSNA = 6,
            RSNA_PSK = 7
        }

        public enum Dot11PhyType : uint
        {
            Unknown = 0,
            FHSS = 1,
            DSSS = 2,
            IrBaseband = 3,
            OFDM = 4,
            HRDSSS = 5,
            ERP = 6,
            HT = 7
        }

        public enum Dot11BssType
        {
            Infrastructure = 1,
            Independent = 2,
            Any = 3
        }

        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }

        public struct WlanAvailableNetwork
        {
            public Dot11Ssid dot11Ssid;
            public Dot11BssType dot11BssType;
            public uint wlanSignalQuality;
            public bool securityEnabled;
            public Dot11AuthAlgorithm dot11DefaultAuthAlgorithm;
            public Dot11PhyType[] Dot11PhyTypes;
        }

        public struct WlanBssEntry
        {
            public Dot11Ssid dot11Ssid;
            public uint chCenterFrequency;
        }
    }

    public class WlanClient
    {
        public class WlanInterface
        {
            public WlanInterface(NetworkInterface networkInterface)
            {
                NetworkInterface = networkInterface;
            }

            public NetworkInterface NetworkInterface { get; private set; }

            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(int flags)
            {
                return new Wlan.WlanAvailableNetwork[0];
            }

            public Wlan.WlanBssEntry[] GetNetworkBssList(Wlan.Dot11Ssid ssid, Wlan.Dot11BssType bssType, bool securityEnabled)
            {
                return new Wlan.WlanBssEntry[0];
            }

            public void Scan()
            {
            }
        }

        private readonly WlanInterface[] interfaces;

        public WlanClient()
        {
            interfaces = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                .Select(n => new WlanInterface(n)).ToArray();
        }

        public WlanInterface[] Interfaces
        {
            get { return interfaces; }
        }
    }
}

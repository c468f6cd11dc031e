// Stand-in for the publishing part of the MDNSServices library (mDNSPublisher, mZalrevelDNSTypes) that
// 010_VoiceConf announces itself with. Publishing is done with Makaretu.Dns.Multicast (ServiceDiscovery).
// The service type is the type's name with "_tcp" written "._tcp", as the browsing callers write it; the
// app setting "MDNSInterface" keeps the traffic on one interface, as for browsing.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Makaretu.Dns;

namespace MDNSServices
{
    public enum mZalrevelDNSTypes
    {
        _vca
    }

    public class mDNSPublisher
    {
        private readonly string mServiceType;
        private readonly ushort mPort;
        private readonly Dictionary<string, string> mRecords = new Dictionary<string, string>();
        private MulticastService mMdns;
        private ServiceDiscovery mDiscovery;
        private ServiceProfile mProfile;

        /// <summary>
        /// aName is the instance name; null gives the computer's host name, so each station
        /// publishes under a name of its own.
        /// </summary>
        public mDNSPublisher(mZalrevelDNSTypes aType, string aName, int aPort)
        {
            mServiceType = aType.ToString().Replace("_tcp", "._tcp");
            mPort = (ushort)aPort;
            Id = string.IsNullOrEmpty(aName) ? Dns.GetHostName() : aName;
        }

        public string Id { get; private set; }

        public void ClearRecords()
        {
            lock (mRecords) mRecords.Clear();
            Republish();
        }

        public void SetRecords(Dictionary<string, string> aRecords)
        {
            lock (mRecords)
            {
                foreach (KeyValuePair<string, string> lRecord in aRecords) mRecords[lRecord.Key] = lRecord.Value;
            }
            Republish();
        }

        public void Publish()
        {
            lock (mRecords)
            {
                if (mMdns != null) return;
                IPAddress lOnly = null;
                string lSetting = ConfigurationManager.AppSettings["MDNSInterface"];
                if (!string.IsNullOrEmpty(lSetting)) lOnly = IPAddress.Parse(lSetting);
                mMdns = new MulticastService(nics => lOnly == null ? nics : NetworkInterface.GetAllNetworkInterfaces().Where(n => n.GetIPProperties().UnicastAddresses.Any(a => a.Address.Equals(lOnly))));
                mMdns.UseIpv6 = false;
                mDiscovery = new ServiceDiscovery(mMdns);
                mMdns.Start();
                AdvertiseLocked();
            }
        }

        public void UnPublish()
        {
            lock (mRecords)
            {
                if (mMdns == null) return;
                mDiscovery.Unadvertise();
                mDiscovery.Dispose();
                mMdns.Stop();
                mMdns = null;
                mDiscovery = null;
                mProfile = null;
            }
        }

        private void Republish()
        {
            lock (mRecords)
            {
                if (mMdns == null) return;
                if (mProfile != null)
                {
                    mDiscovery.Unadvertise(mProfile);
                    // Unadvertise takes only the service's PTR out of the name server; the old TXT
                    // (and SRV, address) records would still be answered beside the new ones.
                    foreach (ResourceRecord lRecord in mProfile.Resources) mDiscovery.NameServer.Catalog.TryRemove(lRecord.Name, out _);
                }
                AdvertiseLocked();
            }
        }

        /// <summary>
        /// The addresses the host record carries: the MDNSInterface address when set, else the
        /// IPv4 addresses of the interfaces that are up, loopback left out.
        /// </summary>
        private static List<IPAddress> Addresses()
        {
            string lSetting = ConfigurationManager.AppSettings["MDNSInterface"];
            if (!string.IsNullOrEmpty(lSetting)) return new List<IPAddress> { IPAddress.Parse(lSetting) };
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .Where(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !IPAddress.IsLoopback(a))
                .ToList();
        }

        private void AdvertiseLocked()
        {
            mProfile = new ServiceProfile(Id, mServiceType, mPort, Addresses());
            foreach (KeyValuePair<string, string> lRecord in mRecords) mProfile.AddProperty(lRecord.Key, lRecord.Value);
            mDiscovery.Advertise(mProfile);
            mDiscovery.Announce(mProfile);
        }
    }
}

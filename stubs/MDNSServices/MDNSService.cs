// Stand-in for the browsing part of the MDNSServices library (IMDNSService, MDNSServiceFactory and the
// Added/Changed/Removed events). Browsing sends PTR queries for each service type to 224.0.0.251:5353, then
// SRV/TXT/A queries until each instance is resolved; the DNS messages are read and written with the served
// Makaretu.Dns package. The app setting "MDNSInterface" (an IPv4 address, e.g. 127.0.0.1) keeps the traffic
// on that address; without it every IPv4 address of an interface that is up is used.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using Makaretu.Dns;

namespace MDNSServices
{
    public class MDNSServiceArgs : EventArgs
    {
        public MDNSServiceArgs(string name, MDNSServiceItem item)
        {
            Name = name;
            Item = item;
        }

        public string Name { get; private set; }
        public MDNSServiceItem Item { get; private set; }
    }

    public delegate void AddedService(object sender, MDNSServiceArgs args);
    public delegate void ChangedService(object sender, MDNSServiceArgs args);
    public delegate void RemovedService(object sender, string name);

    public interface IMDNSService
    {
        event AddedService AddedService;
        event ChangedService ChangedService;
        event RemovedService RemovedService;
        event Action<string> LogEvent;

        /// <summary>
        /// Resolved instances (with at least one address) by full name
        /// </summary>
        Dictionary<string, MDNSServiceItem> ServiceList { get; }

        void Disconnect();
    }

    public static class MDNSServiceFactory
    {
        /// <summary>
        /// Starts browsing for the given service types, e.g. "_simpad._tcp"
        /// </summary>
        public static IMDNSService CreateService(List<string> types)
        {
            return new MulticastBrowser(types);
        }
    }

    internal class MulticastBrowser : IMDNSService
    {
        private class Instance
        {
            public string Target;
            public int Port;
            public List<string> Txt;
        }

        public event AddedService AddedService;
        public event ChangedService ChangedService;
        public event RemovedService RemovedService;
        public event Action<string> LogEvent;

        private readonly object sync = new object();
        private readonly List<string> types;
        private static readonly IPEndPoint Group = new IPEndPoint(IPAddress.Parse("224.0.0.251"), 5353);
        private readonly UdpClient udp;
        private readonly List<IPAddress> localAddresses;
        private readonly Thread receiver;
        private volatile bool closed;
        private readonly Timer queryTimer;
        private readonly Dictionary<string, Instance> instances = new Dictionary<string, Instance>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<IPAddress>> hosts = new Dictionary<string, List<IPAddress>>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, MDNSServiceItem> serviceList = new Dictionary<string, MDNSServiceItem>();

        public MulticastBrowser(List<string> types)
        {
            this.types = types.Select(t => t.TrimEnd('.').EndsWith(".local", StringComparison.OrdinalIgnoreCase) ? t.TrimEnd('.') : t.TrimEnd('.') + ".local").ToList();
            string setting = ConfigurationManager.AppSettings["MDNSInterface"];
            if (!string.IsNullOrEmpty(setting))
            {
                localAddresses = new List<IPAddress>() { IPAddress.Parse(setting) };
            }
            else
            {
                localAddresses = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up && n.SupportsMulticast)
                    .SelectMany(n => n.GetIPProperties().UnicastAddresses.Select(a => a.Address))
                    .Where(a => a.AddressFamily == AddressFamily.InterNetwork).ToList();
            }

            udp = new UdpClient(AddressFamily.InterNetwork);
            udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            udp.Client.Bind(new IPEndPoint(IPAddress.Any, Group.Port));
            udp.MulticastLoopback = true;
            foreach (IPAddress address in localAddresses)
                udp.JoinMulticastGroup(Group.Address, address);

            receiver = new Thread(Receive) { IsBackground = true, Name = "MDNSServices browser" };
            receiver.Start();
            queryTimer = new Timer(o => Query(), null, 0, 1000);
        }

        public Dictionary<string, MDNSServiceItem> ServiceList
        {
            get
            {
                lock (sync)
                {
                    return new Dictionary<string, MDNSServiceItem>(serviceList);
                }
            }
        }

        private void Log(string text)
        {
            if (LogEvent != null)
                LogEvent(text);
        }

        private void Send(string name, DnsType type)
        {
            Message query = new Message();
            query.Questions.Add(new Question() { Name = name, Type = type });
            byte[] bytes = query.ToByteArray();
            foreach (IPAddress address in localAddresses)
            {
                udp.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, address.GetAddressBytes());
                udp.Send(bytes, bytes.Length, Group);
            }
        }

        private void Receive()
        {
            while (!closed)
            {
                try
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] bytes = udp.Receive(ref from);
                    Message message = new Message();
                    message.Read(bytes, 0, bytes.Length);
                    if (message.IsResponse)
                        OnAnswer(message);
                }
                catch (Exception ex)
                {
                    if (!closed)
                        Log("mDNS receive failed: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Name without DNS escapes, e.g. "Unit 1._simpad._tcp.local"
        /// </summary>
        private static string Text(DomainName name)
        {
            return string.Join(".", name.Labels);
        }

        private void Query()
        {
            try
            {
                foreach (string type in types)
                    Send(type, DnsType.PTR);
                List<KeyValuePair<string, DnsType>> missing = new List<KeyValuePair<string, DnsType>>();
                lock (sync)
                {
                    foreach (var pair in instances)
                    {
                        if (pair.Value.Target == null)
                            missing.Add(new KeyValuePair<string, DnsType>(pair.Key, DnsType.SRV));
                        if (pair.Value.Txt == null)
                            missing.Add(new KeyValuePair<string, DnsType>(pair.Key, DnsType.TXT));
                        if (pair.Value.Target != null && !hosts.ContainsKey(pair.Value.Target))
                            missing.Add(new KeyValuePair<string, DnsType>(pair.Value.Target, DnsType.A));
                    }
                }
                foreach (var q in missing)
                    Send(q.Key, q.Value);
            }
            catch (Exception ex)
            {
                Log("mDNS query failed: " + ex.Message);
            }
        }

        private void OnAnswer(Message message)
        {
            List<MDNSServiceArgs> added = new List<MDNSServiceArgs>();
            List<MDNSServiceArgs> changed = new List<MDNSServiceArgs>();
            List<string> removed = new List<string>();
            lock (sync)
            {
                foreach (ResourceRecord record in message.Answers.Concat(message.AdditionalRecords))
                {
                    string name = Text(record.Name);
                    if (record is PTRRecord)
                    {
                        string type = types.FirstOrDefault(t => t.Equals(name, StringComparison.OrdinalIgnoreCase));
                        if (type == null)
                            continue;
                        string instance = Text(((PTRRecord)record).DomainName);
                        if (record.TTL == TimeSpan.Zero)
                        {
                            if (instances.Remove(instance) && serviceList.Remove(instance))
                                removed.Add(instance);
                        }
                        else if (!instances.ContainsKey(instance))
                        {
                            instances[instance] = new Instance();
                        }
                    }
                    else if (record is SRVRecord && instances.ContainsKey(name))
                    {
                        instances[name].Target = Text(((SRVRecord)record).Target);
                        instances[name].Port = ((SRVRecord)record).Port;
                    }
                    else if (record is TXTRecord && instances.ContainsKey(name))
                    {
                        instances[name].Txt = ((TXTRecord)record).Strings.ToList();
                    }
                    else if (record is ARecord)
                    {
                        List<IPAddress> list;
                        if (!hosts.TryGetValue(name, out list))
                            hosts[name] = list = new List<IPAddress>();
                        IPAddress address = ((ARecord)record).Address;
                        if (!list.Contains(address))
                            list.Add(address);
                    }
                }

                foreach (var pair in instances)
                {
                    Instance instance = pair.Value;
                    List<IPAddress> addresses;
                    if (instance.Target == null || !hosts.TryGetValue(instance.Target, out addresses))
                        continue;
                    MDNSServiceItem item = new MDNSServiceItem(pair.Key, instance.Target, instance.Port);
                    item.SetTxt(instance.Txt ?? new List<string>());
                    foreach (IPAddress address in addresses)
                        item.Addresses.Add(new MDNSServiceItemLocation(address, InterfaceIndexFor(address)));
                    bool known = serviceList.ContainsKey(pair.Key);
                    if (known && Same(serviceList[pair.Key], item))
                        continue;
                    serviceList[pair.Key] = item;
                    (known ? changed : added).Add(new MDNSServiceArgs(pair.Key, item));
                }
            }

            foreach (var args in added)
            {
                Log("Added service " + args.Name);
                if (AddedService != null)
                    AddedService(this, args);
            }
            foreach (var args in changed)
            {
                Log("Changed service " + args.Name);
                if (ChangedService != null)
                    ChangedService(this, args);
            }
            foreach (string name in removed)
            {
                Log("Removed service " + name);
                if (RemovedService != null)
                    RemovedService(this, name);
            }
        }

        private static bool Same(MDNSServiceItem a, MDNSServiceItem b)
        {
            return a.HostName == b.HostName && a.Port == b.Port && a.TxtArray.SequenceEqual(b.TxtArray)
                && a.Addresses.Select(l => l.IPAddress).SequenceEqual(b.Addresses.Select(l => l.IPAddress));
        }

        /// <summary>
        /// IPv4 index of the local interface whose subnet holds the address (or that holds the address itself)
        /// </summary>
        private static int InterfaceIndexFor(IPAddress address)
        {
            int fallback = -1;
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                IPv4InterfaceProperties v4;
                try
                {
                    v4 = nic.GetIPProperties().GetIPv4Properties();
                }
                catch (NetworkInformationException)
                {
                    continue;
                }
                if (v4 == null)
                    continue;
                foreach (UnicastIPAddressInformation unicast in nic.GetIPProperties().UnicastAddresses)
                {
                    if (unicast.Address.AddressFamily != AddressFamily.InterNetwork)
                        continue;
                    if (IPAddress.IsLoopback(address) && IPAddress.IsLoopback(unicast.Address))
                        return v4.Index;
                    if (unicast.IPv4Mask != null && SameSubnet(address, unicast.Address, unicast.IPv4Mask))
                        return v4.Index;
                    if (fallback == -1 && nic.OperationalStatus == OperationalStatus.Up && !IPAddress.IsLoopback(unicast.Address))
                        fallback = v4.Index;
                }
            }
            return fallback;
        }

        private static bool SameSubnet(IPAddress a, IPAddress b, IPAddress mask)
        {
            byte[] x = a.GetAddressBytes(), y = b.GetAddressBytes(), m = mask.GetAddressBytes();
            if (x.Length != 4 || y.Length != 4 || m.Length != 4)
                return false;
            for (int i = 0; i < 4; i++)
            {
                if ((x[i] & m[i]) != (y[i] & m[i]))
                    return false;
            }
            return true;
        }

        public void Disconnect()
        {
            closed = true;
            queryTimer.Dispose();
            udp.Close();
        }
    }
}

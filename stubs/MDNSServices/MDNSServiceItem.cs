// Stand-in for MDNSServices.MDNSServiceItem / MDNSServiceItemLocation of the MDNSServices library:
// one resolved DNS-SD service instance (name, host, TXT records, addresses).
using System.Collections.Generic;
using System.Net;

namespace MDNSServices
{
    public class MDNSServiceItemLocation
    {
        public MDNSServiceItemLocation(IPAddress address, int interfaceIndex)
        {
            IPAddress = address;
            InterfaceIndex = interfaceIndex;
        }

        public IPAddress IPAddress { get; private set; }

        /// <summary>
        /// IPv4 index of the local network interface the address is reached through
        /// </summary>
        public int InterfaceIndex { get; private set; }

        public override string ToString()
        {
            return IPAddress.ToString();
        }
    }

    public class MDNSServiceItem
    {
        public MDNSServiceItem(string fullName, string hostName, int port)
        {
            FullName = fullName;
            HostName = hostName;
            Port = port;
            TxtArray = new List<string>();
            TxtDictionary = new Dictionary<string, string>();
            Addresses = new List<MDNSServiceItemLocation>();
        }

        /// <summary>
        /// Instance name with the service type, e.g. "Unit._simpad._tcp.local"
        /// </summary>
        public string FullName { get; private set; }

        public string HostName { get; private set; }

        public int Port { get; private set; }

        /// <summary>
        /// TXT strings as sent, e.g. "ver=6.1"
        /// </summary>
        public List<string> TxtArray { get; private set; }

        /// <summary>
        /// TXT strings split at the first '='; a later duplicate key wins
        /// </summary>
        public Dictionary<string, string> TxtDictionary { get; private set; }

        public List<MDNSServiceItemLocation> Addresses { get; private set; }

        public void SetTxt(IEnumerable<string> strings)
        {
            TxtArray.Clear();
            TxtDictionary.Clear();
            foreach (string txt in strings)
            {
                TxtArray.Add(txt);
                int index = txt.IndexOf('=');
                if (index > 0)
                    TxtDictionary[txt.Substring(0, index)] = txt.Substring(index + 1);
                else
                    TxtDictionary[txt] = "";
            }
        }
    }
}

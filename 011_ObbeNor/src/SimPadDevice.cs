/*
 * Describes one device found through an mDNS service record and derives its name, version,
 * platform and manikin type from that record. The constructor takes the first announced address as
 * the device address and reads the TXT entries. Platform is decided in order by family type, host
 * name and finally any pf= entry, and each later rule overrides the earlier ones. Reachability
 * stays false and the adapter addresses stay at IPAddress.Any until UpdateIsReachable is called
 * with the machine's current network interfaces.
 */
namespace ObbeNor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Text.RegularExpressions;
    using Renci.SshNet;
    using Renci.SshNet.Sftp;

    /// <summary>
    /// Simpad and LinkBox device
    /// </summary>
    public class SimPadDevice
    {
        /// <summary>
        /// pf= TXT entries are parsed against these names and numbers, so renaming or renumbering a
        /// member changes how devices are classified.
        /// </summary>
        public enum PlatformType
        {
            PT_UNKNOWN = 0,
            PT_SIMPAD = 1,
            PT_SIMPAD_PLUS = 2,
            PT_LINKBOX = 3,
            PT_LINKBOX_PLUS = 4,
            PT_CPU_MODULE = 5
        };

        private MDNSServices.MDNSServiceItem server;
        private IPAddress suggestedAddress = IPAddress.Any;
        private IPAddress adapterMask = IPAddress.Any;
        private IPAddress adapterAddress = IPAddress.Any;

        private NetworkInterface adapterInterface;
        private MDNSServices.MDNSServiceItemLocation[] deviceAddresses;
        private IPAddress deviceAddress;

        /// <summary>
        /// Reported as the version when no ver= entry parses.
        /// </summary>
        private static readonly Version UnknownVersion = new Version("0.0.0.0");
        public string Name { get; private set; }
        public Version Version { get; private set; }
        public ManikinFamilyType Type { get; private set; }
        public bool IsNewVersion { get; set; }
        public bool IsPlusPlatform { get; set; }
        public PlatformType Platform { get; set; }
        public SimPadManikinType ManikinType { get; private set; }
        public IPAddress SuggestedAdapterAddress
        {
            get { return this.suggestedAddress; }
        }

        public IPAddress AdapterMask
        {
            get { return this.adapterMask; }
        }

        public NetworkInterface AdapterInterface
        {
            get { return this.adapterInterface; }
        }

        public IPAddress AdapterAddress
        {
            get { return this.adapterAddress; }
        }

        public bool IsReachable { get; private set; }
        public IPAddress DeviceAddress
        {
            get { return this.deviceAddress; }
        }

        /// <summary>
        /// Reads the serial TXT key; a missing key or any exception while reading yields an empty
        /// string.
        /// </summary>
        public string Serial
        {
            get
            {
                try
                {
                    string foundSerial = "";
                    if (this.server.TxtDictionary.TryGetValue("serial", out foundSerial))
                    {
                        return foundSerial;
                    }

                    return "";
                }
                catch
                {
                    return "";
                }
            }
        }

        public void UpdateIsReachable(NetworkInterface[] networkInterfaces)
        {
            // Picks the local adapter by the interface index of the first announced address, then
            // the reachability check fills the adapter address, mask and suggested address through
            // out parameters.
            this.adapterInterface = NetworkTools.FindNetworkInterface(networkInterfaces, this.server.Addresses.First().InterfaceIndex);
            IsReachable = NetworkTools.IsReachable(adapterInterface, this.deviceAddress, out this.adapterAddress, out this.adapterMask, out this.suggestedAddress);
        }

        public SimPadDevice(MDNSServices.MDNSServiceItem server, ManikinFamilyType type)
        {
            this.IsReachable = false;
            this.Type = type;
            this.server = server;
            this.IsPlusPlatform = false;
            this.deviceAddresses = server.Addresses.ToArray();
            // Addresses may not be resolved yet when the service is first seen; the localized
            // exception asks the user to retry shortly.
            if (this.deviceAddresses == null || this.deviceAddresses.Count() == 0)
            {
                throw new ApplicationException(Localization.Translate("No addresses available for device '{0}' yet, please try again in a short while.", server.FullName));
            }

            // SimPad family entries take their plus status from the service name at this point; a
            // later pf= entry can still change it.
            if (type == ManikinFamilyType.SimPad)
            {
                // Manikins might have the name (as reported by MDNS) of SimPad.
                // If the name contains _ssh then it is a plus platform device.
                this.IsPlusPlatform = server.FullName.Contains("_ssh.");
            }

            if (type == ManikinFamilyType.CPUModule)
            {
                this.IsPlusPlatform = true;
                this.Platform = PlatformType.PT_CPU_MODULE;
            }

            this.deviceAddress = this.deviceAddresses[0].IPAddress;
            this.Version = UnknownVersion;
            this.ManikinType = SimPadManikinType.NOT_DEFINED;
            string lowerHostName = server.HostName.ToLower();
            string simpad = "simpad";
            // Host names starting with simpad whose 8th and 9th characters are letters count as
            // SimPad Plus, and the 7th character is not checked. For example, simpad-ab qualifies
            // and simpad-12 does not. Names shorter than 9 characters are rejected before any
            // indexing.
            if (lowerHostName.StartsWith(simpad) && lowerHostName.Length >= simpad.Length + 3 && char.IsLetter(lowerHostName[simpad.Length + 1]) && char.IsLetter(lowerHostName[simpad.Length + 2]))
            {
                this.Platform = PlatformType.PT_SIMPAD_PLUS;
            }

            foreach (string txt in this.server.TxtArray)
            {
                if (txt.StartsWith("ver="))
                {
                    Version newVersion;
                    if (Version.TryParse(txt.Substring("ver=".Length), out newVersion))
                    {
                        this.Version = newVersion;
                        // Major version 6 or above selects the newer parameter set, e.g. ver=6.0.1
                        // gives true and ver=5.9 false; an unparseable entry leaves both Version
                        // and IsNewVersion unchanged.
                        this.IsNewVersion = this.Version.Major >= 6;
                    }
                }
                else if (txt.StartsWith("manikin="))
                {
                    SimPadManikinType smt;
                    if (Enum.TryParse<SimPadManikinType>(txt.Substring("manikin=".Length), out smt))
                    {
                        this.ManikinType = smt;
                    }
                }
                else if (txt.StartsWith("pf="))
                {
                    string name = txt.Substring("pf=".Length);
                    PlatformType pf;
                    // A recognised platform sets both Platform and IsPlusPlatform, overriding the
                    // family and host name rules; text that parses as no platform sets PT_UNKNOWN
                    // and leaves IsPlusPlatform as it was.
                    if (Enum.TryParse<PlatformType>(name, out pf))
                    {
                        this.IsPlusPlatform = pf == PlatformType.PT_LINKBOX_PLUS || pf == PlatformType.PT_SIMPAD_PLUS || pf == PlatformType.PT_CPU_MODULE;
                        this.Platform = pf;
                    }
                    else
                    {
                        int platform = 0;
                        if (int.TryParse(name, out platform))
                        {
                            this.Platform = (PlatformType)platform;
                        }
                        else
                        {
                            this.Platform = PlatformType.PT_UNKNOWN;
                        }
                    }
                }
            }

            string serviceName = server.FullName;

            // The display name is the service name up to the first "._", with any " [...]" part
            // removed; e.g. "Ward A [x1]._svc._tcp.local" becomes "Ward A".
            int index = serviceName.IndexOf("._");
            if (index != -1)
            {
                serviceName = serviceName.Substring(0, index);
            }

            serviceName = Regex.Replace(serviceName, @" \[.+\]", "");
            this.Name = serviceName;
        }

        public string Description
        {
            get
            {
                List<string> lst = new List<string>();
                // Only LinkBox and CPU module entries start with the manikin type; every announced
                // address follows, comma separated.
                if (this.Type == ManikinFamilyType.LinkBox || this.Type == ManikinFamilyType.CPUModule)
                {
                    lst.Add(ManikinType.GetDescription());

                }

                foreach (var dev in this.deviceAddresses)
                {
                    lst.Add(dev.IPAddress.ToString());
                }

                return string.Join(", ", lst.ToArray());
            }
        }
    }
}

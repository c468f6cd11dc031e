/*
 * Holds one network adapter's IP, gateway, name server and WLAN settings and moves them between a
 * WMI adapter configuration object, XML profiles and the live adapter. ImportConfigFromHW fills
 * the fields from the WMI object and keeps that object, which ApplyConfig and its Apply helpers
 * later use to invoke WMI methods. CreateNewProfile writes a short profile and
 * ExportCompleteProfile a full one, while ImportConfigFromFile reads profile elements back into
 * the same fields. ApplyConfig reads a profile and pushes each setting to the adapter as soon as
 * it is read. The file import, full export and apply paths catch exceptions and record them as
 * text in a shared list that the Errors property returns and empties.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Xml;
 
namespace NetworkConfig 
{
    public class Nic
    {
        /// <summary>
        /// WMI adapter object kept by ImportConfigFromHW. The Apply methods invoke WMI methods on
        /// it, so it must be set before ApplyConfig runs; after the parameterless constructor it
        /// stays null, and apply calls then end in ApplyConfig's catch block.
        /// </summary>
        private ManagementObject objMO;
        private string caption;
        private string serviceName;
        private string macAddress;
        private string defaultIpGateway;
        private bool DhcpEnabled;
        private bool AutoDnsEnabled;

        /// <summary>
        /// Messages from the catch blocks and from ParseStaticIP; each read of Errors drains it.
        /// </summary>
        private List<string> errors = new List<string>();

        /// <summary>
        /// Filled from WMI or XML. A short profile takes only the first entry of the address,
        /// subnet and gateway lists, while the full export writes every entry.
        /// </summary>
        private List<string> ipaddresses = new List<string>();
        private List<string> subnets = new List<string>();
        private List<string> gateways = new List<string>();
        private List<string> DnsServers = new List<string>();

        /// <summary>
        /// WLAN profiles of a wireless adapter, written after the adapter settings in both profile
        /// forms and applied at the end of ApplyConfig.
        /// </summary>
        private List<WlanData> wlans = new List<WlanData>();

        public Nic()
        {
        }
        public Nic(ManagementObject _objMO)
        {
            // Reads the adapter's settings at once and keeps the object for later apply calls.
            ImportConfigFromHW(_objMO);
        }

        public String Caption
        {
            get { return caption; }
            set { caption = value; }
        }
        public String ServiceName
        {
            get { return serviceName; }
        }
        public String MACAddress
        {
            get { return macAddress; }
        }
        public String DefaultIpGateway
        {
            get { return defaultIpGateway; }
            set { defaultIpGateway = value; }
        }
        public string[] Errors
        {
            get
            {
                // Builds a header line with the caption, then this adapter's messages, then each
                // WLAN profile's messages. Only this adapter's own list is cleared afterwards, so
                // a second read returns the header plus whatever the WLAN objects still report.
                List<string> ret=new List<string>();
                ret.Add("Results for: "+Caption);
                ret.AddRange(errors.ToArray());
                foreach (WlanData w in wlans)
                {
                    ret.AddRange(w.Errors);
                }
                errors.Clear();
                return ret.ToArray();
            }
        }
        #region configuration
        public void CreateNewProfile(XmlTextWriter xw)
        {
            xw.WriteStartElement("NetworkConfig");
            xw.WriteElementString("PartOfCaptionName", Caption);
            // DHCP is written when it is enabled, and also as a fallback when all three address
            // lists are empty, so the profile holds either a DHCP or a StaticIP element.
            if (DhcpEnabled)
            {
                xw.WriteElementString("DHCP", "");
            }
            else
            {
                if (ipaddresses.Count > 0 || subnets.Count > 0 || gateways.Count > 0)
                {
                    xw.WriteStartElement("StaticIP");
                    if (ipaddresses != null && ipaddresses.Count > 0)
                    {
                        xw.WriteElementString("IPAddress", ipaddresses[0]);
                    }
                    if (subnets != null && subnets.Count > 0)
                    {
                        xw.WriteElementString("SubnetMask", subnets[0]);
                    }
                    if (gateways != null && gateways.Count > 0)
                    {
                        xw.WriteElementString("DefaultGateway", gateways[0]);
                    }
                    xw.WriteEndElement();
                }
                else
                {
                    xw.WriteElementString("DHCP", "");
                }
            }
            if (AutoDnsEnabled)
            {
                xw.WriteElementString("AutoDNS", "");
            }
            else
            {
                // Joins the servers with commas, the form the DNSServers readers split again:
                // servers a and b give "a,b", and an empty list gives an empty element.
                string dnsServerStr="";
                foreach (string dnsServer in DnsServers)
                {
                    if (dnsServerStr != "")
                    {
                        dnsServerStr += ","+dnsServer;
                    }
                    else 
                    {
                        dnsServerStr = dnsServer;
                    }
                }
                xw.WriteElementString("DNSServers", dnsServerStr);
            }
            foreach(WlanData wlan in wlans)
            {
                wlan.CreateProfile(xw);
            }
            xw.WriteEndElement();
        }
        /// <summary>
        /// Writes every address, subnet and gateway as repeated elements and both flags as
        /// xs:boolean text, using the element names ImportConfigFromFile reads back. An exception
        /// is logged instead of rethrown, which can leave the NetworkConfig element open in the
        /// writer.
        /// </summary>
        public void ExportCompleteProfile(XmlWriter xw)
        {
            try
            {
                xw.WriteStartElement("NetworkConfig");
                xw.WriteElementString("CaptionName", Caption);
                xw.WriteElementString("ServiceName", ServiceName);
                xw.WriteElementString("MACAddress", MACAddress);
                xw.WriteStartElement("DHCPEnabled");
                xw.WriteValue(DhcpEnabled);
                xw.WriteEndElement();
                if (ipaddresses != null)
                {
                    foreach (string ipaddress in ipaddresses)
                    {
                        xw.WriteElementString("IPAddress", ipaddress);
                    }
                }
                if (subnets != null)
                {
                    foreach (string subnet in subnets)
                    {
                        xw.WriteElementString("IPSubnet", subnet);
                    }
                }
                if (gateways != null)
                {
                    foreach (string gateway in gateways)
                    {
                        xw.WriteElementString("DefaultIPGateway", gateway);
                    }
                }
                xw.WriteStartElement("FullDNSRegistrationEnabled");
                xw.WriteValue(AutoDnsEnabled);
                xw.WriteEndElement();
                foreach (WlanData wlan in wlans)
                {
                    wlan.CreateProfile(xw);
                }
                xw.WriteEndElement();
            }
            catch (Exception e)
            {
                errors.Add("Error in export complete configuration. Error: " + e.ToString());
            }
        }
        /// <summary>
        /// Expects the reader on the first child element and loops until it reaches something that
        /// is not a start element, such as the parent's end tag. The address lists and both flags
        /// are reset first, but the name server and WLAN lists are not, so their new entries add to
        /// what was already there. Each case must consume its element, because the loop advances
        /// only through those reads.
        /// </summary>
        public void ImportConfigFromFile(XmlReader xr)
        {
            ipaddresses.Clear();
            subnets.Clear();
            gateways.Clear();
            DhcpEnabled = false;
            AutoDnsEnabled = false;
            try
            {
                while (xr.IsStartElement())
                {
                    string name = xr.Name;
                    switch (name)
                    {
                        case "CaptionName":
                            caption = xr.ReadElementString();
                            break;
                        case "ServiceName":
                            serviceName = xr.ReadElementString();
                            break;
                        case "MACAddress":
                            macAddress = xr.ReadElementString();
                            break;
                        case "DHCPEnabled":
                            // Reads xs:boolean text, which matches what WriteValue produced in the
                            // full export.
                            DhcpEnabled = xr.ReadElementContentAsBoolean();
                            break;
                        case "IPAddress": ipaddresses.Add(xr.ReadElementString());
                            break;
                        case "IPSubnet": subnets.Add(xr.ReadElementString());
                            break;
                        case "DefaultIPGateway": gateways.Add(xr.ReadElementString());
                            break;
                        case "StaticIP":
                            ParseStaticIP(xr);
                            break;
                        case "DHCP":
                            DhcpEnabled = true;
                            xr.ReadElementString();
                            break;
                        case "AutoDNS":
                            AutoDnsEnabled=true;
                            xr.ReadElementString();
                            break;
                        case "DNSServers":
                            string dnsserverList=xr.ReadElementString();
                            // Split keeps empty pieces: "a,b" gives two servers, and an empty
                            // element gives one empty string.
                            DnsServers.AddRange(dnsserverList.Split(new char[] { ',' }));
                            break;
                        // The full export stores the automatic name server flag under this name, and it
                        // is read back into the same field that AutoDNS sets.
                        case "FullDNSRegistrationEnabled": AutoDnsEnabled = xr.ReadElementContentAsBoolean();
                            break;
                        case "WLANProfile":
                            // ReadOuterXml hands the whole WLANProfile element to WlanData as text
                            // and moves the reader past it.
                            wlans.Add(new WlanData(xr.ReadOuterXml()));
                            break;
                            
                    }
                }
            }
            catch (Exception e)
            {
                errors.Add("Error in import config. Error: " + e.ToString());
            }
        }
        public void ImportConfigFromHW(ManagementObject _objMO)
        {
            objMO = _objMO;
            caption = objMO["Caption"].ToString();
            if (caption != null && caption.Length > 0)
            {
                // Drops a bracketed prefix, so "[x] Adapter" becomes "Adapter". With no closing
                // bracket, IndexOf gives -1, the Substring starts at 0, and only trimming happens.
                if (caption[0] == '[')
                {
                    caption = caption.Substring(caption.IndexOf(']')+1).Trim();
                }
            }
            serviceName = objMO["ServiceName"].ToString();
            macAddress = objMO["MACAddress"].ToString();
            ipaddresses.Clear();
            ipaddresses.AddRange((String[])objMO["IPAddress"]);
            subnets.Clear();
            subnets.AddRange((String[])objMO["IPSubnet"]);
            gateways.Clear();
            // The gateway and name server properties are checked for null before the string array
            // cast. Name servers are appended to the existing list rather than replacing it.
            if (objMO["DefaultIPGateway"] != null)
            {
                gateways.AddRange((String[])objMO["DefaultIPGateway"]);
            }
            DhcpEnabled = (bool)objMO["DHCPEnabled"];
            if (objMO["DNSServerSearchOrder"] != null)
            {
                DnsServers.AddRange((String[])objMO["DNSServerSearchOrder"]);
            }
            // Name servers are automatic when the adapter's Tcpip interface key holds no static NameServer.
            SystemInformation.GetIPConfiguration((string)objMO["SettingID"], out _, out _, out _, out _, out string nameServer);
            AutoDnsEnabled = String.IsNullOrEmpty(nameServer);
            if (objMO["DefaultIPGateway"] != null)
            {
                // Keeps the first gateway address of the array.
                DefaultIpGateway = gateways.Count > 0 ? gateways[0] : null;
            }
            // WLAN profiles are looked up by caption. The current list is replaced only when at
            // least one non-null profile is found; otherwise the earlier list is kept.
            Guid? wlanGuid = WlanData.GetWlanGuid(caption);
            if (wlanGuid != null)
            {
                List<WlanData> ws = new List<WlanData>();
                List<String> wlanProfiles = new List<String>(WlanData.GetWlanProfilesFromHardware((Guid)wlanGuid));
                foreach (String wlanProfile in wlanProfiles)
                {
                    if (wlanProfile != null)
                    {
                        ws.Add(new WlanData((Guid?)wlanGuid,wlanProfile));
                    }
                }
                if (ws.Count > 0)
                {
                    wlans.Clear();
                    wlans.AddRange(ws);
                }
            }          
        }
        /// <summary>
        /// Resets all fields and then applies each element the moment it is read, so element order
        /// matters. Once a DHCP element has set DhcpEnabled, a later StaticIP element is still
        /// parsed, but ApplyStaticIP does nothing. WLAN profiles are only collected in the loop and
        /// applied after it, and only when a WLAN GUID is found for the caption.
        /// </summary>
        public void ApplyConfig(System.Xml.XmlReader xr)
        {
            try
            {
                ipaddresses.Clear();
                subnets.Clear();
                gateways.Clear();
                DnsServers.Clear();
                AutoDnsEnabled = false;
                DhcpEnabled = false;
                wlans.Clear();
                while (xr.IsStartElement())
                {
                    string name = xr.Name;
                    switch (name)
                    {

                        case "StaticIP":
                            ParseStaticIP(xr);
                            ApplyStaticIP();
                            break;
                        case "DHCP":
                            DhcpEnabled = true;
                            xr.ReadElementString();
                            ApplyDHCP();
                            break;
                        // With AutoDnsEnabled set, ApplyDNSServers calls SetDNSServerSearchOrder
                        // without filling in a server list. A DNSServers element that follows an
                        // AutoDNS element takes the same path.
                        case "AutoDNS":
                            xr.ReadElementString();
                            AutoDnsEnabled = true;
                            ApplyDNSServers();
                            break;
                        case "DNSServers":
                            string dnsserverList = xr.ReadElementString();
                            DnsServers.AddRange(dnsserverList.Split(new char[] { ',' }));
                            ApplyDNSServers();
                            break;
                        case "WLANProfile":
                            wlans.Add(new WlanData(xr.ReadOuterXml()));
                            break;

                    }
                }
                Guid? wlanGuid = WlanData.GetWlanGuid(caption);
                if (wlanGuid != null)
                {
                    foreach (WlanData wlan in wlans)
                    {
                        wlan.ApplyConfigTo(wlanGuid);
                    }
                }
            }
            catch (Exception e)
            {
                errors.Add("Error in apply config. Error:" + e.ToString());
                // Logs each remaining sibling element. ReadOuterXml both captures and skips it, so
                // the loop stops at the first non-start node.
                while (xr.IsStartElement())
                {
                    errors.Add("Ignored element: " + xr.Name + " Value:" + xr.ReadOuterXml());
                }
            }
        }
        #endregion

        #region privateMethods
        /// <summary>
        /// The reader must be on the StaticIP start tag: ReadStartElement steps into it and
        /// ReadEndElement steps past its end tag. Unknown children are logged and consumed by
        /// reading them, which keeps the loop moving. Entries are appended, which is why both
        /// callers clear the lists first.
        /// </summary>
        private void ParseStaticIP(XmlReader xr)
        {
            xr.ReadStartElement();
            while(xr.IsStartElement())
            {
                switch (xr.Name)
                {
                    case "IPAddress": ipaddresses.Add(xr.ReadElementString());
                        break;
                    case "SubnetMask": subnets.Add(xr.ReadElementString());
                        break;
                    case "DefaultGateway": gateways.Add(xr.ReadElementString());
                        break;
                    default: errors.Add("Error in Parse static IP, unexpected element: " + xr.Name + "-" + xr.ReadElementString());
                        break;
                }
            }
            xr.ReadEndElement();
        }
        private void ApplyStaticIP()
        {
            if (!DhcpEnabled)
            {
                // EnableStatic takes addresses and masks as parallel arrays, so the two lists are
                // passed in the same order. Gateways need a separate SetGateways call, given a
                // single cost metric of 1.
                ManagementBaseObject setIP = objMO.GetMethodParameters("EnableStatic");
                setIP["IPAddress"] = ipaddresses.ToArray();
                setIP["SubnetMask"] = subnets.ToArray();
                checkReturnCode(objMO.InvokeMethod("EnableStatic", setIP, null), "Failed to set IP");

                ManagementBaseObject setGateway = objMO.GetMethodParameters("SetGateways");
                setGateway["DefaultIPGateway"] = gateways.ToArray();
                setGateway["GatewayCostMetric"] = new int[] { 1 };
                checkReturnCode(objMO.InvokeMethod("SetGateways", setGateway, null), "Failed to set default gateway");
            }
        }
        public void ApplyDHCP()
        {
            if (DhcpEnabled)
            {
                checkReturnCode(objMO.InvokeMethod("EnableDHCP", null, null), "Failed to enable DHCP");
            }
        }
        public void ApplyDNSServers()
        {
            // Called for both AutoDNS and DNSServers elements. The server list is filled in only
            // when automatic name servers are off and at least one server is known; otherwise the
            // method is invoked with that parameter left unset.
            ManagementBaseObject setDNS = objMO.GetMethodParameters("SetDNSServerSearchOrder");
            if (!AutoDnsEnabled && DnsServers.Count > 0)
            {
                setDNS["DNSServerSearchOrder"] = DnsServers.ToArray();
            }
            ManagementBaseObject outParams = objMO.InvokeMethod("SetDNSServerSearchOrder", setDNS, null);
            checkReturnCode(outParams, "Failed to set DNS servers");
        }
        private void checkReturnCode(ManagementBaseObject outParams, string msg)
        {

            // WMI reports the result in returnValue, read here as an unsigned integer. 0 and 1
            // both pass, where 1 is the WMI code for success with a restart required; any value
            // above 1 throws with the message and the code.
            uint returnValue = (uint)outParams["returnValue"];
            if (returnValue != 1 && returnValue > 1)
            {
                throw new Exception(msg + ", error code " + returnValue);
            }
        }
        private void checkReturnCode(int res, String msg)
        {
            // Zero and negative results pass; any positive result throws with the code in the
            // message.
            if (res > 0)
            {
                throw new Exception(msg + ", error code " + res);
            }
        }
        private void checkReturnCode(int res, int reason,String msg)
        {
            // Same rule as the two-argument overload, with the reason code added to the message.
            if (res > 0)
            {
                throw new Exception(msg + ", error code =" + res + " reason code =" + reason);
            }
        }
        #endregion
    }
}

/*
 * Inspects and changes Windows network adapter settings through the registry and WMI.
 * ClearAlternate removes an adapter's alternate DHCP configuration when its address starts with
 * 192.168.169. The parameterless ClearAlternate sweeps all interfaces and folds the per-adapter
 * outcomes into one result. SetStaticAddress gives each IP-enabled adapter that holds a 169.254
 * address a consecutive static address in a /24, and returns the adapter IDs it changed.
 * ClearStaticAddress takes those IDs, clears DNS, enables DHCP, and then disables and re-enables
 * the adapters through ResetAdapters. Most steps need administrator rights, which IsElevated
 * reports and RunElevated can request by relaunching a program.
 */
using System;
using System.Net;
using System.Security.Principal;
using System.Diagnostics;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Management;
using System.Linq;
using UpdateService;

namespace ManikinUpdateClient
{
    static class NetworkTools
    {
        public static bool IsElevated
        {
            get
            {
                // Re-evaluated and logged on every read. It is true only when the current token
                // holds the Administrators role, which under UAC means the process was started
                // elevated.
                bool elevated = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
                Log.Info("Application is running in elevated mode: {0}", elevated);
                return elevated;
            }
        }

        static void ResetAdapters(List<string> adapterIds)
        {
            Log.Info("ResetAdapters: " + string.Join(", ", adapterIds));
            using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapter"))
            {
                foreach (ManagementObject o in mc.GetInstances())
                {
                    // The IDs passed in are SettingID values from
                    // Win32_NetworkAdapterConfiguration, matched here against the GUID of
                    // Win32_NetworkAdapter. Adapters not in the list are left alone.
                    string ID = (string)o["GUID"];
                    if (adapterIds.Contains(ID))
                    {
                        // disable then enable the identified network interface.
                        Log.Info("Disable/enable network adapter {0}", ID);
                        // Disable always runs before Enable. Their WMI return values are
                        // discarded.
                        o.InvokeMethod("Disable", null);
                        o.InvokeMethod("Enable", null);
                    }
                }
            }
        }

        /// <summary>
        /// The sweep keeps RequireElevated once set. Failed only replaces NoChange or Cleared, and
        /// Cleared only replaces NoChange.
        /// </summary>
        internal enum ClearAlternateResult { NoChange, RequireElevated, Failed, Cleared }
        /// <summary>
        /// Returns null when there is nothing to remove or the address does not match, false when a
        /// registry step throws, and true after the alternate key and ActiveConfigurations are
        /// removed. A pattern applies only when exactly three bytes are given. Otherwise any
        /// alternate key is removed.
        /// </summary>
        internal static bool? ClearAlternate(String nicid, byte[] ippattern = null)
        {
            Log.Info("Check clearing alternate IP address for network adapter {0}", nicid);
            bool checkPattern = ippattern != null && ippattern.Length == 3;

            var basekey = Microsoft.Win32.Registry.LocalMachine;
            // The adapter's interface key under Tcpip must exist before the Dhcp alternate key is
            // looked up at all.
            if (basekey.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces\" + nicid, false) == null)
            {
                Log.Info("No alternate configuration");
                return null;
            }

            Log.Info("Found alternate configuration in interfaces");

            var dhcpKey = basekey.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Dhcp\Configurations", false);

            string keyName = @"Alternate_" + nicid;
            try
            {
                var alternate = basekey.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Dhcp\Configurations\" + keyName, false);
                byte[] opts = null;
                if (alternate != null)
                {
                    opts = alternate.GetValue("Options") as byte[];
                }
                else
                {
                    Log.Info("No alternate configuration found");
                    return null;
                }
                if (checkPattern) Log.Info("Matching IP pattern: {0}.{1}.{2}", ippattern[0], ippattern[1], ippattern[2]);

                byte[] bytes = null;
                // The code reads bytes 20 to 23 of the Options value as the alternate IPv4
                // address. A value of 24 bytes or fewer leaves bytes null, which never matches a
                // pattern.
                if (opts != null && opts.Length > 23)
                {
                    bytes = new byte[] { opts[20], opts[21], opts[22], opts[23] };
                    Log.Info("Alternate IP: {0}.{1}.{2}.{3}", bytes[0], bytes[1], bytes[2], bytes[3]);
                }

                if (checkPattern)
                {
                    // Only the first three octets are compared, so 192.168.169.x matches for any
                    // x.
                    if (bytes != null && bytes[0] == ippattern[0] && bytes[1] == ippattern[1] && bytes[2] == ippattern[2])
                    {
                        Log.Info("Matched pattern {0}.{1}.{2}.*, removing the alternate key", ippattern[0], ippattern[1], ippattern[2]);
                        // A writable handle is opened only for the delete. Passing false makes an
                        // already missing key a no-op instead of an exception.
                        basekey.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Dhcp\Configurations", true).DeleteSubKeyTree(keyName, false);
                    }
                    else
                    {
                        Log.Info("Did not match pattern {0}.{1}.{2}.*", ippattern[0], ippattern[1], ippattern[2]);

                        return null;
                    }
                }
                else
                {
                    Log.Info("Removing alternate key");
                    basekey.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Dhcp\Configurations", true).DeleteSubKeyTree(keyName, false);
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading or deleting, including lack of write access, returns
                // false. The sweep treats false as needing elevation.
                Log.Info(ex, string.Format("Failed to clear alternate configuration for id: {0}", nicid));
                return false;
            }
            basekey.Close();
            Log.Info("Clearing active configurations on the interface");
            // ActiveConfigurations is removed only after the alternate key is gone. A missing
            // value is ignored because the second argument is false.
            var key = basekey.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces\" + nicid, true);
            key.DeleteValue(@"ActiveConfigurations", false);
            key.Close();
            Log.Info("Cleared alternate configuration for id: {0}", nicid);

            return true;
        }

        internal static ClearAlternateResult ClearAlternate()
        {
            ClearAlternateResult finalResult = ClearAlternateResult.NoChange;
            byte[] lookFor = new byte[] { 192, 168, 169 };

            Log.Info("Clearing alternate addresses matching the pattern 192.168.169.*");

            // Each adapter runs in its own try, so one failure never stops the sweep.
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                try
                {
                    Log.Info("Checking alternate configuration for {0}/{1}", adapter.Name, adapter.Id);

                    bool? res = ClearAlternate(adapter.Id, lookFor);
                    if (res == true)
                    {
                        Log.Info("Cleared alternate configuration");
                        if (finalResult == ClearAlternateResult.NoChange) finalResult = ClearAlternateResult.Cleared;
                    }
                    else if (res == false)
                    {
                        Log.Info("Failed to clear alternate configuration");
                        // Once any adapter returns false, the overall result becomes
                        // RequireElevated, and later adapters cannot lower it.
                        finalResult = ClearAlternateResult.RequireElevated;
                    }
                    else
                    {
                        Log.Info("Did not find any matching alternate configuration");
                    }
                }
                // Catch the security exception here since elevation will solve that
                catch (System.Security.SecurityException sex)
                {
                    Log.Info(string.Format("Security exception: Failed to clear alternate configuration for {0}/{1} : {2}", adapter.Name, adapter.Id, sex));
                    finalResult = ClearAlternateResult.RequireElevated;
                }
                catch (Exception ex)
                {
                    Log.Info(string.Format("Failed to clear alternate configuration for {0}/{1} : {2}", adapter.Name, adapter.Id, ex));
                    // Example: results true, then an unexpected exception, then true give Cleared,
                    // then Failed, and Failed remains as the final result.
                    if (finalResult != ClearAlternateResult.RequireElevated) finalResult = ClearAlternateResult.Failed;
                }
            }
            return finalResult;
        }

        internal static bool ClearStaticAddress(List<string> adapterIds)
        {
            Log.Info("ClearStaticAddress: " + string.Join(", ", adapterIds));
            // An empty list returns false without touching WMI. This is what happens when
            // DetectLegacyFix.Remove runs before any adapter was recorded.
            if (adapterIds.Count == 0) return false;

            object res;
            List<string> adapters = new List<string>();
            using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
            {
                using (ManagementObjectCollection moc = mc.GetInstances())
                {
                    foreach (ManagementObject o in moc)
                    {
                        string ID = (string)o["SettingID"];
                        if (ID != null && adapterIds.Contains(ID))
                        {
                            Log.Info("Clearing static ip address for adapter {0}", ID);
                            // An empty string array empties the DNS server list before DHCP is
                            // enabled. The adapter is queued for reset whatever the WMI return
                            // codes are.
                            res = o.InvokeMethod("SetDNSServerSearchOrder", new object[] { new string[] { } });
                            Log.Info("SetDNSServerSearchOrder --> {0}", res);
                            res = o.InvokeMethod("EnableDHCP", null);
                            Log.Info("EnableDHCP --> {0}", res);
                            adapters.Add(ID);
                        }
                    }
                }
            }

            // Only IDs that were found in WMI are reset, not every requested ID.
            ResetAdapters(adapters);
            return true;
        }

        internal static bool SetStaticAddress(out List<string> adapterIds, IPAddress startAddresss)
        {
            Log.Info("SetStaticAddress");
            // adapterIds is assigned before any WMI work. A caller that passes a field therefore
            // holds a new empty list even if enumeration later throws.
            adapterIds = new List<string>();
            byte b = 0;
            object res;
            using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
            {
                using (ManagementObjectCollection moc = mc.GetInstances())
                {
                    foreach (ManagementObject o in moc)
                    {
                        if ((bool)o["IPEnabled"])
                        {
                            string ID = (string)o["SettingID"];
                            String[] addresses = (String[])o["IPAddress"];

                            Log.Info("Checking adapter {0} with addresses {1}", ID, string.Join(", ", addresses));
                            // An adapter qualifies when any of its addresses starts with 169.254.,
                            // the IPv4 link-local range.
                            bool hasLocalAddress = addresses.Any(s => s.StartsWith("169.254."));
                            Log.Info("This adapter has a link local address: {0}", hasLocalAddress);

                            if (hasLocalAddress)
                            {
                                adapterIds.Add(ID);

                                using (ManagementBaseObject inParams = o.GetMethodParameters("EnableStatic"))
                                {
                                    byte[] bytes = startAddresss.GetAddressBytes();
                                    // b starts at 0 and rises by one per qualifying adapter. From
                                    // a.b.c.4, the first adapter gets .4 and the second .5. The
                                    // byte sum wraps past 255 without an error.
                                    bytes[3] += b++;
                                    string ip = new IPAddress(bytes).ToString();
                                    Log.Info("Setting static IP address to {0}", ip);
                                    res = o.InvokeMethod("EnableStatic", new object[] { new string[] { ip }, new string[]{"255.255.255.0"} });
                                    Log.Info("EnableStatic -> {0}", res);
                                }
                            }
                        }
                    }
                }
            }

            int count = adapterIds.Count();
            Log.Info("Found {0} adapters with link local addresses", count);
            // True when at least one adapter was changed. The IDs returned are the input
            // ClearStaticAddress needs to undo the change.
            return count > 0;
        }

        public static bool RunElevated(String fileName)
        {
            ProcessStartInfo processInfo = new ProcessStartInfo();
            // The runas verb starts the program elevated behind a UAC prompt. A Win32Exception,
            // such as a refused prompt, gives false. Any other exception propagates to the caller.
            processInfo.Verb = "runas";
            processInfo.FileName = fileName;
            try
            {
                Process.Start(processInfo);
                return true;
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                Log.Info(ex, "RunElevated failed, probably because the user canceled the UAC window");
            }
            return false;
        }
    }
}

/*
 * Finds SimMan3G-family simulators by starting one GetManikinIPs listener for each local IPv4
 * address. It then waits a configured time and collects the name and IP pairs the listeners
 * report. Replies are merged into a shared name-keyed list under a lock, both from PropertyChanged
 * events and from a final sweep of each listener's list after it is ended. SimMan3GDetection turns
 * each found pair into a ManikinInfo and posts a detail message for it.
 */
using ObbeNor.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ObbeNor
{
    internal static class SimMan3G
    {
        /// <summary>
        /// Returns true when at least one simulator was found. The out list is a copy made under
        /// the lock, so later listener events cannot change it.
        /// </summary>
        private static bool FindManikins(out SortedList<string, System.Net.IPAddress> allManikins)
        {
            var manikins = new SortedList<string, System.Net.IPAddress>();
            var ips = new List<System.Net.IPAddress>();

            // Iterate through all network interfaces
            Log.Info("Iterating through network interfaces");
            // Gathers addresses from every interface, whatever its type or state, before any
            // listener is created.
            foreach (System.Net.NetworkInformation.NetworkInterface netInterface in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                System.Net.NetworkInformation.IPInterfaceProperties properties = netInterface.GetIPProperties();
                Log.Info("Interface name: {0}", netInterface.Name);
                Log.Info("Interface description: {0}", netInterface.Description);
                Log.Info("Interface type: {0}", netInterface.NetworkInterfaceType);

                // Get a list of local IP addresses for this network interface
                foreach (System.Net.NetworkInformation.UnicastIPAddressInformation address in properties.UnicastAddresses)
                {
                    // Non-IPv4 addresses, such as IPv6, get no listener.
                    if (address.Address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        // We only uses IPV4, so we skip the others
                        Log.Info("Skipping because address family is not InterNetwork: {0}", address.Address.AddressFamily);
                        continue;
                    }
                    ips.Add(address.Address);
                    Log.Info("Unicast address: {0}", address.Address);
                }
            }

            // Now get the Manikins
            var tasks = new List<GetManikinIPs>();
            // Only the first listener created gets true. If creating that one throws, the next one
            // still gets false.
            bool first = true;
            foreach (System.Net.IPAddress ip in ips)
            {
                Log.Info("Looking for simulator at ip address: {0}", ip);
                try
                {
                    // A constructor that throws is logged and skipped, so that address is not
                    // searched but the others still are.
                    var sml = new GetManikinIPs(ip, first);
                    first = false;
                    // The handler can run on another thread while this method sleeps, hence the
                    // lock on manikins.
                    sml.PropertyChanged += (s, e) =>
                    {
                        Log.Info("Got response from simulator");
                        if (e.PropertyName != "ManikinListUpdated")
                        {
                            return;
                        }
                        var thisSml = s as GetManikinIPs;
                        if (thisSml == null)
                        {
                            return;
                        }
                        lock (manikins)
                        {
                            foreach (var item in thisSml.GetList)
                            {
                                Log.Info("Found simulator: '{0}' {1}", item.Key, item.Value);
                                // Keys are simulator names. When two addresses report the same
                                // name, the first one added wins and later ones are dropped.
                                if (!manikins.ContainsKey(item.Key))
                                {
                                    Log.Info("Adding simulator to the list");
                                    manikins.Add(item.Key, item.Value);
                                }
                            }
                        }
                    };
                    tasks.Add(sml);
                }
                catch (Exception e)
                {
                    Log.Info(e, "FindManikins failed");
                }
            }

            // Wait till timeout
            Thread.Sleep(Tools.GetAppSettingOrDefault("ManikinResponseTimeout", 3000));

            // Close all threads
            foreach (var task in tasks)
            {
                try
                {
                    // Runs only after the fixed sleep above, whose length comes from the
                    // ManikinResponseTimeout app setting, 3000 ms by default. A failing listener
                    // is logged and the remaining ones are still ended.
                    task.EndListener();
                }
                catch (Exception e)
                {
                    Log.Info(e, "FindManikins failed");
                }
                
            }

            // The same lock as the event handler, so a late event cannot change the list during
            // the merge and copy.
            lock (manikins)
            {
                // Replies that arrived before the handler above was attached are only in the lists.
                foreach (var task in tasks)
                {
                    foreach (var item in task.GetList)
                    {
                        if (!manikins.ContainsKey(item.Key))
                        {
                            manikins.Add(item.Key, item.Value);
                        }
                    }
                }

                // Make a copy of the data
                allManikins = new SortedList<string, System.Net.IPAddress>();
                foreach (var manikin in manikins)
                {
                    allManikins.Add(manikin.Key, manikin.Value);
                }
            }

            // Return if we got something
            return allManikins.Count > 0;
        }

        /// <summary>
        /// Appends to the caller's list. Nothing is added or reported when no simulator answered
        /// within the timeout.
        /// </summary>
        public static void SimMan3GDetection(ref List<ManikinInfo> manikinInfoList, SetMessageDelegate SetMessage)
        {
            SortedList<string, System.Net.IPAddress> sml;
            if (FindManikins(out sml))
            {
                foreach (var item in sml)
                {
                    SetMessage(MessageEnum.DetailOnly, "Found {0} device: {1} {2}".Translate(ManikinFamilyType.SimMan3GFamily.GetDescription(), item.Key, item.Value));
                    // The IP is stored both as an address and as its text form. SortedList
                    // iteration adds the entries in name order.
                    manikinInfoList.Add(new ManikinInfo(item.Key, ManikinFamilyType.SimMan3GFamily, item.Value, item.Value.ToString(), true));
                }
            }
        }
    }
}

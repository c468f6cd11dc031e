/*
 * Drives a wizard step that lets the user choose a WiFi network for a SimPad device and sends that
 * choice to the device through the GarmeLix parameter manager. Start runs a first scan and then
 * starts a 10-second timer. Each tick rescans the Native Wifi interfaces and merges the results
 * into the bound Networks collection on the UI thread. Stop halts that timer. SelectNetwork and
 * the bound properties fill the name, password, network type and channel. Connect writes them as
 * BUConnectTo parameters and then emits the connect event. Device status changes then move
 * ConnectionState through a small state machine, and a 35-second timer marks the attempt Failed if
 * no final status arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using NativeWifi;
using UnifiedTools_CS;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Timers;
using System.Windows;
using System.Runtime.InteropServices;
using ObbeNor.Properties;
using System.Management;

namespace ObbeNor
{
    /// <summary>
    /// View model for the wizard step. It overrides the Start and Stop of WizardStepWithMessage.
    /// Its own connection state is kept apart from the WiFi status the device reports, and the two
    /// are combined only in ParameterManager_ParameterChanged.
    /// </summary>
    class SimPadWifiViewModel : WizardStepWithMessage
    {
        private readonly string title;
        private readonly SimPadDevice device;
        private readonly string deviceTypeName;
        /// <summary>
        /// Source of every device parameter read or written here. The constructor subscribes to its
        /// ParameterChanged and ConnectionDisconnected events.
        /// </summary>
        private readonly GarmeLix garmelix;

        public override string Title
        {
            get { return title; }
        }

        /// <summary>
        /// Pairs of display label and enum value, added in the constructor in the order
        /// ExternalWifi, StandardSimLink, CustomSimLink.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, WifiNetworkType>> NetworkTypes
        {
            get { return _networkTypes; }
        }

        public WifiNetworkType CurrentNetworkType
        {
            get { return _currentNetworkType; }
            // Besides storing the value, the setter sets IsAdhoc (true for both SimLink types),
            // raises the dependent enabled flags and enables Connect again. It then preloads
            // fields from the device: the current channel for CustomSimLink, or the fixed SimLink
            // name for StandardSimLink.
            set
            {
                _currentNetworkType = value;
                NotifyPropertyChanged(() => CurrentNetworkType);
                IsAdhoc = _currentNetworkType != WifiNetworkType.ExternalWifi;
                NotifyPropertyChanged(() => IsChannelEnabled);
                NotifyPropertyChanged(() => IsPasswordEnabled);
                NotifyPropertyChanged(() => IsNetworkNameEnabled);
                IsConnectEnabled = true;

                if (value == WifiNetworkType.CustomSimLink)
                {
                    // Newer devices report the channel number directly. Older ones report only a
                    // frequency, which is converted below.
                    if (device.IsNewVersion)
                    {
                        // If the parameter is null, the current channel is left unchanged.
                        object o = garmelix.ParameterManager[VSParameterEnum.BUWiFiChannel];
                        if (o != null)
                        {
                            CurrentNetworkChannel = Convert.ToInt32(o);
                        }
                    }
                    else
                    {
                        object o = garmelix.ParameterManager[VSParameterEnum.BUWiFiFrequency];
                        if (o != null)
                        {
                            // Integer steps of 5 from 2412: 2437 gives 25/5+1 = 6, and 2412 gives
                            // 1. Division truncates toward zero, so 2400 gives -12/5 = -2, plus 1
                            // = -1, which is clamped to 1. 2484 gives 14+1 = 15, which the upper
                            // branch sets to 14, while 2472 gives 13 and is kept.
                            int channel = (Convert.ToInt32(o) - 2412) / 5 + 1;
                            if (channel < 1)
                                channel = 1;
                            else if (channel > 13)
                                channel = 14;
                            CurrentNetworkChannel = channel;
                        }
                    }
                }
                else if (value == WifiNetworkType.StandardSimLink)
                {
                    // Standard SimLink always uses the fixed AdHocNetworkName. Going through
                    // NetworkText also enables Connect again if the text changes.
                    NetworkText = AdHocNetworkName;
                }
            }
        }
        WifiNetworkType _currentNetworkType;

        /// <summary>
        /// Channel choices 1 to 11, added in the constructor, with each number's text as its label.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, int>> NetworkChannels
        {
            get { return _networkChannels; }
        }

        public int CurrentNetworkChannel
        {
            get { return _currentNetworkChannel; }
            // Every assignment, even of the same value, raises the notification and enables
            // Connect again.
            set
            {
                _currentNetworkChannel = value;
                NotifyPropertyChanged(() => CurrentNetworkChannel);
                IsConnectEnabled = true;
            }
        }

        /// <summary>
        /// 35000 ms guard for a connection attempt. Connect and every status parameter change
        /// restart it, and reaching a final state stops it. If it fires, connectionTimer_Elapsed
        /// marks the attempt Failed.
        /// </summary>
        private System.Timers.Timer connectionTimer = new Timer(35000);
        /// <summary>
        /// 10000 ms rescan period. The timer object is also the lock for the scanning flag and for
        /// its own Start and Stop, which the UI thread and the timer thread both call.
        /// </summary>
        private System.Timers.Timer scanningTimer = new Timer(10000);
        /// <summary>
        /// True between Start and Stop of the step. The tick handler restarts the timer only while
        /// this is set, and both reads and writes happen under the scanningTimer lock.
        /// </summary>
        private bool scanning;

        /// <summary>
        /// Created on first use by GetWlanClient and reused by every later scan.
        /// </summary>
        private WlanClient _wlanClient;
        private ObservableCollection<KeyValuePair<string, WifiNetworkType>> _networkTypes = new ObservableCollection<KeyValuePair<string, WifiNetworkType>>();
        private ObservableCollection<KeyValuePair<string, int>> _networkChannels = new ObservableCollection<KeyValuePair<string, int>>();

        /// <summary>
        /// Stays at channel 1 until a CustomSimLink selection reads the device's channel.
        /// </summary>
        private int _currentNetworkChannel = 1;

        /// <summary>
        /// Maps Native Wifi authentication algorithms to short labels for the scan details. Any
        /// value not listed falls back to the enum's own name.
        /// </summary>
        static string GetAuthName(Wlan.Dot11AuthAlgorithm auth)
        {
            if (auth == Wlan.Dot11AuthAlgorithm.IEEE80211_Open)
            {
                return "WEP-Open";
            }
            if (auth == Wlan.Dot11AuthAlgorithm.IEEE80211_SharedKey)
            {
                return "WEP-Shared";
            }
            if (auth == Wlan.Dot11AuthAlgorithm.WPA)
            {
                return "WPA";
            }
            if (auth == Wlan.Dot11AuthAlgorithm.WPA_None)
            {
                return "WPA-None";
            }
            if (auth == Wlan.Dot11AuthAlgorithm.WPA_PSK)
            {
                return "WPA-PSK";
            }
            if (auth == Wlan.Dot11AuthAlgorithm.RSNA)
            {
                return "WPA2";
            }
            if (auth == Wlan.Dot11AuthAlgorithm.RSNA_PSK)
            {
                return "WPA2-PSK";
            }
            return auth.ToString();
        }

        /// <summary>
        /// Builds a comma-separated list of 802.11 names, so ERP and HT give "802.11g,802.11n".
        /// Unlisted PHY types use the enum name, and an empty array gives an empty string.
        /// </summary>
        static string GetPhyType(Wlan.Dot11PhyType[] phys)
        {
            var result = new List<string>();
            foreach (var phy in phys)
            {
                if (phy == Wlan.Dot11PhyType.ERP)
                {
                    result.Add("802.11g");
                }
                else if (phy == Wlan.Dot11PhyType.OFDM)
                {
                    result.Add("802.11a");
                }
                else if (phy == Wlan.Dot11PhyType.HRDSSS)
                {
                    result.Add("802.11b");
                }
                else if (phy == Wlan.Dot11PhyType.HT)
                {
                    result.Add("802.11n");
                }
                else
                {
                    result.Add(phy.ToString());
                }
            }
            return String.Join(",", result.ToArray());
        }

        /// <summary>
        /// Static wrapper around the hotspot API, which Scan uses to detect a network hosted on
        /// this PC.
        /// </summary>
        public class HostedNetwork
        {
            /// <summary>
            /// Declares the Kernel32 function that turns WOW64 file system redirection on or off
            /// for the calling thread.
            /// </summary>
            [DllImport("Kernel32.Dll", EntryPoint = "Wow64EnableWow64FsRedirection")]
            public static extern bool EnableWow64FSRedirection(bool enable);

            /// <summary>
            /// Shared by all instances. It stays null while construction keeps failing, so each
            /// call tries again.
            /// </summary>
            static ConnectifyHotspotAPI.ConnectifyHotspot _manager;

            /// <summary>
            /// Returns the cached manager and creates it on first use. Any exception from the
            /// constructor is swallowed and reported as null, which Scan treats as no hosted
            /// network.
            /// </summary>
            public static ConnectifyHotspotAPI.ConnectifyHotspot GetWlanManager()
            {
                if (_manager == null)
                {
                    try
                    {
                        _manager = new ConnectifyHotspotAPI.ConnectifyHotspot();
                    }
                    catch
                    {
                        return null;
                    }
                }
                return _manager;
            }
        };


        /// <summary>
        /// Creates one WlanClient per view model on first call. If the constructor throws, the
        /// exception reaches the caller and the field stays null, so a later call tries again.
        /// </summary>
        protected WlanClient GetWlanClient()
        {
            if (_wlanClient == null)
            {
                _wlanClient = new WlanClient();
            }
            return _wlanClient;
        }

        /// <summary>
        /// Runs synchronously on the UI thread through Dispatcher.Invoke, so a call from the timer
        /// thread blocks until it finishes and Networks is only changed on the UI thread. It merges
        /// available networks by SSID, drops entries no longer seen and moves the first ad hoc
        /// entry to the top. It then adds or removes the hosted-network entry and makes sure both
        /// SimLink entries exist.
        /// </summary>
        private void Scan()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    WlanClient wlanClient = GetWlanClient();
                    List<SimPadWifiNetworkItem> scannedNetworks = new List<SimPadWifiNetworkItem>();

                    foreach (WlanClient.WlanInterface wlanIface in wlanClient.Interfaces)
                    {
                        // The same SSID can appear more than once in these lists and across
                        // interfaces. The Ssid comparison below keeps only the first one in
                        // Networks.
                        Wlan.WlanAvailableNetwork[] networks = wlanIface.GetAvailableNetworkList(0);
                        foreach (Wlan.WlanAvailableNetwork network in networks)
                        {

                            // Except on the Plus platform, a network is hidden when every BSS
                            // entry reports a center frequency above 3000000. A single entry at or
                            // below that keeps it, and a network with no BSS entries is kept.
                            if (!device.IsPlusPlatform)
                            {
                                Wlan.WlanBssEntry[] bssEntries = wlanIface.GetNetworkBssList(network.dot11Ssid, network.dot11BssType, network.securityEnabled);
                                if (bssEntries.Length > 0)
                                {
                                    bool only5GHz = true;
                                    foreach (Wlan.WlanBssEntry bssEntry in bssEntries)
                                    {
                                        if (bssEntry.chCenterFrequency <= 3000000)
                                        {
                                            only5GHz = false;
                                            break;
                                        }
                                    }
                                    if (only5GHz)
                                    {
                                        continue;
                                    }
                                }
                            }

                            // The raw SSID is kept for matching. Only the displayed name falls
                            // back to OtherNetwork when the SSID is blank.
                            var actualName = GetStringForSSID(network.dot11Ssid);
                            var name = actualName;

                            if (string.IsNullOrWhiteSpace(name))
                            {
                                name = SimPadWifiNetworkItem.OtherNetwork;
                            }

                            var strengthString = Localization.Translate("Signal strength: {0} %", network.wlanSignalQuality);
                            var parameters = Localization.Translate("Name: {0}", name) + Environment.NewLine +
                                strengthString + Environment.NewLine +
                                Localization.Translate("Security type: {0}", GetAuthName(network.dot11DefaultAuthAlgorithm)) + Environment.NewLine +
                                Localization.Translate("Radio type: {0}", GetPhyType(network.Dot11PhyTypes)) + Environment.NewLine +
                                Localization.Translate("Network type: {0}", network.dot11BssType.ToString());
                            Log.Info("Wifi network {0} : {1} {2}", name, strengthString, parameters);
                            // An Independent BSS type marks an ad hoc network. For these, the list
                            // shows a fixed label in place of the signal percentage, while the
                            // logged details keep the percentage.
                            var isAdhoc = network.dot11BssType == Wlan.Dot11BssType.Independent;
                            if (isAdhoc)
                            {
                                strengthString = Localization.Translate("Adhoc network");
                            }
                            SimPadWifiNetworkItem item = new SimPadWifiNetworkItem(this, actualName, isAdhoc, name, strengthString, parameters, network.wlanSignalQuality);
                            // Items are matched by Ssid only, so an item already listed keeps its
                            // earlier strength text and details. New items are appended at the
                            // end.
                            if (!this.networks.Contains(item, new Tools.LambdaComparer<SimPadWifiNetworkItem>((a, b) => ((SimPadWifiNetworkItem)a).Ssid == ((SimPadWifiNetworkItem)b).Ssid)))
                            {
                                Log.Info("Added network {0}", item.Name);
                                this.networks.Add(item);
                            }
                            // Every scanned item, new or duplicate, is recorded so the pruning
                            // loop can tell which SSIDs are still visible.
                            scannedNetworks.Add(item);
                        }
                    }

                    try
                    {
                        // Removes entries whose SSID was not seen in this scan, except the
                        // standard and custom SimLink entries. After each RemoveAt the index steps
                        // back, so the item that shifts into the freed slot is not skipped. The
                        // hosted-network entry is pruned here too unless its SSID was scanned, and
                        // is added back below while the hotspot is on.
                        for (var index = 0; index < networks.Count; index++)
                        {
                            var network = networks[index];
                            if (!scannedNetworks.Contains(network, new Tools.LambdaComparer<SimPadWifiNetworkItem>((a, b) => ((SimPadWifiNetworkItem)a).Ssid == ((SimPadWifiNetworkItem)b).Ssid))
                                && network.Ssid != AdHocNetworkName
                                && network.Ssid != AdHocNetworkName + Localization.Translate(" (custom)"))
                            {
                                networks.RemoveAt(index);
                                index--;


                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, ex.ToString());
                    }

                    // Moves only the first ad hoc entry to index 0. The loop exits right after
                    // changing the collection, so enumeration does not go on over it.
                    foreach (var item in networks)
                    {
                        if (item.IsAdhoc)
                        {
                            networks.Remove(item);
                            networks.Insert(0, item);
                            break;
                        }
                    }

                    // Stays null unless the hotspot reports On with an SSID. Whether it is null
                    // also decides where the SimLink entries are inserted at the end.
                    SimPadWifiNetworkItem locallyHostedNetworkItem = null;
                    try
                    {
                        Log.Info("Get WLAN manager");
                        // Each call returns the same cached manager once it has been created.
                        if (HostedNetwork.GetWlanManager() != null)
                        {
                            Log.Info("Get SSID");
                            var hostedNetworkSsid = HostedNetwork.GetWlanManager().settings().Ssid;
                            Log.Info("SSID: " + hostedNetworkSsid);
                            Log.Info("WlanManagerStatus: " + HostedNetwork.GetWlanManager().status());
                            if (hostedNetworkSsid != null && HostedNetwork.GetWlanManager().status() == ConnectifyHotspotAPI.ConnectifyStatus.On)
                            {
                                var definition = Resources.Description_LocallyHostedNetwork;

                                var parameters = Localization.Translate("Name: {0}", hostedNetworkSsid) + Environment.NewLine + definition;

                                // Signal quality is fixed at 100, and the description text is
                                // shown in place of a strength.
                                locallyHostedNetworkItem = new SimPadWifiNetworkItem(this, hostedNetworkSsid, false, hostedNetworkSsid, definition, parameters, 100);
                            }

                            if (locallyHostedNetworkItem != null)
                            {
                                if (!networks.Contains(locallyHostedNetworkItem, new Tools.LambdaComparer<SimPadWifiNetworkItem>((a, b) => ((SimPadWifiNetworkItem)a).Ssid == ((SimPadWifiNetworkItem)b).Ssid)))
                                {
                                    Log.Info("Add locally hosted network");
                                    if (networks.Count > 0)
                                    {
                                        networks.Insert(0, locallyHostedNetworkItem);
                                    }
                                    else
                                    {
                                        networks.Add(locallyHostedNetworkItem);
                                    }
                                    // Kept in a static field shared by all instances, so a later
                                    // scan that no longer finds the hotspot on can refer to this
                                    // item.
                                    _lastLocallyHostedNetwork = locallyHostedNetworkItem;
                                }
                            }
                            else if (_lastLocallyHostedNetwork != null)
                            {
                                if (!networks.Contains(_lastLocallyHostedNetwork, new Tools.LambdaComparer<SimPadWifiNetworkItem>((a, b) => ((SimPadWifiNetworkItem)a).Ssid == ((SimPadWifiNetworkItem)b).Ssid)))
                                {
                                    Log.Info("Remove locally hosted network");
                                    networks.Remove(_lastLocallyHostedNetwork);
                                }

                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Info("Exception in Scan(): " + ex.ToString());
                    }

                    // Indexes the current entries by display name. A later duplicate name
                    // overwrites the earlier one, and only ContainsKey is used afterwards.
                    var nameMappings = new Dictionary<string, SimPadWifiNetworkItem>();
                    foreach (var network in networks)
                    {
                        nameMappings[network.Name] = network;
                    }
                    const int InsertIndex = 0;

                    var desc = Localization.Translate("Adhoc network (custom)");
                    // The custom name joins the fixed SimLink name with the translated suffix, so
                    // it follows the current language. The pruning loop builds the same string.
                    var customName = (AdHocNetworkName + Localization.Translate(" (custom)"));

                    if (!nameMappings.ContainsKey(customName))
                    {
                        // Both SimLink entries go to index 0, or to index 1 when a hosted entry
                        // was created in this scan, so that entry stays first. The custom entry is
                        // inserted before the standard one at the same index, so when both are
                        // missing the standard SimLink ends up above the custom one.
                        networks.Insert(locallyHostedNetworkItem == null ? InsertIndex : 1,
                            new SimPadWifiNetworkItem(this, customName, true, customName, desc, desc, 0));
                    }
                    desc = Localization.Translate("Adhoc network");
                    if (!nameMappings.ContainsKey(AdHocNetworkName))
                    {
                        networks.Insert(locallyHostedNetworkItem == null ? InsertIndex : 1,
                            new SimPadWifiNetworkItem(this, AdHocNetworkName, true, AdHocNetworkName, desc, desc, 0));
                    }

                }
                catch (Exception ex)
                {
                    // Any exception the inner blocks do not catch, including one from creating the
                    // WlanClient, is logged here and abandons the rest of this scan.
                    Log.Info(ex, "Unable to start the Native Wifi service, probably because there is no wireless network card in the computer");
                }
            });
        }

        /// <summary>
        /// Bound list of network items. The constructor assigns a fresh collection through this
        /// setter, so the view is notified.
        /// </summary>
        public ObservableCollection<SimPadWifiNetworkItem> Networks
        {
            get { return networks; }
            set
            {
                networks = value;
                NotifyPropertyChanged(() => Networks);
            }
        }

        /// <summary>
        /// Applies a network item to the editable fields. The OtherNetwork placeholder gives a
        /// blank name for the user to fill in, and the password is always cleared. The exact name
        /// SimLink selects StandardSimLink. Any other ad hoc item, such as the custom entry,
        /// selects CustomSimLink, which also loads the device's channel, and infrastructure items
        /// select ExternalWifi.
        /// </summary>
        public void SelectNetwork(SimPadWifiNetworkItem item)
        {
            NetworkText = (item.Name == SimPadWifiNetworkItem.OtherNetwork) ? "" : item.Name;
            PasswordText = "";
            IsAdhoc = item.IsAdhoc;
            NotifyPropertyChanged(() => IsPasswordEnabled);
            IsConnectEnabled = true;
            if (IsAdhoc)
            {
                if (item.Name.Equals(AdHocNetworkName))
                {
                    CurrentNetworkType = WifiNetworkType.StandardSimLink;
                }
                else
                {
                    CurrentNetworkType = WifiNetworkType.CustomSimLink;
                }
            }
            else
            {
                CurrentNetworkType = WifiNetworkType.ExternalWifi;
            }
        }

        /// <summary>
        /// Decodes only the first SSIDLength bytes as ASCII. Each byte outside the ASCII range
        /// decodes as '?'.
        /// </summary>
        private static string GetStringForSSID(Wlan.Dot11Ssid ssid)
        {
            return Encoding.ASCII.GetString(ssid.SSID, 0, (int)ssid.SSIDLength);
        }

        /// <summary>
        /// Static, so the last hosted-network item is shared across all instances of this step.
        /// </summary>
        static SimPadWifiNetworkItem _lastLocallyHostedNetwork = null;

        private ObservableCollection<SimPadWifiNetworkItem> networks;

        private string originalNetworkText;
        /// <summary>
        /// Starts as the SSID the device reports in BUWiFiSsid, or null if that value is missing or
        /// is not a string.
        /// </summary>
        private string networkText;
        private string passwordText = "";
        private bool isConnectEnabled;
        /// <summary>
        /// Starts true, so the password field stays disabled until a non-ad hoc network or type is
        /// chosen.
        /// </summary>
        private bool isAdhoc = true;
        /// <summary>
        /// Fixed name of the standard SimLink ad hoc network. Connect rewrites any casing of it to
        /// this exact form.
        /// </summary>
        private const string AdHocNetworkName = "SimLink";
        /// <summary>
        /// Set from device parameters by the constructor and the status handler without the
        /// setter's prompt. The public setter handles changes made by the user.
        /// </summary>
        private bool isFlightMode;

        /// <summary>
        /// Fills the choice lists, attaches the timer handlers, and reads the initial SSID, flight
        /// mode and cable state from the device. The ParameterChanged and ConnectionDisconnected
        /// subscriptions are made last, after all initial reads.
        /// </summary>
        public SimPadWifiViewModel(SimPadDevice device, GarmeLix garmelix)
        {
            Networks = new ObservableCollection<SimPadWifiNetworkItem>();

            NetworkTypes.Add(new KeyValuePair<string, WifiNetworkType>(Resources.WifiNetworkType_ExternalWifi, WifiNetworkType.ExternalWifi));
            NetworkTypes.Add(new KeyValuePair<string, WifiNetworkType>(Resources.WifiNetworkType_StandardSimLink, WifiNetworkType.StandardSimLink));
            NetworkTypes.Add(new KeyValuePair<string, WifiNetworkType>(Resources.WifiNetworkType_CustomSimLink, WifiNetworkType.CustomSimLink));

            // Adds channels 1 through 11, since the loop stops before 12.
            for (int i = 1; i < 12; i++)
            {
                NetworkChannels.Add(new KeyValuePair<string, int>(i.ToString(), i));
            }

            connectionTimer.Elapsed += new ElapsedEventHandler(connectionTimer_Elapsed);
            scanningTimer.Elapsed += new ElapsedEventHandler(scanningTimer_Elapsed);
            this.garmelix = garmelix;
            deviceTypeName = device.Type.GetDescription();
            title = Localization.Translate("Network configuration for {0}", device.Name);
            this.device = device;

            // Initalize from par server info on the LinkBox
            networkText = garmelix.ParameterManager[VSParameterEnum.BUWiFiSsid] as string;
            originalNetworkText = networkText;
            try
            {
                // Only newer devices support flight mode. For older ones it is forced off.
                if (device.IsNewVersion)
                {
                    // If adhere radio is entirely disabled, we need to set this, because the state is not reported in the BUFlightModeStatus
                    if (garmelix.ParameterManager.Contains(VSParameterEnum.BUFlightModeStatus))
                    {
                        isFlightMode = Convert.ToInt16(garmelix.ParameterManager[VSParameterEnum.BUFlightModeStatus]) == 0; //0 = Off, 1 = Adhoc
                    }
                    else
                    {
                        // Devices without the status parameter report a boolean BUFlightMode
                        // instead.
                        isFlightMode = Convert.ToBoolean(garmelix.ParameterManager[VSParameterEnum.BUFlightMode]);
                    }

                    if (isFlightMode)
                    {
                        // Assigned through the property, so the state text notification is raised
                        // too.
                        ConnectionState = ConnectionStateEnum.FlightMode;
                    }
                    NotifyPropertyChanged(() => IsFlightMode);
                }
                else
                {
                    isFlightMode = false;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error checking for flight mode");
                // Goes through the setter. Since the value is false, it acts only if flight mode
                // was already set above. In that case it switches to RestoringFromFlightMode and
                // writes BUFlightMode false to the device.
                IsFlightMode = false;
            }

            // A cable is assumed when BUWiredIp has any text. Convert.ToString turns a null value
            // into an empty string, so a missing value counts as no cable.
            IsConnectedViaCable = Convert.ToString(garmelix.ParameterManager[VSParameterEnum.BUWiredIp]).Length > 0;
            this.garmelix.ParameterManager.ParameterChanged += new Action<object, VSParameterEnum, object>(ParameterManager_ParameterChanged);
            this.garmelix.ConnectionDisconnected += new GarmeLix.ConnectionDisconnectedHandler(garmelix_ConnectionDisconnected);
        }

        /// <summary>
        /// When true, turning flight mode on skips the warning prompt and the automatic move to the
        /// next step.
        /// </summary>
        public bool IsConnectedViaCable { get; set; }

        /// <summary>
        /// Static, so it survives leaving and re-entering the step. While it is true, Start marks
        /// the step ready, and Connect and the network fields stay disabled.
        /// </summary>
        public static bool RestoredFromFlightMode { get; set; }

        public bool SupportsFlightMode
        {
            get { return device.IsNewVersion; }
        }

        /// <summary>
        /// Runs on a thread-pool thread when no final status has arrived within 35 seconds. Later
        /// status updates can still turn the Failed it sets into FailedAndIsNowUsingFallback.
        /// </summary>
        private void connectionTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            StopConnectionTimer();
            ConnectionState = ConnectionStateEnum.Failed;
            NotifyPropertyChanged(() => ConnectionState);
            NotifyPropertyChanged(() => ConnectionStateText);
        }

        /// <summary>
        /// Runs on a thread-pool thread every 10 seconds while scanning. It first refreshes the
        /// list from the last results, then asks every interface for a new scan, whose results the
        /// next tick picks up.
        /// </summary>
        private void scanningTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // The timer is stopped while the scan runs and restarted afterwards, so ticks
                // never overlap. The lock is not held during the scan, which waits on the UI
                // thread; a Stop meanwhile is kept, as the timer restarts only while scanning.
                lock (scanningTimer)
                {
                    scanningTimer.Stop();
                }
                Scan();
                foreach (WlanClient.WlanInterface wlanIface in GetWlanClient().Interfaces)
                {
                    wlanIface.Scan();
                }
                lock (scanningTimer)
                {
                    if (scanning)
                        scanningTimer.Start();
                }
            }
            catch (Exception ex)
            {
                // An exception from the interface loop is logged here and skips the restart above,
                // so the timer stays stopped until Start runs again.
                Log.Warning(ex, ex.ToString());
            }
        }

        /// <summary>
        /// Writes the field directly and raises the notifications itself. In Unknown, later status
        /// changes leave the state as it is unless flight mode is detected.
        /// </summary>
        private void garmelix_ConnectionDisconnected(object sender, EventArgs e)
        {
            _connectionState = ConnectionStateEnum.Unknown;
            NotifyPropertyChanged(() => NetworkStatus);
            NotifyPropertyChanged(() => ConnectionState);
            NotifyPropertyChanged(() => ConnectionStateText);
        }

        /// <summary>
        /// Handles the two status parameters that NetworkStatus reads: BUWiFiStatus for older
        /// devices and BUWiFiState for newer ones. Both restart the 35-second timer first.
        /// Connecting then moves to Failed or Succeeded, and Failed moves to
        /// FailedAndIsNowUsingFallback on activation. Each final transition stops the timer again,
        /// so only updates that don't end the attempt leave it running.
        /// </summary>
        void ParameterManager_ParameterChanged(object sender, VSParameterEnum parEnum, object parValue)
        {
            if (parEnum == VSParameterEnum.BUWiFiStatus)
            {
                StartConnectionTimer();
                // The value is read back from the parameter manager rather than taken from
                // parValue.
                var status = (BUWiFiStatusEnum)Convert.ToInt32(garmelix.ParameterManager[VSParameterEnum.BUWiFiStatus]);

                switch (_connectionState)
                {
                    case ConnectionStateEnum.Connecting:
                        if (status == BUWiFiStatusEnum.NM_DEVICE_STATE_FAILED)
                        {
                            _connectionState = ConnectionStateEnum.Failed;
                            StopConnectionTimer();
                        }

                        else if (status == BUWiFiStatusEnum.NM_DEVICE_STATE_ACTIVATED)
                        {
                            _connectionState = ConnectionStateEnum.Succeeded;
                            // Only a success reached from Connecting marks the step ready for
                            // next.
                            IsReadyForNext = true;
                            StopConnectionTimer();
                        }
                        break;
                    case ConnectionStateEnum.Failed:
                        if (status == BUWiFiStatusEnum.NM_DEVICE_STATE_ACTIVATED)
                        {
                            // An activation after Failed is reported as fallback rather than
                            // success and does not set IsReadyForNext.
                            _connectionState = ConnectionStateEnum.FailedAndIsNowUsingFallback;
                            StopConnectionTimer();
                        }
                        break;
                }
                NotifyPropertyChanged(() => NetworkStatus);
                NotifyPropertyChanged(() => ConnectionState);
                NotifyPropertyChanged(() => ConnectionStateText);
            }
            else if (parEnum == VSParameterEnum.BUWiFiState)
            {
                StartConnectionTimer();
                var status = (NetworkStateEnum)Convert.ToInt32(garmelix.ParameterManager[VSParameterEnum.BUWiFiState]);

                Log.Info("Status changed {0} : {1}", status.ToString(), _connectionState.ToString());
                // Recomputed on every state change from the same parameters the constructor reads,
                // but here the status test accepts two values instead of one.
                if (garmelix.ParameterManager.Contains(VSParameterEnum.BUFlightModeStatus))
                {
                    var flightModeStatusId = Convert.ToInt16(garmelix.ParameterManager[VSParameterEnum.BUFlightModeStatus]);
                    isFlightMode = (flightModeStatusId == 6 || flightModeStatusId == 0); // 6 = Device is off, 0 = Device is on, but adhere network is disabled
                }
                else
                {
                    isFlightMode = Convert.ToBoolean(garmelix.ParameterManager[VSParameterEnum.BUFlightMode]);
                }

                NotifyPropertyChanged("IsFlightMode");
                // Flight mode overrides the state machine. The step becomes FlightMode and ready
                // for next whatever the current state is.
                if (IsFlightMode)
                {
                    _connectionState = ConnectionStateEnum.FlightMode;
                    IsReadyForNext = true;
                    StopConnectionTimer();
                }
                else
                {
                    switch (_connectionState)
                    {
                        case ConnectionStateEnum.Unknown:
                            break;
                        case ConnectionStateEnum.Connecting:
                            if (status == NetworkStateEnum.NETWORK_STATE_FAILED)
                            {
                                _connectionState = ConnectionStateEnum.Failed;
                                StopConnectionTimer();
                            }
                            else if (status == NetworkStateEnum.NETWORK_STATE_ACTIVATED)
                            {
                                _connectionState = ConnectionStateEnum.Succeeded;
                                IsReadyForNext = true;
                                StopConnectionTimer();
                            }
                            break;
                        case ConnectionStateEnum.Failed:
                            if (status == NetworkStateEnum.NETWORK_STATE_ACTIVATED)
                            {
                                _connectionState = ConnectionStateEnum.FailedAndIsNowUsingFallback;
                                StopConnectionTimer();
                            }
                            break;
                        // Leaving flight mode completes on activation: the step becomes ready and
                        // going back is disabled. RestoredFromFlightMode is set only for devices
                        // that report the boolean BUFlightMode, and it then keeps Connect and the
                        // network fields disabled.
                        case ConnectionStateEnum.RestoringFromFlightMode:
                            if (status == NetworkStateEnum.NETWORK_STATE_ACTIVATED)
                            {
                                _connectionState = ConnectionStateEnum.Succeeded;
                                StopConnectionTimer();
                                IsReadyForNext = true;
                                if (!garmelix.ParameterManager.Contains(VSParameterEnum.BUFlightModeStatus))
                                {
                                    RestoredFromFlightMode = true;
                                }
                                CanGoBack = false;

                                NotifyPropertyChanged(() => IsFlightMode);
                                NotifyPropertyChanged(() => RestoredFromFlightMode);
                                NotifyPropertyChanged(() => IsConnectEnabled);
                                NotifyPropertyChanged(() => IsNetworkNameEnabled);
                                NotifyPropertyChanged(() => IsNetworkConfigEnabled);
                            }
                            break;
                    }
                }
                NotifyPropertyChanged(() => NetworkStatus);
                NotifyPropertyChanged(() => ConnectionState);
                NotifyPropertyChanged(() => ConnectionStateText);
            }
        }

        /// <summary>
        /// Only a real change enables Connect again and recomputes IsAdhoc from the current type.
        /// Typing a name never changes the type itself.
        /// </summary>
        public string NetworkText
        {
            get { return networkText; }
            set
            {
                if (networkText != value)
                {
                    networkText = value;
                    NotifyPropertyChanged(() => NetworkText);
                    IsConnectEnabled = true;
                    IsAdhoc = CurrentNetworkType != WifiNetworkType.ExternalWifi;
                }
            }
        }

        /// <summary>
        /// Any change enables Connect again, while setting the same text does nothing.
        /// </summary>
        public string PasswordText
        {
            get { return passwordText; }
            set
            {
                if (passwordText != value)
                {
                    passwordText = value;
                    NotifyPropertyChanged(() => PasswordText);
                    IsConnectEnabled = true;
                }
            }
        }

        /// <summary>
        /// The stored flag is combined with flight mode and the static restore flag, so Connect
        /// stays disabled in either case even after the flag is set true.
        /// </summary>
        public bool IsConnectEnabled
        {
            get { return isConnectEnabled && !IsFlightMode && !RestoredFromFlightMode; }
            set
            {
                isConnectEnabled = value;
                NotifyPropertyChanged(() => IsConnectEnabled);
            }
        }

        /// <summary>
        /// Ad hoc networks take no password, so every change also raises IsPasswordEnabled.
        /// </summary>
        public bool IsAdhoc
        {
            get { return isAdhoc; }
            set
            {
                isAdhoc = value;
                NotifyPropertyChanged(() => IsAdhoc);
                NotifyPropertyChanged(() => IsPasswordEnabled);
            }
        }

        /// <summary>
        /// Toggle for user changes. Turning it on without a cable first asks for confirmation, and
        /// Cancel returns before anything changes. On a change it sets Connecting when entering or
        /// RestoringFromFlightMode when leaving, and writes BUFlightMode to the device. When
        /// entering without a cable, it moves straight to the next step.
        /// </summary>
        public bool IsFlightMode
        {
            get { return isFlightMode; }
            set
            {
                if (value != isFlightMode)
                {
                    if (value && !IsConnectedViaCable)
                    {
                        if (MessageBox.Show(Resources.FlightModeWarning, Resources.FlightModeWarningHeader, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                    }
                    isFlightMode = value;
                    if (isFlightMode)
                    {
                        ConnectionState = ConnectionStateEnum.Connecting;
                    }
                    else
                    {
                        ConnectionState = ConnectionStateEnum.RestoringFromFlightMode;
                    }

                    NotifyPropertyChanged(() => IsFlightMode);
                    NotifyPropertyChanged(() => IsConnectEnabled);
                    NotifyPropertyChanged(() => IsNetworkNameEnabled);
                    NotifyPropertyChanged(() => IsNetworkConfigEnabled);
                    garmelix.ParameterManager.SetOnServer(VSParameterEnum.BUFlightMode, isFlightMode);

                    if (isFlightMode && !IsConnectedViaCable)
                    {
                        Next();
                    }
                }
            }
        }

        /// <summary>
        /// False while in flight mode or after a restore from it.
        /// </summary>
        public bool IsNetworkConfigEnabled
        {
            get { return !IsFlightMode && !RestoredFromFlightMode; }
        }

        public bool IsPasswordEnabled
        {
            get { return !IsAdhoc; }
        }

        public bool IsChannelEnabled
        {
            get { return CurrentNetworkType == WifiNetworkType.CustomSimLink; }
        }

        /// <summary>
        /// Editable only for external WiFi and custom SimLink, and never in flight mode or after a
        /// restore from it.
        /// </summary>
        public bool IsNetworkNameEnabled
        {
            get { return CurrentNetworkType != WifiNetworkType.StandardSimLink && !IsFlightMode && !RestoredFromFlightMode; }
        }

        /// <summary>
        /// Reads the status again on every get and logs it, so each notification for this property
        /// writes a log line. Convert.ToInt32 turns a missing value into 0.
        /// </summary>
        public string NetworkStatus
        {
            get
            {
                if (device.IsNewVersion)
                {
                    var status = Convert.ToInt32(garmelix.ParameterManager[VSParameterEnum.BUWiFiState]);
                    var code = (NetworkStateEnum)status;
                    var result = NetworkState.GetDescription(code);
                    Log.Info("Network status changed to {0} {1} : {2}", status, code, result);
                    return result;
                }
                else
                {
                    var status = Convert.ToInt32(garmelix.ParameterManager[VSParameterEnum.BUWiFiStatus]);
                    var code = (BUWiFiStatusEnum)status;
                    var result = BUWifiStatus.GetDescription(code);
                    Log.Info("Network status changed to {0} {1} : {2}", status, code, result);
                    return result;
                }
            }
        }

        /// <summary>
        /// The event handlers write this field directly and raise the notifications themselves. The
        /// property setter is used everywhere else.
        /// </summary>
        ConnectionStateEnum _connectionState;
        public ConnectionStateEnum ConnectionState
        {
            get { return _connectionState; }
            set
            {
                _connectionState = value;
                NotifyPropertyChanged(() => ConnectionState);
                NotifyPropertyChanged(() => ConnectionStateText);
            }
        }

        /// <summary>
        /// Unknown and any unlisted value give an empty string.
        /// </summary>
        public string ConnectionStateText
        {
            get
            {
                switch (ConnectionState)
                {
                    case ConnectionStateEnum.Unknown:
                        return "";
                    case ConnectionStateEnum.Connecting:
                        return Resources.ConnectionState_Connecting;
                    case ConnectionStateEnum.Failed:
                        return Resources.ConnectionState_Failed;
                    case ConnectionStateEnum.Succeeded:
                        return Resources.ConnectionState_Succeeded;
                    case ConnectionStateEnum.FailedAndIsNowUsingFallback:
                        return Resources.ConnectionState_FailedAndIsNowUsingFallback;
                    case ConnectionStateEnum.FlightMode:
                        return Resources.ConnectionState_FlightMode;
                    case ConnectionStateEnum.RestoringFromFlightMode:
                        return Resources.ConnectionState_RestoringFromFlightMode;
                    default:
                        return "";
                }
            }
        }

        public VSParameterManager Parameters
        {
            get { return garmelix.ParameterManager; }
        }

        public enum ConnectionStateEnum
        {
            Unknown, Connecting, Failed, FailedAndIsNowUsingFallback, Succeeded, FlightMode, RestoringFromFlightMode
        }

        public enum WifiNetworkType
        {
            ExternalWifi, StandardSimLink, CustomSimLink
        }

        /// <summary>
        /// Refuses an ad hoc connection whose name matches a listed infrastructure network: it
        /// shows a warning and leaves the state untouched. Otherwise it starts the 35-second timer,
        /// clears IsReadyForNext, sets Connecting and disables Connect until a field changes. It
        /// then writes the SSID, password, channel (custom SimLink only) and ad hoc flag, and emits
        /// the connect event last, after every value has been written.
        /// </summary>
        private void Connect()
        {
            if (IsAdhoc)
            {
                foreach (var item in networks)
                {
                    if (item.Name.Equals(networkText) && !item.IsAdhoc)
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.Warning_AdHoc_SSID_AlreadyExists,
                            Resources.Warning_AdHoc_Title_SSID_AlreadyExists);
                        return;
                    }
                }
            }
            StartConnectionTimer();
            IsReadyForNext = false;
            ConnectionState = ConnectionStateEnum.Connecting;
            NotifyPropertyChanged(() => NetworkStatus);
            // Case-insensitive match, so "simlink" becomes "SimLink" and the device gets the exact
            // standard name.
            if (NetworkText.ToUpper() == AdHocNetworkName.ToUpper())
            {
                NetworkText = AdHocNetworkName;
            }

            originalNetworkText = networkText;
            IsConnectEnabled = false;

            garmelix.ParameterManager.SetOnServer(VSParameterEnum.BUConnectToSsid, networkText);
            garmelix.ParameterManager.SetOnServer(VSParameterEnum.BUConnectToPassword, passwordText);
            if (CurrentNetworkType == WifiNetworkType.CustomSimLink)
            {
                garmelix.ParameterManager.SetOnServer(VSParameterEnum.BUConnectToChannel, CurrentNetworkChannel);
            }
            garmelix.ParameterManager.SetOnServer(VSParameterEnum.BUConnectToAdhoc, isAdhoc);
            garmelix.ParameterManager.EmitEventToServer(VSParameterEnum.BUEventConnectToWiFi);
        }

        /// <summary>
        /// Each get returns a new command that wraps Connect. Only the execute delegate is passed
        /// here.
        /// </summary>
        public ICommand ConnectCommand
        {
            get { return new DelegateCommand((o) => Connect()); }
        }

        /// <summary>
        /// Readiness starts from the static restore flag, so a step already restored from flight
        /// mode can be left at once. The first scan runs synchronously before the periodic timer
        /// starts.
        /// </summary>
        public override void Start(System.Threading.CancellationToken token)
        {
            CanGoBack = true;
            IsReadyForNext = RestoredFromFlightMode;
            Scan();
            SetMessage(MessageEnum.Message, Localization.Translate("Connect LinkBox to WiFi network:"));
            lock (scanningTimer)
            {
                scanning = true;
                scanningTimer.Start();
            }
        }

        /// <summary>
        /// Stops rescanning under the same lock the tick handler uses, so a tick in progress won't
        /// restart the timer. Leaving by any route other than Next also disconnects the device.
        /// </summary>
        public override void Stop(StopMethod stopMethod)
        {
            lock (scanningTimer)
            {
                scanning = false;
                scanningTimer.Stop();
            }
            if (stopMethod != StopMethod.Next)
            {
                garmelix.Disconnect();
            }

            base.Stop(stopMethod);
        }

        /// <summary>
        /// Stopping before starting restarts the full 35-second interval rather than continuing the
        /// current one.
        /// </summary>
        private void StartConnectionTimer()
        {
            StopConnectionTimer();
            connectionTimer.Start();
        }

        private void StopConnectionTimer()
        {
            connectionTimer.Stop();
        }
    }
}

/*
 * Detects a router and patient simulators on the local network, then reports the results as a
 * wizard step. Start first calls FindRouter, which tries candidate addresses in a fixed order and
 * uses TryConnect and IsLAN to decide whether a candidate counts. On failure Start may retry once,
 * and when the process is elevated that retry may add network routes. Start then calls
 * FindManikins, which creates one GetManikinIPs per local IPv4 address, lets them broadcast for a
 * configured time and merges the replies heard by the first one into a shared sorted list. The
 * results are stored in fields that the properties expose to later steps, and a summary message is
 * built from the router mode, the DHCP mode and the simulators found.
 */
namespace JaltaVik {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Windows;

    /// <summary>
    /// Detection results live in fields written by Start. The public properties are read-only
    /// except ManikinIPAddress and ManikinName, which raise change notifications when their value
    /// actually changes.
    /// </summary>
    internal class DiscoveryViewModel : WizardStepWithMessage {
        private bool isAutoDetect;
        private string manualIPAddress;

        /// <summary>
        /// Initializes a new instance of the DiscoveryViewModel class.
        /// </summary>
        public DiscoveryViewModel(bool isAutoDetect, string manualIPAddress) {
            // These are fixed for the life of the step. With isAutoDetect false and a non-null
            // manual address, FindRouter tries that address before its automatic search.
            this.isAutoDetect = isAutoDetect;
            this.manualIPAddress = manualIPAddress;
        }

        public override string Title {
            get {
                return Localization.Translate("Detecting router and patient simulators");
            }
        }

        private bool isManikinFound;
        public bool IsManikinFound {
            get {
                return this.isManikinFound;
            }
        }

        private bool requireConfigurationReset;
        public bool RequireConfigurationReset {
            get {
                return this.requireConfigurationReset;
            }
        }

        /// <summary>
        /// IPAddress.Any marks that no simulator has been selected yet. Only Start's on-router path
        /// replaces it.
        /// </summary>
        private IPAddress manikinIPAddress = IPAddress.Any;

        IRouter router;
        public IRouter Router {
            get {
                return this.router;
            }
        }

        IRouterData routerData;
        public IRouterData RouterData {
            get {
                return this.routerData;
            }
        }

        public IPAddress ManikinIPAddress {
            get {
                return this.manikinIPAddress;
            }
            set {
                if (this.manikinIPAddress == value) {
                    return;
                }

                this.manikinIPAddress = value;
                this.NotifyPropertyChanged(() => this.ManikinIPAddress);
            }
        }

        public string ManikinIPText {
            get {
                // Fixes double null problem
                if (this.manikinIPAddress.Equals(IPAddress.Any)) {
                    // Any is the unset marker, so it yields null instead of the text 0.0.0.0.
                    return null;
                }
                return this.ManikinIPAddress.ToString();
            }
        }

        private string manikinName;
        public string ManikinName {
            get {
                // An empty name is reported as null too, so callers only need to test for null.
                if (string.IsNullOrEmpty(this.manikinName)) {
                    return null;
                }
                return this.manikinName;
            }
            set {
                if (this.manikinName == value) {
                    return;
                }
                this.manikinName = value;
                this.NotifyPropertyChanged(() => this.ManikinName);
            }
        }

        /// <summary>
        /// Reads the simulator's name from the first computername element anywhere in the page,
        /// using HtmlAgilityPack's lenient parser. The return value is always true. A missing
        /// element shows only as manikinName being null, which is what Start checks.
        /// </summary>
        private static bool ParseNetworkConfiguration(string page, out string manikinName) {
            HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(page);
            manikinName = null;
            HtmlAgilityPack.HtmlNode computerNameNode = htmlDoc.DocumentNode.SelectSingleNode("//computername");
            if (computerNameNode != null) {
                manikinName = computerNameNode.InnerText;
            }

            return true;
        }

        /// <summary>
        /// Both lists are replaced by FindManikins through its out parameters: allManikins holds
        /// every responder and manikinsOnRouter holds the subset in the router's subnet. Both are
        /// keyed by the reply text, so a name reported from a second address is kept only once.
        /// </summary>
        SortedList<string, IPAddress> manikinsOnRouter = new SortedList<string, IPAddress>();
        SortedList<string, IPAddress> allManikins = new SortedList<string, IPAddress>();

        /// <summary>
        /// Finds manikins on all network interfaces that are in the same subnet as the router may be in.
        /// </summary>
        /// <param name="addressOnSubnet">Assume router is in this default subnet for filtering</param>
        /// <param name="subnetMask">The subnet mask for the default subnet</param>
        /// <param name="allManikins">List of all manikins</param>
        /// <param name="manikinsOnRouter">List of manikins that are in the same subnet as the router</param>
        /// <returns>True if any manikins found in the subnet</returns>
        private static bool FindManikins(bool isRouterFound, IPAddress addressOnSubnet, IPAddress subnetMask, out SortedList<string, IPAddress> allManikins, out SortedList<string, IPAddress> manikinsOnRouter) {
            // The listener thread fills this list through the event handler below. Every access is
            // under lock(manikins), because the handler runs on that thread while this method
            // reads the list at the end.
            SortedList<string, IPAddress> manikins = new SortedList<string, IPAddress>();

            Log.Info("FindManikins: address on subnet: {0}, subnetmask {1}, isRouterFound={2}", addressOnSubnet, subnetMask, isRouterFound);

            // Every IPv4 unicast address of every interface is searched, with no filter on the
            // interface's type or status.
            List<IPAddress> addressesToSearch = new List<IPAddress>();

            Log.Info("Iterating through network interfaces");
            foreach (var ni in NetworkInterface.GetAllNetworkInterfaces()) {
                var prop = ni.GetIPProperties();
                Log.Info("Interface name: {0}", ni.Name);
                Log.Info("Interface description: {0}", ni.Description);
                Log.Info("Interface type: {0}", ni.NetworkInterfaceType);

                foreach (var ip in prop.UnicastAddresses) {
                    if (ip.Address.AddressFamily != AddressFamily.InterNetwork) {
                        Log.Info("Skipping because address family is not InterNetwork: {0}", ip.Address.AddressFamily);
                        continue;
                    }

                    addressesToSearch.Add(ip.Address);
                    Log.Info("Unicast address: {0}", ip.Address);
                }
            }

            List<GetManikinIPs> listeners = new List<GetManikinIPs>();

            // Broadcast to all the ip addresses on this computer
            bool hasListener = true; // First address gets a listener to collate responses
            // If the constructor throws for the first address, hasListener is still true, so the
            // next address gets the listener instead.
            foreach (var address in addressesToSearch) {
                Log.Info("Looking for simulator at ip address: {0}", address);
                try {
                    // The constructor starts the sender thread, and for the first address also the
                    // response listener thread, so broadcasting begins here.
                    GetManikinIPs ipListener = new GetManikinIPs(address, hasListener);
                    hasListener = false; // Only the first address has a listener
                    // Every instance is subscribed, but only the instance that owns the listener
                    // fills its list, so in practice updates come from that one.
                    ipListener.PropertyChanged +=
                        (object s, PropertyChangedEventArgs e) => {
                            Log.Info("Got response from simulator");
                            // Other property names are ignored. The sender is taken from s, so the
                            // same handler works for whichever instance raises the event.
                            if(e.PropertyName != "ManikinListUpdated")
                                return;
                            GetManikinIPs senderListener = s as GetManikinIPs;
                            if(senderListener == null)
                                return;
                            lock(manikins) {
                                // GetList returns a snapshot. The event is raised while the
                                // listener holds its own lock on this same thread, which the
                                // reentrant lock permits. Names already present are skipped, so
                                // the first address seen for a name is the one kept.
                                foreach(var item in senderListener.GetList) {
                                    Log.Info("Found simulator: '{0}' {1}", item.Key, item.Value);
                                    if(!manikins.ContainsKey(item.Key)) {
                                        Log.Info("Adding simulator to the list");
                                        manikins.Add(item.Key, item.Value);
                                    }
                                }
                            }
                        };
                    listeners.Add(ipListener);
                }
                catch(Exception ex) {
                    Log.Info(ex, "FindManikins failed");
                }
            }

            // Blocks the calling thread for the whole listening window, read from the
            // ManikinResponseTimeout setting with a default of 3000 ms. Replies arriving after
            // this are not collected.
            Thread.Sleep(Tools.GetAppSettingOrDefault("ManikinResponseTimeout", 3000));

            // Ending an instance closes the listener's socket, which unblocks its pending receive.
            // A failure to end one instance is logged and does not stop the others from being
            // ended.
            foreach (var listener in listeners) {
                try {
                    listener.EndListener();
                }
                catch(Exception ex) {
                    Log.Info(ex, "FindManikins failed");
                }
            }

            // Builds fresh output lists. allManikins gets every responder. manikinsOnRouter gets
            // only those that IsInSameSubnet accepts for addressOnSubnet and subnetMask, and none
            // at all when no router was found.
            lock(manikins) {
                allManikins = new SortedList<string, IPAddress>();
                manikinsOnRouter = new SortedList<string, IPAddress>();
                Log.Info("Determining which simulators are on the router");
                foreach(var item in manikins) {
                    allManikins.Add(item.Key, item.Value);
                    if(!isRouterFound) {
                        Log.Info("Excluding simulator {0} {1} because router is not found.", item.Key, item.Value);
                        continue;
                    }

                    if(NetworkTools.IsInSameSubnet(item.Value, addressOnSubnet, subnetMask)) {
                        Log.Info("Including simulator {0} {1} because it is in same subnet as adapter {2}/{3}", item.Key, item.Value, addressOnSubnet, subnetMask);
                        manikinsOnRouter.Add(item.Key, item.Value);
                    }
                    else {
                        Log.Info("Excluding simulator {0} {1} because it is not in same subnet as adapter {2}/{3}", item.Key, item.Value, addressOnSubnet, subnetMask);
                    }
                }
            }

            // Only true when at least one simulator shares the router's subnet. It is therefore
            // false whenever no router was found, even if allManikins is not empty.
            return manikinsOnRouter.Count > 0;
        }

        bool isRouterFound;
        public bool IsRouterFound {
            get {
                return this.isRouterFound;
            }
        }

        /// <summary>
        /// Returns the list object itself, which is replaced on each FindManikins call.
        /// </summary>
        public SortedList<string, IPAddress> AllManikins {
            get {
                return this.allManikins;
            }
        }

        public override void Start(CancellationToken cancellationToken) {
            // Clears the error flag, so the closing "There were errors" line reflects only what is
            // flagged from this point on.
            Log.IsError = false;

            // Both flags are reset so that a repeated Start does not keep an earlier result.
            this.isManikinFound = false;
            this.isRouterFound = false;

            if (cancellationToken.IsCancellationRequested) {
                return;
            }

            SetMessage(JaltaVik.MessageEnum.Message, Localization.Translate("Getting system information"));
            NetworkTools.GetSystemInformation();

            SetMessage(JaltaVik.MessageEnum.Message, Localization.Translate("Detecting router..."));
            IPAddress routerFoundAddress;
            bool hasPassword;
            bool loopOnce = true;
            bool addRoute = false;
            // Makes at most two attempts, and the first never adds routes. If it fails and the
            // process is not elevated, the user may restart elevated, which ends this step; if
            // they decline, the second attempt again runs without routes. If the process is
            // already elevated, the second attempt may add routes. A second failure breaks out of
            // the loop with Router still null.
            while (!FindRouter(cancellationToken, out routerFoundAddress, out this.router, out this.routerData, out hasPassword, isAutoDetect, manualIPAddress, addRoute)) {
                if (!loopOnce) {
                    break;
                }

                loopOnce = false;

                if (!AppTools.IsElevated()) {
                    if (MessageBox.Show(Localization.Translate("This program needs administrator privileges to continue searching for a router. Do you want to continue searching for a router?"), AppTools.ProgramName, MessageBoxButton.OKCancel) == MessageBoxResult.OK) {
                        AppTools.RestartElevated();
                        // Leaves Start at once, so IsReadyForNext and the summary message are not
                        // set on this path.
                        return;
                    }
                }
                else {
                    this.Message = Localization.Translate("Adding network routes...");
                    addRoute = true;
                }
            }

            // Router is the sole success indicator, because FindRouter leaves it null on every
            // path that returns false.
            isRouterFound = this.Router != null;

            if (isRouterFound) {
                // If router not password protected then ignore IsPasswordChanged flag from router (and return false)
                this.requireConfigurationReset = !hasPassword;
                Log.Info("RequireConfigurationReset: {0}", this.requireConfigurationReset);
                SetMessage(JaltaVik.MessageEnum.DetailOnly, Localization.Translate("Require configuration reset: {0}", this.requireConfigurationReset));

                if (cancellationToken.IsCancellationRequested) {
                    return;
                }

                // Found router, load router configuration
                SetMessage(JaltaVik.MessageEnum.Message, Localization.Translate("Getting information from router."));

                // Requests each page listed by the router data and appends a dot to the message
                // per page to show progress. The page text returned here is not used in this
                // method. Cancellation is checked after each request.
                foreach(var page in this.RouterData.RouterPages) {
                    this.Message += ".";
                    string page1;
                    this.router.GetRouterPage(page, out page1);
                    SetMessage(JaltaVik.MessageEnum.DetailOnly, page.Description);

                    if (cancellationToken.IsCancellationRequested) {
                        return;
                    }
                }

                SetMessage(JaltaVik.MessageEnum.Message, Localization.Translate("Found router. Detecting simulators..."));
            }
            else {
                SetMessage(JaltaVik.MessageEnum.Message, Localization.Translate("Did not find router. Detecting simulators..."));
            }

            // Search for simulators on network
            IPAddress addressToSearch = IPAddress.Any;
            // Without a router both values stay IPAddress.Any. FindManikins then puts nothing in
            // the on-router list, so these values are never tested against.
            IPAddress subnetMask = IPAddress.Any;
            if (isRouterFound) {
                addressToSearch = this.RouterData.IP;
                subnetMask = this.RouterData.SubnetMask;
            }

            // found ends up as the last entry of manikinsOnRouter, which is sorted by name. With
            // replies "A" and "B" from two addresses, B's address is the one selected.
            if (FindManikins(isRouterFound, addressToSearch, subnetMask, out this.allManikins, out this.manikinsOnRouter)) {
                IPAddress found = IPAddress.Any;
                foreach (var item in this.manikinsOnRouter) {
                    SetMessage(JaltaVik.MessageEnum.DetailOnly, Localization.Translate("Found simulator {0} at address {1}", item.Key, item.Value));
                    found = item.Value;
                }

                SetMessage(JaltaVik.MessageEnum.DetailOnly, Localization.Translate("Selected simulator address: {0}", found));
                this.ManikinIPAddress = found;
                this.isManikinFound = true;

                SetMessage(JaltaVik.MessageEnum.DetailOnly, Localization.Translate("Getting network configuration from patient simulator"));
                // Asks the selected simulator for its network configuration page in order to read
                // its name. A false result or an exception sets ManikinName to null. A page
                // without the name element only logs a warning and leaves ManikinName as it was.
                SimMan man = new SimMan(found);
                try {
                    string networkConfiguration;
                    if (!man.GetNetworkConfiguration(out networkConfiguration)) {
                        SetMessage(JaltaVik.MessageEnum.DetailOnly, Localization.Translate("Patient simulator name could not be retrieved"));
                        this.ManikinName = null;
                    }
                    else {
                        Log.Info(networkConfiguration);
                        string manikinName;
                        ParseNetworkConfiguration(networkConfiguration, out manikinName);
                        if (manikinName == null) {
                            Log.Warning("Unable to get network configuration from simulator whose update service port was open");
                        }
                        else {
                            SetMessage(JaltaVik.MessageEnum.DetailOnly, Localization.Translate("Patient simulator name is '{0}'", manikinName));
                            this.ManikinName = manikinName;
                        }
                    }

                    man.Close();
                }
                catch (Exception ex) {
                    SetMessage(JaltaVik.MessageEnum.DetailOnly, Localization.Translate("Patient simulator name could not be retrieved"));
                    Log.Warning(ex, "Exception while getting network configuration from simulator whose update service port was open");
                    this.ManikinName = null;
                }
            }

            Log.Info("Simulators found on network: {0}", this.allManikins.Count);

            // Prepare the message to show to user
            List<string> messages = new List<string>();

            // Each empty string added to messages becomes a blank line when the list is joined
            // with newlines, separating paragraphs.
            if (isRouterFound) {
                // Found router
                messages.Add(Localization.Translate("Router is found."));
                // In client mode the summary states whether the router has joined an external
                // network, named by its SSID.
                if (this.RouterData.RouterMode == RouterModeEnum.Client) {
                    string SSID = this.RouterData.SSID;
                    if (this.RouterData.IsConnected) {
                        messages.Add(Localization.Translate("The router is connected to the external network {0}.", SSID));
                    }
                    else {
                        messages.Add(Localization.Translate("The router is not connected to an external network."));
                    }
                }
                // This hint is added only when no simulator shares the router's subnet while the
                // router is a connected client.
                if (!isManikinFound && this.RouterData.RouterMode == RouterModeEnum.Client && this.RouterData.IsConnected) {
                    messages.Add(""); // new paragraph
                    messages.Add(Localization.Translate("The router is in client mode and connected to an external network. Your computer needs to be connected to the same external network to be able to see the patient simulator."));

                }
                if (this.RouterData.RouterMode == RouterModeEnum.AP && this.RouterData.DefaultGateway.ToString() != IPAddress.Any.ToString()) {
                    Log.Info("The router is in AP mode and gateway is different from 0.0.0.0. The router must be reset to factory defaults.");
                    messages.Add(""); // new paragraph
                    messages.Add(Localization.Translate("The router must be reset to factory defaults."));
                    this.requireConfigurationReset = true;    
                }
                // Preparation hints appear only when no reset is required. AP mode expects the
                // DHCP server mode and Client mode expects DHCP disabled; any other DHCP setting
                // adds the hint to run "Configure Network".
                if (!this.requireConfigurationReset) {
                    var hintText = " " + Localization.Translate("Please select 'Configure Network' in the next wizard step and apply changes.");
                    if (this.RouterData.RouterMode == RouterModeEnum.AP && this.RouterData.DhcpMode != DhcpModeEnum.Server) {
                        messages.Add(""); // new paragraph
                        messages.Add(Localization.Translate("The router is in AP mode but has not been prepared for this mode yet.") + hintText);
                    }
                    if (this.RouterData.RouterMode == RouterModeEnum.Client && this.RouterData.DhcpMode != DhcpModeEnum.Disable) {
                        messages.Add(""); // new paragraph
                        messages.Add(Localization.Translate("The router is in Client mode but has not been prepared for this mode yet.") + hintText);
                    }
                }
            }
            else {
                // Did not find router
                messages.Add(Localization.Translate("No routers connected via cable are found."));
            }

            messages.Add(""); // new paragraph

            // Every responder is written to the details, including those outside the router's
            // subnet.
            foreach (var item in this.AllManikins) {
                SetMessage(JaltaVik.MessageEnum.DetailOnly, Localization.Translate("Found patient simulator named '{0}' at {1}", item.Key, item.Value));
            }

            // At this point isManikinFound is true only if FindManikins found a simulator in the
            // router's subnet. The count selects singular or plural wording.
            if (this.isManikinFound) {
                if (manikinsOnRouter.Count == 1) {
                    messages.Add(Localization.Translate("Patient simulator is found."));
                }
                else {
                    messages.Add(Localization.Translate("{0} patient simulators are found.", this.manikinsOnRouter.Count));
                }
            }
            else if (this.AllManikins.Count > 0) {
                if (!isRouterFound) {
                    messages.Add(Localization.Translate("There are patient simulators found on the network but they do not appear to be connected directly to your computer via cable."));
                }
                else {
                    messages.Add(Localization.Translate("There are patient simulators found on the network."));
                }

                this.isManikinFound = true;
            }
            else {
                messages.Add(Localization.Translate("No simulators found on the network."));
            }

            if (Log.IsError) {
                messages.Add(Localization.Translate("There were errors."));
            }

            // Either a router or a simulator is enough to allow moving to the next step.
            if (isManikinFound || isRouterFound) {
                IsReadyForNext = true;
            }

            // When either one is missing, the extra help panel is switched on through the shared
            // UI state.
            if(!isManikinFound || !isRouterFound) {
                Globals.UI.ShowAdditionalInformation = true;
                messages.Add("");
                messages.Add(Localization.Translate("Help and information is available below."));
            }

            SetMessage(JaltaVik.MessageEnum.Message, string.Join("\n", messages.ToArray()));
        }

        /// <summary>
        /// The outputs are reset first, so every false return hands back no router. A candidate
        /// must answer on port 80 within the timeout of 3000 passed to IsPortOpen and must accept a
        /// login. Only then are a router object and a new router data object returned; hasPassword
        /// comes from TryLogin.
        /// </summary>
        private static bool TryConnect(CancellationToken cancellationToken, IPAddress gateway, out IRouter foundRouter, out IRouterData foundRouterData, out bool hasPassword) {
            hasPassword = false;
            foundRouter = null;
            foundRouterData = null;


            bool isOpen = NetworkTools.IsPortOpen(gateway, 80, 3000);
            Log.Info("Is port 80 open on ip address {0}: {1}", gateway, isOpen ? "Yes" : "No");
            if (!isOpen) {
                return false;
            }
            if (cancellationToken.IsCancellationRequested) {
                return false;
            }

            var router = RouterWRN500.RouterWRN500Factory.CreateRouter(gateway);
            if (router.TryLogin(cancellationToken, out hasPassword)) {
                foundRouter = router;
                foundRouterData = RouterWRN500.RouterWRN500Factory.CreateRouterData();
                return true;
            }

            return false;
        }

        private static bool IsLAN(NetworkInterface[] nilist, IPAddress address) {
            Log.Info("Check if {0} {1} is LAN", address, address.AddressFamily);
            foreach (var ni in nilist) {
                if (ni.NetworkInterfaceType != NetworkInterfaceType.Wireless80211) {

                    var prop = ni.GetIPProperties();

                    foreach (var ip in prop.UnicastAddresses) {
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork &&
                            NetworkTools.IsInSameSubnet(ip.Address, address, IPAddress.Parse("255.255.255.0"))) {
                            Log.Info("{0} is connected via LAN.", address);
                            return true;
                        }
                    }
                }
            }

            Log.Info("{0} is not connected via LAN.", address);
            return false;
        }

        /// <summary>
        /// Returns at the first candidate that TryConnect accepts. The order is: the manual
        /// address, when auto-detect is off and the address parses; then the two Constants
        /// addresses, kept only if IsLAN accepts them; then the distinct non-zero gateways of wired
        /// interfaces that are up. Finally, when addRoute is set, the default router address is
        /// retried after adding routes for each interface. A manual address that fails or does not
        /// parse falls through to the automatic search.
        /// </summary>
        private static bool FindRouter(CancellationToken cancellationToken, out IPAddress foundAddress, out IRouter foundRouter, out IRouterData foundRouterData, out bool hasPassword, bool isAutoDetect, string manualIPAddress, bool addRoute) {
            hasPassword = false;

            foundAddress = IPAddress.Any;
            foundRouter = null;
            foundRouterData = null;

            if (!isAutoDetect && manualIPAddress != null) {
                IPAddress address;
                if (IPAddress.TryParse(manualIPAddress, out address)) {
                    Log.Info("Manually connecting to {0}", manualIPAddress);
                    if (TryConnect(cancellationToken, address, out foundRouter, out foundRouterData, out hasPassword)) {
                        foundAddress = address;
                        return true;
                    }
                }
            }

            Log.Info("Looking for connected routers...");
            NetworkInterface[] nilist = NetworkInterface.GetAllNetworkInterfaces();

            foreach (IPAddress address in new IPAddress[] { Constants.RouterIPAddress, Constants.RouterFirmwareIP }) {
                Log.Info("Checking specific address: {0}", address);
                if (TryConnect(cancellationToken, address, out foundRouter, out foundRouterData, out hasPassword)) {
                    if (IsLAN(nilist, address)) {
                        Log.Info("Found router at {0}", address);
                        foundAddress = address;
                        return true;
                    }

                    Log.Info("Found router at {0}, but do not use since it is connected via wireless", address);
                    // Clears what TryConnect returned, so a later failing return does not hand
                    // back this wireless router.
                    foundRouter = null;
                    foundRouterData = null;
                    hasPassword = false;
                    continue;
                }

                Log.Info("Did not find a router at: {0}", address);
            }


            List<IPAddress> addressesChecked = new List<IPAddress>();
            // Network interfaces can have several gateways. Although gateways may no longer exist.
            foreach (var ni in nilist) {
                // Cancellation is checked for each interface and each gateway, returning false
                // with no router.
                if (cancellationToken.IsCancellationRequested) {
                    return false;
                }

                if (ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) {
                    Log.Info("Skipping interface '{0}' because it is wireless", ni.Description);
                    continue;
                }

                if (ni.OperationalStatus != OperationalStatus.Up) {
                    Log.Info("Skipping interface '{0}' because its operational status is not 'Up'", ni.Description);
                    continue;
                }

                var prop = ni.GetIPProperties();

                foreach (var gateway in prop.GatewayAddresses) {
                    if (cancellationToken.IsCancellationRequested) {
                        return false;
                    }

                    IPAddress address;
                    address = gateway.Address;
                    if (address.ToString() == IPAddress.Any.ToString()) {
                        continue;
                    }

                    // Only do this once per address
                    if (addressesChecked.Contains(address)) {
                        continue;
                    }

                    addressesChecked.Add(address);
                    Log.Info("Trying to connect to gateway: {0}", address);
                    if (TryConnect(cancellationToken, address, out foundRouter, out foundRouterData, out hasPassword)) {
                        foundAddress = address;
                        return true;
                    }
                }


                // If did not succeed and can try to add route:
                if (addRoute) {
                    // Runs for each wired interface that is up, after its own gateways have
                    // failed. Any existing route for the default router address is deleted, then a
                    // route through each IPv4 address of the interface is added and the router is
                    // tried again. A failed try deletes the route again; a successful one leaves
                    // it in place.
                    IPAddress routerIPAddress = Constants.RouterIPAddress;
                    NetworkTools.RouteDelete_24BitNetwork(routerIPAddress);
                    foreach (var ip in prop.UnicastAddresses) {
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork) {
                            Log.Info("Adding routes between adapter {0} and default router ip {1}", ip.Address, routerIPAddress);
                            NetworkTools.RouteAdd_24BitNetwork(routerIPAddress, ip.Address);
                            Log.Info("Now trying again to connect to default router ip {0}", routerIPAddress);
                            if (TryConnect(cancellationToken, routerIPAddress, out foundRouter, out foundRouterData, out hasPassword)) {
                                foundAddress = routerIPAddress;
                                return true;
                            }

                            NetworkTools.RouteDelete_24BitNetwork(routerIPAddress);
                        }
                    }
                }
            }

            return false;
        }
    }
    /// <summary>
    /// Sends a query toward one local address from a background thread. When constructed with
    /// hasListener, it also receives replies on a UDP port and keeps them in a dictionary from name
    /// to sender address. Both threads run until EndListener sets the stop flag.
    /// </summary>
    class GetManikinIPs : INotifyPropertyChanged {
        Dictionary<String, IPAddress> ComputerList;
        /// <summary>
        /// This field is volatile because EndListener sets it on the caller's thread while both
        /// worker loops read it.
        /// </summary>
        private volatile bool _ShouldStop;
        Thread m_BroadCastListenerThread;
        Thread m_BroadcastThread;
        /// <summary>
        /// Guards ComputerList between the listener thread and callers of GetList.
        /// </summary>
        private object listLock;
        /// <summary>
        /// Only the listener thread assigns this field, so it stays null in instances created
        /// without a listener.
        /// </summary>
        UdpClient udpClient;
        private IPAddress addressToSearch;
        private bool hasListener;

        public GetManikinIPs(IPAddress addressToSearch, bool hasListener) {
            this.hasListener = hasListener;
            Log.Info("GetManikinIps: {0}", addressToSearch);
            this.addressToSearch = addressToSearch;
            Initialize();
        }

        /// <summary>
        /// ComputerList and listLock are created before the threads start, so neither thread can
        /// see them as null.
        /// </summary>
        private void Initialize() {
            ComputerList = new Dictionary<string, IPAddress>();
            listLock = new Object();

            if (hasListener) {
                m_BroadCastListenerThread = new Thread(BroadCastResponseListener);
                m_BroadCastListenerThread.Start();
            }
            m_BroadcastThread = new Thread(BroadCastSender);
            m_BroadcastThread.Start();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Shared by all instances. Each sender takes the current value and then increments it, so
        /// successive instances pass 16000, 16001 and so on to BroadCaster.
        /// </summary>
        static int port = 16000;

        /// <summary>
        /// Sends the query text every 500 ms until stopped. The BroadCaster is closed in finally
        /// whether the loop ends normally or a send throws. A failure here is only logged and does
        /// not affect the listener.
        /// </summary>
        void BroadCastSender() {
            BroadCaster b = null;
            int portToUse = port++;
            try {
                b = new BroadCaster(addressToSearch, portToUse);
                while (!_ShouldStop) {
                    Log.Info("Asking whether {0} has an UpdateService", addressToSearch);
                    b.Send(Encoding.ASCII.GetBytes("ANY_SAPS_UPDATESERVICE?"));
                    Thread.Sleep(500);
                }
            }
            catch (Exception ex) {
                Log.Info(ex, string.Format("BroadCastSender failed to broadcast to {0}:{1}", addressToSearch, portToUse));
            }
            finally {
                if (b != null) {
                    b.Close();
                }
            }
        }

        void BroadCastResponseListener() {
            try {
                // The port comes from the BroadCastResponsePort setting, with 6798 as the default.
                // If binding fails, the whole listener ends in the outer catch and no replies are
                // collected.
                udpClient = new UdpClient(Tools.GetAppSettingOrDefault("BroadCastResponsePort", 6798));
                string returnData = null;
                while (!_ShouldStop) {
                    // Receive overwrites this endpoint with the sender's address, which becomes
                    // the stored value.
                    IPEndPoint a = new IPEndPoint(IPAddress.Any, 0);

                    try {
                        // Blocks until a message returns on the socket
                        Byte[] receiveBytes = udpClient.Receive(ref a);
                        returnData = Encoding.ASCII.GetString(receiveBytes);
                        Log.Info("Got response from '{0}'", returnData);
                        lock (listLock) {
                            // The reply text itself is the key. A reply containing ":REMOVE"
                            // removes the entry named by the text before it, so "SIM1:REMOVE"
                            // removes "SIM1". The change notification is raised only when the
                            // dictionary actually changes, and it runs while listLock is held.
                            if (!returnData.Contains(":REMOVE")) {
                                // we just received a hello message, add this computer to the computerlist
                                if (!ComputerList.ContainsKey(returnData)) {
                                    ComputerList.Add(returnData, a.Address);
                                    NotifyPropertyChanged("ManikinListUpdated");
                                }
                            }
                            else {
                                // its a goodbye message, remove this computer from the computerlist
                                int i = returnData.IndexOf(":REMOVE", 0);
                                if (ComputerList.ContainsKey(returnData.Substring(0, i))) {
                                    ComputerList.Remove(returnData.Substring(0, i));
                                    NotifyPropertyChanged("ManikinListUpdated");
                                }
                            }
                        }
                    }
                    catch (Exception ex) {
                        // After EndListener closes the socket, the blocked Receive throws. The
                        // stop flag keeps that expected exception out of the log.
                        if (!_ShouldStop) {
                            Log.Info(ex, "BroadCastResponseListener failed");
                        }
                    }

                    Thread.Sleep(50);
                }

                udpClient.Close();
            }
            catch (Exception ex) {
                Log.Error(ex, "Error while listening for responses");
            }
        }

        /// <summary>
        /// Returns a sorted copy taken under the lock, so callers can enumerate it while the
        /// listener keeps changing the dictionary.
        /// </summary>
        public SortedList<string, IPAddress> GetList {
            get {
                SortedList<string, IPAddress> retVal;
                lock (listLock) {
                    retVal = new SortedList<string, IPAddress>(ComputerList);
                }
                return retVal;
            }
        }

        /// <summary>
        /// Sets the stop flag and closes the socket to unblock a pending Receive. The threads are
        /// not joined, so the sender may still be sleeping for up to 500 ms before it sees the
        /// flag.
        /// </summary>
        public void EndListener() {
            _ShouldStop = true;
            if (udpClient != null)
                udpClient.Close();
        }
    }
}

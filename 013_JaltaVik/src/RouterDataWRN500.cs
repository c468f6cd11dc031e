using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Threading;
using System.IO;

#pragma warning disable 1591

namespace JaltaVik
{
    /*
     * 
     * 
     * Login via web interface:
     * https://192.168.170.254/login.asp
     * password=<hashed password>
     * 
     * The login does not require a sequence. The login is happening on the 
     * same https connection as all other communication. After logging in, 
     * just REMEMBER to send the cookies.
     * 
     * Apply Basic Changes:
     * https://192.168.170.254/goform/formWlanSetup
     * Input:
     * wlan_idx0 - The wlan index we are currently configuring. There are often 4 different wlans. In this case, wlan0 is the only one available.
     * basicrates0 - 0 for 'Auto'. 
     * operrates0 - Empty string.
     * save=Apply+Changes - save button
     * submit-url=%2Fwlbasic.asp - The page we are leaving
     * Note: In the original we also set 'chanbound0=0' and 'regDomain=5' (as a way to ask for the current region)
     * 
     * Apply Security:
     * /goform/formWlEncrypt
     * "%2Fwlsecurity.asp" = /wlsecurity.asp
     * 
     * WPA-PSK Auto:
     * wepShow=1&PSK_enabled=auto&wpaCipher=auto&pskValue=aaaaaaaa&submit-url=%2Fwlsecurity.asp&wep=0";
     * 
     * OPEN: 
     * wepShow=0&PSK_enabled=0&wpaCipher=auto&wep=0&submit-url=/wlsecurity.asp
     * 
     * Apply LAN:
     * /goform/formTcpipSetup
     * 
     * "lan_ip=" + m_ip,
     * "netmask=" + m_mask,
     * "gateway=" + m_gateway,
     * "dhcp=0",
     * "dhcpRangeStart=192.168.170.201",
     * "dhcpRangeEnd=192.168.170.230",
     * "domainName=SimMan",
     * "stp=0",
     * "macAddr=000000000000",
     * "save=Apply+Changes",
     * "submit-url=%2Ftcpiplan.asp"
     *
     * Apply Band mode:
     * I think wlband.asp is only used when we have a normal 802.11 n router, not the EDIMAX one.
     * https://192.168.170.254/goform/formWlanBand2G5G
     * IMPORTANT! Band2G5GSupport=1 should be enough to set 2.4 Ghz only. You should not need the band_mode.
     * Band2G5GSupport=2&band_mode=enable&submit-url=%2Fleft.asp
     * set to 1 if we want 'band 2.4 G only' support
     * I think this dsf_enable is what decides if we do site surveys or not.
     * After changing band mode, we must reboot
     * 
     * /wlbandmode.asp
     * Inputs
     * wlBandMode=3 | 3 = 802.11 B/G/N
     * band_mode_24g_on:on means the radio is on | off - The radio is disabled
     * submit-url: /wlbandmode.asp
     * 
     * 
     * Apply reboot:
     * submit-url=%2Fleft.asp
     * http://192.168.170.254/goform/formRebootCheck
     * 
     * IMPORTANT: The Static DHCP page is written differently for WRN500 (POST instead of GET requests)
     * */
    internal class RouterDataWRN500 : IRouterData
    {
        /* Loads of different subpages */
        BandModeWRN500 bandMode = new BandModeWRN500();
        /// <summary>
        /// Each page object keeps the values from its last parse or SetDefault; the properties
        /// below read from them.
        /// </summary>
        BasicWRN500 basic = new BasicWRN500();
        SecurityWRN500 security = new SecurityWRN500();
        RouterModeWRN500 routerMode = new RouterModeWRN500();
        StatusWRN500 status = new StatusWRN500();
        LanWRN500 lan = new LanWRN500();
        SiteSurveyWRN500 siteSurvey = new SiteSurveyWRN500();
        StaticDhcpWRN500 staticDhcp = new StaticDhcpWRN500();

        /* WARNING: Must contain the CORRECT FULL VERSION with build number! */
        public string FirmwareVersionInInstaller
        {
            get
            {
                // Compared with the router's reported version, so it must match exactly, including
                // the build suffix.
                return "v82.14.0.0.1e_b2";
            }
        }

        /* We require a restart if any variable has been changed between the 
         * status of the router and the settings we want. */
        public bool RequireRestart
        {
            get
            {
                return status.RequireRestart;
            }
        }

        public IRouterPage[] RouterPages
        {
            get
            {
                // Order in which pages are read; status comes first. The site survey page is not
                // in this list and is read only by SiteSurvey.
                return new IRouterPage[] {
                    status,
                    routerMode,
                    bandMode,
                    basic,
                    lan,
                    security,
                    staticDhcp
                };
            }
        }

        /* Lan */
        public IPAddress IP
        {
            get
            {
                return lan.IP;
            }
        }

        public IPAddress SubnetMask
        {
            get
            {
                return lan.SubnetMask;
            }
        }

        public IPAddress DefaultGateway
        {
            get
            {
                return lan.DefaultGateway;
            }
        }

        public RouterModeEnum RouterMode
        {
            get
            {
                return routerMode.RouterMode;
            }
        }

        public string FirmwareVersion
        {
            get
            {
                return status.FirmwareVersion;
            }
        }

        /* Is there an internet connection? This is normally false, since we don't 
         * need it and don't want it. */
        public bool IsConnected
        {
            get
            {
                return status.IsConnected;
            }
        }

        public string SSID
        {
            get
            {
                return basic.SSID;
            }
        }

        public DhcpModeEnum DhcpMode
        {
            get
            {
                return lan.DhcpMode;
            }
        }

        public IPAddress DhcpRangeStart
        {
            get
            {
                return lan.DhcpRangeStart;
            }
        }

        public IPAddress DhcpRangeEnd
        {
            get
            {
                return lan.DhcpRangeEnd;
            }
        }

        public List<StaticDhcpEntry> StaticDhcpEntries
        {
            get
            {
                // A copy is returned so callers cannot change the entries held by the page.
                return new List<StaticDhcpEntry>(staticDhcp.Entries);
            }
        }

        /* Site Survey data */

        public List<Site> Sites
        {
            get
            {
                // The page's own list is returned, not a copy.
                return siteSurvey.Sites;
            }
        }

        /* WLAN-BASIC (Aux(5)-Basic) and WLAN-ADV (Aux(5)-Advance) */
        /* Values for 802.11 B/G/N mode */

        /* 1 means 2.4 Ghz only (802.11 b/g/n).
        * 2 means 2.4 and 5 Ghz (802.11 a/b/g/n/ac) */
        public BandSupportEnum BandSupport
        {
            get
            {
                return basic.BandSupport;
            }
        }

        public int Channel
        {
            get
            {
                return basic.Channel;
            }
        }

        public bool HiddenSSID
        {
            get
            {
                return basic.HiddenSSID;
            }
        }

        public bool DisableWlan
        {
            get
            {
                return basic.Disable;
            }
        }

        public string WpaPassphrase
        {
            get
            {
                return security.WpaPassphrase;
            }
        }

        /*--- Methods ---*/
        public bool SiteSurvey(CancellationToken cancellationToken, IRouter irouter)
        {
            // Needs the concrete router, since the instance Apply and GetRouterPage are only on
            // RouterWRN500.
            RouterWRN500 router = irouter as RouterWRN500;
            if (router == null)
            {
                Log.Error("Site survey called with wrong argument for irouter");
                return false;
            }
            
            if (cancellationToken.IsCancellationRequested)
                return false;

            string err;
            // The survey page is loaded before the scan is started, and loaded again after it to
            // read the results.
            if (!router.GetRouterPage(siteSurvey, out err))
            {
                Log.Info("SiteSurvey failed (1): {0}", err);
                return false;
            }

            // The callback only logs; the scan result is taken from the second page read, not from
            // the callback.
            if (!router.Apply(cancellationToken, "/goform/formWlSiteSurvey", 
                SiteSurveyWRN500.CreateScanSubmitString(), (bool error) =>
            {
                if (error)
                    Log.Info("Site survey returned with an error");
                else
                    Log.Info("Site survey succeeded");
                
            }))
            {
                // err still holds the message from the first page read, not from this apply.
                Log.Info("SiteSurvey failed (2): {0}", err);
                return false;
            }

            if (cancellationToken.IsCancellationRequested)
                return false;

            if (!router.GetRouterPage(siteSurvey, out err))
            {
                Log.Info("SiteSurvey failed (3): {0}", err);
                return false;
            }
            
            if (cancellationToken.IsCancellationRequested)
                return false;

            return true;
        }

        /* Apply Changes Basic (Aux(5)-Basic) */
        public string CreateBasicApplyData(BandSupportEnum bandSupport, bool disableWlan, string ssid, bool hiddenSsid, int channel, bool clientMode)
        {
            return BasicWRN500.CreateSubmitString(bandSupport, disableWlan, ssid, hiddenSsid, channel, clientMode);
        }

        public bool ApplyBasic(CancellationToken cancellationToken, IRouter router, string applyData)
        {
            // The method name is passed for logging; the pages listed are those the router may
            // return after the apply.
            return RouterWRN500.Apply(
                    cancellationToken,
                    router,
                    applyData,
                    MethodBase.GetCurrentMethod().Name,
                    "/goform/formWlanSetup",
                    new string[] { "/left.asp", "/wlbasic.asp" }
                    );
        }

        /* Apply Changes to Security (Aux(5)-Security) */
        public string CreateSecurityApplyData(SecuritySettings settings)
        {
            return SecurityWRN500.CreateSubmitString(settings);
        }

        /* Create security settings matching a site */
        public SecuritySettings CreateSecuritySettingsFromSite(Site site)
        {
            return SecurityWRN500.CreateSecuritySettingsFromSite(site);
        }

        public bool ApplySecurity(CancellationToken cancellationToken, IRouter router, string applyData)
        {
            return RouterWRN500.Apply(
                    cancellationToken,
                    router,
                    applyData,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    "/goform/formWlEncrypt",
                    new string[] { "/wlsecurity.asp" }
                    );
        }

        /* Apply LAN (Aux(3)-LAN) */

        public string CreateLanApplyData(IPAddress ip, IPAddress mask, IPAddress gateway, IPAddress dhcpRangeStart, IPAddress dhcpRangeEnd, DhcpModeEnum dhcpMode)
        {
            return LanWRN500.CreateSubmitString(ip, mask, gateway, dhcpRangeStart, dhcpRangeEnd, dhcpMode);
        }

        public bool ApplyLan(CancellationToken cancellationToken, IRouter router, string applyData)
        {
            return RouterWRN500.Apply(
                    cancellationToken,
                    router,
                    applyData,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    "/goform/formTcpipSetup",
                    new string[] { "/tcpiplan.asp" }
                    );
        }

        /* Apply Band Support (Aux(5)-Band Mode) */

        public string CreateBandSupportApplyData(BandSupportEnum newBandSupport)
        {
            return BandModeWRN500.CreateSubmitString(newBandSupport);
        }

        public bool ApplyBandSupport(System.Threading.CancellationToken cancellationToken, IRouter router, string applyData)
        {
            return RouterWRN500.Apply(
                    cancellationToken,
                    router,
                    applyData,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    "/goform/formWlanBand2G5G",
                    new string[] { "/wlbandmode.asp" }
                    );
        }

        /* Apply Static DHCP Data (Aux(5)-Static DHCP) */

        public string CreateDeleteStaticDhcpApplyData()
        {
            return StaticDhcpWRN500.CreateDeleteSubmitString();
        }

        /// <summary>
        /// The router's reply page after this apply cannot be relied on; the outcome must be
        /// checked by reading the page again.
        /// </summary>
        public bool ApplyDeleteStaticDhcp(CancellationToken cancellationToken, IRouter router, string applyData)
        {
            /* WARNING! The returned pages after the apply is WRONG!!!! */
            return RouterWRN500.Apply(
                cancellationToken, 
                router, 
                applyData, 
                System.Reflection.MethodBase.GetCurrentMethod().Name, 
                "/goform/formStaticDHCP", 
                new string[] { "/tcpip_staticdhcp.asp" } );
        }

        public string CreateAddStaticDhcpApplyData(IPAddress address, string mac)
        {
            return StaticDhcpWRN500.CreateAddSubmitString(address, mac);
        }

        /* WARNING! See comment above */
        public bool ApplyAddStaticDhcp(CancellationToken cancellationToken, IRouter router, string applyData)
        {
            return RouterWRN500.Apply(
                cancellationToken,
                router,
                applyData,
                System.Reflection.MethodBase.GetCurrentMethod().Name,
                "/goform/formStaticDHCP",
                new string[] { "/tcpip_staticdhcp.asp" }
                );
        }

        public bool ApplyRestart(CancellationToken cancellationToken, IRouter irouter)
        {
            RouterWRN500 router = irouter as RouterWRN500;
            if (router == null)
            {
                Log.Error("ApplyRestart: Called with wrong argument for router");
                return false;
            }

            // Called after band mode changes, which only take effect after a reboot.
            return router.Apply(cancellationToken, "/goform/formRebootCheck", "submit-url=%2Fwlbasic.asp",
                (bool err) =>
                {
                    // The router may drop the connection while restarting, so an error here is
                    // only logged.
                    Log.Info("Restart returned {0}, but this might be part of normal operation", err);
                }
            );
        }

        public bool ApplySaveConfig(CancellationToken cancellationToken, IRouter router, string fileName, byte[] data)
        {
            // "load" and "Upload" are the form fields for the file and the button; firmware upload
            // sends none, passing null.
            return RouterWRN500.ApplyBinary(
                cancellationToken,
                router,
                data,
                fileName,
                "load",
                "Upload",
                MethodBase.GetCurrentMethod().Name,
                "/goform/formSaveConfig",
                "/saveconf.asp",
                "Invalid configuration file"
                );
        }

        public bool ApplyUploadFirmware(CancellationToken cancellationToken, IRouter router, string fileName, byte[] data)
        {
            return RouterWRN500.ApplyBinary(
                cancellationToken,
                router,
                data,
                fileName,
                null,
                null,
                MethodBase.GetCurrentMethod().Name,
                "/goform/formUpload",
                "/upload.asp",
                "Invalid file format"
                );
        }

        public string DefaultConfigurationPath
        {
            get
            {
                // Example: the path ends in "DefaultConfiguration_WRN500.dat" in the folder of the
                // running assembly.
                return Constants.ExecutingAssemblyPath + Path.DirectorySeparatorChar + "DefaultConfiguration_" + RouterShortName + ".dat";
            }
        }

        public string RouterShortName
        {
            get
            {
                return "WRN500";
            }
        }
    }
}

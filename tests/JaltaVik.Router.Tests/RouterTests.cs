using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Threading;
using RouterWRN500StandIn;
using Xunit;

namespace JaltaVik.Router.Tests
{
    /// <summary>
    /// Runs the WRN500 driver against the router stand-in on 127.0.0.1:80; the address comes from
    /// the settings Constants reads.
    /// </summary>
    [Collection("Settings")]
    public class RouterTests : System.IDisposable
    {
        readonly RouterStandIn stand;
        readonly IRouter router;
        readonly IRouterData data;
        readonly CancellationToken ct = CancellationToken.None;

        public RouterTests()
        {
            // NetworkIP 127.0, SegmentIP 0 and RouterIP 1 are set so that
            // Constants.RouterIPAddress comes out as the loopback address stand listens on. They
            // must be set before CreateRouter reads that address.
            Tools.AppSettings = new NameValueCollection { { "NetworkIP", "127.0" }, { "SegmentIP", "0" }, { "RouterIP", "1" }, { "RouterPassword", "pw" } };
            stand = new RouterStandIn(IPAddress.Loopback, 80) { Password = "pw" };
            stand.Start();
            router = RouterWRN500.RouterWRN500Factory.CreateRouter(Constants.RouterIPAddress);
            data = RouterWRN500.RouterWRN500Factory.CreateRouterData();
        }

        public void Dispose()
        {
            stand.Dispose();
        }

        /// <summary>
        /// Login must succeed and report a password before any page is read. Every page in
        /// RouterPages is then fetched in order, and a failing page fails the test with the
        /// driver's description.
        /// </summary>
        void LoginAndRead()
        {
            bool hasPassword;
            Assert.True(router.TryLogin(ct, out hasPassword));
            Assert.True(hasPassword);
            foreach (var page in data.RouterPages)
            {
                string description;
                Assert.True(router.GetRouterPage(page, out description), description);
            }
        }

        [Fact]
        public void LoginReadsEveryPageIntoRouterData()
        {
            // The SSID holds an ampersand and spaces, so the driver must carry it through the page
            // text unchanged.
            stand.SSID = "Ward & 7";
            stand.Psk = "secret99";
            stand.Channel = 6;
            stand.StaticEntries.Add(new StaticEntry { IP = "192.168.170.2", MAC = "0011223344AA", Host = "Manikin" });
            stand.Neighbours.Add(new SurveySite { SSID = "Hospital", BSSID = "00:11:22:33:44:55", Channel = 36, Type = "WPA2", Encrypt = "AES", Signal = 70 });

            LoginAndRead();
            // SiteSurvey runs after the pages are read and fills data.Sites from stand.Neighbours.
            Assert.True(data.SiteSurvey(ct, router));

            Assert.Equal("v82.14.0.0.1e_b2", data.FirmwareVersion);
            Assert.False(data.RequireRestart);
            Assert.Equal(RouterModeEnum.AP, data.RouterMode);
            Assert.Equal(BandSupportEnum.Band5G, data.BandSupport);
            Assert.Equal("Ward & 7", data.SSID);
            Assert.Equal(6, data.Channel);
            Assert.Equal("secret99", data.WpaPassphrase);
            // The LAN address, DHCP range end and firmware version are stand's own values; this
            // test does not set them.
            Assert.Equal(IPAddress.Parse("192.168.170.254"), data.IP);
            Assert.Equal(IPAddress.Any, data.DefaultGateway);
            Assert.Equal(DhcpModeEnum.Server, data.DhcpMode);
            Assert.Equal(IPAddress.Parse("192.168.170.230"), data.DhcpRangeEnd);
            var entry = Assert.Single(data.StaticDhcpEntries);
            Assert.Equal("0011223344AA", entry.MAC);
            var site = Assert.Single(data.Sites);
            Assert.Equal("Hospital", site.SSID);
            // CreateSecuritySettingsFromSite turns the site's WPA2 type into the Encryption value
            // used for joining it.
            Assert.Equal(EncryptionEnum.WPA2, data.CreateSecuritySettingsFromSite(site).Encryption);
            // wlbasic.asp is read after its preparation page.
            Assert.Equal("/left.asp", stand.Gets[stand.Gets.IndexOf("/wlbasic.asp") - 1]);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            // stand now expects a different password, so pw is refused. hasPassword still comes
            // back true, and RouterState records AccessDenied.
            stand.Password = "other";
            bool hasPassword;
            Assert.False(router.TryLogin(ct, out hasPassword));
            Assert.True(hasPassword);
            Assert.Equal(RouterState.AccessDenied, router.RouterState);

            // A page that cannot be read leaves the page's defaults in place.
            string description;
            // Without a session the LAN page cannot be read, and data.IP keeps 192.168.170.254.
            Assert.False(router.GetRouterPage(data.RouterPages.First(p => p.SourceUrl == "/tcpiplan.asp"), out description));
            Assert.Equal(IPAddress.Parse("192.168.170.254"), data.IP);
        }

        [Fact]
        public void AppliesPostTheBuiltFormsAndRestart()
        {
            LoginAndRead();
            // The passphrase contains = and &, so the form must encode it for stand to decode it
            // whole.
            var settings = new SecuritySettings { WpaPassphrase = "pass=word&1" };
            string[] sent =
            {
                data.CreateBasicApplyData(BandSupportEnum.Band2G, false, "Sim Net", true, 11, false),
                data.CreateSecurityApplyData(settings),
                data.CreateLanApplyData(IPAddress.Parse("192.168.169.254"), IPAddress.Parse("255.255.255.0"), IPAddress.Any,
                    IPAddress.Parse("192.168.169.201"), IPAddress.Parse("192.168.169.230"), DhcpModeEnum.Server),
                data.CreateDeleteStaticDhcpApplyData(),
                data.CreateAddStaticDhcpApplyData(IPAddress.Parse("192.168.169.2"), "AABBCCDDEEFF"),
                data.CreateBandSupportApplyData(BandSupportEnum.Band5G),
            };
            // Posts is cleared after the reads, so the comparison below sees only the six applies,
            // in the order they were sent.
            stand.Posts.Clear();
            Assert.True(data.ApplyBasic(ct, router, sent[0]));
            Assert.True(data.ApplySecurity(ct, router, sent[1]));
            Assert.True(data.ApplyLan(ct, router, sent[2]));
            Assert.True(data.ApplyDeleteStaticDhcp(ct, router, sent[3]));
            Assert.True(data.ApplyAddStaticDhcp(ct, router, sent[4]));
            Assert.True(data.ApplyBandSupport(ct, router, sent[5]));
            // Each Apply must post exactly the string its Create method built, one post per apply.
            Assert.Equal(sent, stand.Posts.Select(p => p.Value).ToArray());

            Assert.Equal("Sim Net", stand.SSID);
            Assert.True(stand.Hidden);
            Assert.Equal("pass=word&1", stand.Psk);
            Assert.Equal("192.168.169.254", stand.LanIP);
            // stand records DHCP mode and band support as numbers, and 2 is what it holds after
            // these applies.
            Assert.Equal(2, stand.Dhcp);
            Assert.Equal("AABBCCDDEEFF", Assert.Single(stand.StaticEntries).MAC);
            Assert.Equal(2, stand.BandSupport);

            string description;
            // Reading the first page after the applies sets RequireRestart. ApplyRestart adds one
            // restart on stand, and the next read clears the flag.
            router.GetRouterPage(data.RouterPages[0], out description);
            Assert.True(data.RequireRestart);
            Assert.True(data.ApplyRestart(ct, router));
            Assert.Equal(1, stand.Restarts);
            router.GetRouterPage(data.RouterPages[0], out description);
            Assert.False(data.RequireRestart);
        }

        [Fact]
        public void SavesRestoresAndUploadsFirmware()
        {
            LoginAndRead();
            byte[] config;
            // The configuration is downloaded before the SSID changes, so restoring it brings back
            // the earlier SSID Simulator3G.
            Assert.True(router.GetConfiguration(out config));

            stand.SSID = "Changed";
            Assert.True(data.ApplySaveConfig(ct, router, "backup.dat", config));
            Assert.Equal("Simulator3G", stand.SSID);
            // Three arbitrary bytes are refused as a configuration.
            Assert.False(data.ApplySaveConfig(ct, router, "bad.dat", new byte[] { 1, 2, 3 }));

            // stand takes the firmware version from the uploaded text, and a file with another
            // name holding one zero byte is refused. Restarts reaches 2 over the restore and
            // upload calls of this test.
            Assert.True(data.ApplyUploadFirmware(ct, router, "Firmware_WRN500.bin", System.Text.Encoding.ASCII.GetBytes("WRN500 firmware v82.15\n")));
            Assert.Equal("v82.15", stand.FirmwareVersion);
            Assert.False(data.ApplyUploadFirmware(ct, router, "other.bin", new byte[] { 0 }));
            Assert.Equal(2, stand.Restarts);
        }
    }
}

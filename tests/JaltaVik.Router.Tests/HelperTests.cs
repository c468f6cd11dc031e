/*
 * Unit tests for static helpers of the router code. They cover band parsing and defaults in
 * BandManager, the addresses Constants derives from Tools.AppSettings, the name, subnet and port
 * checks in NetworkTools, and three page parsers of the WRN500 router data. The class is in the
 * Settings collection, so xUnit does not run it in parallel with other classes in that collection
 * that also overwrite Tools.AppSettings.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace JaltaVik.Router.Tests
{
    /// <summary>
    /// Band numbers, address plan, name and address checks, and the page parsers' edge cases.
    /// </summary>
    [Collection("Settings")]
    public class HelperTests
    {
        static IRouterPage Page(IRouterData data, string url)
        {
            // First throws if no page has the URL, so a renamed page fails the test here.
            return data.RouterPages.First(p => p.SourceUrl == url);
        }

        [Fact]
        public void BandsAddressPlanAndChecks()
        {
            Band band = Band.Band_2G_G;
            // TryParseBand is expected to map 11 with 5G support to Band_5G_AN. The second call,
            // with 4 and 2G support, fails and leaves the ref value unchanged.
            Assert.True(BandManager.TryParseBand("11", BandSupportEnum.Band5G, ref band));
            Assert.Equal(Band.Band_5G_AN, band);
            Assert.False(BandManager.TryParseBand("4", BandSupportEnum.Band2G, ref band));
            Assert.Equal(Band.Band_5G_AN, band);
            Assert.Equal(10, BandManager.GetBandNumber(BandManager.GetDefaultBand(BandSupportEnum.Band2G, true)));

            // Constants builds addresses from these settings. NetworkIP 10.1 and SegmentIP 7 give
            // 10.1.7, the router gets .254, and DhcpIPStart 100 gives the DHCP start.
            // RouterFirmwareIP is expected not to depend on the settings.
            Tools.AppSettings = new NameValueCollection { { "NetworkIP", "10.1" }, { "SegmentIP", "7" }, { "DhcpIPStart", "100" } };
            Assert.Equal(IPAddress.Parse("10.1.7.254"), Constants.RouterIPAddress);
            Assert.Equal(IPAddress.Parse("10.1.7.100"), Constants.DhcpIPStartAddress);
            Assert.Equal(IPAddress.Parse("192.168.1.254"), Constants.RouterFirmwareIP);

            Assert.True(NetworkTools.IsWellFormedName("Ward-3G"));
            // A space makes a name malformed, while a hyphen is allowed.
            Assert.False(NetworkTools.IsWellFormedName("Sim Man"));
            Assert.False(NetworkTools.IsInSameSubnet(IPAddress.Parse("10.1.7.2"), IPAddress.Parse("10.1.8.2"), Constants.SubnetMask));
        }

        [Fact]
        public void PortCheckTellsOpenFromClosed()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The port reads as open while the listener accepts. After Stop, the same port must
            // read as closed within the 1000 timeout.
            Assert.True(NetworkTools.IsPortOpen(IPAddress.Loopback, port, 1000));
            listener.Stop();
            Assert.False(NetworkTools.IsPortOpen(IPAddress.Loopback, port, 1000));
        }

        [Fact]
        public void ParsersReadTheirPageShapesAndReportMisses()
        {
            var data = RouterWRN500.RouterWRN500Factory.CreateRouterData();
            List<string> errors;

            // The sample in BasicWRN500's own comment, plus the band index.
            var basic = Page(data, "/wlbasic.asp");
            // SetDefault resets the page's values before Parse, so nothing left from earlier reads
            // affects the result.
            basic.SetDefault();
            Assert.True(basic.Parse("var wlan_idx= 0;\nvar defaultChan=[1,0];\nvar Band2G5GSupport = 2 ;\nvar ssid_2g=\"Ward3G\";\n" +
                "var ssid_5g=\"Other\";\nvar hiddenSSID_value = 0;\nbandIdx[wlan_idx]=11;", out errors), string.Join(";", errors));
            Assert.Equal(1, data.Channel);
            Assert.Equal("Ward3G", data.SSID);

            // A missing value is reported, not read as an empty string.
            var status = Page(data, "/status.asp");
            status.SetDefault();
            // Parse returns false with exactly one error for the missing value, but it still reads
            // the line it has and sets IsConnected.
            Assert.False(status.Parse("state_drv[0] ='Connected';", out errors));
            Assert.Single(errors);
            Assert.True(data.IsConnected);

            // Nine header rows and one entry.
            var dhcp = Page(data, "/tcpip_staticdhcp.asp");
            // The static DHCP parser is expected to skip nine header rows, read the one data row,
            // and store the MAC without dashes.
            string rows = string.Concat(Enumerable.Repeat("<tr><th>h</th></tr>", 9));
            Assert.True(dhcp.Parse("<table>" + rows + "<tr><td>1.2.3.4</td><td>00-11-22-33-44-55</td><td>Manikin</td><td></td></tr></table>", out errors));
            Assert.Equal("001122334455", Assert.Single(data.StaticDhcpEntries).MAC);
        }
    }
}

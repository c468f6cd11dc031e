/*
 * Describes one router model's current settings as read-only values, together with the operations
 * that change them. Each change takes two steps. First, a Create...ApplyData method turns typed
 * values into a string. Then an Apply... method takes that string, a cancellation token and an
 * IRouter, and reports success as a bool. RouterPages exposes the pages that parse router output
 * for this model.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace JaltaVik
{
    public interface IRouterData
    {
        bool RequireRestart { get; }

        BandSupportEnum BandSupport { get; }
        int Channel { get; }
        DhcpModeEnum DhcpMode { get; }
        IPAddress DhcpRangeEnd { get; }
        IPAddress DhcpRangeStart { get; }
        bool DisableWlan { get; }
        bool HiddenSSID { get; }
        IPAddress IP { get; }
        IPAddress DefaultGateway { get; }

        bool IsConnected { get; }
        RouterModeEnum RouterMode { get; }
        IRouterPage[] RouterPages { get; }
        List<Site> Sites { get; }
        string SSID { get; }
        List<StaticDhcpEntry> StaticDhcpEntries { get; }
        IPAddress SubnetMask { get; }
        string WpaPassphrase { get; }

        string FirmwareVersion { get; }
        string FirmwareVersionInInstaller { get; }


        /// <summary>
        /// Each Apply method takes the string built by its matching Create method, except three:
        /// ApplyRestart takes no string, and ApplySaveConfig and ApplyUploadFirmware take a file
        /// name and raw bytes instead.
        /// </summary>
        bool ApplyAddStaticDhcp(CancellationToken cancellationToken, IRouter router, string applyData);
        bool ApplyBandSupport(CancellationToken cancellationToken, IRouter router, string applyData);
        bool ApplyBasic(CancellationToken cancellationToken, IRouter router, string applyData);
        bool ApplyDeleteStaticDhcp(CancellationToken cancellationToken, IRouter router, string applyData);
        bool ApplyLan(CancellationToken cancellationToken, IRouter router, string applyData);
        bool ApplyRestart(CancellationToken cancellationToken, IRouter router);
        bool ApplySaveConfig(CancellationToken cancellationToken, IRouter router, string fileName, byte[] data);
        bool ApplySecurity(CancellationToken cancellationToken, IRouter router, string applyData);
        bool ApplyUploadFirmware(CancellationToken cancellationToken, IRouter router, string fileName, byte[] data);
        /// <summary>
        /// Create methods only build the apply string and take no router or token.
        /// </summary>
        string CreateAddStaticDhcpApplyData(IPAddress address, string mac);
        string CreateBandSupportApplyData(BandSupportEnum newBandSupport);
        string CreateBasicApplyData(BandSupportEnum bandSupport, bool disableWlan, string ssid, bool hiddenSsid, int channel, bool clientMode);
        string CreateDeleteStaticDhcpApplyData();
        string CreateLanApplyData(IPAddress ip, IPAddress mask, IPAddress gateway, IPAddress dhcpRangeStart,
                                  IPAddress dhcpRangeEnd, DhcpModeEnum dhcpMode);
        string CreateSecurityApplyData(SecuritySettings settings);
        /// <summary>
        /// The SecuritySettings returned here have the type that CreateSecurityApplyData accepts,
        /// so a Site's security can be turned into an apply string.
        /// </summary>
        SecuritySettings CreateSecuritySettingsFromSite(Site site);
        bool SiteSurvey(CancellationToken cancellationToken, IRouter router);

        string DefaultConfigurationPath { get; }
        string RouterShortName { get; }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;

#pragma warning disable 1591

namespace JaltaVik
{
    /*
     * https://192.168.170.254/wlbasic.asp
     */
    internal class BasicWRN500 : IRouterPage
    {
        private int channel;
        /// <summary>
        /// Read before the SSID and band in Parse, because both lookups depend on it.
        /// </summary>
        private BandSupportEnum bandSupport;
        private string ssid;
        private bool hiddenSsid;
        private Band band;
        private int wlanNum;
        private bool disabled;

        public BandSupportEnum BandSupport
        {
            get
            {
                return bandSupport;
            }
        }

        public int Channel
        {
            get
            {
                return channel;
            }
        }

        public string SSID
        {
            get
            {
                return ssid;
            }
        }

        public bool HiddenSSID
        {
            get
            {
                return hiddenSsid;
            }
        }

        public int WlanNum
        {
            get
            {
                return wlanNum;
            }
        }

        public Band Band
        {
            get
            {
                return band;
            }
        }

        public void SetDefault()
        {
            channel = 0;
            // Defaults describe a 2.4 GHz only setup with the SSID "SimMan3G" on wlan0.
            bandSupport = BandSupportEnum.Band2G;
            ssid = "SimMan3G";
            hiddenSsid = false;
            band = Band.Band_5G_AN;
            wlanNum = 0;
        }

        public bool RequirePreparationPage
        {
            get
            {
                // This page needs a preparation page fetched before it.
                return true;
            }
        }

        public string SourceUrl
        {
            get
            {
                return "/wlbasic.asp";
            }
        }

        public string Description
        {
            get
            {
                return "WlanNum:" + wlanNum + Environment.NewLine +
                    "Channel:" + channel + Environment.NewLine +
                    "BandSupport:" + bandSupport + Environment.NewLine +
                    "Ssid:'" + ssid + "'" + Environment.NewLine +
                    "HiddenSsid:" + hiddenSsid.ToString() + Environment.NewLine + 
                    "Band:" + band;
            }
        }

        public bool Validate(out List<string> errors)
        {
            errors = new List<string>();
            /* Not currently possible to validate because we don't know if the router is in client/AP mode. Must test. */
            return errors.Count == 0;
        }

        /*
         * Parses the page with basic details about the wifi -, so a bit like the old /wlbasic.asp page 
         */
        public bool Parse(string page, out List<string> errors)
        {
            /*
             * Example string
             * 
             * var wlan_idx= 0;
             * var wlanDisabled = 0 ;
             * var defaultChan=[1,0];
             * var wirelessmode = 11 ;
             * var wlBandMode = 3 ;
             * var band_mode_24g_on = 1 ;
             * var multipleBand = 2 ;
             * var bw_para = 0 ;
             * var multiSSID = 0 ;
             * var dsf_enable = 1 ;
             * var mac_clone_enable = 0 ;
             * var Band2G5GSupport = 2 ;
             * var wlan_Models = 0 ;
             * var wlan_mode = 1 ;
             * var wirelessWebMode = wlan_mode ;
             * var wlannum = 2 ;
             * 
             * var no_wps=0;
             * var wps_enabled=1;
             * var pin_code = "<pin>" ;
             * var wps_clear_configure_by_reg = 0 ;
             * var wps_configured = 0 ;
             * var wps_generated_pin = "<pin>" ;
             * var ssid_2g="SimMan3G";
             * var ssid_5g="SimMan3G";
             * var hiddenSSID_value = 0;
             * 
             * var bssid2="00:E0:4C:82:0F:8B";
             * var bssid5="3C:52:82:85:42:C6";
             * var wlanMode2 = 1 ;
             * var wlanMode5 = 1 ;
             */
            errors = new List<string>();

            // Only a single digit is matched; a space before the semicolon is allowed.
            string result = Tools.GetRegex(page, "var wlan_idx= ([0-9]) ?;");
            if (result == null)
                errors.Add("Failed to parse wlan index in basic page");
            else
                wlanNum = int.Parse(result);

            // Only logged; the rest of the page is still parsed as if for wlan0.
            if (wlanNum != 0)
                Log.Error("wlanNum is {0} but should have been zero in the basic page.", wlanNum);

            /* We find the channel for wlan0 */
            result = Tools.GetRegex(page, @"var defaultChan=\[([0-9]+)");
            if(result == null)
                errors.Add("Failed to parse channel in basic page");
            else
            {
                // A matched but non-numeric value leaves channel at zero without adding an error.
                if (!int.TryParse(result, out channel))
                    channel = 0; /* This can happen if the router can't handle the client mode. */
            }

            /* But we find the band mode we are using in Aux(2)-Basic, so this is orthogonal with the above. */
            result = Tools.GetRegex(page, @"var Band2G5GSupport = ([0-9]+) ;");
            // Later steps use bandSupport even when this fails, so an unparsed value still picks
            // an SSID field and a band.
            if (!Tools.Enum_TryParse<BandSupportEnum>(result, ref bandSupport))
                errors.Add("Failed to parse band support in basic page");

            // With 2.4 GHz only (Band2G) the SSID is read from ssid_5g, otherwise from ssid_2g; the
            // field named after the other band is used.
            string otherStr = bandSupport == BandSupportEnum.Band2G ? "5" : "2";

            // The greedy capture assumes the page has a single match on the line; the value is
            // HTML-decoded because the page escapes it.
            result = Tools.GetRegex(page, @"var ssid_" + otherStr +  @"g=""(.*)"";");
            if(result == null)
                errors.Add("Failed to parse SSID in basic page");
            else
                ssid = WebUtility.HtmlDecode(result);

            result = Tools.GetRegex(page, @"var hiddenSSID_value = ([0-9]+);");
            if(result == null)
                errors.Add("Failed to parse HiddenSsid in basic page");
            else
                hiddenSsid = result == "1";

            result = Tools.GetRegex(page, @"bandIdx\[wlan_idx\]=([0-9]+);");
            // The band number only makes sense together with the band support, so both are passed.
            if (!BandManager.TryParseBand(result, bandSupport, ref band))
                errors.Add("Failed to parse band in basic page");

            // The check is an exact text match on the page; different attribute order or quoting
            // reads as enabled.
            disabled = page.Contains("name=\"wlanDisabled0\" value=\"ON\" checked");

            return errors.Count == 0;
        }

        public bool Disable
        { 
            get
            {
                return disabled;
            }
            set
            {
                // Repeated assignments of the same value are ignored.
                if (disabled == value)
                    return;
                disabled = value;
            }
        }

        public static string CreateSubmitString(BandSupportEnum bandSupport, bool disableWlan, string ssid, bool hiddenSsid, int channel, bool clientMode)
        {
            // The band comes from the band support and mode; the current band on the page is not
            // used.
            Band fixedBand = BandManager.GetDefaultBand(bandSupport, clientMode);
            
            List<string> buffer = new List<string>();

            buffer.Add("wps_clear_configure_by_reg0=0");

            /* Band2G5GSupport=2 (2.4 + 5G)  
            Band2G5GSupport=1 (2.4 G ) */
            buffer.Add("Band2G5GSupport=" + (int)bandSupport);

            /* I think this is just some state telling if we are doing a site survey or other changes */
            buffer.Add("dsf_enable=1");

            /* Band selection dropdown is set to 802.11 B/G/N = 3 */
            buffer.Add("wlBandMode=" + (int)BandModeEnum.SelectiveMode);

            // When disabling, no SSID, channel or band fields are sent, so the router keeps its
            // previous values for them.
            if (disableWlan)
            {
                buffer.Add("wlanDisabled0=ON");
            }
            else
            {
                /* wlan_idx set to 0 */
                buffer.Add("band0=" + BandManager.GetBandNumber(fixedBand));
                buffer.Add("mode0=" + (clientMode ? 1 : 0));
                // The SSID is percent-encoded so that "&" or "=" in it do not split the form data.
                buffer.Add("ssid0=" + Uri.EscapeDataString(ssid));
                buffer.Add("channelbound0=0");
                buffer.Add("chan0=" + channel); 
                buffer.Add("hiddenSSID0=" + (hiddenSsid ? "1" : "0"));
                buffer.Add("txRate0=0");
            }

            buffer.Add("wlan-url=%2Fwlbasic.asp");
            buffer.Add("save=Apply+Changes");
            buffer.Add("basicrates0=0"); /* wlan0 basic rates - 0=auto, see line 601 in basic.asp */
            buffer.Add("operrates0=");
            buffer.Add("Action=");

            // Fields are joined into a form body such as
            // "wps_clear_configure_by_reg0=0&Band2G5GSupport=1&...".
            return String.Join("&", buffer.ToArray());
        }

    }
}

/*
 * Declares the shared data types of the configuration code: enums for encryption, DHCP mode, band
 * support, bands and band mode, and plain classes for a wireless site, security settings and a
 * static DHCP entry. Enum members marked with StringValue carry the text shown for them. A Site
 * holds display fields plus the form fields to submit for it, and CreateDefaultNetwork fills both
 * for a network entered by name. Band values put the frequency family in the thousands, which
 * BandManager splits back apart.
 */
using System;
using System.Collections.Generic;


namespace JaltaVik
{
    public enum EncryptionEnum
    {
        [StringValue("Disabled")]
        Disabled = 0x0000,
        [StringValue("WEP")]
        WEP = 0x0001,
        [StringValue("WPA")]
        WPA = 0x0002,
        [StringValue("WPA2")]
        WPA2 = 0x0004,
        /// <summary>
        /// WPAMixed is the two flags above combined: 0x0002 | 0x0004 = 0x0006.
        /// </summary>
        [StringValue("WPA + WPA2")]
        WPAMixed = 0x0006
    }

    public enum DhcpModeEnum
    {
        [StringValue("Disable")]
        Disable = 0x0000,
        [StringValue("Client")]
        Client = 0x0001,
        [StringValue("Server")]
        Server = 0x0002
    }

    public class Site
    {
        public string SSID { get; set; }
        public string BSSID { get; set; }
        public string Channel { get; set; }
        public string Type { get; set; }
        public string Encrypt { get; set; }
        public string Signal { get; set; }
        /// <summary>
        /// Name/value pairs sent for this site, kept in insertion order; the constructor starts it
        /// empty so callers can add to it directly.
        /// </summary>
        public List<KeyValuePair<string, string>> Submit { get; set; }
        public Site() { Submit = new List<KeyValuePair<string, string>>(); }

        /// <summary>
        /// Builds a site for a network named by the user rather than found in a survey: no BSSID,
        /// channel 0, WPA2 with AES, and matching submit fields.
        /// </summary>
        public static Site CreateDefaultNetwork(string ssid)
        {
            // The SSID keeps the typed name, as a surveyed site's does (the form builders encode
            // it); only the submit value is percent-encoded here.
            string urlEncodedSSID = System.Uri.EscapeDataString(ssid);
            Site site = new Site();
            site.SSID = ssid;
            site.BSSID = "";
            site.Channel = "0"; // This value is important, if not set, will be ignored and set to 36
            site.Type = "WPA2";
            site.Encrypt = "AES";
            site.Signal = "-";
            site.Submit = new List<KeyValuePair<string, string>>();
            site.Submit.Add(new KeyValuePair<string, string>("selSSID_0", urlEncodedSSID));
            site.Submit.Add(new KeyValuePair<string, string>("selChannel_0", "0"));
            site.Submit.Add(new KeyValuePair<string, string>("selEncrypt_0", "WPA2-PSK"));
            site.Submit.Add(new KeyValuePair<string, string>("wpa_tkip_aes_0", ""));
            site.Submit.Add(new KeyValuePair<string, string>("wpa2_tkip_aes_0", "aes"));
            site.Submit.Add(new KeyValuePair<string, string>("", "sel0"));

            return site;
        }

        public string DisplayName
        {
            get { return SSID; }
        }

        public string FullDescription
        {
            // For SSID Lab with the values from CreateDefaultNetwork this gives 'Lab'  0 WPA2 AES
            // -%, with two spaces where the empty BSSID sits.
            get { return string.Format("'{0}' {1} {2} {3} {4} {5}%", SSID, BSSID, Channel, Type, Encrypt, Signal); }
        }
    }

    public enum BandSupportEnum
    {
        Band2G = 1,
        Band5G = 2
    }

    /// <summary>
    /// BandManager.GetBandNumber keeps value % 1000 and GetBandSupport tests value &gt; 4000, so
    /// Band_5G_AN (5011) gives number 11 on the 5G side and Band_2G_BGN (2010) gives number 10 on
    /// the 2G side.
    /// </summary>
    public enum Band
    {
        // Band 5G
        Band_5G_A = 5003,
        Band_5G_N = 5007,
        Band_5G_AN = 5011, // AN is default for ClientMode
       
        // Band 2G
        Band_2G_B = 2000,
        Band_2G_G = 2001, // G is default for SelectiveMode mode
        Band_2G_N = 2007,
        Band_2G_BG = 2002,
        Band_2G_GN = 2009,
        Band_2G_BGN = 2010
    }


    public class SecuritySettings
    {
        public EncryptionEnum Encryption { get; set; }
        public WpaCipherEnum WpaCipher { get; set; }
        public WpaCipherEnum Wpa2Cipher { get; set; }
        public WpaFormatEnum WpaFormat { get; set; }
        public WepAuthEnum WepAuth { get; set; }
        public WepKeyLengthEnum WepKeyLength { get; set; }
        public WepFormatEnum WepFormat { get; set; }
        public string WepPassphrase { get; set; }
        public string WpaPassphrase { get; set; }

        /// <summary>
        /// Defaults to WPA2 with AES in both cipher slots; passphrases start as empty strings, not
        /// null.
        /// </summary>
        public SecuritySettings()
        {
            Encryption = EncryptionEnum.WPA2;
            WpaCipher = WpaCipherEnum.AES;
            Wpa2Cipher = WpaCipherEnum.AES;
            WpaFormat = WpaFormatEnum.Passphrase;
            WepAuth = WepAuthEnum.Auto;
            WepKeyLength = WepKeyLengthEnum.KeyLength128Bit;
            WepFormat = WepFormatEnum.ASCII;
            WepPassphrase = "";
            WpaPassphrase = "";
        }
    }

    public enum BandModeEnum
    {
        [StringValue("Concurrent Mode")]
        ConcurrentMode = 2, // Mixed Mode
        [StringValue("Selective Mode")]
        SelectiveMode = 3  // Exclusive Mode
    }

    public class StaticDhcpEntry
    {
        public string IP { get; set; }
        public string MAC { get; set; }
        public string Comment { get; set; }
    }
}

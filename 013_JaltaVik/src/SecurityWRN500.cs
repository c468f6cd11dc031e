/*
 * Reads and writes the router's wireless security form, for the first interface only: every field
 * name ends in 0 and wlan_idx is always 0. Parse pulls the encryption method and WPA passphrase
 * from the fetched page into the two fields, which SetDefault fills beforehand and Description
 * reports. CreateSubmitString turns a SecuritySettings into the posted form body.
 * CreateSecuritySettingsFromSite derives such settings from a scanned site's type and cipher text.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace JaltaVik
{
    /*
     * https://192.168.170.254/wlsecurity.asp
     * 
     * The encryption method is sent as its EncryptionEnum number (0 none, 1 WEP, 2 WPA, 4 WPA2,
     * 6 WPA + WPA2), and the other choices as the numbers of their enums.
     */
    internal class SecurityWRN500 : IRouterPage
    {
        private EncryptionEnum encryption;
        private string wpaPassphrase;

        public EncryptionEnum Encryption
        {
            get
            {
                return encryption;
            }
        }

        public string WpaPassphrase
        {
            get
            {
                return wpaPassphrase;
            }
        }

        public bool RequirePreparationPage
        {
            get
            {
                return false;
            }
        }

        public string SourceUrl
        {
            get
            {
                return "/wlsecurity.asp";
            }
        }

        public string Description
        {
            get
            {
                // The passphrase is left out of the description, which goes to the log.
                return "Encryption:" + encryption + Environment.NewLine +
                    "WpaPassphraseLength:" + (wpaPassphrase == null ? 0 : wpaPassphrase.Length);
            }
        }

        /// <summary>
        /// Starting values are WPA2 with an empty passphrase; if Parse cannot find a passphrase,
        /// the one set here stays.
        /// </summary>
        public void SetDefault()
        {
            encryption = EncryptionEnum.WPA2;
            wpaPassphrase = "";
        }

        public bool Parse(string page, out List<string> errors)
        {
            /*
             * var method0 = 4 ;
             * <input type="password" name="pskValue0" size="32" maxlength="64" value="passphrase">
             */
            errors = new List<string>();

            // The method must be a single digit right after "var method0 = ", so different spacing
            // or a two-digit value is not matched.
            string result = Tools.GetRegex(page, "var method0 = ([0-9]) ;");
            if (!Tools.Enum_TryParse<EncryptionEnum>(result, ref encryption))
                errors.Add("Failed to parse encryption in security page");

            // The value attribute must come last in the pskValue0 tag, right before ">", and [^>]*
            // keeps the match inside that tag. Entities are decoded, so "a&amp;b" becomes "a&b".
            result = Tools.GetRegex(page, @"name=""pskValue0"" [^>]*value=""([^""]*)"">");
            if (result == null)
                errors.Add("Failed to parse passphrase in security page");
            else
                wpaPassphrase = WebUtility.HtmlDecode(result);

            // Both failures are collected rather than stopping at the first, so the result is true
            // only when neither happened.
            return errors.Count == 0;
        }

        /// <summary>
        /// Disabled sends only method0 beside the fixed fields, and WEP adds its four fields. Every
        /// other method is sent as a WPA pre-shared key with both ciphers. Example: WPA2 with
        /// passphrase "a b" ends in
        /// "pskValue0=a%20b&amp;save=Apply+Changes&amp;submit-url=%2Fwlsecurity.asp".
        /// </summary>
        public static string CreateSubmitString(SecuritySettings settings)
        {
            List<string> buffer = new List<string>();

            buffer.Add("wlan_idx=0");
            buffer.Add("method0=" + (int)settings.Encryption);

            if (settings.Encryption == EncryptionEnum.WEP)
            {
                buffer.Add("authType0=" + (int)settings.WepAuth);
                buffer.Add("length0=" + (int)settings.WepKeyLength);
                buffer.Add("format0=" + (int)settings.WepFormat);
                // Uri.EscapeDataString throws on null, so the passphrase for the chosen method
                // must not be null.
                buffer.Add("key0=" + Uri.EscapeDataString(settings.WepPassphrase));
            }
            else if (settings.Encryption != EncryptionEnum.Disabled)
            {
                buffer.Add("wpaAuth0=psk");
                buffer.Add("ciphersuite0=" + (int)settings.WpaCipher);
                buffer.Add("wpa2ciphersuite0=" + (int)settings.Wpa2Cipher);
                buffer.Add("pskFormat0=" + (int)settings.WpaFormat);
                // Percent-encoded so that "&" or "=" in the passphrase do not split the form data.
                buffer.Add("pskValue0=" + Uri.EscapeDataString(settings.WpaPassphrase));
            }

            buffer.Add("save=Apply+Changes");
            buffer.Add("submit-url=%2Fwlsecurity.asp");
            return String.Join("&", buffer.ToArray());
        }

        /// <summary>
        /// Site.Type names the encryption ("WPA2", "WPA", "WPA/WPA2", "WEP", "no") and Site.Encrypt
        /// the cipher ("AES", "TKIP", "TKIP/AES"). The passphrase is left empty for the user.
        /// </summary>
        public static SecuritySettings CreateSecuritySettingsFromSite(Site site)
        {
            SecuritySettings settings = new SecuritySettings();
            // A null type or cipher counts as empty, which yields Disabled and AES; upper-casing
            // lets "wpa2" match.
            string type = (site.Type ?? "").ToUpperInvariant();
            string encrypt = (site.Encrypt ?? "").ToUpperInvariant();

            // Every WPA2 text also contains WPA, so mixed is tested first. "WPA/WPA2" minus "WPA2"
            // leaves "WPA/", which still holds WPA, while plain "WPA2" leaves nothing.
            if (type.Contains("WPA2") && type.Replace("WPA2", "").Contains("WPA"))
                settings.Encryption = EncryptionEnum.WPAMixed;
            else if (type.Contains("WPA2"))
                settings.Encryption = EncryptionEnum.WPA2;
            else if (type.Contains("WPA"))
                settings.Encryption = EncryptionEnum.WPA;
            else if (type.Contains("WEP"))
                settings.Encryption = EncryptionEnum.WEP;
            else
                settings.Encryption = EncryptionEnum.Disabled;

            // AES is used unless TKIP is named, and the one choice goes to both the WPA and the
            // WPA2 cipher.
            WpaCipherEnum cipher = WpaCipherEnum.AES;
            if (encrypt.Contains("TKIP") && encrypt.Contains("AES"))
                cipher = WpaCipherEnum.Both;
            else if (encrypt.Contains("TKIP"))
                cipher = WpaCipherEnum.TKIP;
            settings.WpaCipher = cipher;
            settings.Wpa2Cipher = cipher;

            return settings;
        }
    }
}

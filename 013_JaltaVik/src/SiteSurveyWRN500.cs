using System;
using System.Collections.Generic;
using System.Net;
using HtmlAgilityPack;

namespace JaltaVik
{
    /*
     * https://192.168.170.254/wlsurvey.asp
     * 
     * One table row per network: SSID, BSSID, Channel, Type, Encrypt, Signal, and a cell with the
     * radio button (value "selN") and the hidden fields selSSID_N, selChannel_N, selEncrypt_N,
     * wpa_tkip_aes_N and wpa2_tkip_aes_N that the router wants back when the site is chosen.
     */
    internal class SiteSurveyWRN500 : IRouterPage
    {
        private List<Site> sites = new List<Site>();

        public List<Site> Sites
        {
            get { return sites; }
        }

        public bool RequirePreparationPage
        {
            get { return false; }
        }

        public string SourceUrl
        {
            get { return "/wlsurvey.asp"; }
        }

        public string Description
        {
            get
            {
                List<string> desc = new List<string>();
                desc.Add("Sites:" + sites.Count);
                foreach (var site in sites)
                    desc.Add("Site: " + site.FullDescription);
                return String.Join(Environment.NewLine, desc.ToArray());
            }
        }

        public void SetDefault()
        {
            sites.Clear();
        }

        public bool Parse(string page, out List<string> errors)
        {
            errors = new List<string>();
            sites.Clear();

            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(page);

            var trNodes = doc.DocumentNode.SelectNodes("//tr");
            if (trNodes == null)
                return true;

            foreach (var row in trNodes)
            {
                var tds = row.SelectNodes("td");
                var radio = row.SelectSingleNode(".//input[@type='radio']");
                // Header rows and the button row have no radio button.
                if (tds == null || radio == null)
                    continue;
                if (tds.Count < 6)
                {
                    errors.Add("Too few fields in site survey row: " + row.InnerHtml);
                    continue;
                }

                Site site = new Site();
                site.SSID = WebUtility.HtmlDecode(tds[0].InnerText.Trim());
                site.BSSID = tds[1].InnerText.Trim();
                site.Channel = tds[2].InnerText.Trim();
                site.Type = tds[3].InnerText.Trim();
                site.Encrypt = tds[4].InnerText.Trim();
                site.Signal = tds[5].InnerText.Trim();

                var hidden = row.SelectNodes(".//input[@type='hidden']");
                if (hidden != null)
                {
                    foreach (var input in hidden)
                        site.Submit.Add(new KeyValuePair<string, string>(input.GetAttributeValue("name", ""), input.GetAttributeValue("value", "")));
                }
                site.Submit.Add(new KeyValuePair<string, string>("", radio.GetAttributeValue("value", "")));
                sites.Add(site);
            }

            return errors.Count == 0;
        }

        /// <summary>
        /// Asks the router to scan; the results show on the next read of the page.
        /// </summary>
        public static string CreateScanSubmitString()
        {
            return "refresh=Site+Survey&submit-url=%2Fwlsurvey.asp";
        }
    }
}

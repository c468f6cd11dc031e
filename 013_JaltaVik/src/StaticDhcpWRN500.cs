/*
 * Reads the static DHCP reservation table from the router page at /tcpip_staticdhcp.asp and builds
 * form bodies that post back to that page. Parse passes the HTML to GetEntries and replaces the
 * entry list with the rows it finds. Entries and Description then read that list, and SetDefault
 * empties it. The two static builders use no parsed state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using HtmlAgilityPack;

namespace JaltaVik
{
    class StaticDhcpWRN500 : IRouterPage
    {
        /// <summary>
        /// Each Parse call replaces this list instead of adding to it, so a list already taken from
        /// Entries keeps its old contents after a later parse.
        /// </summary>
        List<StaticDhcpEntry> entries = new List<StaticDhcpEntry>();

        public List<StaticDhcpEntry> Entries
        {
            get { return entries; }
        }

        public bool RequirePreparationPage
        {
            get { return false; }
        }

        public string SourceUrl
        {
            get { return "/tcpip_staticdhcp.asp"; }
        }

        public void SetDefault()
        {
            entries.Clear();
        }

        /// <summary>
        /// Rows 0 to 8 are headers, so a page with ten rows yields at most one entry. Rows with fewer than four cells are logged and
        /// skipped.
        /// </summary>
        static List<StaticDhcpEntry> GetEntries(string html)
        {
            Log.Info("StaticDhcp.GetEntries()");
            List<StaticDhcpEntry> entries = new List<StaticDhcpEntry>();
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(html);

            // HtmlAgilityPack returns null instead of an empty collection when nothing matches,
            // which is why null is checked below.
            var trNodes = doc.DocumentNode.SelectNodes("//tr");

            // Table has 9 header rows
            if (trNodes == null || trNodes.Count < 10)
                return entries;

            //Skip the first 9 rows (they are header rows).
            for (int i = 9; i < trNodes.Count; i++)
            {
                var row = trNodes[i];
                // Only direct td children are selected, so th cells do not count toward the four
                // needed.
                var tds = row.SelectNodes("td");

                if (tds == null || tds.Count < 4)
                {
                    Log.Info("There were less than 4 fields in the staticdhcp entry: {0}", row.InnerHtml);
                    continue;
                }

                StaticDhcpEntry entry = new StaticDhcpEntry();
                entry.IP = tds[0].InnerText;
                // Dashes are removed from the MAC, so "00-1A-2B-3C-4D-5E" becomes "001A2B3C4D5E".
                // IP and comment are kept untrimmed, and the fourth cell is never read.
                entry.MAC = tds[1].InnerText.Replace("-", "").Trim();
                entry.Comment = tds[2].InnerText;
                entries.Add(entry);
            }

            return entries;
        }

        public string Description
        {
            get
            {
                List<string> desc = new List<string>();
                desc.Add("StaticDhcpEntries:" + entries.Count);
                foreach (var d in entries)
                {
                    desc.Add(String.Format("StaticDhcpEntry: {0} {1} {2}", d.IP, d.MAC, d.Comment));
                }
                // The result is a count line followed by one line per entry, so two entries give
                // three lines.
                return String.Join(Environment.NewLine, desc.ToArray());
            }
        }

        public bool Validate(out List<string> errors)
        {
            errors = new List<string>();
            // Nothing is checked, so this always returns true.
            return (errors.Count == 0);
        }
        
        public bool Parse(string page, out List<string> errors)
        {
            errors = new List<string>();
            // GetEntries never adds to errors, so Parse returns true even when no rows are found.
            entries = GetEntries(page);
            return (errors.Count == 0);
        }

        public static string CreateDeleteSubmitString()
        {
            return @"deleteAllRsvIP=Delete+All&submit-url=%2Ftcpip_staticdhcp.asp";
        }

        public static string CreateAddSubmitString(IPAddress address, string mac)
        {
            // The address is written with IPAddress.ToString, and mac is inserted as given, with
            // no dash removal or URL encoding here. The hostname field is fixed.
            return String.Format(@"static_dhcp=1&ip_addr={0}&mac_addr={1}&hostname=Manikin&addRsvIP=Apply+Changes&submit-url=%2Ftcpip_staticdhcp.asp",
                                address,
                                mac);
        }
    }

}

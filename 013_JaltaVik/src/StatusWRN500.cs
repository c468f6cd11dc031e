/*
 * Extracts the firmware version, the connection state and a restart flag from the router's
 * /status.asp page. Parse fills the three fields by regex and substring search, and the read-only
 * properties and Description report them afterwards. When a pattern is not found, its field keeps
 * its previous value and an error is recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;

namespace JaltaVik
{
    class StatusWRN500 : IRouterPage
    {
        /// <summary>
        /// Holds the raw text captured from the page script. IsConnected compares it exactly with
        /// "Connected", so any difference in case or spacing counts as not connected.
        /// </summary>
        string connectionState;
        string firmwareVersion;
        bool requiresRestart;

        public bool RequireRestart
        {
            get
            {
                return requiresRestart;
            }
        }

        public string Description
        {
            get
            {
                return "Firmware:" + firmwareVersion + Environment.NewLine +
                       "RequiresRestart:" + requiresRestart.ToString() + Environment.NewLine +
                       "ConnectionState:" +  connectionState;
            }
        }

        public string FirmwareVersion
        {
            get
            {
                return firmwareVersion;
            }
        }

        public bool IsConnected
        {
            get { 
                if(connectionState != null &&
                    connectionState == "Connected")
                    return true;
                return false;
            }
        }

        public bool RequirePreparationPage
        {
            get { return false; }
        }

        public string SourceUrl
        {
            get { return "/status.asp"; }
        }

        public void SetDefault()
        {
            // connectionState is not reset here, so IsConnected still reports the last parsed
            // state.
            firmwareVersion = "";
            requiresRestart = false;
        }

        public bool Parse(string page, out List<string> errors)
        {
            errors = new List<string>();

            string firmware = Tools.GetRegex(page, "id=\"Firmware Version\"></td>\\s*<td >(.*)</td>");
            // A null result means no match, and firmwareVersion then keeps whatever SetDefault or
            // an earlier parse left in it.
            if (firmware == null)
            {
                errors.Add("Failed to parse firmware version");
            }
            else
            {
                firmwareVersion = firmware;
            }

            string state = Tools.GetRegex(page, "state_drv\\[0\\] ='(.*)';");
            if (state == null)
            {
                errors.Add("Failed to parse state");
            }
            else
            {
                connectionState = state;
            }

            // Unlike the two fields above, this flag is set on every parse, by a plain substring
            // check for the id starting with "Below status".
            requiresRestart = page.Contains("id=\"Below status");

            // Returns true only when both patterns matched. The restart check never adds an error.
            return (errors.Count == 0);
        }
    }
}

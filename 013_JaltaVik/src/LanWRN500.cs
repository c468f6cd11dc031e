/*
 * Reads and writes the router's LAN and DHCP settings page. Parse scrapes each address from the
 * input field's value attribute and works out the DHCP mode from which option is marked selected.
 * The results are stored in fields that the getters and Description expose. SetDefault fills the
 * same fields with fixed values for use when no page has been read. The static CreateSubmitString
 * goes the other way: it turns caller-supplied values into the form-encoded body posted back to
 * the router, and it touches no instance state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using HtmlAgilityPack;

namespace JaltaVik
{
    /*
     * https://192.168.170.254/tcpiplan.asp
     */
    internal class LanWRN500 : IRouterPage
    {
        /// <summary>
        /// Each address field is null until SetDefault or a successful Parse assigns it.
        /// </summary>
        private IPAddress ip;
        private IPAddress mask;
        private IPAddress gateway;
        private DhcpModeEnum dhcpMode;
        private IPAddress dhcpRangeStart;
        private IPAddress dhcpRangeEnd;

        public bool RequirePreparationPage
        {
            get
            {
                return false;
            }
        }

        public IPAddress IP
        {
            get
            {
                return ip;
            }
        }

        public IPAddress SubnetMask
        {
            get
            {
                return mask;
            }
        }

        public IPAddress DefaultGateway
        {
            get
            {
                return gateway;
            }
        }

        public IPAddress DhcpRangeStart
        {
            get
            {
                return dhcpRangeStart;
            }
        }

        public IPAddress DhcpRangeEnd
        {
            get
            {
                return dhcpRangeEnd;
            }
        }

        public DhcpModeEnum DhcpMode
        {
            get
            {
                return dhcpMode;
            }
        }

        public string Description
        {
            get
            {
                // A null address concatenates as an empty string, so an unset field prints as e.g.
                // "IPAddress:" with nothing after it.
                return "IPAddress:" + ip + Environment.NewLine +
                   "SubnetMask:" + mask + Environment.NewLine +
                   "DefaultGateway:" + gateway + Environment.NewLine +
                   "DHCPMode:" + dhcpMode + Environment.NewLine +
                   "DHCPRangeStart:" + dhcpRangeStart + Environment.NewLine +
                   "DHCPRangeEnd:" + dhcpRangeEnd;
            }
        }

        public string SourceUrl
        {
            get
            {
                return "/tcpiplan.asp";
            }
        }

        public void SetDefault()
        {
            // IPAddress.Parse throws on bad input, so these literals must stay valid dotted-quad
            // strings.
            ip = IPAddress.Parse("192.168.170.254");
            mask = IPAddress.Parse("255.255.255.0");
            // IPAddress.Any is the all-zero address, used here to mean no gateway.
            gateway = IPAddress.Any;
            dhcpMode = DhcpModeEnum.Server;
            dhcpRangeStart = IPAddress.Parse("192.168.170.201");
            dhcpRangeEnd = IPAddress.Parse("192.168.170.230");
        }

        public bool Parse(string page, out List<string> errors)
        {
            /*
            var lan_macAddr = "" ;  
            name="lan_ip" size=15 maxlength=15 value="192.168.170.254">
            name = "lan_mask"  maxlength=15 size="18"  value="255.255.255.0">
            name=lan_gateway size=15 maxlength=15 value="0.0.0.0">
            <select name="dns_mode"  size="1" onChange="chondnsType(this.form)">
            <option selected value="0" > Auto</option>
            <option value="1" > Manual</option>            
            <input type="radio" name=dhcp value=0> None
            <input type="radio" checked name=dhcp value=2> DHCP Server
            Start IP address:<input type="text" name="dhcpRangeStart" size=15 maxlength=15 value="192.168.170.201"></td>
            End IP Address:  <input type="text" name="dhcpRangeEnd"   size=15 maxlength=15 value="192.168.170.230"></font></td>
            name="domainName" maxlength=15 value="SimMan"
             
             * stp = Spanning Tree Protocol enable (1) or disable (0).
             * dot1dBrConfig.dot1dStpEnable: The administratively assigned value for the spanning tree enabled state of this bridge. 
             * */

            errors = new List<string>();

            // In .NET, '.' does not cross a newline, so the greedy '.*' takes the last
            // value="...">" on the same line as the name. The capture allows only digits and dots
            // and may be empty. A failed match or a failed address parse adds an error, but Parse
            // keeps going so every field is tried.
            string result = Tools.GetRegex(page, @"name=""lan_ip"" .* value=""([0-9\.]*)"">");
            if (!NetworkTools.IPAddress_TryParse(result, ref ip))
                errors.Add("Failed to get IP address");

            result = Tools.GetRegex(page, @"name=""lan_mask"" .* value=""([0-9\.]*)"">");
            if (!NetworkTools.IPAddress_TryParse(result, ref mask))
                errors.Add("Failed to get subnet mask");

            result = Tools.GetRegex(page, @"name=""lan_gateway"" .* value=""([0-9\.]*)"">");
            if (!NetworkTools.IPAddress_TryParse(result, ref gateway))
                errors.Add("Failed to get default gateway");

            result = Tools.GetRegex(page, @"name=""dhcpRangeStart"" .* value=""([0-9\.]*)"">");
            if (!NetworkTools.IPAddress_TryParse(result, ref dhcpRangeStart))
                errors.Add("Failed to get dhcp range start");

            result = Tools.GetRegex(page, @"name=""dhcpRangeEnd"" .* value=""([0-9\.]*)"">");
            if (!NetworkTools.IPAddress_TryParse(result, ref dhcpRangeEnd))
                errors.Add("Failed to get dhcp range stop");

            // The checks run in the order Server, Client, Disabled, and the first exact substring
            // found wins. If none is present, dhcpMode keeps its earlier value and no error is
            // recorded, so this step never makes Parse return false.
            if (page.Contains(@"selected value=""2"" id=""Server"""))
                dhcpMode = DhcpModeEnum.Server;
            else if (page.Contains(@"selected value=""1"" id=""Client"""))
                dhcpMode = DhcpModeEnum.Client;
            else if (page.Contains(@"selected value=""0"" id=""Disabled"""))
                dhcpMode = DhcpModeEnum.Disable;

            return errors.Count == 0;
        }

        public static string CreateSubmitString(IPAddress ip, IPAddress mask, IPAddress gateway, IPAddress dhcpRangeStart, IPAddress dhcpRangeEnd, DhcpModeEnum dhcpMode)
        {
            // Fields are joined with '&' in the order they are added. Addresses are written in
            // their ToString form without URL escaping.
            List<string> buffer = new List<string>();


            /*
            domainName:SimMan
            stp:0
            macAddr:000000000000

            */
            buffer.Add("lan_ip=" + ip);
            buffer.Add("lan_mask=" + mask);
            buffer.Add("lan_gateway=" + gateway);
            // The DHCP mode is sent as the enum's underlying integer, so the enum values must
            // match the numbers the router's form expects.
            buffer.Add("dhcp=" + (int)dhcpMode);
            buffer.Add("dhcpRangeStart=" + dhcpRangeStart);
            buffer.Add("dhcpRangeEnd=" + dhcpRangeEnd);
            // The domain name, spanning-tree flag and MAC value are fixed and do not depend on any
            // argument.
            buffer.Add("domainName=SimMan");
            buffer.Add("stp=0");
            buffer.Add("lan_macAddr=000000000000");

            // These last two fields name the form's save button and the page to return to. The
            // path is already URL-encoded.
            buffer.Add("save=Apply+Changes");
            buffer.Add("submit-url=%2Ftcpiplan.asp");
            return String.Join("&", buffer.ToArray());
        }
    }
}

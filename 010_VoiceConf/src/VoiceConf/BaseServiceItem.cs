/*
 * Wraps an optional mDNS service item and exposes its address list and a sender IP string, falling
 * back to a locally stored value when no item is attached.
 */
using System.Collections.Generic;

namespace VoiceConf
{
    public class BaseServiceItem
    {
        public MDNSServices.MDNSServiceItem item;
        public BaseServiceItem(MDNSServices.MDNSServiceItem anItem)
        {
            this.item = anItem;
        }

        public BaseServiceItem()
        {
        }
        public List<MDNSServices.MDNSServiceItemLocation> Addresses
        {
            get
            {
                if (this.item == null) return null;
                return this.item.Addresses;
            }
        }

        private string senderIP = "";
        /// <summary>
        /// With an item attached, the setter's value is ignored: the getter returns the first
        /// address, or an empty string when the item has no addresses.
        /// </summary>
        public string SenderIp
        {
            get
            {
                if (this.item == null) return this.senderIP;
                if (item.Addresses.Count > 0)
                {
                    return item.Addresses[0].ToString();
                }
                return "";
            }
            set
            {
                this.senderIP = value;
            }           
        }
    }
}

/*
 * Holds the wireless settings the user edits in a wizard step and turns them into router payloads.
 * The constructor seeds channel, broadcast, radio-off and passphrase values from routerData,
 * choosing the channel from a fixed list to match the router's current band and channel. Changes
 * to the channel or passphrase re-run Validate, which sets IsReadyForNext and the passphrase error
 * text. CreateApplyData then asks routerData to build the basic and security payloads from the
 * current values.
 */
using System.Collections.Generic;
using System.Linq;

namespace JaltaVik
{
    class APBasicViewModel : WizardStep
    {
        /// <summary>
        /// One entry of the channel picker; Is5G decides the band that CreateApplyData passes to
        /// the router.
        /// </summary>
        public class UserChannelItem
        {
            public string Name { get; set; }
            public int Channel { get; set; }
            public bool Is5G { get; set; }
        }

        IRouterData routerData;

        /// <summary>
        /// Fixed picker list: channels 1 to 11 with Is5G false, then 36, 40, 44 and 48 with Is5G
        /// true; one list shared by every instance.
        /// </summary>
        static readonly List<UserChannelItem> userChannelItems = new List<UserChannelItem>() {
            new UserChannelItem() {Name = "1", Channel = 1, Is5G = false},
            new UserChannelItem() {Name = "2", Channel = 2, Is5G = false},
            new UserChannelItem() {Name = "3", Channel = 3, Is5G = false},
            new UserChannelItem() {Name = "4", Channel = 4, Is5G = false},
            new UserChannelItem() {Name = "5", Channel = 5, Is5G = false},
            new UserChannelItem() {Name = "6", Channel = 6, Is5G = false},
            new UserChannelItem() {Name = "7", Channel = 7, Is5G = false},
            new UserChannelItem() {Name = "8", Channel = 8, Is5G = false},
            new UserChannelItem() {Name = "9", Channel = 9, Is5G = false},
            new UserChannelItem() {Name = "10", Channel = 10, Is5G = false},
            new UserChannelItem() {Name = "11", Channel = 11, Is5G = false},

            new UserChannelItem() {Name = "36", Channel = 36, Is5G = true},
            new UserChannelItem() {Name = "40", Channel = 40, Is5G = true},
            new UserChannelItem() {Name = "44", Channel = 44, Is5G = true},
            new UserChannelItem() {Name = "48", Channel = 48, Is5G = true}
        };

        public override string Title
        {
            get { return Localization.Translate("Change wireless settings"); }
        }

        public override void Start(System.Threading.CancellationToken cancellationToken)
        {
            IsReadyForNext = Validate();
        }

        /// <summary>
        /// The band comes from the selected entry, so picking channel 36 sends Band5G; the hidden
        /// flag sent is the inverse of BroadcastSSID. Only the passphrase is set on the security
        /// settings.
        /// </summary>
        public void CreateApplyData(out string basicApplyData, out string securityApplyData)
        {
            BandSupportEnum bandSupport = this.UserChannel.Is5G ? BandSupportEnum.Band5G : BandSupportEnum.Band2G;
            basicApplyData = routerData.CreateBasicApplyData(bandSupport, WirelessOff, SSID, !BroadcastSSID, UserChannel.Channel, false /* Don't change the country*/);

            SecuritySettings securitySettings = new SecuritySettings();
            securitySettings.WpaPassphrase = passphrase;
            securityApplyData = routerData.CreateSecurityApplyData(securitySettings);
        }

        /// <summary>
        /// Picks the entry that matches both the router's band and its channel. Failing that, it
        /// takes the first entry of the router's band, or entry 0 if that band has none. For
        /// example, a 5G router on channel 149 matches nothing and gets index 11, channel 36.
        /// </summary>
        public APBasicViewModel(IRouterData routerData, string ssid)
        {
            this.routerData = routerData;

            bool currentRouterBandSupport5G = routerData.BandSupport == BandSupportEnum.Band5G;
            int currentRouterBandSupportChannel = routerData.Channel;

            bool foundRouterChannelInUserChannels = false;

            int indexToUseIfChannelWasNotFound = -1;
            int index = -1;
            foreach (var userChannel in this.UserChannelItems)
            {
                index += 1;

                // Records the first index of the router's band, whichever band that is.
                if (indexToUseIfChannelWasNotFound == -1 && userChannel.Is5G && currentRouterBandSupport5G)
                {
                    indexToUseIfChannelWasNotFound = index;
                }
                if (indexToUseIfChannelWasNotFound == -1 && !userChannel.Is5G && !currentRouterBandSupport5G)
                {
                    indexToUseIfChannelWasNotFound = index;
                }

                if (userChannel.Is5G == currentRouterBandSupport5G)
                {
                    if (userChannel.Channel == currentRouterBandSupportChannel)
                    {
                        // Going through the property runs Validate while passphrase is still null,
                        // so IsReadyForNext is false here; the Passphrase assignment at the end
                        // re-validates unless the value is still null.
                        this.UserChannel = userChannel;
                        foundRouterChannelInUserChannels = true;
                        break;
                    }
                }
            }

            if (indexToUseIfChannelWasNotFound == -1)
            {
                indexToUseIfChannelWasNotFound = 0;
            }

            if (!foundRouterChannelInUserChannels)
            {
                this.UserChannel = this.UserChannelItems[indexToUseIfChannelWasNotFound];
            }

            this.ssid = ssid;
            // The router stores a hidden flag, so broadcast is its inverse; CreateApplyData
            // inverts it back.
            this.broadcastSSID = !routerData.HiddenSSID;
            this.wirelessOff = routerData.DisableWlan;
            // Assigned through the property so that validation runs on the router's stored
            // passphrase.
            this.Passphrase = routerData.WpaPassphrase;
        }

        /// <summary>
        /// Returns the shared static list itself, not a copy.
        /// </summary>
        public List<UserChannelItem> UserChannelItems { get { return userChannelItems; } }

        UserChannelItem userChannel = null;
        /// <summary>
        /// Changing the channel re-runs Validate, which checks only the passphrase.
        /// </summary>
        public UserChannelItem UserChannel
        {
            get { return userChannel; }
            set
            {
                if (userChannel == value)
                    return;

                userChannel = value;
                IsReadyForNext = Validate();

                NotifyPropertyChanged(() => UserChannel);
            }
        }

        string ssid;
        /// <summary>
        /// Read-only: fixed by the constructor argument, not read from routerData.
        /// </summary>
        public string SSID
        {
            get { return ssid; }
        }

        bool broadcastSSID;
        public bool BroadcastSSID
        {
            get { return broadcastSSID; }
            set
            {
                if (broadcastSSID == value)
                    return;

                broadcastSSID = value;
                NotifyPropertyChanged(() => BroadcastSSID);
            }
        }

        bool wirelessOff;
        public bool WirelessOff
        {
            get { return wirelessOff; }
            set
            {
                if (wirelessOff == value)
                    return;

                wirelessOff = value;
                NotifyPropertyChanged(() => WirelessOff);
            }
        }

        string passphrase;
        public string Passphrase
        {
            get { return passphrase; }
            set
            {
                if (passphrase == value)
                    return;

                passphrase = value;
                IsReadyForNext = Validate();

                NotifyPropertyChanged(() => Passphrase);
            }
        }

        string validateChannelText;
        public string ValidateChannelText
        {
            get { return validateChannelText; }
            set
            {
                if (validateChannelText == value)
                    return;

                validateChannelText = value;
                NotifyPropertyChanged(() => ValidateChannelText);
            }
        }

        /// <summary>
        /// Valid when the passphrase has 8 to 63 characters inclusive and contains neither a
        /// straight double quote nor U+201D. Sets the error text for the first rule broken, or
        /// clears it to an empty string.
        /// </summary>
        bool Validate()
        {
            if (passphrase == null || passphrase.Length < 8 || passphrase.Length > 63)
            {
                ValidatePassphraseText = Localization.Translate("The passphrase must be between 8 and 63 characters long.");
                return false;
            }
            else if (passphrase.Contains('"') || passphrase.Contains('\u201d'))
            {
                ValidatePassphraseText = Localization.Translate("The passphrase can't contain double quotation marks (\")");
                return false;
            }
            ValidatePassphraseText = "";
            return true;
        }

        string validatePassphraseText;
        public string ValidatePassphraseText
        {
            get { return validatePassphraseText; }
            set
            {
                if (validatePassphraseText == value)
                    return;

                validatePassphraseText = value;
                NotifyPropertyChanged(() => ValidatePassphraseText);
            }
        }
    }
}

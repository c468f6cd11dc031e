/*
 * Backs the wizard page where the user enters the security settings for the external network named
 * by ssid. Every editable property reads and writes the SecuritySettings passed to the
 * constructor. Each setter returns early when the value is unchanged; otherwise it stores the
 * value, reruns Validate and raises its change notification. Validate picks the WEP or WPA rules
 * from Encryption and sets the help texts and ValidationText as it goes. Its result becomes
 * IsReadyForNext, so Next is enabled only while the current settings pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JaltaVik
{
    class ClientSecurityViewModel : WizardStep
    {
        SecuritySettings settings;
        string ssid;
        string wpaPassphraseHelpText;
        string wepPassphraseHelpText;
        string validationText;
       
        /// <summary>
        /// Exposes the settings this page edits, so a caller can read what the user entered.
        /// </summary>
        public SecuritySettings Settings
        {
            get { return settings; }
        }

        public override string Title
        {
            get
            {
                return Localization.Translate("Set password for connecting to external network");
            }
        }

        public ClientSecurityViewModel(string ssid, SecuritySettings settings)
        {
            this.ssid = ssid;
            this.settings = settings;
        }

        public override void Start(System.Threading.CancellationToken cancellationToken)
        {
            // Validating on start lets settings that already pass enable Next without any edit,
            // and an invalid set shows its message at once.
            IsReadyForNext = Validate();
        }
		
		public string SSID
        {
            get { return ssid; }
        }

        public EncryptionEnum Encryption
        {
            get { return settings.Encryption; }
            set
            {
                if (settings.Encryption == value) return;
                // The passphrase of the mode being left is cleared through its property.
                // Encryption still holds the old value at that point, so that property's Validate
                // call checks the old mode, and the Validate below then checks the new one.
                if (settings.Encryption == EncryptionEnum.WEP)
                {
                    WepPassphrase = "";
                }
                else if (settings.Encryption == EncryptionEnum.WPA || settings.Encryption == EncryptionEnum.WPA2)
                {
                    WpaPassphrase = "";
                }
                settings.Encryption = value;
                IsReadyForNext = Validate();
                NotifyPropertyChanged(() => Encryption);
            }
        }
        public List<EncryptionEnum> EncryptionItems
        {
            // A new list is built on each read; WPAMixed, which Validate also handles, is not
            // among these choices.
            get { return new List<EncryptionEnum> { EncryptionEnum.Disabled, EncryptionEnum.WEP, EncryptionEnum.WPA, EncryptionEnum.WPA2 }; }
        }

        public WpaCipherEnum WpaCipher
        {
            get { return settings.WpaCipher; }
            set
            {
                if (settings.WpaCipher == value) return;
                settings.WpaCipher = value;
                IsReadyForNext = Validate();
                NotifyPropertyChanged(() => WpaCipher);
            }
        }
        public List<WpaCipherEnum> WpaCipherItems
        {
            get { return Tools.GetNames<WpaCipherEnum>(); }
        }

        public WpaCipherEnum Wpa2Cipher
        {
            get { return settings.Wpa2Cipher; }
            set
            {
                if (settings.Wpa2Cipher == value) return;
                settings.Wpa2Cipher = value;
                IsReadyForNext = Validate();
                NotifyPropertyChanged(() => Wpa2Cipher);
            }
        }
        public List<WpaCipherEnum> Wpa2CipherItems
        {
            get { return Tools.GetNames<WpaCipherEnum>(); }
        }

        public WpaFormatEnum WpaFormat
        {
            get { return settings.WpaFormat; }
            set
            {
                if (settings.WpaFormat == value) return;
                settings.WpaFormat = value;
                IsReadyForNext = Validate();
                NotifyPropertyChanged(() => WpaFormat);
            }
        }
        public List<WpaFormatEnum> WpaFormatItems
        {
            get { return Tools.GetNames<WpaFormatEnum>(); }
        }

        public WepKeyLengthEnum WepKeyLength
        {
            get { return settings.WepKeyLength; }
            set
            {
                if (settings.WepKeyLength == value) return;
                settings.WepKeyLength = value;
                IsReadyForNext = Validate();
                NotifyPropertyChanged(() => WepKeyLength);
            }
        }
        public List<WepKeyLengthEnum> WepKeyLengthItems
        {
            // ValidateWep gives 128-bit its own sizes and treats every other length with the
            // 64-bit sizes.
            get { return new List<WepKeyLengthEnum> { WepKeyLengthEnum.KeyLength64Bit, WepKeyLengthEnum.KeyLength128Bit }; }
        }

        public WepFormatEnum WepFormat
        {
            get { return settings.WepFormat; }
            set
            {
                if (settings.WepFormat == value) return;
                settings.WepFormat = value;
                IsReadyForNext = Validate();
                NotifyPropertyChanged(() => WepFormat);
            }
        }
        public List<WepFormatEnum> WepFormatItems
        {
            get { return Tools.GetNames<WepFormatEnum>(); }
        }

        public string WepPassphrase
        {
            get { return settings.WepPassphrase; }
            set
            {
                if (settings.WepPassphrase == value) return;
                settings.WepPassphrase = value;
                IsReadyForNext = Validate();
                NotifyPropertyChanged(() => WepPassphrase);
            }
        }

        public string WpaPassphrase
        {
            get { return settings.WpaPassphrase; }
            set
            {
                if (settings.WpaPassphrase == value) return;
                settings.WpaPassphrase = value;
                IsReadyForNext = Validate();
                NotifyPropertyChanged(() => WpaPassphrase);
            }
        }

        public string WpaPassphraseHelpText
        {
            get { return wpaPassphraseHelpText; }
            set
            {
                if (wpaPassphraseHelpText == value) return;
                wpaPassphraseHelpText = value;
                NotifyPropertyChanged(() => WpaPassphraseHelpText);
            }
        }

        public string WepPassphraseHelpText
        {
            get { return wepPassphraseHelpText; }
            set
            {
                if (wepPassphraseHelpText == value) return;
                wepPassphraseHelpText = value;
                NotifyPropertyChanged(() => WepPassphraseHelpText);
            }
        }

        /// <summary>
        /// Digits of either case pass. An empty string passes, so callers check the length first.
        /// </summary>
        static bool IsHex(string s)
        {
            foreach (var ch in s)
            {
                if (!"0123456789ABCDEFabcdef".Contains(ch)) return false;
            }
            return true;
        }

        bool ValidateWep()
        {
            // ASCII keys are counted in characters and any other format in hex digits: 64-bit
            // needs 5 characters or 10 digits, and 128-bit needs 13 characters or 26 digits. For
            // example, a 128-bit hex key of 0123456789abcdef0123456789 (26 digits) passes, and the
            // same key with one digit dropped fails on length.
            if (WepFormat == WepFormatEnum.ASCII)
            {
                int len = WepKeyLength == WepKeyLengthEnum.KeyLength128Bit ? 13 : 5;
                // The help text is set before the check, so it follows format and key length
                // changes even while the passphrase is valid.
                WepPassphraseHelpText = Localization.Translate("Please enter {0} characters.", len);
                // A null passphrase fails here the same way a wrong length does, so no exception
                // is thrown.
                if (WepPassphrase == null || WepPassphrase.Length != len)
                {
                    ValidationText = Localization.Translate("The passphrase must consist of {0} characters.", len);
                    return false;
                }
            }
            else 
            {
                int len = WepKeyLength == WepKeyLengthEnum.KeyLength128Bit ? 26 : 10;
                WepPassphraseHelpText = Localization.Translate("Please enter {0} hexadecimal digits.", len);
                // The length test runs before IsHex, so the empty string that IsHex accepts never
                // passes.
                if (WepPassphrase == null || WepPassphrase.Length != len || !IsHex(WepPassphrase))
                {
                    ValidationText = Localization.Translate("The passphrase must consist of {0} hexadecimal digits.", len);
                    return false;
                }
            }
            return true;
        }

        bool ValidateWpa()
        {
            // A passphrase must be 8 to 63 characters long, and any other format needs exactly 64
            // hex digits.
            if (WpaFormat == WpaFormatEnum.Passphrase)
            {
                WpaPassphraseHelpText = Localization.Translate("Please enter between 8 and 63 characters.");
                // The null test comes first, so the Contains calls below only run on a string of
                // valid length.
                if (WpaPassphrase == null || WpaPassphrase.Length < 8 || WpaPassphrase.Length > 63)
                {
                    ValidationText = Localization.Translate("The passphrase must be between 8 and 63 characters long.");
                    return false;
                }
                // Both the straight double quote and the right curly quote (U+201D) are refused.
                // For example, the 9-character abc"defgh passes the length test and fails here.
                if (WpaPassphrase.Contains('\"') || WpaPassphrase.Contains('\u201d'))
                {
                    ValidationText = Localization.Translate("The passphrase can't contain double quotation marks (\")");
                    return false;
                }
            }
            else
            {
                WpaPassphraseHelpText = Localization.Translate("Please enter 64 hexadecimal digits.");
                // For example, 63 valid hex digits fail on length before IsHex is ever called.
                if (WpaPassphrase == null || WpaPassphrase.Length != 64 || !IsHex(WpaPassphrase))
                {
                    ValidationText = Localization.Translate("The passphrase must consist of 64 hexadecimal digits.");
                    return false;
                }
            }
            return true;
        }

        public bool Validate()
        {
            // Only WEP and the three WPA modes have rules, so Disabled and any other value pass
            // with no further check. The first failing rule leaves its message in ValidationText
            // and returns false.
            if (Encryption == EncryptionEnum.WEP)
            {
                if (!ValidateWep()) return false;
            }
            else if(Encryption == EncryptionEnum.WPA || Encryption == EncryptionEnum.WPA2 || Encryption == EncryptionEnum.WPAMixed)
            {
                if (!ValidateWpa()) return false;
            }
            // Cleared on success so that a message from an earlier failed check does not linger on
            // the page.
            ValidationText = "";
            return true;
        }

        public string ValidationText
        {
            get { return validationText; }
            set
            {
                if (validationText == value) return;
                validationText = value;
                NotifyPropertyChanged(() => ValidationText);
            }
        }
    }
}

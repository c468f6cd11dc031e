namespace JaltaVik.Properties {
    /// <summary>
    ///   En klasse til at styre ressource-strenge med internationale specifikationer osv.
    /// </summary>
    // Denne klasse blev genereret automatisk af klassen StronglyTypedResourceBuilder
    // via et værktøj som ResGen eller Visual Studio.
    // Du kan tilføje eller fjerne medlemmer ved at redigere din .ResX-fil og derefter køre ResGen
    // med /str-indstillingen, eller du kan redigere dit VS-projekt.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Enums {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Enums() {
        }
        
        /// <summary>
        ///   Returnerer den cachelagrede ResourceManager-instans, der bruges af denne klasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaltaVik.Properties.Enums", typeof(Enums).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Tilsidesætter den aktuelle trådss CurrentUICulture-egenskab for alle
        ///   opslag i ressourcen, der bruger denne stærkt indtastede ressourceklasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til Concurrent
        /// </summary>
        internal static string BandModeEnum_ConcurrentMode {
            get {
                return ResourceManager.GetString("BandModeEnum_ConcurrentMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til Selective
        /// </summary>
        internal static string BandModeEnum_SelectiveMode {
            get {
                return ResourceManager.GetString("BandModeEnum_SelectiveMode", resourceCulture);
            }
        }
        
        internal static string BandSupportEnum_Band2G {
            get {
                return ResourceManager.GetString("BandSupportEnum_Band2G", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til 5GHz
        /// </summary>
        internal static string BandSupportEnum_Band5G {
            get {
                return ResourceManager.GetString("BandSupportEnum_Band5G", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til Disabled
        /// </summary>
        internal static string EncryptionEnum_Disabled {
            get {
                return ResourceManager.GetString("EncryptionEnum_Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til WEP
        /// </summary>
        internal static string EncryptionEnum_WEP {
            get {
                return ResourceManager.GetString("EncryptionEnum_WEP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til WPA
        /// </summary>
        internal static string EncryptionEnum_WPA {
            get {
                return ResourceManager.GetString("EncryptionEnum_WPA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til WPA2
        /// </summary>
        internal static string EncryptionEnum_WPA2 {
            get {
                return ResourceManager.GetString("EncryptionEnum_WPA2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til WPAWPA2Mixed
        /// </summary>
        internal static string EncryptionEnum_WPAMixed {
            get {
                return ResourceManager.GetString("EncryptionEnum_WPAMixed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til &lt;AP&gt;
        /// </summary>
        internal static string RouterModeEnum_AP {
            get {
                return ResourceManager.GetString("RouterModeEnum_AP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til ACP-client
        /// </summary>
        internal static string RouterModeEnum_Client {
            get {
                return ResourceManager.GetString("RouterModeEnum_Client", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til &lt;Router&gt;
        /// </summary>
        internal static string RouterModeEnum_Router {
            get {
                return ResourceManager.GetString("RouterModeEnum_Router", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til Auto
        /// </summary>
        internal static string WepAuthEnum_Auto {
            get {
                return ResourceManager.GetString("WepAuthEnum_Auto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til Open
        /// </summary>
        internal static string WepAuthEnum_Open {
            get {
                return ResourceManager.GetString("WepAuthEnum_Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til Shared
        /// </summary>
        internal static string WepAuthEnum_Shared {
            get {
                return ResourceManager.GetString("WepAuthEnum_Shared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til ASCII
        /// </summary>
        internal static string WepFormatEnum_ASCII {
            get {
                return ResourceManager.GetString("WepFormatEnum_ASCII", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til Hex
        /// </summary>
        internal static string WepFormatEnum_Hex {
            get {
                return ResourceManager.GetString("WepFormatEnum_Hex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til 34Character(128Bit)
        /// </summary>
        internal static string WepKeyLengthEnum_KeyLength128Bit {
            get {
                return ResourceManager.GetString("WepKeyLengthEnum_KeyLength128Bit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til 10Character(64Bit)
        /// </summary>
        internal static string WepKeyLengthEnum_KeyLength64Bit {
            get {
                return ResourceManager.GetString("WepKeyLengthEnum_KeyLength64Bit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til Unknown
        /// </summary>
        internal static string WepKeyLengthEnum_KeyLengthUnknown {
            get {
                return ResourceManager.GetString("WepKeyLengthEnum_KeyLengthUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til AES
        /// </summary>
        internal static string WpaCipherEnum_AES {
            get {
                return ResourceManager.GetString("WpaCipherEnum_AES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til TKIP_and_AES
        /// </summary>
        internal static string WpaCipherEnum_Both {
            get {
                return ResourceManager.GetString("WpaCipherEnum_Both", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til TKIP
        /// </summary>
        internal static string WpaCipherEnum_TKIP {
            get {
                return ResourceManager.GetString("WpaCipherEnum_TKIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til Hex - (64 characters)
        /// </summary>
        internal static string WpaFormatEnum_Hex64Characters {
            get {
                return ResourceManager.GetString("WpaFormatEnum_Hex64Characters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Slår en streng op, der svarer til Passphrase - (8-63 characters)
        /// </summary>
        internal static string WpaFormatEnum_Passphrase {
            get {
                return ResourceManager.GetString("WpaFormatEnum_Passphrase", resourceCulture);
            }
        }
    }
}

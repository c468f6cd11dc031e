namespace ElteNo.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElteNo.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Needs license.
        /// </summary>
        public static string NeedsLicenseCaption {
            get {
                return ResourceManager.GetString("NeedsLicenseCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A Patient Monitor license is needed to connect to {0} through the SimPad LinkBox..
        /// </summary>
        public static string NeedZalrevelPatientMonitorLicenseToConnectToSimPadLinkBox {
            get {
                return ResourceManager.GetString("NeedZalrevelPatientMonitorLicenseToConnectToSimPadLinkBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to open the License Manager?.
        /// </summary>
        public static string OpenLicenseManagerQuestion {
            get {
                return ResourceManager.GetString("OpenLicenseManagerQuestion", resourceCulture);
            }
        }
    }
}

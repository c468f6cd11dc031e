namespace LicenseManager.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LicenseManager.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ProgramName {
            get {
                return ResourceManager.GetString("ProgramName", resourceCulture);
            }
        }

        internal static string NotLicensedToRunAManikin {
            get {
                return ResourceManager.GetString("NotLicensedToRunAManikin", resourceCulture);
            }
        }

        internal static string LicensedToRunTheFollowingManikins {
            get {
                return ResourceManager.GetString("LicensedToRunTheFollowingManikins", resourceCulture);
            }
        }

        internal static string UnableToStoreLicenseDueToMissingAdminRights {
            get {
                return ResourceManager.GetString("UnableToStoreLicenseDueToMissingAdminRights", resourceCulture);
            }
        }

        internal static string DoYouWantToRecreateHardwareId {
            get {
                return ResourceManager.GetString("DoYouWantToRecreateHardwareId", resourceCulture);
            }
        }

        internal static string NotActivated {
            get {
                return ResourceManager.GetString("NotActivated", resourceCulture);
            }
        }

        internal static string Activated {
            get {
                return ResourceManager.GetString("Activated", resourceCulture);
            }
        }

        internal static string NotActive {
            get {
                return ResourceManager.GetString("NotActive", resourceCulture);
            }
        }

        internal static string Expired {
            get {
                return ResourceManager.GetString("Expired", resourceCulture);
            }
        }

        internal static string Unlimited {
            get {
                return ResourceManager.GetString("Unlimited", resourceCulture);
            }
        }

        internal static string ComputerIDError1 {
            get {
                return ResourceManager.GetString("ComputerIDError1", resourceCulture);
            }
        }

        internal static string ComputerLegacyIDError1 {
            get {
                return ResourceManager.GetString("ComputerLegacyIDError1", resourceCulture);
            }
        }

        internal static string Valid {
            get {
                return ResourceManager.GetString("Valid", resourceCulture);
            }
        }

        internal static string Invalid {
            get {
                return ResourceManager.GetString("Invalid", resourceCulture);
            }
        }

        internal static string AreYouSureYouWantToDeactivateLicenseKey1 {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToDeactivateLicenseKey1", resourceCulture);
            }
        }

        internal static string DeactivateLicenseKey {
            get {
                return ResourceManager.GetString("DeactivateLicenseKey", resourceCulture);
            }
        }

        internal static string WrongCodeTryAgain {
            get {
                return ResourceManager.GetString("WrongCodeTryAgain", resourceCulture);
            }
        }

        internal static string UnknownCodeFormat {
            get {
                return ResourceManager.GetString("UnknownCodeFormat", resourceCulture);
            }
        }

        internal static string EnterLicenseKey {
            get {
                return ResourceManager.GetString("EnterLicenseKey", resourceCulture);
            }
        }

        internal static string EnterLicenseKeyInstructions {
            get {
                return ResourceManager.GetString("EnterLicenseKeyInstructions", resourceCulture);
            }
        }

        internal static string ActivateOnline {
            get {
                return ResourceManager.GetString("ActivateOnline", resourceCulture);
            }
        }

        internal static string ActivateManually {
            get {
                return ResourceManager.GetString("ActivateManually", resourceCulture);
            }
        }

        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        internal static string LicenseActivated {
            get {
                return ResourceManager.GetString("LicenseActivated", resourceCulture);
            }
        }

        internal static string HelpNotFound {
            get {
                return ResourceManager.GetString("HelpNotFound", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Help {
            get {
                object obj = ResourceManager.GetObject("Help", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap zalrevelfooter {
            get {
                object obj = ResourceManager.GetObject("zalrevelfooter", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}

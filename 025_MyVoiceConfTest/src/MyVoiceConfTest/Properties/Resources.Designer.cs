//------------------------------------------------------------------------------
// Strongly typed access to Resources.resx (in the form the resource designer writes).
//------------------------------------------------------------------------------

namespace MyVoiceConfTest.Properties {
    using System;


    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MyVoiceConfTest.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Manikin {
            get {
                return ResourceManager.GetString("Manikin", resourceCulture);
            }
        }

        internal static string Instructor {
            get {
                return ResourceManager.GetString("Instructor", resourceCulture);
            }
        }

        internal static string LabelRemote {
            get {
                return ResourceManager.GetString("LabelRemote", resourceCulture);
            }
        }

        internal static string LabelWith1stGenLinkBox {
            get {
                return ResourceManager.GetString("LabelWith1stGenLinkBox", resourceCulture);
            }
        }

        internal static string LabelWithSimPadLinkBox {
            get {
                return ResourceManager.GetString("LabelWithSimPadLinkBox", resourceCulture);
            }
        }

        internal static string SoundEffectsInformation {
            get {
                return ResourceManager.GetString("SoundEffectsInformation", resourceCulture);
            }
        }

        internal static string SoundEffectsInformationTitle {
            get {
                return ResourceManager.GetString("SoundEffectsInformationTitle", resourceCulture);
            }
        }

        internal static string SoundEffectsInformationDone {
            get {
                return ResourceManager.GetString("SoundEffectsInformationDone", resourceCulture);
            }
        }

        internal static System.Drawing.Icon manikinOnline {
            get {
                object obj = ResourceManager.GetObject("manikinOnline", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon iconManikinOffline {
            get {
                object obj = ResourceManager.GetObject("iconManikinOffline", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon instructorOnline {
            get {
                object obj = ResourceManager.GetObject("instructorOnline", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon instructorOffline {
            get {
                object obj = ResourceManager.GetObject("instructorOffline", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap button_ON {
            get {
                object obj = ResourceManager.GetObject("button_ON", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap button_OFF {
            get {
                object obj = ResourceManager.GetObject("button_OFF", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icon_headset {
            get {
                object obj = ResourceManager.GetObject("icon_headset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icon_mic {
            get {
                object obj = ResourceManager.GetObject("icon_mic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap backgroundManikinChannel {
            get {
                object obj = ResourceManager.GetObject("backgroundManikinChannel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

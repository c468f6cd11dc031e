//------------------------------------------------------------------------------
// The application settings of Settings.settings (in the form the settings designer writes).
//------------------------------------------------------------------------------

namespace MyVoiceConfTest.Properties {


    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// False once the user has answered No to the sound effects question.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowSoundDeviceIssueMessagebox {
            get {
                return ((bool)(this["ShowSoundDeviceIssueMessagebox"]));
            }
            set {
                this["ShowSoundDeviceIssueMessagebox"] = value;
            }
        }
    }
}

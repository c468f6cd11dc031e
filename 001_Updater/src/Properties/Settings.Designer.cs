namespace Updater.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Use the system web proxy for the update site
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DetectWebProxy
        {
            get
            {
                return ((bool)(this["DetectWebProxy"]));
            }
        }

        /// <summary>
        /// Milliseconds to wait after starting the product before the update site is asked
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000")]
        public int NetworkDelay
        {
            get
            {
                return ((int)(this["NetworkDelay"]));
            }
        }
    }
}

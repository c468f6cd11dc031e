namespace Updater.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Updater.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DownloadingText { get { return ResourceManager.GetString("DownloadingText", resourceCulture); } }
        internal static string DownloadFailed { get { return ResourceManager.GetString("DownloadFailed", resourceCulture); } }
        internal static string UserCancelInstallation_RetryQuestion { get { return ResourceManager.GetString("UserCancelInstallation_RetryQuestion", resourceCulture); } }
        internal static string UserCancelInstallation_RetryTitle { get { return ResourceManager.GetString("UserCancelInstallation_RetryTitle", resourceCulture); } }
        internal static string UntilDoneTime { get { return ResourceManager.GetString("UntilDoneTime", resourceCulture); } }
        internal static string KillRunningInstallUpdateText { get { return ResourceManager.GetString("KillRunningInstallUpdateText", resourceCulture); } }
        internal static string KillRunningInstallUpdateTitle { get { return ResourceManager.GetString("KillRunningInstallUpdateTitle", resourceCulture); } }
    }
}

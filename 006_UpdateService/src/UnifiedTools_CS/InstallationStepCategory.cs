namespace UnifiedTools_CS
{
    /// <summary>
    /// Describes all installation step categories
    /// </summary>
    public enum InstallationStepCategory
    {
        /// <summary>
        /// MDT Configuration
        /// </summary>
        MDTConfig = 0,

        /// <summary>
        /// Configuration Item
        /// </summary>
        Config = 1,

        /// <summary>
        /// Normal Setup Installer
        /// </summary>
        MainInstaller = 2
    }
}

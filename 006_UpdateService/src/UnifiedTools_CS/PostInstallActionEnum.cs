namespace UnifiedTools_CS
{
    /// <summary>
    /// Defines what happens after installation
    /// </summary>
    public enum PostInstallActionEnum
    {
        /// <summary>
        /// Will close the launcher at any cost
        /// </summary>
        DoNothing,
        
        /// <summary>
        /// Will maximize the launcher after the installation
        /// </summary>
        Maximize,
        
        /// <summary>
        /// Will minimize the launcher afte rthe installation
        /// </summary>
        Minimize,
        
        /// <summary>
        /// Will close the launcher at maximum 10s after the last installation in the As You Go mode
        /// </summary>
        ExitLauncher,
        
        /// <summary>
        /// Reboot computer now. Launcher will be aborted
        /// </summary>
        Reboot,

        /// <summary>
        /// ask if the user wants now or later
        /// </summary>
        RebootQuestion,

        /// <summary>
        /// Will shutdown the computer
        /// </summary>
        Shutdown
    }
}

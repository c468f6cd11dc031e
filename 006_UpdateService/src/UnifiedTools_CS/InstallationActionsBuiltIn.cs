namespace UnifiedTools_CS
{
    /// <summary>
    /// Built in actions
    /// </summary>
    public enum InstallationActionsBuiltIn
    {
        /// <summary>
        /// Reboot
        /// </summary>
        LSH_Reboot,

        /// <summary>
        /// LSH_Abort
        /// </summary>
        LSH_Abort,

        /// <summary>
        /// LSH_Relaunch_GUI
        /// </summary>
        LSH_Relaunch_GUI,

        /// <summary>
        /// LSH_SetReg
        /// </summary>
        LSH_SetReg
    }
}

namespace NetworkConfig
{
    /// <summary>
    /// Base delgate class for notifing that one disk has arrived
    /// </summary>
    /// <param name="sender">Instance that is doing the callback</param>
    /// <param name="e">Event Arguments</param>
    public delegate void DiskDetectorEventHandler(object sender, DiskDetectorEventArgs e);

    /// <summary>
    /// The Config Items common interface - intended to be implemented at all config items
    /// </summary>
    interface IConfigItem
    {
        /// <summary>
        /// The event that is fired by AirNet Core if a disk is attached to the system
        /// </summary>
        /// <param name="DrivePath">the path to the drive ie. G:\</param>
        /// <returns>Result Code (0: All Ok, otherwise error)</returns>
        int DiskArrived(string DrivePath);

        /// <summary>
        /// An event that gets called once AirNet Core has started
        /// </summary>
        /// <returns>Whether successful</returns>
        bool StartUpCheck();
    }
}

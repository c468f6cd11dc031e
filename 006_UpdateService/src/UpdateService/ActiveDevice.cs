namespace UpdateService
{
    using System;

    /// <summary>
    /// All active devices have to implement at least these buttons
    /// </summary>
    internal interface ActiveDevice
    {
        /// <summary>
        /// Starts the bootloader update on this active device
        /// </summary>
        /// <returns>If we could start the update</returns>
        bool InitializeUpdate();

        /// <summary>
        /// Transmits Update data to the ActiveDevice
        /// </summary>
        /// <param name="Data">The byte stream to transfer</param>
        /// <returns>wether transmit was successful</returns>
        bool TransferData(byte[] Data);

        /// <summary>
        /// Closes the bootloader mode and switches to normal software mode
        /// </summary>
        /// <returns>Wether or not we could end the update</returns>
        bool EndUpdate();
        
        /// <summary>
        /// Closes the bootloader mode and switches to normal software mode only if CRC is Ok
        /// </summary>
        /// <param name="Crc">checksum to compare</param>
        /// <returns>Wether or not we could end the update</returns>
        bool EndUpdate(ushort Crc);

        /// <summary>
        /// Reads the bootloader version
        /// </summary>
        /// <returns>the Version as string</returns>
        string GetVer();
        
        /// <summary>
        /// Try to read the version just one time
        /// </summary>
        /// <returns>The version as string</returns>
        string GetVerQuick();

        /// <summary>
        /// gets the boot Loader Version
        /// </summary>
        /// <returns>The boot Loader Version</returns>
        string GetBootLoaderVer();

        /// <summary>
        /// Disconnects the device from the bus
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Gets the status of the Flash Progress
        /// </summary>
        /// <returns>Percentage ov the flash progress</returns>
        string GetProgressStatus();

        /// <summary>
        /// Sets additional Parameters for the device
        /// </summary>
        /// <param name="key">Id of the cuztom parameter</param>
        /// <param name="value">Value for the parameter</param>
        void SetParameter(string key, string value); 
    }
}

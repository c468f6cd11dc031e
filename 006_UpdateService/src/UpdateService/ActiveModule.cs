namespace UpdateService
{
    /// <summary>
    /// All modules that can contain bootloader code
    /// </summary>
    public enum ActiveModule
    {
        /// <summary>
        /// Module not set yet. No Active Module
        /// </summary>
        NotSet,

        /// <summary>
        /// Baseboard
        /// </summary>
        Baseboard,

        /// <summary>
        /// DrugEvent
        /// </summary>
        DrugEvent,

        /// <summary>
        /// ValveControl
        /// </summary>
        ValveControl,

        /// <summary>
        /// Headboard
        /// </summary>
        Headboard,

        /// <summary>
        /// LegBoard
        /// </summary>
        LegBoard,

        /// <summary>
        /// CompressorBoard
        /// </summary>
        CompressorBoard,

        /// <summary>
        /// PulseBoard
        /// </summary>
        PulseBoard
    }
}

namespace ObbeNor
{
    /// <summary>
    ///     Logic behind Flight Mode setting and checking.
    /// </summary>
    internal enum FlightModeFlag
    {
        /// <summary>
        /// Numeric values are fixed and not consecutive, so they must match what the control unit
        /// reports; do not renumber.
        /// </summary>
        FLIGHT_MODE_ENABLED = 0,
        FLIGHT_MODE_DISABLED = 2,
        FLIGHT_MODE_TRANSITION = 4,
    }
}

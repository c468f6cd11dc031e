namespace UnifiedTools_CS
{
    /// <summary>
    /// Operations allowed for Installation Conditions
    /// </summary>
    public enum InstallationConditionOperatorEnum
    {
        /// <summary>
        /// The condition is met when the values are equal (for numbers and string values)
        /// </summary>
        EQUAL,

        /// <summary>
        /// The condition is come when the values are different (for numbers and string values)
        /// </summary>
        NOT_EQUAL
    }
}

namespace ObbeNor
{
    /// <summary>
    ///     An event handler used for the RetryClicked event.
    /// </summary>
    public delegate void RetryEventHandler(WizardStep sender);
}

namespace ObbeNor
{
    /// <summary>
    ///     An event handler used for the IsReadyForNextChanged event.
    /// </summary>
    public delegate void IsReadyForNextChangedHandler(WizardStep sender);
}

namespace ObbeNor
{
    /// <summary>
    ///     An event handler used for the CanGoBackChanged event.
    /// </summary>
    public delegate void CanGoBackChangedHandler(WizardStep sender);
}

namespace ObbeNor
{
    /// <summary>
    ///     An event handler used for the NextClicked event.
    /// </summary>
    public delegate void NextEventHandler(WizardStep sender);
}

/*
 * Delegate types that receive the WizardStep which raised the event.
 */
namespace JaltaVik
{
    public delegate void IsReadyForNextChangedHandler (WizardStep sender);
    public delegate void NextEventHandler (WizardStep sender);
}

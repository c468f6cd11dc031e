/*
 * Open is 0, so an unset WepAuthEnum defaults to Open.
 */
namespace JaltaVik
{
    public enum WepAuthEnum
    {
        Open = 0,
        Shared = 1,
        Auto = 2
    }
}

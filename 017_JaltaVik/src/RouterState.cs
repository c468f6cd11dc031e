/*
 * Unknown is implicitly 0, so an unset RouterState reads as Unknown.
 */
namespace JaltaVik
{
    public enum RouterState
    {
        Unknown,
        Success,
        Failed,
        AccessDenied,
        Restarting,
    }
}

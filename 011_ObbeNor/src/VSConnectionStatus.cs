/*
 * Connection states with explicit values; Unknown at 0 is also the default.
 */
namespace ObbeNor
{
    internal enum VSConnectionStatus
    {
        Unknown = 0,
        Connected = 1,
        Disconnected = 2,
    }
}

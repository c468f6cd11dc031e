/*
 * Lists network connection states as implicit values counting up by one from
 * NETWORK_STATE_UNAVAILABLE at 0.
 */
namespace ObbeNor
{
    internal enum NetworkStateEnum
    {
        NETWORK_STATE_UNAVAILABLE = 0,
        NETWORK_STATE_DEACTIVATING,
        NETWORK_STATE_ACTIVATING,
        NETWORK_STATE_FAILED,
        NETWORK_STATE_DISCONNECTED,
        NETWORK_STATE_PREPARE,
        NETWORK_STATE_CONFIG,
        NETWORK_STATE_AUTHENTICATING,
        NETWORK_STATE_NEED_AUTH,
        NETWORK_STATE_COMPLETED,
        NETWORK_STATE_IP_CONFIG,
        /// <summary>
        /// NETWORK_STATE_ACTIVATED is 11; inserting a member earlier shifts every later value.
        /// </summary>
        NETWORK_STATE_ACTIVATED,

    }
}

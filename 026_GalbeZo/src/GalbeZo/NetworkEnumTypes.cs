/*
 * Enumerations shared by the networking code: client roles, connection state, message channels,
 * parameter value kinds and parameter modifier ids.
 */
namespace GalbeZo
{
    public enum NetworkClientTypes
    {
        UNDEFINED_CLIENT_TYPE = -1,
        MASTER_CLIENT_TYPE = 0,
        LISTENER_CLIENT_TYPE,
        DEBUG_CLIENT_TYPE,
        BRIDGE_CLIENT_TYPE,
        /// <summary>
        /// SimulatorGui is an alias with the same value as BRIDGE_CLIENT_TYPE.
        /// </summary>
        SimulatorGui = BRIDGE_CLIENT_TYPE
    }

    public enum ConnectionStates {
        PRE_CONNECTION =0,
        CONNECTED
    }

    public enum NetworkMessageType_t
    {
        NETWORK_MESSAGE = 0x00,
        VALUE_MESSAGE = 0x01,
        LARGE_MESSAGE = 0x80
    }

    public enum ParameterType_t
    {
        INT32VALUE_TYPE = 0x00,
        STRINGVALUE_TYPE = 0x01,
        BOOLVALUE_TYPE = 0x02,
        EVENT_TYPE = 0x03,
        LISTVALUE_TYPE = 0x04,
        DOUBLEVALUE_TYPE = 0x05,
        UNKNOWN_TYPE = 0x06
    }

    public enum ParameterLastModified_t
    {
        MODIFIER_INTERNAL = -2,
        MODIFIER_NOT_DEFINED = -1,
        MODIFIER_SERVER = 0,
        /// <summary>
        /// Client ids handed out by NetworkServer start at 1, matching MODIFIER_FIRST_CLIENT, and
        /// the server rewrites -1 to 0 before sending.
        /// </summary>
        MODIFIER_FIRST_CLIENT = 1
    }
}

using System.Linq;

namespace ObbeNor
{
    /// <summary>
    /// Device states follow NetworkManager's NM_DEVICE_STATE numbering, spaced by ten, so values
    /// received from the control unit cast straight onto these members; renumbering any member
    /// would misread incoming states.
    /// </summary>
    internal enum BUWiFiStatusEnum
    {
        NM_DEVICE_STATE_UNKNOWN = 0,        /* state unknown */
        NM_DEVICE_STATE_UNMANAGED = 10,     /* recognized, but not managed*/
        NM_DEVICE_STATE_UNAVAILABLE = 20,   /* managed, but not available*/
        NM_DEVICE_STATE_DISCONNECTED = 30,  /* available or connected, but not the active device*/
        NM_DEVICE_STATE_PREPARE = 40,       /* getting ready to connect: asking for secrets, interrogating device*/
        NM_DEVICE_STATE_CONFIG = 50,        /* connecting: request IP addressed and other configuration*/
        NM_DEVICE_STATE_NEED_AUTH = 60,     /* waiting for secrets from the user or agent*/
        NM_DEVICE_STATE_IP_CONFIG = 70,     /* requesting IP addresses and routing information*/
        NM_DEVICE_STATE_IP_CHECK = 80,      /* checking whether further action is required for the requested addresses and routing information*/
        NM_DEVICE_STATE_SECONDARIES = 90,   /* waiting for analysis of secondary connections*/
        NM_DEVICE_STATE_ACTIVATED = 100,    /* connected, with IP settings applied*/
        NM_DEVICE_STATE_DEACTIVATING = 110, /* device deactivation in progress*/
        NM_DEVICE_STATE_FAILED = 120        /* device failure */
    }
}

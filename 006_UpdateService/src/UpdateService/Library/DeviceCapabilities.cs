/*
 * Describes device capabilities as a bit set, so values combine with bitwise OR and are tested by
 * masking.
 */
using System;

namespace UpdateService.Library
{
    [Flags]
    public enum DeviceCapabilities
    {
        /// <summary>
        /// Zero sets no bits, so HasFlag(Unknown) is true for every value.
        /// </summary>
        Unknown = 0,

        LockSupported = 0x0001,
        EjectSupported = 0x0002,
        Removable = 0x0004,
        DockDevice = 0x0008,
        UniqueId = 0x0010,
        SilentInstall = 0x0020,
        RawDeviceOk = 0x0040,
        SurpriseRemovalOk = 0x0080,
        HardwareDisabled = 0x0100,
        NonDynamic = 0x0200
    }
}

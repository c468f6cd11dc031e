// Stand-in for the ChangeSoundSettings helper (not in this repository). The real helper reads the
// Windows sound device settings to see whether a device applies sound effects ("enhancements"),
// and with "-disablefx" turns them off. Devices here have no such effects stage.
using System;
using System.Collections.Generic;

namespace ChangeSoundSettings
{
    public static class Program
    {
        /// <summary>
        /// True when the device applies sound effects. checkedDevices lists the devices of the
        /// check as "{guid}". No sound device here has an effects stage, so the answer is false.
        /// </summary>
        public static bool HasEffects(Guid device, List<string> checkedDevices)
        {
            return false;
        }
    }
}

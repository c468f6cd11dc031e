/*
 * When the process is elevated, sets a static address through NetworkTools and later clears it
 * using the adapter IDs that call returned.
 */
using System.Collections.Generic;
using System.Net;

namespace ManikinUpdateClient
{
    class DetectLegacyFix
    {
        bool isElevated;
        List<string> adapterIds = new List<string>();

        internal DetectLegacyFix()
        {
            isElevated = NetworkTools.IsElevated;
        }

        internal void Apply()
        {
            if (!isElevated) return;
            // Overwrites adapterIds, which Remove passes back, so Apply must run before Remove.
            NetworkTools.SetStaticAddress(out adapterIds, IPAddress.Parse("192.168.169.4"));
        }

        internal void Remove()
        {
            if (!isElevated) return;
            NetworkTools.ClearStaticAddress(adapterIds);
        }

    }
}

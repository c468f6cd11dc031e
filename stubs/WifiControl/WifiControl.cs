// Stand-in for Wifi.Library.WifiControl, the control of the manikin's Wi-Fi access point (outside code and a
// device, not available here). Only the member 006 UpdateService calls: ChangeChannel(channel, done) sets the
// channel of this stand-in's radio, which it keeps in Channel, and then calls done with the channel now in use.
using System;

namespace Wifi.Library
{
    public static class WifiControl
    {
        private static readonly object sync = new object();

        public static uint Channel { get; private set; }

        public static void ChangeChannel(uint channel, Action<uint> done)
        {
            uint now;
            lock (sync)
            {
                if (channel >= 1 && channel <= 165)
                {
                    Channel = channel;
                }
                now = Channel;
            }
            if (done != null)
            {
                done(now);
            }
        }
    }
}

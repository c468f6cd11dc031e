using System;
using System.Net.Sockets;

namespace MyVoiceConfTest
{
    /// <summary>
    /// Sends datagrams to the host and port of a udp:// address, e.g. udp://127.0.0.1:6799 (the
    /// UpdateService heartbeat port).
    /// </summary>
    class UdpOutputChannel
    {
        private readonly UdpClient mUdpClient = new UdpClient();
        private readonly string mHost;
        private readonly int mPort;

        public UdpOutputChannel(Uri address)
        {
            mHost = address.Host;
            mPort = address.Port;
        }

        /// <summary>
        /// A send failure (no network, unknown host) is reported and the datagram is dropped.
        /// </summary>
        public void Send(byte[] data)
        {
            try
            {
                mUdpClient.Send(data, data.Length, mHost, mPort);
            }
            catch (Exception ex)
            {
                NetDataLib.ClientWarningManager.get().reportTrace("UdpOutputChannel: sending to " + mHost + ":" + mPort + " failed: " + ex.Message);
            }
        }
    }
}

/*
 * Sends UDP datagrams from a socket bound to a given local address and port. The target endpoint
 * comes from app settings and defaults to the limited broadcast address. The constructor binds the
 * socket and enables broadcast, Send may be called repeatedly, and Close releases the socket.
 */
using System.Net;
using System.Net.Sockets;

namespace JaltaVik
{
    class BroadCaster
    {
        private UdpClient m_UdpClient;
        private IPEndPoint m_IPEndPoint;
        private IPAddress m_LocalIP;
        private int m_LocalPort;

        public IPAddress getIP { get { return m_LocalIP; } }
        public int getPort { get { return m_LocalPort; } }

        public BroadCaster(IPAddress localAddress, int port)
        {
            Log.Info("Broadcaster: {0}:{1}", localAddress, port);
            m_LocalIP = localAddress;
            m_LocalPort = port;

            IPEndPoint ipep = new IPEndPoint(m_LocalIP, m_LocalPort);

            // Binding to the given local endpoint throws a SocketException if that address and
            // port cannot be bound.
            m_UdpClient = new UdpClient(ipep);
            // Sends to the limited broadcast address unless the BroadCastAddress app setting names
            // another. The port comes from the BroadCastToPort app setting and defaults to 6797.
            m_IPEndPoint = new IPEndPoint(IPAddress.Parse(Tools.GetAppSettingOrDefault("BroadCastAddress", IPAddress.Broadcast.ToString())),
                Tools.GetAppSettingOrDefault("BroadCastToPort", 6797));
            
            m_UdpClient.EnableBroadcast = true;
        }

        public void Send(byte[] BroadcastMessage)
        {
            // Each call sends the whole array as one datagram to the endpoint fixed in the
            // constructor.
            m_UdpClient.Send(BroadcastMessage, BroadcastMessage.Length, m_IPEndPoint);
        }

        public void Close()
        {
            m_UdpClient.Close();
        }
    }
}

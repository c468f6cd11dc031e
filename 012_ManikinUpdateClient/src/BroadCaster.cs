/*
 * Sends UDP datagrams from a socket bound to a chosen local address and port to one broadcast
 * endpoint read from app settings. The constructor binds the socket and fixes the destination,
 * Send transmits each byte array as one datagram, and Close releases the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Configuration;

namespace ManikinUpdateClient
{
    internal class BroadCaster
    {
        UdpClient m_UdpClient;
        IPEndPoint m_IPEndPoint;
        IPAddress m_LocalIP;
        int m_LocalPort;


        public IPAddress getIP
        {
            get { return m_LocalIP; }
        }

        public int getPort
        {
            get { return m_LocalPort; }
        }


        public BroadCaster(IPAddress localAddress, int port)
        {
            m_LocalIP = localAddress;
            m_LocalPort = port;

            IPEndPoint bindEP = new IPEndPoint(m_LocalIP, m_LocalPort);
            m_UdpClient = new UdpClient(bindEP);
            // A missing BroadCastAddress falls back to the limited broadcast address
            // 255.255.255.255. A missing BroadCastToPort converts to port 0.
            m_IPEndPoint = new IPEndPoint(IPAddress.Parse(ConfigurationManager.AppSettings.Get("BroadCastAddress") ?? IPAddress.Broadcast.ToString()), Convert.ToInt32(ConfigurationManager.AppSettings.Get("BroadCastToPort")));
            m_UdpClient.EnableBroadcast = true;
        }

        public void Send(byte[] BroadcastMessage)
        {
            m_UdpClient.Send(BroadcastMessage, BroadcastMessage.Length, m_IPEndPoint);
        }

        public void Close()
        {
            m_UdpClient.Close();
        }
    }
}

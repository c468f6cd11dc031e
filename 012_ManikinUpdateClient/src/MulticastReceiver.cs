/*
 * Wraps a UDP socket bound to the AlivePort setting on all local addresses. The socket joins the
 * AliveIP multicast group on each interface address passed to JoinMulticastGroup.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.Configuration;


namespace ManikinUpdateClient
{
    class MulticastReceiver
    {
        private UdpClient m_UdpClient;
        private IPEndPoint m_RemoteEndPoint;
        private IPAddress m_GroupAddress;

        public MulticastReceiver()
        {
            //setup multicast data

            m_GroupAddress = IPAddress.Parse(ConfigurationManager.AppSettings.Get("AliveIP"));
        
            m_UdpClient = new UdpClient(new IPEndPoint(IPAddress.Any, Convert.ToInt32(ConfigurationManager.AppSettings.Get("AlivePort"))));

            m_RemoteEndPoint = new IPEndPoint(m_GroupAddress, 0);
        }

        public void JoinMulticastGroup(IPAddress localAddress)
        {
            m_UdpClient.JoinMulticastGroup(m_GroupAddress, localAddress);
        }

        public void DropMulticastGroup()
        {
            m_UdpClient.DropMulticastGroup(m_GroupAddress);
        }

        /// <summary>
        /// Blocks until a datagram arrives and overwrites m_RemoteEndPoint with its sender, so
        /// SendersIP is meaningful only after Receive returns.
        /// </summary>
        public byte[] Receive()
        {
            return m_UdpClient.Receive(ref m_RemoteEndPoint);
        }

        public IPAddress SendersIP
        {
            get
            {
                return m_RemoteEndPoint.Address;
            }

        }
    }
}

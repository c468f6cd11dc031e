/*
 * Provides a listening TCP link. Connect binds to the URI's IPv4 host and port and starts
 * accepting clients asynchronously. Each accepted socket is wrapped in a SocketReceiver and kept
 * in mClientsList. SendMessage frames a buffer and writes it to every client, dropping any client
 * whose send fails.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;

namespace NetDataLib
{
    public class TcpServer : TcpTransportation
    {
        /// <summary>
        /// Shared between the accept callback, which adds clients, and SendMessage, which removes
        /// them; both lock the list itself.
        /// </summary>
        private List<SocketReceiver> mClientsList = new List<SocketReceiver>();

        public TcpServer(ByteArrayFromDelegate aByteArrayFromDelegate)
            : base(aByteArrayFromDelegate)
        {
        }

        /// <summary>
        /// Registration happens under the list lock so that it cannot interleave with SendMessage's
        /// walk and removals.
        /// </summary>
        public void CreateNewReceiveConnection(Socket aSocket)
        {
            lock(mClientsList)
            {
                SocketReceiver lNewSocketReceiver = new SocketReceiver(aSocket, this, true);
                Console.WriteLine("TCP client {0}, joined", lNewSocketReceiver.GetSocket().RemoteEndPoint);
                mClientsList.Add(lNewSocketReceiver);
            }
        }

        public void OnConnectRequestFromClient(IAsyncResult aAsyncResult)
        {
            Socket lListenSocket = (Socket)aAsyncResult.AsyncState;
            // Accept is started again after each client joins so the server keeps listening; a
            // failed accept is reported and listening continues while the socket is open.
            try
            {
                CreateNewReceiveConnection(lListenSocket.EndAccept(aAsyncResult));
            }
            catch (ObjectDisposedException)
            {
                // EndAccept throws ObjectDisposedException once the listening socket is closed,
                // and returning here stops the accept loop without starting another accept.
                return;
            }
            catch (Exception e)
            {
                ClientWarningManager.get().reportException(e, "TCP accept failed");
            }
            try
            {
                lListenSocket.BeginAccept(new AsyncCallback(OnConnectRequestFromClient), lListenSocket);
            }
            catch (Exception e)
            {
                ClientWarningManager.get().reportException(e, "TCP accept restart failed");
            }
        }

        /// <summary>
        /// The local address argument is ignored; binding always uses the URI's host.
        /// </summary>
        public override int Connect(System.Uri aUri, IPAddress aEndPoint)
        {
            return Connect(aUri);
        }

        /// <summary>
        /// The host must be an IPv4 literal, because IPAddress.Parse throws on a host name and the
        /// catch turns that into -1. ReuseAddress lets the port be bound again soon after a
        /// previous socket held it, and up to 10 connections may wait to be accepted. The ready
        /// flags are set only after binding, listening and starting the accept loop all succeed.
        /// </summary>
        public override int Connect(System.Uri aUri)
        {
            try
            {
                if (null == mSocket)
                {
                    mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    CloseSocket();
                }

                IPEndPoint lIpEndPoint = new IPEndPoint(IPAddress.Parse(aUri.Host), aUri.Port);
                mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                mSocket.Bind(lIpEndPoint);

                mSocket.Listen(10);
                if (null == mLinkData)
                {
                    mLinkData = new LinkData();
                }
                mLinkData.mName = HostNameInfo.GetBonjourAndAliveDataName().ToLower() + " " + aUri.ToString();
                mLinkData.mUriList = new string[1];
                mLinkData.mUriList[0] = aUri.ToString().Replace(aUri.Host, lIpEndPoint.Address.ToString());
                mSocket.BeginAccept(new AsyncCallback(OnConnectRequestFromClient), mSocket);
                Console.WriteLine("TCP socket bound: " + aUri.ToString());

                mIsReadyToReceive = true;
                mIsReadyToSend = true;

                return 0;
            }
            catch (Exception e)
            {
                ClientWarningManager.get().reportException(e, "Server connect failed!");
            }
            return -1;
        }

        private long SendMessageIfMatchingReceiver(byte[] aBuffer, Uri aUri, Socket aSocket)
        {
            if (!mSocket.Connected)
            {
                return 0;
            }

            if (aUri.ToString().CompareTo(aSocket.RemoteEndPoint.ToString()) != 0)
            {
                return 0;
            }

            if (aUri.ToString().Length != 0)
            {
                return 0;
            }
            long lNoOfBytesSent = 0;
            try
            {
                byte[] lFrameBuffer = SocketReceiver.BuildPacketFrameFromData(aBuffer);
                lNoOfBytesSent = aSocket.Send(lFrameBuffer, lFrameBuffer.Length, SocketFlags.None);
            }
            catch (Exception e)
            {
                ClientWarningManager.get().reportException(e, "TCP send message failed");
            }
            return lNoOfBytesSent;
        }

        /// <summary>
        /// Returns the total bytes sent across all clients, or 0 after reporting when the link is
        /// not ready. A failed client is shut down (errors ignored), closed and removed.
        /// </summary>
        public override long SendMessage(byte[] aBuffer)
        {
            long lNoOfBytesSent = 0;
            if (!IsReadyToSend())
            {
                ClientWarningManager.get().reportError("TCP connection not ready");
                return lNoOfBytesSent;
            }

            lock (mClientsList)
            {
                // The loop runs from the last index down, so RemoveAt(i) never shifts entries that
                // are still to be visited; e.g. with three clients, removing index 1 leaves index
                // 0 next.
                for (int i = mClientsList.Count; i > 0; )
                {
                    --i;
                    Socket lClientSocket = mClientsList[i].GetSocket();
                    try
                    {
                        byte[] lFrameBuffer = SocketReceiver.BuildPacketFrameFromData(aBuffer);
                        if (!lClientSocket.Connected)
                        {
                            throw new Exception("Client disconnected!");
                        }
                        lNoOfBytesSent += lClientSocket.Send(lFrameBuffer);
                    }
                    catch (Exception e)
                    {
                        string endpoint = "(endpoint was null)";
                        if (null != lClientSocket && null != lClientSocket.RemoteEndPoint)
                        {
                            endpoint = lClientSocket.RemoteEndPoint.ToString();
                        }
                        ClientWarningManager.get().reportException(e, "TCP send to client " + endpoint + " failed");
                        if (null != lClientSocket)
                        {
                            try
                            {
                                lClientSocket.Shutdown(SocketShutdown.Both);
                            }
                            catch (Exception)
                            {
                            }
                            lClientSocket.Close();
                        }
                        mClientsList.RemoveAt(i);
                    }
                }
            }
            return lNoOfBytesSent;
        }
    }
}

/*
 * Tracks the TCP connections of the voice conference and sends framed buffers over them.
 * StartSetupSocket binds a listening socket and starts an accept loop, while Connect opens
 * outgoing connections on sockets of their own. Both paths end in CreateNewReceiveConnection,
 * which wraps the socket in a SocketReceiver, adds it to mClientsList and raises ConnectionAdded.
 * The send methods frame each buffer with SocketReceiver.BuildPacketFrameFromData and collect
 * failing clients for CloseClients, which removes them and raises ConnectionLost. Incoming data
 * returns through OnRead, which hands each received buffer to the delegate given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using NetDataLib;
using System.Timers;
using System.Net;
using System.Threading;

namespace VoiceConf
{
    /// <summary>
    /// Passed as the BeginConnect state so OnConnect gets both the new socket and the host text
    /// taken from the Uri.
    /// </summary>
    public class ConnectionState
    {
        public Socket socket;
        public string remoteIP;
    }
    public class TcpManager : TcpTransportation
    {
        /// <summary>
        /// Every event of this type receives only the address part of the remote end point, with
        /// the port cut off at the first colon.
        /// </summary>
        public delegate void ConnectionChangedHandler(string ip);
        public event ConnectionChangedHandler ConnectionLost;
        public event ConnectionChangedHandler ConnectionAdded;
        public event ConnectionChangedHandler ConnectionFailed;
        /// <summary>
        /// Holds every connected SocketReceiver, accepted or outgoing; each access in this class
        /// locks on the list itself, and getClientList returns the live list rather than a copy, so
        /// it can change under a caller that does not also lock on it.
        /// </summary>
        List<SocketReceiver> mClientsList = new List<SocketReceiver>();

        public TcpManager(ByteArrayFromDelegate aByteArrayFromDelegate)
            :base(aByteArrayFromDelegate)
        {
        }

        public List<SocketReceiver> getClientList()
        {
            return mClientsList;
        }

        /// <summary>
        /// Used both for accepted sockets and for outgoing sockets that connected. The client is
        /// added under the lock, and ConnectionAdded is raised after the lock is released.
        /// </summary>
        public void CreateNewReceiveConnection(Socket aSocket)
        {
            SocketReceiver newClient = new SocketReceiver(aSocket, this, true);
            System.Console.WriteLine("TCP client {0}, joined", newClient.GetSocket().RemoteEndPoint);
            lock (mClientsList)
            {
                mClientsList.Add(newClient);
            }

            string ip = aSocket.RemoteEndPoint.ToString();
            if (ip.IndexOf(":") > 0)
            {
                ip = ip.Substring(0, ip.IndexOf(":"));
            }
            if (ConnectionAdded != null)
            {
                ConnectionAdded(ip);
            }
        }

        public void OnConnectRequestFromClient(IAsyncResult aAsyncResult)
        {
            Socket sock = (Socket)aAsyncResult.AsyncState;
            // The next accept is started only after this one is handled, so one accept is pending
            // at a time. If the listening socket is closed, no further accept is posted.
            try
            {
                // EndAccept returns the new connected socket, while sock stays the listener that
                // was passed in as the state.
                CreateNewReceiveConnection(sock.EndAccept(aAsyncResult));
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (Exception e)
            {
                // Any other accept failure is only reported, and control falls through so that the
                // next BeginAccept is still posted.
                ClientWarningManager.get().reportException(e, "Accept of TCP client failed: " + e.Message);
            }
            try
            {
                sock.BeginAccept(OnConnectRequestFromClient, sock);
            }
            catch (Exception e)
            {
                ClientWarningManager.get().reportException(e, "TCP accept could not be restarted: " + e.Message);
            }
        }

        /// <summary>
        /// Completion callback of the BeginConnect in Connect. Success is decided only by
        /// socket.Connected; on failure ConnectionFailed gets the host text from the Uri, not a
        /// parsed address.
        /// </summary>
        public override void OnConnect(IAsyncResult aAsyncResult)
        {
            ConnectionState state = (ConnectionState) aAsyncResult.AsyncState;
            Socket socket = state.socket;
            string ip = state.remoteIP;
            try
            {                
                if(socket.Connected)
                {
                    CreateNewReceiveConnection(socket);
                }
                else
                {
                    ClientWarningManager.get().reportTrace ("Unable to connect to remote server");
                    if(ConnectionFailed != null)
                    {
                        ConnectionFailed(ip);
                    }
                }
                    
            }
            catch (Exception e)
            {
                ClientWarningManager.get().reportException(e,"Unexpected error during connect to server!: " + e.Message);
            }
        }

        public override int Connect(Uri aUri)
        {            
            return Connect(aUri, new IPAddress(0));
        }

        /// <summary>
        /// Outgoing connect on a socket of its own (mSocket stays the listener). Returns 0 once the
        /// connect is started; OnConnect adds the connection or raises ConnectionFailed.
        /// </summary>
        public override int Connect(Uri aUri, IPAddress aLocalEndpoint)
        {
            try
            {
                ConnectionState state = new ConnectionState();
                state.remoteIP = aUri.Host;
                state.socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Port 0 lets the operating system choose a free local port.
                state.socket.Bind(new IPEndPoint(aLocalEndpoint, 0));
                // IPAddress.Parse needs a literal address, so a host name in the Uri throws here;
                // the exception is reported and -1 is returned.
                state.socket.BeginConnect(new IPEndPoint(IPAddress.Parse(aUri.Host), aUri.Port), OnConnect, state);
                return 0;
            }
            catch (Exception e)
            {
                ClientWarningManager.get().reportException(e, "Client connect failed!: " + e.Message);
            }
            return -1;
        }

        /// <summary>
        /// Turns mSocket into the listener at the host and port of aUri and sets the ready flags.
        /// Returns 0 on success, or -1 after reporting an exception from any step.
        /// </summary>
        public int StartSetupSocket(Uri aUri)
        {
            try
            {
                if (mSocket == null)
                {
                    mSocket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork,
                                                    System.Net.Sockets.SocketType.Stream,
                                                    System.Net.Sockets.ProtocolType.Tcp);
                }
                else
                {
                    // An existing mSocket is handed to CloseSocket first and then bound again
                    // below.
                    CloseSocket();
                }
                System.Net.IPEndPoint ep = new System.Net.IPEndPoint(IPAddress.Parse(aUri.Host), aUri.Port);

                // ReuseAddress allows binding the port while an earlier socket on it is still
                // lingering; Listen(10) allows up to 10 pending connections.
                mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                mSocket.Bind(ep);
                mSocket.Listen(10);

                // Start listening for connections
                if (mLinkData == null)
                {
                    mLinkData = new LinkData();
                    // Build a link to send back
                }

                // mLinkData is reused across calls, so its name and single URI are overwritten on
                // every setup.
                mLinkData.mName = VoiceManager.sGet().getLocalMachineName() + " " + aUri.ToString();
                mLinkData.mUriList = new string[1];
                // The host text is replaced by the string form of the parsed address.
                mLinkData.mUriList[0] = aUri.ToString().Replace(aUri.Host, ep.Address.ToString());

                // Posts the first accept; OnConnectRequestFromClient posts each one after it.
                mSocket.BeginAccept(OnConnectRequestFromClient, mSocket);

                System.Console.WriteLine("TCP socket bound: " + aUri.ToString());
                // The ready flags are set only after bind, listen and the first accept have
                // succeeded, so on an exception they keep their earlier values.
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

        /// <summary>
        /// Sends the framed buffer only to the first client whose address matches aIP by CompareTo,
        /// then stops searching. The return value is the framed length handed to BeginSend, not a
        /// count of bytes confirmed sent. Failing clients are collected and closed after the loop,
        /// because removing them from mClientsList inside the foreach would break the enumeration.
        /// </summary>
        long SendMessage(byte[] aBuffer, string aIP)
        {
            List<SocketReceiver> closeSocketList = new List<SocketReceiver>();
            long bytecount = 0;

            if (!IsReadyToSend())
            {
                ClientWarningManager.get().reportError("TCP connection not ready");
                return bytecount;
            }


            lock (mClientsList)
            {
                foreach (SocketReceiver client in mClientsList)
                {
                    Socket sock = client.GetSocket();

                    // A socket whose peer has gone may have no remote end point any more (Mono
                    // returns null or throws); it is closed below like any other disconnected client.
                    EndPoint remote = null;
                    try { remote = sock.RemoteEndPoint; } catch (SocketException) { }
                    if (remote == null)
                    {
                        closeSocketList.Add(client);
                        continue;
                    }
                    string ip = remote.ToString();
                    if (ip.IndexOf(":") > 0)
                    {
                        ip = ip.Substring(0, ip.IndexOf(":"));
                    }

                    if (aIP.CompareTo(ip) == 0)
                    {
                        try
                        {
                            // The frame is built only for the matching client, so a loop with no
                            // match builds no frame.
                            byte[] bufferToSend = SocketReceiver.BuildPacketFrameFromData(aBuffer);
                            sock.BeginSend(bufferToSend, 0, bufferToSend.Length, SocketFlags.None,
                                Async_Send_Callback, client); 
                            bytecount += bufferToSend.Length;
                        }
                        catch (Exception)
                        {
                            closeSocketList.Add(client);
                        }
                        break;
                    }
                }
            }  // end lock

            CloseClients(closeSocketList);

            return bytecount;
        }


        public override long SendMessage(byte[] aBuffer)
        {
            List<SocketReceiver> closeSocketList = new List<SocketReceiver>();
            long bytecount = 0;

            if (!IsReadyToSend())
            {
                ClientWarningManager.get().reportError("TCP connection not ready");
                return bytecount;
            }

            lock (mClientsList)
            {
                string lastIPSent = "";

                for(int i = mClientsList.Count; i > 0; i--)
                {
                    SocketReceiver client = mClientsList[i - 1];
                    Socket sock = client.GetSocket();

                    // A socket whose peer has gone may have no remote end point any more (Mono
                    // returns null or throws); it is closed below like any other disconnected client.
                    EndPoint remote = null;
                    try { remote = sock.RemoteEndPoint; } catch (SocketException) { }
                    if (remote == null)
                    {
                        // A client with no end point does not change lastIPSent, so the client
                        // after it is still compared with the last address sent to.
                        closeSocketList.Add(client);
                        continue;
                    }
                    string ip = remote.ToString();
                    if (ip.IndexOf(":") > 0)
                    {
                        ip = ip.Substring(0, ip.IndexOf(":"));
                    }

                    //Some phones use before client port, some use wifi client port, if not handled, client may receive the audio packet twice from each end that is connected over Wifi. 
                    if (!lastIPSent.Equals(ip, StringComparison.OrdinalIgnoreCase))
                    {
                        lastIPSent = ip;
                        {
                            try
                            {
                                byte[] bufferToSend = SocketReceiver.BuildPacketFrameFromData(aBuffer);
                                if (!sock.Connected)
                                {
                                    // Throwing here routes a disconnected socket into the same
                                    // catch that queues it for closing.
                                    throw new Exception("Client disconnected!");
                                }
                                sock.BeginSend(bufferToSend, 0, bufferToSend.Length, SocketFlags.None,
                                    Async_Send_Callback, client);
                                bytecount += bufferToSend.Length;
                            }
                            catch (Exception)
                            {
                                closeSocketList.Add(client);
                            }
                        }
                    }
                }
            }  // end lock

            CloseClients(closeSocketList);

            return bytecount;
        }

        /// <summary>
        /// Blocking variant that sends to every client, with no address check and no duplicate
        /// filter. The result sums the byte counts that Socket.Send reports. The lock is held for
        /// every send, so other sends and closes wait until all clients have been written.
        /// </summary>
        public long SendMessageSync(byte[] aBuffer)
        {
            List<SocketReceiver> closeSocketList = new List<SocketReceiver>();
            long bytecount = 0;

            if (!IsReadyToSend())
            {
                ClientWarningManager.get().reportError("TCP connection not ready");
                return bytecount;
            }

            lock (mClientsList)
            {
                for (int i = mClientsList.Count; i > 0; i--)
                {
                    SocketReceiver client = mClientsList[i - 1];
                    Socket sock = client.GetSocket();
                    try
                    {
                        byte[] bufferToSend = SocketReceiver.BuildPacketFrameFromData(aBuffer);
                        if (!sock.Connected)
                        {
                            throw new Exception("Client disconnected!");
                        }
                        bytecount += sock.Send(bufferToSend);
                    }
                    catch (Exception)
                    {
                        closeSocketList.Add(client);
                    }
                }
            }  // end lock

            CloseClients(closeSocketList);

            return bytecount;
        }

        /// <summary>
        /// Completion of each BeginSend. EndSend is called only if the socket still reports
        /// Connected; any error code other than Success, or a disconnected socket, closes that
        /// client.
        /// </summary>
        void Async_Send_Callback(IAsyncResult result)
        {
            SocketReceiver client = (SocketReceiver)result.AsyncState;
            Socket sock = client.GetSocket();
            if(sock.Connected)
            {
                SocketError errCode;
    		    sock.EndSend(result, out errCode);
    	        if (errCode == SocketError.Success)
    		        return;
            }

            List<SocketReceiver> clientList = new List<SocketReceiver>();
			clientList.Add(client);
			CloseClients(clientList);
        }

        /// <summary>
        /// Closes the first matching client that is still connected, comparing addresses without
        /// regard to case. It removes that client, raises ConnectionLost while still holding the
        /// lock and returns true. Returning right after Remove keeps the foreach from going on over
        /// a changed list. A matching client that is not connected is skipped and stays in the
        /// list. Any exception, including one from reading RemoteEndPoint, gives false.
        /// </summary>
        public bool CloseClientIP(string clientIP)
        {
            lock (mClientsList)
            {
                try
                {
                    foreach (SocketReceiver client in mClientsList)
                    {
                        Socket sock = client.GetSocket();
                        string ip = sock.RemoteEndPoint.ToString();
                        if (ip.IndexOf(":") > 0)
                        {
                            ip = ip.Substring(0, ip.IndexOf(":"));
                        }
                        if (ip.Equals(clientIP, StringComparison.OrdinalIgnoreCase))
                        {
                            if (sock.Connected)
                            {
                                try
                                {
                                    sock.Shutdown(SocketShutdown.Both);
                                    sock.Close();
                                    mClientsList.Remove(client);
                                    if (ConnectionLost != null)
                                    {
                                        ConnectionLost(clientIP);
                                    }
                                    return true;
                                }
                                catch (Exception e)
                                {
                                    e.Message.ToString();
                                    return false;
                                }
                            }
                        }
                    }
                    return false;
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                    return false;
                }
            }
        }

        /// <summary>
        /// Each client is shut down if still connected and always removed from mClientsList. The
        /// address is read before closing because it is needed for the event. ConnectionLost is
        /// raised after the lock is released, once per address collected. A client whose end point
        /// cannot be read is still removed but raises no event.
        /// </summary>
        void CloseClients(List<SocketReceiver> clients)
        {
            if (clients.Count == 0)
                return;
            List<string> CallBacDeleteIp = new List<string>();
            lock (mClientsList)
            {
                foreach (SocketReceiver client in clients)
                {
                    Socket sock = client.GetSocket();
                    try
                    {
                        string ip = sock.RemoteEndPoint.ToString();
                        if (ip.IndexOf(":") > 0)
                        {
                            ip = ip.Substring(0, ip.IndexOf(":"));
                        }
                        CallBacDeleteIp.Add(ip);
                        // The same message is reported whichever send path queued the client.
                        ClientWarningManager.get().reportException("TCP send to client " + sock.RemoteEndPoint.ToString() + " failed");
                    }
                    catch (Exception)
                    {
                        ClientWarningManager.get().reportException("Error closing (no remote endpoint in socket)");
                    }
                    finally
                    {
                        if (sock.Connected)
                        {
                            try
                            {
                                sock.Shutdown(SocketShutdown.Both);
                                sock.Close();
                            }
                            catch { }
                        }
                        mClientsList.Remove(client);
                    }
                }
            }

            if (ConnectionLost != null)
            {
                foreach (string ip in CallBacDeleteIp)
                {
                    ConnectionLost(ip);
                }
            }
        }

        /// <summary>
        /// Receive callback for a SocketReceiver. It passes each buffer returned by GetReceivedData
        /// to the delegate and keeps calling while the remaining count is not zero; a null buffer
        /// ends the loop. If the socket is still connected, SetupReceiveDataCallback posts the next
        /// read. If it is disconnected, or the delegate is null, no further read is posted for this
        /// receiver.
        /// </summary>
        override public void OnRead(IAsyncResult aAsyncResult)
        {
            SocketReceiver lReceiver = (SocketReceiver)aAsyncResult.AsyncState;
            int DataRemainin;
        
            if (mByteArrayFromDelegate != null)
            {
                Int64 lbuffercounter = 0;

                do {

                    byte[] recBuffer = lReceiver.GetReceivedData(aAsyncResult, out DataRemainin); //second value out of received frame - number of remaining bytes not yet received from frame

                    if (recBuffer == null)
                    {
                        // the read Failed we have to wait for new packets
                        break;
                    }

                    lbuffercounter = lbuffercounter + recBuffer.Length;

                    // Call delegate with received buffer
                    mByteArrayFromDelegate(recBuffer, lReceiver.GetSocket().LocalEndPoint, lReceiver.GetSocket().RemoteEndPoint);

                } while (DataRemainin != 0);

                // See if we still are connected        		
	    	    if (lReceiver.GetSocket().Connected == true)
	    	    {
                    // On a zero total, the receiver is put into mServerList and mTimer is set to
                    // fire once after 1000 ms. If the receiver is already in that list, the method
                    // returns without posting another read.
                    if (lbuffercounter <= 0) //0 bytes received = connection closed
                    {
                        bool cAlreadyExist = false;
                        lock (mServerList)
                        {
                            if (mServerList.Contains(lReceiver))
                            {
                                cAlreadyExist = true;
                            }
                            else
                            {
                                mServerList.Add(lReceiver);
                                if (mServerList.Count >= 1)
                                {
                                    if (mTimer != null)
                                    {
                                        mTimer.Change(1000, Timeout.Infinite);
                                    }
                                }
                            }
                        }
                        if (cAlreadyExist == true)
                        {
                            return;
                        }
                    }
        		    // Successfully read a block of bytes
        		    // Setup to receive more data		
                    lReceiver.SetupReceiveDataCallback(DataRemainin);
	    	    }	
            }
        }
    }
}

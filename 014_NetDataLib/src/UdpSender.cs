/*
 * Sends UDP data through one or more sockets held in mMultiSockets, each keyed by an endpoint.
 * Connect records link data from the URI and calls CreateMultiSockets. That method picks one of
 * three modes: a single limited-broadcast socket, a single directed socket, or one socket per IPv4
 * address of each adapter that is up, used for multicast or subnet broadcast. SendMessage and
 * SendLegacyMessage frame the buffer, split it into chunks of at most mMaxPacketSize bytes, and
 * send each chunk through the stored sockets. CloseSocket shuts the sockets down and empties the
 * dictionary. SetIsLinkBoxConnection switches SendMessage to raw sends to one recorded endpoint.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;
using System.Net.NetworkInformation;
using System.Configuration;


namespace NetDataLib
{
    public class UdpSender : UdpTransportation
    {
        /// <summary>
        /// This is the target of multicast sends and of ReCreateMultiSockets. CreateMultiSockets
        /// sets it from the URI host and port, so it stays null until a Connect has reached that
        /// point.
        /// </summary>
        private IPEndPoint mHostingMulticastIpEp;

        /// <summary>
        /// In broadcast and directed modes the key is the destination itself. In per-adapter
        /// multicast mode the key only keeps entries distinct, and sends go to
        /// mHostingMulticastIpEp instead.
        /// </summary>
        private Dictionary<IPEndPoint, Socket> mMultiSockets = new Dictionary<IPEndPoint, Socket>();

        /// <summary>
        /// When true, SendMessage wraps data in a frame and sends through every socket.
        /// SetIsLinkBoxConnection clears it, which switches SendMessage to raw sends to one
        /// endpoint.
        /// </summary>
        private bool mAddFrameHeader = true;

        public UdpSender()
            : base(null)
        {
        }

        private bool mUseLocalBroadcast;
        private List<string> ipFilter = new List<string>();

        /// <summary>
        /// CreateMultiSockets reads this flag, so set it before Connect. It chooses the single
        /// broadcast socket over the other modes.
        /// </summary>
        public bool UseLocalBroadcast
        {
            get { return mUseLocalBroadcast; }
            set { mUseLocalBroadcast = value; }
        }

        /// <summary>
        /// The local address argument is ignored, and sockets are set up by the one-argument
        /// overload.
        /// </summary>
        public override int Connect(Uri aUri, IPAddress aEndPoint)
        {
            return Connect(aUri);
        }

        /// <summary>
        /// Returns 0 once the sockets are built, or -1 if anything throws. That includes a URI host
        /// that is not a literal IP address, because IPAddress.Parse rejects host names.
        /// </summary>
        public override int Connect(Uri aUri)
        {
            try
            {
                if (mLinkData == null)
                {
                    mLinkData = new LinkData();
                }

                // The link name combines the lower-cased host name data with the full URI text.
                mLinkData.mName = HostNameInfo.GetBonjourAndAliveDataName().ToLower() + " " + aUri.ToString();
                
                mLinkData.mUriList = new string[1];
                mLinkData.mUriList[0] = aUri.ToString();

                // Closes sockets from a previous connect. CreateMultiSockets calls CloseSocket
                // again, which then finds no ready flag set and returns 1 without doing anything.
                CloseSocket();

                CreateMultiSockets(aUri);

                System.Console.WriteLine("UDP send socket bound: " + aUri.ToString());

                mIsReadyToSend = true;

                return 0;
            }
            catch (System.Exception e)
            {
                ClientWarningManager.get().reportException(e, "Unexpected error when binding UDP socket");

            }
            return -1;
        }

        /// <summary>
        /// Rebuilds the sockets for the last target and needs a prior Connect. Unlike Connect, it
        /// lets exceptions reach the caller.
        /// </summary>
        public void ReCreateMultiSockets()
        {
            this.CreateMultiSockets(new Uri("udp://" + mHostingMulticastIpEp.ToString()));
        }

        private void CreateMultiSockets(Uri aUri)
        {
            // firstEntireSuccess turns false if any adapter fails. successfullyCreatedSocket is
            // reset in the per-adapter branch and turns true once any socket is fully set up.
            bool firstEntireSuccess = true;
            bool successfullyCreatedSocket = true;
            CloseSocket();
            mMultiSockets = new Dictionary<IPEndPoint, Socket>();

            // get a list of all local adapters
            NetworkInterface[] allNetworkInterfaces =
                NetworkInterface.GetAllNetworkInterfaces();

            // These are parallel lists filled in the same order, one IPv4 address and its mask per
            // entry, taken from each interface that is up.
            List<IPAddress> allIpAddresses = new List<IPAddress>();
            List<IPAddress> allIpMask = new List<IPAddress>();
            foreach (NetworkInterface ni in allNetworkInterfaces)
            {
                if (ni.OperationalStatus != OperationalStatus.Up) continue;
                // for each adapters find IPv4 adapters and add to the List of IPAdress

                foreach (UnicastIPAddressInformation uni in ni.GetIPProperties().UnicastAddresses)
                {
                    // verify that this is an IPv4 address
                    if (uni.Address.AddressFamily != AddressFamily.InterNetwork)
                        continue;

                    allIpAddresses.Add(uni.Address);
                    allIpMask.Add(uni.IPv4Mask);
                }
            }
                       
            // Runs on the raw host string before the UseDirectedUDP and UseMulticastUDP checks
            // below.
            this.ResolveUDPAddressType(aUri.Host);

            // The host must be a literal IPv4 address. The endpoint built from it is what
            // ReCreateMultiSockets and SetIsLinkBoxConnection read later.
            IPAddress multicastAddress = IPAddress.Parse(aUri.Host);
            this.mHostingMulticastIpEp = new IPEndPoint(multicastAddress, aUri.Port);
            int i = 0;

            //Configure sockets
            #region Initialize Sockets

            if (this.UseLocalBroadcast)
            {
                // for a local broadcast, we only need one socket - create it 
                mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram,
                                           ProtocolType.Udp);

                mSocket.Ttl = 0; //TimeToLive 0 = limited to Localhost  
                mSocket.EnableBroadcast = true;

                // ENable broadcast rather then multicast
                IPAddress bcAddress = IPAddress.Parse(aUri.Host.ToString());
                if (bcAddress.ToString() != IPAddress.Broadcast.ToString())
                {
                    throw new System.ApplicationException("Error: the Uri of the local broadcast address" +
                        " should be IPAddress.Broadcast");
                }

                IPEndPoint localEP = new IPEndPoint(bcAddress, aUri.Port);
                // The single socket is keyed by the limited-broadcast endpoint, and SendMessage
                // uses that key as the destination.
                this.mMultiSockets.Add(localEP, mSocket);
            }
            else if (this.UseDirectedUDP)
            {
                // for a directed UDP packets, we only need one socket - create it 
                this.mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram,
                                           ProtocolType.Udp);
                // The destination is the URI host and port. The socket is not bound, so the system
                // picks the local address and port on the first send.
                IPEndPoint ipEP = new IPEndPoint(System.Net.IPAddress.Parse(aUri.Host.ToString()), aUri.Port);
                this.mMultiSockets.Add(ipEP, mSocket);
            }
            else
            {
                // Stays false unless at least one adapter completes setup, so the value stored in
                // mIsReadyToSend at the end shows whether any socket exists.
                successfullyCreatedSocket = false;
                foreach (IPAddress ipa in allIpAddresses)
                {
                    try
                    {
                        mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram,
                                                   ProtocolType.Udp);

                        // create a local endpoint, use the adapter address for multicast
                        // and IPAddress.Any for broadcast.

                        IPAddress localAddress;
                        // Binding to the adapter address makes the group membership added below
                        // apply to that interface.
                        if (this.UseMulticastUDP)
                        {
                            localAddress = ipa;
                        }
                        else
                        {
                            localAddress = IPAddress.Any;
                        }

                        // Port 0 lets the system choose a free local port for each socket.
                        IPEndPoint localEP = new IPEndPoint(localAddress, 0);

                        byte[] MaskBytes = null;

                        if (null != allIpMask[i])
                        {
                            MaskBytes = allIpMask[i].GetAddressBytes();
                        }
                        else
                        {
                            if (allIpAddresses.Count > 1 && localEP.Address == IPAddress.Loopback) continue;
                            MaskBytes = IPAddress.Parse("255.255.255.0").GetAddressBytes();//255.255.255.0
                        }

                        byte[] addressbyte = ipa.GetAddressBytes();
                        IPEndPoint broadcastendpoint;
                        for (int c = 0; c < MaskBytes.Length; c++)
                        {
                            //invert the mask and OR it with the address to get the broadcast address
                            MaskBytes[c] = (byte)(((byte)~MaskBytes[c]) | addressbyte[c]);
                        }
                        broadcastendpoint = new IPEndPoint(new IPAddress(MaskBytes), aUri.Port);


                        // i advances only for addresses that reach this point. It indexes
                        // allIpMask on the next pass and builds the multicast dictionary key
                        // below.
                        i++;

                        // ReuseAddress is set before Bind, which is where it takes effect.
                        mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                        if (!this.UseMulticastUDP)
                        {
                            // Sending to a broadcast address needs the Broadcast option.
                            mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                        }

                        mSocket.Bind(localEP);

                        if (this.UseMulticastUDP)
                        {
                            // if we are planning to receive on this socket, we need to add the
                            // multicast address
                            MulticastOption mo1 = new MulticastOption(multicastAddress, localAddress);
                            mSocket.SetSocketOption(SocketOptionLevel.IP,
                                SocketOptionName.AddMembership, mo1);

                            // gives ability to any client to access devices within 
                            // the given number of routers where 0=localhost only, 1=subnet
                            int TimeToLive = 2;
                            // TryParse writes 0 on failure, so the default of 2 is restored when
                            // the MulticastTimeToLive app setting is missing or not a number.
                            if (!Int32.TryParse(ConfigurationManager.AppSettings["MulticastTimeToLive"],
                                out TimeToLive))
                            {
                                TimeToLive = 2;
                            }
                            mSocket.SetSocketOption(SocketOptionLevel.IP,
                                SocketOptionName.MulticastTimeToLive, TimeToLive);
                            // The key is an address built from the counter i, not a real endpoint.
                            // It only keeps one entry per adapter, because multicast sends go to
                            // mHostingMulticastIpEp. An existing key has its socket replaced.
                            IPEndPoint localIp = new IPEndPoint(new IPAddress(i), aUri.Port);
                            if (this.mMultiSockets.ContainsKey(localIp))
                            {
                                this.mMultiSockets[localIp] = mSocket;
                            }
                            else
                            {
                                this.mMultiSockets.Add(localIp, mSocket);
                            } 
                        }
                        else 
                        {
                            // Two adapters on the same subnet produce the same broadcast endpoint.
                            // Only the first socket is stored and used for sending.
                            if (!this.mMultiSockets.ContainsKey(broadcastendpoint))
                            {
                                this.mMultiSockets.Add(broadcastendpoint, mSocket);
                            }
                        }
                        // Reached only after Bind and the socket options succeed for this adapter.
                        successfullyCreatedSocket = true;
                    }
                    catch (System.Exception e)
                    {
                        // A failing adapter is logged and skipped, so the remaining adapters still
                        // get sockets.
                        ClientWarningManager.get().reportTrace(
                            "Failed creating multicast socket(s). Exception: " + e.Message);
                        firstEntireSuccess = false;
                        continue;
                    }
                }
            }

            #endregion Initialize Sockets

            // In broadcast and directed modes successfullyCreatedSocket stays true.
            // mIsUsingAllNICs is false if any adapter threw.
            mIsReadyToSend = successfullyCreatedSocket;
            mIsUsingAllNICs = firstEntireSuccess;
        }

        /// <summary>
        /// Sends the buffer in the legacy frame format through every stored socket. It throws when
        /// not ready, but any error during sending is swallowed and returns 0. That includes a zero
        /// mMaxPacketSize, whose division throws.
        /// </summary>
        public long SendLegacyMessage(byte[] aBuffer)
        {
            if (!this.IsReadyToSend())
            {
                throw new Exception("UDP connection not ready");
            }

            try
            {

                // build the data frame and send to client
                byte[] msg = SocketReceiver.BuildLegacyPacketFrameFromData(aBuffer);

                // The packet count is the ceiling of length over mMaxPacketSize. For 2500 bytes
                // and a size of 1000, there are 2 full packets plus one of 500, at offsets 0, 1000
                // and 2000.
                int lastPacketSize = msg.Length % this.mMaxPacketSize;
                int numPackets = msg.Length / this.mMaxPacketSize;

                // because of integer rounding above we may have partial packet
                // so increment the numPackets if needed
                if (0 < lastPacketSize)
                {
                    numPackets++;
                }

                int bytesSent = 0;

                // iterate through each local endpoint bound to a socket
                // send messages from this socket/endpoint pair
                foreach (KeyValuePair<IPEndPoint, Socket> pair in this.mMultiSockets)
                {
                    Socket multicastSentSocket = pair.Value;

                    // if we are running in multicast mode (for legacy) then we have one
                    // multicast unit to pair with multiple local keys for the unit
                    // if we are running directed IP, then we need to pair unit to local
                    IPEndPoint unitEP = (this.UseMulticastUDP) ? this.mHostingMulticastIpEp : pair.Key;

                    // Reset for each socket, so the returned value is the byte count of the last
                    // socket enumerated, not a total.
                    bytesSent = 0;

                    // send each packet
                    for (int i = 1; i <= numPackets; i++)
                    {
                        int nOffset = (i - 1) * this.mMaxPacketSize;
                        int nSize = this.mMaxPacketSize;
                        if (i == numPackets && 0 != lastPacketSize)
                            nSize = lastPacketSize;

                        int nSent = multicastSentSocket.SendTo(msg, nOffset, nSize,
                            SocketFlags.None, unitEP);

                        bytesSent += nSent;
                    }
                }

                return bytesSent;
            }
            catch (System.IO.IOException)
            {
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Works like SendLegacyMessage with the current frame format, unless framing is off, in
        /// which case the buffer is sent as it is.
        /// </summary>
        public override long SendMessage(byte[] aBuffer)
        {
            if (!this.IsReadyToSend())
            {
                throw new Exception("UDP connection not ready");
            }

            try
            {
                byte[] msg;
                if (mAddFrameHeader)
                {
                    // build the data frame and send to client
                    msg = SocketReceiver.BuildPacketFrameFromData(aBuffer);
                }
                else
                {
                    msg = aBuffer;
                }

                // Same ceiling split as SendLegacyMessage: with mMaxPacketSize 1000, a 1000-byte
                // message is one packet, and a 1001-byte message is two, the second holding 1
                // byte.
                int lastPacketSize = msg.Length % this.mMaxPacketSize;
                int numPackets = msg.Length / this.mMaxPacketSize;

                // because of integer rounding above we may have partial packet
                // so increment the numPackets if needed
                if (0 < lastPacketSize)
                {
                    numPackets++;
                }

                int bytesSent = 0;

                // iterate through each local endpoint bound to a socket
                // send messages from this socket/endpoint pair
                foreach (KeyValuePair<IPEndPoint, Socket> pair in this.mMultiSockets)
                {
                    // A failure on one socket is logged and the loop moves on to the next, so one
                    // bad socket does not stop the others.
                    try
                    {
                        Socket multicastSentSocket = pair.Value;

                        // if we are running in multicast mode (for legacy) then we have one
                        // multicast unit to pair with multiple local keys for the unit
                        // if we are running directed IP, then we need to pair unit to local
                        IPEndPoint unitEP = (this.UseMulticastUDP) ? this.mHostingMulticastIpEp : pair.Key;
                        // With framing on, every socket sends. After SetIsLinkBoxConnection, only
                        // the pair whose destination string equals mLinkBoxUri sends. In multicast
                        // mode every pair matches, because all pairs send to the same endpoint.
                        if (mAddFrameHeader || mLinkBoxUri == unitEP.ToString())
                        {
                            // Destinations added through AddToIpFilter are skipped, compared as
                            // address:port strings.
                            if (!ipFilter.Contains(unitEP.ToString()))
                            {
                                // Reset only when a socket actually sends, so the result is the
                                // count from the last socket that sent, or 0 if none did.
                                bytesSent = 0;

                                // send each packet
                                for (int i = 1; i <= numPackets; i++)
                                {
                                    int nOffset = (i - 1) * this.mMaxPacketSize;
                                    int nSize = this.mMaxPacketSize;
                                    if (i == numPackets && 0 != lastPacketSize)
                                        nSize = lastPacketSize;

                                    int nSent = multicastSentSocket.SendTo(msg, nOffset, nSize,
                                        SocketFlags.None, unitEP);

                                    bytesSent += nSent;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ClientWarningManager.get().addDataToLocalLog("Send message to client failed with message: " + e.Message);
                    }
                }

                return bytesSent;
            }
            catch (System.IO.IOException)
            {
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Returns 0 after closing, 1 when neither ready flag was set and nothing was closed, or -1
        /// if a shutdown or close throws.
        /// </summary>
        public override int CloseSocket()
        {
            try
            {
                if (this.IsReadyToSend() || this.IsReadyToReceive())
                {
                    // The flags are cleared before the sockets close, so a failure partway still
                    // leaves the sender marked not ready.
                    mIsReadyToSend = false;
                    mIsReadyToReceive = false;

                    // iterate through multiSockets and close each socket
                    foreach (KeyValuePair<IPEndPoint, Socket> pair in this.mMultiSockets)
                    {
                        Socket closeSocket = pair.Value;

                        closeSocket.Shutdown(SocketShutdown.Both);
                        closeSocket.Close();
                    }

                    // Clearing the dictionary keeps later sends from using closed sockets.
                    this.mMultiSockets.Clear();

                    return 0;
                }
                return 1;
            }
            catch (System.Exception e)
            {
                ClientWarningManager.get().reportException(e, "Unexpected error when closing UDP socket");
            }
            return -1;
        }

        /// <summary>
        /// Needs mHostingMulticastIpEp from a prior Connect. It turns off framing, forces the ready
        /// flag, and records the target endpoint string that SendMessage compares against.
        /// </summary>
        internal void SetIsLinkBoxConnection()
        {
            this.mAddFrameHeader = false;
            mIsReadyToSend = true;
            this.mLinkBoxUri = this.mHostingMulticastIpEp.ToString();
        }

        /// <summary>
        /// Returns the endpoint string recorded by SetIsLinkBoxConnection, in address:port form.
        /// </summary>
        public string GetLinkBoxUri()
        {
            return mLinkBoxUri;
        }

        /// <summary>
        /// Adds an address:port string once and ignores duplicates. Only SendMessage applies the
        /// filter.
        /// </summary>
        public void AddToIpFilter(string uri)
        {
            if (!ipFilter.Contains(uri))
            {
                ipFilter.Add(uri);
            }
        }
    }
}

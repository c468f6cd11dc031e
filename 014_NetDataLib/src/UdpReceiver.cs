/**
 * @file UdpReceiver extends the UdpTransportation class to provide the additional features required for receiving multicast UDP transport protocols.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace NetDataLib
{
  /**
   * Class UdpReceiver extends UdpTransportation, and is specialized to receive UDP messages on a multicast address, and also on the local machines address.
   */
  public class UdpReceiver : UdpTransportation
  {
    private SocketReceiver mSocketReceiver; //!< Socket receiver that is used to receive
    /**
     * Constuctor, specifies the callback method that will be invoked when incoming theData has been received
     * @param aByteArrayFromDelegate the delegate method that will be called when incoming data has been received
     */
    public UdpReceiver (ByteArrayFromDelegate aByteArrayFromDelegate)
      : base (aByteArrayFromDelegate)
    {
    }

    /**
     * This is the multicast receiver implementation of the Connect method to bind incoming socket from the supplied URI.
     * Using a listener port specified in the supplied URI, our UDP socket named mSocket is bound and set to listen for connections to the IPAddress.Any.
     * @param aUri the URI of the multicast address, this URI also specifies the listening port
     */
    public override int Connect (Uri aUri) // Multicast
    {
      // Connect with a zero address; the overload below never reads aLocalAddress and always binds
      // to IPAddress.Any on the URI port.
      return Connect(aUri, new IPAddress(0));
    }


    /**
     * This is the multicast receiver implementation of the Connect method to bind incoming socket from the supplied URI. This method enables us to specify the local address and to bind to.
     * Using a listener port specified in the supplied URI, our UDP socket named mSocket is bound and set to listen for connections to the IPAddress.Any.
     * @param aUri the URI of the multicast address, this URI also specifies the listening port
     * @param aLocalAddress the local address to bind to
     */
    public override int Connect(Uri aUri, IPAddress aLocalAddress) // Multicast
    {
      try
      {
        // Fork by address family
        ResolveUDPAddressType(aUri.Host);

        // A fresh LinkData replaces any earlier one on each Connect, so its name and URI list
        // always describe the latest URI.
        this.mLinkData = new LinkData();

        // Start with hostname, prefixed with system name and suffixed with uri host
        this.mLinkData.mName = HostNameInfo.GetBonjourAndAliveDataName().ToLower() + " " + aUri.ToString();
        // A single-element list holding the full URI text, the same text that ends the name above.
        this.mLinkData.mUriList = new string[1];
        this.mLinkData.mUriList[0] = aUri.ToString();

        // An existing socket is kept and reused; a new one is only made when none is held.
        if (mSocket == null)
        { // Instanciate a socket for receiving only if no socket exists.
          mSocket = new Socket (AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        }

        // Close before re-bind
        CloseSocket ();

        // Bind listening socket for incoming broadcast
        EndPoint localEndPoint = new IPEndPoint (IPAddress.Any, aUri.Port);

        // According to: http://www.americanwebhost.net/kb/20/why-does-bind-reuseaddr-work-the-way-it-does
        // Using "Allow multiple bindings to the same port" SetSocketOption you can for instance cluster each TcpListener in the same machine to the same TCP port. According to the information here, utilizing this flag makes it difficult or impossible to secure a particular port on that address.
        // Using SO_EXCLUSIVEADDRUSE on a long-term port should generally be sufficient to secure that port for use by that socket and guarantee that it will be guarded against vulnerabilities in future operating system versions.
        // When we have more than 1 NIC giving -------
        // IPv6 Address. . . . . . . . . . . : fe80::942d:fb61:9be2:990e%12
        // IPv4 Address. . . . . . . . . . . : 169.254.9.14(Preferred)
        // ----------------
        // I want to use the IPv4 address - not the IPv6.
        mSocket.SetSocketOption (SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
        // ReuseAddress has to be set before Bind to take effect, so these two lines must stay in
        // this order.
        mSocket.Bind (localEndPoint);

        // Cleared when joining the group fails on any adapter, and published as mIsUsingAllNICs.
        bool allNicsUsed = true;

        // We are ready to go...
        bool readyToReceive = true;

        // ... or maybe not (if someone evil is fuddling around with the NICs):
        if (UseMulticastUDP && !UseDirectedUDP)
        { // Set this in case networkAdapter tells too much
          // Start by shutting the door ...
          readyToReceive = false;
           
          // Membership is added once per IPv4 unicast address on every adapter that is up and
          // supports multicast, so traffic to the group arrives whichever adapter it comes in on.
          NetworkInterface[] networkAdapters = NetworkInterface.GetAllNetworkInterfaces ();

          for (int networkAdapterCounter = 0; networkAdapterCounter < networkAdapters.Length; ++networkAdapterCounter)
          {
            NetworkInterface nc = networkAdapters [networkAdapterCounter];

            // The try is per adapter, so one failing adapter only clears allNicsUsed and the loop
            // goes on with the rest.
            try
            {
              /**
               * Multicast works like this:
               * SRV is always sending to a mulicast address. (But since .NET cannot set mutlicat to be send from a specific network adapter we kind of broadcasta UDP in 224.0.0.1 which is known for all adapters to be a multicast address. It should however still be handled as a multicast, meaning that ip-package dst should be 224.0.0.1, not 255.255.255.255 as it would have been for a regular broadcast.
               * CLI needs to request its' NICs to listen to this address. We do this with mSocket.AddMembership
               * */
              if (nc.OperationalStatus == OperationalStatus.Up
                && nc.SupportsMulticast)
              {
                IPInterfaceProperties ipProperties = nc.GetIPProperties();

                for (int unicastAddCounter = 0; unicastAddCounter < ipProperties.UnicastAddresses.Count; ++unicastAddCounter)
                {
                  // NetworkInterfaces are commonly set up to talk both IPv4 and IPv6, but as we currently dont support IPv6, lets start by skipping this:
                  // "For non-IPv4NetworkInterfaces, this member is Zero."
                  IPAddress ip = ipProperties.UnicastAddresses[unicastAddCounter].Address;
                  // IPv6 addresses are skipped, as MulticastOption here is built for IPv4
                  // membership.
                  if (ip.AddressFamily != AddressFamily.InterNetworkV6)
                  {
                    // aUri.Host must be an IP literal; a host name makes IPAddress.Parse throw,
                    // which the outer catch turns into -1.
                    MulticastOption mcastOption = new MulticastOption(IPAddress.Parse(aUri.Host), ip);
                    mSocket.SetSocketOption (SocketOptionLevel.IP, SocketOptionName.AddMembership, mcastOption);
                    Console.WriteLine("UDP receive socket multicast AddMembership for: " + ip.ToString());
                  }
                }

                // One adapter that is up and supports multicast is enough to reopen reception,
                // even if no address on it was joined.
                readyToReceive = true;
              }
            }
            catch (SocketException exception)
            {
              ClientWarningManager.get().reportTrace ("Unexpected error when calling SetSocketOption. Exception: " + exception.Message);
              // Fails to hook up to this NIC
              allNicsUsed = false;
            }
          }
        }

        Console.WriteLine ("UDP receive socket bound: " + aUri.ToString());

        // Without multicast, or with directed UDP, readyToReceive stays true and the receiver
        // starts with no group membership.
        this.mIsReadyToReceive = readyToReceive;
        if(this.mIsReadyToReceive)
        {
          this.mSocketReceiver = new SocketReceiver (mSocket, this, true);
        }
        else if(mSocket.IsBound)
        {
          // With no usable adapter the bound socket is shut down and closed, so a later Connect
          // has to build a new socket.
          mSocket.Shutdown(SocketShutdown.Both);
          mSocket.Close();
        }

        mIsUsingAllNICs = allNicsUsed;

      }
      catch (Exception e)
      {
        ClientWarningManager.get ().reportException (e, "Unexpected error when binding UDP socket: " + e.ToString ());
        return -1;
      }

      // 0 when receiving has started, -1 when no adapter could be used or binding threw.
      return this.mIsReadyToReceive ? 0 : -1;
    }

    /// <summary>
    /// A receiver never sends; this always reports 0 bytes sent.
    /// </summary>
    public override long SendMessageTo (byte[] aBuffer, Uri aUri)
    {
      Console.WriteLine ("This method is not applicable for a UDP receiver.");
      return 0;
    }



  } // end class


}

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NetDataLib
{
  /// <summary>
  /// Asynchronously receives data from a UDP socket, stores it in a buffer until a full packet is received and serves the data to
  /// the UDPLink. To receive data the SocketReceiver registers a callback method on the origin UDPLink with a receiveBufferOffset.
  /// This method is called when new data is received on this UDPLink. The SocketReceiver then retreives the data from the socket,
  /// copies it to a static buffer and checks if the buffer contains a complete package. If it does the package is returned,
  /// otherwise the link is informed to continue data receival.
  /// </summary>
  public class SocketReceiver
  {
    /// <summary>
    /// Process-wide flag shared by every receiver. After the first version mismatch it is set, so
    /// later packets from any peer skip the version check.
    /// </summary>
    private static Boolean mIgnoreVersionMismatch = false;

    #region Data members

    private const byte mOldSOH = 0x01;
    private const byte mSOH = 0x02;
    private const byte mEOT = 0x04;
    /// <summary>
    /// Header layout: 1 SOH byte, four Int32 version fields (major, minor, build, revision) and an
    /// Int32 payload length, so 1 + 4*4 + 4 = 21 bytes.
    /// </summary>
    private const int mHeaderSize = 21;
    /// <summary>
    /// Footer is 5 bytes and its last byte is EOT. A 10-byte payload gives a frame of 21 + 10 + 5 =
    /// 36 bytes.
    /// </summary>
    private const int mFooterSize = 5;
    private ITransportation mTransport;
    private System.Net.Sockets.Socket mSocket;
    private long mErrorCounter = 0;
    private long mReceiveCounter = 0;
    private int mReceiveBufferCapacity = 1024 * 8;
    private int mSendBufferCapacity = 1024 * 8;
    /// <summary>
    /// mReceiveBufferStart and mReceiveBufferEnd bound the unconsumed bytes in mReceiveBuffer.
    /// Start must never pass End.
    /// </summary>
    private int mReceiveBufferStart = 0;
    private int mReceiveBufferEnd = 0;
    /// <summary>
    /// Remaining bytes of the packet being read (payload plus footer), counted from
    /// mReceiveBufferStart. Zero means the next header has not been parsed yet.
    /// </summary>
    private int mReceivePacketSize = 0;
    private byte[] mReceiveBuffer;

    public EndPoint remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);

    #endregion

    public SocketReceiver(System.Net.Sockets.Socket aSocket, ITransportation aTransport, Boolean aBeginReceive)
    {
      mSocket = aSocket;
      string param = ConfigurationManager.AppSettings["SocketReceiverBufferSizeReceive"];
      if (null != param && !"".Equals(param))
      {
        // Int32.Parse throws on a non-numeric setting, so a bad value aborts construction.
        mReceiveBufferCapacity = Int32.Parse(param);
      }
      mReceiveBuffer = new byte[mReceiveBufferCapacity];
      // The OS socket buffer is sized to match the local buffer. An incoming datagram then fits at
      // offset zero.
      mSocket.ReceiveBufferSize = mReceiveBufferCapacity;
      param = ConfigurationManager.AppSettings["SocketReceiverBufferSizeSend"];
      if (null != param && !"".Equals(param))
      {
        mSendBufferCapacity = Int32.Parse(param);
      }
      mSocket.SendBufferSize = mSendBufferCapacity;

      mTransport = aTransport;
      if (aBeginReceive)
      {
        SetupReceiveDataCallback(0);
      }
    }
    
    public long GetErrorCounter()
    {
      return mErrorCounter;
    }

    public long GetReceiveCounter()
    {
      return mReceiveCounter;
    }

    /// <summary>
    /// Retrieves data received at a UDP socket and checks if enough data is present in the local packet buffer to form a complete packet. 
    /// Arranges for the packet and its size to be returned through the params. 
    /// </summary>
    /// <param name="aAsyncResult">A reference to the AsyncResult object encapsulating the call to begin receive on the biolink.</param>
    /// <param name="arReceiveBufferEnd">The end of the receive buffer to write and read from.</param>
    /// <returns>A byte array containing a packet received over network or null if not enough data is received to form a packet.</returns>
    public byte[] GetReceivedData(IAsyncResult aAsyncResult, out int arReceiveBufferEnd)
    {
      int lReceiveLength = 0;
      byte[] lPacket = null;
      try
      {
        // The socket is only read when no partial data is pending. When Start is non-zero, this
        // call only drains frames already held in the buffer.
        if ((0 == mReceiveBufferStart) && mTransport.IsReadyToReceive())
        {
          lReceiveLength = mSocket.EndReceiveFrom(aAsyncResult, ref remoteEndPoint);
        }
        mReceiveBufferEnd += lReceiveLength;
        // The end may not reach capacity. A frame that fills the whole buffer is treated as
        // overflow and the buffer is discarded.
        if (mReceiveBufferEnd >= mReceiveBufferCapacity)
        {
          throw new Exception("Network receive buffer overflow!");
        }

        // The header is parsed only when no packet is in progress and all 21 header bytes are
        // present. Otherwise it waits for more data.
        if ((0 == mReceivePacketSize) && ((mReceiveBufferEnd - mReceiveBufferStart) >= mHeaderSize))
        {
          if (!((mSOH == mReceiveBuffer[mReceiveBufferStart]) || (mOldSOH == mReceiveBuffer[mReceiveBufferStart])))
          {
            String lRemote = "unknown";
            if( null != remoteEndPoint )
                lRemote = remoteEndPoint.ToString();
            throw new Exception("Network packet does not start with SOH (0x01)! Data Received from "+lRemote);
          }

          Version lVersion = new Version(BitConverter.ToInt32(mReceiveBuffer, mReceiveBufferStart + 1), BitConverter.ToInt32(mReceiveBuffer, mReceiveBufferStart + 5), BitConverter.ToInt32(mReceiveBuffer, mReceiveBufferStart + 9), BitConverter.ToInt32(mReceiveBuffer, mReceiveBufferStart + 13));
          // Versions are compared exactly with Version.CompareTo. Any difference, even in
          // revision, drops the buffered data on the first mismatch only.
          if (!mIgnoreVersionMismatch && 0 != HostNameInfo.GetAssemblyVersion().CompareTo(lVersion))
          {
            mErrorCounter++;
            ClientWarningManager.get().reportTrace("NetDataLib assembly version mismatch! The NetDataLib.dll version used on server is not the same as the one used by this application.");
            mReceivePacketSize = mReceiveBufferStart = mReceiveBufferEnd = 0;
            mIgnoreVersionMismatch = true;
            arReceiveBufferEnd = mReceiveBufferEnd;
            return lPacket;
          }
          // The length field counts payload only. The footer size is added so that the end of the
          // packet lands on the EOT byte.
          mReceivePacketSize = BitConverter.ToInt32(mReceiveBuffer, mReceiveBufferStart + 17) + mFooterSize;

          // Start moves past the header, so the remaining checks work on the payload and footer.
          mReceiveBufferStart += mHeaderSize;
        }

        if (mReceiveBufferStart > mReceiveBufferEnd)
        {
          throw new Exception("Receive buffer start > end!");
        }
        // A complete packet is taken only once payload and footer are fully in the buffer.
        // Otherwise the leftover bytes are compacted to offset zero below.
        if ((0 != mReceivePacketSize) && ((mReceiveBufferStart + mReceivePacketSize) <= mReceiveBufferEnd))
        {
          if (mEOT != mReceiveBuffer[mReceiveBufferStart + mReceivePacketSize - 1])
          {
            throw new Exception("Network packet does not end with EOT (0x04)!");
          }

          // The returned array includes footer space, but only the payload is copied, so the last
          // 5 bytes stay zero.
          lPacket = new byte[mReceivePacketSize];

          Array.Copy(mReceiveBuffer, mReceiveBufferStart, lPacket, 0, mReceivePacketSize - mFooterSize);

          mReceiveBufferStart += mReceivePacketSize;
          mReceivePacketSize = 0;

          mReceiveCounter++;
          // More bytes remain after this packet, so the current End is returned. The caller then
          // loops and parses the next frame without reading the socket.
          if (mReceiveBufferStart < mReceiveBufferEnd)
          {
            arReceiveBufferEnd = mReceiveBufferEnd;
            return lPacket;
          }
          mReceiveBufferStart = mReceiveBufferEnd = 0;
        }
        else if (mReceiveBufferStart > 0)
        {
          // Unconsumed bytes move to the front so the next receive can append at offset End.
          Array.Copy(mReceiveBuffer, mReceiveBufferStart, mReceiveBuffer, 0, mReceiveBufferEnd - mReceiveBufferStart);
          mReceiveBufferEnd -= mReceiveBufferStart;
          mReceiveBufferStart = 0;
        }

      }
      catch (Exception e)
      {
        mErrorCounter++;
        ClientWarningManager.get().reportTrace("Failed retrieving data from socket! " + e.ToString());
        // On any framing or socket error the whole buffer is discarded, including valid bytes. The
        // caller then restarts the receive at offset zero.
        mReceivePacketSize = mReceiveBufferStart = mReceiveBufferEnd = 0;
      }
      arReceiveBufferEnd = mReceiveBufferEnd;
      return lPacket;
    }

    /// <summary>
    /// Checks if there is more raw data in the buffer to be processed and returning it.
    /// </summary>
    /// <returns>A byte array containing the raw data received or null if no data was received.</returns>
    public byte[] GetReceivedRawData(IAsyncResult aAsyncResult, out int arReceiveBufferEnd)
    {
      int lReceiveLength = 0;
      byte[] lPacket = null;
      try
      {
        if ((0 == mReceiveBufferStart) && mTransport.IsReadyToReceive())
        {
          lReceiveLength = mSocket.EndReceiveFrom(aAsyncResult, ref remoteEndPoint);
        }
        mReceiveBufferEnd += lReceiveLength;
        if (mReceiveBufferEnd >= mReceiveBufferCapacity)
        {
          throw new Exception("Network receive buffer overflow!");
        }

        if (lReceiveLength > 0)
        {
          lPacket = new byte[lReceiveLength];

          // Bytes are read from Start, which is normally 0 here because the socket is only read
          // when Start is 0.
          Array.Copy(mReceiveBuffer, mReceiveBufferStart, lPacket, 0, lReceiveLength);

          mReceiveBufferStart += lReceiveLength;

          mReceivePacketSize = 0;

          mReceiveCounter++;
          if (mReceiveBufferStart < mReceiveBufferEnd)
          {
            arReceiveBufferEnd = mReceiveBufferEnd;
            return lPacket;
          }
          mReceiveBufferStart = mReceiveBufferEnd = 0;
        }
      }
      catch (Exception e)
      {
        mErrorCounter++;
        ClientWarningManager.get().reportTrace("Failed retrieving data from socket! " + e.ToString());
        mReceivePacketSize = mReceiveBufferStart = mReceiveBufferEnd = 0;
      }
      arReceiveBufferEnd = mReceiveBufferEnd;
      return lPacket;
 
    }

    public Socket GetSocket()
    {
      return mSocket;
    }

    public void SetupReceiveDataCallback(int aReceiveBufferOffset)
    {
      try
      {
        // The receiver passes itself as the async state. OnRead casts the state back to
        // SocketReceiver, so this pairing must be kept.
        AsyncCallback lCallback = new AsyncCallback(mTransport.OnRead);
        remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
        // New data is written after any partial frame already held at [0, offset).
        mSocket.BeginReceiveFrom(mReceiveBuffer,
          aReceiveBufferOffset, mReceiveBuffer.Length - aReceiveBufferOffset,
          System.Net.Sockets.SocketFlags.None, ref remoteEndPoint, lCallback, this);
      }
      catch (Exception e)
      {
        ClientWarningManager.get().reportTrace("Receive callback setup failed! " + e.ToString());
      }
    }

    #region Package construction methods

    /// <summary>
    /// Constructs a legacy data package by adding the packet balancing number of bytes (keeping at least the packet balancing minimal size) and the required bytes for the footer.
    /// This is a copy of the method BuildPacketFrameFromData without the packagetyping field extension.
    /// </summary>
    /// <remarks>Needed to add this in order not to break backwards compatibility as older binders don't use the version info (yet) and would disconnect otherwise.</remarks>
    public static byte[] BuildLegacyPacketFrameFromData(byte[] aData)
    {
      // A null payload is framed as an empty packet with length 0.
      int lDataSize = (null != aData ? aData.Length : 0);
      byte[] lPacket = new byte[mHeaderSize + lDataSize + mFooterSize];

      int lIndex = 0;

      // Header
        lPacket[lIndex] = mOldSOH; lIndex += 1;
        Array.Copy(BitConverter.GetBytes(HostNameInfo.GetAssemblyVersion().Major), 0, lPacket, lIndex, 4); lIndex += 4;
        Array.Copy(BitConverter.GetBytes(HostNameInfo.GetAssemblyVersion().Minor), 0, lPacket, lIndex, 4); lIndex += 4;
        Array.Copy(BitConverter.GetBytes(HostNameInfo.GetAssemblyVersion().Build), 0, lPacket, lIndex, 4); lIndex += 4;
        Array.Copy(BitConverter.GetBytes(HostNameInfo.GetAssemblyVersion().Revision), 0, lPacket, lIndex, 4); lIndex += 4;
        // The length written is the payload only, which matches how the receiver adds the footer
        // size.
        Array.Copy(BitConverter.GetBytes(lDataSize), 0, lPacket, lIndex, 4); lIndex += 4;

      // Data
      if (lDataSize > 0)
      {
          // Payload starts right after the fixed 21-byte header. The footer bytes before EOT stay
          // zero.
          aData.CopyTo(lPacket, mHeaderSize);
      }

      // Footer
      lPacket[lPacket.Length - 1] = mEOT;

      return lPacket;
    }

    /// <summary>
    /// Constructs a data package by adding the packet balancing number of bytes (keeping at least the packet balancing minimal size) and the required bytes for the footer.
    /// Does not affect the contents of the original data packet in any way.
    /// </summary>
    /// <param name="aData">The raw data representation of a data packet (byte array).</param>
    /// <returns>A copy of the data packet augmented with an internal header and a footer.</returns>
    public static byte[] BuildPacketFrameFromData(byte[] aData)
    {
      int lDataSize = (null != aData ? aData.Length : 0);
      byte[] lPacket = new byte[mHeaderSize + lDataSize + mFooterSize];

      int lIndex = 0;

      // Header
      lPacket[lIndex] = mSOH; lIndex += 1;
      Array.Copy(BitConverter.GetBytes(HostNameInfo.GetAssemblyVersion().Major), 0, lPacket, lIndex, 4); lIndex += 4;
      Array.Copy(BitConverter.GetBytes(HostNameInfo.GetAssemblyVersion().Minor), 0, lPacket, lIndex, 4); lIndex += 4;
      Array.Copy(BitConverter.GetBytes(HostNameInfo.GetAssemblyVersion().Build), 0, lPacket, lIndex, 4); lIndex += 4;
      Array.Copy(BitConverter.GetBytes(HostNameInfo.GetAssemblyVersion().Revision), 0, lPacket, lIndex, 4); lIndex += 4;
      Array.Copy(BitConverter.GetBytes(lDataSize), 0, lPacket, lIndex, 4); lIndex += 4;
      // Data
      if (lDataSize > 0)
      {
        aData.CopyTo(lPacket, mHeaderSize);
      }

      // Footer
      lPacket[lPacket.Length - 1] = mEOT;

      return lPacket;
    }

    #endregion
  }
  #region SocketTransportation

  /// <summary>
  /// Base class for TCP and UDP transportation
  /// </summary>
  public abstract class SocketTransportation : ITransportation
  {
    #region data members

    protected bool mEncryption;                         // Is outgoing communication encrypted?
    protected bool mIsReadyToSend;
    protected bool mIsReadyToReceive;
    protected ByteArrayFromDelegate mByteArrayFromDelegate;
    protected System.Net.Sockets.Socket mSocket;
    protected string mLinkBoxUri;                  // The client's (xxBox) Uri, might be required by transportation.
    protected LinkData mLinkData = new LinkData();

    protected Boolean mIsUsingAllNICs = true;

    protected System.Threading.Timer mTimer;

    protected int mMaxPacketSize = -1;

    protected List<SocketReceiver> mServerList = new List<SocketReceiver>();

    private Dictionary<SocketReceiver, int> mParkedEnds = new Dictionary<SocketReceiver, int>();

    #endregion

    public SocketTransportation(ByteArrayFromDelegate aByteArrayFromDelegate)
    {
      mByteArrayFromDelegate = aByteArrayFromDelegate;
      // The timer is created disarmed. It fires only when OnRead arms it for a receiver whose read
      // produced no data.
      mTimer = new System.Threading.Timer(CheckConnections, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
    }

    /// <summary>
    /// Adds a description of a service the link provides to a link record.
    /// </summary>
    /// <param name="aServicedata">The service description.</param>
    /// <returns>0 if successful, otherwise error code.</returns>
    public int AddServiceData(ServiceData aServicedata)
    {
      if (null == aServicedata)
        return -1;
      ServiceData[] lServices = mLinkData.mServiceDataList;
      if (null != lServices)
      {
        mLinkData.mServiceDataList = new ServiceData[lServices.Length + 1];
        // Existing entries shift one place up, so the newest service always ends up at index 0.
        lServices.CopyTo(mLinkData.mServiceDataList, 1);
      }
      else
      {
        mLinkData.mServiceDataList = new ServiceData[1];
      }
      mLinkData.mServiceDataList[0] = aServicedata;
      return 0;
    }

    public int GetMaxPacketSize() { return mMaxPacketSize; }

    public System.Net.Sockets.ProtocolType GetProtocolType()
    {
      if (null != mSocket)
        return mSocket.ProtocolType;
      return System.Net.Sockets.ProtocolType.IP;
    }

    public void SetMaxPacketSize(int aMaxPacketSize)
    {
      if (System.Net.Sockets.ProtocolType.Udp == GetProtocolType())
      {
        // 65507 is the largest UDP payload over IPv4: 65535 minus the 8-byte UDP header and the
        // 20-byte IP header.
        if (aMaxPacketSize > 65507)
        {
          aMaxPacketSize = 65507;
        }
      }
      // A floor of 2048 applies to every protocol, including a value of -1 or 0.
      if (aMaxPacketSize < 2048)
        aMaxPacketSize = 2048;

      mMaxPacketSize = aMaxPacketSize;
    }


    public virtual bool IsConnected()
    {
      return (null != mSocket) && mSocket.Connected;
    }

    public bool IsReadyToReceive() { return mIsReadyToReceive; }

    public bool IsReadyToSend() { return mIsReadyToSend; }

    public bool IsUsingAllNICs() { return mIsUsingAllNICs; }

    /// <summary>
    /// Gets the record of link data.
    /// </summary>
    /// <returns>The link data.</returns>
    public LinkData GetLinkData() { return mLinkData; }

    /// <summary>
    /// Gets the list of Uris for this link.
    /// </summary>
    public string[] GetUriList() { return (null != mLinkData) ? mLinkData.mUriList : null; }

    /// <summary>
    /// Sets the list of Uris for this link.
    /// </summary>
    public void SetUriList(string[] aUri)
    {
      if (null == mLinkData)
        mLinkData = new LinkData();
      mLinkData.mUriList = aUri;
    }

    public System.Net.EndPoint GetLocalEndPoint() { return mSocket.LocalEndPoint; }


    /// <summary>
    /// Closes the UDP connection and frees associated resources.
    /// </summary>
    /// <returns>0 if no errors occurred, else an error code is returned.</returns>
    public virtual int CloseConnection()
    {
      // The timer is only dropped, not disposed. CheckConnections and OnRead guard against the
      // null.
      mTimer = null;
      return CloseSocket();
    }

    /// <summary>
    /// Shuts down and closes the socket if it is ready to send or receive.
    /// </summary>
    /// <returns>0 if the socket was closed, 1 if it was not open, -1 on error.</returns>
    public virtual int CloseSocket()
    {
      try
      {
        // Return 1 means the socket was already marked closed. Both flags are cleared before the
        // socket is closed, so receive callbacks see the link as down.
        if (IsReadyToSend() || IsReadyToReceive())
        {
          mIsReadyToSend = false;
          mIsReadyToReceive = false;
          if (null != mSocket)
          {
            if (mSocket.Connected)
            {
              mSocket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
            }
            mSocket.Close();
          }
          return 0;
        }
        return 1;
      }
      catch (Exception e)
      {
        ClientWarningManager.get().reportException(e, "Unexpected error when closing UDP socket");
      }
      return -1;
    }

    #region Callback interface

    /// <summary>
    /// Called if accepted as daemon.
    /// </summary>
    public virtual void OnAccept(IAsyncResult aAsyncResult)
    {
      // Probably needs to be implemented by subclasses
      Console.WriteLine("OnAccept method not implemented.");
    }

    /// <summary>
    /// Called after close is requested.
    /// </summary>
    public virtual void OnClose(IAsyncResult aAsyncResult)
    {
      // Probably needs to be implemented by subclasses
      Console.WriteLine("OnClose method not implemented.");
    }

    /// <summary>
    /// Called after conect is established.
    /// </summary>
    public virtual void OnConnect(IAsyncResult aAsyncResult)
    {
      // Probably needs to be implemented by subclasses
      Console.WriteLine("OnConnect method not implemented.");
    }

    /// <summary>
    /// Called after data is received.
    /// </summary>
    public virtual void OnRead(IAsyncResult aAsyncResult)
    {
      SocketReceiver lReceiver = (SocketReceiver)aAsyncResult.AsyncState;
      if (null != mByteArrayFromDelegate)
      {
        int lReceiveBufferEnd;
        int lLength = 0;
        byte[] lAlivePacket;
          do{
          // Keeps taking frames while data remains buffered (End is non-zero). It stops at the
          // first call that yields no complete packet.
          lAlivePacket = lReceiver.GetReceivedData(aAsyncResult, out lReceiveBufferEnd);

          if (null == lAlivePacket)
            break;

          lLength += lAlivePacket.Length;
          mByteArrayFromDelegate(lAlivePacket, lReceiver.GetSocket().LocalEndPoint, lReceiver.remoteEndPoint);

        } while (0 != lReceiveBufferEnd);
         

        if (lReceiver.GetSocket().Connected)
        {
          // A connected socket that produced no bytes is parked. Its next read is started by the
          // timer after a keep-alive send, not straight away.
          if (lLength <= 0) //timer problem
          {
            lock (mServerList)
            {
              if (mServerList.Contains(lReceiver))
              {
                return;
              }
              mServerList.Add(lReceiver);
              mParkedEnds[lReceiver] = lReceiveBufferEnd;
              // Only the first parked receiver arms the one-shot 1-second timer. Later ones join
              // the list and are served by the same tick.
              if (mServerList.Count <= 1 && null != mTimer)
              {
                mTimer.Change(1000, Timeout.Infinite);
              }
            }
            return;
          }
          lReceiver.SetupReceiveDataCallback(lReceiveBufferEnd);
        }
        
      }
    }

    void CheckConnections(Object state)
    {
      byte[] lAlive = new byte[0];
      lock (mServerList)
      {
        // The keep-alive is an empty message. Parked receivers resume reading only if that send
        // reports bytes sent, and they are cleared from the list either way.
        long lSendLength = SendMessage(lAlive);
        if (lSendLength > 0)
        {
          foreach (SocketReceiver lServer in mServerList)
          {
            int lParkedEnd;
            mParkedEnds.TryGetValue(lServer, out lParkedEnd);
            lServer.SetupReceiveDataCallback(lParkedEnd);
          }

        }
        mServerList.Clear();
        mParkedEnds.Clear();
      }
    }

    /// <summary>
    /// Called immediately after successful sending data.
    /// <param name="aAsyncResult">The parameter is not used here.</param>
    /// </summary>
    public virtual void OnWrite(IAsyncResult aAsyncResult)
    {
      // Probably needs to be implemented by subclasses
      Console.WriteLine("OnWrite method not implemented.");
    }

    #endregion
    
    /// <summary>
    /// Serializes the data packet into a byte array and sends it.
    /// </summary>
    /// <param name="aDataPacket">The data packet to send. Must not be null.</param>
    /// <returns>The number of bytes sent, -1 if not ready to send, -2 if not all bytes were sent.</returns>
    public virtual long SendDataPacket(DataPacket aDataPacket)
    {
      if ( !IsReadyToSend())
        return -1;

      byte[] lBuffer = DataSerialization.SerializePacket(aDataPacket);
      long lReturn = lBuffer.Length;

      // Counts a short or failed send, where SendMessage returned fewer bytes than the buffer
      // length, as error -2.
      if ( lReturn > SendMessage(lBuffer) )
        return -2;

      return lReturn;
    }

    public virtual long SendMessage(byte[] aBuffer)
    {
      System.Console.WriteLine("Transportation send method not implemented.");
      return 0;
    }

    public virtual long SendMessageTo(byte[] aBuffer, Uri aUri)
    {
      System.Console.WriteLine("Transportation send method not implemented.");
      return 0;
    }

    /// <summary>
    /// Decryption method.
    /// </summary>
    public virtual byte[] Decrypt(byte[] aBuffer)
    {
      System.Console.WriteLine("Transportation send method not implemented.");
      return null;
    }
    /// <summary>
    /// Encryption method.
    /// </summary>
    public virtual byte[] Encrypt(byte[] aBuffer)
    {
      System.Console.WriteLine("Transportation send method not implemented.");
      return null;
    }

    #region abstract methods

    /// <summary>
    /// Initialisation and conection.
    /// </summary>
    public abstract int Connect(System.Uri aUri, System.Net.IPAddress aLocalEndpoint);

    /// <summary>
    /// Initialisation and conection.
    /// </summary>
    public abstract int Connect(System.Uri aUri);

    #endregion
  }
  #endregion

  #region TCP Transportation

  /// <summary>
  /// The TCP/IP transportation mechanism. Only provides stubs up to now. Must be implemented for full functionality.
  /// </summary>
  public abstract class TcpTransportation : SocketTransportation
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public TcpTransportation(ByteArrayFromDelegate aByteArrayFromDelegate) : base(aByteArrayFromDelegate)
    {
    }

    #region methods

    /// <summary>
    /// Implements transportation start. Initializes the socket and conection. This overrides the implementation in Transportation.
    /// </summary>
    /// <returns>Communications will be stopped if return value is not 0.</returns>
    public abstract override int Connect(System.Uri aUri, System.Net.IPAddress aLocalEndpoint);

    /// <summary>
    /// Implements transportation start. Initializes the socket and conection. This overrides the implementation in Transportation.
    /// </summary>
    /// <returns>Communications will be stopped if return value is not 0.</returns>
    public abstract override int Connect(System.Uri aUri);

    #endregion
  }
  #endregion

  #region UDP Transportation

  /// <summary>
  /// Class implements basic UDP socket communications.
  /// </summary>
  public abstract class UdpTransportation : SocketTransportation
  {

    #region constructors and destructors

    /// <summary>
    /// Creates a new UDP transportation object. Initialises data members to default values.
    /// </summary>
    /// <param name="aByteArrayFromDelegate">The delegate that receives the incoming data.</param>
    public UdpTransportation(ByteArrayFromDelegate aByteArrayFromDelegate)
      : base(aByteArrayFromDelegate)
    {
      // The default is the largest IPv4 UDP payload. This assignment bypasses SetMaxPacketSize and
      // its 2048 floor.
      mMaxPacketSize = 65507;

      // Config errors are swallowed, for example a BroadcastAliveData value that is not a boolean.
      // A bad value then leaves the defaults in place.
      try
      {
        String lBroadcastAliveData = System.Configuration.ConfigurationManager.AppSettings.Get("BroadcastAliveData");
        if (null != lBroadcastAliveData)
          mBroadcastAliveData = Boolean.Parse(lBroadcastAliveData);

        mAliveLinkURI = System.Configuration.ConfigurationManager.AppSettings.Get("AliveLinkUri");
        if (null == mAliveLinkURI || 0 == mAliveLinkURI.Length)
        {
          mAliveLinkURI = "udp://224.168.100.9:15000/";
        }
      }
      catch (Exception)
      {
      }
    }

    #endregion

    #region methods

    #region Overrides

    public abstract override int Connect(System.Uri aUri, System.Net.IPAddress aLocalEndpoint);

    public abstract override int Connect(System.Uri aUri);

    #region Callback interface

    /// <summary>
    /// Called after data is received.
    /// </summary>
    public override void OnRead(IAsyncResult aAsyncResult)
    {
      SocketReceiver lReceiver = (SocketReceiver)aAsyncResult.AsyncState;
      if (null != mByteArrayFromDelegate)
      {
        int lReceiveBufferEnd;
        byte[] lAlivePacket;
        do
        {
          lAlivePacket = null;
          // The mode is chosen on each read, so changing UseRawUDPRetrieval takes effect on the
          // next callback.
          if (mRetreiveRawUDPData)
          {
            lAlivePacket = lReceiver.GetReceivedRawData(aAsyncResult, out lReceiveBufferEnd);
          }
          else
          {
            lAlivePacket = lReceiver.GetReceivedData(aAsyncResult, out lReceiveBufferEnd);
          }
          if (null == lAlivePacket)
            break;

          mByteArrayFromDelegate(lAlivePacket, lReceiver.GetSocket().LocalEndPoint, lReceiver.remoteEndPoint);

        } while (0 != lReceiveBufferEnd);
        // Unlike the base class, UDP always re-arms the receive while the link is ready, even
        // after an empty read. There is no timer or parking.
        if (IsReadyToReceive())
        {
          lReceiver.SetupReceiveDataCallback(lReceiveBufferEnd);
        }
      }
    }

    #endregion

    #endregion

    #region Properties

    /// <summary>
    /// Returns whether MulticastUDP should be used. 
    /// </summary>
    public Boolean UseMulticastUDP { get{ return mUseMulticastUDP;} set {mUseMulticastUDP = value;} }

    /// <summary>
    /// Returns whether DirectedUDP should be used.
    /// </summary>
    public Boolean UseDirectedUDP { get{ return mUseDirectedUDP;} set {mUseDirectedUDP = value;} }

    /// <summary>
    /// Returns whether Raw UDP data should be used.
    /// </summary>
    public Boolean UseRawUDPRetrieval { get { return mRetreiveRawUDPData; } set { mRetreiveRawUDPData = value; } }

    #endregion

    #region Other Methods

    /* if the client detects this is a multicast address it chooses that transportation */
    public Boolean IsMulticastAddress(IPAddress address) 
    { 
      // Assumes IPv4: only the first byte is checked, against the multicast range 224-239. For
      // IPv6 it checks the first byte of the 16-byte address.
      var lAddresBytes = address.GetAddressBytes(); 
      return lAddresBytes[0] >= 224 && ( lAddresBytes[0] <= 239 );
    }

    /* if the client detects this is a directedudp address it chooses that transportation */
    /* this is not described in the specs but added for completeness */
    public void ResolveUDPAddressType(String aUri)
    {
      // The argument must be a bare IP address, not a full URI, or IPAddress.Parse throws.
      var lIPAddress = IPAddress.Parse(aUri);
      var lBroadCast = IPAddress.Parse("255.255.255.255");

      Boolean lMulticastUDP = false;
      Boolean lDirectedUDP = true;

      if (IsMulticastAddress(lIPAddress))
      {
        lMulticastUDP = true;
        lDirectedUDP = false;
        //The alive link shouldn't use multicast, so disable multicast even if an address is specified that would be multicast.
        if (mBroadcastAliveData) {
          Uri lAliveLinkUri = new Uri(mAliveLinkURI);
          IPAddress lAliveLink = IPAddress.Parse(lAliveLinkUri.Host);
          if (lIPAddress.Equals(lAliveLink))
          {
            lMulticastUDP = false;
            lDirectedUDP = false;
          }
        }
      }

      // Limited broadcast turns off both modes, and this check wins over the results above.
      if (lIPAddress.Equals(lBroadCast)) {
        lMulticastUDP = false;
        lDirectedUDP = false;
      }

      UseMulticastUDP = lMulticastUDP;
      UseDirectedUDP = lDirectedUDP;
    }

    #endregion

    #endregion

    #region Data members
    private Boolean mUseMulticastUDP;
    private Boolean mUseDirectedUDP;
    private bool mBroadcastAliveData = false;
    private bool mRetreiveRawUDPData = false;
    string mAliveLinkURI = "";

    #endregion
  }
  #endregion
}

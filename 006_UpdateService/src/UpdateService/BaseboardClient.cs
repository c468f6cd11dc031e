/*
 * Keeps one shared TCP connection to a baseboard and moves framed binary packets over it.
 * MakeConnection retries asynchronous connects until the callback has opened the stream. All reads
 * and writes go through m_NetworkStream, so they need a successful connection first. Outgoing
 * frames are a fixed ASCII prefix, a 16-bit big-endian length, the serialised packet and the same
 * length again. Incoming data is parsed as frames that begin directly with the length, and
 * received bytes collect in inputList, which both readers share.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Threading;


namespace UpdateService
{
    public sealed class BaseboardClient
    {


        private IAsyncResult m_AsyncResult;

        /// <summary>
        /// Bytes received but not yet parsed. ReadFromStream keeps an incomplete frame here across
        /// calls, and both readers clear it when a frame is malformed.
        /// </summary>
        private List<byte> inputList;

        private TcpClient m_TcpClient;

        private NetworkStream m_NetworkStream;

        /// <summary>
        /// The 15 ASCII bytes written before every frame by WriteToStream.
        /// </summary>
        byte[] preHeader;

        // Explicit static constructor to tell C# compiler
        // not to mark type as beforefieldinit
        static BaseboardClient()
        {
        }

        private BaseboardClient()
        {
            inputList = new List<byte>();
            preHeader = Encoding.ASCII.GetBytes("SAPSPROTOCOL://");
        }

        public static BaseboardClient Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// False before the first connection, because the stream is only created in the connect
        /// callback.
        /// </summary>
        public bool DataAvailable
        {
            get
            {
                if (m_NetworkStream != null)
                {
                    return m_NetworkStream.DataAvailable;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Tries up to 40 times and stops early once connected or when
        /// ServerObject.abortedOperations is set. Each pass either starts a connect and sleeps 1000
        /// ms or, while one is still pending, sleeps 100 ms, and then sleeps another 100 ms. On
        /// failure the client is dropped, so isConnected stays false.
        /// </summary>
        public bool MakeConnection(IPAddress address, int port)
        {
            int i = 0;
            do
            {
                ConnectBaseBoard(address, port);
                Thread.Sleep(100);
                i++;
            } while (i < 40 && !isConnected && !ServerObject.abortedOperations);
            if (!isConnected)
            {
                m_TcpClient = null;
            }
            return (isConnected);
        }


        /// <summary>
        /// Runs when the asynchronous connect ends and opens the network stream on success.
        /// m_Connecting is cleared on every path, so after a failure the next ConnectBaseBoard can
        /// start a fresh attempt.
        /// </summary>
        private void tcpConnectionCallBack(IAsyncResult asyncResult)
        {
            if (asyncResult.AsyncState != null)
            {
                TcpClient tcpClient = (TcpClient)asyncResult.AsyncState;
                try
                {
                    tcpClient.EndConnect(asyncResult);

                    m_NetworkStream = tcpClient.GetStream();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            m_Connecting = false;
        }

        public void ConnectBaseBoard(IPAddress ipadress, int port)
        {
            // While a connect is in flight, no new client is created; the call only waits 100 ms.
            if (m_Connecting)
            {
                Thread.Sleep(100);
                return;
            }
            if (!isConnected)
            {
                m_TcpClient = new TcpClient();
                m_AsyncResult = m_TcpClient.BeginConnect(ipadress, port, new AsyncCallback(tcpConnectionCallBack), m_TcpClient);

                m_Connecting = true;
                Thread.Sleep(1000);
            }
        }



        /// <summary>
        /// Reflects TcpClient.Connected, which reports the state as of the last socket operation
        /// rather than a live check.
        /// </summary>
        public bool isConnected
        {
            get
            {
                if (m_TcpClient == null)
                    return (false);

                return (m_TcpClient.Connected);
            }
        }

        public void Disconnect()
        {
            if (m_TcpClient != null)
            {
                m_TcpClient.Close();
            }
        }


        /// <summary>
        /// On a SocketException the client is closed before the exception is rethrown, so the
        /// caller must reconnect.
        /// </summary>
        public void WriteRawTCPToStream(byte[] output)
        {
            try
            {
                m_NetworkStream.Write(output, 0, output.Length);
            }
            catch (SocketException e)
            {
                Disconnect();
                throw (e);
            }
        }


        /// <summary>
        /// A single Read of at most 1024 bytes, decoded as ASCII; returns an empty string when the
        /// peer has closed the connection.
        /// </summary>
        public string ReadRawTCPFromStream()
        {
            try
            {
                byte[] inputLength = new byte[1024];

                int size = m_NetworkStream.Read(inputLength, 0, 1024);
                return (Encoding.ASCII.GetString(inputLength, 0, size));
            }
            catch (SocketException e)
            {
                Disconnect();
                throw (e);
            }
        }

        /// <summary>
        /// The length counts the payload and both length fields but not the prefix; a length above
        /// 65535 throws because it would not fit in two bytes. For example, a 10-byte packet gives
        /// length 14 and a 29-byte buffer: length bytes at 15 and 16, payload at 17 to 26, and the
        /// length repeated at 27 and 28.
        /// </summary>
        public void WriteToStream(DataPacket dataPacket)
        {
            byte[] dataToSend = dataPacket.SerializePacket();
            UInt32 length = (UInt32)(dataToSend.Length + 4);

            if(length>UInt16.MaxValue) { throw new Exception("Serialized DataPacket is too long"); }

            byte[] outputBytes = new byte[length + 15];

            
            preHeader.CopyTo(outputBytes, 0);
            outputBytes[preHeader.Length] = (byte)((length & 0xff00) >> 8);
            outputBytes[preHeader.Length + 1] = (byte)((length & 0x00ff));

            dataToSend.CopyTo(outputBytes, preHeader.Length+2);

            outputBytes[preHeader.Length + length-2] = (byte)((length & 0xff00) >> 8);
            outputBytes[preHeader.Length + length-1] = (byte)((length & 0x00ff));
            
            m_NetworkStream.Write(outputBytes, 0, outputBytes.Length);
        }

        /// <summary>
        /// Static, unlike the rest of the state; with a single instance this makes no difference.
        /// </summary>
        private static bool m_Connecting = false;
        


        /// <summary>
        /// Parses complete frames from one read into pPacketList. A frame is a 16-bit length L, a
        /// run of packets, then L again. Each packet starts with a 16-bit field, and its total size
        /// including that field is the field's value plus 7. twoByteOffset marks where the current
        /// frame began, so the inner loop stops at frame start + L - 2. Example: L = 16 at offset 0
        /// with a packet field of 5 reads one 12-byte packet from 2 to 13, skips the trailing
        /// length and moves to 16.
        /// </summary>
        public void ReadMultipleFromStream(int timeout, ref List<DataPacket> pPacketList)
        {
            UInt16 length = 0;

            int size = 0;

            byte[] inputLength = new byte[4096];

            pPacketList.Clear();

            // A read that runs past the timeout throws an IOException from NetworkStream.Read.
            m_NetworkStream.ReadTimeout = timeout;
            {
                size = m_NetworkStream.Read(inputLength, 0, inputLength.Length);
            }
            for (int i = 0; i < size; i++)
            {
                inputList.Add(inputLength[i]);
            }

            if (inputList.Count > 2)
            {
                UInt16 i = 0;
                UInt16 twoByteOffset = 0;
                while (i < size)
                {
                    if (i + 1 >= inputList.Count)
                    {
                        break;
                    }
                    length = (UInt16)(inputList[i] << 8);
                    length += inputList[i + 1];

                    UInt16 foundLength = 0;
                    if (length >= 5 && i + length <= inputList.Count)
                    {
                        foundLength = (UInt16)(inputList[i + length - 2] << 8);
                        foundLength += inputList[i + length - 1];
                    }

                    i += 2;

                    // A length under 5 cannot hold both length fields plus content, so all
                    // buffered bytes are dropped.
                    if (5 > length)
                    {
                        inputList.Clear();
                        return;
                    }

                    if (length <= inputList.Count && foundLength == length)
                    {
                        while (i < length + twoByteOffset - 2)
                        {
                            UInt16 packageLength = (UInt16)(inputList[i] << 8);
                            packageLength += inputList[i + 1];


                            packageLength += 7;

                            byte[] packageBuffer = new byte[packageLength];

                            for (int j = 0; j < packageLength; j++)
                            {
                                packageBuffer[j] = inputList[i++];
                            }

                            pPacketList.Add(new DataPacket(packageBuffer));
                        }



                        i += 2;
                        twoByteOffset = i;
                    }
                    else
                    {
                        inputList.Clear();
                        break;
                    }

                }
                inputList.Clear();
            }
        }


        /// <summary>
        /// Takes at most one frame from the front of inputList: the length L, L - 4 payload bytes,
        /// then L again. For example, 00 09, five payload bytes, then 00 09 gives L = 9 and a
        /// 5-byte packet. If fewer than L bytes are buffered, they stay in inputList for the next
        /// call.
        /// </summary>
        public void ReadFromStream(int timeout, ref DataPacket pDataPacket)
        {
            UInt16 length = 0;

            byte[] inputLength = new byte[1024];

            pDataPacket = null;

            int size = 0;

            pDataPacket = null;
            m_NetworkStream.ReadTimeout = timeout;
            {
                size = m_NetworkStream.Read(inputLength, 0, inputLength.Length);
            }
            for (int i = 0; i < size; i++)
            {
                inputList.Add(inputLength[i]);
            }

            if (inputList.Count > 2)
            {
                length = (UInt16)(inputList[0] << 8);
                length += inputList[1];

                if (5 > length)
                {
                    inputList.Clear();
                    return;
                }

                if (length <= inputList.Count)
                {
                    byte[] inputData = new byte[length - 4];

                    for (int i = 0; i < length - 4; i++)
                        inputData[i] = inputList[i + 2];

                    UInt16 resLength = (UInt16)(inputList[length - 2] << 8);
                    resLength += inputList[length - 1];

                    if (length == resLength)
                    {
                        // Only the consumed frame is removed, so the bytes of a following frame
                        // stay buffered.
                        inputList.RemoveRange(0, length);

                        pDataPacket = new DataPacket(inputData);

                        // For class id 0x8d only the listed message ids are accepted. Any other id
                        // in that class throws, after the packet has already been assigned to
                        // pDataPacket.
                        if (pDataPacket.getClassId == 0x8d)
                        {
                            switch (pDataPacket.getMsgId)
                            {
                                case 0x01:
                                case 0x02:
                                case 0x03:
                                case 0x04:
                                case 0x11:
                                case 0x12:
                                    break;
                                default:
                                    throw new Exception("Some unspecified bus error occurred.");
                            }
                        }
                    }
                    else
                    {
                        inputList.Clear();
                    }

                    if (pDataPacket == null)
                    {
                        inputList.Clear();
                    }
                }
            }
        }






        /// <summary>
        /// Created once during type initialisation; the private constructor keeps it the only
        /// instance.
        /// </summary>
        static readonly BaseboardClient instance = new BaseboardClient();


    }
}

/*
 * Implements the framed TCP protocol that client and server share. Each message is a type byte, a
 * big-endian length, the serialized parameter, and a tail that repeats the length. One receive
 * thread per connection runs HandleReceiveComm, which rebuilds frames across partial reads, checks
 * the tail and parses a Parameter, then calls handleClientInformationChange and the abstract
 * ParameterReceived in that order. Sending goes through SendParameter and SerializeWriteToStream,
 * which choose the normal or large frame by payload size. Read, write and framing errors go out
 * through CommErrorException instead of being thrown, and every exit from a receive loop calls
 * onConnectionClosed exactly once.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace GalbeZo
{
    public abstract class NetworkBase : IDisposable
    {
        public delegate void NewParameterReceivedHandler(object sender, EventArgs e);
        protected const int headerSize = 3;
        /// <summary>
        /// A normal frame has a 3-byte header (type and 16-bit length) and a 2-byte tail. A large
        /// frame has a 5-byte header (type with the flag bit, then a 32-bit length) and a 4-byte
        /// tail.
        /// </summary>
        protected const int tailSize_normal = 2;
        protected const int tailSize_large = 4;
        /// <summary>
        /// Starting receive buffer size. HandleReceiveComm grows the buffer to fit the largest
        /// frame seen and never shrinks it.
        /// </summary>
        protected const int initBufferSize = 64;

        protected const int headerSize_normal = 3;
        protected const int headerSize_large = 5;

        protected ServerNetworkMessages serverNetworkMessages;

        protected bool _disposed;

        /// <summary>
        /// Raised on the receive thread for read and framing errors, and on the calling thread for
        /// write errors, so handlers run on whichever thread hit the problem.
        /// </summary>
        public event CommErrorExceptionHandler CommErrorException;
        public delegate void CommErrorExceptionHandler(object sender, CommErrorParameterEventArgs e);

        /// <summary>
        /// Argument handed to the receive thread. clientId is the value later passed to
        /// handleClientInformationChange, ParameterReceived and onConnectionClosed.
        /// </summary>
        public class ClientData
        {
            public int clientId;
            public TcpClient tcpClient;
            public NetworkBase networkHandler;
            public ClientData(int a_id, TcpClient a_client, NetworkBase a_networkHandler)
            {
                clientId = a_id;
                tcpClient = a_client;
                networkHandler = a_networkHandler;
            }
        }

        /// <summary>
        /// Overlays three 32-bit fields on 12 bytes so SetKeepAliveValues can copy the struct as
        /// the raw input of the keep-alive socket control. The on/off flag sits at offset 0, the
        /// idle time at 4 and the probe interval at 8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private unsafe struct TcpKeepAlive
        {
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public fixed byte Bytes[12];
            [FieldOffset(0)]
            public uint On_Off;
            [FieldOffset(4)]
            public uint KeepaLiveTime;
            [FieldOffset(8)]
            public uint KeepaLiveInterval;
        }

        public class NewParameterChange
        {
            public int clientId;
            public Parameter changedParameter;
            public NewParameterChange(int a_id, Parameter a_parameter)
            {
                clientId = a_id;
                changedParameter = a_parameter;
            }
        }

        /// <summary>
        /// Runs on a dedicated thread until the peer closes, a read fails or a frame fails
        /// validation. data holds bytesAlreadyRead unconsumed bytes, and each read appends after
        /// them. Example: a 15-byte normal frame with a 10-byte payload arrives as 4 bytes, then
        /// 11. The first read is below the 5-byte header threshold, so it only accumulates. The
        /// second brings the total to 15, the header gives length 10, and 15 - 3 &gt;= 10 + 2
        /// completes the frame.
        /// </summary>
        protected void HandleReceiveComm(object client)
        {
            ClientData clientData = (ClientData)client;
            NetworkStream clientStream = clientData.tcpClient.GetStream();
            
            byte[] data = new byte[initBufferSize];
            int bufferSize = initBufferSize;
            bool largeMessage = false;
            int bytesRead;
            // These per-frame values are set when a header is parsed and stay valid until that
            // frame completes.
            int headerSize = NetworkBase.headerSize_normal;
            int tailSize = NetworkBase.tailSize_normal;
            bool newMessage = true;
            int bytesAlreadyRead = 0;
            int parameterType = 0;
            int parameterSize = 0;
            bool repeat = true;
            while (true)
            {
                bytesRead = 0;
                try
                {
                    // Reads into the free space after any bytes left over from the previous frame
                    // or from an incomplete header.
                    bytesRead = clientStream.Read(data, bytesAlreadyRead, bufferSize - bytesAlreadyRead);
                }
                catch (Exception e)
                {
                    CommErrorParameterEventArgs evtArgs = new CommErrorParameterEventArgs("Error reading from Network", e.Message);
                    CommErrorExceptionHandler handler = CommErrorException;
                    if (handler != null)
                    {
                        handler.Invoke(this, evtArgs);
                    }
                    // Leaving the loop here still reaches the onConnectionClosed call at the end
                    // of the method.
                    break;
                }
                if (bytesRead == 0)
                {   //the client has disconnected or terminated connection
                    break;
                }

                // Consumes every complete frame now in the buffer. repeat is set after each
                // completed frame, so several frames from one read are handled without another
                // Read.
                do
                {
                    repeat = false;
                    // New message
                    if (newMessage)
                    {
                        // When header is received calculate size of parameter
                        if ((bytesRead + bytesAlreadyRead) >= NetworkBase.headerSize_large) //complete header?
                        {
                            // Header parsing waits for five bytes even for a normal frame, which
                            // works because the smallest normal frame is 3 + 0 + 2 = 5 bytes. The
                            // low seven bits of the first byte are the message type, and the top
                            // bit selects the large format.
                            parameterType = (int)(data[0] & 0x7F);
                            if ((data[0] & 0x80) != 0)      //large message
                            {
                                largeMessage = true;
                                headerSize = NetworkBase.headerSize_large;
                                tailSize = NetworkBase.tailSize_large;

                                // Big-endian 32-bit length. Example: a 70000-byte payload arrives
                                // as 00 01 11 70. A first length byte of 0x80 or more makes the
                                // result negative, which the range check below rejects.
                                parameterSize = ((0xFF & data[1]) << 24) +
                                                ((0xFF & data[2]) << 16) +
                                                ((0xFF & data[3]) << 8) +
                                                ((0xFF & data[4]));
                            }
                            else
                            {
                                largeMessage = false;
                                headerSize = NetworkBase.headerSize_normal;
                                tailSize = NetworkBase.tailSize_normal;
                                // Big-endian 16-bit length, from 0 to 65535.
                                parameterSize = ((0xFF & data[1]) << 8) +
                                                ((0xFF & data[2]));
                            }

                            // Rejects negative lengths, and lengths whose header plus tail would
                            // overflow int in the size sums that follow.
                            if (parameterSize < 0 || parameterSize > int.MaxValue - headerSize - tailSize)
                            {
                                RaiseCommError("Error reading from Network", "Invalid message length: " + parameterSize);
                                onConnectionClosed(clientData.clientId);
                                return;
                            }

                            // Array.Resize keeps the bytes already read, so a partly received
                            // frame survives the growth. The 70000-byte example needs 5 + 70000 +
                            // 4 = 70009 bytes.
                            if (parameterSize + headerSize + tailSize > bufferSize)
                            {
                                try
                                {
                                    Array.Resize<byte>(ref data, parameterSize + headerSize + tailSize);
                                }
                                catch (OutOfMemoryException e)
                                {
                                    RaiseCommError("Error reading from Network", e.Message);
                                    onConnectionClosed(clientData.clientId);
                                    return;
                                }
                                bufferSize = parameterSize + headerSize + tailSize;
                            }
                            newMessage = false;
                        }
                        else
                        {
                            // The header is not complete yet, so the bytes are kept until the next
                            // read.
                            bytesAlreadyRead += bytesRead;
                        }
                    }

                    // Not a new message, we are reading data
                    if (!newMessage)
                    {
                        // Wait until data is complete
                        if ((bytesRead + bytesAlreadyRead - headerSize) >= (parameterSize + tailSize)) //complete message?
                        {
                            // The whole frame is present once the bytes past the header cover the
                            // payload plus the tail. The tail must repeat the header's length
                            // value; a mismatch is treated as a framing error and ends the
                            // connection.
                            int end = 0;
                            // Verify tail
                            if (largeMessage)
                            {
                                end = ((0xFF & data[headerSize + parameterSize]) << 24) +
                                      ((0xFF & data[headerSize + parameterSize + 1]) << 16) +
                                      ((0xFF & data[headerSize + parameterSize + 2]) << 8) +
                                      (0xFF & data[headerSize + parameterSize + 3]);
                            }
                            else
                            {
                                end = (0xFF & data[headerSize + parameterSize]) * 256 + (0xFF & data[headerSize + parameterSize + 1]);
                            }
                            if (parameterSize == end)
                            {
                                Parameter par = new Parameter();
                                // The payload is copied out because data is reused and shifted for
                                // the next frame.
                                byte[] test = new byte[parameterSize];
                                Array.Copy(data, headerSize, test, 0, parameterSize);
                                par.parseFromByteArray(test);

                                // Server only
                                handleClientInformationChange(clientData.clientId, par);

                                // The low seven bits of the type byte are passed through as the
                                // message type.
                                ParameterReceived(par, (NetworkMessageType_t)parameterType, clientData.clientId);
                            }
                            else
                            {
                                RaiseCommError("Error reading from Network", "Message length did not verify. Expected:" + parameterSize + " but got:" + end);
                                onConnectionClosed(clientData.clientId);
                                return;
                            }

                            // Shift remaining data (and keeps bytes read in above block)
                            int o;
                            // Moves any bytes that belong to the next frame to the start of the
                            // buffer. In the 15-byte example with nothing extra, the count is 0,
                            // so bytesAlreadyRead becomes 0.
                            for (o = 0; o < bytesAlreadyRead + bytesRead - (headerSize + parameterSize + tailSize); o++)
                            {
                                data[o] = data[headerSize + parameterSize + tailSize + o];
                            }
                            bytesAlreadyRead = o;
                            repeat = true;
                            // bytesRead is zeroed because its bytes are now counted in
                            // bytesAlreadyRead, so the repeated pass does not count them twice.
                            bytesRead = 0;
                            newMessage = true; // Read new message if there is more data
                        }
                        else
                        {
                            bytesAlreadyRead += bytesRead;
                        }
                    }
                } while (repeat);
            }
            // Reached after a zero-byte read or a read exception. The validation failures above
            // call onConnectionClosed themselves and return.
            onConnectionClosed(clientData.clientId);
        }

        /// <summary>
        /// Copies the event field first, so a handler removed on another thread between the check
        /// and the call cannot cause a null invoke.
        /// </summary>
        private void RaiseCommError(string header, string message)
        {
            CommErrorExceptionHandler handler = CommErrorException;
            if (handler != null)
            {
                handler.Invoke(this, new CommErrorParameterEventArgs(header, message));
            }
        }

        /// <summary>
        /// Hook called for every verified frame, before ParameterReceived; the base version does
        /// nothing.
        /// </summary>
        protected virtual void handleClientInformationChange(int clientId, Parameter parameter) { }

        /// <summary>
        /// Called once when the receive loop for clientId ends, whichever way it ends.
        /// </summary>
        protected virtual void onConnectionClosed(int clientId) { }

        protected abstract void ParameterReceived(Parameter parameter, NetworkMessageType_t messageType, int clientID);

        /// <summary>
        /// Writes nothing when the client is not connected, and does not report that case.
        /// </summary>
        protected void SendParameter(TcpClient client, Parameter parameter, NetworkMessageType_t messageType)
        {
            if (client.Connected)
            {
                NetworkStream networkStream = client.GetStream();
                SerializeWriteToStream(networkStream, parameter, messageType);
                networkStream.Flush();
            }
        }

        /// <summary>
        /// Builds the normal frame first, and replaces that buffer with a large frame when the
        /// payload exceeds 65535 bytes. Example: a 10-byte payload with type t gives t 00 0A, then
        /// the 10 payload bytes, then 00 0A, for 15 bytes in all.
        /// </summary>
        protected void SerializeWriteToStream(NetworkStream clientStream, Parameter parameter, NetworkMessageType_t messageType)
        {
            byte[] serializedParameter = new byte[0];
            parameter.serializeToByteArray(ref serializedParameter);
            byte[] sendBuf;
            sendBuf = new byte[5 + serializedParameter.Length];
            sendBuf[0] = (byte)messageType;
            sendBuf[1] = (byte)(serializedParameter.Length >> 8);
            sendBuf[2] = (byte)(serializedParameter.Length);
            // The normal tail repeats the two length bytes from the header.
            sendBuf[sendBuf.Length - 2] = sendBuf[1];
            sendBuf[sendBuf.Length - 1] = sendBuf[2];
            for (int i = 0; i < serializedParameter.Length; i++)
            {
                sendBuf[i + 3] = serializedParameter[i];
            }
            if (serializedParameter.Length > 0xFFFF) // needs the large frame: flag 0x80, 32-bit length and tail
            {
                sendBuf = new byte[headerSize_large + serializedParameter.Length + tailSize_large];
                sendBuf[0] = (byte)((int)messageType | (int)NetworkMessageType_t.LARGE_MESSAGE);
                sendBuf[1] = (byte)(serializedParameter.Length >> 24);
                sendBuf[2] = (byte)(serializedParameter.Length >> 16);
                sendBuf[3] = (byte)(serializedParameter.Length >> 8);
                sendBuf[4] = (byte)(serializedParameter.Length);
                // Copies the four header length bytes into the tail, which the receiver's tail
                // check compares against the header.
                Array.Copy(sendBuf, 1, sendBuf, sendBuf.Length - tailSize_large, tailSize_large);
                Array.Copy(serializedParameter, 0, sendBuf, headerSize_large, serializedParameter.Length);
            }
            try
            {
                // Write failures are reported through CommErrorException and not rethrown, so the
                // caller cannot tell from this call that the send failed.
                clientStream.Write(sendBuf, 0, sendBuf.Length);
            }
            catch (Exception e)
            {
                CommErrorParameterEventArgs evtArgs = new CommErrorParameterEventArgs("Error writing to Link Box", e.Message);
                CommErrorExceptionHandler handler = CommErrorException;
                if (handler != null)
                {
                    handler.Invoke(this, evtArgs);
                }
            }
        }

        /// <summary>
        /// clientId defaults to -1; what it selects depends on the subclass.
        /// </summary>
        public abstract void DistributeParameter(Parameter parameter, NetworkMessageType_t messageType, int clientId = -1);

        /// <summary>
        /// Role decisions that ServerNetworkMessages calls through a controller's NetworkObject.
        /// </summary>
        public abstract void onAcceptClient(int clientId);

        public abstract void onDenyclient(int clientId);

        public abstract void onClientSwapId(int oldId, int newId);

        /// <summary>
        /// Delegates to the subclass's Dispose(bool), which keeps its own _disposed guard.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Fills the overlaid struct and copies its 12 bytes into the input buffer of the socket's
        /// keep-alive control. Times are in milliseconds, and On_Off becomes 1 or 0. Returns
        /// IOControl's count of output bytes, called here with no output buffer.
        /// </summary>
        public unsafe int SetKeepAliveValues(Socket Socket, bool On_Off, uint KeepaLiveTime, uint KeepaLiveInterval)
        {
            TcpKeepAlive KeepAliveValues = new TcpKeepAlive();
            KeepAliveValues.On_Off = Convert.ToUInt32(On_Off);
            KeepAliveValues.KeepaLiveTime = KeepaLiveTime;
            KeepAliveValues.KeepaLiveInterval = KeepaLiveInterval;
            Byte[] InValue = new Byte[12];
            for (int i = 0; i < 12; i++)
            {
                InValue[i] = KeepAliveValues.Bytes[i];
            }
            return Socket.IOControl(IOControlCode.KeepAliveValues, InValue, null);
        }

       
        protected abstract void Dispose(bool disposing);

    }
}

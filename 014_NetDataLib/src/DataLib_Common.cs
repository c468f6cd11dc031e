using NetCommonLib;
using System;
using ProtoBuf;
using System.Net;
using System.Net.Sockets;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace NetDataLib
{
    public delegate void ByteArrayDelegate(byte[] aData);
    public delegate void ByteArrayFromDelegate(byte[] aData, EndPoint aLocalEndPoint, EndPoint aRemoteEndPoint);
    public delegate void ByteArrayIndexDelegate(byte[] aData, int aIndex);
}

namespace NetDataLib
{
    public delegate long DataPacketDelegate(DataPacket aPacket);
    public delegate long RawDataPacketDelegate(byte[] aPacket);
    public delegate long RetrieveContentsDataDelegate(ref ContentsData aContentsData);
    public delegate long ProcessExceptionDelegate(ExceptionData aException);

    // Application Types
    [Serializable]
    public enum ContentsType
    {
        /// <summary>
        /// Values are distinct powers of two, so categories can be combined and tested as bit
        /// flags.
        /// </summary>
        ALIVEDATA = 1,
        PAR = 2,
        RPC = 4,
        FILE_TEXT = 8,
        FILE_BIN = 16,
        MULTIMEDIA = 32,
        EXCEPTION = 64,
        APP_ERROR = 128,
        /// <summary>
        /// Names VoiceConf uses. Voice shares the multimedia bit, which VoiceConf's receive filter
        /// 227 lets through; configuration travels on VoiceConf's own TCP links under two names,
        /// sent as CONFIGURATION and handled as CONFIGURATION_DATA.
        /// </summary>
        VOICECONF_DATA = MULTIMEDIA,
        CONFIGURATION_DATA = 256,
        CONFIGURATION = CONFIGURATION_DATA,
        /// <summary>
        /// Names the patient monitor's receive filter uses, on the bits of the types above.
        /// </summary>
        ParameterDefinition = RPC,
        ParameterValue = PAR,
        CprMonitorData = MULTIMEDIA,
        Warning = EXCEPTION
    };

    /// <summary>
    /// UNDEFINED is zero, so an unset field of this type reads as no codec.
    /// </summary>
    public enum SimCodec
    {
        UNDEFINED = 0,
        OPUS = 1,
        SPEEX = 2
    }

    /// <summary>
    /// NotUsed is -1 so that zero and one keep the usual false and true meaning.
    /// </summary>
    public enum TripleBool
    {
        NotUsed = -1,
        False = 0,
        True = 1
    }

    /// <summary>
    /// Connect, send and close return numeric status codes; OnAccept, OnRead and the other On
    /// methods take IAsyncResult and so fit the Begin/End asynchronous socket pattern.
    /// </summary>
    public interface ITransportation
    {
        int AddServiceData(ServiceData aServicedata);
        int CloseConnection();
        int Connect(Uri aUri, IPAddress aLocalEndpoint);
        int Connect(Uri aUri);
        bool IsConnected();
        bool IsReadyToReceive();
        bool IsReadyToSend();
        bool IsUsingAllNICs();
        void OnAccept(IAsyncResult aAsyncResult);
        void OnClose(IAsyncResult aAsyncResult);
        void OnConnect(IAsyncResult aAsyncResult);
        void OnRead(IAsyncResult aAsyncResult);
        void OnWrite(IAsyncResult aAsyncResult);
        long SendDataPacket(DataPacket aDataPacket);
        long SendMessage(Byte[] aBuffer);
        long SendMessageTo(Byte[] aBuffer, Uri aUri);
        LinkData GetLinkData();
        int GetMaxPacketSize();
        ProtocolType GetProtocolType();
        string[] GetUriList();
        void SetMaxPacketSize(int aMaxPacketSize);
        void SetUriList(string[] aUri);
        byte[] Decrypt(byte[] aBuffer);
        byte[] Encrypt(byte[] aBuffer);
    }

    public delegate void IncorrectPacketNo(string jobName);
}

namespace NetDataLib
{
    // Data Formatter Types
    [Serializable]
    public enum FormatterType
    {
        /// <summary>
        /// RAW is zero and every other value is a single bit, from 1 up to 0x1000, so formats may
        /// be OR-ed together; audio codecs start at 0x100.
        /// </summary>
        RAW = 0,
        BINARY = 1,
        C1 = 2,
        C2 = 4,
        C3 = 8,
        SOAP = 16,
        XML = 32,
        ZIP = 64,
        RAW_DATAPACKET = 128,
        PCM_UNCOMPRESSED = 0x100,
        MS_ADPCM = 0x200,
        GSM_6_10 = 0x400,
        SPEEX = 0x800,
        OPUS = 0x1000,
        /// <summary>
        /// Codec names VoiceConf advertises for its voice service.
        /// </summary>
        COMPRESSED_SPEEX = SPEEX,
        COMPRESSED_OPUS = OPUS,
        COMPRESSED_G729 = 0x2000
    };

    [Serializable]
    public enum ClientType
    {
        InstructorApplication,
        PatientMonitorApplication,
        SDKBaseboardTestApplication,
        SDKApplication
    }

    [Serializable]
    public enum LayoutKind
    {
        OBJECTS,
        KV,
        SEQUENTIAL,
        /// <summary>
        /// STREAM is set to 4 explicitly; the three earlier members take 0, 1 and 2.
        /// </summary>
        STREAM = 4,
        /// <summary>
        /// Layouts of VoiceConf's directed voice packets and its binary configuration packets.
        /// </summary>
        DIRECTED = 3,
        VCA_BINARY = 5
    };
}

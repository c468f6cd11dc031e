using System;
using System.IO;
using System.Text;


namespace NetDataLib.Serialization
{
  /// <summary>
  /// Serializes and deserializes DataPackets for transmission over the network.
  /// This class must not be changed since this would break the protocol between
  /// the client and the server and cause unpredicted behavior.
  /// </summary>
  public class DataPacketFormatter
  {
    private UTF8Encoding encoding = new UTF8Encoding();

    /// <summary>
    /// Deserializes a DataPacket from a byte stream. Does not serialize the received source and destination ip!
    /// </summary>
    /// <param name="ms">The stream to serialize from.</param>
    /// <returns>The deserialized DataPacket or null if invalid.</returns>
    public DataPacket Deserialize(MemoryStream ms)
    {
      DataPacket packet = new DataPacket();
      packet.mReceiverIp = DeserializeString(ms);
      packet.mSenderIp = DeserializeString(ms);
      packet.mSenderId = DeserializeString(ms);
      packet.mJobData = new JobData();
      packet.mJobData.mName = DeserializeString(ms);
      packet.mJobData.mRevision = DeserializeString(ms);
      packet.mContentsData = new ContentsData();
      packet.mContentsData.mName = DeserializeString(ms);
      packet.mContentsData.mType = (ContentsType)DeserializeLong(ms);
      packet.mContentsData.mLayoutKind = (LayoutKind)DeserializeLong(ms);
      packet.mContentsData.mFormatterType = (FormatterType)DeserializeLong(ms);
      packet.mContentsData.mFormatterVersion = DeserializeString(ms);
      // The sequence number is the only 4-byte field. Every other integer uses the 2-byte
      // SerializeLong form.
      packet.mContentsData.mSequenceNumber = (int)DeserializeUInt32(ms);
      packet.mContentsData.mSequenceEndNumber = (int)DeserializeLong(ms);
      packet.mContentsData.mData = DeserializeString(ms);
      long receiversLenght = DeserializeLong(ms);
      // The count has already passed the 0-65535 range of the two-byte field, so at most 65535
      // receivers are possible.
      packet.mContentsData.mReceivers = new string[receiversLenght];
      for (long i = 0; i < receiversLenght; ++i)
      {
        packet.mContentsData.mReceivers[i] = DeserializeString(ms);
      }
      return packet;
    }

    /// <summary>
    /// Serializes a DataPacket to a byte stream. Does not serialize the received source and destination ip!
    /// </summary>
    /// <param name="ms">The stream to serialize to.</param>
    /// <param name="aPacket">The DataPacket to serialize.</param>
    public void Serialize(MemoryStream ms, DataPacket aPacket)
    {
      SerializeString(ms, aPacket.mReceiverIp);
      SerializeString(ms, aPacket.mSenderIp);
      SerializeString(ms, aPacket.mSenderId);
      JobData lJobData = aPacket.mJobData;
      if (null == lJobData)
      {
        lJobData = new JobData();
      }
      SerializeString(ms, lJobData.mName);
      SerializeString(ms, lJobData.mRevision);
      ContentsData lContellets = aPacket.mContentsData;
      if (null == lContellets)
      {
        lContellets = new ContentsData();
      }
      SerializeString(ms, lContellets.mName);
      // Enums and the sequence end number are cast to int and must fall in 0-65535, or
      // SerializeLong throws during serialization.
      SerializeLong(ms, (int)lContellets.mType);
      SerializeLong(ms, (int)lContellets.mLayoutKind);
      SerializeLong(ms, (int)lContellets.mFormatterType);
      SerializeString(ms, lContellets.mFormatterVersion);
      SerializeUInt32(ms, (uint)lContellets.mSequenceNumber);
      SerializeLong(ms, (int)lContellets.mSequenceEndNumber);
      SerializeString(ms, lContellets.mData);
      if (null == lContellets.mReceivers)
      {
        // A null receiver list is replaced in the caller's packet, which changes the object being
        // serialized.
        lContellets.mReceivers = new string[0];
      }
      SerializeLong(ms, lContellets.mReceivers.Length);
      for (int i = 0; i < lContellets.mReceivers.Length; ++i)
      {
        SerializeString(ms, lContellets.mReceivers[i]);
      }
    }


    private void SerializeLong(MemoryStream ms, long l)
    {
      //Serializes the long
      if (l > 65535L || l < 0L)
      {
        // shouldnt happen but would indicate a bug
        ClientWarningManager.get().reportTrace("####################### DataPacketFormatter only supports integers between 0 and 65535");
        throw new Exception("DataPacketFormatter only supports integers between 0 and 65535");
      }

      // Little-endian two bytes: 300 is written as 44, then 1.
      long lower = l % 256L;
      long upper = (l - lower) / 256L;

      ms.WriteByte((byte)lower);
      ms.WriteByte((byte)upper);
    }

    private long DeserializeLong(MemoryStream ms)
    {
      // Deserializes the long
      long lower = ms.ReadByte();
      // At end of stream ReadByte returns -1, so a truncated packet decodes to a wrong or negative
      // value instead of throwing.
      long upper = ms.ReadByte();
      return (lower + (upper * 256L));
    }

    private void SerializeUInt32(MemoryStream ms, uint i)
    {
      // Serializes the unsigned integer
      ms.WriteByte((byte)((i >> 16) % 256));
      ms.WriteByte((byte)((i >> 24) % 256));
      ms.WriteByte((byte)(i % 256));
      ms.WriteByte((byte)((i >> 8) % 256));
    }

    private uint DeserializeUInt32(MemoryStream ms)
    {
      // Deserializes the unsigned integer
      int b = ms.ReadByte() + (ms.ReadByte() << 8);
      uint a = (uint)(ms.ReadByte() + (ms.ReadByte() << 8));
      return (uint)(b << 16) + a;
    }

    private void SerializeBool(MemoryStream ms, Boolean b)
    {
      // Serializes a boolean
      ms.WriteByte((byte)(b ? 1 : 0));
    }

    private Boolean DeserializeBool(MemoryStream ms)
    {
      // Deserializes a boolean
      return (1 == ms.ReadByte());
    }

    private void SerializeString(MemoryStream ms, String s)
    {
      // Serializes a string
      if (null == s)
      {
        s = "";
      }
      byte[] lBytes = encoding.GetBytes(s);
      // The limit counts UTF-8 bytes, not characters, because the length prefix is a 2-byte
      // SerializeLong.
      if (lBytes.Length > 65535 || lBytes.Length < 0)
      {    
        throw new Exception("DataPacketFormatter only supports strings of length 0-65535");
      }
      SerializeLong(ms, lBytes.Length);
      ms.Write(lBytes, 0, lBytes.Length);
    }

    private String DeserializeString(MemoryStream ms)
    {
      // Deserializes a string
      long length = 0;
      byte[] lBytes = null;
      length = DeserializeLong(ms);
      lBytes = new byte[length];
      // The return value of Read is ignored. If the stream is short, the missing bytes stay zero
      // and decode as NUL characters.
      ms.Read(lBytes, 0, (int)length);

      return encoding.GetString(lBytes);
    }
  }
}

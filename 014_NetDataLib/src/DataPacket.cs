/**
 * @file Class NetDataLib.DataPacket used to wrap a networkmessage's nugget
 * */

using System;
using System.IO;
using System.Text;


namespace NetDataLib
{
  /**
   * @class DataPacket is used to wrap a networkmessage's nugget
   * */
  [Serializable]
  public class DataPacket
  {
    /// <summary>
    /// Not carried by CompressedDataPacket; decoded packets always have null here and in mSenderIp.
    /// </summary>
    public string mReceiverIp;    //!< Receivers IP robably in format 192.168.4.253
    public string mSenderIp;      //!< Senders IP robably in format 192.168.4.253
    public string mSenderId;      //!< SenderId uniquely identifies client defined as sender.
    public JobData mJobData;      //!< The meta info (not the transported payload proper) agout the embedded message in this packet.
    /// <summary>
    /// Only mLayoutKind and the payload survive CompressedDataPacket; the other fields are refilled
    /// with fixed values on decode.
    /// </summary>
    public ContentsData mContentsData;  //!<< The payload proper in serializa format (Also see function compressedDataPacket that encaplatsds this into a lighter running format

  }

  /**
   * @class CompressedDataPacket encapsulates networkmessage transfers between groups
   */
  [Serializable]
  public class CompressedDataPacket
  {
    /// <summary>
    /// Raw binary layout is mSenderId, job name, send counter as int32, jobs total as int32, time
    /// of last send as int64, layout kind as int16, payload length as int32, then the payload
    /// bytes.
    /// </summary>
    public string Data; //!< The serialized packet, either base64 encoded or as encoded text

    /**
     * Constructor takes as source (non-compressed "full") DataPacket
     * @param src Uncompressed DataPacket being source data
     * @param base64encode Flag choosing how to fill in the embedded data variable.
     * */
    public CompressedDataPacket (DataPacket src, bool base64encode)
    {
      this.SetDataPacket(src, base64encode);
    }


    /**
     * Fills in the local data elements form an uncompressed source DataPacket. The (Message Serializer tecnique) used here is based on aon explicit serializer where the message payload elements are written to a stream explicitly.
     * @param packet The source message in full-form (dictionary intensive)
     * @param base64encode Flag selcting how the message pont proper data (label "Data") should be accessed ("encoded") from the local bytebufffer.
     * 
     * */
    private void SetDataPacket(DataPacket packet, bool base64encode)
    {
      MemoryStream ms = new MemoryStream();
      // windows-1252 maps all 256 byte values, which is what lets the non-base64 mode carry binary
      // as a string.
      BinaryWriter bw = new BinaryWriter(ms, encoding);

      // Strings are length-prefixed by BinaryWriter; a null sender id or job name throws here.
      bw.Write(packet.mSenderId);
      bw.Write(packet.mJobData.mName);
      // Both counters are narrowed from long to int32, so values above int.MaxValue wrap.
      bw.Write((int)packet.mJobData.mSendCounter);
      bw.Write((int)packet.mJobData.mJobsTotalCounter);
      // Always written; a reader given a null version or one below 2.3 skips it.
      bw.Write((long)packet.mJobData.mTimeOfLastSend);
      bw.Write((Int16)packet.mContentsData.mLayoutKind);
      byte[] arr = packet.mContentsData.GetBinary();
      // Length prefix lets the reader take exactly the payload bytes.
      bw.Write(arr.Length);
      bw.Write(arr);
      bw.Close();

      // Base64 when requested; otherwise each byte becomes one windows-1252 character.
      this.Data = (base64encode ? Convert.ToBase64String(ms.ToArray()) : encoding.GetString(ms.ToArray()));
    }

    public DataPacket GetDataPacket (bool base64decode)
    {
      // Without a version the packet is read as the constructor writes it, time field included.
      return GetDataPacket(base64decode, new Version(2, 3));
    }

    public DataPacket GetDataPacket (bool base64decode, Version aPacketVersion)
    {
      // base64decode must match the flag used when the packet was written.
      BinaryReader br = new BinaryReader(new MemoryStream(base64decode ? Convert.FromBase64String(Data) : encoding.GetBytes(Data)), encoding);


      DataPacket packet = new DataPacket ();

      packet.mReceiverIp = null;
      packet.mSenderId = br.ReadString();
      packet.mSenderIp = null;
      packet.mJobData = new JobData();
      packet.mJobData.mName = br.ReadString();
      packet.mJobData.mRevision = null;
      // Fields absent from the compact form get fixed defaults.
      packet.mJobData.mSendOnChange = true;
      packet.mJobData.mSendInterval = -1;
      packet.mJobData.mReceiveCounter = 0;
      packet.mJobData.mReceiveTotalCounter = 0;
      packet.mJobData.mSendCounter = br.ReadInt32();
      packet.mJobData.mJobsTotalCounter = br.ReadInt32();
      // Only versions 2.3 and up carry mTimeOfLastSend; for 2.3, Major 2 and Minor 3 passes, while
      // 2.2 does not.
      if(null != aPacketVersion)
      {
        // Only if Message is from version 2.3 or above
        if(2 < aPacketVersion.Major || (2 == aPacketVersion.Major && 2 < aPacketVersion.Minor))
        {
          packet.mJobData.mTimeOfLastSend = br.ReadInt64();
        }
      }

      packet.mContentsData = new ContentsData ();
      // Fixed contents metadata; only the layout kind and payload come from the stream.
      packet.mContentsData.mName = "SP";
      packet.mContentsData.mType = ContentsType.PAR;
      packet.mContentsData.mLayoutKind = (LayoutKind)br.ReadInt16();
      packet.mContentsData.mFormatterType = FormatterType.C1;
      packet.mContentsData.mFormatterVersion = "0";
      packet.mContentsData.mOrderIsCritical = true;
      packet.mContentsData.mSequenceNumber = 0;
      packet.mContentsData.mSequenceEndNumber = 0;
      packet.mContentsData.mReceivers = null;
      // ReadBytes returns fewer bytes rather than throwing if the stream is short.
      int len = br.ReadInt32();
      byte[] arr = br.ReadBytes(len);
      packet.mContentsData.SetBinary(arr);

      br.Close();

      return packet;
    }

    /// <summary>
    /// Shared by writer and reader; both sides must agree on it or the text form decodes wrongly.
    /// </summary>
    private static Encoding encoding = Encoding.GetEncoding("windows-1252"); //!< Encoding used for the serialized packet
  }

}

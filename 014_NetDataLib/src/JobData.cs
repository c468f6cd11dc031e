/**
 * @file
 * Class NetDataLib.JobData used to wrap a networkmessage's machinery-related information.
 * */
using System;

namespace NetDataLib
{
  /**
   * Class JobData holds the meta information about a network message.
   */
  [Serializable]
  public class JobData
  {
    /// <summary>
    /// Standard Constructor
    /// </summary>
    public JobData ()
    {
    }
    /// <summary>
    /// Copy-Constructor
    /// </summary>
    public JobData (JobData org)
    {
      // Copy constructor; every field is a value type or an immutable string, so the copy shares
      // nothing mutable with org.
      this.mName = org.mName;                       //!< Human-readable identification of this simple message object transported over the network.
      this.mRevision = org.mRevision;               //!< Revision string of data transported
      this.mSendOnChange = org.mSendOnChange;
      this.mSendInterval = org.mSendInterval;
      this.mReceiveCounter = org.mReceiveCounter;   //!< Numeric counters tracking the number of messages received per second by this data networkmessage name (incoming / "RX" )
      this.mReceiveTotalCounter = org.mReceiveTotalCounter;    //!< Numeric counters tracking the number of messages received in total by this data networkmessage name (incoming / "RX" )
      this.mSendCounter = org.mSendCounter;                    //!< Numeric counters tracking the number of messages sent per second by this data networkmessage name (outgoing / "TX" )
      this.mSendTotalCounter = org.mSendTotalCounter;          //!< Numeric counters tracking the number of messages sent in total by this data networkmessage name (outgoing / "TX" )
      // Despite the name, mJobsTotalCounter is written as a 32-bit int by CompressedDataPacket, so
      // large values are truncated.
      this.mJobsTotalCounter = org.mJobsTotalCounter;          //!< Numeric counters tracking the number of jobs done per second by this data networkmessage name (outgoing / "TX" )
      // Written by CompressedDataPacket but only read back when the packet version is above 2.2.
      this.mTimeOfLastSend = org.mTimeOfLastSend;
    }
    public string mName;            //!<  Human-readable identification of this simple message object transported over the network
    public string mRevision;        //!<  Revision string of data transported
    public bool mSendOnChange;
    /// <summary>
    /// CompressedDataPacket does not carry this; decoded packets always get -1 with mSendOnChange
    /// true.
    /// </summary>
    public long mSendInterval;

    public long mReceiveCounter;    //!<  Numeric counters tracking the number of messages received per second by this data networkmessage name (incoming / "RX" )
    public long mReceiveTotalCounter;      //!<  Numeric counters tracking the number of messages received in total by this data networkmessage name (incoming / "RX" )
    public long mSendCounter;              //!<  Numeric counters tracking the number of messages sent per second by this data networkmessage name (outgoing / "TX" )
    public long mSendTotalCounter;         //!<  Numeric counters tracking the number of messages sent in total by this data networkmessage name (outgoing / "TX" )
    public long mJobsTotalCounter;         //!<  Numeric counters tracking the number of jobs done per second by this data networkmessage name (outgoing / "TX" )
    /// <summary>
    /// A long; CompressedDataPacket writes it as 8 bytes.
    /// </summary>
    public long mTimeOfLastSend;
  }
}

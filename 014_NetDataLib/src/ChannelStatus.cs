/**
 * @file Data representation of the status of a sound channel.
 * */
using System;

namespace NetDataLib
{
  /**
   * Class ChannelStatus
   */
  [Serializable]
  public class ChannelStatus
  {
    /**
     * Standard Constructor
     */
    public ChannelStatus ()
    {
    }

    /// <summary>
    /// Pairs a channel name with a one-byte status.
    /// </summary>
    public string mName;    //!<  Name of the channel
    public byte mStatus;    //!<  Device status of the channel
  }
}

/**
 * @file Data representation of loudspeakers.
 * */
using System;

namespace NetDataLib
{
  /**
   * Class SoundData
   */
  [Serializable]
  public class SoundData
  {
    /**
     * Standard Constructor
     */
    public SoundData ()
    {
    }

    /// <summary>
    /// The flags below are independent fields; nothing here keeps them mutually exclusive.
    /// </summary>
    public string mSender;                    //!<  Sender's name
    public bool mSenderIsManikin;             //!<  True if sendeer is a Manikin
    public bool mSenderIsManikinWithFirstGenLinkbox; //!<  True if sender has a first generation link box
    public bool mSenderIsManikinWithSecondGenLinkbox; //!<  True if sender has a second generation link box
    public bool mSenderIsVirtualManikin;          //!<  True if sender is a virtual (software only) Manikin
    /// <summary>
    /// One entry per speaker channel; may be null.
    /// </summary>
    public ChannelStatus[] mChannelStatus;        //!<  Name and device status of all speaker channels
  }
}

/**
 * @file
 * Class NetDataLib.LinkData used to wrap a networkmessage's physical address and service information, eg. which real-world physical address(es) a network endpoint can be reached on and which service the network endpoint runs.
 */


namespace NetDataLib
{


  /**
   * Class LinkData
   */
  [System.Serializable]
  public class LinkData
  {
    /// <summary>
    /// Standard Constructor
    /// </summary>
    public LinkData ()
    {
    }
    /// <summary>
    /// Set by UdpReceiver to the lower-cased host alias followed by a space and the URI.
    /// </summary>
    public string mName;                //!<  Human-readable identification of this node in the network.
    /// <summary>
    /// UdpReceiver fills this with exactly one entry.
    /// </summary>
    public string[] mUriList;           //!<  Address(es) under at which this node in the network can be reached for service
    /// <summary>
    /// UdpReceiver leaves this null.
    /// </summary>
    public ServiceData[] mServiceDataList;  //!<  One or more named services to which this node in the network is ready to subscribe
  }
}

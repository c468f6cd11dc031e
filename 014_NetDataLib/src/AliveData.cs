/**
 * @file Class NetDataLib.AliveData used to wrap a networkmessage's aliveping data.
 * */

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NetDataLib
{

  /**
   * @class AliveData is used to mark that a listener (for example the ClientManager) is still up and listening for traffic. There might be several aliveness pingers in the network as in All clients, All masters, etc...
   * */
  [Serializable]
  public class AliveData
  {
    /// <summary>
    /// Serialized with the binary formatter, so renaming or retyping fields breaks exchange with
    /// peers.
    /// </summary>
    public string mSender;  //!<  The sender
    public string mIP;      //!<  The senders IP-address
    public string mRev;   //!< The revision number

    public long mTime;      //!<  The time of the last aliveness status changes

    /// <summary>
    /// OptionalField lets data from peers without this field still deserialize, leaving the
    /// default.
    /// </summary>
    [OptionalField(VersionAdded = 4)]
    public string LinkBoxId = ""; //!< Set in AliveData.cs - the linkbox's Serial number  (new in 2018.?)
    /// <summary>
    /// 0 means not that type or unknown.
    /// </summary>
    [OptionalField(VersionAdded = 2)]
    public Int16 SimMan3GManikinType = 0; //!< 0 indicates that the listed type is either not a Sim-Man3G or that it is unknown, otherwise it will have the numeric value of  SimMan3GManikinType for which there are joint definitions maintained in several different languages in SimManManikinPresetsCatalog
    [OptionalField(VersionAdded = 2)]
    public bool IsVirtualManikin = false; //!< "true" value here indicates whether or not this host is a computer virtual Manikin for which the according SimMan3GManikinType shouldn't be applied in the standard way (because then Flowtrainer.exe might do something unexpected and cause the entity to match the Executor which isn't satisfied).
    [OptionalField(VersionAdded = 3)]
    public bool ConnectBack = false; //!< "true" value here indicates that the entity service publishing this alive data is willing and prepared to also accept connections from other network entities, even though the service port hasn't been correctly forwarded to he publishing entity itself

    /// <summary>
    /// Same optional rule as above; mSoundStatus and the fields below it carry no such attribute.
    /// </summary>
    [OptionalField(VersionAdded = 5)]
    public string mARev;       //!<  The protocol revision system is based on maintaining one version for entities that can still be supported (Master, ClientManager and perhaps a few more controllers and special devices) and another version for session specific devices. This should help out with a solution for just allowing session devices to be upgraded, but not master and controller entities.
    public ChannelStatus[] mSoundStatus; //!<  Status of sound (commlink) channels

    /* Fields that we want grouped as a separate session information object and which indicates of wether or not this host is aware of the existence of a session and other members of that or any other session in the network */
    public Session mSession;

    /** @brief This information is used by all the clients when they get a notice about the alive ping. The change of mRPC should mean that: "The content really did change, I am NOT just cycling back these rumors. Please wait for the new content".
     *   The problem is when several masters are running simultaniously. Normally all clients treat the executor as master when it operates. However, if 2 masters where running we need a way of calculating which of them was sending vs. "received". For example imagine masterA changing state, then sending to all clients but only reaching some of them. The other "deaf" ones will rely on the vogon bridge to hear the same notice from another client. The "working" clients that already accepted the notice in turn send the notice eg. to masterB. Now for masterB it would seem like a new notice all just came in about the new state, which isn't true, they have been changed before, they are just being disseminated over the network a bit slower then usual. Note: (This is not just a master problem it could happen with all entities).
     * So: mRPC is the count of RemoteCallsPackets. Used for identification of new ALIVE envelope request from third party. The counter should only be increased when an actual change has been made in the namechanger oblects, not just because of agreement. */
    public string mRPC;               //!<  Should all be merged into header of networkmessage data format?
    /// <summary>
    /// Names of the jobs this host subscribes to.
    /// </summary>
    public List<string> mLink;        //!<  Should all be merged into header of networkmessage data format? (This should be the name of the jobs that the host is subscribing for, we are talking flat mode now).
  }
}

/**
 * @file Class NetDataLib.SimPacket used to wrap simulator data.
 */

using System;
using System.IO;
using ProtoBuf;

namespace NetDataLib
{
  /**
   * @class SimPacket used to wrap simulator data.
   */
  [ProtoContract]
  public class SimPacket
  {
    /// <summary>
    /// The ProtoMember numbers 1 to 6 are the wire tags; changing or reusing one breaks decoding of
    /// packets from other builds.
    /// </summary>
    [ProtoMember(1)] public uint PacketNumber { get; set; } //!< Packet number
    [ProtoMember(2)] public SimCodec SimCodec { get; set; } //!< Simulation codec, opus or pcm
    /// <summary>
    /// Public field behind Data; writing it directly skips the copy the constructor makes.
    /// </summary>
    public byte[] mData = null; //!< Variable holding data of the given type.
    [ProtoMember(3)]
    public byte[] Data //!< Data property defines a copy of the incoming data.
    {
      get
      {
        return this.mData;
      }
      set
      {
        this.mData = value;
      }
    }
    /// <summary>
    /// The nullable uint fields below are only written when set, so null means absent rather than
    /// 0.
    /// </summary>
    [ProtoMember(4)] public uint? cutOffFrequency { get; set; } //!< Cut-off frequency
    [ProtoMember(5)] public uint? speakerVolume { get; set; } //!< Speaker volume
    [ProtoMember(6)] public uint? micVolume { get; set; } //!< Microphone volume

    /// <summary>
    /// Parameterless constructor used by protobuf-net when deserializing.
    /// </summary>
    SimPacket() {}

    public SimPacket(uint packetNumber, SimCodec simCodec, byte[] data)
    {
      this.PacketNumber = packetNumber;
      this.SimCodec = simCodec;
      // The data is copied, so later changes to the caller's array do not change the packet; a
      // null data array throws.
      this.Data = new byte[data.Length];
      Buffer.BlockCopy(data, 0, this.Data, 0, data.Length);
    }

    /// <summary>
    /// Any decoding failure, including a null stream, gives false and a null packet instead of an
    /// exception.
    /// </summary>
    public static bool TryDeserialize(byte[] stream, out SimPacket simPacket)
    {
      try
      {
        using(MemoryStream ms = new MemoryStream(stream))
          simPacket = Serializer.Deserialize<SimPacket>(ms);
      }
      catch
      {
        simPacket = null;
        return false;
      }
      return true;
    }
  }
}

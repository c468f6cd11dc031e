/*
 * Adds a Serialize extension method to SimPacket that encodes it with protobuf-net into a new byte
 * array.
 */
using System.IO;
using System.Linq;
using ProtoBuf;


namespace NetDataLib
{
    public static class SimPacketSerialization
    {
        public static byte[] Serialize(this SimPacket simPacket)
        {
            using (var stream = new MemoryStream() )
            {
                ProtoBuf.Serializer.Serialize(stream, simPacket);
                return stream.ToArray();
            }
        }
    }
}

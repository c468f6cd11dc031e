// Stand-in for part of the Google.ProtocolBuffersLite 2.4.1 runtime (not served here): an
// immutable byte sequence that a message can be parsed from.
using System;

namespace Google.ProtocolBuffers
{
    public sealed class ByteString
    {
        private readonly byte[] bytes;

        private ByteString(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public static ByteString CopyFrom(byte[] bytes)
        {
            return new ByteString((byte[])bytes.Clone());
        }

        public int Length
        {
            get { return bytes.Length; }
        }

        public byte[] ToByteArray()
        {
            return (byte[])bytes.Clone();
        }
    }
}

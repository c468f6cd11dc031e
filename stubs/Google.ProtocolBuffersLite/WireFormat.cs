// Stand-in for part of the Google.ProtocolBuffersLite 2.4.1 runtime (not served here): wire-format
// helpers, the exceptions and the null check that the generated lite messages call.
using System;
using System.IO;

namespace Google.ProtocolBuffers
{
    public static class WireFormat
    {
        public const int WireTypeVarint = 0;
        public const int WireTypeFixed64 = 1;
        public const int WireTypeLengthDelimited = 2;
        public const int WireTypeStartGroup = 3;
        public const int WireTypeEndGroup = 4;
        public const int WireTypeFixed32 = 5;

        public static uint MakeTag(int fieldNumber, int wireType)
        {
            return (uint)((fieldNumber << 3) | wireType);
        }

        public static int GetTagWireType(uint tag)
        {
            return (int)(tag & 7);
        }

        public static int GetTagFieldNumber(uint tag)
        {
            return (int)(tag >> 3);
        }

        public static bool IsEndGroupTag(uint tag)
        {
            return GetTagWireType(tag) == WireTypeEndGroup;
        }
    }

    public class InvalidProtocolBufferException : IOException
    {
        public InvalidProtocolBufferException(string message)
            : base(message)
        {
        }

        public static InvalidProtocolBufferException InvalidTag()
        {
            return new InvalidProtocolBufferException("Protocol message contained an invalid tag (zero).");
        }

        internal static InvalidProtocolBufferException Truncated()
        {
            return new InvalidProtocolBufferException("While parsing a protocol message, the input ended unexpectedly.");
        }

        internal static InvalidProtocolBufferException MalformedVarint()
        {
            return new InvalidProtocolBufferException("CodedInputStream encountered a malformed varint.");
        }
    }

    public class UninitializedMessageException : Exception
    {
        public UninitializedMessageException(IMessageLite message)
            : base("Message missing required fields: " + message.GetType().Name)
        {
        }

        public InvalidProtocolBufferException AsInvalidProtocolBufferException()
        {
            return new InvalidProtocolBufferException(Message);
        }
    }

    public static class ThrowHelper
    {
        public static void ThrowIfNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}

namespace Google.ProtocolBuffers.Descriptors
{
    /// <summary>
    /// Field types an extension can declare; the generated files declare message extensions only.
    /// </summary>
    public enum FieldType
    {
        Message
    }
}

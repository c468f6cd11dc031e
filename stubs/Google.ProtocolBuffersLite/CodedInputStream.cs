// Stand-in for part of the Google.ProtocolBuffersLite 2.4.1 runtime (not served here): the coded
// input stream, reading the protocol buffer wire format from a byte buffer with nested length
// limits for embedded messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Google.ProtocolBuffers
{
    public interface ICodedInputStream
    {
        bool ReadTag(out uint fieldTag, out string fieldName);
        bool ReadString(ref string value);
        bool ReadBool(ref bool value);
        bool ReadInt32(ref int value);
        bool ReadDouble(ref double value);
        void ReadMessage(IBuilderLite builder, ExtensionRegistry extensionRegistry);
        void ReadMessageArray<T>(uint fieldTag, string fieldName, ICollection<T> list, T messageType, ExtensionRegistry registry) where T : IMessageLite;
        bool SkipField();
    }

    public sealed class CodedInputStream : ICodedInputStream
    {
        private readonly byte[] buffer;
        private int position;
        private int limit;
        private uint lastTag;

        private CodedInputStream(byte[] buffer, int offset, int length)
        {
            this.buffer = buffer;
            position = offset;
            limit = offset + length;
        }

        public static CodedInputStream CreateInstance(byte[] buffer)
        {
            return new CodedInputStream(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Reads the rest of the stream into memory; a message is parsed from one buffer.
        /// </summary>
        public static CodedInputStream CreateInstance(Stream input)
        {
            MemoryStream copy = new MemoryStream();
            input.CopyTo(copy);
            return CreateInstance(copy.ToArray());
        }

        public bool IsAtEnd
        {
            get { return position >= limit; }
        }

        public bool ReadTag(out uint fieldTag, out string fieldName)
        {
            fieldName = null;
            if (IsAtEnd)
            {
                fieldTag = 0;
                lastTag = 0;
                return false;
            }
            // A zero tag is returned here as a normal tag. The library's ReadTag throws InvalidTag
            // for it, so in this stub the caller's tag-0 case is what rejects it.
            fieldTag = ReadRawVarint32();
            lastTag = fieldTag;
            return true;
        }

        public bool ReadString(ref string value)
        {
            int length = (int)ReadRawVarint32();
            CheckAvailable(length);
            value = Encoding.UTF8.GetString(buffer, position, length);
            position += length;
            return true;
        }

        public bool ReadBool(ref bool value)
        {
            value = ReadRawVarint64() != 0;
            return true;
        }

        public bool ReadInt32(ref int value)
        {
            value = (int)ReadRawVarint64();
            return true;
        }

        public bool ReadDouble(ref double value)
        {
            CheckAvailable(8);
            value = BitConverter.Int64BitsToDouble((long)ReadRawLittleEndian64());
            return true;
        }

        public void ReadMessage(IBuilderLite builder, ExtensionRegistry extensionRegistry)
        {
            // Unlike the library, this stub keeps no nesting depth count, so it never throws the
            // library's recursion-limit error. It also checks only that the nested merge consumed
            // exactly the given length.
            int length = (int)ReadRawVarint32();
            CheckAvailable(length);
            int oldLimit = limit;
            limit = position + length;
            builder.WeakMergeFrom(this, extensionRegistry);
            if (position != limit)
            {
                throw InvalidProtocolBufferException.Truncated();
            }
            limit = oldLimit;
        }

        /// <summary>
        /// Reads one element; further elements with the same tag come back through the caller's
        /// tag loop.
        /// </summary>
        public void ReadMessageArray<T>(uint fieldTag, string fieldName, ICollection<T> list, T messageType, ExtensionRegistry registry) where T : IMessageLite
        {
            IBuilderLite builder = messageType.WeakCreateBuilderForType();
            ReadMessage(builder, registry);
            list.Add((T)builder.WeakBuildPartial());
        }

        public bool SkipField()
        {
            switch (WireFormat.GetTagWireType(lastTag))
            {
                case WireFormat.WireTypeVarint:
                    ReadRawVarint64();
                    return true;
                case WireFormat.WireTypeFixed64:
                    Skip(8);
                    return true;
                case WireFormat.WireTypeLengthDelimited:
                    Skip((int)ReadRawVarint32());
                    return true;
                case WireFormat.WireTypeStartGroup:
                    uint startTag = lastTag;
                    uint tag;
                    string name;
                    while (ReadTag(out tag, out name))
                    {
                        if (!SkipField())
                        {
                            break;
                        }
                    }
                    if (lastTag != WireFormat.MakeTag(WireFormat.GetTagFieldNumber(startTag), WireFormat.WireTypeEndGroup))
                    {
                        throw new InvalidProtocolBufferException("Protocol message end-group tag did not match expected tag.");
                    }
                    return true;
                case WireFormat.WireTypeEndGroup:
                    return false;
                case WireFormat.WireTypeFixed32:
                    Skip(4);
                    return true;
                default:
                    throw new InvalidProtocolBufferException("Protocol message tag had invalid wire type.");
            }
        }

        private void Skip(int length)
        {
            CheckAvailable(length);
            position += length;
        }

        private void CheckAvailable(int length)
        {
            if (length < 0 || length > limit - position)
            {
                throw InvalidProtocolBufferException.Truncated();
            }
        }

        internal uint ReadRawVarint32()
        {
            return (uint)ReadRawVarint64();
        }

        internal ulong ReadRawVarint64()
        {
            ulong result = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                CheckAvailable(1);
                byte b = buffer[position++];
                result |= (ulong)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                {
                    return result;
                }
            }
            throw InvalidProtocolBufferException.MalformedVarint();
        }

        private ulong ReadRawLittleEndian64()
        {
            ulong result = 0;
            for (int i = 0; i < 8; i++)
            {
                result |= (ulong)buffer[position++] << (8 * i);
            }
            return result;
        }
    }
}

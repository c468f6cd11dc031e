// Stand-in for part of the Google.ProtocolBuffersLite 2.4.1 runtime (not served here): the coded
// output stream, writing the protocol buffer wire format (varints, little-endian fixed64,
// length-delimited strings and messages).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Google.ProtocolBuffers
{
    public interface ICodedOutputStream
    {
        void WriteString(int fieldNumber, string fieldName, string value);
        void WriteBool(int fieldNumber, string fieldName, bool value);
        void WriteInt32(int fieldNumber, string fieldName, int value);
        void WriteDouble(int fieldNumber, string fieldName, double value);
        void WriteMessage(int fieldNumber, string fieldName, IMessageLite value);
        void WriteMessageArray<T>(int fieldNumber, string fieldName, IEnumerable<T> list) where T : IMessageLite;
        void Flush();
    }

    public sealed class CodedOutputStream : ICodedOutputStream
    {
        private readonly Stream output;

        private CodedOutputStream(Stream output)
        {
            this.output = output;
        }

        /// <summary>
        /// Every write goes straight to the stream here, with no buffer, so Flush only passes the
        /// call on to the stream, unlike the library's CodedOutputStream, which buffers writes
        /// until Flush or a full buffer pushes them out.
        /// </summary>
        public static CodedOutputStream CreateInstance(Stream output)
        {
            return new CodedOutputStream(output);
        }

        public static CodedOutputStream CreateInstance(byte[] flatArray)
        {
            // Writing past the end of the array raises MemoryStream's NotSupportedException in
            // this stub, unlike the library, which throws its OutOfSpaceException.
            return new CodedOutputStream(new MemoryStream(flatArray, true));
        }

        #region Writing
        public void WriteString(int fieldNumber, string fieldName, string value)
        {
            WriteTag(fieldNumber, WireFormat.WireTypeLengthDelimited);
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            WriteRawVarint32((uint)bytes.Length);
            output.Write(bytes, 0, bytes.Length);
        }

        public void WriteBool(int fieldNumber, string fieldName, bool value)
        {
            WriteTag(fieldNumber, WireFormat.WireTypeVarint);
            output.WriteByte(value ? (byte)1 : (byte)0);
        }

        public void WriteInt32(int fieldNumber, string fieldName, int value)
        {
            WriteTag(fieldNumber, WireFormat.WireTypeVarint);
            // Negative values are sign-extended to 64 bits, as the wire format requires.
            WriteRawVarint64((ulong)(long)value);
        }

        public void WriteDouble(int fieldNumber, string fieldName, double value)
        {
            WriteTag(fieldNumber, WireFormat.WireTypeFixed64);
            ulong bits = (ulong)BitConverter.DoubleToInt64Bits(value);
            for (int i = 0; i < 8; i++)
            {
                output.WriteByte((byte)(bits >> (8 * i)));
            }
        }

        public void WriteMessage(int fieldNumber, string fieldName, IMessageLite value)
        {
            WriteTag(fieldNumber, WireFormat.WireTypeLengthDelimited);
            WriteRawVarint32((uint)value.SerializedSize);
            value.WriteTo(this);
        }

        public void WriteMessageArray<T>(int fieldNumber, string fieldName, IEnumerable<T> list) where T : IMessageLite
        {
            foreach (T value in list)
            {
                WriteMessage(fieldNumber, fieldName, value);
            }
        }

        public void Flush()
        {
            output.Flush();
        }

        private void WriteTag(int fieldNumber, int wireType)
        {
            WriteRawVarint32(WireFormat.MakeTag(fieldNumber, wireType));
        }

        internal void WriteRawVarint32(uint value)
        {
            WriteRawVarint64(value);
        }

        internal void WriteRawVarint64(ulong value)
        {
            while (value > 0x7F)
            {
                output.WriteByte((byte)((value & 0x7F) | 0x80));
                value >>= 7;
            }
            output.WriteByte((byte)value);
        }
        #endregion

        #region Size computation
        public static int ComputeStringSize(int fieldNumber, string value)
        {
            int length = Encoding.UTF8.GetByteCount(value);
            return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong)length) + length;
        }

        public static int ComputeBoolSize(int fieldNumber, bool value)
        {
            return ComputeTagSize(fieldNumber) + 1;
        }

        public static int ComputeInt32Size(int fieldNumber, int value)
        {
            return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong)(long)value);
        }

        public static int ComputeDoubleSize(int fieldNumber, double value)
        {
            return ComputeTagSize(fieldNumber) + 8;
        }

        public static int ComputeMessageSize(int fieldNumber, IMessageLite value)
        {
            int size = value.SerializedSize;
            return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong)size) + size;
        }

        internal static int ComputeTagSize(int fieldNumber)
        {
            return ComputeRawVarint64Size(WireFormat.MakeTag(fieldNumber, 0));
        }

        internal static int ComputeRawVarint64Size(ulong value)
        {
            int size = 1;
            while (value > 0x7F)
            {
                value >>= 7;
                size++;
            }
            return size;
        }
        #endregion
    }
}

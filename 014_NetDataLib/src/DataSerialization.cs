/*
 * Converts the library's message types to and from byte arrays, and provides helpers that read and
 * write simple values on a MemoryStream. A DataPacket carries a two-byte, high-byte-first
 * formatter code in front of its body. SerializePacket writes that code from the
 * dataPacketFormatter app setting, and DeserializePacket reads it back to choose the binary
 * formatter, the XML serializer or the DataPacketFormatter. AliveData, SoundData and ExceptionData
 * are encoded with shared, statically created formatters, and most methods lock the formatter
 * instance they use. Failures caught here are logged to the console and returned as null or false
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using NetCommonLib;
using System.IO;
using NetDataLib.Serialization;
using System.Configuration;

namespace NetDataLib
{
    public static class DataSerialization
    {
        /// <summary>
        /// Strings are written in this single-byte code page, so for text inside the code page the
        /// byte count equals the character count; characters outside it do not come back unchanged.
        /// </summary>
        public static readonly Encoding DefaultEncoding = Encoding.GetEncoding("windows-1252");

        /// <summary>
        /// Every binary-mode method here locks this shared instance around its use. The
        /// PacketBinder limits which types Deserialize will create.
        /// </summary>
        private static BinaryFormatter binaryFormatter = new BinaryFormatter() { Binder = new PacketBinder() };
        /// <summary>
        /// Handles the raw and audio formatter codes for whole packets, reading or writing the body
        /// that follows the two-byte header.
        /// </summary>
        private static DataPacketFormatter dataPacketFormatter = new DataPacketFormatter();

        /// <summary>
        /// One XML serializer for each root type, built once and reused. Packet bodies use the
        /// DataPacket serializer; AliveData and ExceptionData each use their own.
        /// </summary>
        private static XmlSerializer mXmlAliveDataFormatter = new XmlSerializer(typeof(AliveData));
        private static XmlSerializer mXmlDataPacketFormatter = new XmlSerializer(typeof(DataPacket));
        private static XmlSerializer mXmlExceptionFormatter = new XmlSerializer(typeof(ExceptionData));

        public static FormatterType mPacketFormatterType = FormatterType.C1;

        /// <summary>
        /// Restricts deserialized types to what DataPacket, AliveData and SoundData hold: this library's own
        /// types, simple system values and AliveData's list of link names.
        /// </summary>
        private sealed class PacketBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the name from the stream with Type.GetType. It returns the type only when
            /// it comes from DataPacket's assembly, is List&lt;string&gt;, or is a primitive, enum
            /// or string from the core library assembly. Anything else, including a name that does
            /// not resolve, throws SerializationException, which the calling methods catch and turn
            /// into null. For example, System.Int32 passes, but System.DateTime is rejected because
            /// it is not primitive.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type != null &&
                    (type.Assembly == typeof(DataPacket).Assembly || type == typeof(List<string>) ||
                     (type.Assembly == typeof(object).Assembly && (type.IsPrimitive || type.IsEnum || type == typeof(string)))))
                {
                    return type;
                }
                throw new SerializationException("Type not allowed: " + typeName);
            }
        }

        /// <summary>
        /// These signatures match BitConverter.GetBytes and the BitConverter.ToX methods, so those
        /// can be passed in directly; byte order is therefore the host's.
        /// </summary>
        public delegate byte[] BitConvertFrom<T>(T val);
        public delegate T BitConvertTo<T>(byte[] data, int index);

        /// <summary>
        /// Reads exactly size bytes and converts them from offset 0. A short read at the end of the
        /// stream returns false with val left at its default, but the stream position has still
        /// moved past whatever bytes were there.
        /// </summary>
        static bool GetFromStream<T>(MemoryStream ms, out T val, BitConvertTo<T> convert, int size)
        {
            val = default(T); 
            byte[] data = new byte[size];
            if (ms.Read(data, 0, size) == size)
            {
                val = convert(data, 0);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Appends the value's bytes at the current position and returns false only when the write
        /// throws an IOException.
        /// </summary>
        static bool PushOntoStream<T>(MemoryStream ms, T val, BitConvertFrom<T> convert)
        {
            byte[] bytes = convert(val);
            try
            {
                ms.Write(bytes, 0, bytes.Length);
            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each size passed to GetFromStream must match what BitConverter.GetBytes writes for the
        /// same type in the matching Push method: 1 for bool, 2 for ushort, 4 for int and for
        /// float.
        /// </summary>
        public static bool GetBoolFromStream(MemoryStream ms, out bool val)
        {
            return GetFromStream(ms, out val, BitConverter.ToBoolean, 1);
        }

        public static bool PushBoolOntoStream(MemoryStream ms, bool val)
        {
            return PushOntoStream(ms, val, BitConverter.GetBytes);
        }

        public static bool GetUShortFromStream(MemoryStream ms, out ushort val)
        {
            return GetFromStream(ms, out val, BitConverter.ToUInt16, 2);
        }

        public static bool PushUShortOntoStream(MemoryStream ms, ushort val)
        {
            return PushOntoStream(ms, val, BitConverter.GetBytes);
        }

        public static bool GetIntFromStream(MemoryStream ms, out int val)
        {
            return GetFromStream(ms, out val, BitConverter.ToInt32, 4);
        }

        public static bool PushIntOntoStream(MemoryStream ms, int val)
        {
            return PushOntoStream(ms, val, BitConverter.GetBytes);
        }

        /// <summary>
        /// Doubles travel as 4-byte floats. PushDoubleOntoStream narrows with a cast and this
        /// method widens back, so the value read is the nearest float to what was written, not the
        /// original double.
        /// </summary>
        public static bool GetDoubleFromStream(MemoryStream ms, out double val)
        {
            float tempVal;
            if (GetFromStream(ms, out tempVal, BitConverter.ToSingle, 4))
            {
                val = tempVal;
                return true;
            }
            else
            {
                val = 0;
                return false;
            }
        }

        public static bool PushDoubleOntoStream(MemoryStream ms, double val)
        {
            return PushOntoStream(ms, (float)val, BitConverter.GetBytes);
        }

        /// <summary>
        /// Tells whether two doubles would serialize to the same bytes by applying the same float
        /// cast that PushDoubleOntoStream uses. For example, 0.1 and 0.1 + 1e-10 both round to the
        /// same float and compare equal.
        /// </summary>
        public static bool IsDoubleSameWithinSerializedPrecision(double a, double b)
        {
            float aF = (float)a;
            float bF = (float)b;
            return aF == bF;
        }

        /// <summary>
        /// Reads the chunked format written by PushShortByteArrayOntoStream: each chunk is a ushort
        /// length followed by that many bytes, and a chunk of exactly 65535 means another follows.
        /// A zero length returns at once with what has been gathered so far, which is null when the
        /// first length is zero. For example, 70000 bytes arrive as 65535 then 4465; the second
        /// pass grows the array to 70000, copies the first chunk in, and reads the rest at index
        /// 65535.
        /// </summary>
        static bool GetShortByteArrayFromStream(MemoryStream ms, out byte[] val)
        {
            val = null;
            int curIndex = 0;
            int totalSize = 0;
            ushort curReadSize;
            do
            {
                if (!GetUShortFromStream(ms, out curReadSize))
                {
                    return false;
                }
                if (curReadSize == 0)
                {
                    return true;
                }
                totalSize += curReadSize;
                byte[] newVal = new byte[totalSize];
                // On the first chunk val is still null, so the copy is skipped; later chunks carry
                // the earlier bytes into the larger array.
                if (totalSize != curReadSize)
                {
                    val.CopyTo(newVal, 0);
                }
                try
                {
                    if (ms.Read(newVal, curIndex, curReadSize) != curReadSize)
                    {
                        return false;
                    }
                    curIndex += curReadSize;
                }
                catch (IOException)
                {
                    return false;
                }
                val = newVal;
            }
            while (curReadSize == 65535);
            return true;
        }

        /// <summary>
        /// Splits data into chunks of at most 65535 bytes, each preceded by its ushort length; data
        /// must not be null. Because a length of 65535 means more follows, a remainder of zero
        /// still gets its own chunk. An empty array writes a single 0, and exactly 65535 bytes
        /// write 65535, the bytes, then 0.
        /// </summary>
        public static bool PushShortByteArrayOntoStream(MemoryStream ms, byte[] data)
        {
            int size = data.Length;
            int totalSize = 0;
            bool repeat = true;
            while (repeat)
            {
                ushort curWriteSize = (ushort)size;
                repeat = false;
                // The test is >= rather than > so that a full chunk is always followed by another
                // length, which the reader needs to find where the array ends.
                if (size >= 65535)
                {
                    curWriteSize = 65535;
                    size -= 65535;
                    repeat = true;
                }
                if(!PushUShortOntoStream(ms, curWriteSize))
                {
                    return false;
                }
                try
                {
                    if (curWriteSize > 0) 
                        ms.Write(data, totalSize, curWriteSize);
                    totalSize += curWriteSize;
                }
                catch (IOException)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool GetStringFromStream(MemoryStream ms, out string val)
        {
            // The result stays empty when the stored array was empty, because the reader then
            // returns null data.
            val = "";
            byte[] data;
            if (!GetShortByteArrayFromStream(ms, out data))
            {
                return false;
            }
            if (data != null)
            {
                val = DefaultEncoding.GetString(data);
            }
            return true;
        }

        /// <summary>
        /// str must not be null, because Encoding.GetBytes throws on null.
        /// </summary>
        public static bool PushStringOntoStream(MemoryStream ms, string str)
        {
            byte[] data = DefaultEncoding.GetBytes(str);
            return PushShortByteArrayOntoStream(ms, data);
        }

        /// <summary>
        /// Reads XML-encoded AliveData directly from bytes and returns null, after logging, when
        /// the bytes are not valid AliveData XML.
        /// </summary>
        public static AliveData DeserializeAliveData(byte[] aData)
        {
            MemoryStream memoryStream = new MemoryStream(aData);
            try
            {
                return (AliveData)mXmlAliveDataFormatter.Deserialize(memoryStream);
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to deserialize data: " + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Decodes the packet contents with the formatter recorded in the contents. BINARY goes
        /// through binaryFormatter and its PacketBinder, while XML and every other code use the XML
        /// serializer. A failure logs the exception with the raw bytes in Base64, so the payload
        /// can be inspected, and returns null.
        /// </summary>
        public static AliveData DeserializeAliveData(DataPacket aPacket)
        {
            byte[] rawData = aPacket.mContentsData.GetBinary();
            FormatterType formatterType = aPacket.mContentsData.mFormatterType;
            switch (formatterType)
            {
                case FormatterType.BINARY:
                    lock (binaryFormatter)
                    {
                        MemoryStream memoryStream = new MemoryStream(rawData);
                        try
                        {
                            return (AliveData)binaryFormatter.Deserialize(memoryStream);
                        }
                        catch (Exception e)
                        {
                            String debugString = Convert.ToBase64String(rawData);
                            Console.WriteLine("Failed to deserialize data: " + e.ToString() + "->" + debugString);
                            return null;
                        }
                    }
                case FormatterType.XML:
                default:
                    lock (mXmlAliveDataFormatter)
                    {
                        MemoryStream memoryStream = new MemoryStream(rawData);
                        try
                        {
                            return (AliveData)mXmlAliveDataFormatter.Deserialize(memoryStream);
                        }
                        catch (Exception e)
                        {
                            String debugString = Convert.ToBase64String(rawData);
                            Console.WriteLine("Failed to deserialize data: " + e.ToString() + "->" + debugString);
                            return null;
                        }
                    }
            }
        }

        /// <summary>
        /// SoundData uses the binary formatter in both directions, matching SerializeSoundData.
        /// </summary>
        public static SoundData DeserializeSoundData(byte[] aData)
        {
            lock (binaryFormatter)
            {
                MemoryStream memoryStream = new MemoryStream(aData);
                try
                {
                    return (SoundData)binaryFormatter.Deserialize(memoryStream);
                }
                catch (Exception e)
                {
                    String debugString = Convert.ToBase64String(aData);
                    Console.WriteLine("Failed to deserialize data: " + e.ToString() + "->" + debugString);
                    return null;
                }
            }
        }

        /// <summary>
        /// Decodes the packet contents with the XML serializer, which is what
        /// SerializeExceptionData produces.
        /// </summary>
        public static ExceptionData DeserializeExceptionData(DataPacket aPacket)
        {
            byte[] rawData = aPacket.mContentsData.GetBinary();
            FormatterType formatterType = aPacket.mContentsData.mFormatterType;
            lock (mXmlExceptionFormatter)
            {
                MemoryStream memoryStream = new MemoryStream(rawData);
                try
                {
                    return (ExceptionData)mXmlExceptionFormatter.Deserialize(memoryStream);
                }
                catch (Exception e)
                {
                    String debugString = Convert.ToBase64String(rawData);
                    Console.WriteLine("Failed to deserialize data: " + e.ToString() + "->" + debugString);
                    return null;
                }
            }
        }

        /// <summary>
        /// Reverses SerializePacket: it rebuilds the formatter code from the first two bytes, then
        /// hands the rest of the stream to the matching deserializer. Codes without a case return
        /// null without logging.
        /// </summary>
        public static DataPacket DeserializePacket(byte[] aData)
        {
            MemoryStream memoryStream = new MemoryStream(aData);
            int upper = memoryStream.ReadByte();
            int lower = memoryStream.ReadByte();
            FormatterType formatterType = (FormatterType)((upper * 256) + lower);
            try
            {
                switch (formatterType)
                {
                    case FormatterType.BINARY:
                        lock (binaryFormatter)
                        {
                            try
                            {
                                // The stream is already past the two header bytes, so the
                                // formatter starts at the body.
                                return (DataPacket)binaryFormatter.Deserialize(memoryStream);
                            }
                            catch (Exception e)
                            {
                                String debugString = Convert.ToBase64String(aData);
                                Console.WriteLine("Failed to deserialize data: " + e.ToString() + "->" + debugString);
                                return null;
                            }
                        }
                    // This branch has no inner catch, so an XML error reaches the outer handler,
                    // which logs it and returns null in the same way.
                    case FormatterType.XML:
                        lock (mXmlDataPacketFormatter)
                        {
                            return (DataPacket)mXmlDataPacketFormatter.Deserialize(memoryStream);
                        }
                    case FormatterType.RAW_DATAPACKET:
                    case FormatterType.PCM_UNCOMPRESSED:
                    case FormatterType.MS_ADPCM:
                    case FormatterType.GSM_6_10:
                    case FormatterType.SPEEX:
                    case FormatterType.OPUS:
                        // All raw and audio codes share the DataPacketFormatter, which reads the
                        // body itself.
                        lock (dataPacketFormatter)
                        {
                            try
                            {
                                return dataPacketFormatter.Deserialize(memoryStream);
                            }
                            catch (Exception e)
                            {
                                String debugString = Convert.ToBase64String(aData);
                                Console.WriteLine("Failed to deserialize data: " + e.ToString() + "->" + debugString);
                                return null;
                            }
                        }
                    default:
                        return null;
                }
            }
            catch (Exception e)
            {
                String debugString = Convert.ToBase64String(aData);
                Console.WriteLine("Failed to deserialize data: " + e.ToString() + "->" + debugString);
                return null;
            }
        }

        /// <summary>
        /// XML-only counterpart of DeserializeAliveData(byte[]); it logs and returns null on
        /// failure.
        /// </summary>
        public static byte[] SerializeAliveData(AliveData aAliveData)
        {
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                mXmlAliveDataFormatter.Serialize(memoryStream, aAliveData);
                return memoryStream.ToArray();
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to serialize data: " + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// BINARY goes through binaryFormatter, and XML or any other code produces XML.
        /// DeserializeAliveData(DataPacket) can read the result only if the same formatter code is
        /// stored in the packet contents alongside it.
        /// </summary>
        public static byte[] SerializeAliveData(AliveData aAliveData, FormatterType mFormatterType)
        {
            switch (mFormatterType)
            {
                case FormatterType.BINARY:
                    lock (binaryFormatter)
                    {
                        MemoryStream memoryStream = new MemoryStream();
                        try
                        {
                            binaryFormatter.Serialize(memoryStream, aAliveData);
                            return memoryStream.ToArray();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Failed to serialize data: " + e.ToString());
                            return null;
                        }
                    }
                case FormatterType.XML:
                default:
                    lock (mXmlAliveDataFormatter)
                    {
                        MemoryStream memoryStream = new MemoryStream();
                        try
                        {
                            mXmlAliveDataFormatter.Serialize(memoryStream, aAliveData);
                            return memoryStream.ToArray();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Failed to serialize data: " + e.ToString());
                            return null;
                        }
                    }
            }
        }

        public static byte[] SerializeSoundData(SoundData soundData)
        {
            lock (binaryFormatter)
            {
                MemoryStream memoryStream = new MemoryStream();
                try
                {
                    binaryFormatter.Serialize(memoryStream, soundData);
                    return memoryStream.ToArray();
                }
                catch (Exception e)
                {
                    Console.WriteLine("Failed to serialize data: " + e.ToString());
                    return null;
                }
            }
        }

        /// <summary>
        /// Produces XML, which is the encoding DeserializeExceptionData reads.
        /// </summary>
        public static byte[] SerializeExceptionData(ExceptionData aException, FormatterType mFormatterType)
        {
            lock (mXmlExceptionFormatter)
            {
                MemoryStream memoryStream = new MemoryStream();
                try
                {
                    mXmlExceptionFormatter.Serialize(memoryStream, aException);
                    return memoryStream.ToArray();
                }
                catch (Exception e)
                {
                    Console.WriteLine("Failed to serialize data: " + e.ToString());
                    return null;
                }
            }
        }

        /// <summary>
        /// Chooses the formatter from the dataPacketFormatter app setting: rawdatapacket, xml or
        /// binary, compared exactly, with a missing or unrecognised value giving XML. The choice is
        /// written as a code ahead of the body, so DeserializePacket picks its reader from the
        /// bytes rather than from its own setting.
        /// </summary>
        public static byte[] SerializePacket(DataPacket aPacket)
        {
            FormatterType formatterType;
            String formatterSetting = ConfigurationManager.AppSettings["dataPacketFormatter"];
            if (formatterSetting == "rawdatapacket")
            {
                formatterType = FormatterType.RAW_DATAPACKET;
            }
            else if (formatterSetting == "xml")
            {
                formatterType = FormatterType.XML;
            }
            else if (formatterSetting == "binary")
            {
                formatterType = FormatterType.BINARY;
            }
            else
            {
                formatterType = FormatterType.XML;
            }
            MemoryStream memoryStream = new MemoryStream();
            // Writes the high byte, then the low byte; for example, a code of 258 writes 1 and 2,
            // which DeserializePacket rebuilds as 1 * 256 + 2.
            memoryStream.WriteByte((byte)((int)formatterType / 256));
            memoryStream.WriteByte((byte)((int)formatterType % 256));
            try
            {
                switch (formatterType)
                {
                    case FormatterType.BINARY:
                        lock (binaryFormatter)
                        {
                            try
                            {
                                binaryFormatter.Serialize(memoryStream, aPacket);
                                return memoryStream.ToArray();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("Failed to serialize data: " + e.ToString());
                                return null;
                            }
                        }
                    case FormatterType.XML:
                        lock (mXmlDataPacketFormatter)
                        {
                            // There is no inner catch here, so an XML failure is logged by the
                            // outer handler, which returns null.
                            mXmlDataPacketFormatter.Serialize(memoryStream, aPacket);
                            return memoryStream.ToArray();
                        }
                    case FormatterType.RAW_DATAPACKET:
                    case FormatterType.PCM_UNCOMPRESSED:
                    case FormatterType.MS_ADPCM:
                    case FormatterType.GSM_6_10:
                    case FormatterType.SPEEX:
                    case FormatterType.OPUS:
                    default:
                        lock (dataPacketFormatter)
                        {
                            try
                            {
                                dataPacketFormatter.Serialize(memoryStream, aPacket);
                                // The returned array holds the two header bytes followed by the
                                // formatter's output.
                                return memoryStream.ToArray();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("Failed to serialize data: " + e.ToString());
                                return null;
                            }
                        }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to serialize data: " + e.ToString());
                return null;
            }
        }
    }
}

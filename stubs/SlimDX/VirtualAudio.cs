// Part of the SlimDX stand-in: the virtual sound devices behind DirectSound/DirectSoundCapture.
// Output devices "Virtual Out" and "Virtual Route" write what they play to "<name>.wav", the capture
// device "Virtual In" reads "Virtual In.wav" (16-bit PCM, any rate and channel count; silence when it
// is missing or used up), all in the folder named by the VIRTUAL_AUDIO_DIR environment variable
// (default: <temp>/VirtualAudio).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using SlimDX.DirectSound;
using SlimDX.Multimedia;

namespace SlimDX
{
    internal static class VirtualAudio
    {
        /// <summary>
        /// DirectSound enumeration lists the primary device first under an empty guid; these lists
        /// have no such entry, and Find maps an empty guid to the first virtual device instead.
        /// </summary>
        public static readonly List<DeviceInformation> OutputDevices = new List<DeviceInformation> { Device("Virtual Out"), Device("Virtual Route") };
        public static readonly List<DeviceInformation> InputDevices = new List<DeviceInformation> { Device("Virtual In") };
        private static readonly Dictionary<string, WavSink> sSinks = new Dictionary<string, WavSink>();

        private static DeviceInformation Device(string aName)
        {
            using (MD5 lMd5 = MD5.Create())
            {
                // Real device guids come from the drivers; here each guid is the MD5 hash of the
                // name, so it stays the same across runs.
                return new DeviceInformation(aName, new Guid(lMd5.ComputeHash(Encoding.UTF8.GetBytes(aName))));
            }
        }

        public static DeviceInformation Find(List<DeviceInformation> aDevices, Guid aGuid)
        {
            foreach (DeviceInformation lDevice in aDevices)
            {
                if (lDevice.DriverGuid == aGuid) return lDevice;
            }
            // An empty guid is the default device.
            if (aGuid == Guid.Empty) return aDevices[0];
            throw new ArgumentException("No such sound device: " + aGuid);
        }

        public static string Folder
        {
            get
            {
                string lFolder = Environment.GetEnvironmentVariable("VIRTUAL_AUDIO_DIR");
                if (string.IsNullOrEmpty(lFolder)) lFolder = Path.Combine(Path.GetTempPath(), "VirtualAudio");
                Directory.CreateDirectory(lFolder);
                return lFolder;
            }
        }

        public static WavSink Sink(DeviceInformation aDevice, WaveFormat aFormat)
        {
            lock (sSinks)
            {
                WavSink lSink;
                if (!sSinks.TryGetValue(aDevice.Description, out lSink))
                {
                    lSink = new WavSink(Path.Combine(Folder, aDevice.Description + ".wav"), aFormat);
                    sSinks[aDevice.Description] = lSink;
                }
                return lSink;
            }
        }

        public static WavSource Source(DeviceInformation aDevice, WaveFormat aFormat)
        {
            return new WavSource(Path.Combine(Folder, aDevice.Description + ".wav"), aFormat);
        }

        /// <summary>
        /// A PCM WAV file that grows as audio is appended; the header sizes follow each append.
        /// </summary>
        internal class WavSink
        {
            private readonly FileStream mStream;
            private long mDataBytes;

            public WavSink(string aPath, WaveFormat aFormat)
            {
                mStream = new FileStream(aPath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                BinaryWriter lWriter = new BinaryWriter(mStream);
                lWriter.Write(Encoding.ASCII.GetBytes("RIFF"));
                lWriter.Write(36);
                lWriter.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                lWriter.Write(16);
                lWriter.Write((short)1);
                lWriter.Write(aFormat.Channels);
                lWriter.Write(aFormat.SamplesPerSecond);
                lWriter.Write(aFormat.AverageBytesPerSecond);
                lWriter.Write(aFormat.BlockAlignment);
                lWriter.Write(aFormat.BitsPerSample);
                lWriter.Write(Encoding.ASCII.GetBytes("data"));
                lWriter.Write(0);
                lWriter.Flush();
            }

            public void Append(byte[] aData)
            {
                lock (this)
                {
                    mStream.Seek(0, SeekOrigin.End);
                    mStream.Write(aData, 0, aData.Length);
                    mDataBytes += aData.Length;
                    mStream.Seek(4, SeekOrigin.Begin);
                    mStream.Write(BitConverter.GetBytes((int)(36 + mDataBytes)), 0, 4);
                    mStream.Seek(40, SeekOrigin.Begin);
                    mStream.Write(BitConverter.GetBytes((int)mDataBytes), 0, 4);
                    mStream.Flush();
                }
            }
        }

        /// <summary>
        /// The samples of a 16-bit PCM WAV file converted to the capture format (channels mixed or
        /// copied, rate by nearest sample), then silence.
        /// </summary>
        internal class WavSource
        {
            private readonly byte[] mData;
            private int mPosition;

            public WavSource(string aPath, WaveFormat aFormat)
            {
                mData = new byte[0];
                if (!File.Exists(aPath)) return;
                byte[] lFile = File.ReadAllBytes(aPath);
                int lChannels = 1, lRate = aFormat.SamplesPerSecond, lOffset = 12;
                byte[] lSamples = null;
                while (lOffset + 8 <= lFile.Length)
                {
                    string lId = Encoding.ASCII.GetString(lFile, lOffset, 4);
                    int lSize = BitConverter.ToInt32(lFile, lOffset + 4);
                    if (lId == "fmt ")
                    {
                        lChannels = BitConverter.ToInt16(lFile, lOffset + 10);
                        lRate = BitConverter.ToInt32(lFile, lOffset + 12);
                    }
                    else if (lId == "data")
                    {
                        lSize = Math.Min(lSize, lFile.Length - lOffset - 8);
                        lSamples = new byte[lSize];
                        Array.Copy(lFile, lOffset + 8, lSamples, 0, lSize);
                    }
                    lOffset += 8 + lSize + (lSize & 1);
                }
                if (lSamples == null) return;
                int lSourceFrames = lSamples.Length / (2 * lChannels);
                long lFrames = (long)lSourceFrames * aFormat.SamplesPerSecond / lRate;
                mData = new byte[lFrames * aFormat.Channels * 2];
                for (long lFrame = 0; lFrame < lFrames; lFrame++)
                {
                    long lSourceFrame = lFrame * lRate / aFormat.SamplesPerSecond;
                    int lSum = 0;
                    for (int c = 0; c < lChannels; c++) lSum += BitConverter.ToInt16(lSamples, (int)(lSourceFrame * lChannels + c) * 2);
                    short lValue = (short)(lSum / lChannels);
                    for (int c = 0; c < aFormat.Channels; c++)
                    {
                        BitConverter.GetBytes(lValue).CopyTo(mData, (lFrame * aFormat.Channels + c) * 2);
                    }
                }
            }

            public byte[] Next(int aCount)
            {
                byte[] lChunk = new byte[aCount];
                int lAvailable = Math.Max(0, Math.Min(aCount, mData.Length - mPosition));
                Array.Copy(mData, mPosition, lChunk, 0, lAvailable);
                mPosition += lAvailable;
                return lChunk;
            }
        }
    }
}

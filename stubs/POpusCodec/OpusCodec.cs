// Stand-in for POpusCodec (a wrapper of the native libopus), only the members 010_VoiceConf uses.
// The encoding and decoding is handed on to Concentus, the served managed Opus codec.
using System;
using Concentus;
using Concentus.Enums;
using POpusCodec.Enums;

namespace POpusCodec.Enums
{
    public enum SamplingRate
    {
        Sampling08000 = 8000,
        Sampling12000 = 12000,
        Sampling16000 = 16000,
        Sampling24000 = 24000,
        Sampling48000 = 48000
    }

    public enum Channels
    {
        Mono = 1,
        Stereo = 2
    }

    public enum OpusApplicationType
    {
        Voip = 2048,
        Audio = 2049,
        RestrictedLowDelay = 2051
    }

    /// <summary>
    /// Frame length in half milliseconds.
    /// </summary>
    public enum Delay
    {
        Delay2dot5ms = 5,
        Delay5ms = 10,
        Delay10ms = 20,
        Delay20ms = 40,
        Delay40ms = 80,
        Delay60ms = 120
    }

    public enum Complexity
    {
        Complexity0 = 0, Complexity1, Complexity2, Complexity3, Complexity4, Complexity5,
        Complexity6, Complexity7, Complexity8, Complexity9, Complexity10
    }
}

namespace POpusCodec
{
    public class OpusEncoder : IDisposable
    {
        private readonly IOpusEncoder mEncoder;
        private readonly int mChannels;

        public OpusEncoder(SamplingRate inputSamplingRateHz, Channels numChannels, int bitrate, OpusApplicationType applicationType, Delay encoderDelay)
        {
            mChannels = (int)numChannels;
            mEncoder = OpusCodecFactory.CreateEncoder((int)inputSamplingRateHz, mChannels, (OpusApplication)applicationType);
            mEncoder.Bitrate = bitrate;
            EncoderDelay = encoderDelay;
        }

        public Delay EncoderDelay { get; private set; }

        public int ExpectedPacketLossPercentage
        {
            get { return mEncoder.PacketLossPercent; }
            set { mEncoder.PacketLossPercent = value; }
        }

        public bool UseInbandFEC
        {
            get { return mEncoder.UseInbandFEC; }
            set { mEncoder.UseInbandFEC = value; }
        }

        public bool UseUnconstrainedVBR
        {
            get { return mEncoder.UseVBR && !mEncoder.UseConstrainedVBR; }
            set { mEncoder.UseVBR = true; mEncoder.UseConstrainedVBR = !value; }
        }

        public bool DtxEnabled
        {
            get { return mEncoder.UseDTX; }
            set { mEncoder.UseDTX = value; }
        }

        public Complexity Complexity
        {
            get { return (Complexity)mEncoder.Complexity; }
            set { mEncoder.Complexity = (int)value; }
        }

        /// <summary>
        /// Encodes the samples (interleaved when stereo) as one Opus frame.
        /// </summary>
        public byte[] Encode(short[] pcmSamples)
        {
            byte[] lPacket = new byte[4000];
            int lLength = mEncoder.Encode(pcmSamples, pcmSamples.Length / mChannels, lPacket, lPacket.Length);
            byte[] lResult = new byte[lLength];
            Array.Copy(lPacket, lResult, lLength);
            return lResult;
        }

        public void Dispose()
        {
        }
    }

    public class OpusDecoder : IDisposable
    {
        private readonly IOpusDecoder mDecoder;
        private readonly int mChannels;
        private readonly int mMaxFrame;
        private int mLastFrame;

        public OpusDecoder(SamplingRate outputSamplingRateHz, Channels numChannels)
        {
            mChannels = (int)numChannels;
            mDecoder = OpusCodecFactory.CreateDecoder((int)outputSamplingRateHz, mChannels);
            mMaxFrame = (int)outputSamplingRateHz * 120 / 1000;
            mLastFrame = (int)outputSamplingRateHz * 20 / 1000;
        }

        /// <summary>
        /// Decodes one packet; a null packet conceals a lost one with a frame of the last length.
        /// </summary>
        public short[] DecodePacket(byte[] packetData)
        {
            short[] lPcm = new short[mMaxFrame * mChannels];
            int lSamples = packetData == null
                ? mDecoder.Decode(null, lPcm, mLastFrame, false)
                : mDecoder.Decode(packetData, lPcm, mMaxFrame, false);
            if (packetData != null) mLastFrame = lSamples;
            short[] lResult = new short[lSamples * mChannels];
            Array.Copy(lPcm, lResult, lResult.Length);
            return lResult;
        }

        /// <summary>
        /// As DecodePacket, with the samples as floats in the 16-bit range the caller mixes in.
        /// </summary>
        public float[] DecodePacketFloat(byte[] packetData)
        {
            short[] lPcm = DecodePacket(packetData);
            float[] lResult = new float[lPcm.Length];
            for (int i = 0; i < lPcm.Length; i++) lResult[i] = lPcm[i];
            return lResult;
        }

        public void Dispose()
        {
        }
    }
}

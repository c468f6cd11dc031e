// Stand-in for the Speex wrapper (native libspeex / libspeexdsp), only the members 010_VoiceConf uses.
// A plain codec: a frame of samples (float, 16-bit range) travels as 16-bit little-endian PCM, so
// both ends of a call that use this stand-in hear each other. The preprocessor and echo canceller
// leave the samples as they are.
using System;

namespace Speex
{
    public class EchoCanceller
    {
        public EchoCanceller(int frameSize, int filterLength)
        {
        }
    }

    public class SoundCompressor
    {
        public SoundCompressor(int frameSize, int quality)
        {
        }

        public byte[] CompressSound(float[] samples)
        {
            byte[] lData = new byte[samples.Length * 2];
            for (int i = 0; i < samples.Length; i++)
            {
                short lValue = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(samples[i])));
                lData[2 * i] = (byte)lValue;
                lData[2 * i + 1] = (byte)(lValue >> 8);
            }
            return lData;
        }
    }

    public class SoundDecompressor
    {
        public SoundDecompressor(int frameSize, bool perceptualEnhancement)
        {
        }

        public float[] DecompressSound(byte[] data)
        {
            float[] lSamples = new float[data.Length / 2];
            for (int i = 0; i < lSamples.Length; i++)
            {
                lSamples[i] = (short)(data[2 * i] | (data[2 * i + 1] << 8));
            }
            return lSamples;
        }
    }

    public class SoundPreprocessor
    {
        public SoundPreprocessor(int frameSize, int sampleRate, int echoSuppress, int noiseSuppress, EchoCanceller echoCanceller, bool useAgc, bool useDenoise)
        {
        }

        public void Preprocess(float[] samples)
        {
        }
    }
}

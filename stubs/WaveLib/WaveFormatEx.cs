// Stand-in for WaveLib.WaveFormatEx, the WAVEFORMATEX structure of the Windows multimedia API
// (18 bytes, cbSize at byte 16), as 010_VoiceConf fills it.
using System.Runtime.InteropServices;

namespace WaveLib
{
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct WaveFormatEx
    {
        public short wFormatTag;
        public short nCHannels;
        public uint nSamplesPerSec;
        public uint nAvgBytesPerSec;
        public short nBlockAlign;
        public short wBitsPerSample;
        public short cbSize;
    }

    /// <summary>
    /// Wave format tags of the codecs 010_VoiceConf names.
    /// </summary>
    public static class WAVE_FORMATmp
    {
        public const ushort WAVE_FORMAT_PCM = 0x0001;
        public const ushort WAVE_FORMAT_ADPCM = 0x0002;
        public const ushort WAVE_FORMAT_GSM610 = 0x0031;
    }
}

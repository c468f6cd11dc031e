// Stand-in for SlimDX.Multimedia (wave format description); only the members 010_VoiceConf uses.
namespace SlimDX.Multimedia
{
    public enum WaveFormatTag : short
    {
        Pcm = 1
    }

    public class WaveFormat
    {
        public WaveFormatTag FormatTag { get; set; }
        public short Channels { get; set; }
        public int SamplesPerSecond { get; set; }
        public short BitsPerSample { get; set; }
        public short BlockAlignment { get; set; }
        public int AverageBytesPerSecond { get; set; }
    }
}

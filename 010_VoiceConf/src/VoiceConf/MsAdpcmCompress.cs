/*
 * Configures the Compress base to use MS-ADPCM for both the wave format tag and the network
 * formatter type.
 */
namespace VoiceConf
{
    class MsAdpcmCompress : Compress
    {
        public MsAdpcmCompress()
        {
            codecname = "MS-ADPCM";
            wFormatTagID = WaveLib.WAVE_FORMATmp.WAVE_FORMAT_ADPCM;
            formaterType = NetDataLib.FormatterType.MS_ADPCM;
        }
    }
}

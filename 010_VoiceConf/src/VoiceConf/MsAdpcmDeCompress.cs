/*
 * Sets up the DeCompress base for MS-ADPCM, with the same codec name, wave format tag and
 * formatter type as the matching compressor.
 */
namespace VoiceConf
{
    class MsAdpcmDeCompress : DeCompress
    { 
        public MsAdpcmDeCompress()
        {
            codecname = "MS-ADPCM";
            wFormatTagID = WaveLib.WAVE_FORMATmp.WAVE_FORMAT_ADPCM;
            formaterType = NetDataLib.FormatterType.MS_ADPCM;
        }
    }
}

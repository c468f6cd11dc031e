/*
 * Sets the Compress base class's codec name, format tag and formatter type to Microsoft GSM 6.10
 * for driver lookup.
 */
using WaveLib;
using VoiceConfTypes;
using CompressLib;


namespace VoiceConf
{
    internal class GSMCompress : Compress
    {
        

        public GSMCompress()
        {

            codecname = "Microsoft GSM 6.10";
            wFormatTagID = WaveLib.WAVE_FORMATmp.WAVE_FORMAT_GSM610;
            formaterType = NetDataLib.FormatterType.GSM_6_10;
           
        }
        

    }
}

/*
 * Switches the DeCompress defaults to Microsoft GSM 6.10, so driver lookup and format query target
 * that codec instead.
 */
using VoiceConf;
using WaveLib;
using VoiceConfTypes;
using SlimDX.Multimedia;




namespace VoiceConf
{
    internal class GSMDeCompress : DeCompress
    {
        public GSMDeCompress()
        {
            codecname = "Microsoft GSM 6.10";
            wFormatTagID = WaveLib.WAVE_FORMATmp.WAVE_FORMAT_GSM610;
            formaterType = NetDataLib.FormatterType.GSM_6_10;

        }
    }
}

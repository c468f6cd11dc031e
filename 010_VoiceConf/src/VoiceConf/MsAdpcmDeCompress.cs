namespace VoiceConf
{
    /// <summary>
    /// Decompressor counterpart; tag and formatter type must match MsAdpcmCompress.
    /// </summary>
    class MsAdpcmDeCompress : DeCompress
    { 
        public MsAdpcmDeCompress()
        {
            codecname = "MS-ADPCM";
            wFormatTagID = 2;
            formaterType = NetDataLib.FormatterType.MS_ADPCM;
        }
    }
}

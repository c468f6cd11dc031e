namespace VoiceConf
{
	/// <summary>
	/// SAMPLESEC is read from ConfigManager once, when the type is first used. Later changes to the
	/// setting are not seen.
	/// </summary>
	public class WaveParameters
	{
		// The number of bits per sample
		public const int NBOFBITS	= 16;
		// The number of channels
		public const int CHANNELS	= 1;
		public const int RECORDING_CHANNELS = 2;
        // The sample size rate
        public static int SAMPLESEC = VoiceConf.ConfigManager.SampleRate;
 	}

	public class SoundQuality
	{
		public static string NORMAL = "Normal";
		public static string HIGH = "High";
    }
}

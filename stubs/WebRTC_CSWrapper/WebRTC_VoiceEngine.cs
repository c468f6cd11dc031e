// Stand-in for WebRTC_CSWrapper.WebRTC_VoiceEngine (native WebRTC echo canceller), only the members
// 010_VoiceConf calls: a pass-through that hands the near-end samples back unchanged and measures no
// echo delay.
using System;

namespace WebRTC_CSWrapper
{
    public class WebRTC_VoiceEngine
    {
        public int Create()
        {
            return 0;
        }

        public int Init(int echoDelayCorrectionActive, int echoSuppressionLevel, int noiseSuppressionActive, int noiseSuppressionLevel)
        {
            return 0;
        }

        public void Play_int(short[] farend)
        {
        }

        public void Record_int(short[] nearend, short[] output, int delayMs)
        {
            Array.Copy(nearend, output, Math.Min(nearend.Length, output.Length));
        }

        public void Get_delay_metrics(ref int median, ref int std, ref float fractionPoorDelays)
        {
            median = 0;
            std = 0;
            fractionPoorDelays = 0f;
        }
    }
}

/*
 * Holds the two peak thresholds and the running figures for recorded audio levels: counts and
 * percentages of samples above each threshold, level total and average, and frame counts.
 */
namespace VoiceConf
{
    public class RecordingStatisticsInfo
    {
        public int PERCENT95_PEEK_LEVEL = 31129; // 95 % peek silence

        public int PERCENT99_PEEK_LEVEL = 32440; // 99 % peek silence    

        public int ninetyFivePeekCount;
        public int ninetyNinePeekCount;

        public decimal ninetyFivePeekPercent;
        public decimal ninetyNinePeekPercent;

        public long totalLevel;
        public long averageLevel;
        
        public int averageCounter;
        public int recordedFrames;
    }
}

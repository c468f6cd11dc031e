/*
 * A plain, serializable record of counters and measurements about audio playback, jitter and the
 * jitter buffer. It has public fields only and no logic.
 */
using System;

namespace VoiceConf
{
    /// <summary>
    /// Serializable lets .NET serialization copy the object, so every field below is part of the
    /// serialized form.
    /// </summary>
    [Serializable]
    public class PlayStatisticsInfo
    {
        public int plackbackDriverCount;
        public int playedFrames;
        public int underruns;
        public int silenceFrames;
        public int overruns;
        public int writeDataToPlayBuffer_Exception_Counter;
        public int writeDataToPlayBuffer_Length_Error;
        public int dataReceived;
        public int fadeSound;
        public int playLastFrameAgain;
        public int queueLengthRead;
        public int queueLengthWrite;
        public int unknownId;
        /// <summary>
        /// packetId is the only long counter; the other counts are int.
        /// </summary>
        public long packetId;
        public int sequenceError;
        public int skippedPackage;
        public int packageRepeated;
        public int packetLoss;
        public int prefetchSize;
        public int prefetchStarted;
        public int shrinkJbStarted;
        public int shrinkFrameDeleted;
        public double jitter;
        public double lastJitter;
        public double newJitter;
        public double maxJitterLastInt;
        public double lastCalcPrefetch;
        public double avgJbLen;
        public double minJbLenLastInt;
        public double maxJbLenLastInt;
        public double newFramesPerSec;
        public double avgFramesPerSec;
        public int audioRoutePlayUnderrunsCounter;
        /// <summary>
        /// Starts as an empty string, while every other field starts at zero.
        /// </summary>
        public string uknownIdWasThis = "";
    }
}

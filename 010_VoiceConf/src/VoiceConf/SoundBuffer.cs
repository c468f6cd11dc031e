/*
 * Keeps one sender's received audio frames in a jitter buffer: addDataToBuff files each frame by
 * sequence number, and getDataFromBuff hands back the lowest-numbered frame for playback. On the
 * way in, addDataToBuff drops duplicates and frames older than the last one played, and keeps a
 * sliding window of arrival times from which it derives loss, jitter and frame-rate statistics. On
 * the way out, getDataFromBuff fills sequence gaps by repeating the last frame or returning
 * silence, decodes stored compressed frames and applies fade and silence handling. Both sides can
 * shrink an overfull buffer by discarding quiet or periodic frames until its length falls back to
 * the current prefetch size, and dynPrefetchHandling adapts that prefetch size. The two methods
 * share the fetch position, the shrink flag and the prefetch size, so every change to that state
 * happens under soundBufferLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetDataLib;
using VoiceConf;
using SlimDX;
using SlimDX.Multimedia;
using SlimDX.DirectSound;
using System.Runtime.InteropServices;

namespace VoiceConf
{
    /// <summary>
    /// addDataToBuff and getDataFromBuff each hold soundBufferLock for their whole body.
    /// dynPrefetchHandling takes no lock of its own, and both of those methods call it while
    /// already holding the lock.
    /// </summary>
    class SoundBuffer
    {
        /// <summary>
        /// Sorted by sequence number, so Keys[0] and Values[0] always hold the oldest waiting
        /// frame; the overflow, fetch and concealment logic all work on position 0.
        /// </summary>
        private SortedList<long, SoundData> jBuf;

        public object soundBufferLock = new object();  // for locking sound buffer objects
        /// <summary>
        /// Sequence number of the last real frame taken out for playback. addDataToBuff rejects any
        /// lower number as late, and getDataFromBuff measures gaps from it. A long silence resets
        /// it to the incoming packet's number.
        /// </summary>
        private long lastSeqNoFetchFromJBuf;
        /// <summary>
        /// Set to true when a fetch empties the buffer while jbPrefetch is enabled; here it is
        /// changed only through setBuffering.
        /// </summary>
        private bool isbuffering;
        private string m_senderId;
        /// <summary>
        /// Supplies sound filters, decoders, sample-format conversions and the vm object used for
        /// per-sender decoders and recording state.
        /// </summary>
        private PlaySnd buffOwner;
        /// <summary>
        /// Refreshed only when a frame is actually inserted. Duplicates, late frames and frames
        /// dropped as silence leave it unchanged, so the long-gap cleanup in addDataToBuff measures
        /// the time since the last stored frame.
        /// </summary>
        public DateTime lastPacketIntoJbTime = DateTime.Now;
        /// <summary>
        /// Time of the last successful fetch; it is used only to print the interval in fetch
        /// traces.
        /// </summary>
        private DateTime getDataFromBufTime = DateTime.Now;
        private DateTime addDataToBufTime = DateTime.Now;

        /// <summary>
        /// Window of recently received sequence numbers mapped to their arrival time since
        /// application start. Late frames are recorded too. Entries leave oldest first once the
        /// window reaches recSeqNosListMaxSize, and each eviction feeds the loss and jitter
        /// figures.
        /// </summary>
        private SortedList<long, TimeSpan> recSeqNosList; // keeps track of the seqNos (frame IDs) in the jBuf
        /// <summary>
        /// True while the buffer is being trimmed back to currentPrefetchSize. It is set when the
        /// length reaches shrinkToPrefetchBorder or by the dynamic shrink check, and cleared once
        /// the length is no longer above the prefetch size.
        /// </summary>
        private bool shrinkToPrefetchOngoing;
        /// <summary>
        /// Counts fetched frames during a delete-oldest shrink; each time it reaches
        /// shrinkToPrefetchDelOldestInterval it restarts at zero and that frame is discarded.
        /// </summary>
        private int shrinkToPrefetchDelOldestIntervalCounter;

        /// <summary>
        /// Start time of the current shrink, kept only for the durations printed in shrink traces.
        /// </summary>
        private DateTime shrinkToPrefetchTime = DateTime.Now;
        /// <summary>
        /// Calls to dynPrefetchHandling since the last interval reset; the up-vote decay and the
        /// down decision are both keyed to it.
        /// </summary>
        private int dynPrefetchFrameCount;
        /// <summary>
        /// Pending votes to raise the prefetch size. A raise happens once the count exceeds
        /// dynPrefetchUpNos, votes decay every dynPrefetchUpInt calls, and lowering is blocked
        /// while any remain.
        /// </summary>
        private int dynPrefetchUpCount;
        /// <summary>
        /// Set when a window eviction finds a sequence number missing. While it is set, the
        /// prefetch size is not raised. The jitter mode clears it at the end of every call, and the
        /// empty-buffer mode clears it at each vote decay.
        /// </summary>
        private bool dynPrefetchPacketLoss;
        /// <summary>
        /// Sequence number of the entry last evicted from the window. The next eviction counts as
        /// consecutive only if its number is exactly one higher.
        /// </summary>
        private long lastSeqNoRemovedFromRecSeqNosList;
        /// <summary>
        /// Exponential moving average of the buffer length as each new frame arrives, before the
        /// frame is stored.
        /// </summary>
        private double avgJbLen;
        /// <summary>
        /// Smallest buffer length seen in the current dynamic-prefetch interval. It restarts at
        /// jBufMaxSize in jitter mode, so any real length lowers it, and at the current length in
        /// empty-buffer mode.
        /// </summary>
        private int minJbSizeLastInterval = ConfigManager.BufferAmount;

        /// <summary>
        /// Cleared on every call to addDataToBuff; nothing in this class sets it.
        /// </summary>
        public bool rxNoFramePacketsReceived;
        /// <summary>
        /// Arrival time of the previously evicted window entry, the reference point for the next
        /// jitter sample.
        /// </summary>
        private TimeSpan lastTs = DateTime.Now - VoiceManager.appStartTime;
        public bool removeWhenEmpty;
        /// <summary>
        /// Counters and figures updated by both add and fetch paths; reachable through this public
        /// field and through getPlayStats.
        /// </summary>
        public PlayStatisticsInfo playStats = new PlayStatisticsInfo();
        /// <summary>
        /// Smoothed absolute jitter in milliseconds; newJitter holds the signed latest sample and
        /// newAbsJitter its magnitude.
        /// </summary>
        private double jitter;
        private double newJitter;
        private double newAbsJitter;
        /// <summary>
        /// Smoothed frames-per-second estimate; newFramesPerSec is the latest unsmoothed sample.
        /// </summary>
        private double avgFramesPerSec;
        private double newFramesPerSec;
        /// <summary>
        /// Number of consecutive missing frames already concealed for the current gap. It returns
        /// to zero when a real frame is played.
        /// </summary>
        private int lastPacketGap;
        /// <summary>
        /// Copy of the last buffer returned, used as the repeat source when a missing frame is
        /// concealed.
        /// </summary>
        private byte[] lastData;

        // used for the Talksprout talk detector(TalkSproutTalkDetector)
        private Queue<byte[]> cachedAudioData = new Queue<byte[]>(10);
        /// <summary>
        /// A single channel name shared by all queued entries; each enqueue overwrites it.
        /// </summary>
        private string cachedChannelName;

        /// <summary>
        /// Starts with an empty buffer and window. The fetch position and the last evicted number
        /// both start at zero, so the first eviction counts as consecutive only if the oldest
        /// window entry is number 1.
        /// </summary>
        public SoundBuffer(PlaySnd owner, string id)
        {
            m_senderId = id;
            jBuf = new SortedList<long, SoundData>();
            recSeqNosList = new SortedList<long, TimeSpan>();
            buffOwner = owner;
        }

        /// <summary>
        /// Counts stored frames only; concealed gap frames are not in the buffer and are not
        /// included.
        /// </summary>
        public int getWaitingChunks()
        {
            return jBuf.Count;
        }

        public string senderId
        {
            get { return m_senderId; }
        }

        public bool getBuffering()
        {
            return isbuffering;
        }

        public void setBuffering(bool var)
        {
            isbuffering = var;
        }

        public PlayStatisticsInfo getPlayStats
        {
            get { return playStats; }
        }

        /// <summary>
        /// Target buffer depth. It starts from jbPrefetchSize and moves one step at a time in
        /// dynPrefetchHandling, bounded by minDynJbPrefetchSize and maxDynJbPrefetchSize. When both
        /// dynamic modes are off, each add resets it to the configured value.
        /// </summary>
        public int currentPrefetchSize = ConfigManager.jbPrefetchSize;

        /// <summary>
        /// Builds the list of buffered sequence numbers for trace lines, for example " jBuf: 5 6 8"
        /// for keys 5, 6 and 8. It returns an empty string unless logJbContent is set, so the many
        /// trace calls add nothing to the text in that case.
        /// </summary>
        public string getSeqNosInJBuf()
        {
            string ret = "";
            if (ConfigManager.logJbContent)
            {
                ret = " jBuf:";
                for (int i = 0; i < jBuf.Count; i++)
                {
                    ret += " " + jBuf.Keys[i];
                }
            }
            return ret;
        }

        /// <summary>
        /// The order of the steps matters. First the long-gap cleanup runs, then the duplicate
        /// check, then the window update and statistics, the late check, the shrink start, the
        /// silence drop and the overflow eviction, and finally the insert. A frame can leave at the
        /// duplicate, late or silence step without being stored. Any exception is reported and the
        /// frame is lost.
        /// </summary>
        public void addDataToBuff(byte[] data, long packetId, string channel, NetDataLib.FormatterType fType, bool playSilence)
        {
            try
            {
                // lock buffer so that we can add
                lock (soundBufferLock)
                {
                    //  Reset the JB prefetch size to the initial config value
                    if (!ConfigManager.dynJbPrefetchFromJitter && !ConfigManager.dynJbPrefetchFromEmptyBuf)
                        currentPrefetchSize = ConfigManager.jbPrefetchSize;
                    playStats.packetId = packetId;
                    playStats.queueLengthWrite = jBuf.Count;
                    rxNoFramePacketsReceived = false;
                    // Arrival time relative to application start; it is stored in the window and
                    // used for the frame-rate sample.
                    TimeSpan ts = DateTime.Now - VoiceManager.appStartTime;
                    // when no packets have been received for some length of time, 
                    // we assume that we received the last talk spurt packets with 
                    // the Talk Flag 0, else the audio is lost and the sound may hang if 
                    // the TF=0 packet locates in the incoming part of the JB
                    TimeSpan tsOld = DateTime.Now - lastPacketIntoJbTime;
                    // TimeSpan.TotalSeconds is the whole gap, so a gap of 61 s reads as 61, not
                    // 1. After a long gap the window is cleared and the fetch
                    // position resets to this packet, so the new talk spurt is not rejected as
                    // late.
                    if (tsOld.TotalSeconds > ConfigManager.talksproutEndDetectionTime)
                    {
                        if (ConfigManager.logRxAddDataToBuf)
                        {
                            ClientWarningManager.get().reportTrace("RX40 addBuf LONG_TIME_SINCE_LAST_FRAME_CLEAN_UP sn " + packetId.ToString() + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                        }
                        // After the window is cleared, numbers received before the gap are no
                        // longer recognised as duplicates, and the window refills from this
                        // packet.
                        recSeqNosList.Clear();
                        lastPacketIntoJbTime = DateTime.Now;
                        // Setting the fetch position to this packet's number lets it pass the late
                        // check below. When it is fetched, its key equals the fetch position, so
                        // it plays without triggering gap concealment.
                        lastSeqNoFetchFromJBuf = packetId;
                    }
                    // if packages are duplicated they wont set buffer to work harder or
                    // inc count of real packages.
                    if (recSeqNosList.ContainsKey(packetId))
                    {
                        if (ConfigManager.logRxAddDataToBuf)
                        {
                            ClientWarningManager.get().reportTrace("RX41 addBuf SKIP_DUPL_FR sn " + packetId.ToString() + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                        }
                        playStats.packageRepeated++;
                        return;
                    }
                    // Room for more seqNos?
                    if (recSeqNosList.Count >= ConfigManager.recSeqNosListMaxSize)
                    {   // then remove the oldest seqNos and calculate the freq. etc.
                        TimeSpan tempTs = recSeqNosList.Values[0];
                        long tempSeqNo = recSeqNosList.Keys[0];
                        if (tempSeqNo != (lastSeqNoRemovedFromRecSeqNosList + 1))
                        {
                            playStats.packetLoss++;
                            dynPrefetchPacketLoss = true; // count if two neighbouring packages are lost
                        }
                        else // calculate jitter and PPS (packages per second) etc.
                        {
                            // Inter-arrival time of two consecutive sequence numbers minus the
                            // nominal frame interval. With arrivals at 1000 and 1027 ms and a 20
                            // ms interval the sample is 7. The average then moves by (7 −
                            // jitter)/calcJitterFactor, so from 3 with a factor of 16 it becomes
                            // 3.25.
                            newJitter = tempTs.TotalMilliseconds - lastTs.TotalMilliseconds - ConfigManager.frameInterval;
                            playStats.newJitter = newJitter;
                            newAbsJitter = Math.Abs(newJitter);
                            jitter += (newAbsJitter - jitter) / ConfigManager.calcJitterFactor;
                            playStats.jitter = jitter;
                            playStats.lastJitter = newAbsJitter;
                            playStats.maxJitterLastInt = newAbsJitter > playStats.maxJitterLastInt ? newAbsJitter : playStats.maxJitterLastInt;
                            // In jitter mode the prefetch size is adapted only after a consecutive
                            // eviction, so the jitter value it reads has just been updated.
                            if (ConfigManager.dynJbPrefetchFromJitter)
                                dynPrefetchHandling(channel);
                            // Sequence span from the evicted entry to the current packet, divided
                            // by the elapsed time. For numbers 100 to 150 over 1000 ms that gives
                            // 50 frames per second. If no time has passed, the sample is 0 rather
                            // than a division by zero.
                            newFramesPerSec = ts.TotalMilliseconds > tempTs.TotalMilliseconds ? ((packetId - tempSeqNo) * 1000) / (ts.TotalMilliseconds - tempTs.TotalMilliseconds) : 0; // new frames per second
                            // calculate new avg
                            avgFramesPerSec += (newFramesPerSec - avgFramesPerSec) / ConfigManager.calcAvgFramesPerSecFactor;
                            playStats.newFramesPerSec = newFramesPerSec;
                            playStats.avgFramesPerSec = avgFramesPerSec;
                        }
                        // update jitter calculations
                        lastTs = tempTs;
                        lastSeqNoRemovedFromRecSeqNosList = tempSeqNo;
                        recSeqNosList.RemoveAt(0);
                    }
                    // Recorded before the late check, so late frames still take part in loss and
                    // jitter accounting even though they are never stored.
                    recSeqNosList.Add(packetId, ts);
                    // possibly just a package from before
                    if (packetId < lastSeqNoFetchFromJBuf)
                    {
                        if (ConfigManager.logRxAddDataToBuf)
                        {
                            ClientWarningManager.get().reportTrace("RX42 addBuf SKIP_TOO_LATE_FR sn " + packetId.ToString() + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                        }
                        playStats.skippedPackage++;
                        return;
                    }
                    //shrink the JB to prefetch size
                    if (!shrinkToPrefetchOngoing && jBuf.Count >= ConfigManager.shrinkToPrefetchBorder)
                    {
                        if (ConfigManager.shrinkToPrefetchDelSilence || ConfigManager.shrinkToPrefetchDelOldest)
                        {
                            shrinkToPrefetchOngoing = true;
                            TimeSpan intTime = DateTime.Now - shrinkToPrefetchTime;
                            if (ConfigManager.logRxAddDataToBuf && ConfigManager.shrinkToPrefetchDelOldest)
                            {
                                ClientWarningManager.get().reportTrace("RX50 addBuf SHRINK_START " + intTime.TotalMilliseconds + " snd " + m_senderId + " ch " + channel + " prefetchSize " + currentPrefetchSize + " jBufMaxSize " + ConfigManager.jBufMaxSize + " shrinkToPrefetchBorder " + ConfigManager.shrinkToPrefetchBorder + " shrinkDelOldest " + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                            }
                            else if (ConfigManager.logRxAddDataToBuf && ConfigManager.shrinkToPrefetchDelSilence)
                            {
                                ClientWarningManager.get().reportTrace("RX50 addBuf SHRINK_START " + intTime.TotalMilliseconds + " snd " + m_senderId + " ch " + channel + " prefetchSize " + currentPrefetchSize + " jBufMaxSize " + ConfigManager.jBufMaxSize + " shrinkToPrefetchBorder " + ConfigManager.shrinkToPrefetchBorder + " shrinkOnSilence " + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                            }
                            shrinkToPrefetchTime = DateTime.Now;
                            playStats.shrinkJbStarted++;
                        }
                    }

                    // Example: with an average of 4, a length of 8 and an avgJbLenFactor of 8, the
                    // average becomes 4.5.
                    avgJbLen += (jBuf.Count - avgJbLen) / ConfigManager.avgJbLenFactor;
                    playStats.avgJbLen = avgJbLen;
                    if (ConfigManager.logRxDynPrefetchJitter)
                    {
                        ClientWarningManager.get().reportTrace("RX97 DYN_PREFETCH " +
                            ts.TotalMilliseconds + " snd " + m_senderId + " ch " + channel + " sn " + packetId.ToString() +
                            " jbLen " + jBuf.Count + " avgJbLen " + avgJbLen.ToString("F3") +
                            " jitter " + newJitter.ToString("F3") + " absJitter " + newAbsJitter.ToString("F3") +
                            " avgJitter " + jitter.ToString("F3") + " prefetchSize " + currentPrefetchSize + " prefetchOngoing " + (isbuffering ? 1 : 0) +
                            " shrinkStarted " + (shrinkToPrefetchOngoing ? 1 : 0) + " packetLoss " + (dynPrefetchPacketLoss ? 1 : 0) +
                            " frPrSec " + newFramesPerSec.ToString("F3") + " avgFrPrSec " + avgFramesPerSec.ToString("F3"));
                    }

                    // Decide what to do when on shrink to prefetch
                    if (!ConfigManager.reorderCompressedFrames && shrinkToPrefetchOngoing && ConfigManager.shrinkToPrefetchDelSilence)
                    {
                        // check if prefetch still is lower then jbuffer
                        if (jBuf.Count > currentPrefetchSize)
                        {
                            int calcVal = 0;
                            int maxValue = 0;
                            for (int i = 0; i < data.Length; i += 2)
                            {
                                // Reads each 16-bit sample low byte first. The bytes 0x10, 0xFF
                                // form 0xFF10, which as Int16 is −240, so the magnitude is 240.
                                int tempVal = Math.Abs((Int16)((data[i + 1] << 8) | data[i]));
                                if (tempVal > maxValue)
                                    maxValue = tempVal;
                            }
                            int meanValue = 0;
                            int sum = 0;
                            for (int i = 0; i < data.Length; i += 2)
                            {
                                int tempVal = Math.Abs((Int16)((data[i + 1] << 8) | data[i]));
                                sum += tempVal;
                            }
                            // Average magnitude per sample. For magnitudes 100, 200, 0 and 300 the
                            // mean is 600/4 = 150 and the maximum is 300; calcAvgPcmSampleValue
                            // picks which one is compared with pcmSilenceLevel.
                            meanValue = sum / (data.Length / 2);
                            if (ConfigManager.calcAvgPcmSampleValue)
                                calcVal = meanValue;
                            else
                                calcVal = maxValue;
                            if (ConfigManager.logRxAddDataToBuf)
                            {
                                ClientWarningManager.get().reportTrace("RX54 addBuf SHRINK_calcVal " + calcVal + " ( meanVal " + meanValue + " maxVal " + maxValue + " border " + ConfigManager.pcmSilenceLevel + " ) snd " + m_senderId + " ch " + channel);
                            }
                            // A quiet frame returns before insertion. Its number is already in the
                            // window, so it counts neither as a loss nor as a duplicate, and
                            // lastPacketIntoJbTime is not refreshed.
                            if (calcVal < ConfigManager.pcmSilenceLevel)
                            {
                                if (ConfigManager.logRxAddDataToBuf)
                                {
                                    ClientWarningManager.get().reportTrace("RX51 addBuf SHRINK_SKIP_SILENCE " + " sn " + packetId.ToString() + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                                }
                                playStats.shrinkFrameDeleted++;
                                return;
                            }
                        }
                        else
                        {   // Shrink is ready
                            shrinkToPrefetchOngoing = false;
                            TimeSpan intTime = DateTime.Now - shrinkToPrefetchTime;
                            if (ConfigManager.logRxAddDataToBuf)
                            {
                                ClientWarningManager.get().reportTrace("RX52 addBuf SHRINK_END " + intTime.TotalMilliseconds + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                            }
                        }
                    }

                    // if jBuf is too long remove one
                    if (jBuf.Count >= ConfigManager.jBufMaxSize)
                    {
                        long key = jBuf.Keys[0];
                        jBuf.RemoveAt(0);
                        if (ConfigManager.logRxAddDataToBuf)
                        {
                            ClientWarningManager.get().reportTrace("RX43 addBuf REMOVE_OLDEST sn " + packetId.ToString() + " snd " + m_senderId + " ch " + channel + " removedSn " + key.ToString() + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                        }
                        playStats.overruns++;
                    }
                    // add a new SoundData to the jBuf
                    SoundData sd = new SoundData(data, channel, fType, playSilence);
                    jBuf.Add(packetId, sd);
                    // used for debug
                    if (ConfigManager.logRxAddDataToBufOk)
                    {
                        ClientWarningManager.get().reportTrace("RX44 addBuf OK " + tsOld.TotalMilliseconds + " sn " + packetId.ToString() + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                    }
                    // Only a frame that was actually stored refreshes the arrival time used by the
                    // long-gap cleanup.
                    lastPacketIntoJbTime = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                // Errors are reported and not rethrown, so a failure here only loses the current
                // frame.
                ClientWarningManager.get().reportException(ex, "PlaySnd addDataToBuff exception: ");
            }
        }

        /// <summary>
        /// Returns true with a buffer to play, or false when the buffer is empty, the frame format
        /// has no decoder, or an error occurs. A gap in the sequence is covered by a repeated or
        /// silent buffer without consuming the waiting frame. During a shrink, the loop can discard
        /// frames and read the next one within the same call.
        /// </summary>
        public bool getDataFromBuff(out byte[] data, out string channel)
        {
            bool ret = false;
            data = null;
            channel = null;
            NetDataLib.FormatterType compressFormatType;
            bool playSilence = false;
            byte[] soundData;
            try
            {
                // lock buffer so that we can remove the packet
                lock (soundBufferLock)
                {
                    playStats.queueLengthRead = jBuf.Count;
                    // The loop repeats only when the shrink logic discards the frame just taken
                    // out, so a dropped frame is replaced by the next one in the same call.
                    bool readAgain = true;
                    while (readAgain)
                    {
                        readAgain = false;
                        // Check if there is any dynamic prefetch handling
                        if (ConfigManager.dynJbPrefetchFromEmptyBuf)
                            dynPrefetchHandling(channel);
                        // if we have something in then remove
                        if (jBuf.Count > 0)
                        {
                            // get and remove the data
                            SoundData tempData = jBuf.Values[0];
                            long key = jBuf.Keys[0];
                            channel = tempData.channel;
                            soundData = tempData.getSoundDataFromBuff();
                            // helpCounter is the next expected number. With the last played number
                            // 100, no gap yet and the head key 103, it is 101. With a prefetch
                            // size of 4 the limit is 100 + 2, so 101 and 102 are concealed on two
                            // calls. On the third call helpCounter is 103, which fails the test,
                            // and frame 103 plays.
                            long helpCounter = lastSeqNoFetchFromJBuf + lastPacketGap + 1;
                            if (ConfigManager.compensateLostFrames && key > helpCounter && helpCounter <= lastSeqNoFetchFromJBuf + (int)Math.Ceiling(currentPrefetchSize / 2.0))
                            {
                                lastPacketGap++;

                                // The first compensateByRepeatNos missing frames repeat the last
                                // played frame; later ones, or any when nothing has played yet,
                                // are zeroed silence the size of a decoded frame (the waiting
                                // frame is still compressed when reorderCompressedFrames is set).
                                if (helpCounter <= lastSeqNoFetchFromJBuf + ConfigManager.compensateByRepeatNos && lastData != null)
                                {
                                    data = lastData;
                                    playStats.playLastFrameAgain++;
                                    if (ConfigManager.logRxGetDataFromBuff)
                                    {
                                        ClientWarningManager.get().reportTrace("RX63 getBuf LossRepeatLast " + " sn " + helpCounter + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                                    }
                                }
                                else
                                {
                                    // A zero-filled buffer, which is silence for 16-bit PCM. Its
                                    // size is the waiting frame's length, or BufferSize when the
                                    // waiting frame is still compressed.
                                    data = new byte[ConfigManager.reorderCompressedFrames ? ConfigManager.BufferSize : soundData.Length];
                                    playStats.silenceFrames++;
                                    if (ConfigManager.logRxGetDataFromBuff)
                                    {
                                        ClientWarningManager.get().reportTrace("RX64 getBuf LossSilence " + " sn " + helpCounter + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                                    }
                                }
                                // Concealment neither removes the head frame nor moves the fetch
                                // position. It still passes through the success block below, so
                                // lastData becomes this buffer and a silent fill makes later
                                // repeats silent too.
                                ret = true;
                            }
                            else
                            {
                                // Real frame: the gap count is cleared and the fetch position
                                // moves to this key, so the next expected number is key + 1.
                                lastPacketGap = 0;
                                jBuf.RemoveAt(0);
                                lastSeqNoFetchFromJBuf = key;
                                compressFormatType = tempData.FType;
                                playSilence = tempData.PlaySilence;
                                // When this fetch leaves the buffer empty and prefetch is enabled,
                                // buffering is switched on and counted.
                                if (jBuf.Count == 0 && ConfigManager.jbPrefetch)
                                {
                                    setBuffering(true);
                                    if (ConfigManager.logPrefetchStartStop)
                                    {
                                        ClientWarningManager.get().reportTrace("RX61 StartPrefetch snd " + m_senderId + " ch " + channel + " prefetchSize " + currentPrefetchSize + " jBufMaxSize " + ConfigManager.jBufMaxSize + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                                    }
                                    playStats.prefetchStarted++;
                                }
                                // When frames are stored compressed, they are decoded at play time
                                // here; otherwise they were stored already decoded.
                                if (ConfigManager.reorderCompressedFrames)
                                {
                                    //decompress sound buffert

                                    // bara för floatar
                                    float[] floatArray = new float[1];
                                    // The filter for this channel and sender holds the silence
                                    // state and fade progress used further down.
                                    SoundFilter sf = buffOwner.getSoundFilter(channel, senderId);
                                    if (compressFormatType == NetDataLib.FormatterType.PCM_UNCOMPRESSED)
                                    {
                                        data = soundData;
                                        ret = true;
                                    }
                                    else
                                    {
                                        DeCompress[] decompArray = buffOwner.decompArrayList;
                                        int i;
                                        // Linear search for a decoder matching the frame's format;
                                        // i equals the array length when none matches.
                                        for (i = 0; i < decompArray.Length; i++)
                                        {
                                            if (decompArray[i].formaterType == compressFormatType)
                                                break;

                                        }
                                        if (i < decompArray.Length)
                                        {
                                            data = decompArray[i].DeCompSound(buffOwner.compressWaveFormat, soundData, soundData.Length);
                                            ret = true;
                                        }
                                        else if (compressFormatType == NetDataLib.FormatterType.SPEEX)
                                        {
                                            floatArray = buffOwner.vm.getSpeexDecompressor(senderId).DecompressSound(soundData);
                                            data = buffOwner.ConvertFloatArrayToByteArray(floatArray);
                                            ret = true;
                                        }
                                        else if (compressFormatType == NetDataLib.FormatterType.OPUS)
                                        {
                                            POpusCodec.OpusDecoder decUtht = buffOwner.vm.getOpusDecompressor(senderId);
                                            floatArray = buffOwner.ConvertShortArrayToFloatArray(decUtht.DecodePacket(soundData));
                                            data = buffOwner.ConvertFloatArrayToByteArray(floatArray);
                                            ret = true;
                                        }
                                        else
                                        {
                                            // The frame has already been removed, so a format with
                                            // no decoder is consumed without producing audio, and
                                            // the loop does not repeat.
                                            ret = false;
                                        }
                                    }

                                    // Check if there is any shrinke to prefetch handling
                                    if (shrinkToPrefetchOngoing && ConfigManager.shrinkToPrefetchDelOldest)
                                    {
                                        shrinkToPrefetchDelOldestIntervalCounter++;
                                        if (shrinkToPrefetchDelOldestIntervalCounter >= ConfigManager.shrinkToPrefetchDelOldestInterval)
                                        {
                                            shrinkToPrefetchDelOldestIntervalCounter = 0;
                                            // check if prefetch still is lower then jbuffer
                                            if (jBuf.Count > currentPrefetchSize)
                                            {
                                                readAgain = true;
                                                ret = false;
                                                playStats.shrinkFrameDeleted++;
                                            }
                                            else
                                            {   // Shrink is ready
                                                shrinkToPrefetchOngoing = false;
                                                TimeSpan intTime = DateTime.Now - shrinkToPrefetchTime;
                                                if (ConfigManager.logRxGetDataFromBuff)
                                                {
                                                    ClientWarningManager.get().reportTrace("RX52 getBuf SHRINK_END " + intTime.TotalMilliseconds + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                                                }
                                            }
                                        }
                                    }
                                    else if (shrinkToPrefetchOngoing && ConfigManager.shrinkToPrefetchDelSilence)
                                    {
                                        // check if prefetch still is lower then jbuffer
                                        if (jBuf.Count > currentPrefetchSize)
                                        {
                                            int calcVal = 0;
                                            int maxValue = 0;
                                            for (int i = 0; i < data.Length; i += 2)
                                            {
                                                int tempVal = Math.Abs((Int16)((data[i + 1] << 8) | data[i]));
                                                if (tempVal > maxValue)
                                                    maxValue = tempVal;
                                            }
                                            int meanValue = 0;
                                            int sum = 0;
                                            for (int i = 0; i < data.Length; i += 2)
                                            {
                                                int tempVal = Math.Abs((Int16)((data[i + 1] << 8) | data[i]));
                                                sum += tempVal;
                                            }
                                            meanValue = sum / (data.Length / 2);
                                            if (ConfigManager.calcAvgPcmSampleValue)
                                                calcVal = meanValue;
                                            else
                                                calcVal = maxValue;
                                            if (ConfigManager.logRxAddDataToBuf)
                                            {
                                                ClientWarningManager.get().reportTrace("RX54 getBuf SHRINK_calcVal " + calcVal + " ( meanVal " + meanValue + " maxVal " + maxValue + " border " + ConfigManager.pcmSilenceLevel + " ) snd " + m_senderId + " ch " + channel);
                                            }
                                            if (calcVal < ConfigManager.pcmSilenceLevel)
                                            {
                                                readAgain = true;
                                                ret = false;
                                                if (ConfigManager.logRxAddDataToBuf)
                                                {
                                                    ClientWarningManager.get().reportTrace("RX51 getBuf SHRINK_SKIP_SILENCE " + " sn " + key.ToString() + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                                                }
                                                playStats.shrinkFrameDeleted++;
                                            }
                                        }
                                        else
                                        {   // Shrink is ready
                                            shrinkToPrefetchOngoing = false;
                                            TimeSpan intTime = DateTime.Now - shrinkToPrefetchTime;
                                            if (ConfigManager.logRxGetDataFromBuff)
                                            {
                                                ClientWarningManager.get().reportTrace("RX52 getBuf SHRINK_END " + intTime.TotalMilliseconds + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                                            }
                                        }
                                    }

                                    // Post-processing runs only for a frame that decoded
                                    // successfully: fade-in, then silence replacement, then
                                    // recording whether this frame was silent.
                                    if (ret)
                                    {
                                        // A fade-in starts when a non-silent frame follows a
                                        // silent one.
                                        if (!playSilence && sf.lastBufferWasSilent)
                                        {
                                            sf.initFadeSound();
                                        }
                                        // For the two float-decoded formats floatArray already
                                        // holds the samples; for the others the bytes are
                                        // converted to floats first, then faded and converted
                                        // back.
                                        if (sf.fadingSound)
                                        {
                                            switch (compressFormatType)
                                            {
                                                case NetDataLib.FormatterType.SPEEX:
                                                    break;
                                                case NetDataLib.FormatterType.OPUS:
                                                    break;
                                                default:
                                                    floatArray = buffOwner.ConvertByteArrayToFloatArray(data);
                                                    break;
                                            }
                                            floatArray = sf.fadeSound(floatArray, 25, SoundFilter.FadeDirection.In);
                                            data = buffOwner.ConvertFloatArrayToByteArray((float[])floatArray);
                                            playStats.fadeSound++;
                                        }
                                        // Frames flagged as silent are replaced by the filter's
                                        // silent buffer derived from the decoded data.
                                        if (playSilence)
                                        {
                                            data = sf.getSilentBuffer(data);
                                            playStats.silenceFrames++;
                                        }
                                        if (data.Length != 0)
                                        {
                                            ret = true;
                                        }
                                        // Remembered so that the next non-silent frame can trigger
                                        // a fade-in.
                                        sf.lastBufferWasSilent = playSilence;
                                    }
                                }
                                else
                                {
                                    // This trace line is written whenever this branch runs; unlike
                                    // the others it is not gated by a logging flag.
                                    ClientWarningManager.get().reportTrace("RX93 getBuf JB after decoder sn " + key + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                                    data = soundData;
                                    ret = true;
                                }

                                // Runs for both real and concealed frames. lastData takes a clone,
                                // so later changes to the returned array do not change the repeat
                                // source.
                                if (ret)
                                {
                                    // del log output
                                    TimeSpan ts = DateTime.Now - VoiceManager.appStartTime;
                                    TimeSpan intervalTime = DateTime.Now - getDataFromBufTime;
                                    if (ConfigManager.logRxGetDataFromBuff)
                                    {
                                        ClientWarningManager.get().reportTrace("RX60 getBuf OK " + intervalTime.TotalMilliseconds + " sn " + key.ToString() + " ts " + ts.TotalMilliseconds + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                                    }
                                    getDataFromBufTime = DateTime.Now;
                                    lastData = (byte[])data.Clone(); //clone create a new object
                                }
                            }
                        }
                        else
                        {
                            // An empty buffer ends the loop with false; readAgain stays false.
                            if (ConfigManager.logRxGetDataFromBuff)
                            {
                                ClientWarningManager.get().reportTrace("RX62 getBuf BUF_WAS_EMPTY snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                            }
                            ret = false;
                        }
                    }
                }
                // Make sure buffer has an even number of bytes, => complete samples
                if (ret)
                {
                    // Pads an odd-length buffer to whole samples by repeating the last complete
                    // sample. For 5 bytes, the new 6-byte buffer gets bytes 2 and 3 copied into
                    // positions 4 and 5, so the original byte 4 is overwritten.
                    if (data.Length % 2 == 1)
                    {
                        byte[] tempBuf = new byte[data.Length + 1];
                        data.CopyTo(tempBuf, 0);
                        tempBuf[tempBuf.Length - 2] = tempBuf[tempBuf.Length - 4];
                        tempBuf[tempBuf.Length - 1] = tempBuf[tempBuf.Length - 3];
                        data = tempBuf;
                    }
                    // VG-Cap-Talksprout
                    // special case for the VG-Cap-Talksprout, use the recordingfunc (LinkBox rec) 
                    // to catch the compressed stream before playing so that we can via the  
                    // VG-Cap-Talksprout detect if someone is talking or if we could have 
                    // silence at the input
                    if (buffOwner.vm.RecordingStatus.IsRecordingFromRemote &&
                        buffOwner.vm.getCurrentChannelType() == ChannelType.LINKBOX)
                    {
                        cachedChannelName = channel;
                        cachedAudioData.Enqueue(data);
                    }
                }
            }
            catch (Exception e)
            {
                // On an exception the call reports false, whatever was assigned to data before the
                // failure.
                ClientWarningManager.get().reportException(e, "PlaySnd getDataFromBuff exception: ");
                return false;
            }

            return ret;
        }

        // special case for the VG-Cap-Talksprout, use the recordingfunc (LinkBox rec) 
        // to catch the compressed stream before playing so that we can via the  
        // VG-Cap-Talksprout detect if someone is talking or if we could have 
        // silence at the input
        public bool getDataFromFifoBuff(out byte[] data, out string channel)
        {
            // Hands out queued buffers oldest first, tagged with the most recently cached channel
            // name. An empty queue yields an empty array, an empty channel name and false.
            if (cachedAudioData.Count > 0)
            {
                data = cachedAudioData.Dequeue();
                channel = cachedChannelName;
            }
            else
            {
                data = new byte[0];
                channel = "";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Two exclusive modes, with the jitter mode checked first. In jitter mode the prefetch
        /// size follows the measured jitter and the shrink logic trims surplus frames. In
        /// empty-buffer mode, fetch attempts on an empty buffer vote the size up, and intervals in
        /// which the buffer never ran empty lower it. If both flags are set, the calls made from
        /// getDataFromBuff also run the jitter branch.
        /// </summary>
        public void dynPrefetchHandling(string channel)
        {
            // Check if there is any dynamic prefetch handling
            if (ConfigManager.dynJbPrefetchFromJitter)
            {
                int calcPrefetch = 0;
                // find out the prefetch
                if (ConfigManager.dynJbPrefetchFromJitterUseLast)
                {
                    // Target depth is the minimum plus enough frames to cover the jitter. With a
                    // minimum of 2, jitter of 25 ms and a 20 ms frame interval, that is 2 +
                    // ceil(1.25) = 4.
                    calcPrefetch = ConfigManager.minDynJbPrefetchSize + (int)Math.Ceiling(newAbsJitter / ConfigManager.frameInterval);
                }
                else
                {
                    calcPrefetch = ConfigManager.minDynJbPrefetchSize + (int)Math.Ceiling(jitter / ConfigManager.frameInterval);
                }
                playStats.lastCalcPrefetch = calcPrefetch;
                //Up/Down calc
                dynPrefetchFrameCount++;
                if (jBuf.Count < minJbSizeLastInterval)
                    minJbSizeLastInterval = jBuf.Count;
                playStats.minJbLenLastInt = minJbSizeLastInterval;
                if (jBuf.Count > playStats.maxJbLenLastInt)
                    playStats.maxJbLenLastInt = jBuf.Count;

                //shrink if needed
                if (!shrinkToPrefetchOngoing && ConfigManager.shrinkDynPrefetch && dynPrefetchFrameCount > ConfigManager.dynPrefetchDownInt &&
                      minJbSizeLastInterval > currentPrefetchSize)
                {
                    if (ConfigManager.shrinkToPrefetchDelSilence || ConfigManager.shrinkToPrefetchDelOldest)
                    {
                        shrinkToPrefetchOngoing = true;
                        TimeSpan intTime = DateTime.Now - shrinkToPrefetchTime;
                        if (ConfigManager.logRxAddDataToBuf && ConfigManager.shrinkToPrefetchDelOldest)
                        {
                            ClientWarningManager.get().reportTrace("RX55 SHRINK_START shrinkDynPrefetch " + intTime.TotalMilliseconds + " prefetchSize " + currentPrefetchSize + " avgJbLen " + avgJbLen + " jBufMaxSize " + ConfigManager.jBufMaxSize + " shrinkToPrefetchBorder " + ConfigManager.shrinkToPrefetchBorder + " shrinkDelOldest " + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                        }
                        else if (ConfigManager.logRxAddDataToBuf && ConfigManager.shrinkToPrefetchDelSilence)
                        {
                            ClientWarningManager.get().reportTrace("RX55 SHRINK_START shrinkDynPrefetch " + intTime.TotalMilliseconds + " prefetchSize " + currentPrefetchSize + " avgJbLen " + avgJbLen + " jBufMaxSize " + ConfigManager.jBufMaxSize + " shrinkToPrefetchBorder " + ConfigManager.shrinkToPrefetchBorder + " shrinkOnSilence " + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count + " " + getSeqNosInJBuf());
                        }
                        shrinkToPrefetchTime = DateTime.Now;
                        playStats.shrinkJbStarted++;
                    }
                }

                // Up
                if (dynPrefetchFrameCount % ConfigManager.dynPrefetchUpInt == 0)
                {
                    if (dynPrefetchUpCount > 0)
                        dynPrefetchUpCount--;
                }
                // Each call whose target exceeds the current size, with no loss recorded since the
                // last call, adds a vote. With dynPrefetchUpNos set to 3, the fourth vote raises
                // the size by one, up to the maximum, and starts a new interval.
                if (calcPrefetch > currentPrefetchSize && !dynPrefetchPacketLoss)
                {
                    dynPrefetchUpCount++;
                    if (dynPrefetchUpCount > ConfigManager.dynPrefetchUpNos)
                    {
                        dynPrefetchUpCount = 0;
                        dynPrefetchFrameCount = 0;
                        minJbSizeLastInterval = ConfigManager.jBufMaxSize;
                        playStats.maxJitterLastInt = 0;
                        playStats.maxJbLenLastInt = 0;

                        if (currentPrefetchSize < ConfigManager.maxDynJbPrefetchSize)
                        {
                            currentPrefetchSize++;
                            if (ConfigManager.logRxAddDataToBuf)
                            {
                                ClientWarningManager.get().reportTrace("RX95 DYN_PREFETCH UP prefetchSize " + currentPrefetchSize + " snd " + m_senderId + " ch " + channel +
                                    " jbLen " + jBuf.Count);
                            }
                        }
                    }
                }

                //Down client only checks jBuf after received new, shrink checks after each played buffer 
                //(compress version is simlified to not check silence, this catches up at next buffer)
                if (dynPrefetchFrameCount > ConfigManager.dynPrefetchDownInt)
                {
                    // After an interval, the size drops by one if the rounded-up average length is
                    // below it or the buffer never fell to the minimum size, provided no up votes
                    // are pending. For example, a size of 5 with an average of 3.2 (ceil 4) drops
                    // to 4.
                    if (((int)Math.Ceiling(avgJbLen) < currentPrefetchSize || minJbSizeLastInterval > ConfigManager.minDynJbPrefetchSize))
                    {
                        if (currentPrefetchSize > ConfigManager.minDynJbPrefetchSize && dynPrefetchUpCount == 0)
                        {
                            currentPrefetchSize--;
                            if (ConfigManager.logRxAddDataToBuf)
                            {
                                ClientWarningManager.get().reportTrace("RX96 DYN_PREFETCH DOWN prefetchSize " + currentPrefetchSize + " jbLen " + jBuf.Count + " snd " + m_senderId + " ch " + channel);
                            }
                        }
                    }
                    // The interval restarts whether or not the size changed.
                    dynPrefetchFrameCount = 0;
                    minJbSizeLastInterval = ConfigManager.jBufMaxSize;
                    playStats.maxJitterLastInt = 0;
                    playStats.maxJbLenLastInt = 0;
                }

                //end
                playStats.prefetchSize = currentPrefetchSize;
                // The loss flag covers only the span between two calls; it is cleared here so that
                // only a new loss can block the next raise.
                dynPrefetchPacketLoss = false;
            }
            else if (ConfigManager.dynJbPrefetchFromEmptyBuf)
            {
                // Each call counts as one fetch attempt in this mode.
                dynPrefetchFrameCount++;

                if (jBuf.Count < minJbSizeLastInterval)
                    minJbSizeLastInterval = jBuf.Count;
                if (jBuf.Count > 0)
                {
                    // Up
                    if (dynPrefetchFrameCount % ConfigManager.dynPrefetchUpInt == 0)
                    {
                        // Withdraws one pending up vote, never going below zero, and clears the
                        // loss flag; in this mode that flag is cleared only here.
                        dynPrefetchUpCount = (dynPrefetchUpCount > 0) ? (--dynPrefetchUpCount) : 0;
                        dynPrefetchPacketLoss = false;
                    }
                    // Down
                    if (dynPrefetchFrameCount > ConfigManager.dynPrefetchDownInt)
                    {
                        // The size is lowered only when no up votes are pending and the buffer
                        // never hit zero during the interval, and never below
                        // minDynJbPrefetchSize.
                        if (dynPrefetchUpCount == 0 && minJbSizeLastInterval > 0)
                        {
                            if (currentPrefetchSize > ConfigManager.minDynJbPrefetchSize)
                            {
                                currentPrefetchSize--;
                                if (ConfigManager.logRxAddDataToBuf)
                                {
                                    ClientWarningManager.get().reportTrace("RX96 DYN_PREFETCH DOWN prefetchSize " + currentPrefetchSize + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count);
                                }
                            }
                            playStats.prefetchSize = currentPrefetchSize;
                        }
                        dynPrefetchFrameCount = 0;
                        // The next interval's minimum starts from the current length.
                        minJbSizeLastInterval = jBuf.Count;
                    }
                }
                else
                {
                    dynPrefetchFrameCount++;

                    if (jBuf.Count < minJbSizeLastInterval)
                        minJbSizeLastInterval = jBuf.Count;
                    // Each fetch attempt on an empty buffer is an up vote unless a loss has been
                    // seen since the last decay. More than dynPrefetchUpNos votes raise the size
                    // by one, up to the maximum.
                    if (!dynPrefetchPacketLoss)
                    {
                        dynPrefetchUpCount++;
                        if (dynPrefetchUpCount > ConfigManager.dynPrefetchUpNos)
                        {
                            dynPrefetchUpCount = 0;
                            dynPrefetchFrameCount = 0;
                            minJbSizeLastInterval = jBuf.Count;
                            if (currentPrefetchSize < ConfigManager.maxDynJbPrefetchSize)
                            {
                                currentPrefetchSize++;
                                if (ConfigManager.logRxAddDataToBuf)
                                {
                                    ClientWarningManager.get().reportTrace("RX95 DYN_PREFETCH UP prefetchSize " + currentPrefetchSize + " snd " + m_senderId + " ch " + channel + " jbLen " + jBuf.Count);
                                }
                            }
                            playStats.prefetchSize = currentPrefetchSize;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One stored frame: a private copy of its bytes together with the channel, the codec
        /// format that selects the decoder at fetch time, and the flag that makes the fetch path
        /// substitute silence.
        /// </summary>
        private class SoundData
        {
            int size;
            byte[] data;
            private string Channel;
            private NetDataLib.FormatterType fType;
            private bool playSilence;

            public SoundData(byte[] _data,
                             string _channel,
                             NetDataLib.FormatterType _fType,
                             bool _playSilence)
            {
                // Copies the incoming bytes, so later changes to the caller's array do not reach
                // the buffered frame.
                size = _data.Length;
                data = new byte[size];
                _data.CopyTo(data, 0);
                channel = _channel;
                fType = _fType;
                playSilence = _playSilence;
            }

            /// <summary>
            /// Returns the stored array itself, not a copy, and getDataFromBuff can return it
            /// directly as playback data after the frame has been removed.
            /// </summary>
            public byte[] getSoundDataFromBuff()
            {
                return data;
            }

            public string channel
            {
                get { return Channel; }
                set { Channel = value; }
            }
            public int Size
            {
                get { return size; }
            }

            public NetDataLib.FormatterType FType
            {
                get
                {
                    return fType;
                }
                set { fType = value; }
            }

            public bool PlaySilence
            {
                get { return playSilence; }
                set { playSilence = value; }
            }
        }
    }
}

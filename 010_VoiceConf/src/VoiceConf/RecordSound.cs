/*
 * Captures microphone audio from a DirectSound capture buffer as 16-bit stereo PCM, folds it into
 * mono frames and passes each frame to BufferCompleted. BufferCompleted filters the frame, mixes
 * in file or remote audio, then encodes it and sends it through the VoiceManager. Frames are
 * pulled either by a background polling thread (ThreadProc) or by a periodic WinMM multimedia
 * timer (FetchAudioTimerEvent), chosen by ConfigManager.useFetchAudioTimer when StartRecording
 * begins a session. Both pullers treat the capture buffer as a ring of four stereo frames and
 * advance their own read offset one frame at a time. StartRecording and StopRecording toggle the
 * mic, wav and remote sources in RecordingStatus, and only start or tear down the puller under
 * recordingChangeLock when recording as a whole starts or stops. SetAudioDevice rebuilds the
 * format, device and buffer and restarts recording if it was running.
 */
using System;
using System.IO;

using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

using NetDataLib;

using SlimDX.DirectSound;
using SlimDX.Multimedia;
using VoiceConfTypes;
using System.Linq;

namespace VoiceConf
{
    /// <summary>
    /// Holds one DirectSound capture device and buffer at a time; Dispose, freeAudioResources and
    /// SetAudioDevice release them, and the finalizer also closes the debug output file.
    /// </summary>
    class RecordSound : IDisposable
    {
        /// <summary>
        /// Size in bytes of one mono frame handed to BufferCompleted; a stereo frame read from the
        /// capture buffer is twice this. It is re-read from ConfigManager.BufferSize on every
        /// initializeAudio call, so a device switch picks up a changed setting.
        /// </summary>
        int RECBUFFERSIZE = ConfigManager.BufferSize; 
        /// <summary>
        /// Mono 16-bit format description passed to the ADPCM and GSM compressors; it is filled in
        /// initializeAudio and is not used by the Speex, Opus or PCM paths.
        /// </summary>
        WaveLib.WaveFormatEx compressWaveFormat;

        /// <summary>
        /// Public, but SetAudioDevice and the dispose methods replace or drop it, and the pullers
        /// check it for null before using it.
        /// </summary>
        public CaptureBuffer captureBuffer;

        DirectSoundCapture captureDevice;
        CaptureBufferDescription captureBufferDescription;
        WaveFormat waveFormat;

        private NotificationPosition[] positionNotify = new NotificationPosition[4 + 1];
        private const int bufferPositions = 4;
        private int totalBufferSize;
        private Thread recorderThread;
        /// <summary>
        /// Set by StopRecording on a full stop and cleared by StartRecording; ThreadProc checks it
        /// at the top of each loop pass.
        /// </summary>
        private bool isFinished;
        private VoiceManager vManager;
        /// <summary>
        /// The compressors that BufferCompleted searches by formaterType; a codec not found here
        /// falls through to the Speex, Opus or PCM branches.
        /// </summary>
        private ArrayList codecArrayList;
        private NetDataLib.FormatterType mActiveCodec;

        /// <summary>
        /// Counts quiet frames seen by setAutoMute while auto-mute is active; the speakers are
        /// unmuted once it passes 30.
        /// </summary>
        private int silentCounter = 0;
        /// <summary>
        /// True while input judged as active by setAutoMute has muted the speakers; quiet frames
        /// only count toward unmuting while this is set.
        /// </summary>
        private bool useAutoMute = false;

        private AudioDevice audioDevice;
        public bool IsSettingAudioDevice = false;

        /// <summary>
        /// Byte offset in the capture ring where the timer callback reads its next stereo frame.
        /// Thread mode keeps its own local offset in ThreadProc instead, and StartRecording does
        /// not reset this field.
        /// </summary>
        private int LastReadPos;
        private WavHandler wavHandler = new WavHandler();

        // This is a typical Win32 async timer callback dlg. This function will be called upon timer's
        // 1) timer creation
        // 2) DueTimeout
        // 3) PeriodTimeout
        // 4) timer destroy
        // Note: points 1 and 4 might be the subject of timing issues.
        public delegate void TimerEventHandler(uint id, uint msg, ref int userCtx, int rsv1, int rsv2);
        /// <summary>
        /// Static, so every instance shares these timestamps; they only feed the interval figures
        /// written to the TX trace messages.
        /// </summary>
        static DateTime lastFetchAudioTime = DateTime.Now;
        static DateTime lastFetchAudioTimerTime = DateTime.Now;
        static TimerEventHandler TimerDelegate = null; // required to keep a ref after passing the delegate to the timer factory function, otherwise gc will clean it!

        // When <fEventType> is TIME_CALLBACK_FUNCTION, this is a call to a function.
        // To avoid the cost of a function call, use TIME_KILL_SYNCHRONOUS and the TIME_CALLBACK_EVENT_SET flag
        // which sets a Windows Event instead.
        // Create an async timer event. If the timer has been stopped, new events won't be generated.
        [DllImport("WinMM.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Auto)]
        static extern uint timeSetEvent(int msDelay, // period of event
                                        int msResolution, // accuracy of a period (timer's resolution). Mustn't be greater than<delay>. If <delay>>0, <resolution>=<delay>. For timer accurace and overall performance reason.
                                        TimerEventHandler handler, // this function is called upon due time notifications
                                        ref int userCtx, // any user data to be passed could the timer function
                                        int eventType // TIME_CALLBACK_FUNCTION | TIME_PERIODIC - call a function
                                        );
        [DllImport("WinMM.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Auto)]
        static extern uint timeKillEvent(uint timerEventId);
        // Assumes that timer <uTimerID> is valid. Doesn't do any validation!
        // Once killed, timer can't be revived and it'll be recreated if needed.
        
        private static uint fetchAudioFrameTimer = 0;
        /// <summary>
        /// Set through registerPlayer and used only in BufferCompleted to mix remote audio for link
        /// box channels; it is held separately from vManager.player, which drives playback and the
        /// echo-cancellation reference.
        /// </summary>
        private PlaySnd player;
  
        /// <summary>
        /// Exposes the statistics that calculateFrameStats accumulates for each frame;
        /// resetRecordedFrames and resetFrameStats clear parts of them.
        /// </summary>
        public RecordingStatisticsInfo getRecordingStats
        {
            get { return recordingStats; }
        }

        private RecordingStatisticsInfo recordingStats = new RecordingStatisticsInfo();
        /// <summary>
        /// Two separate fade filters: the fade-in is armed when the mic source is turned on and the
        /// fade-out when it is turned off. handleFading applies whichever is active to each
        /// outgoing frame.
        /// </summary>
        private SoundFilter FadeInRecordingSoundFilter = new SoundFilter("fadeInRecording");
        private SoundFilter FadeOutRecordingSoundFilter = new SoundFilter("fadeOutRecording");
        /// <summary>
        /// High-pass filter run in place on every frame at the start of BufferCompleted, before any
        /// mixing or encoding.
        /// </summary>
        private BiQuadFilter hiPassFilter = new BiQuadFilter();

        /// <summary>
        /// Tracks which of the mic, wav file and remote sources are enabled; StartRecording and
        /// StopRecording change it, and the pullers and BufferCompleted read it for every frame.
        /// </summary>
        public RecordingStatus RecordingStatus { get; private set; }

        public RecordSound(VoiceManager vm, AudioDevice captureDevice)
        {
            vManager = vm;
            isFinished = false;         
            RecordingStatus = new RecordingStatus(false, false, false);
            codecArrayList = new ArrayList();

            // Registered here so BufferCompleted can find them by codec type; any other codec is
            // handled by its own branch or sent as PCM.
            codecArrayList.Add(new MsAdpcmCompress());
            codecArrayList.Add(new GSMCompress());

            // Default before initializeAudio reads ConfigManager.Compression; an unrecognised
            // string leaves this PCM setting in place.
            mActiveCodec = NetDataLib.FormatterType.PCM_UNCOMPRESSED;

            initializeAudio();
            // SetAudioDevice calls initializeAudio again and then creates the capture device and
            // buffer. On this first call there is no old device, so nothing is stopped or disposed
            // and recording is not restarted.
            SetAudioDevice(captureDevice);

            // Uses the capture sample rate set by initializeAudio, so it must follow it; the
            // handler's end-of-playback event is re-raised as this class's PlayFinished.
            wavHandler.SetWavFile(waveFormat.SamplesPerSecond);
            wavHandler.PlayFinished += OnPlayFinished;

            // When enabled, the echo-cancellation branch of BufferCompleted writes interleaved
            // far-end and near-end samples to this file as bare 16-bit samples.
            if (ConfigManager.recordPlayedAndRecordedSound)
            {
                // File.OpenWrite opens an existing file without truncating it, so a shorter run
                // leaves older bytes after the new data.
                outFile = File.OpenWrite(Path.GetTempPath() + @"\Laerdal Simulation\vca_stereo_out.pcm");
            }
            
        }

        /// <summary>
        /// Closes the debug file, then runs the full Dispose, which stops recording and releases
        /// the capture buffer and device; Dispose itself does not touch the file.
        /// </summary>
        ~RecordSound()
        {
            if (outFile != null)
            {
                outFile.Close();
            }
            Dispose();
        }
        
        // Init recording buffer
        private void initializeAudio()
        {
            // Re-read on every call because SetAudioDevice runs this method again before building
            // the new capture buffer.
            RECBUFFERSIZE = ConfigManager.BufferSize;

            waveFormat = new WaveFormat();
            // Capture is stereo 16-bit PCM; ThreadProc and FetchAudioTimerEvent fold each frame
            // down to mono before it leaves this class.
            waveFormat.Channels = 2;
            waveFormat.FormatTag = WaveFormatTag.Pcm;
            waveFormat.SamplesPerSecond = WaveParameters.SAMPLESEC;
            waveFormat.BitsPerSample = 16;
            // 2 channels × 16/8 bytes gives 4 bytes per sample frame, and the byte rate is 4 ×
            // SamplesPerSecond.
            waveFormat.BlockAlignment = (short)(waveFormat.Channels * (waveFormat.BitsPerSample / 8));
            waveFormat.AverageBytesPerSecond = waveFormat.BlockAlignment * waveFormat.SamplesPerSecond;

            // for 4Hz driving, need 4 * 0.25sec worth of buffers * voice data (@32K/sec) * 2bytes per slot per voice channel
            // which works out to: ConfigManager.BufferSize * 2 * 4
            totalBufferSize = RECBUFFERSIZE * 2 * 4;

            // SetAudioDevice passes this description to the new CaptureBuffer, so format or size
            // changes take effect on the next device switch.
            captureBufferDescription = new CaptureBufferDescription();
            captureBufferDescription.BufferBytes = totalBufferSize;
            captureBufferDescription.Format = waveFormat;

            //This whole part would need to be in another class to be used for several codecs!
            compressWaveFormat.wFormatTag = 0x0001;
            // The mono 16-bit layout gives a block alignment of 1 × 2 = 2 bytes.
            compressWaveFormat.nCHannels = 1;
            compressWaveFormat.nSamplesPerSec = (uint)WaveParameters.SAMPLESEC;
            compressWaveFormat.wBitsPerSample = 16;
            compressWaveFormat.cbSize = 0;

            compressWaveFormat.nBlockAlign = (short)(compressWaveFormat.nCHannels * (compressWaveFormat.wBitsPerSample / 8));
            compressWaveFormat.nAvgBytesPerSec = (uint)(waveFormat.BlockAlignment * waveFormat.SamplesPerSecond);

            // Only the four known strings change the codec; any other value keeps the current
            // mActiveCodec. A matching string also overrides a codec chosen through SetActiveCodec
            // whenever SetAudioDevice reruns this method.
            String codecString = ConfigManager.Compression;

            if (codecString == "adpcm")
                mActiveCodec = NetDataLib.FormatterType.MS_ADPCM;
            else if (codecString == "gsm")
                mActiveCodec = NetDataLib.FormatterType.GSM_6_10;
            else if (codecString == "speex")
                mActiveCodec = NetDataLib.FormatterType.SPEEX;
            else if (codecString == "opus")
                mActiveCodec = NetDataLib.FormatterType.OPUS;

            // Loads the wav source at the capture sample rate when configuration asks for
            // file-based transmit, so BufferCompleted can mix it into frames.
            if (ConfigManager.wavTxFromFile)
            {
                wavHandler.SetWavFile(waveFormat.SamplesPerSecond);
            }
        }

        /// <summary>
        /// Clears only the frame counter; level and peak statistics keep accumulating until
        /// resetFrameStats.
        /// </summary>
        public void resetRecordedFrames()
        {
            recordingStats.recordedFrames = 0;
        }
        /// <summary>
        /// Clears the peak and level accumulators so the percentages in calculateFrameStats restart
        /// from the next frame; recordedFrames is left as it is.
        /// </summary>
        public void resetFrameStats()
        {
            recordingStats.ninetyFivePeekCount = 0;
            recordingStats.ninetyNinePeekCount = 0;
            recordingStats.averageCounter = 0;
            recordingStats.averageLevel = 0L;
            recordingStats.totalLevel = 0L;
            recordingStats.ninetyFivePeekPercent = 0;
            recordingStats.ninetyNinePeekPercent = 0;

        }

        // Stop recording and free all resources
        public void Dispose()
        {
            
            // Disabling all three sources forces the full stop path: the polling thread is joined
            // or aborted, the timer is killed and the buffer is stopped before it is disposed.
            // Unlike freeAudioResources, exceptions from the disposals propagate here, though the
            // finally blocks still null the fields.
            StopRecording(true, true, true);

            if (captureBuffer != null)
            {
                try
                {
                    captureBuffer.Dispose();
                }
                finally
                {
                    captureBuffer = null;
                }
                
            }
            if (captureDevice != null)
            {
                try
                {
                    captureDevice.Dispose();
                }
                finally
                {
                    captureDevice = null;
                }
                
            }
        }

        /// <summary>
        /// Same teardown as Dispose, but each disposal failure is caught and only logged when
        /// ConfigManager.logDispose is set. This way a failing buffer dispose does not skip the
        /// device dispose.
        /// </summary>
        public void freeAudioResources()
        {
            if (ConfigManager.logDispose)
            {
                ClientWarningManager.get().reportTrace("RecordSound freeAudioResources");
            }
            StopRecording(true, true, true);

            if (ConfigManager.logDispose)
            {
                ClientWarningManager.get().reportTrace("RecordSound freeAudioResources captureBuffer");
            }
            if (captureBuffer != null)
            {
                try
                {
                    captureBuffer.Dispose();
                }
                catch (Exception exp)
                {
                    if (ConfigManager.logDispose)
                    {
                        ClientWarningManager.get().reportException(exp, "RecordSound freeAudioResources captureBuffer: " + exp.Message);
                    }
                }
                finally
                {
                    captureBuffer = null;
                }

            }

            if (ConfigManager.logDispose)
            {
                ClientWarningManager.get().reportTrace("RecordSound freeAudioResources captureDevice");
            }
            if (captureDevice != null)
            {
                try
                {
                    captureDevice.Dispose();
                }
                catch (Exception exp)
                {
                    if (ConfigManager.logDispose)
                    {
                        ClientWarningManager.get().reportException(exp, "RecordSound freeAudioResources captureDevice: " + exp.Message);
                    }
                }
                finally
                {
                    captureDevice = null;
                }

            }
        }

        /// <summary>
        /// Returns the description built by the last initializeAudio call, including the stereo
        /// format and the four-frame buffer size.
        /// </summary>
        public CaptureBufferDescription getCaptureBufferDescr()
        {
            return captureBufferDescription;
        }
        // Begin recording
        public void StartRecording(bool mic, bool wav, bool remote)
        {
            // When recording is already running, only the source flags change and the polling
            // thread or timer keeps going. The fade-in is armed only when the mic goes from off to
            // on, so re-enabling an active mic does not restart the ramp.
            if (RecordingStatus.IsRecording)
            {
                if (!RecordingStatus.IsRecordingFromMic && mic)
                {
                    FadeInRecordingSoundFilter.initFadeSound();
                }
                RecordingStatus.Enable(mic, wav, remote);
                return;
            }

            // The first source turned on arms the fade-in, sets the flags and starts a puller
            // before the capture buffer itself is started.
            lock (recordingChangeLock)
            {
                FadeInRecordingSoundFilter.initFadeSound();

                RecordingStatus.Enable(mic, wav, remote);
                isFinished = false;

                if (ConfigManager.useFetchAudioTimer)
                {
                    try
                    {
                        if (ConfigManager.logStartRecording)
                        {
                            ClientWarningManager.get().reportTrace("##### StartRecording - TIMER - fetchOneAudioFramePerInterval " + ConfigManager.fetchOneAudioFramePerInterval.ToString() +
                                " fetchAudioTimerDelay " + ConfigManager.fetchAudioTimerDelay + " fetchAudioTimerResolution " + ConfigManager.fetchAudioTimerResolution + " totalBufferSize " + totalBufferSize);
                        }
                        // timeSetEvent takes the user context by reference; this local only fills
                        // that argument, and FetchAudioTimerEvent does not read it.
                        int zero = 0;
                        if (TimerDelegate == null)
                        {
                            TimerDelegate = new TimerEventHandler(FetchAudioTimerEvent);
                        }
                        // Starts a periodic WinMM timer (event type 1) that calls
                        // FetchAudioTimerEvent every fetchAudioTimerDelay ms on a multimedia timer
                        // thread. The id is kept for timeKillEvent in StopRecording; a zero id
                        // means no timer was created.
                        fetchAudioFrameTimer = timeSetEvent(ConfigManager.fetchAudioTimerDelay, ConfigManager.fetchAudioTimerResolution, TimerDelegate, ref zero, /*TIME_PERIODIC*/1);
                    }
                    catch (Exception exp)
                    {
                        ClientWarningManager.get().reportException(exp, "EXCEPTION RecordSound StartRecording Start timer exception ");
                    }
                }
                else
                {
                    if (ConfigManager.logStartRecording)
                    {
                        ClientWarningManager.get().reportTrace("##### StartRecording SLEEP - totalBufferSize " + totalBufferSize);
                    }
                    // A background thread does not keep the process alive; StopRecording sets the
                    // field back to null on a full stop, so a later session creates a new thread.
                    if (recorderThread == null)
                    {
                        recorderThread = new Thread(new ThreadStart(ThreadProc));
                        recorderThread.IsBackground = true;
                        recorderThread.Name = "Record";
                        recorderThread.Start();
                    }
                }

                // Start capture (looped)
                try
                {
                    if (captureBuffer != null)
                    {
                        // Passing true starts looping capture, so DirectSound keeps overwriting
                        // the ring; the pullers must read a frame before capture comes round to it
                        // again four frames later.
                        captureBuffer.Start(true);
                    }
                }
                catch (Exception exp)
                {
                    if (ConfigManager.logExceptionsVerbose)
                    {
                        ClientWarningManager.get().reportException(exp, "RecordSound StartRecording: " + exp.Message);
                    }
                }
                // Counters StopRecording uses to log the mean frame rate of this session.
                fetchedAudioFramesLastRecording = 0;
                startRecordingTime = DateTime.Now;
            }
        }
        // Stop recording
        public void StopRecording(bool mic, bool wav, bool remote)
        {
            // Arms the fade-out only if the mic is currently on and is being turned off, so the
            // last frames ramp down instead of cutting.
            if (RecordingStatus.IsRecordingFromMic && mic)
            {
                FadeOutRecordingSoundFilter.initFadeSound();
            }
            RecordingStatus.Disable(mic, wav, remote);
            // The full stop runs only when no source is left enabled; turning off one of several
            // sources only changes the flags.
            if (!RecordingStatus.IsRecording)
            {
                lock (recordingChangeLock)
                {
                    FadeOutRecordingSoundFilter.initFadeSound();
                    // Clears every flag, including any the caller did not name, so the session
                    // ends completely.
                    RecordingStatus.Disable(true, true, true);

                    isFinished = true;
                    if ((recorderThread != null) && (recorderThread.IsAlive))
                    {
                        // Waits up to 3 s for ThreadProc to see isFinished and exit; a thread
                        // still alive afterwards is aborted below.
                        recorderThread.Join(3000);
                    }
                    // Kills the timer on every full stop where one was ever set; in the thread
                    // mode fetchAudioFrameTimer stays 0 and winmm is not called.
                    if (fetchAudioFrameTimer != 0)
                        timeKillEvent(fetchAudioFrameTimer);
                    TimeSpan recordingTime = (DateTime.Now - startRecordingTime);
                    // For example, 500 frames over 10 s gives 50 frames per second and 0.02 s
                    // between frames; both figures are 0 when the elapsed time or the frame count
                    // is zero, which avoids dividing by zero.
                    double framesPerSec = (recordingTime.TotalSeconds > 0) ? (fetchedAudioFramesLastRecording / recordingTime.TotalSeconds) : 0; 
                    double timeBetweenFrames = (fetchedAudioFramesLastRecording > 0) ? (recordingTime.TotalSeconds / fetchedAudioFramesLastRecording) : 0; 
                    if (ConfigManager.logStartRecording)
                    {
                        ClientWarningManager.get().reportTrace(
                            "##### StopRecording " +
                            " fetchedAudioFramesLastRecording " + fetchedAudioFramesLastRecording +
                            " timeSpan " + recordingTime.TotalSeconds + "s.  Mean frames per sec " + framesPerSec + " Mean time between frames: " + timeBetweenFrames);
                    }
                    try
                    {
                        if (captureBuffer != null)
                        {
                            captureBuffer.Stop();
                        }
                    }
                    catch (Exception exp)
                    {
                        if (ConfigManager.logExceptionsVerbose)
                        {
                            ClientWarningManager.get().reportException(exp, "RecordSound StopRecording: " + exp.Message);
                        }
                    }

                    // Only a thread that outlived the 3 s join reaches this point; ThreadProc
                    // catches ThreadAbortException without logging.
                    if (recorderThread != null && recorderThread.IsAlive)
                    {
                        try
                        {
                            ClientWarningManager.get().reportError("RecordSound.StopRecording aborted a thread");
                            recorderThread.Abort();
                        }
                        catch (Exception exp)
                        {
                            ClientWarningManager.get().reportException(exp, "RecordSound.StopRecording exception:");
                        }
                    }

                    // Clearing the field lets the next StartRecording create a new thread.
                    recorderThread = null;
                }
            }
        }

        /// <summary>
        /// Scans the mono frame as RECBUFFERSIZE/2 Int16 samples and adds them to running totals
        /// kept since the last resetFrameStats. Peak percentages cover every sample seen: two
        /// 640-sample frames with 64 samples above the 95 level give 64 / (2 × 640) × 100 = 5.
        /// </summary>
        private void calculateFrameStats(byte[] buffer)
        {
            Int64 isoSum = 0;
            Int16 sample;
            int peekCount = 0;
            int isoPeekCount = 0;

            for (int index = 0; index < (RECBUFFERSIZE / 2); index++)
            {
                sample = BitConverter.ToInt16(buffer, index * 2);
                // Math.Abs throws OverflowException for Int16.MinValue, because +32768 does not
                // fit in a short, so that one value is moved to -32767 first.
                if (sample == Int16.MinValue)
                {
                    sample = Int16.MinValue + 1;
                }
                sample = Math.Abs(sample);

                if (sample > recordingStats.PERCENT95_PEEK_LEVEL)
                {
                    peekCount++;
                }
                if (sample > recordingStats.PERCENT99_PEEK_LEVEL)
                {
                    isoPeekCount++;
                }
                isoSum += sample;
            }
            // The counts are cumulative across frames, which is why the percentages below divide
            // by averageCounter × samples per frame.
            recordingStats.ninetyFivePeekCount += peekCount;
            recordingStats.ninetyNinePeekCount += isoPeekCount;

            recordingStats.averageCounter++;

            recordingStats.ninetyFivePeekPercent = Decimal.Divide(recordingStats.ninetyFivePeekCount, (recordingStats.averageCounter * (RECBUFFERSIZE / 2))) * 100;
            recordingStats.ninetyNinePeekPercent = Decimal.Divide(recordingStats.ninetyNinePeekCount, (recordingStats.averageCounter * (RECBUFFERSIZE / 2))) * 100;

            recordingStats.totalLevel += isoSum;
            // Mean absolute sample value over all samples since the reset, then rescaled to a
            // whole-number percentage of full scale: a mean of 3276 gives 3276 / 32767 × 100 ≈
            // 9.998, truncated to 9 by the cast.
            recordingStats.averageLevel = (long)Decimal.Divide(recordingStats.totalLevel, (recordingStats.averageCounter * (RECBUFFERSIZE / 2L)));

            recordingStats.averageLevel =
                (long)((Decimal.Divide(recordingStats.averageLevel, 32767) * 100));
        }

        // Select Audio Device.
        public void SetAudioDevice(AudioDevice newDevice)
        {
            // Other code can read this flag to tell that a device switch is in progress; it stays
            // set for the whole method, including any restart of recording.
            IsSettingAudioDevice = true;
            if (ConfigManager.logDispose)
            {
                ClientWarningManager.get().reportTrace(string.Format("RecordSound SetAudioDevice: {0} isRecording {1} ", newDevice.ToString(), RecordingStatus.ToString()));
            }
            audioDevice = newDevice;
            // Snapshot of the enabled sources taken before StopRecording clears them, so the same
            // mix can be restarted on the new device.
            RecordingStatus recordStatus = RecordingStatus.GetClone();
            bool isActive = false;
            // Dispose old capture device
            if (captureDevice != null)
            {
                // Only a switch away from an existing device can restart recording; the first call
                // from the constructor leaves isActive false.
                isActive = true;
                // Stop Capturing
                if (recorderThread != null || RecordingStatus.IsRecording)
                {
                    // Recording is stopped here in both thread and timer mode before the buffer
                    // is disposed.
                    StopRecording(true, true, true);
                }
                try
                {

                    // The old buffer is disposed before its device, and both fields are reassigned
                    // below.
                    if (captureBuffer != null)
                    {
                        if (ConfigManager.logDispose)
                        {
                            ClientWarningManager.get().reportTrace("RecordSound SetAudioDevice call: captureBuffer.Dispose");
                        }
                        captureBuffer.Dispose();
                    }
                    if (captureDevice != null)
                    {
                        if (ConfigManager.logDispose)
                        {
                            ClientWarningManager.get().reportTrace("RecordSound SetAudioDevice call: captureDevice.Dispose");
                        }
                        captureDevice.Dispose();
                    }
                }
                catch (Exception exp)
                {
                    if (ConfigManager.logDispose)
                    {
                        ClientWarningManager.get().reportException(exp, "RecordSound SetAudioDevice dispose failed: " + exp.Message);
                    }
                }
            }
            try
            {
                // Rebuilds the capture format, buffer description and compression format,
                // re-reading buffer size and codec from configuration, before the new device and
                // buffer are created.
                initializeAudio();
                if (ConfigManager.logDispose)
                {
                    ClientWarningManager.get().reportTrace("RecordSound SetAudioDevice setting captureDevice");
                }
                // Create new capture device
                captureDevice = new DirectSoundCapture(newDevice.Guid());
                if (ConfigManager.logDispose)
                {
                    ClientWarningManager.get().reportTrace("RecordSound SetAudioDevice setting captureBuffer");
                }
                // Create new capture buffer
                captureBuffer = new CaptureBuffer(captureDevice, captureBufferDescription);

            }
            catch (Exception exp)
            {
                if (ConfigManager.logDispose)
                {
                    ClientWarningManager.get().reportException(exp, "RecordSound SetAudioDevice init failed: " + exp.Message);
                }
            }
            
            // Restarts with exactly the sources that were on before, through the normal start
            // path, which includes a new fade-in and a new puller.
            if (isActive && recordStatus.IsRecording)
            {
                if (ConfigManager.logDispose)
                {
                    ClientWarningManager.get().reportTrace("RecordSound SetAudioDevice Restart Recording");
                }
                StartRecording(recordStatus.IsRecordingFromMic, recordStatus.IsRecordingFromWav, recordStatus.IsRecordingFromRemote);
            }
            // Cleared even when creating the new device failed, since those failures are only
            // logged.
            IsSettingAudioDevice = false;
        }

        // Init event notify, read buffer part manualy
        private void ThreadProc()
        {
            int CapturePos;
            int LockSize = 0;
            int ReadPos = 0;
            // Read offset into the capture ring for this polling thread; it starts at 0 whenever a
            // new thread starts, advances one stereo frame at a time and wraps at totalBufferSize.
            int lastReadPos = 0;


            try
            {
                // Each pass handles one frame: drive playback, wait for a full stereo frame in the
                // ring, then read it, downmix it and hand it on.
                while (!isFinished)
                {
                    // Leaves the loop when no source is enabled, unless the fade-out ramp is still
                    // running.
                    if (!RecordingStatus.IsRecording && !FadeOutRecordingSoundFilter.fadingSound)
                    {
                        break;
                    }
                    try
                    {
                        // Playback is pumped from this same loop once per pass, so in thread mode
                        // it runs at the pace of the capture loop.
                        vManager.player.doPlay();
                        do
                        {
                            // With no buffer the thread sleeps 5 ms and leaves the wait; the
                            // capture branch below is then skipped for this pass.
                            if (captureBuffer == null)
                            {
                                Thread.Sleep(5);
                                break;
                            }
                            //The atom of time for the directsound buffer
                            CapturePos = captureBuffer.CurrentCapturePosition;

                            // Get Read Position
                            ReadPos = captureBuffer.CurrentReadPosition;

                            // something is fishy with this variable! It is set but not used!!!
                            if (ReadPos < lastReadPos)
                            {
                                // Here the read position has wrapped past the end of the ring.
                                // With a 10240-byte ring, last offset 7680 and read position 2560,
                                // 10240 − 7680 + 2560 = 5120 bytes are ready, which is two
                                // 2560-byte stereo frames.
                                LockSize = totalBufferSize - lastReadPos + ReadPos;
                            }
                            else
                            {
                                LockSize = ReadPos - lastReadPos;
                            }
                            TimeSpan fetchAudioTimerInterval = DateTime.Now - lastFetchAudioTimerTime;
                            if (ConfigManager.logTxFetchAudiFrames && LockSize >= totalBufferSize)
                            {

                                ClientWarningManager.get().reportTrace("TX10 ThrPr " + fetchAudioTimerInterval.TotalMilliseconds + " ReadyBytes " + LockSize + " DIRECTSOUND_BUFF_FULL");

                            }
                            else if (ConfigManager.logTxFetchAudiFrames)
                            {
                                ClientWarningManager.get().reportTrace("TX10 ThPr " + fetchAudioTimerInterval.TotalMilliseconds + " ReadyBytes " + LockSize);
                            }
                            lastFetchAudioTimerTime = DateTime.Now;
                            
                            // Polls every 10 ms until at least one stereo frame (RECBUFFERSIZE × 2
                            // bytes) is ready or capture has stopped.
                            if (LockSize < RECBUFFERSIZE * 2)
                            {
                                Thread.Sleep(10);
                            }

                        } while (LockSize < RECBUFFERSIZE * 2 && captureBuffer.Capturing);

                        // Capture may have stopped during the wait, in which case no frame is read
                        // on this pass.
                        if (captureBuffer != null && captureBuffer.Capturing)
                        {

                            // The mono output is RECBUFFERSIZE bytes, half the stereo read. If the
                            // mic is off and no fade-out is running it stays all zeros, so wav or
                            // remote audio can still be mixed onto silence.
                            byte[] capturedBytes = new byte[RECBUFFERSIZE * 1];
                            if (RecordingStatus.IsRecordingFromMic || FadeOutRecordingSoundFilter.fadingSound)
                            {
                                byte[] buff = new byte[RECBUFFERSIZE * 2];
                                // Reads one stereo frame starting at this thread's own offset, not
                                // at the read position DirectSound reports, so frames are consumed
                                // in order even when more than one is ready.
                                captureBuffer.Read<byte>(buff, 0, buff.Length, lastReadPos);


                                // x steps through output bytes two at a time; the matching stereo
                                // sample frame starts at x × 2, with left at x × 2 and right at x
                                // × 2 + 2. Math.Round rounds ties to even, so left 100 and right
                                // −51 give 24.5, stored as 24.
                                for (int x = 0; x < RECBUFFERSIZE; x += 2)
                                {
                                    // Mix left and right channels (In an ideal case we wouldn't do this, and instead set waveFormat.Channels = 1 and only record mono.
                                    // However, the RemoteListener that sends recorded data to the manikin cannot merge the left and right channels together.
                                    BitConverter.GetBytes((Int16)Math.Round(0.5f * ((float)BitConverter.ToInt16(buff, x * 2) + (float)BitConverter.ToInt16(buff, (x * 2) + 2)))).CopyTo(capturedBytes, x);
                                }
                            }

                            TimeSpan fetchAudioInterval = DateTime.Now - lastFetchAudioTime;
                            if (ConfigManager.logTxFetchAudiFrames)
                            {

                                ClientWarningManager.get().reportTrace("TX11 ThrPr " + fetchAudioInterval.TotalMilliseconds + " Fetch " + RECBUFFERSIZE + " of " + LockSize);
                            }
                            if (ConfigManager.logTxFetchAudiFramesWithFrame)
                            {
                                ClientWarningManager.get().reportTrace("TF ThrPr PCM " +
                                    "" + BitConverter.ToString(capturedBytes, 0, 20) + "..." + BitConverter.ToString(capturedBytes, capturedBytes.Length - 11, 10)
                                    );
                            }
                            lastFetchAudioTime = DateTime.Now;

                            fetchedAudioFramesLastRecording++;
                            calculateFrameStats(capturedBytes);

                            // Advances by exactly one stereo frame and wraps: 7680 + 2560 = 10240
                            // becomes 0 in a 10240-byte ring.
                            lastReadPos = (lastReadPos + RECBUFFERSIZE * 2) % totalBufferSize;
                            recordingStats.recordedFrames++;
                            // Statistics are taken before BufferCompleted runs its high-pass
                            // filter, so they describe the unfiltered downmix.
                            BufferCompleted(capturedBytes, capturedBytes.Length);
                        }
                        else if (RecordingStatus.IsRecordingFromWav && wavHandler.isPlaying)
                        {
                            // When capture is not running but a wav file is playing, an all-zero
                            // frame goes through BufferCompleted so the file audio is still mixed
                            // and transmitted.
                            byte[] wavData = new byte[RECBUFFERSIZE];
                            BufferCompleted(wavData, wavData.Length);
                        }
                    }
                    catch (System.ArgumentException)
                    {
                        // An ArgumentException from the buffer ends this thread and rebuilds the
                        // device on a pool thread. Running SetAudioDevice elsewhere means its
                        // StopRecording joins and aborts a thread other than the one calling it.
                        ThreadPool.QueueUserWorkItem(state => SetAudioDevice(audioDevice));
                        return;
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception exp)
            {
                if (ConfigManager.logExceptionsVerbose)
                {
                    ClientWarningManager.get().reportTrace("RecordSound ThreadProc: " + exp.Message);
                }
            }
        }

        private int fetchedAudioFramesLastRecording = 0;
        private DateTime startRecordingTime = DateTime.Now;

        /// <summary>
        /// WinMM timer callback, run on a multimedia timer thread, not the polling thread. Each
        /// tick works out how many bytes are ready after LastReadPos. Unless
        /// fetchOneAudioFramePerInterval is set, it drains every complete stereo frame before
        /// returning.
        /// </summary>
        private void FetchAudioTimerEvent(uint id, uint msg, ref int userCtx, int rsv1, int rsv2)
        {
            int CapturePos;
            int LockSize = 0;
            int ReadPos = 0;
            try
            {
                // Checking the fade-out lets ticks keep producing ramp-down frames after the last
                // source is turned off, until the timer is killed.
                if (RecordingStatus.IsRecording || FadeOutRecordingSoundFilter.fadingSound)
                {
                    do
                    {
                        if ((captureBuffer != null) && (captureBuffer.Capturing))
                        {
                            //The atom of time for the directsound buffer
                            CapturePos = captureBuffer.CurrentCapturePosition;

                            // Get Read Position
                            ReadPos = captureBuffer.CurrentReadPosition;

                            // something is fishy with this variable! It is set but not used!!!
                            if (ReadPos < LastReadPos)
                            {
                                LockSize = totalBufferSize - LastReadPos + ReadPos;
                            }
                            else
                            {
                                LockSize = ReadPos - LastReadPos;
                            }
                            TimeSpan fetchAudioTimerInterval = DateTime.Now - lastFetchAudioTimerTime;
                            if (ConfigManager.logTxFetchAudiFrames && LockSize >= totalBufferSize)
                            {

                                ClientWarningManager.get().reportTrace("TX15 TimerEv " + fetchAudioTimerInterval.TotalMilliseconds + " ReadyBytes " + LockSize + " DIRECTSOUND_BUFF_FULL");

                            }
                            else if (ConfigManager.logTxFetchAudiFrames)
                            {
                                ClientWarningManager.get().reportTrace("TX15 TmEv " + fetchAudioTimerInterval.TotalMilliseconds + " ReadyBytes " + LockSize);
                            }
                            lastFetchAudioTimerTime = DateTime.Now;

                            // Unlike ThreadProc this never waits: a tick with less than one stereo
                            // frame ready does nothing, and the next tick tries again.
                            if (LockSize >= RECBUFFERSIZE * 2 && captureBuffer.Capturing)
                            {
                                byte[] capturedBytes = new byte[RECBUFFERSIZE * 1];
                                // Only the mic flag decides whether captured audio is read here;
                                // otherwise the frame stays all zeros.
                                if (RecordingStatus.IsRecordingFromMic)
                                {
                                    byte[] buff = new byte[RECBUFFERSIZE * 2];
                                    captureBuffer.Read<byte>(buff, 0, buff.Length, LastReadPos);


                                    for (int x = 0; x < RECBUFFERSIZE; x += 2)
                                    {
                                        // Mix left and right channels (In an ideal case we wouldn't do this, and instead set waveFormat.Channels = 1 and only record mono.
                                        // However, the RemoteListener that sends recorded data to the manikin cannot merge the left and right channels together.
                                        BitConverter.GetBytes((Int16)Math.Round(0.5f * ((float)BitConverter.ToInt16(buff, x * 2) + (float)BitConverter.ToInt16(buff, (x * 2) + 2)))).CopyTo(capturedBytes, x);
                                    }
                                }

                                TimeSpan fetchAudioInterval = DateTime.Now - lastFetchAudioTime;
                                if (ConfigManager.logTxFetchAudiFrames)
                                {

                                    ClientWarningManager.get().reportTrace("TX16 TmEv " + fetchAudioInterval.TotalMilliseconds + " Fetch " + RECBUFFERSIZE + " of " + LockSize);
                                }
                                if (ConfigManager.logTxFetchAudiFramesWithFrame)
                                {
                                    ClientWarningManager.get().reportTrace("TF TmEv PCM " +
                                        "" + BitConverter.ToString(capturedBytes, 0, 20) + "..." + BitConverter.ToString(capturedBytes, capturedBytes.Length - 11, 10)
                                        );
                                }
                                lastFetchAudioTime = DateTime.Now;

                                fetchedAudioFramesLastRecording++;
                                calculateFrameStats(capturedBytes);

                                // Same wrap rule as in ThreadProc, applied to the instance field
                                // so the offset carries over between ticks.
                                LastReadPos = (LastReadPos + RECBUFFERSIZE * 2) % totalBufferSize;
                                recordingStats.recordedFrames++;
                                BufferCompleted(capturedBytes, capturedBytes.Length);
                                // Subtracting the consumed frame lets the loop condition see
                                // whether another full frame is waiting: 5120 ready bytes with
                                // 2560-byte frames give two frames in one tick.
                                LockSize -= RECBUFFERSIZE * 2;

                            }
                        }
                    } while (!ConfigManager.fetchOneAudioFramePerInterval && LockSize >= RECBUFFERSIZE * 2);
                }
            }
            catch (System.ArgumentException exp)
            {
                // Rebuilds the device directly on the timer thread; when recording was on,
                // SetAudioDevice stops and restarts it, which kills this timer and starts a new
                // one.
                SetAudioDevice(audioDevice);  
                ClientWarningManager.get().reportException(exp, "EXCEPTION FetchAudioTimerEvent ArgumentException ");
            }
            catch (Exception exp)
            {
                ClientWarningManager.get().reportException(exp, "EXCEPTION FetchAudioTimerEvent exception EXCEPTION");
            }
        }

        private DateTime lastAudioSendTime = DateTime.Now;
        private object recordingChangeLock = new object();

        // Buffer is filled
        private void BufferCompleted(byte[] data, int size)
        {
            byte[] remoteData = null;
            // Filters the mono frame in place before any mixing, so the file and remote audio
            // mixed in below are not filtered.
            hiPassFilter.process(data);

            // File audio is mixed whenever it is playing and either the wav source is enabled or
            // configuration forces file transmit.
            if (RecordingStatus.IsRecordingFromWav || ConfigManager.wavTxFromFile)
            {
                if (wavHandler.isPlaying)
                {
                    data = wavHandler.MixNextBytes(data, waveFormat);
                }
            }
            // Remote audio is mixed only on a link box channel once registerPlayer has supplied a
            // player. The call also returns the remote audio separately in remoteData, which the
            // Opus branch encodes for the link box.
            if (RecordingStatus.IsRecordingFromRemote && player != null && vManager.getCurrentChannelType() == ChannelType.LINKBOX)
            {
                data = player.MixNextBytes(data, vManager.getLinkBox2ndGenChannelName(), out remoteData);
            }

            // For audio-routing and virtual channels with routing enabled, the mixed frame is also
            // queued locally while the mic is on; a failure there is reported, and the frame is
            // still encoded and sent below.
            if (vManager.getDeviceConfiguration().EnableAudioRoute)
            {
                if (vManager.getCurrentChannelType() == ChannelType.AUDIO_ROUTING || vManager.getCurrentChannelType() == ChannelType.VIRTUAL)
                {
                    if (RecordingStatus.IsRecordingFromMic)
                    {
                        try
                        {
                            vManager.player.addDataToAudioRouteMicQueue(data);
                        }
                        catch (Exception exp)
                        {
                            ClientWarningManager.get().reportException(exp, "BufferCompleted: addDataToAudioRouteQueue failed" + exp.Message);
                        }
                    }
                }
            }

            // Searches the registered compressors for the active codec; when none matches,
            // formatterId ends equal to Count.
            NetDataLib.FormatterType fType = mActiveCodec;
            int formatterId;
            for (formatterId = 0; formatterId < codecArrayList.Count; formatterId++)
            {
                if (((Compress)codecArrayList[formatterId]).formaterType == fType)
                    break;
            }

            // If the compress is compress is not implemented, send PCM
            byte[] sendData = new byte[size];
            if (formatterId < codecArrayList.Count)
            {
                // For ADPCM or GSM, fading is applied, the floats are turned back into 16-bit
                // bytes, and the bytes are compressed with the mono compress format, with size
                // still the original frame length.
                sendData = ConvertFloatArrayToByteArray(handleFading(data));
                sendData = ((Compress)codecArrayList[formatterId]).compressSound(
                                                            this.compressWaveFormat, sendData, size);
               
                vManager.sendMessage(sendData, fType);
                ClientWarningManager.get().reportTrace("TX20 RecSnd RecSnd-AUDIO");
            }
            else if (fType == NetDataLib.FormatterType.SPEEX)
            {
                // Speex
                TimeSpan durationSinceLastTx = DateTime.Now - lastAudioSendTime;
                if (ConfigManager.logTxRecSoundSpeexFrames)
                {

                    ClientWarningManager.get().reportTrace("TX21 RecSnd-SPEEX " + durationSinceLastTx.TotalMilliseconds);
                }
                
                // Speex takes the faded float samples directly; an empty result means nothing is
                // sent for this frame.
                sendData = vManager.speexCompressor.CompressSound(handleFading(data));
                if (ConfigManager.logTxFetchAudiFramesWithFrame)
                {
                    ClientWarningManager.get().reportTrace("TF SPEEX " + BitConverter.ToString(sendData, 0, 20) + "..." + BitConverter.ToString(sendData, sendData.Length - 11, 10));
                }
                // don't send if speex says there is nothing (not human speaking) to send
                if (sendData.Length > 0)
                {
                    vManager.sendMessage(sendData, fType);
                }
                
                durationSinceLastTx = DateTime.Now - lastAudioSendTime;
                ClientWarningManager.get().reportTrace("TX22 RecSnd " + durationSinceLastTx.TotalMilliseconds);
                lastAudioSendTime = DateTime.Now;
            }
            else if (fType == NetDataLib.FormatterType.OPUS)
            {
                // WebRTC state is re-created on request before the echo canceller below is used.
                if(vManager.newWebRTCInitRequired)
                {
                    vManager.updateWebRTCInit();
                }
                // Echo cancellation runs only on a manikin with two-way communication and the new
                // canceller enabled; otherwise the frame goes straight to the Opus encoder.
                if (ConfigManager.twoWayCommunicationEnabled && ConfigManager.useNewEchoCancellation && ConfigManager.sGet().IsManikin)
                {
                    int nsamp = 160;          // only works when nsamp == 160 at the moment.
                    // 640 samples are processed as four 160-sample chunks. The block copy takes
                    // 1280 bytes from data, so the frame must hold at least 1280 bytes, and only
                    // those samples reach the encoder.
                    int blockLength = nsamp * 4;    // this is an implementation issue, blocks of 640 causes no reset of AEC.
                    short[] retCaptureBuffer10ms = new short[blockLength];
                    int capturedBytesLength = blockLength * 2;
                    short[] nearend = new short[blockLength];       // this could be sent from farend? No significant loss of quality.
                    System.Buffer.BlockCopy( data, 0, nearend, 0, capturedBytesLength);
                    
                    // The far-end reference is the player's last output buffer; if it is missing
                    // or not exactly 640 samples long, silence is used instead.
                    float[] playBackBuffer = vManager.player.getLastBuffer();
                    if (playBackBuffer == null || playBackBuffer.Length != blockLength)
                    {
                        playBackBuffer = new float[blockLength];
                    }
                    byte[] playBackByteBuffer = ConvertFloatArrayToByteArray(playBackBuffer);
                    short[] farend = new short[blockLength];
                    System.Buffer.BlockCopy(playBackByteBuffer, 0, farend, 0, capturedBytesLength);
                    

                    // For each chunk the far-end samples are fed first and the near-end samples
                    // second, and the cleaned chunk is copied to the same offset in the output.
                    for (int i = 0; i < blockLength; i += nsamp)
                    {
                        // first farend, to update deques.
                        short[] farendBuffer = new short[nsamp];
                        Array.Copy(farend, i, farendBuffer, 0, nsamp);
                        vManager.webrtc_voe.Play_int(farendBuffer);
                        short[] nearendBuffer = new short[nsamp];
                        short[] retBuffer = new short[nsamp];
                        Array.Copy(nearend, i, nearendBuffer, 0, nsamp);

                        int AEC_internal_delay_ms = ConfigManager.echoDelayNewEchoCancellation;    // first guess based on earlier experiments. 
                        // The delay hint passed to the canceller is re-read from configuration for
                        // each chunk.
                        vManager.webrtc_voe.Record_int(nearendBuffer, retBuffer, AEC_internal_delay_ms);
                        Array.Copy (retBuffer, 0, retCaptureBuffer10ms, i, nsamp);

                        // if true this writes audio from the play-out device to the AEC-ed capture buffer to outFile.
                        if(ConfigManager.recordPlayedAndRecordedSound)
                        {
                            // 160 stereo pairs of 2-byte samples give 640 bytes per chunk: the
                            // left channel holds the far end, and the right channel holds either
                            // the cancelled or the raw near-end signal.
                            int stereoBytesLength = nsamp * 2 * 2;
                            byte[] aecBytes = new byte[stereoBytesLength];
                            short[] stereo = new short[nsamp * 2];
                            for(int n=0; n<nsamp; n++)
                            {
                                stereo[n * 2] = farendBuffer[n];
                                if (ConfigManager.recordWithEchoCancellation)
                                {
                                    stereo[n * 2 + 1] = retBuffer[n];
                                }
                                else
                                {
                                    stereo[n * 2 + 1] = nearendBuffer[n];
                                }
                            }
                            System.Buffer.BlockCopy(stereo, 0, aecBytes, 0, aecBytes.Length);
                            outFile.Write(aecBytes, 0, stereoBytesLength);
                            // Running total of bytes written to the debug file: 640 per chunk, so
                            // 2560 per frame.
                            out_fileOffset += stereoBytesLength;
                        }
                    }
                    byte[] aecByteBuffer = ConvertShortArrayToByteArray(retCaptureBuffer10ms);
                    // Fading runs on the cancelled samples; the noise preprocessing in
                    // handleFading is skipped here because it excludes the new echo-cancellation
                    // mode.
                    sendData = vManager.opusCompressor.Encode(ConvertFloatArrayToShortArray(handleFading(aecByteBuffer)));

                    // Metrics are read once per request: the flag is cleared before the query, so
                    // later frames log nothing until it is set again.
                    if (vManager.wantsDelayMetrics)
                    {
                        vManager.wantsDelayMetrics = false;
                        int median = 0;
                        int std = 0;
                        float fraction_poor_delays = 0.0f;
                        vManager.webrtc_voe.Get_delay_metrics(ref median, ref std, ref fraction_poor_delays);
                        ClientWarningManager.get().reportTrace("DelayMetrics: Median=" + median + " Std=" + std + " Fraction poor delays=" + fraction_poor_delays);
                    }
                }
                else
                {
                    sendData = vManager.opusCompressor.Encode(ConvertFloatArrayToShortArray(handleFading(data)));
                }

                if (sendData.Length > 0)
                {
                    // Encoded audio is sent while the mic is on, during either fade, or when the
                    // manager asks for sending without speech; otherwise the active channel is
                    // cleared instead.
                    if (RecordingStatus.IsRecordingFromMic || vManager.getShouldSendWhenNotSpeaking() || FadeInRecordingSoundFilter.fadingSound || FadeOutRecordingSoundFilter.fadingSound)
                    {
                        vManager.sendMessage(sendData, fType);
                    }
                    else
                    {
                        vManager.setActiveChannel("");
                    }
                }

                // Remote audio from the link box mix is encoded with its own Opus encoder and sent
                // only to the link box; for this stream the wav source also permits sending.
                if (remoteData != null && remoteData.Length > 0)
                {
                    sendData = vManager.opusCompressorLinkBox.Encode(ConvertFloatArrayToShortArray(handleFading(remoteData)));

                    if (RecordingStatus.IsRecordingFromMic || vManager.getShouldSendWhenNotSpeaking() || FadeInRecordingSoundFilter.fadingSound || FadeOutRecordingSoundFilter.fadingSound || RecordingStatus.IsRecordingFromWav)
                    {
                        vManager.sendMessageToLinkBox(sendData, fType);
                    }
                    else
                    {
                        vManager.setActiveChannel("");
                    }
                }
                // Updated only in the Speex and Opus branches, as the reference for the Speex
                // trace intervals.
                lastAudioSendTime = DateTime.Now;
            }
            else
            {
                // PCM
                sendData = ConvertFloatArrayToByteArray(handleFading(data));
                ClientWarningManager.get().reportTrace("TX23 RecSnd-PCM");
                // Fallback for a codec with no compressor and no dedicated branch: the faded
                // samples are sent as uncompressed 16-bit PCM.
                vManager.sendMessage(sendData, NetDataLib.FormatterType.PCM_UNCOMPRESSED);
            }
        }
        private FileStream outFile;
        private int out_fileOffset = 0;
        /// <summary>
        /// Converts a normalised sample to Int16 by scaling by 32768 and rounding half up: 0.25
        /// gives 8192.5, floored to 8192.
        /// </summary>
        private short Float2Int16(float flSample)
        {
            return (Int16)Math.Floor(32768 * flSample + 0.5f);
        }

        /// <summary>
        /// Inverse scaling: 16384 becomes 0.5.
        /// </summary>
        private float IntToFloat(int iSample)
        {
            return (float)iSample / 32768;
        }

        /// <summary>
        /// Returns the frame as float samples still on the Int16 scale (16384 stays 16384.0), after
        /// auto-mute detection, fades and optional noise preprocessing; the caller's byte array is
        /// copied first and left as it is.
        /// </summary>
        private float[] handleFading(byte[] data)
        {

            byte[] processedData = new byte[data.Length];
            data.CopyTo(processedData, 0);
            if (vManager.useAutoSpeakerMute)
            {
                setAutoMute(processedData);
            }
            
            float[] inData = ConvertByteArrayToFloatArray(processedData);
            // Fade-out is applied before fade-in, so if both are active in one frame the fade-in
            // acts on the faded-out samples; the values 15 and 5 are passed to SoundFilter
            // unchanged.
            if (FadeOutRecordingSoundFilter.fadingSound)
            {
                inData = FadeOutRecordingSoundFilter.fadeSound(inData, 15, SoundFilter.FadeDirection.Out);
            }
            if (FadeInRecordingSoundFilter.fadingSound)
            {
                inData = FadeInRecordingSoundFilter.fadeSound(inData, 5, SoundFilter.FadeDirection.In);
            }
            // Noise preprocessing runs on the float buffer only on a manikin, and not when the new
            // echo canceller is active with two-way communication.
            if (ConfigManager.sGet().IsManikin && ConfigManager.useNoiseReduction)
            {
                if (!ConfigManager.twoWayCommunicationEnabled || !ConfigManager.useNewEchoCancellation)
                {
                    vManager.soundPreprocessor.Preprocess(inData);
                }
            }
            
            return inData;
        }

        //This method is not thread safe, and there will be annoying timing problems when we try to mute the volume and unmute volume for each frame. We should try to look for a better way to do this
        // Probably, in the future, it would be better to ramp the volume and make it fade out nicely as opposed to abruptly changing it.
        private void setAutoMute(byte[] recdata)
        {

            // Counts zero bytes, not zero samples, as a rough silence measure for the whole frame.
            int numSilent = 0;
            foreach (byte d in recdata)
            {
                if (d == 0)
                {
                    numSilent++;
                }
            }
            // Fewer than 60 zero bytes counts as active input, which mutes the speakers at once
            // and restarts the quiet count. Between 60 and 100 zero bytes nothing changes.
            if (numSilent < 60)
            {
                useAutoMute = true;
                if (!vManager.isSpeakerMuted())
                {
                    vManager.muteAll();
                    silentCounter = 0;
                    vManager.updateGui.Invoke();
                }
            }
            else if (useAutoMute && numSilent > 100)
            {
                silentCounter++;
                // Unmuting needs the count to exceed 30, that is 31 quiet frames. The count is
                // reset only when a frame actually mutes the speakers, so the quiet frames need
                // not be consecutive.
                if (silentCounter > 30)
                {
                    useAutoMute = false;
                    if (vManager.isSpeakerMuted())
                    { 
                        vManager.unMuteAll();
                        vManager.updateGui.Invoke();
                    }
                }
            }
        }
        
        // Set active Codec
        public void SetActiveCodec(NetDataLib.FormatterType fType)
        {
            // Takes effect from the next frame BufferCompleted encodes; a later initializeAudio
            // can replace it when ConfigManager.Compression names a known codec.
            mActiveCodec = fType;
        }

        public NetDataLib.FormatterType GetActiveCodec()
        {
            return mActiveCodec;
        }

        /// <summary>
        /// Reads Int16 pairs in BitConverter's byte order; an odd trailing byte is dropped, and the
        /// values keep the Int16 scale.
        /// </summary>
        private float[] ConvertByteArrayToFloatArray(byte[] byteArray)
        {
            float[] floatArrayOut = new float[byteArray.Length / 2];
            for (int i = 0; i < floatArrayOut.Length; i++)
            {
                floatArrayOut[i] = BitConverter.ToInt16(byteArray, i * 2);
            }

            return floatArrayOut;
        }

        /// <summary>
        /// Writes each sample as two bytes at offset 2 × i, the inverse of the byte-to-float
        /// conversion for whole values.
        /// </summary>
        private byte[] ConvertShortArrayToByteArray(Int16[] shortArray)
        {
            byte[] byteArrayOut = new byte[shortArray.Length * 2];
            for(int i = 0; i < shortArray.Length; i++)
            {
                BitConverter.GetBytes(shortArray[i]).CopyTo(byteArrayOut, 2*i);
            }
            return byteArrayOut;
        }

        /// <summary>
        /// Each value is rounded with Math.Round, which rounds ties to even (2.5 becomes 2), before
        /// the Int16 cast.
        /// </summary>
        private byte[] ConvertFloatArrayToByteArray(float[] convertee)
        {
            byte[] convertedBytes = new byte[convertee.Length * 2];
            for (int index = 0; index < convertee.Length; index ++)
            {
                //probably a better way to do this
                BitConverter.GetBytes((Int16)Math.Round(convertee[index])).CopyTo(convertedBytes, 2 * index);

            }
            return convertedBytes;
        }

        /// <summary>
        /// Same rounding as ConvertFloatArrayToByteArray, but returns the samples directly as the
        /// Opus encoder input.
        /// </summary>
        private Int16[] ConvertFloatArrayToShortArray(float[] convertee)
        {
            //probably a better way to do this
            Int16[] shortArrayOut = new Int16[convertee.Length];
            for (int index = 0; index < convertee.Length; index++)
            {
                shortArrayOut[index] = (Int16)Math.Round(convertee[index]);
            }
            return shortArrayOut;
        }


        public delegate void PlayFinishedHandler(object sender);

        /// <summary>
        /// Starts a one-shot play of the file through the wav handler; its audio reaches the
        /// network only through the mixing in BufferCompleted.
        /// </summary>
        internal bool PlayFileOnce(String path, out Int64 soundLength)
        {
            // soundLength is given in seconds
            return wavHandler.PlayOnce(path, out soundLength);

        }

        internal void PauseFile()
        {
            wavHandler.Pause();
        }

        /// <summary>
        /// Raised with this instance as sender whenever the wav handler reports that playback has
        /// finished.
        /// </summary>
        public event PlayFinishedHandler PlayFinished;
        public void OnPlayFinished(object sender)
        {
            if (PlayFinished != null)
            {
                PlayFinished.Invoke(this);
            }
        }

        /// <summary>
        /// Supplies the player used for link box remote mixing; until this is called,
        /// BufferCompleted skips that mix.
        /// </summary>
        internal void registerPlayer(PlaySnd player)
        {
            this.player = player;
        }
    }
}

/*
 * Mixes voice streams from remote senders into a looping DirectSound buffer and also feeds a
 * second "audio route" DirectSound buffer. OnWriteBuffer takes each received packet, either keeps
 * the encoded payload or decodes it to 16-bit PCM, and passes it to AddData, which stores it in
 * one SoundBuffer per sender in listOfUsers. When the play cursor passes one of four chunk ends,
 * doPlay wakes and calls Play, which calls PlayChunk: it takes one chunk from each sender, mixes,
 * clips and writes it at writePos, or replays or writes silence on underrun. The audio route runs
 * its own thread and mixes a mic queue with a UDP queue that PlayChunk fills from audio routing
 * channels. SetAudioDevice must create the buffer and its notifications before StartPlaying plays
 * it, and listOfUsers is also the lock shared by AddData, PlayChunk, RemoveFromList and
 * MixNextBytes.
 */
using System;
using System.Collections;
using System.Diagnostics;
using NetDataLib;
using SlimDX.DirectSound;
using SlimDX.Multimedia;
using System.Threading;
using System.Net.Sockets;
using System.Collections.Generic;
using WaveLib;

namespace VoiceConf
{
    /// <summary>
    /// Holds the VoiceManager it was built with in vm, and reads device settings, volumes, decoders
    /// and the local machine name from it throughout.
    /// </summary>
    public class PlaySnd: IDisposable
    {
        private object jBufLock = new object();
        /// <summary>
        /// PCM format description that initializeAudio fills in and OnWriteBuffer hands to
        /// DeCompSound for the ADPCM and GSM decompressors.
        /// </summary>
        public WaveFormatEx compressWaveFormat;

        public delegate void SamplePlayFinishedHandler(object sender);
        public delegate void RemoteAudioPacketReceivedHandler(string channel);
        public event SamplePlayFinishedHandler PlayFinished;
        public event RemoteAudioPacketReceivedHandler PacketReceieved;

        private Thread playThread;
        private DirectSound playbackDevice;
        public SecondarySoundBuffer playbackBuffer;
        private SoundBufferDescription playbackBufferDescription;
        private WaveFormat waveFormat;

        /// <summary>
        /// Size in bytes of one chunk, the unit written to either DirectSound buffer; with 16-bit
        /// mono samples a chunk holds PLAYBUFFERSIZE / 2 samples, which is why every float work
        /// array is half this size.
        /// </summary>
        private int PLAYBUFFERSIZE = ConfigManager.BufferSize;
        private NotificationPosition[] positionNotify = new NotificationPosition[5];
        private AutoResetEvent notificationEvent;
        /// <summary>
        /// Byte size of each whole circular DirectSound buffer, bufferPositions chunks long; both
        /// write positions wrap modulo this value.
        /// </summary>
        private int totalBufferSize;
        /// <summary>
        /// Byte offset where the next chunk goes into playbackBuffer; stays a multiple of
        /// PLAYBUFFERSIZE because writeDataToPlayBuffer advances it by exactly one chunk.
        /// </summary>
        private int writePos = 0;
        /// <summary>
        /// Number of chunks in each circular buffer, and so the number of notification positions
        /// set on it.
        /// </summary>
        private const int bufferPositions = 4;
        /// <summary>
        /// Set by StopPlaying and cleared by StartPlaying; while it is true Play returns at once
        /// and PThreadProc leaves its sleep loop.
        /// </summary>
        private bool isFinished;
        /// <summary>
        /// One SoundBuffer per remote sender id; the list object is also the lock that AddData,
        /// PlayChunk, RemoveFromList and MixNextBytes take before touching it.
        /// </summary>
        private ArrayList listOfUsers;
        // decompress
        public DeCompress[] decompArrayList;
        // silence detector
        private const int silentBoundary = 135;
        //
        public VoiceManager vm;
        private bool micMuted;
        private float[] fBuffer;
        private int silentCounter;
        /// <summary>
        /// Last mixed chunk that PlayChunk wrote, kept so an underrun can replay it; getLastBuffer
        /// hands out this same array.
        /// </summary>
        private float[] lastAudioBuffer;
        /// <summary>
        /// Number of empty passes since real data was last mixed; PlayChunk replays while it is
        /// below 3 and writes silence after that.
        /// </summary>
        private int nofReplayLastBuffer = 0;
        /// <summary>
        /// True after a replayed or silent chunk; the next chunk that holds real data is then faded
        /// in.
        /// </summary>
        private bool lastBufferWasReplayOrSilent = false;
        private bool isPlaying;

        public PlayStatisticsInfo playStats = new PlayStatisticsInfo();

        private AudioTest audioTest;
        private AudioPlayer audioPlayer;
        private object audioPlayerLock = new object();
        /// <summary>
        /// Fade and silence state keyed by channel plus sender id, and by the fixed keys
        /// lastWasReplay and underrun; keys compare case-insensitively.
        /// </summary>
        private Dictionary<string, SoundFilter> soundFilters = new Dictionary<string, SoundFilter>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// These timestamps only feed the elapsed milliseconds printed in the RX70, RX71, RX30 and
        /// RX31 traces.
        /// </summary>
        DateTime lastPlayTime = DateTime.Now;
        DateTime lastPlayLockTime = DateTime.Now;

        DateTime lastAddDataTime = DateTime.Now;
        DateTime lastAddDataLockTime = DateTime.Now;
        /// <summary>
        /// Time of the most recent packet seen by OnWriteBuffer; PlayChunk compares it with 5
        /// seconds to log the global receive statistics once per gap.
        /// </summary>
        DateTime lastPacketRecTime = DateTime.Now;

        /// <summary>
        /// Latch so the global receive statistics are logged only once per gap; OnWriteBuffer
        /// clears it on each packet.
        /// </summary>
        bool rxNoFramePacketsReceived = false;

        private WavHandler wh = new WavHandler();
        /// <summary>
        /// Rolling window of played PCM bytes for the optional receive recording written by
        /// writeDataToPlayBuffer.
        /// </summary>
        private List<byte> wavBytesList = new List<byte>();

        /// <summary>
        /// Sequence number of the last packet that went through the decoding path of OnWriteBuffer.
        /// </summary>
        long lastPacketId;

        // audioRoute
        private Thread audioRoutePlayThread;
        private DirectSound audioRoutePlaybackDevice;
        public SecondarySoundBuffer audioRoutePlaybackBuffer;
        private NotificationPosition[] audioRoutePositionNotify = new NotificationPosition[5];
        private bool isPlayingAudioRoute;
        private AutoResetEvent audioRouteNotificationEvent;
        private int audioRouteWritePos = 0;
        private bool audioRouteIsFinished;
        private int audioRouteUnderruns = 0;
        private int audioRoutePlayedFrames = 0;
        /// <summary>
        /// Audio route input chunks, dequeued one per filled chunk by PlayAudioRoute and bounded by
        /// addDataToAudioRouteMicQueue.
        /// </summary>
        private Queue<byte[]> audioRouteMicQueue = new Queue<byte[]>();
        private object audioRouteMicQueueLock = new object();
        /// <summary>
        /// Audio route chunks holding the mix of audio routing channels, queued by PlayChunk
        /// through addDataToUDPAudioRouteQueue.
        /// </summary>
        private Queue<byte[]> audioRouteUDPQueue = new Queue<byte[]>();
        private object audioRouteUDPQueueLock = new object();
        /// <summary>
        /// Guards audioRouteWritePos and the read of the route play cursor, so computing free space
        /// and advancing the write position do not interleave.
        /// </summary>
        private object audioRoutePlayBufLock = new object();
        /// <summary>
        /// PLAYBUFFERSIZE zero bytes; zero PCM samples are silence, and the array is exactly one
        /// chunk so the route write position still advances correctly.
        /// </summary>
        private byte[] silenceAudioRouteBuffer;

        public bool IsPlaying
        {
            // True between StartPlaying and StopPlaying; doPlay only waits and plays while it is
            // set.
            get { return isPlaying; }
        }

        /// <summary>
        /// Get the PlayBufferDescription
        /// </summary>
        public SoundBufferDescription getPlayBufferDescr
        {
            // The same description also builds the audio route buffer in SetAudioRouteDevice, so
            // both buffers share size, format and flags.
            get { return playbackBufferDescription; }
        }

        /// <summary>
        /// Get the PlayStatistics
        /// </summary>
        public PlayStatisticsInfo getPlayStats
        {
            get { return playStats; }
        }

        /// <summary>
        /// Get the audioRoutePlayback Status
        /// </summary>
        public bool IsPlayingAudioRoute
        {
            // Set by StartPlayingAudioRoute and cleared by StopPlayingAudioRoute; SetAudioDevice
            // also overwrites it with the route thread's liveness when that thread exists.
            get { return isPlayingAudioRoute; }
        }

        /// <summary>
        /// Get the Playback Buffer Size
        /// </summary>
        public int PlaybackBufferSize
        {
            get { return PLAYBUFFERSIZE; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vManager">VoiceManager</param>
        /// <param name="playbackDevice">Playback Device</param>
        /// <param name="audioRoutePlaybackDevice">AudioRoute Playback Device</param>
        public PlaySnd(VoiceManager vManager, AudioDevice playbackDevice, AudioDevice audioRoutePlaybackDevice)
        {
            // initializeAudio runs before SetAudioDevice so sizes, format and buffer description
            // exist when the device and buffer are created; SetAudioDevice calls it again itself.
            // The audio route device is not opened here; StartPlayingAudioRoute opens it on first
            // start.
            this.isFinished = false;
            this.listOfUsers = new ArrayList();
            this.vm = vManager;
            this.initializeAudio();
            this.SetAudioDevice(playbackDevice);

            audioRouteIsFinished = false;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~PlaySnd()
        {
            // The finalizer runs the full Dispose, including StopPlaying and StopPlayingAudioRoute
            // with their thread joins.
            this.Dispose();
        }

        /// <summary>
        /// Release all resources
        /// </summary>
        public void Dispose()
        {
            // Stops each path before disposing its buffer and then its device, so the play threads
            // are no longer writing to them. Unlike freeAudioResources, a failing Dispose call is
            // not caught here: the finally still nulls the field, but the exception then leaves
            // the method and the remaining releases are skipped.
            if (ConfigManager.logDispose)
            {
                ClientWarningManager.get().reportTrace("PlaySnd Dispose");
            }
            this.StopPlaying();

            if (this.playbackBuffer != null)
            {
                try
                {
                    this.playbackBuffer.Dispose();
                }
                finally
                {
                    this.playbackBuffer = null;
                }
            }
            if (this.playbackDevice != null)
            {
                try
                {
                    this.playbackDevice.Dispose();
                }
                finally
                {
                    this.playbackDevice = null;
                }
            }

            // audioRoute
            StopPlayingAudioRoute();
            if (this.audioRoutePlaybackBuffer != null)
            {
                try
                {
                    this.audioRoutePlaybackBuffer.Dispose();
                }
                finally
                {
                    this.audioRoutePlaybackBuffer = null;
                }
            }
            if (this.audioRoutePlaybackDevice != null)
            {
                try
                {
                    this.audioRoutePlaybackDevice.Dispose();
                }
                finally
                {
                    this.audioRoutePlaybackDevice = null;
                }
            }
        }

        /// <summary>
        /// free the audio resources
        /// </summary>
        public void freeAudioResources()
        {
            // Same release order as Dispose, but each Dispose call is wrapped so a failure is only
            // traced when logDispose is on and the next resource is still released; every field
            // ends up null either way.
            if (ConfigManager.logDispose)
            {
                ClientWarningManager.get().reportTrace("PlaySnd freeAudioResources");
            }
            this.StopPlaying();
            if (ConfigManager.logDispose)
            {
                ClientWarningManager.get().reportTrace("PlaySnd freeAudioResources for playbackBuffer");
            }
            if (this.playbackBuffer != null)
            {
                try
                {
                    this.playbackBuffer.Dispose();
                }
                catch (Exception ex)
                {
                    if (ConfigManager.logDispose)
                    {
                        ClientWarningManager.get().reportTrace("PlaySnd freeAudioResources playbackBuffer.Dispose() " + ex.Message);
                    }
                }
                finally
                {
                    this.playbackBuffer = null;
                }
            }
            if (ConfigManager.logDispose)
            {
                ClientWarningManager.get().reportTrace("PlaySnd freeAudioResources for playbackDevice");
            }
            if (this.playbackDevice != null)
            {
                try
                {
                    this.playbackDevice.Dispose();
                }
                catch (Exception ex)
                {
                    if (ConfigManager.logDispose)
                    {
                        ClientWarningManager.get().reportTrace("PlaySnd freeAudioResources playbackDevice.Dispose() " + ex.Message);
                    }
                }
                finally
                {
                    this.playbackDevice = null;
                }
            }

            // audioRoute
            StopPlayingAudioRoute();
            if (ConfigManager.logDispose)
            {
                ClientWarningManager.get().reportTrace("PlaySnd freeAudioResources for audioRoutePlaybackBuffer");
            }
            if (this.audioRoutePlaybackBuffer != null)
            {
                try
                {
                    this.audioRoutePlaybackBuffer.Dispose();
                }
                catch (Exception ex)
                {
                    if (ConfigManager.logDispose)
                    {
                        ClientWarningManager.get().reportTrace("PlaySnd freeAudioResources audioRoutePlaybackBuffer.Dispose() " + ex.Message);
                    }
                }
                finally
                {
                    this.audioRoutePlaybackBuffer = null;
                }
            }
            if (ConfigManager.logDispose)
            {
                ClientWarningManager.get().reportTrace("PlaySnd freeAudioResources for audioRoutePlaybackDevice");
            }
            if (this.audioRoutePlaybackDevice != null)
            {
                try
                {
                    this.audioRoutePlaybackDevice.Dispose();
                }
                catch (Exception ex)
                {
                    if (ConfigManager.logDispose)
                    {
                        ClientWarningManager.get().reportTrace("PlaySnd freeAudioResources audioRoutePlaybackDevice.Dispose() " + ex.Message);
                    }
                }
                finally
                {
                    this.audioRoutePlaybackDevice = null;
                }
            }
        }

        /// <summary>
        /// Initializes the audio playback settings with the default setting from the VoiceManager
        /// </summary>
        private void initializeAudio()
        {
            // buffer bzw. chunk size
            PLAYBUFFERSIZE = ConfigManager.BufferSize;

            // Rebuilds every size-dependent array from the current chunk size, so it must run
            // before a device buffer is created from playbackBufferDescription. Each device swap
            // calls it again, which also replaces the decompressors, the replay buffer and the
            // test source.
            lastAudioBuffer = new float[PLAYBUFFERSIZE/2];
            silenceAudioRouteBuffer = new byte[PLAYBUFFERSIZE];

            waveFormat = new WaveFormat();
            waveFormat.Channels = 1; // mono
            waveFormat.FormatTag = WaveFormatTag.Pcm;
            waveFormat.SamplesPerSecond = WaveParameters.SAMPLESEC;
            waveFormat.BitsPerSample = 16;
            // For 16-bit mono, BlockAlignment = 1 * (16 / 8) = 2 bytes per sample frame, and
            // AverageBytesPerSecond = 2 * SAMPLESEC.
            waveFormat.BlockAlignment = (short)(waveFormat.Channels * (waveFormat.BitsPerSample / 8));
            waveFormat.AverageBytesPerSecond = waveFormat.BlockAlignment * waveFormat.SamplesPerSecond;

            // 4 Buffers
            totalBufferSize = PLAYBUFFERSIZE * bufferPositions;

            this.playbackBufferDescription = new SoundBufferDescription();
            // GlobalFocus keeps the buffer audible while another window has focus,
            // ControlPositionNotify is needed for setNotifications, and ControlPan allows
            // setOutputPan and setAudioRoutePan.
            this.playbackBufferDescription.Flags = BufferFlags.GlobalFocus | BufferFlags.ControlPositionNotify | BufferFlags.ControlPan;
            // For example a 640-byte chunk gives a circular buffer of 640 * 4 = 2560 bytes.
            this.playbackBufferDescription.SizeInBytes = totalBufferSize;
            this.playbackBufferDescription.Format = this.waveFormat;

            // compress
            compressWaveFormat.wFormatTag = 1;
            // Tag 1 is plain PCM in WAVEFORMATEX; with one channel at 16 bits, nBlockAlign comes
            // out as 2 and nAvgBytesPerSec as 2 * SAMPLESEC.
            compressWaveFormat.nCHannels = 1;
            compressWaveFormat.nSamplesPerSec = (uint)WaveParameters.SAMPLESEC;
            compressWaveFormat.wBitsPerSample = 16; // ADPCM use 16Bit 
            compressWaveFormat.cbSize = 0;
            compressWaveFormat.nBlockAlign = (short)(compressWaveFormat.nCHannels * (compressWaveFormat.wBitsPerSample / 8));
            compressWaveFormat.nAvgBytesPerSec = (uint)(compressWaveFormat.nBlockAlign) * (compressWaveFormat.nSamplesPerSec);

            // instance the decompress and add it to the list
            decompArrayList = new DeCompress[2];
            // The array order is the search order OnWriteBuffer uses to match a packet's formatter
            // type.
            decompArrayList[0] = new MsAdpcmDeCompress();
            decompArrayList[1] = new GSMDeCompress();

            // allocate buffer
            fBuffer = new float[PLAYBUFFERSIZE / 2];
            for (int i = 0; i < PLAYBUFFERSIZE / 2; i++)
            {
                fBuffer[i] = 0;
            }

            // The test source is kept only when its file is present; Play gives it a turn on every
            // refill while it is set.
            this.audioTest = new AudioTest(this, PLAYBUFFERSIZE);
            if (!audioTest.audioTestFilePresent())
            {
                this.audioTest = null;
            }
        }

        /// <summary>
        /// Sets QueueLengthRead
        /// </summary>
        /// <param name="length"></param>
        public void setQueueLengthRead(int length)
        {
            this.playStats.queueLengthRead = length;
        }

        /// <summary>
        /// Sets QueueLengthWrite
        /// </summary>
        /// <param name="length"></param>
        public void setQueueLengthWrite(int length)
        {
            this.playStats.queueLengthWrite = length;
        }

        /// <summary>
        /// Sets PacketId
        /// </summary>
        /// <param name="length"></param>
        public void setPacketId(long length)
        {
            this.playStats.packetId = length;
        }

        /// <summary>
        /// Resets the PlaybackDriverCount
        /// </summary>
        public void resetPlaybackDriverCount()
        {
            // plackbackDriverCount counts notification wake-ups handled by doPlay.
            this.playStats.plackbackDriverCount = 0;
        }

        /// <summary>
        /// Resets the DataReceivedCounter
        /// </summary>
        public void resetDataReceivedCounter()
        {
            this.playStats.dataReceived = 0;
        }

        /// <summary>
        /// Resets the PlaybackCounters
        /// </summary>
        public void resetPlaybackCounters()
        {
            // Clears the global counters and then each sender's counters; the loop walks
            // listOfUsers without taking its lock.
            this.playStats.playedFrames = 0;
            this.playStats.silenceFrames = 0;
            this.playStats.underruns = 0;
            this.playStats.writeDataToPlayBuffer_Exception_Counter = 0;
            this.playStats.writeDataToPlayBuffer_Length_Error = 0;
            this.playStats.dataReceived = 0;
            this.playStats.fadeSound = 0;
            this.playStats.playLastFrameAgain = 0;
            this.playStats.unknownId = 0;
            this.playStats.uknownIdWasThis = "";
            this.playStats.sequenceError = 0;
            this.playStats.skippedPackage = 0;
            this.playStats.packageRepeated = 0;

            foreach (SoundBuffer currentBuffer in listOfUsers)
            {
                this.resetPlaybackCountersForOneSender(currentBuffer);
            }
        }

        private void resetPlaybackCountersForOneSender(SoundBuffer currentBuffer)
        {
            // Also called from PlayChunk right after a sender's statistics were logged for an idle
            // gap, so each logged block covers the time since the previous reset.
            currentBuffer.playStats.playedFrames = 0;
            currentBuffer.playStats.overruns = 0;
            currentBuffer.playStats.underruns = 0;
            currentBuffer.playStats.fadeSound = 0;
            currentBuffer.playStats.playLastFrameAgain = 0;
            currentBuffer.playStats.queueLengthWrite = 0;
            currentBuffer.playStats.queueLengthRead = 0;

            currentBuffer.playStats.avgJbLen = 0.0;
            currentBuffer.playStats.lastCalcPrefetch = 0.0;
            currentBuffer.playStats.jitter = 0.0;
            currentBuffer.playStats.lastJitter = 0.0;
            currentBuffer.playStats.maxJitterLastInt = 0.0;
            currentBuffer.playStats.prefetchStarted = 0;
            currentBuffer.playStats.shrinkJbStarted = 0;
            currentBuffer.playStats.shrinkFrameDeleted = 0;
            currentBuffer.playStats.avgFramesPerSec = 0.0;
            currentBuffer.playStats.newFramesPerSec = 0.0;
            currentBuffer.playStats.packetLoss = 0;
            currentBuffer.playStats.sequenceError = 0;
            currentBuffer.playStats.skippedPackage = 0;
            currentBuffer.playStats.packageRepeated = 0;
        }

        /// <summary>
        /// Sets the AudioDevice for the PlaySnd.
        /// </summary>
        /// <param name="newDevice">the Device</param>
        public void SetAudioDevice(AudioDevice newDevice)
        {
            // Records whether the play thread was alive, stops it, releases the old buffer and
            // device, opens both on the new device, reapplies pan and notifications, and restarts
            // playback only if it was running before. Failures during the rebuild are caught and
            // traced rather than thrown.
            if (ConfigManager.logDispose)
            {
                ClientWarningManager.get().reportTrace("PlaySnd SetAudioDevice: " + newDevice.ToString());
            }

            // don't restart playSnd thread
            bool isPlayingOutput = false;
            if (this.playbackDevice != null && this.playThread != null)
            {
                isPlayingOutput = this.playThread.IsAlive;
            }

            // don't restart audioRoutePlaySnd thread
            if (this.audioRoutePlaybackDevice != null && this.audioRoutePlayThread != null)
            {
                // Writes the field, not a local: whenever it ends up true, StartPlayingAudioRoute
                // is called at the end of this method.
                this.isPlayingAudioRoute = this.audioRoutePlayThread.IsAlive;
            }

            if (isPlayingOutput)
            {
                this.StopPlaying();
            }

            try
            {
                if (this.playbackBuffer != null)
                {
                    if (ConfigManager.logDispose)
                    {
                        ClientWarningManager.get().reportTrace("PlaySnd SetAudioDevice call: playbackBuffer.Dispose");
                    }
                    this.playbackBuffer.Dispose();
                }
                if (this.playbackDevice != null)
                {
                    if (ConfigManager.logDispose)
                    {
                        ClientWarningManager.get().reportTrace("PlaySnd SetAudioDevice call: playbackDevice.Dispose");
                    }
                    this.playbackDevice.Dispose();
                }

                // initialize audio parameters before locking
                this.initializeAudio();

                if (ConfigManager.logDispose)
                {
                    ClientWarningManager.get().reportTrace("PlaySnd SetAudioDevice setting playbackDevice");
                }
                // The device is opened by the GUID of the chosen endpoint and given Priority
                // cooperation on the main form's window, which DirectSound needs before its
                // buffers can be played.
                this.playbackDevice = new DirectSound(newDevice.Guid());

                this.playbackDevice.SetCooperativeLevel(VoiceManager.VoiceConfForm.Handle, CooperativeLevel.Priority);

                if (ConfigManager.logDispose)
                {
                    ClientWarningManager.get().reportTrace("PlaySnd SetAudioDevice setting playbackBuffer");
                }
                this.playbackBuffer = new SecondarySoundBuffer(this.playbackDevice, playbackBufferDescription);

                if (ConfigManager.logDispose)
                {
                    ClientWarningManager.get().reportTrace("PlaySnd SetAudioDevice setting outputDevicePan");
                }
                // Pan is applied only after the new buffer exists, because setOutputPan writes
                // straight to playbackBuffer.
                setOutputPan(this.vm.getDeviceConfiguration().outputDevicePan.PanString);

                // a playing thread automatically is restarted
                setNotifications();
            }
            catch (Exception ex)
            {
                if (ConfigManager.logExceptionsVerbose)
                {
                    ClientWarningManager.get().reportException(ex, "PlaySnd SetAudioDevice: " + ex.Message);
                }
            }

            if (isPlayingOutput)
            {
                this.StartPlaying();
            }

            if (isPlayingAudioRoute)
            {
                this.StartPlayingAudioRoute();
            }
        }

        /// <summary>
        /// audioRoute: Sets the AudioDevice for the PlaySnd.
        /// </summary>
        /// <param name="newDevice">the Device</param>
        public void SetAudioRouteDevice(AudioDevice newDevice)
        {
            // Same rebuild as SetAudioDevice for the audio route pair. The local
            // isPlayingAudioRoute hides the field of the same name, so only the local decides the
            // restart at the end. With audio routing disabled it returns after disposing the old
            // buffer and device without reopening them, and the fields keep the disposed objects;
            // setAudioRoutePan and StopPlayingAudioRoute test Disposed before use.
            if (ConfigManager.logDispose)
            {
                ClientWarningManager.get().reportTrace("PlaySnd SetAudioRouteDevice: " + newDevice.ToString());
            }

            // don't restart playSnd thread
            bool isPlayingAudioRoute = false;
            if (this.audioRoutePlaybackDevice != null && this.audioRoutePlayThread != null)
            {
                isPlayingAudioRoute = this.audioRoutePlayThread.IsAlive;
            }

            if (isPlayingAudioRoute)
            {
                this.StopPlayingAudioRoute();
            }

            try
            {
                if (this.audioRoutePlaybackBuffer != null)
                {
                    if (ConfigManager.logDispose)
                    {
                        ClientWarningManager.get().reportTrace("PlaySnd SetAudioRouteDevice call: audioRoutePlaybackBuffer.Dispose");
                    }
                    this.audioRoutePlaybackBuffer.Dispose();
                }
                if (this.audioRoutePlaybackDevice != null)
                {
                    if (ConfigManager.logDispose)
                    {
                        ClientWarningManager.get().reportTrace("PlaySnd SetAudioRouteDevice call: audioRoutePlaybackDevice.Dispose");
                    }
                    this.audioRoutePlaybackDevice.Dispose();
                }

                DeviceConf deviceConfiguration = this.vm.getDeviceConfiguration();

                // don't start AudioRoute if it is disabled
                if (!deviceConfiguration.EnableAudioRoute)
                {
                    return;
                }

                // initialize audio parameters before locking
                this.initializeAudio();

                if (ConfigManager.logDispose)
                {
                    ClientWarningManager.get().reportTrace("PlaySnd SetAudioRouteDevice setting audioRoutePlaybackDevice");
                }
                this.audioRoutePlaybackDevice = new DirectSound(newDevice.Guid());

                this.audioRoutePlaybackDevice.SetCooperativeLevel(VoiceManager.VoiceConfForm.Handle, CooperativeLevel.Priority);

                if (ConfigManager.logDispose)
                {
                    ClientWarningManager.get().reportTrace("PlaySnd SetAudioRouteDevice setting audioRoutePlaybackBuffer");
                }
                // Built from the main path's buffer description, so totalBufferSize and the chunk
                // size apply to both buffers.
                this.audioRoutePlaybackBuffer = new SecondarySoundBuffer(this.audioRoutePlaybackDevice, playbackBufferDescription);

                if (ConfigManager.logDispose)
                {
                    ClientWarningManager.get().reportTrace("PlaySnd SetAudioRouteDevice setting setAudioRoutePan");
                }
                setAudioRoutePan(deviceConfiguration.audioRouteDevicePan.PanString);

                // a playing thread automatically is restarted
                setNotificationsAudioRoute();
            }
            catch (Exception ex)
            {
                if (ConfigManager.logExceptionsVerbose)
                {
                    ClientWarningManager.get().reportException(ex, "PlaySnd SetAudioRouteDevice: " + ex.Message);
                }
            }

            if (isPlayingAudioRoute)
            {
                this.StartPlayingAudioRoute();
            }
        }

        /// <summary>
        /// audioRoute
        /// </summary>
        public void setAudioRoutePan(string panString)
        {
            // The pan value is read from audioRouteDevicePan in the device configuration; a
            // missing or disposed buffer is skipped, and any exception from setting Pan is
            // reported rather than thrown.
            DeviceConf deviceConfiguration = this.vm.getDeviceConfiguration();

            try
            {
                if (this.audioRoutePlaybackBuffer != null && !this.audioRoutePlaybackBuffer.Disposed)
                {
                    if (ConfigManager.logAudioRouting)
                    {
                        ClientWarningManager.get().reportTrace("setAudioRoutePan: " + deviceConfiguration.audioRouteDevicePan.PanString + " " + (int)deviceConfiguration.audioRouteDevicePan.DirectSoundPanValue);
                    }
                    this.audioRoutePlaybackBuffer.Pan = (int)deviceConfiguration.audioRouteDevicePan.DirectSoundPanValue;
                }
            }
            catch (Exception ex)
            {
                ClientWarningManager.get().reportException(ex, "setAudioRoutePan: " + ex.Message);
            }
        }

        /// <summary>
        /// Pans the output device
        /// </summary>
        public void setOutputPan(string panString)
        {
            // Sets playbackBuffer.Pan from outputDevicePan in the configuration; with no buffer
            // the resulting exception is caught and reported.
            DeviceConf deviceConfiguration = this.vm.getDeviceConfiguration();

            try
            {
                if (ConfigManager.logAudioRouting)
                {
                    ClientWarningManager.get().reportTrace("setOutputPan: " + deviceConfiguration.outputDevicePan.PanString + " " + (int)deviceConfiguration.outputDevicePan.DirectSoundPanValue);
                }
                this.playbackBuffer.Pan = (int)deviceConfiguration.outputDevicePan.DirectSoundPanValue;
            }
            catch (Exception ex)
            {
                ClientWarningManager.get().reportException(ex, "setOutputPan: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the notifications positions
        /// </summary>
        public void setNotifications()
        {
            // Each of the four positions sits on the last byte of a chunk, so the event fires once
            // per chunk played; with a 640-byte chunk the offsets are 639, 1279, 1919 and 2559.
            // All positions share one AutoResetEvent, which releases one waiter per signal and
            // then resets itself.
            this.notificationEvent = new AutoResetEvent(false);
            // one notification at the end of each buffer
            this.positionNotify = new NotificationPosition[bufferPositions];
            for (int i = 0; i < bufferPositions; i++)
            {
                this.positionNotify[i].Offset = (PLAYBUFFERSIZE * i) + PLAYBUFFERSIZE - 1;
                this.positionNotify[i].Event = this.notificationEvent;
            }

            // set notification
            if (this.playbackBuffer != null)
            {
                this.playbackBuffer.SetNotificationPositions(this.positionNotify);
            }
            else
            {
                if (ConfigManager.logExceptionsVerbose)
                {
                    ClientWarningManager.get().reportTrace(String.Format("setNotifications failed, playbackBuffer is null"));
                }
            }
        }

        /// <summary>
        /// audioRoute: Sets the notifications positions
        /// </summary>
        public void setNotificationsAudioRoute()
        {
            if (ConfigManager.logAudioRouting)
            {
                ClientWarningManager.get().reportTrace("setNotificationsAudioRoute");
            }

            // Same layout as setNotifications, with its own event so the two playback threads wait
            // independently.
            this.audioRouteNotificationEvent = new AutoResetEvent(false);
            // one notification at the end of each buffer
            this.audioRoutePositionNotify = new NotificationPosition[bufferPositions];
            for (int i = 0; i < bufferPositions; i++)
            {
                this.audioRoutePositionNotify[i].Offset = (PLAYBUFFERSIZE * i) + PLAYBUFFERSIZE - 1;
                this.audioRoutePositionNotify[i].Event = this.audioRouteNotificationEvent;
                if (ConfigManager.logAudioRouting)
                {
                    ClientWarningManager.get().reportTrace(String.Format("setNotificationsAudioRoute Offset: {0}", this.audioRoutePositionNotify[i].Offset));
                }
            }

            // set notification
            if (this.audioRoutePlaybackBuffer != null)
            {
                this.audioRoutePlaybackBuffer.SetNotificationPositions(this.audioRoutePositionNotify);
            }
            else
            {
                if (ConfigManager.logExceptionsVerbose)
                {
                    ClientWarningManager.get().reportTrace(String.Format("setNotificationsAudioRoute failed, audioRoutePlaybackBuffer is null"));
                }
            }
        }

        /// <summary>
        /// Body of the thread named Play: it only sleeps in 500 ms steps until isFinished is set,
        /// which lets StopPlaying join it. The refill work runs in doPlay, not in this loop.
        /// </summary>
        private void PThreadProc()
        {
            do
            {
                Thread.Sleep(500);
            } while (!this.isFinished);
        }

        /// <summary>
        /// Play
        /// </summary>
        public void doPlay()
        {
            // while playback should not be aborted
            if (this.isPlaying)
            {
                // Runs one wait-and-refill cycle: it does nothing when not playing, sleeps 500 ms
                // when notifications are not set up yet, and otherwise blocks on the notification
                // event with no timeout (-1) until the cursor passes a chunk end. Each wake-up is
                // counted and followed by Play; exceptions are traced and swallowed.
                try
                {
                    // wait until Play needs to be called
                    if (this.notificationEvent == null)
                    {
                        Thread.Sleep(500);
                        return;
                    }

                    this.notificationEvent.WaitOne(-1, true);

                    this.playStats.plackbackDriverCount++;
                    Play();
                }
                catch (Exception ex)
                {
                    if (ConfigManager.logExceptionsVerbose)
                    {
                        ClientWarningManager.get().reportException(ex, "PlaySnd PThreadProc: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// audioRoute: Just play if audioRouteMic frames are available
        /// </summary>
        private void PThreadProcAudioRoute()
        {
            // Body of the AudioRoutePlay thread: while isPlayingAudioRoute is set, each pass
            // blocks on the route notification event and then refills through PlayAudioRoute. The
            // loop ends once StopPlayingAudioRoute sets audioRouteIsFinished; an exception in a
            // pass is traced and the loop goes on.
            if (ConfigManager.logAudioRouting)
            {
                ClientWarningManager.get().reportTrace("PlaySnd PThreadProcAudioRoute: START Thread");
            }

            do
            {
                if (this.isPlayingAudioRoute)
                {
                    try
                    {
                        this.audioRouteNotificationEvent.WaitOne(-1, true);
                        PlayAudioRoute();
                    }
                    catch (Exception ex)
                    {
                        if (ConfigManager.logExceptionsVerbose)
                        {
                            ClientWarningManager.get().reportTrace("PlaySnd PThreadProcAudioRoute: " + ex.Message);
                        }
                    }
                }
            } while (!this.audioRouteIsFinished);
        }

        /// <summary>
        /// Starts the playback
        /// </summary>
        public void StartPlaying()
        {
            // A thread object is created only when none exists; StopPlaying nulls it, so each
            // start after a stop gets a new one, as a .NET Thread cannot be started twice.
            if (this.playThread == null)
            {
                this.playThread = new Thread(new ThreadStart(this.PThreadProc));
                this.playThread.IsBackground = true;
                this.playThread.Name = "Play";
            }

            try
            {
                // Play(0, Looping) runs the circular buffer from its start and wraps forever; a
                // failure is traced and the flags below are still set.
                this.playbackBuffer.Play(0, PlayFlags.Looping);
            }
            catch (Exception ex)
            {
                if (ConfigManager.logExceptionsVerbose)
                {
                    ClientWarningManager.get().reportException(ex, "PlaySnd StartPlaying failed: " + ex.Message);
                }
            }
            // Flags are set before the thread starts so PThreadProc does not see isFinished left
            // over from an earlier stop.
            this.isFinished = false;
            this.isPlaying = true;

            if (this.playThread != null)
            {
                this.playThread.Start();
            }
        }

        /// <summary>
        /// Stops the playback
        /// </summary>
        public void StopPlaying()
        {
            // Clears isPlaying and sets isFinished first so PThreadProc leaves its loop and Play
            // stops writing, then waits up to 3 seconds for the thread, stops the DirectSound
            // buffer, and aborts the thread only if it is still alive. The thread reference is
            // always cleared so the next StartPlaying creates a new one.
            this.isPlaying = false;
            this.isFinished = true;

            if (this.playThread != null && this.playThread.IsAlive)
            {
                this.playThread.Join(3000);
            }

            if (this.playbackBuffer != null)
            {
                try
                {
                    this.playbackBuffer.Stop();
                }
                catch (Exception ex)
                {
                    if (ConfigManager.logExceptionsVerbose)
                    {
                        ClientWarningManager.get().reportException(ex, "PlaySnd StopPlaying failed: " + ex.Message);
                    }
                }
            }

            if (this.playThread != null && this.playThread.IsAlive)
            {
                ClientWarningManager.get().reportError("PlaySnd.StopPlaying aborted a thread");

                try
                {
                    this.playThread.Abort();
                }
                catch (Exception ex1)
                {
                    ClientWarningManager.get().reportException(ex1, "PlaySnd.StopPlaying exception: " + ex1);
                }
            }
            this.playThread = null;
        }

        /// <summary>
        /// audioRoute: Starts the playback
        /// </summary>
        public void StartPlayingAudioRoute()
        {
            // Refuses to run, and stops anything running, when audio routing is disabled. On first
            // start it creates the thread and opens the configured route device through
            // SetAudioRouteDevice; the new thread has not been started yet, so SetAudioRouteDevice
            // sees it as not alive and does not call back into this method.
            if (ConfigManager.logAudioRouting)
            {
                ClientWarningManager.get().reportTrace("PlaySnd StartPlayingAudioRoute");
            }

            if (!this.vm.getDeviceConfiguration().EnableAudioRoute)
            {
                if (ConfigManager.logAudioRouting)
                {
                    ClientWarningManager.get().reportTrace("PlaySnd StartPlayingAudioRoute AudioRoute disabled. Stop playing.");
                }
                this.StopPlayingAudioRoute();
                return;
            }

            if (this.audioRoutePlayThread == null)
            {
                this.audioRoutePlayThread = new Thread(new ThreadStart(this.PThreadProcAudioRoute));
                this.audioRoutePlayThread.IsBackground = true;
                this.audioRoutePlayThread.Name = "AudioRoutePlay";

                // initialize the device
                if (this.vm.getDeviceConfiguration().audioRouteOutputDevice != null)
                {
                    SetAudioRouteDevice(this.vm.getDeviceConfiguration().audioRouteOutputDevice);
                }
                else
                {
                    ClientWarningManager.get().reportError("PlaySnd StartPlayingAudioRoute: audioRouteOutputDevice could not be set");
                }
            }
            
            // Set before the buffer plays and the thread starts, so PThreadProcAudioRoute enters
            // its wait right away and both route queues accept data again.
            this.audioRouteIsFinished = false;
            this.isPlayingAudioRoute = true;

            try
            {
                // If the route device could not be opened the buffer stays null, the exception is
                // reported and the thread is not started.
                this.audioRoutePlaybackBuffer.Play(0, PlayFlags.Looping);
                if (this.audioRoutePlayThread != null && !this.audioRoutePlayThread.IsAlive)
                {
                    this.audioRoutePlayThread.Start();
                }
            }
            catch (Exception ex)
            {
                ClientWarningManager.get().reportException(ex, "PlaySnd StartPlayingAudioRoute failed: " + ex.Message);
            }
        }

        /// <summary>
        /// audioRoute: Stops the playback
        /// </summary>
        public void StopPlayingAudioRoute()
        {
            // Empties both route queues so queued audio does not play after a restart, then
            // signals the thread to stop, waits up to 3 seconds, stops the buffer if it exists and
            // is not disposed, aborts a thread still alive and drops the thread reference. The
            // route underrun and played-frame counters restart from zero.
            if (ConfigManager.logAudioRouting)
            {
                ClientWarningManager.get().reportTrace("PlaySnd StopPlayingAudioRoute");
            }

            lock (this.audioRouteMicQueueLock)
            {
                this.audioRouteMicQueue.Clear();
                this.audioRouteUDPQueue.Clear();
            }

            this.isPlayingAudioRoute = false;
            this.audioRouteIsFinished = true;

            if (this.audioRoutePlayThread != null && this.audioRoutePlayThread.IsAlive)
            {
                this.audioRoutePlayThread.Join(3000);
            }

            if (this.audioRoutePlaybackBuffer != null && !this.audioRoutePlaybackBuffer.Disposed)
            {
                try
                {
                    this.audioRoutePlaybackBuffer.Stop();
                }
                catch (Exception ex)
                {
                    ClientWarningManager.get().reportException(ex, "PlaySnd StopPlayingAudioRoute: " + ex.Message);
                }
            }

            if (this.audioRoutePlayThread != null && this.audioRoutePlayThread.IsAlive)
            {
                ClientWarningManager.get().reportError("PlaySnd.StopPlayingAudioRoute aborted a thread");

                try
                {
                    this.audioRoutePlayThread.Abort();
                }
                catch (Exception ex1)
                {
                    ClientWarningManager.get().reportException(ex1, "PlaySnd.StopPlayingAudioRoute exception: " + ex1);
                }
            }
            this.audioRoutePlayThread = null;

            // reset the audioRoute playback counters
            this.audioRouteUnderruns = 0;
            this.audioRoutePlayedFrames = 0;
            this.playStats.audioRoutePlayUnderrunsCounter = this.audioRouteUnderruns;
        }

        /// <summary>
        /// Returns the w space to write to
        /// </summary>
        /// <returns>write space</returns>
        private int getSpace()
        {
            // Free bytes between writePos and the hardware play cursor in the circular buffer.
            // With the cursor ahead the gap is playPos - writePos; with it behind, the gap wraps:
            // total 2560, writePos 1920 and playPos 640 give 2560 - 1920 + 640 = 1280, two
            // 640-byte chunks. Equal positions give 0.
            int playPos = 0;
            try
            {
                // If the cursor cannot be read, playPos stays 0 and the space is computed as if
                // the cursor sat at the buffer start.
                playPos = this.playbackBuffer.CurrentPlayPosition;
            }
            catch (Exception)
            {
            }

            if (playPos < this.writePos)
            {
                return this.totalBufferSize - this.writePos + playPos;
            }
            return playPos - this.writePos;
        }

        /// <summary>
        /// audioRoute: Returns the w space for the audioRoute to write to
        /// </summary>
        /// <returns>write space</returns>
        private int getSpaceAudioRoute()
        {
            // Same wrap-around computation as getSpace, against audioRouteWritePos and the route
            // buffer's cursor.
            int playPos = 0;
            try
            {
                playPos = this.audioRoutePlaybackBuffer.CurrentPlayPosition;
            }
            catch (Exception)
            {
            }

            if (playPos < this.audioRouteWritePos)
            {
                return this.totalBufferSize - this.audioRouteWritePos + playPos;
            }
            return playPos - this.audioRouteWritePos;
        }

        /// <summary>
        /// Play
        /// </summary>
        public void Play()
        {
            // Called once per notification. It writes only when at least one whole chunk is free,
            // so an early notification is skipped. Before mixing it gives the test source and the
            // file player their turn; when the player reports FINISHED, PlayFinished is raised and
            // the player dropped, all under audioPlayerLock so PlayAudioFile cannot swap players
            // in between.
            if (this.isFinished)
            {
                return;
            }

            int space = this.getSpace();

            if (space < this.PLAYBUFFERSIZE)
            {
                return;
            }

            if (audioTest != null)
            {
                audioTest.addTestData();
            }

            lock (audioPlayerLock)
            {
                if (audioPlayer != null && audioPlayer.addAudioData() == AudioPlayerStatus.FINISHED)
                {
                    if (PlayFinished != null)
                    {
                        PlayFinished(this);
                    }
                    audioPlayer = null;
                }
            }

            // The full measured space is passed on so PlayChunk can fill several chunks in one
            // call.
            this.PlayChunk(space);
        }

        /// <summary>
        /// audioRoute: Just play if audioRouteMic frames are available
        /// </summary>
        public void PlayAudioRoute()
        {
            // Fills every free chunk of the route buffer, one per loop pass. Each pass takes at
            // most one chunk from each route queue, adds them sample by sample, clips, converts
            // back to bytes and writes the result. If neither queue delivered in a pass, an
            // underrun is counted and either the last mic frame is written and the call ends, or
            // one silence chunk is written and the loop goes on.
            int space = 0;

            if (ConfigManager.logPlayAudioRouting)
            {
                ClientWarningManager.get().reportTrace("PlayAudioRoute");
            }

            if (this.audioRouteIsFinished)
            {
                return;
            }

            // read current space where we may write new sound data
            lock (audioRoutePlayBufLock)
            {
                // The cursor read shares audioRoutePlayBufLock with the advance of
                // audioRouteWritePos in WriteAudioRoutePlayBuffer.
                space = this.getSpaceAudioRoute();
            }

            int playedChunks = 0;
            byte[] audioRouteMicData = null;
            byte[] audioRouteUDPData = null;

            bool audioWaiting = false;
            bool audioUDPWaiting = false;
            // space drops by one chunk per pass; with 1280 bytes free and a 640-byte chunk there
            // are two passes.
            for (; space >= PLAYBUFFERSIZE; space -= PLAYBUFFERSIZE)
            {
                // get first available sample data
                if (ConfigManager.logPlayAudioRouting)
                {
                    ClientWarningManager.get().reportTrace("PlayAudioRoute: loop through: space=" + space);
                }
                // audioWaiting records whether this pass really dequeued a mic chunk;
                // audioRouteMicData is declared outside the loop and still holds an earlier pass's
                // chunk when the queue is empty now.
                lock (this.audioRouteMicQueueLock)
                {
                    // get audioRouteMicData
                    audioWaiting = false;
                    if (this.audioRouteMicQueue.Count > 0)
                    {
                        if (ConfigManager.logPlayAudioRouting)
                        {
                            ClientWarningManager.get().reportTrace("PlayAudioRoute: audioRouteMicQueue.Count: " + audioRouteMicQueue.Count);
                        }

                        audioWaiting = true;
                        try
                        {
                            audioRouteMicData = this.audioRouteMicQueue.Dequeue();
                        }
                        catch (Exception ex)
                        {
                            if (ConfigManager.logAudioRouting)
                            {
                                ClientWarningManager.get().reportException(ex, "PlayAudioRoute. Mic Dequeue failed: " + ex.Message);
                            }
                            // A failed dequeue ends the whole fill loop; the remaining space waits
                            // for the next notification.
                            break;
                        }
                    }    
                }
                lock (this.audioRouteUDPQueueLock)
                {
                    // get audioRouteUDPData
                    audioUDPWaiting = false;
                    if (this.audioRouteUDPQueue.Count > 0)
                    {
                        if (ConfigManager.logPlayAudioRouting)
                        {
                            ClientWarningManager.get().reportTrace("PlayAudioRoute: audioRouteUDPQueue.Count: " + audioRouteUDPQueue.Count);
                        }
                        audioUDPWaiting = true;
                        try
                        {
                            audioRouteUDPData = this.audioRouteUDPQueue.Dequeue();
                        }
                        catch (Exception ex)
                        {
                            if (ConfigManager.logAudioRouting)
                            {
                                ClientWarningManager.get().reportException(ex, "PlayAudioRoute. UDP Dequeue failed: " + ex.Message);
                            }
                            break;
                        }
                    }
                }

                // combine both sources
                float[] fArrOutput = new float[PLAYBUFFERSIZE / 2];
                float[] fArrInput = new float[0];
                if (audioRouteMicData != null)
                {
                    if (ConfigManager.logPlayAudioRouting)
                    {
                        ClientWarningManager.get().reportTrace("PlayAudioRoute: audioRouteMicData exist");
                    }

                    fArrInput = this.ConvertByteArrayToFloatArray(audioRouteMicData);
                    this.resizeBuf(ref fArrOutput, fArrInput.Length);
                    for (int c = 0; c < fArrInput.Length; c++)
                    {
                        fArrOutput[c] += fArrInput[c];
                    }
                }
                if (audioRouteUDPData != null)
                {
                    if (ConfigManager.logPlayAudioRouting)
                    {
                        ClientWarningManager.get().reportTrace("PlayAudioRoute: audioRouteUDPData exist");
                    }

                    fArrInput = this.ConvertByteArrayToFloatArray(audioRouteUDPData);
                    this.resizeBuf(ref fArrOutput, fArrInput.Length);
                    for (int c = 0; c < fArrInput.Length; c++)
                    {
                        fArrOutput[c] += fArrInput[c];
                    }
                }

                // could be removed in future
                if (audioRouteMicData != null && audioRouteMicData.Length != PLAYBUFFERSIZE)
                {
                    if (ConfigManager.logAudioRouting)
                    {
                        ClientWarningManager.get().reportError("PlayAudioRoute invalid audioRouteMicData length: " + audioRouteMicData.Length);
                    }
                    return;
                }
                if (audioRouteUDPData != null && audioRouteUDPData.Length != PLAYBUFFERSIZE)
                {
                    if (ConfigManager.logAudioRouting)
                    {
                        ClientWarningManager.get().reportError("PlayAudioRoute invalid audioRouteUDPData length: " + audioRouteUDPData.Length);
                    }
                    return;
                }

                // Clamped to the Int16 range so the float-to-Int16 conversion below stays in
                // range.
                clipSound(fArrOutput);

                // convert back
                byte[] output = this.ConvertFloatArrayToByteArray(fArrOutput);

                // write to playbackBuffer. if no source delivered new data: replay the last mic frame or play silence
                if (!(audioWaiting | audioUDPWaiting))
                {
                    if (ConfigManager.logPlayAudioRouting)
                    {
                        ClientWarningManager.get().reportTrace("PlayAudioRoute: no audioWaiting || audioUDPWaiting");
                    }

                    audioRouteUnderruns++;
                    this.playStats.audioRoutePlayUnderrunsCounter = audioRouteUnderruns;

                    // audioRouteReplayLastCopiedFrame (not for audioRouteUDPQueue)
                    if (ConfigManager.copyLastAudioRouting && audioRouteMicData != null)
                    {
                        if (ConfigManager.logPlayAudioRouting)
                        {
                            ClientWarningManager.get().reportTrace("PlayAudioRoute: Replay last copied frame");
                        }

                        this.WriteAudioRoutePlayBuffer(ref playedChunks, audioRouteMicData, space);
                        return;
                    }

                    if (ConfigManager.logPlayAudioRouting)
                    {
                        ClientWarningManager.get().reportTrace("PlayAudioRoute: Play Silence");
                    }

                    // or play silence (like playChunk)
                    this.WriteAudioRoutePlayBuffer(ref playedChunks, this.silenceAudioRouteBuffer, space);
                    continue;
                }
                
                this.WriteAudioRoutePlayBuffer(ref playedChunks, output, space);
            }
        }

        /// <summary>
        /// write combied MicAndUDP data to playback buffer for audioRoute 
        /// </summary>
        /// <param name="playedChunks">played Chunks</param>
        /// <param name="audioRouteData">Data</param>
        private void WriteAudioRoutePlayBuffer(ref int playedChunks, byte[] audioRouteData, int spaceAvailable)
        {
            // Writes a chunk at audioRouteWritePos and advances the position by one chunk modulo
            // totalBufferSize, e.g. from 1920 to (1920 + 640) % 2560 = 0. The advance is one chunk
            // whatever the data length; PlayAudioRoute only passes arrays checked to be one chunk
            // long or the silence chunk. spaceAvailable is only logged.
            lock (this.audioRoutePlayBufLock)
            {
                this.audioRoutePlaybackBuffer.Write(audioRouteData, 0, audioRouteData.Length, this.audioRouteWritePos, LockFlags.None);
                this.audioRouteWritePos = (this.audioRouteWritePos + PLAYBUFFERSIZE) % this.totalBufferSize;
                playedChunks++;

                this.audioRoutePlayedFrames++;
            }

            if (ConfigManager.logPlayAudioRouting)
            {
                ClientWarningManager.get().reportTrace(String.Format("PlayAudioRoute written: Chunks: {0} WritePos: {1} Space: {2} Mic Queue: {3} UDP Queue: {4} Played: {5}", playedChunks, this.audioRouteWritePos, spaceAvailable, audioRouteMicQueue.Count, audioRouteUDPQueue.Count, audioRoutePlayedFrames));
            }
        }

        /// <summary>
        /// adds frame to micQueue
        /// </summary>
        /// <param name="data">frame</param>
        public void addDataToAudioRouteMicQueue(byte[] data)
        {
            // Ignores data once the route has been stopped. The queue is bounded by dropping its
            // oldest chunk when Count already exceeds queueLengthAudioRouting, before the new
            // chunk is added, so it settles at the limit plus one: with a limit of 5, a queue of 6
            // drops to 5 and is back at 6 after the enqueue.
            if (this.audioRouteIsFinished)
            {
                return;
            }

            try
            {
                // Add new byte array to the audioRouteMicQueue queue buffer
                lock (this.audioRouteMicQueueLock)
                {
                    // Use this to see if the queue is growing due to some
                    // problem handling the outgoing UDP packets to Link Box G2
                    if(this.audioRouteMicQueue.Count > ConfigManager.queueLengthAudioRouting)
                    {
                        // Drop a byte array (chunk) from the queue to avoid queue getting too big
                        this.audioRouteMicQueue.Dequeue();
                        if (ConfigManager.logPlayAudioRouting)
                        {
                            ClientWarningManager.get().reportTrace("addDataToAudioRouteMicQueue. Deleted 1 frame. New Count:" + this.audioRouteMicQueue.Count);
                        }
                    }

                    this.audioRouteMicQueue.Enqueue(data);
                }

                if (ConfigManager.logPlayAudioRouting)
                {
                    ClientWarningManager.get().reportTrace("addDataToAudioRouteMicQueue Count:" + this.audioRouteMicQueue.Count);
                }
            }
            catch (Exception ex)
            {
                ClientWarningManager.get().reportException(ex, "addDataToAudioRouteMicQueue:" + ex.Message);
            }
        }

        /// <summary>
        /// adds frame to audioRouteUDPQueue
        /// </summary>
        /// <param name="data">frame</param>
        public void addDataToUDPAudioRouteQueue(byte[] data)
        {
            // Same bounded queue as addDataToAudioRouteMicQueue, for the UDP queue under its own
            // lock; PlayChunk feeds it with the mix of audio routing channels.
            if (this.audioRouteIsFinished)
            {
                return;
            }

            try
            {
                // Add new byte array to the audioRouteUDPQueue queue buffer
                lock (this.audioRouteUDPQueueLock)
                {
                    // Use this to see if the queue is growing due to some
                    // problem handling the outgoing UDP packets to Link Box G2
                    if (this.audioRouteUDPQueue.Count > ConfigManager.queueLengthAudioRouting)
                    {
                        // Drop a byte array (chunk) from the queue to avoid queue getting too big
                        this.audioRouteUDPQueue.Dequeue();
                        if (ConfigManager.logPlayAudioRouting)
                        {
                            ClientWarningManager.get().reportTrace("addDataToUDPAudioRouteQueue. Deleted 1 frame. New Count:" + this.audioRouteUDPQueue.Count);
                        }
                    }                    

                    this.audioRouteUDPQueue.Enqueue(data);
                }

                if (ConfigManager.logPlayAudioRouting)
                {
                    ClientWarningManager.get().reportTrace("addDataToUDPAudioRouteQueue Count:" + this.audioRouteUDPQueue.Count);
                }
            }
            catch (Exception ex)
            {
                ClientWarningManager.get().reportException(ex, "addDataToUDPAudioRouteQueue:" + ex.Message);
            }
        }

        /// <summary>
        /// Returns the last playbuffer content
        /// </summary>
        /// <returns>float buffer</returns>
        public float[] getLastBuffer()
        {
            // Returns the live field, not a copy; PlayChunk overwrites it on each mixed chunk and
            // replaces it on each replay.
            return this.lastAudioBuffer;
        }

        /// <summary>
        /// Reads all inbound Buffers and writes them to the playbackBuffer
        /// If no Buffer is available the last buffer is replayed up to three times,
        /// after that silence is played.
        /// </summary>
        /// <param name="space"></param>
        /// <returns>always false</returns>
        private bool PlayChunk(int space)
        {
            // Mixes as many chunks as space allows while any sender still has data, holding the
            // listOfUsers lock throughout so AddData waits until mixing ends. Each pass takes at
            // most one chunk per remote sender, scales it by attendee and channel volume, and sums
            // it into the main mix and, for audio routing channels, into fArcOut. A pass that
            // mixed something writes the clipped mix; an empty pass replays the last chunk up to
            // three times, then writes silence.
            TimeSpan lpt = DateTime.Now - lastPlayTime;
            if (ConfigManager.logRxPlayChunk)
            {
                ClientWarningManager.get().reportTrace("RX70 PlChunk1 " + lpt.TotalMilliseconds);
            }
            lastPlayTime = DateTime.Now;

            bool streamIsAvailable = false;
            lock (listOfUsers)
            {
                TimeSpan sinceLastPlayLock = DateTime.Now - lastPlayLockTime;
                if (ConfigManager.logRxPlayChunk)
                {
                    ClientWarningManager.get().reportTrace("RX71 PlChunk2 " + sinceLastPlayLock.TotalMilliseconds);
                }
                lastPlayLockTime = DateTime.Now;

                bool hasSentAtLeastOnePackage = false;
                // Create array to mix the audio samples, a single one is not long enough
                float[] fMixedArrayOut = new float[this.PLAYBUFFERSIZE / 2];
                float[] fSingleArrayIn = new float[0];

                bool arcExist = false;
                bool curIsAR = false;
                // fArcOut collects the audio routing channel mix that goes to the UDP route queue;
                // arcExist records whether any such channel contributed in the current pass.
                float[] fArcOut = new float[this.PLAYBUFFERSIZE / 2];

                do
                {
                    // reset hasSentAtLeastOnePackage
                    hasSentAtLeastOnePackage = false;
                    arcExist = false;
                    // Both mixes are zeroed each pass because the arrays are reused; an empty pass
                    // therefore leaves fMixedArrayOut as silence for the silence branch below.
                    Array.Clear(fMixedArrayOut, 0, fMixedArrayOut.Length);
                    Array.Clear(fArcOut, 0, fArcOut.Length);

                    // go through the sound buffers
                    for (int i = 0; i < listOfUsers.Count; ++i)
                    {
                        // Get this and other user buffer and lock it.
                        // The Buffer is locked while we take data from it.
                        SoundBuffer cBuffer = (SoundBuffer)listOfUsers[i];
                        lock (cBuffer.soundBufferLock)
                        {
                            // dont play back own playback (local station routing)
                            string currentSenderId = cBuffer.senderId;
                            // Chunks under the local machine's own id are never mixed, here or in
                            // the availability check further down.
                            if (currentSenderId == vm.localMachineName) { continue; }
                            
                            // gain of the attendee and its channel
                            float attVolGain = vm.GetAttendeeVolume(currentSenderId) * vm.GetChannelVolumeFromAttendee(currentSenderId);

                            // channel name
                            string sChannel = "";

                            // A buffer flagged by RemoveFromList is dropped once it has drained; i
                            // is decremented so the element that slides into this index is not
                            // skipped.
                            if (cBuffer.getWaitingChunks() == 0 && cBuffer.removeWhenEmpty)
                            {
                                cBuffer.removeWhenEmpty = false;
                                listOfUsers.RemoveAt(i);
                                i--;
                                continue;
                            }

                            if (cBuffer.getWaitingChunks() > 0)
                            {   
                                byte[] output;
                                float fPeakValue = 0;

                                // start playing, when prefetching has ended
                                if ((cBuffer.getBuffering()) && (cBuffer.getWaitingChunks() >= cBuffer.currentPrefetchSize))
                                {
                                    cBuffer.setBuffering(false);
                                    if (ConfigManager.logPrefetchStartStop)
                                    {
                                        ClientWarningManager.get().reportTrace("RX72 StopPrefetch  snd " + cBuffer.senderId + " ch " + sChannel + " jbLen " + cBuffer.getWaitingChunks() + " " + cBuffer.getSeqNosInJBuf());
                                    }
                                }

                                // get a buffer of the soundbuffer if source not muted. remove buffer to avoid frames looping forever
                                if (!(cBuffer.getBuffering()))
                                {
                                    // getDataFromBuff yields one chunk and its channel name;
                                    // sChannel is empty before this call, so traces printed
                                    // earlier in the pass show no channel.
                                    if (cBuffer.getDataFromBuff(out output, out sChannel))
                                    {
                                        fSingleArrayIn = ConvertByteArrayToFloatArray(output);
                                        // check if the mixed Array has the correct number of entries, otherwise change it.
                                        resizeBuf(ref fMixedArrayOut, fSingleArrayIn.Length);

                                        // check if current voice source is the audioRoutingInstance
                                        bool isArSound = sChannel.StartsWith("AR_");
                                        // A chunk counts as an audio routing source when routing
                                        // is enabled and its channel is the configured routing
                                        // channel, or whenever its channel name starts with AR_.
                                        // Only AR_ chunks are kept out of the main mix; both kinds
                                        // go into fArcOut.
                                        if ((vm.getDeviceConfiguration().EnableAudioRoute && vm.getAudioRoutingChannelName().Equals(sChannel)) || isArSound)
                                        {
                                            arcExist = true;
                                            curIsAR = true;
                                            resizeBuf(ref fArcOut, fSingleArrayIn.Length);
                                            if (ConfigManager.logPlayAudioRouting)
                                            {
                                                ClientWarningManager.get().reportTrace(String.Format("PlayChunk AR ch: {0}, arcExist: {1} curIsAR: {2}", sChannel, arcExist.ToString(), curIsAR.ToString()));
                                            }
                                        }
                                        else
                                        {
                                            curIsAR = false;
                                        }

                                        // attVolGain = 0 muted
                                        // attVolGain = 1 same level as before
                                        // attVolGain = 2 double of orginal volume
                                        for (int j = 0; j < fSingleArrayIn.Length; j++)
                                        {
                                            float curSample = attVolGain * fSingleArrayIn[j];
                                            fPeakValue += curSample;
                                            // from audio routing
                                            if (!isArSound)
                                            {
                                                fMixedArrayOut[j] += curSample;
                                            }
                                            // for audio routing
                                            if (curIsAR)
                                            {
                                                fArcOut[j] += curSample;                                        
                                            }
                                        }
                                        // fPeakValue summed the signed scaled samples, so this is
                                        // their mean; e.g. a sum of -3200 over 320 samples gives
                                        // -10 and the meter receives 10.
                                        fPeakValue = fPeakValue / fSingleArrayIn.Length;
                                        vm.getVolumeMeter().AddValue(sChannel, Math.Abs(fPeakValue));

                                        hasSentAtLeastOnePackage = true;
                                        cBuffer.playStats.playedFrames++;
                                    }
                                }
                                else
                                {
                                    // during each frame prefetching the following dbug message appears for each buffer:
                                    if (ConfigManager.logRxGetDataFromBuff && !cBuffer.rxNoFramePacketsReceived
                                            || ConfigManager.logRxPlaySilence)
                                    {
                                        ClientWarningManager.get().reportTrace("RX73 getBuf BUT_PREFETCH_ONGOING snd " + cBuffer.senderId + " ch " + sChannel + " jbLen " + cBuffer.getWaitingChunks() + " " + cBuffer.getSeqNosInJBuf());
                                    }
                                }
                            }
                            else
                            {
                                // Empty buffer: counted as an underrun for this sender, and with
                                // dynJbPrefetchFromEmptyBuf set the buffer runs its own prefetch
                                // handling.
                                if (ConfigManager.dynJbPrefetchFromEmptyBuf)
                                {
                                    cBuffer.dynPrefetchHandling(sChannel);
                                }
                                // error
                                cBuffer.playStats.underruns++;

                                if (ConfigManager.logRxGetDataFromBuff && !cBuffer.rxNoFramePacketsReceived
                                        || ConfigManager.logRxPlaySilence)
                                {
                                    ClientWarningManager.get().reportTrace("RX74 getBuf BUF_WAS_EMPTY snd " + cBuffer.senderId + " ch " + sChannel + " jbLen " + cBuffer.getWaitingChunks() + " " + cBuffer.getSeqNosInJBuf());
                                }
                            }
                            // detect and report inbound stream interruption
                            TimeSpan sinceLastPacketIntoJb = DateTime.Now - cBuffer.lastPacketIntoJbTime;
                            // After talksproutEndDetectionTime seconds without a packet entering
                            // this buffer, its statistics are logged once and reset; the flag
                            // keeps this from repeating on every pass.
                            if (sinceLastPacketIntoJb.TotalSeconds > ConfigManager.talksproutEndDetectionTime && !cBuffer.rxNoFramePacketsReceived)
                            {
                                cBuffer.rxNoFramePacketsReceived = true;
                                if (ConfigManager.logRxStatistics)
                                {
                                    ClientWarningManager.get().reportTrace("##### RX STAT snd " + cBuffer.senderId + " ch " + sChannel
                                        + " packetId " + cBuffer.playStats.packetId
                                        + " playedFrames " + cBuffer.playStats.playedFrames
                                        + " overruns " + cBuffer.playStats.overruns
                                        + " underruns " + cBuffer.playStats.underruns
                                        + " fadeSound " + cBuffer.playStats.fadeSound
                                        + " silenceFrames " + cBuffer.playStats.silenceFrames
                                        + " playLastFrameAgain " + cBuffer.playStats.playLastFrameAgain
                                        + " prefetchSize " + cBuffer.playStats.prefetchSize
                                        + " jitter " + String.Format("{0:0.000}", cBuffer.playStats.jitter)
                                        + " prefetchStarted " + cBuffer.playStats.prefetchStarted
                                        + " shrinkJbStarted " + cBuffer.playStats.shrinkJbStarted
                                        + " shrinkFrameDeleted " + cBuffer.playStats.shrinkFrameDeleted
                                        + " avgFramesPerSec " + String.Format("{0:0.000}", cBuffer.playStats.avgFramesPerSec)
                                        + " packetLoss " + cBuffer.playStats.packetLoss
                                        + " sequenceError " + cBuffer.playStats.sequenceError
                                        + " skippedPackage " + cBuffer.playStats.skippedPackage
                                        + " packageRepeated " + cBuffer.playStats.packageRepeated
                                        );
                                }
                                resetPlaybackCountersForOneSender(cBuffer);
                            }
                        }
                    }
                    // Something was mixed: both mixes are clipped, auto mic mute evaluates the
                    // main mix, and a fade-in follows when the previous chunk was a replay or
                    // silence.
                    if (hasSentAtLeastOnePackage)
                    {
                        clipSound(fMixedArrayOut);
                        clipSound(fArcOut);
                        if (vm.useAutoMicMute) { setAutoMicMute(fMixedArrayOut); }

                        // fade sound (intro) if last playbacked buffer was a replayed or silence buffer
                        if (lastBufferWasReplayOrSilent)
                        {
                            // One shared filter under the key lastWasReplay fades both the main
                            // and the routing mix; initFadeSound is called only when that filter
                            // is not already fading.
                            if (!soundFilters.ContainsKey("lastWasReplay"))
                            {
                                soundFilters.Add("lastWasReplay", new SoundFilter("lastWasReplay"));
                            }
                            SoundFilter soundFilter;
                            soundFilters.TryGetValue("lastWasReplay", out soundFilter);
                            if (!soundFilter.fadingSound)
                            {
                                soundFilter.initFadeSound();
                            }
                            if (soundFilter.fadingSound)
                            {
                                fMixedArrayOut = soundFilter.fadeSound(fMixedArrayOut, 1, SoundFilter.FadeDirection.In);
                            }
                            if (soundFilter.fadingSound)
                            {
                                fArcOut = soundFilter.fadeSound(fArcOut, 1, SoundFilter.FadeDirection.In);
                            }
                            // Counted once per recovery, since lastBufferWasReplayOrSilent is
                            // cleared after the mixed chunk is written.
                            this.playStats.fadeSound++;
                            // no reset of lastBufferWasReplayOrSilent here
                        }

                        // save last buffer for possible replay
                        if (lastAudioBuffer.Length < fMixedArrayOut.Length) { resizeBuf(ref lastAudioBuffer, fMixedArrayOut.Length); }
                        fMixedArrayOut.CopyTo(lastAudioBuffer, 0);

                        // extra frame fading
                        int subFrameLen = 160;
                        int splitArrLen = fMixedArrayOut.Length;
                        float[] splitArr = new float[splitArrLen];
                        int startIndex = 0;
                        while (startIndex < splitArrLen)
                        {
                            float[] subArr = new float[subFrameLen];
                            Array.Copy(fMixedArrayOut, startIndex, subArr, 0, subFrameLen);

                            startIndex += subFrameLen;
                        }

                        // convert back
                        byte[] output = this.ConvertFloatArrayToByteArray(fMixedArrayOut);
                        // write to playbackBuffer
                        this.writeDataToPlayBuffer(output);

                        // statistics
                        playStats.playedFrames++;

                        // Real data resets the replay budget to three and ends the fade-in
                        // condition for the next pass.
                        nofReplayLastBuffer = 0;
                        lastBufferWasReplayOrSilent = false;

                        // send mixed data to audioRouteUDPQueue
                        if (vm.getDeviceConfiguration().EnableAudioRoute && arcExist)
                        {
                            if (ConfigManager.logPlayAudioRouting)
                            {
                                ClientWarningManager.get().reportTrace("PlayChunk addDataToUDPAudioRouteQueue");
                            }

                            this.addDataToUDPAudioRouteQueue(ConvertFloatArrayToByteArray(fArcOut));
                        }
                    }
                    else
                    {
                        // statistics
                        playStats.underruns++;
                        // Post-increment: the test sees 0, 1 and 2 as true, so three consecutive
                        // empty passes replay and the fourth and later write silence until real
                        // data returns.
                        if (nofReplayLastBuffer++ < 3)
                        {
                            // reverse last frame before replaying it
                            if (!soundFilters.ContainsKey("underrun"))
                            {
                                soundFilters.Add("underrun", new SoundFilter("underrun"));
                            }
                            SoundFilter soundFilter;
                            soundFilters.TryGetValue("underrun", out soundFilter);

                            // The result of reverseBuffer replaces lastAudioBuffer, so each
                            // further replay works on the previous replay's output.
                            lastAudioBuffer = soundFilter.reverseBuffer(lastAudioBuffer);

                            // replay the last buffer
                            if (ConfigManager.logRxGetDataFromBuff)
                            {
                                ClientWarningManager.get().reportTrace("RX76 getBuf REPLAY_LAST");
                            }

                            byte[] output = this.ConvertFloatArrayToByteArray(lastAudioBuffer);
                            this.writeDataToPlayBuffer(output);
                            lastBufferWasReplayOrSilent = true;

                            playStats.playLastFrameAgain++;
                        }
                        else
                        {
                            // or play silence
                            if (ConfigManager.logRxPlaySilence)
                            {
                                ClientWarningManager.get().reportTrace("RX77 getBuf PLAY_SILENCE");
                            }
                            // fMixedArrayOut was cleared at the start of the pass and nothing was
                            // added to it, so this writes one chunk of zeros.
                            byte[] output = this.ConvertFloatArrayToByteArray(fMixedArrayOut);
                            this.writeDataToPlayBuffer(output);

                            playStats.silenceFrames++;

                            lastBufferWasReplayOrSilent = true;

                            TimeSpan sinceLastPacket = DateTime.Now - lastPacketRecTime;
                            // After more than 5 seconds without any packet in OnWriteBuffer, the
                            // global statistics are logged once; OnWriteBuffer clears the flag
                            // again on the next packet.
                            if (sinceLastPacket.TotalSeconds > 5 && !rxNoFramePacketsReceived)
                            {
                                rxNoFramePacketsReceived = true;
                                if (ConfigManager.logRxStatistics)
                                {
                                    ClientWarningManager.get().reportTrace("##### RX STAT plackbackDriverCount " + this.playStats.plackbackDriverCount
                                        + " playedFrames " + this.playStats.playedFrames
                                        + " underruns " + this.playStats.underruns
                                        + " silenceFrames " + this.playStats.silenceFrames
                                        + " dataReceived " + this.playStats.dataReceived
                                        + " fadeSound " + this.playStats.fadeSound
                                        + " playLastFrameAgain " + this.playStats.playLastFrameAgain
                                        + " unknownId " + this.playStats.unknownId
                                        + " sequenceError " + this.playStats.sequenceError
                                        + " packageRepeated " + this.playStats.packageRepeated
                                        + " writeDataToPlayBuffer_Exception_Counter " + this.playStats.writeDataToPlayBuffer_Exception_Counter
                                        + " writeDataToPlayBuffer_Length_Error " + this.playStats.writeDataToPlayBuffer_Length_Error);
                                }
                            }
                        }
                    }

                    // check if any other stream has more data waiting
                    streamIsAvailable = false;
                    // Recomputed after every pass: the do-while repeats only while at least one
                    // full chunk of space remains and some non-local sender still has chunks
                    // waiting. The & is the non-short-circuit AND on two bools, same result as &&.
                    foreach (SoundBuffer cBuffer in listOfUsers)
                    {
                        lock (cBuffer.soundBufferLock)
                        {
                            // dont play back own playback (local station routing)
                            if (cBuffer.senderId == vm.localMachineName) { continue; }

                            if (cBuffer.getWaitingChunks() > 0)
                            {
                                streamIsAvailable = true;
                            }
                        }
                    }
                    // space for next loop
                    space -= PLAYBUFFERSIZE;
                }
                // try next loop for more than one byte sample if more samples are available and needed, else just check for next packet
                while (space >= PLAYBUFFERSIZE & streamIsAvailable);

                // Reset before leaving the lock, so the method returns false every time.
                streamIsAvailable = false;
            } // end lock

            return streamIsAvailable;
        }

        /// <summary>
        /// clipss sounds below or above 16bit range
        /// </summary>
        /// <param name="fPlayBuffer"></param>
        private static void clipSound(float[] fPlayBuffer)
        {
            // clipping prevention against int16 overflow
            for (int i = 0; i < fPlayBuffer.Length; i++)
            {
                // Clamps each sample in place to the symmetric range -32767..32767, so -32768 is
                // never produced; e.g. 40000 becomes 32767 and -50000 becomes -32767. Values
                // already in range are untouched.
                if (fPlayBuffer[i] > 32767)
                {
                    fPlayBuffer[i] = 32767;
                }
                else if (fPlayBuffer[i] < -32767)
                {
                    fPlayBuffer[i] = -32767;
                }
            }
        }

        //
        // writes the date to the Play Buffer
        //
        public void writeDataToPlayBuffer(byte[] data)
        {
            // Optionally records what is played, then writes exactly one chunk at writePos. Data
            // of any other length is counted in writeDataToPlayBuffer_Length_Error and dropped; a
            // failed Write is counted in the exception counter. In both cases writePos does not
            // move, since the advance follows the Write.
            if (ConfigManager.wavRxRecord)
            {
                // add data to the array list (buffer)
                if ((wavBytesList.Count / (2 * waveFormat.SamplesPerSecond)) >= ConfigManager.wavSecondsToRec)
                {
                    wavBytesList.RemoveRange(0, data.Length);
                }
                // add data to the array list (buffer)
                foreach (byte b in data)
                {
                    wavBytesList.Add(b);
                }
                // if started write the recording to the file
                if (ConfigManager.wavSaveRxRecToFile)
                {
                    // The save flag is one-shot: it is cleared before the file is written, so each
                    // request writes the current window once.
                    ConfigManager.wavSaveRxRecToFile = false;
                    wh.SaveWaveFile(waveFormat, wavBytesList.ToArray(), "VCArx.wav");
                }
            }

            if (data.Length == PLAYBUFFERSIZE)
            {
                try
                {
                    // LockFlags.None writes at the given byte offset rather than at the current
                    // write cursor.
                    playbackBuffer.Write(data, 0, data.Length, writePos, LockFlags.None);
                    writePos = (writePos + PLAYBUFFERSIZE) % totalBufferSize;

                    if (ConfigManager.logRxWriteDataToPlayBuffer)
                    {
                        ClientWarningManager.get().reportTrace("RX80 Play");
                    }
                    if (ConfigManager.logRxWriteDataToPlayBufferWithFrame)
                    {
                        ClientWarningManager.get().reportTrace("RF PCM " + BitConverter.ToString(data, 0, 20)
                        + "..." + BitConverter.ToString(data, data.Length - 11, 10));
                    }
                }
                catch (Exception)
                {
                    playStats.writeDataToPlayBuffer_Exception_Counter++;
                }
            }
            else
            {
                playStats.writeDataToPlayBuffer_Length_Error++;
            }
        }

        /// <summary>
        /// Reads Input Data.
        /// Calls AddData() to store data in internal SoundBuffer.
        /// </summary>
        /// <param name="aPacket">the received packet</param>
        /// <param name="channel">the channel</param>
        /// <param name="playSilence">true to replace the frame with silence</param>
        public void OnWriteBuffer(DataPacket aPacket, string channel, bool playSilence)
        {
            // Entry point for each received voice packet. With reorderCompressedFrames set, the
            // payload is stored still encoded; otherwise it is decoded to 16-bit PCM, faded in
            // after silence or replaced by silence, and then stored. Both paths record arrival
            // time, count the packet, ensure a sound filter exists for channel plus sender, skip
            // empty payloads and raise PacketReceieved; a packet in an unknown format returns
            // early and raises nothing.
            if (ConfigManager.reorderCompressedFrames)
            {
                // pass the compressed frame on without decoding
                string senderId = aPacket.mSenderId;
                // The sequence number passes through a uint cast, so the stored id lies in
                // 0..4294967295 and is never negative.
                long packetId = (uint)aPacket.mContentsData.mSequenceNumber;
                NetDataLib.FormatterType fType = aPacket.mContentsData.mFormatterType;
                byte[] rtpFrame = aPacket.mContentsData.GetBinary();

                // statistics
                TimeSpan sinceLastPacket = DateTime.Now - lastPacketRecTime;
                if (ConfigManager.logRxOnWriteBufFrames)
                {
                    ClientWarningManager.get().reportTrace("RX23 onWBuf " + sinceLastPacket.TotalMilliseconds + " sn " + packetId + " snd " + senderId + " ch " + aPacket.mContentsData.mReceivers[0]);
                }
                if (ConfigManager.logRxWriteDataToPlayBufferWithFrame)
                {
                    ClientWarningManager.get().reportTrace("RF SPEEX " + BitConverter.ToString(rtpFrame, 0, 20)
                        + "..." + BitConverter.ToString(rtpFrame, rtpFrame.Length - 11, 10));
                }
                // Arrival bookkeeping happens before the empty-payload check, so an empty frame
                // still counts as received and still ends the 5-second gap detection.
                lastPacketRecTime = DateTime.Now;
                rxNoFramePacketsReceived = false;
                this.playStats.dataReceived++;

                if (!soundFilters.ContainsKey(channel + senderId))
                {
                    soundFilters.Add(channel + senderId, new SoundFilter(channel + senderId));
                }

                // go on if the frame holds data
                if (rtpFrame.Length != 0)
                {
                    this.AddData(rtpFrame, senderId, packetId, channel, fType, playSilence);
                }
            }
            else
            { 
                // decode the frame before it is stored
                string senderId = aPacket.mSenderId;
                long packetId = (uint)aPacket.mContentsData.mSequenceNumber;
                NetDataLib.FormatterType fType = aPacket.mContentsData.mFormatterType;
                byte[] data = aPacket.mContentsData.GetBinary();

                // statistics
                TimeSpan sinceLastPacket = DateTime.Now - lastPacketRecTime;
                this.lastPacketId = packetId;

                if (ConfigManager.logRxOnWriteBufFrames)
                {
                    ClientWarningManager.get().reportTrace("RX23 onWBuf " + sinceLastPacket.TotalMilliseconds + " sn " + packetId + " snd " + senderId + " ch " + aPacket.mContentsData.mReceivers[0]);
                }
                if (ConfigManager.logRxWriteDataToPlayBufferWithFrame)
                {
                    ClientWarningManager.get().reportTrace("RF SPEEX " + BitConverter.ToString(data, 0, 20)
                    + "..." + BitConverter.ToString(data, data.Length - 11, 10));
                }
                lastPacketRecTime = DateTime.Now;
                rxNoFramePacketsReceived = false;

                byte[] output;
                float[] fDecompressedSound = new float[1];
                this.playStats.dataReceived++;

                if (!soundFilters.ContainsKey(channel + senderId))
                {
                    soundFilters.Add(channel + senderId, new SoundFilter(channel + senderId));
                }

                SoundFilter soundFilter = getSoundFilter(channel, senderId);
                
                if (fType == NetDataLib.FormatterType.PCM_UNCOMPRESSED)
                {
                    // dont decompress, raw sound
                    output = data;
                }
                else
                {
                    // find the matching DeCompressor
                    int i;
                    // Linear search of decompArrayList; when nothing matches, i ends equal to the
                    // array length and the Speex and Opus cases are tried next.
                    for (i = 0; i < decompArrayList.Length; i++)
                    {
                        // exit loop, if found
                        if (decompArrayList[i].formaterType == fType)
                            break;
                    }

                    if (i < decompArrayList.Length)
                    {
                        // DeCompSound returns PCM bytes directly, so fDecompressedSound keeps its
                        // one-element placeholder for these formats until the fade step converts
                        // output.
                        output = decompArrayList[i].DeCompSound(this.compressWaveFormat, data, data.Length);
                    }
                    else if (fType == NetDataLib.FormatterType.SPEEX)
                    {
                        // Speex and Opus decoders are fetched per sender from the VoiceManager and
                        // return float samples, which stay in fDecompressedSound for the fade step
                        // and are converted to PCM bytes here.
                        fDecompressedSound = vm.getSpeexDecompressor(senderId).DecompressSound(data);
                        output = ConvertFloatArrayToByteArray(fDecompressedSound);
                    }
                    else if (fType == NetDataLib.FormatterType.OPUS)
                    {
                        fDecompressedSound = vm.getOpusDecompressor(senderId).DecodePacketFloat(data);
                        output = ConvertFloatArrayToByteArray(fDecompressedSound);
                    }
                    else
                    // return, if unknown Decompressor --> drop Package
                        return;
                }

                // fade in the first frame after silence
                if (!playSilence && soundFilter.lastBufferWasSilent)
                {
                    soundFilter.initFadeSound();
                }
                if (soundFilter.fadingSound)
                {
                    // dekompressed including gsm and adpcm
                    switch (fType)
                    {
                        case NetDataLib.FormatterType.SPEEX:
                            break;
                        case NetDataLib.FormatterType.OPUS:
                            break;
                        default:     // .GSM and .WAV
                            fDecompressedSound = ConvertByteArrayToFloatArray(output);
                            break;
                    }
                    fDecompressedSound = soundFilter.fadeSound(fDecompressedSound, 25, SoundFilter.FadeDirection.In);
                    output = ConvertFloatArrayToByteArray(fDecompressedSound);
                    
                    playStats.fadeSound++;
                }

                // The frame still goes to AddData with its packet id, only with the filter's
                // silent buffer as content.
                if (playSilence)
                {
                    // prevent attack sound from idle state
                    output = soundFilter.getSilentBuffer(output);

                    playStats.silenceFrames++;
                }

                // A zero-length result is not stored, but lastBufferWasSilent is still updated for
                // the next packet.
                if (output.Length != 0)
                {
                    this.AddData(output, senderId, packetId, channel, fType, playSilence);
                }
                soundFilter.lastBufferWasSilent = playSilence;
            }

            if (PacketReceieved != null)
            {
                // signal an incoming packet was received
                PacketReceieved(channel);
            }
        }

        /// <summary>
        /// Returns the filter for channel + senderId, creating it on first use; keys compare
        /// case-insensitively, so ids that differ only in case share a filter.
        /// </summary>
        public SoundFilter getSoundFilter(string channel, string senderId)
        {
            if (!soundFilters.ContainsKey(channel + senderId))
            {
                this.soundFilters.Add(channel + senderId, new SoundFilter(channel + senderId));
            }

            SoundFilter soundFilter;
            soundFilters.TryGetValue(channel + senderId, out soundFilter);

            return soundFilter;
        }

        /// <summary>
        /// Adds the incoming data for it's senders (id) to the internal SoundBuffer.
        /// If no SoundBuffer for the id exists, one is created.
        /// </summary>
        /// <param name="data">the data bytearray</param>
        /// <param name="id">the sender (id)</param>
        /// <param name="fType">the sound format of the data</param>
        public void AddData(byte[] data, string id, long packetId, string channel, NetDataLib.FormatterType fType, bool playSilence)
        {
            // Routes a frame to its sender's SoundBuffer under the listOfUsers lock, the lock
            // PlayChunk holds while mixing. An unknown id gets a new SoundBuffer that holds this
            // first frame, is appended to the list, and is counted in unknownId with a description
            // kept in uknownIdWasThis.
            TimeSpan laddT = DateTime.Now - lastAddDataTime;
            if (ConfigManager.logRxAddDataLock)
            {
                ClientWarningManager.get().reportTrace("RX30 AddData1 " + laddT.TotalMilliseconds + " sn " + packetId);
            }
            lastAddDataTime = DateTime.Now;

            lock (this.listOfUsers)
            {
                TimeSpan laddLT = DateTime.Now - lastAddDataLockTime;
                if (ConfigManager.logRxAddDataLock)
                {
                    ClientWarningManager.get().reportTrace("RX31 AddData2 " + laddLT.TotalMilliseconds + " sn " + packetId);
                }
                lastAddDataLockTime = DateTime.Now;

                int i;
                for (i = 0; i < this.listOfUsers.Count; i++)
                {
                    // string == compares ordinally, so this match is case-sensitive, unlike the
                    // soundFilters keys.
                    if (((SoundBuffer)this.listOfUsers[i]).senderId == id)
                    {
                        break;
                    }
                }

                // if list allready contains id then add the incoming data to it's buffer
                if (i < this.listOfUsers.Count)
                {
                    ((SoundBuffer)this.listOfUsers[i]).addDataToBuff(data, packetId, channel, fType, playSilence);
                } // else we need to create a new buffer and add it to the list
                else
                {
                    // create new SoundBuffer and add it to the list
                    SoundBuffer newBuffer = new SoundBuffer(this, id);
                    newBuffer.addDataToBuff(data, packetId, channel, fType, playSilence);
                    this.listOfUsers.Add(newBuffer);
                    playStats.unknownId++;
                    playStats.uknownIdWasThis = id + " index: " + i + " channel:" + channel + " users Count:" + listOfUsers.Count;
                }
            }
        }

        /// <summary>
        /// Convert byteArray to floatArray
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public float[] ConvertByteArrayToFloatArray(byte[] byteArray)
        {
            // Reads each pair of bytes as one Int16 sample in the machine's byte order, without
            // scaling; an odd trailing byte is ignored, e.g. 5 bytes give 2 samples.
            float[] fArr = new float[byteArray.Length / 2];

            for (int i = 0; i < fArr.Length; i++)
            {
                fArr[i] = (float)BitConverter.ToInt16(byteArray, i * 2);
            }

            return fArr;
        }

        /// <summary>
        /// Each sample is rounded with Math.Round, which sends halves to the even neighbour (2.5
        /// becomes 2), cast to Int16 and stored as two bytes at 2 * i. The cast expects values
        /// within Int16 range, which the mixing paths ensure by calling clipSound first.
        /// </summary>
        public byte[] ConvertFloatArrayToByteArray(float[] convertee)
        {
            byte[] retVal = new byte[convertee.Length * 2];

            for (int i = 0; i < convertee.Length; i++)
            {
                BitConverter.GetBytes((Int16)Math.Round(convertee[i])).CopyTo(retVal, 2 * i);
            }

            return retVal;
        }

        /// <summary>
        /// Widens each 16-bit sample to float without scaling, matching the -32768..32767 scale the
        /// other converters use.
        /// </summary>
        public float[] ConvertShortArrayToFloatArray(short[] convertee)
        {
            float[] retVal = new float[convertee.Length];

            for (int i = 0; i < convertee.Length; i++)
            {
                retVal[i] = (float)convertee[i];
            }

            return retVal;
        }

        /// <summary>
        /// Resizes a given buffer to the needed size
        /// </summary>
        /// <param name="buf">ref to buffer</param>
        /// <param name="neededSize">size needed</param>
        private void resizeBuf(ref float[] buf, int neededSize)
        {
            // Grows only: a need no larger than the current length leaves the array untouched.
            // When growing, old samples are copied to the start and the tail is zero, e.g. 320
            // samples needing 480 keep the first 320 and add 160 zeros. The ref parameter makes
            // the caller's variable point at the new array.
            if (buf.Length < neededSize)
            {
                float[] fNewArr = new float[neededSize];
                buf.CopyTo(fNewArr, 0);
                buf = fNewArr;
            }
        }

        /// <summary>
        /// Sets the mic mute, based on the silence.
        /// </summary>
        /// <param name="fPlayBuffer"></param>
        private void setAutoMicMute(float[] fPlayBuffer)
        {
            // Uses the mean absolute sample of the mix as loudness. Above the VoiceManager
            // threshold the microphone is muted and silentCounter reset. While muted, each chunk
            // with a mean below 300 increments silentCounter, and on the 101st such chunk since
            // muting the microphone is unmuted; both changes refresh the GUI.
            float sum = 0;
            for (int i = 0; i < fPlayBuffer.Length; i++)
            {
                sum += Math.Abs(fPlayBuffer[i]);
            }
            sum = sum / fPlayBuffer.Length;

            if (!micMuted && sum > vm.getMuteMicThresholdLevel())
            {
                Trace.WriteLine("Muting mic");
                vm.Mic.MuteMic();
                micMuted = true;
                silentCounter = 0;
                vm.updateGui();
            }
            else if (micMuted && sum < 300)
            {
                this.silentCounter++;
                if (this.silentCounter > 100)
                {
                    Trace.WriteLine("Unmuting mic");
                    vm.Mic.UnMuteMic();
                    micMuted = false;
                    vm.updateGui();
                }
            }
        }

        /// <summary>
        /// Removes all SounBuffers that don't have any waiting chunks left.
        /// </summary>
        private void CleanUpList()
        {
            // Finds the first buffer with no waiting chunks, removes it and calls itself again,
            // rescanning from index 0 each time, until no empty buffer remains. It takes no lock
            // itself.
            int i;
            for (i = 0; i < this.listOfUsers.Count; i++)
            {
                if (((SoundBuffer)this.listOfUsers[i]).getWaitingChunks() == 0)
                {
                    break;
                }
            }
            // Remove all SounBuffers that don't have any waiting chunks left
            // i is index of first SounBuffer that has 0 waitingChunks
            // if there is one, it will be removed and then cleanup is called
            // again to check if there are still any SoundBuffer left
            // if not, cleanup is left to recursion
            if (i != this.listOfUsers.Count)
            {
                this.listOfUsers.RemoveAt(i);
                CleanUpList();
            }
        }

        /// <summary>
        /// Does not remove at once: it flags the first buffer with this id, and PlayChunk drops it
        /// once it has no waiting chunks, so queued audio still plays out. An unknown id changes
        /// nothing.
        /// </summary>
        public void RemoveFromList(string id)
        {
            lock (this.listOfUsers)
            {
                for (int i = 0; i < this.listOfUsers.Count; i++)
                {
                    if (((SoundBuffer)this.listOfUsers[i]).senderId == id)
                    {
                        ((SoundBuffer)this.listOfUsers[i]).removeWhenEmpty = true;
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Returns a List of PlayStatistics 
        /// </summary>
        /// <returns></returns>
        public List<PlayStatisticsInfo> getPlayStatList()
        {
            // Returns one statistics entry per sender buffer in list order, read without taking
            // the listOfUsers lock.
            List<PlayStatisticsInfo> stats = new List<PlayStatisticsInfo>();

            foreach (object item in this.listOfUsers)
            {
                PlayStatisticsInfo sintmp = ((SoundBuffer)item).getPlayStats;
                stats.Add(sintmp);
            }

            return stats;
        }

        /// <summary>
        /// Returns a List of SenderIds 
        /// </summary>
        /// <returns></returns>
        public List<string> getSenderIdList()
        {
            // Sender ids in the same order as getPlayStatList, so the two lists pair by index when
            // the list has not changed between the calls.
            List<string> ids = new List<string>();

            foreach (object item in this.listOfUsers)
            {
                string id = ((SoundBuffer)item).senderId;
                ids.Add(id);
            }

            return ids;
        }

        /// <summary>
        /// Play an audio file 
        /// </summary>
        /// <param name="filename">Name of the file to play</param>
        /// <param name="channel">Channel to play the file on</param>
        /// <param name="soundLength">length of the sound</param>
        public void PlayAudioFile(string filename, AudioPlayerChannel channel, out long soundLength)
        {
            // Only one file player exists at a time: a running one is stopped and given one more
            // addAudioData call before a new AudioPlayer replaces it under audioPlayerLock, the
            // lock Play uses to drive the player. soundLength comes from the new player.
            lock (audioPlayerLock)
            {
                if (audioPlayer != null)
                {
                    audioPlayer.Stop();
                    audioPlayer.addAudioData();
                }

                audioPlayer = new AudioPlayer(this, channel, filename, out soundLength);
            }
        }

        public void PauseAudioPlayer()
        {
            // Pause and stop both ignore the call when no file player exists.
            lock (audioPlayerLock)
            {
                if(audioPlayer != null)
                {
                    audioPlayer.Pause();
                }
            }
        }

        public void StopAudioPlayer()
        {
            lock (audioPlayerLock)
            {
                if (audioPlayer != null)
                {
                    audioPlayer.Stop();
                }
            }
        }

        /// <summary>
        /// Builds two outputs from one input frame: dataToRemoteVCA is the caller's array, mixed in
        /// place and returned, and dataToLinkBox starts as a copy of it. Every sender buffer is
        /// asked for its next FIFO frame; a frame on the requested channel is added to
        /// dataToRemoteVCA when its sender id equals the literal checked below, and to
        /// dataToLinkBox for every other sender.
        /// </summary>
        internal byte[] MixNextBytes(byte[] dataToRemoteVCA, string channel, out byte[] dataToLinkBox)
        {
            dataToLinkBox = new byte[dataToRemoteVCA.Length];
            dataToRemoteVCA.CopyTo(dataToLinkBox, 0);

            lock (this.listOfUsers)
            {
                {
                    byte[] framePart;
                    string recCh;

                    for (int i = 0; i < this.listOfUsers.Count; ++i)
                    {
                        if (((SoundBuffer)this.listOfUsers[i]).getDataFromFifoBuff(out framePart, out recCh))
                        {
                            if (channel == recCh)
                            {
                                byte[] mixArray = ((SoundBuffer)this.listOfUsers[i]).senderId == "LinkBoxG2" ? dataToRemoteVCA : dataToLinkBox;

                                // Samples are summed pairwise as Int16 over the shorter of the two
                                // byte lengths, stepping 2 bytes per sample, and written back into
                                // the chosen array.
                                int length = Math.Min(framePart.Length, mixArray.Length);
                                for (int j = 0; j < length; j += 2)
                                {
                                    Int16 i16A = BitConverter.ToInt16(mixArray, j);
                                    Int16 i16B = BitConverter.ToInt16(framePart, j);
                                    Int16 mixed = (Int16)(i16A + i16B);
                                    byte[] mixedB = BitConverter.GetBytes(mixed);
                                    mixedB.CopyTo(mixArray, j);
                                }
                            }
                        }
                    }
                }
            }

            return dataToRemoteVCA;
        }
    }
}

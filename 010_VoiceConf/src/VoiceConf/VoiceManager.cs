/*
 * Runs one voice conference node, either instructor or manikin, as a process-wide singleton that
 * owns audio capture, playback, codecs, echo cancellation and the network jobs that carry voice.
 * Peers found through the local mDNS service record reach ProcessBonjourData, which records them
 * in mConnectedClients and opens TCP connections on port 9898. Status packets on those connections
 * arrive in processTcpPackets and update channel membership in mChannels, while UDP voice packets
 * arrive in processChat and go to the player. Outgoing audio from the recorder leaves through
 * sendMessage or sendMessageToLinkBox, addressed to the active channel and its attendees, and
 * updateSoundStatus pushes the local channel states in mChannelsData to every TCP peer on change
 * and every five seconds. The instance comes only from sGet, startNetwork must run before any job
 * is added, and Stop ends the instance for the rest of the process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Threading;
using System.Timers;
using POpusCodec.Enums;
using NetDataLib;
using Speex;
using VoiceConfTypes;
using static VoiceConfTypes.Delegates;
using WaveLib.MixerLib;
using WebRTC_CSWrapper;
using Aldetra.Threading;

using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;

namespace VoiceConf
{
    /// <summary>
    /// VoiceManager is a singleton class that handles real time communication towards
    /// manikin, instructor and instructor ccb clients.
    /// </summary>
    public class VoiceManager : IDisposable
    {
        /// <summary>
        /// Raised from processChat when an attendee recorded under an IP address is renamed to the
        /// sender name carried by a voice packet. Handlers run on the thread that called
        /// processChat while the mChannels lock is still held.
        /// </summary>
        public event Action<Attendee> AttendeeAlteredEvent;

        #region Declarations

        /// <summary>
        /// Upper bound for channel numbers, so GetFirstAvailableChannelNumber hands out values from
        /// 0 to 7 and returns -1 once all eight are taken.
        /// </summary>
        public const int MAXCHANNELS = 8;
        /// <summary>
        /// The single instance returned by sGet; the constructor assigns it first and Stop clears
        /// it.
        /// </summary>
        private static VoiceManager sThis = null;
        /// <summary>
        /// Once set by Stop, sGet never builds another instance, so the class cannot be started
        /// again in the same process.
        /// </summary>
        private static bool sDisposed = false;
        /// <summary>
        /// One shared empty-payload packet with sequence number 0, reused by every keep-alive tick;
        /// sendLinkBoxKeepAliveMessage overwrites its three setting fields before each send, so it
        /// is mutable shared state despite the constant-style name.
        /// </summary>
        private static SimPacket KEEP_ALIVE_PACKET = new SimPacket(0u, SimCodec.SPEEX, new byte[0]);

        /// <summary>
        /// Receive side of the network library; receive jobs feeding processChat are registered on
        /// it, and Stop sets it to null.
        /// </summary>
        private ClientFacade mClientFacade;
        /// <summary>
        /// Send side of the network library: it holds the UDP and TCP send jobs and the broadcast
        /// transportation link. addSendJob returns early while it is null.
        /// </summary>
        private ServerFacade mServerFacade;
        /// <summary>
        /// Latest UDP chat send job; sendMessage prefers it to the TCP job, and every addSendJob
        /// call with a non-link-box udp address replaces this reference.
        /// </summary>
        private DataTransmitJob mVoiceSendJobChatUDP;
        /// <summary>
        /// UDP send job toward the link box port. It carries sendMessageToLinkBox audio and
        /// keep-alive packets, and while it exists sendMessage adds its link box URI to the chat
        /// sender's IP filter before every send.
        /// </summary>
        private DataTransmitJob mVoiceSendJobLinkBoxUDP;
        /// <summary>
        /// TCP chat send job; sendMessage falls back to it only when directed UDP is off and no UDP
        /// chat job exists.
        /// </summary>
        private DataTransmitJob mVoiceSendJobChatTCP;
        private RecordSound recorder;
        private ServiceData serviceData;
        /// <summary>
        /// Description of this node (name, role, link box flags and channel statuses) serialized
        /// into every status packet. startNetwork creates it, so updateSoundStatus sends no body
        /// before then and establishChannelConnection expects it to exist.
        /// </summary>
        private SoundData mSoundData;

        /// <summary>
        /// Both names are assigned in startNetwork; addSendJob, AddReceiverJob and Stop use them,
        /// so startNetwork has to run before any of those.
        /// </summary>
        private string jobNameChat;
        private string jobNameTcpChannel;
        /// <summary>
        /// Job name shared by the link box send and receive jobs; unlike the chat job names it is
        /// fixed from construction.
        /// </summary>
        private string JobNameLinkBoxChat = "LinkBoxChat";

        /// <summary>
        /// Reference point for the elapsed times written into the receive and send trace lines.
        /// </summary>
        public static DateTime appStartTime = DateTime.Now;

        private ConfigManager configMngr;
        /// <summary>
        /// Peers keyed by sender name, compared without regard to case, or by IP until processChat
        /// learns the name. Each entry holds the peer's address, connection state and last reported
        /// SoundData, and every access takes a TimedLock on this dictionary.
        /// </summary>
        private Dictionary<string, ClientInfo> mConnectedClients = new Dictionary<string, ClientInfo>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Created by StartConnectionListener; carries status and configuration packets over the
        /// peer connections on TCP port 9898.
        /// </summary>
        private TcpManager mTcpManager = null;
        /// <summary>
        /// Channel name mapped to its attendees, which are keyed by name or, before processChat
        /// resolves them, by IP. When a method needs both this lock and the mConnectedClients lock
        /// it takes this one first.
        /// </summary>
        private Dictionary<string, Dictionary<string, Attendee>> mChannels = new Dictionary<string, Dictionary<string, Attendee>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Filled by processChat as sender IP to resolved sender name; manikinPresentInChannel
        /// looks it up with the lowercased sender name of each connected manikin. It uses the
        /// default case-sensitive comparer, unlike the other dictionaries here.
        /// </summary>
        public Dictionary<string, string> mAlteredAttendees = new Dictionary<string, string>();
        /// <summary>
        /// Status of this node's own channels, keyed by channel name; a status of 1 reads as online
        /// in isChannelOnLine. getSoundDataList copies these values into every status packet and
        /// into the mDNS record.
        /// </summary>
        private Dictionary<string, ChannelStatus> mChannelsData = new Dictionary<string, ChannelStatus>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Channel currently spoken into; getSendList puts it first in the receiver list of every
        /// outgoing voice packet. Null means no channel is active.
        /// </summary>
        private string mActiveChannel = null;
        /// <summary>
        /// Type of the active channel; PlayFileOnceOnLinkBoxChannel saves and restores it, and
        /// getShouldSendWhenNotSpeaking only answers true for LINKBOX.
        /// </summary>
        private ChannelType mChannelType = ChannelType.IN_CONFIDENCE;

        /// <summary>
        /// Callbacks into the user interface for instructor-list, manikin-list and channel changes;
        /// every call site checks them for null and Stop clears all three.
        /// </summary>
        private DisplayNewConnectionsCallback displayInstructorConnections = null;
        private DisplayNewConnectionsCallback displayManikinConnections = null;
        private DisplayNewConnectionsCallback displayChannelUpdate = null;
        public DisplayNewConnectionsCallback updateGui = null;
        /// <summary>
        /// Called by processChat for each packet on the second-generation link box channel without
        /// a null check, so it has to be set before such packets can arrive.
        /// </summary>
        public LinkBoxPacketReceivedCallBack linkBoxPacketReceived = null;
        /// <summary>
        /// Asked to evaluate discovery data again after the peer set or the client filters change;
        /// the calls in this class do not check it for null, so it has to be set before
        /// startNetwork.
        /// </summary>
        public ReEvaluateBonjourData reEvaluateBonjourData = null;

        /// <summary>
        /// Windows Forms timers tick on the thread that created them and need its message loop to
        /// run.
        /// </summary>
        private System.Windows.Forms.Timer mSendUpdatedSoundQualityTimer = null;
        /// <summary>
        /// Per-attendee and per-channel gain factors; both getters insert and return 1.0 for a name
        /// seen for the first time.
        /// </summary>
        private Dictionary<string, float> mAttendeeVolume = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, float> mChannelVolume = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// While true, processChat returns before any processing, so packets are neither played nor
        /// used to rename attendees.
        /// </summary>
        private bool mIsSpeakerMuted = false;

        public VolumeMeter volumeMeter;
        /// <summary>
        /// Channel numbers currently handed out, each between 0 and MAXCHANNELS-1, with no lock of
        /// its own.
        /// </summary>
        private List<int> usedChannels = new List<int>();

        /// <summary>
        /// Form shared by the whole process; this class only stores it.
        /// </summary>
        static public System.Windows.Forms.Form VoiceConfForm
        {
            get { return formHandle; }
            set { formHandle = value; }
        }

        /// <summary>
        /// Backing field of VoiceConfForm, shared across instances.
        /// </summary>
        static System.Windows.Forms.Form formHandle = null;

        /// <summary>
        /// Repeats updateSoundStatus every 5000 ms once startNetwork has run; Stop stops it.
        /// </summary>
        System.Windows.Forms.Timer soundStatusTimer = null;

        public DeviceConf mAudioDeviceConfiguration = null;

        private object threadLock = new object();

        public bool UseGain = false;
        public Speaker masterSpeaker = null;
        public MicPhone Mic = null;
        public PlaySnd player = null;
        public bool useAutoMicMute = false;
        public bool useAutoSpeakerMute = false;
        public string localMachineName = null;
        public string localTrivialName = null;

        /// <summary>
        /// Role of this node: it decides the published VcaType, which peers ProcessBonjourData
        /// skips, and whether checkDiscardPacket filters anything.
        /// </summary>
        public bool mIsManikin = false;
        public string myType = "unknown";

        /// <summary>
        /// Named manual-reset event shared by name across processes; PlayFileOnceOnLinkBoxChannel
        /// sets it and ResetStatusAfterPlayingWav resets it.
        /// </summary>
        public EventWaitHandle speakEvent = null;
        /// <summary>
        /// Exposed only through its getter and setter; nothing else in this class reads it.
        /// </summary>
        private int muteMicThresholdLevel = 300;

        #region CODECS
        public EchoCanceller echoCanceller = null;
        public SoundPreprocessor soundPreprocessor = null;
        public SoundCompressor speexCompressor = null;
        /// <summary>
        /// One decoder per sender so each incoming stream keeps its own decoder state;
        /// getSpeexDecompressor fills it lazily and initSpeex empties it.
        /// </summary>
        private readonly Dictionary<string, SoundDecompressor> speexDecompressors = new Dictionary<string, SoundDecompressor>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Chat encoder; opusCompressorLinkBox is a second instance with identical settings, so the
        /// chat stream and the link box stream never share encoder state.
        /// </summary>
        public POpusCodec.OpusEncoder opusCompressor = null;
        public POpusCodec.OpusEncoder opusCompressorLinkBox = null;

        /// <summary>
        /// One Opus decoder per sender, filled lazily by getOpusDecompressor and emptied by
        /// initOpus.
        /// </summary>
        private readonly Dictionary<string, POpusCodec.OpusDecoder> opusDecompressors = new Dictionary<string, POpusCodec.OpusDecoder>(StringComparer.OrdinalIgnoreCase);
        #endregion


        /// <summary>
        /// Created with the instance; initWebRTC creates and initializes the engine, and
        /// updateWebRTCInit initializes it again with the current settings.
        /// </summary>
        public WebRTC_VoiceEngine webrtc_voe = new WebRTC_VoiceEngine();

        /// <summary>
        /// Request flag only: webRTC_ConfigChanged sets it and updateWebRTCInit clears it, so
        /// whoever polls it decides when the engine is rebuilt.
        /// </summary>
        public bool newWebRTCInitRequired = false;
        #endregion

        #region PROPERTIES

        public bool wantsDelayMetrics = false;
        /// <summary>
        /// These configuration values are copied once when the instance is created; later
        /// configuration changes do not reach them.
        /// </summary>
        public bool useDirectedUDP = ConfigManager.useDirectedUDP;
        public bool disablePlayback = ConfigManager.disablePlayback;
        public string audioUdpPort;
        public string linkBoxAudioUdpPort;
        public bool muteManikinAudioWhenSpeaking = false;
        public bool WLAN_DisableBackgroundScan = ConfigManager.WLAN_DisableBackgroundScan;
        public bool WLAN_EnableMultimediaStreaming = ConfigManager.WLAN_EnableMultimediaStreaming;
        /// <summary>
        /// When true, instructor audio in a channel that holds a manikin is discarded unless this
        /// node is recording to that manikin; see checkDiscardPacket.
        /// </summary>
        private bool disablePeerInstructorAudioInManikinChannel = ConfigManager.disablePeerInstructorAudioInManikinChannel;

        /// <summary>
        /// Incremented before each chat send, so the first packet carries 1; sendMessage casts it
        /// to int, so values above int.MaxValue go out negative.
        /// </summary>
        private uint sendAudioSeqNo = 0;
        /// <summary>
        /// Post-incremented in sendMessageToLinkBox, so the first link box audio packet carries 0.
        /// </summary>
        private uint sendLBAudioSeqNo = 0;
        /// <summary>
        /// Millisecond part of the start time, 0 to 999, sent beside every chat sequence number as
        /// the session number.
        /// </summary>
        private int sendSessionNumber = DateTime.Now.Millisecond;

        /// <summary>
        /// Last receive and send times, used only to print the interval between frames in trace
        /// lines.
        /// </summary>
        private DateTime lastSpeexReceiveTime = DateTime.Now;
        private DateTime lastSpeexSendTime = DateTime.Now;

        /// <summary>
        /// Cached by getLinkBox2ndGenChannelName the first time the machine name is known;
        /// HasLinkBoxChannel tests it.
        /// </summary>
        private string linkBoxChannelName = null;
        /// <summary>
        /// Created by StartLinkBoxKeepAlive and stopped and dropped by StopLinkBoxKeepAlive.
        /// </summary>
        private System.Timers.Timer linkBoxKeepAlive;
        /// <summary>
        /// Pending link box settings: each one travels in the next keep-alive packet and is then
        /// reset to null, so a single assignment is sent exactly once.
        /// </summary>
        public uint? LinkBoxCutOffFrequency { get; set; }
        public uint? LinkBoxSpeakerVolume { get; set; }
        public uint? LinkBoxMicVolume { get; set; }

        /// <summary>
        /// Becomes true after getLinkBox2ndGenChannelName has built the name from a known machine
        /// name; it does not look at mChannels.
        /// </summary>
        public bool HasLinkBoxChannel
        {
            get { return linkBoxChannelName != null; }
        }

        #endregion PROPERTIES

        // Delegate for Play Finished Event
        public delegate void PlayFinishedHandler(object sender);
        /// <summary>
        /// Raised from OnPlayFinished, which both the recorder and the player call.
        /// </summary>
        public event PlayFinishedHandler PlayFinished; //raised every time a wav file plays till the end

        /// <summary>
        /// Channel and type saved by PlayFileOnceOnLinkBoxChannel and restored by
        /// ResetStatusAfterPlayingWav.
        /// </summary>
        private string previousActiveChannel = null;
        private ChannelType previourChannelType = ChannelType.IN_CONFIDENCE;

        /// <summary>
        /// Only takes effect while the active channel type is LINKBOX; see
        /// getShouldSendWhenNotSpeaking.
        /// </summary>
        private bool shouldSendWhenNotSpeaking = false;
        /// <summary>
        /// One-shot callback installed by RequestManualConnection and run by processTcpPackets for
        /// every TCP packet until it clears itself.
        /// </summary>
        private Action<string, string> resolveNameForIp = null;

        /// <summary>
        /// When only wanted clients are allowed, this lets checkIfWantedClient accept peers that
        /// are neither wanted nor asking for a connect-back.
        /// </summary>
        private bool acceptRandomClients = false;
        /// <summary>
        /// Host name to IP for instructors that reached this node over TCP before being known; the
        /// first address recorded for a host is kept.
        /// </summary>
        private Dictionary<string, string> connectBack = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Host name to IP, filled by AddPreferredIP.
        /// </summary>
        private Dictionary<string, string> preferredIP = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Host names, addresses and channel names this node agreed to talk to; entries are only
        /// added, and the list is consulted only when ConfigManager.allowOnlyWantedClients is set.
        /// </summary>
        private List<string> WantedClientsList = new List<string>();

        /// <summary>
        /// Set first by Stop so removeChannelData no longer sends status updates while the channels
        /// are torn down.
        /// </summary>
        private bool stopping = false;

        public int getMuteMicThresholdLevel()
        {
            return muteMicThresholdLevel;
        }

        public void setMuteMicThresholdLevel(int newLevel)
        {
            muteMicThresholdLevel = newLevel;
        }

        public VolumeMeter getVolumeMeter()
        {
            return volumeMeter;
        }

        #region SETUP FUNCTIONS

        /// <summary>
        /// Reads role and ports from the configuration, publishes the role in the local mDNS
        /// record, creates the audio objects, opens the shared speak event, then builds codecs and
        /// WebRTC and subscribes to playback events last. sThis is assigned first, so code reached
        /// from here through sGet gets this instance instead of building a second one.
        /// </summary>
        private VoiceManager()
        {
            sThis = this;
            mClientFacade = NetDataLib.ClientFacade.sGet();
            configMngr = ConfigManager.sGet();

            mIsManikin = configMngr.IsManikin;
            audioUdpPort = configMngr.getAudioUdpPort();
            linkBoxAudioUdpPort = configMngr.getLinkBoxAudioUdpPort();
            String muteManikinAudioWhenSpeakingAsString = ConfigManager.muteManikinAudioWhenSpeaking;
            if (muteManikinAudioWhenSpeakingAsString != null)
                muteManikinAudioWhenSpeaking = Boolean.Parse(muteManikinAudioWhenSpeakingAsString);

            // Whatever the parsed setting, this branch sets the final value: auto muting is on
            // exactly when two-way communication is off.
            if (configMngr.TwoWayCommunicationEnabled)
                muteManikinAudioWhenSpeaking = false;
            else
                muteManikinAudioWhenSpeaking = true;

            localMachineName = getLocalMachineName();

            // Instructors show themselves under a translated label, manikins under their machine
            // name.
            if (!mIsManikin)
                localTrivialName = StringTranslations.You;
            else
                localTrivialName = localMachineName;

            myType = mIsManikin ? "Manikin" : "Instructor";
            // The role is published in the local mDNS record so peers can classify this node in
            // ProcessBonjourData.
            mDNSForVCA.get().LocalService.VcaType = myType;
            mDNSForVCA.get().RefreshLocalService();

            mServerFacade = ServerFacade.sGet();

            // Marks the send side ready before any job exists.
            mServerFacade.mReadyToSend = true;

            mAudioDeviceConfiguration = new DeviceConf();

            player = new PlaySnd(this, mAudioDeviceConfiguration.outputDevice, mAudioDeviceConfiguration.audioRouteOutputDevice);

            recorder = new RecordSound(this, mAudioDeviceConfiguration.inputDevice);
            // The recorder gets the player before either one starts.
            recorder.registerPlayer(player);
            masterSpeaker = new Speaker(mAudioDeviceConfiguration.outputDevice.ToString(), mAudioDeviceConfiguration.audioRouteOutputDevice.ToString());
            Mic = new MicPhone(mAudioDeviceConfiguration.inputDevice.ToString());
            volumeMeter = new VolumeMeter();

            // Line-in selection and the configured mic volume apply only to manikins.
            if (mIsManikin && ConfigManager.UseAudioSourceLineIn)
                Mic.selectInputSource(MicPhone.INPUT_SOURCE.LINE_IN);

            if (mIsManikin)
                Mic.SetMicVolume(configMngr.getConfigMicVolume());

            usedChannels = new System.Collections.Generic.List<int>();

            // Separate processes share the event by name: OpenExisting throws
            // WaitHandleCannotBeOpenedException when nobody has created it yet, and then it is
            // created manual-reset and unsignalled.
            try
            {
                speakEvent = EventWaitHandle.OpenExisting("INSTRUCTORVOICEAPPLICATIONSPEAKEVENT");
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                speakEvent = new EventWaitHandle(false, EventResetMode.ManualReset, "INSTRUCTORVOICEAPPLICATIONSPEAKEVENT");
            }

            // Codecs come before the WebRTC engine, and the playback handlers are attached only
            // once everything they use exists.
            initCodec();
            initWebRTC();
            recorder.PlayFinished += new RecordSound.PlayFinishedHandler(OnPlayFinished);
            player.PlayFinished += new PlaySnd.SamplePlayFinishedHandler(OnPlayFinished);
            player.PacketReceieved += new PlaySnd.RemoteAudioPacketReceivedHandler(OnPacketReceieved);
            configMngr.InitCutOffFrequency();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Disposes the current speaker mixer and builds one for the devices now held in
        /// mAudioDeviceConfiguration; always returns true.
        /// </summary>
        public Boolean reinitiateMasterSpeaker()
        {
            masterSpeaker.Dispose();
            masterSpeaker = new Speaker(mAudioDeviceConfiguration.outputDevice.ToString(), mAudioDeviceConfiguration.audioRouteOutputDevice.ToString());
            return true;
        }

        /// <summary>
        /// Same as reinitiateMasterSpeaker for the microphone mixer and the configured input
        /// device; always returns true.
        /// </summary>
        public Boolean reinitiateMic()
        {
            Mic.Dispose();
            Mic = new MicPhone(mAudioDeviceConfiguration.inputDevice.ToString());
            return true;
        }

        /**
         * Would have liked to do this due to the developers thoughts of inheriting. But technically it does not work
         * since all other references still refer to the VoiceManager class
         * */
        public void ChangeToManikin(Boolean isManikin)
        {
            // Repeats the constructor's role-dependent steps for a new role; line-in selection and
            // mic volume are applied only when switching to manikin and are left as they are when
            // switching back.
            mIsManikin = isManikin;
            localMachineName = getLocalMachineName();

            if (!mIsManikin)
                localTrivialName = StringTranslations.You;
            else
                localTrivialName = localMachineName;

            myType = mIsManikin ? "Manikin" : "Instructor";
            mDNSForVCA.get().LocalService.VcaType = myType;
            mDNSForVCA.get().RefreshLocalService();

            if (mIsManikin && ConfigManager.UseAudioSourceLineIn)
                Mic.selectInputSource(MicPhone.INPUT_SOURCE.LINE_IN);

            if (mIsManikin)
                Mic.SetMicVolume(configMngr.getConfigMicVolume());
        }

        public void initCodec()
        {
            // The preprocessor uses a frame of half of ConfigManager.BufferSize, the same frame
            // size as the Speex codec; with a BufferSize of 640 both work on 320.
            if (ConfigManager.useNoiseReduction)
                soundPreprocessor = new SoundPreprocessor(ConfigManager.BufferSize / 2, ConfigManager.SampleRate, ConfigManager.EchoSupressionAmount, ConfigManager.NoiseSuppressionAmount, echoCanceller, false, ConfigManager.useNoiseReduction);

            // Only the exact text "opus" selects Opus; any other value, null included, selects
            // Speex.
            if (ConfigManager.Compression == "opus")
                initOpus();
            else // ConfigManager.Compression == "speex"
                initSpeex();
        }

        public void initWebRTC()
        {

            // Each step that returns non-zero is reported, but neither failure stops construction.
            if (webrtc_voe.Create() != 0)
                ClientWarningManager.get().reportError("Failed creating echo canceller");

            if (webrtc_voe.Init(
                        ConfigManager.echoDelayCorrectionActiveNewEchoCancellation,
                        ConfigManager.echoSuppressionLevelNewEchoCancellation,
                        ConfigManager.noiseSuppressionActiveNewEchoCancellation,
                        ConfigManager.noiseSuppressionLevelNewEchoCancellation
                        )
                   != 0)
                ClientWarningManager.get().reportError("Failed initializing echo canceller");
        }

        public void webRTC_ConfigChanged()
        {
            // Records the request only; updateWebRTCInit does the work.
            newWebRTCInitRequired = true;
        }

        public void updateWebRTCInit()
        {
            // The flag is cleared before initializing, so a change requested while Init runs
            // raises it again.
            newWebRTCInitRequired = false;

            // Unlike initWebRTC, the noise suppression switch here follows useNoiseReduction.
            int noiseSuppressionActive = ConfigManager.useNoiseReduction ? 1 : 0;

            if (webrtc_voe.Init(
                        ConfigManager.echoDelayCorrectionActiveNewEchoCancellation,
                        ConfigManager.echoSuppressionLevelNewEchoCancellation,
                        noiseSuppressionActive,
                        ConfigManager.noiseSuppressionLevelNewEchoCancellation
                        )
                   != 0)
                ClientWarningManager.get().reportError("Failed initializing echo canceller");

            ClientWarningManager.get().reportTrace("Reinitialized WebRTC: Echo delay correction=" + ConfigManager.echoDelayCorrectionActiveNewEchoCancellation
                + " Noise suppression=" + noiseSuppressionActive + " Echo suppression level=" + ConfigManager.echoSuppressionLevelNewEchoCancellation
                + " TwoWayCommunicationEnabled=" + ConfigManager.twoWayCommunicationEnabled.ToString() + " EchoCancellingEnabled=" + ConfigManager.useNewEchoCancellation.ToString());
        }

        /// <summary>
        /// Replaces the encoder and empties the decoder cache, so every sender gets a fresh decoder
        /// on its next packet.
        /// </summary>
        private void initSpeex()
        {
            // create a new Sound compressor with a reccommended bandwith, sampling rate and frame-size
            speexCompressor = new SoundCompressor(ConfigManager.BufferSize / 2, ConfigManager.CompressionQuality);
            speexDecompressors.Clear();
        }

        /// <summary>
        /// Builds two Opus encoders with identical settings, one for chat and one for the link box
        /// stream, then empties the decoder cache.
        /// </summary>
        private void initOpus()
        {
            // Allocate Opus encode and decoder objects.
            opusCompressor = new POpusCodec.OpusEncoder(
                (POpusCodec.Enums.SamplingRate)ConfigManager.SampleRate,
                POpusCodec.Enums.Channels.Mono,
                ConfigManager.opusBitRate,
                POpusCodec.Enums.OpusApplicationType.Voip,
                POpusCodec.Enums.Delay.Delay40ms);

            opusCompressorLinkBox = new POpusCodec.OpusEncoder(
                (POpusCodec.Enums.SamplingRate)ConfigManager.SampleRate,
                POpusCodec.Enums.Channels.Mono,
                ConfigManager.opusBitRate,
                POpusCodec.Enums.OpusApplicationType.Voip,
                POpusCodec.Enums.Delay.Delay40ms);

            opusCompressor.ExpectedPacketLossPercentage = ConfigManager.opusExpectedPacketLossPercentage;
            opusCompressor.UseInbandFEC = ConfigManager.opusUseInbandFEC;
            opusCompressor.UseUnconstrainedVBR = ConfigManager.opusUseUnconstrainedVBR;
            opusCompressor.DtxEnabled = ConfigManager.opusDtxEnabled;
            opusCompressor.Complexity = ConfigManager.opusComplexity;

            // SAME FOR LINKBOX
            opusCompressorLinkBox.ExpectedPacketLossPercentage = ConfigManager.opusExpectedPacketLossPercentage;
            opusCompressorLinkBox.UseInbandFEC = ConfigManager.opusUseInbandFEC;
            opusCompressorLinkBox.UseUnconstrainedVBR = ConfigManager.opusUseUnconstrainedVBR;
            opusCompressorLinkBox.DtxEnabled = ConfigManager.opusDtxEnabled;
            opusCompressorLinkBox.Complexity = ConfigManager.opusComplexity;

            opusDecompressors.Clear();
        }

        /// <summary>
        /// Returns the sender's Speex decoder, creating and caching it on first use; the lookup
        /// ignores case, so "PC1" and "pc1" share one decoder.
        /// </summary>
        public Speex.SoundDecompressor getSpeexDecompressor(string senderId)
        {
            SoundDecompressor dec = null;

            speexDecompressors.TryGetValue(senderId, out dec);
            if (dec == null)
            {
                dec = new SoundDecompressor(ConfigManager.BufferSize / 2, ConfigManager.UseSpeexPerceptualEnhancement);
                speexDecompressors.Add(senderId, dec);
            }
            return dec;
        }

        /// <summary>
        /// Same lazy per-sender cache as getSpeexDecompressor, for mono Opus decoders at the
        /// configured sample rate.
        /// </summary>
        public POpusCodec.OpusDecoder getOpusDecompressor(string senderId)
        {
            POpusCodec.OpusDecoder dec = null;

            opusDecompressors.TryGetValue(senderId, out dec);
            if (dec == null)
            {
                dec = new POpusCodec.OpusDecoder(
                    (POpusCodec.Enums.SamplingRate)ConfigManager.SampleRate,
                    POpusCodec.Enums.Channels.Mono
                );

                opusDecompressors.Add(senderId, dec);
            }
            return dec;
        }

        /// <summary>
        /// Brings the node onto the network; it has to run once before any send or receive job is
        /// added, because it sets the job names and creates mSoundData.
        /// </summary>
        public void startNetwork()
        {
            // The WLAN settings are attempted and traced only; failing to initialize them does not
            // stop startup.
            WLan wLanServices = new WLan();
            ClientWarningManager.get().reportTrace("WLanApi initializing");
            if (wLanServices.initWLan() == 1)
            {
                ClientWarningManager.get().reportTrace("WLanApi initialized");

                if (WLAN_DisableBackgroundScan && wLanServices.setBackgroundScanEnabled(false) == 1)
                    ClientWarningManager.get().reportTrace("setBackgroundScanEnabled returned true");

                if (WLAN_EnableMultimediaStreaming && wLanServices.setStreamingMediaModeEnabled(true) == 1)
                    ClientWarningManager.get().reportTrace("setStreamingMediaModeEnabled returned true");

                if (wLanServices.GetBackgroundScanEnabled() == 0)
                    ClientWarningManager.get().reportTrace("GetBackgroundScanEnabled returned false");

                if (wLanServices.GetStreamingModeEnabled() == 1)
                    ClientWarningManager.get().reportTrace("GetStreamingModeEnabled returned true");
            }
            else
                ClientWarningManager.get().reportTrace("Could not initialize WLanApi");


            jobNameChat = "VChatChannel";
            jobNameTcpChannel = "VCTcpChannel";

            // The TCP manager has to exist before ProcessBonjourData or RequestManualConnection
            // try to connect.
            StartConnectionListener();

            // Drops any receive connections left from before and sets the content filter used for
            // received packets.
            mClientFacade.RemoveAllConnections();

            mClientFacade.SetReceiveContentFilter(227u);


            serviceData = new ServiceData();
            serviceData.mName = "VoiceConfService";
            serviceData.mContentsType = ContentsType.VOICECONF_DATA;
            // The voice service offers three compressed formats and is linked to the configured
            // broadcast address.
            serviceData.mFormatterTypeList = new FormatterType[3] {FormatterType.COMPRESSED_SPEEX, FormatterType.COMPRESSED_OPUS, FormatterType.COMPRESSED_G729};

            mServerFacade.AddTransportationLink(ConfigManager.BroadcastAddress, serviceData);

            mSoundData = new SoundData();
            mSoundData.mSender = getLocalMachineName();
            mSoundData.mSenderIsManikin = mIsManikin;
            // The first-generation link box flag mirrors whether audio routing is enabled in the
            // device configuration.
            mSoundData.mSenderIsManikinWithFirstGenLinkbox = getDeviceConfiguration().EnableAudioRoute;
            
            // the timer sends update of available channels for connected machines.
            soundStatusTimer = new System.Windows.Forms.Timer();
            soundStatusTimer.Tick += new EventHandler(soundStatusTimer_Tick);
            // Repeating the status every 5000 ms lets peers recover channel states after a lost
            // update.
            soundStatusTimer.Interval = 5000;
            soundStatusTimer.Start();

            // the timer sends update of sound quality settings for connected machines.
            mSendUpdatedSoundQualityTimer = new System.Windows.Forms.Timer();
            // Every 5000 ms the current sound quality preset is sent to connected machines through
            // the configuration manager.
            mSendUpdatedSoundQualityTimer.Interval = 5000;
            mSendUpdatedSoundQualityTimer.Tick += new System.EventHandler(sendUpdatedSoundQuality);
            mSendUpdatedSoundQualityTimer.Start();

            mClientFacade.SetLocalAddress(System.Net.IPAddress.Any);
        }

        #endregion SETUP FUNCTIONS

        /// <summary>
        /// Lazily creates the singleton; once Stop has set sDisposed it returns null instead of
        /// building a new instance.
        /// </summary>
        public static VoiceManager sGet()
        {
            if (sThis == null && sDisposed == false)
                sThis = new VoiceManager();

            return sThis;
        }

        public static bool isDisposed()
        {
            return sDisposed;
        }

        public Dictionary<string, Dictionary<string, Attendee>> getChannels()
        {
            // Returns the live dictionary, not a copy, so callers see later changes and share its
            // lock.
            return mChannels;
        }


        public string getLocalMachineName()
        {
            // Used as the sender id in every packet and as this node's attendee name.
            return HostNameInfo.GetActualComputerName();
        }

        // Sends the currently chosen preset mode, sound quality settings, to all connected
        // instructors and clients.
        private void sendUpdatedSoundQuality(Object sender, EventArgs eventArgs)
        {
            // Ticks that arrive after Stop find isDisposed true and send nothing.
            if (isDisposed() == false)
                configMngr.sendSoundQualityConfigUpdate();
        }

        private Boolean manikinPresentInChannel(string channel, out string manikinName)
        {
            // Looks for an attendee of the channel that matches a connected manikin, either by
            // sender name or by the name recorded for it in mAlteredAttendees, and returns true
            // with the lowercased attendee name for the first match. It locks mChannels and then
            // mConnectedClients; after a lock timeout it traces and returns what was found before
            // it, otherwise false with an empty name.
            manikinName = "";
            Boolean manikinPresentInChannel = false;
            try
            {
                using (TimedLock.Lock(mChannels))
                {
                    if (mChannels.Count > 0 && mChannels.ContainsKey(channel))
                    {
                        if (mChannels[channel].Keys != null)
                        {
                            foreach (KeyValuePair<string, Attendee> kvp2 in mChannels[channel])
                            {
                                string attendeeLowerCased = kvp2.Value.getName();

                                if(attendeeLowerCased != null)
                                    attendeeLowerCased = attendeeLowerCased.ToLower();

                                using (TimedLock.Lock(mConnectedClients))
                                {
                                    // Get all other connected manikins
                                    foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                                    {
                                        string clientSender = kvp.Value.clientSoundInfo.mSender;
                                        if (clientSender != null)
                                            clientSender = clientSender.ToLower();

                                        if (kvp.Value.clientSoundInfo.mSenderIsManikin)
                                        {
                                            if (attendeeLowerCased.Equals(clientSender, StringComparison.OrdinalIgnoreCase) ||
                                                ((mAlteredAttendees.ContainsKey(clientSender)) &&
                                                attendeeLowerCased.Equals(mAlteredAttendees[clientSender], StringComparison.OrdinalIgnoreCase)))
                                            {
                                                manikinPresentInChannel = true;
                                                manikinName = attendeeLowerCased;
                                                // The break leaves only the client loop; the check
                                                // below ends the attendee loop.
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (manikinPresentInChannel == true)
                                    break;
                            }
                        }
                    }
                }
            }
            catch (LockTimeoutException e)
            {
                ClientWarningManager.get().reportTrace("manikinPresentInChannel(), lock timeout" + e.Message);
            }
            if (manikinPresentInChannel == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /**
         * Removes the channelData(channel status) from the mSoundData object
         * Need it for checking on/off line status.
         * */
        public void removeChannelData(string channel)
        {
            // Drops one of this node's channels and, unless Stop is running, pushes the new list
            // to peers and republishes the mDNS record. Passing the second-generation link box
            // channel name always stops the keep-alive, even when that channel was not in the
            // list.
            if (channel == null ||
                mChannelsData == null)
            {
                return;
            }

            using (TimedLock.Lock(mChannelsData))
            {
                if (mChannelsData.ContainsKey(channel))
                {
                    mChannelsData.Remove(channel);

                    if (!stopping)
                    {
                        updateSoundStatus();

                        mDNSForVCA.get().LocalService.Channels = getSoundDataList();
                        mDNSForVCA.get().RefreshLocalService();
                    }
                }
            }

            if (channel == getLinkBox2ndGenChannelName())
                StopLinkBoxKeepAlive();
        }

        /**
         * Helper method to set a channel to online and update the sound status,
         * Need it for later when checking on the GUI for online/offline
         * */
        public void setChannelData(string channel, int status)
        {
            // Adds or updates a channel with the status cast to a byte, where 1 reads as online,
            // then always broadcasts the status and republishes the mDNS record, even if the value
            // did not change.
            using (TimedLock.Lock(mChannelsData))
            {
                if (!mChannelsData.ContainsKey(channel))
                {
                    ChannelStatus cs = new ChannelStatus();
                    cs.mName = channel;
                    cs.mStatus = (byte)status;
                    mChannelsData.Add(channel, cs);
                }
                else
                {
                    mChannelsData[channel].mStatus = (byte)status;
                }

                updateSoundStatus();

                mDNSForVCA.get().LocalService.Channels = getSoundDataList();
                mDNSForVCA.get().RefreshLocalService();
            }
        }

        /**
         * Checks on the mChanneldData list if a channel is online or offline
         * 
         * */
        public Boolean isChannelOnLine(string channel)
        {
            // A null name, an unknown channel or any status other than 1 reads as offline, and
            // processChat drops packets for such channels.
            Boolean isOnLine = false;
            using (TimedLock.Lock(mChannelsData))
            {
                if (channel != null &&
                    mChannelsData.Count > 0 &&
                    mChannelsData.ContainsKey(channel))
                    isOnLine = mChannelsData[channel].mStatus == 1;
            }

            return isOnLine;
        }

        /**
     * Helper method, a duplicate of the mSoundData.mChannelStatus list.
     * */
        public ChannelStatus[] getSoundDataList()
        {
            // Copies the statuses into a new array, in dictionary order, so callers can iterate
            // while the dictionary changes; a lock timeout yields an empty array.
            try
            {
                using (TimedLock.Lock(mChannelsData))
                {
                    Dictionary<string, ChannelStatus>.ValueCollection soundDataList_t = mChannelsData.Values;
                    ChannelStatus[] ret = new ChannelStatus[soundDataList_t.Count];
                    soundDataList_t.CopyTo(ret, 0);

                    return ret;
                }
            }
            catch (LockTimeoutException e)
            {
                ClientWarningManager.get().reportTrace("getSoundDataList(), lock timeout" + e.Message);
            }
            return new ChannelStatus[0];
        }

        /// <summary>
        /// Builds the receiver list for outgoing voice: the active channel name first, then that
        /// channel's attendee keys. With active channel "ch1" holding "a" and "b" it returns
        /// ["ch1", "a", "b"]; with no active channel it returns a one-element array holding null.
        /// </summary>
        public string[] getSendList()
        {
            ArrayList mSendList = new ArrayList();
            using (TimedLock.Lock(mChannels))
            {
                // First handle the active channel if there is one and it 
                // has any listeners
                if (mActiveChannel != null
                && mChannels.Count > 0
                && mChannels.ContainsKey(mActiveChannel)
                && mChannels[mActiveChannel].Keys != null)
                {
                    mSendList.AddRange(mChannels[mActiveChannel].Keys);
                }
            }
            string[] ret = new string[mSendList.Count + 1];
            ret[0] = mActiveChannel;
            mSendList.CopyTo(ret, 1);

            return ret;
        }

        public void setActiveChannel(string name)
        {
            // Only the name changes; the channel type is set separately through
            // setCurrentChannelType.
            mActiveChannel = name;
        }

        /**
         * Helper method to find which channel an attendee, i.e. instructor or manikin, belongs to.
         * */
        public Attendee getAttendee(string name)
        {
            // Returns the attendee with that key from the first channel holding it, in dictionary
            // order, or null when no channel has it.
            using (TimedLock.Lock(mChannels))
            {
                // loops all channels
                foreach (Dictionary<string, Attendee> it in mChannels.Values)
                {
                    Attendee att = null;
                    // if a given attendee is within in a channel return the attendee
                    if (it.TryGetValue(name, out att))
                    {
                        return att;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the manikin attendees within a channel.
        /// </summary>
        /// <param name="channelName">channel name</param>
        /// <returns>list of manikins within a channel</returns>
        public List<Attendee> getManikinAttendeeList(string channelName)
        {
            // The type is compared case-sensitively with "Manikin"; an unknown channel gives an
            // empty list.
            List<Attendee> manikList = new List<Attendee>();
            using (TimedLock.Lock(mChannels))
            {
                Dictionary<string, Attendee> chAttendee = null;
                if (mChannels.TryGetValue(channelName, out chAttendee))
                {
                    foreach (Attendee att in chAttendee.Values)
                    {
                        if (att.getType() == "Manikin")
                        {
                            manikList.Add(att);
                        }
                    }
                }
            }
            return manikList;
        }

        public String getActiveChannel()
        {
            return mActiveChannel;
        }

        public void setCurrentChannelType(ChannelType channelType)
        {
            mChannelType = channelType;
        }

        public ChannelType getCurrentChannelType()
        {
            return mChannelType;
        }

        public void setShouldSendWhenNotSpeaking(Boolean shouldSend)
        {
            shouldSendWhenNotSpeaking = shouldSend;
        }

        public Boolean getShouldSendWhenNotSpeaking()
        {
            // True only when the active channel type is LINKBOX and the flag is set, so the flag
            // has no effect in other channel types.
            return getCurrentChannelType() == ChannelType.LINKBOX && shouldSendWhenNotSpeaking == true;
        }

        /**
         * Used when attended a manikin or instructor connects.
         * */
        public void setInstructorConnectionDelegate(DisplayNewConnectionsCallback callback)
        {
            displayInstructorConnections = callback;
        }

        /**
         * Used when receiving channel updates on a attended manikin, lets the ccb know
         * that a manikin has updated a channel
         * */
        public void setManikinConnectionDelegate(DisplayNewConnectionsCallback callback)
        {
            displayManikinConnections = callback;
        }

        /**
         * Used when a instructor has disconnected or connected the manikin, and the ccb
         * is suppose to lose/restore its connection, which is also the reason the ccb has
         * to have a chat and tcp connection with ALL instructors.
         * 
         * The setter is also used a VCA was accepted within a channel.
         * */
        public void setChannelUpdateDelegate(DisplayNewConnectionsCallback callback)
        {
            displayChannelUpdate = callback;
        }

        public void setGuiUpdateDelegate(DisplayNewConnectionsCallback callback)
        {
            updateGui = callback;
        }

        public void setLinkBoxPacketReceivedDelegate(LinkBoxPacketReceivedCallBack callback)
        {
            linkBoxPacketReceived = callback;
        }

        public void setReEvaluateBonjourDataDelegate(ReEvaluateBonjourData callback)
        {
            reEvaluateBonjourData = callback;
        }


        public void addChannel(String name, Dictionary<string, Attendee> attendees)
        {
            // A new channel stores the passed dictionary itself; an existing channel keeps its
            // dictionary instance, cleared and refilled, so references already handed out by
            // getChannels see the new attendees.
            using (TimedLock.Lock(mChannels))
            {
                if (!mChannels.ContainsKey(name))
                {
                    mChannels.Add(name, attendees);
                }
                else
                {
                    Dictionary<string, Attendee> tmp = mChannels[name];
                    tmp.Clear();
                    foreach (KeyValuePair<string, Attendee> kvp in attendees)
                    {
                        tmp.Add(kvp.Key, kvp.Value);
                    }
                }
            }
        }

        // Removes a private channel from the channel dictionary and releases the channel number
        public void removePrivateChannel(string name, int channelNumber)
        {
            // The channel number is released and the channel status removed even when the channel
            // is not in mChannels.
            using (TimedLock.Lock(mChannels))
            {
                if (mChannels.ContainsKey(name))
                {
                    mChannels.Remove(name);
                }
            }
            ReleaseChannelNumber(channelNumber);
            removeChannelData(name);
        }

        public void removeChannelAttendee(string channel, string attendee)
        {
            // Unknown channels and attendees are ignored; the channel itself stays even when its
            // last attendee leaves.
            using (TimedLock.Lock(mChannels))
            {
                if (mChannels.ContainsKey(channel))
                {
                    Dictionary<string, Attendee> att = mChannels[channel];
                    if (att.ContainsKey(attendee))
                    {
                        att.Remove(attendee);
                    }
                }
            }
        }

        // Returns true if an update happened in the channel private dictionary
        public Boolean updateChannelAttendee(string channel, string attendee, int status, string type, string address, string calledBy)
        {
            // Adds the attendee, name lowercased, to an existing channel, or updates status and IP
            // when the status differs. Returns true in those two cases and false when the channel
            // is unknown or the status is unchanged, so a new IP with an unchanged status is not
            // recorded.
            Boolean updated = false;

            using (TimedLock.Lock(mChannels))
            {
                if (mChannels.ContainsKey(channel))
                {
                    Dictionary<string, Attendee> att = mChannels[channel];
                    Attendee cA = null;

                    if (attendee != null)
                        attendee = attendee.ToLower();

                    if (!att.ContainsKey(attendee))
                    {
                        cA = new Attendee(attendee, status, type, address);
                    }
                    else if (att[attendee].getStatus() != status)
                    {
                        cA = att[attendee];
                        cA.setStatus(status);
                        cA.setIP(address);
                        att[attendee] = cA;
                    }
                    // every time an attendee is added, from either chat, tcp or instructor status messages, we want to display the connections.
                    if (cA != null)
                    {
                        if (ConfigManager.logSignalling)
                        {
                            ClientWarningManager.get().reportTrace(string.Format(__Function() + " attendees updated: attendee: " + attendee + " status: " + status + " address: " + address + " called by: " + calledBy));
                        }
                        att[attendee] = cA;
                        return true;
                    }
                }
            }
            return updated;
        }

        public Dictionary<string, ClientInfo> getAliveInstructors()
        {
            // All non-manikin peers whatever their connection state, copied into a new dictionary.
            Dictionary<string, ClientInfo> aliveList = new Dictionary<string, ClientInfo>(StringComparer.OrdinalIgnoreCase);
            using (TimedLock.Lock(mConnectedClients))
            {
                foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                {
                    if (!kvp.Value.clientSoundInfo.mSenderIsManikin)
                        aliveList.Add(kvp.Key, kvp.Value);
                }
            }
            return aliveList;
        }

        public Dictionary<string, ClientInfo> getAliveRemoteLinkBoxInstructors()
        {
            // Returns at most one entry, because the loop stops at the first non-manikin peer
            // reporting a second-generation link box; getAliveARInstructors and
            // getAliveVirtualManikinInstructors do the same for their flags.
            Dictionary<string, ClientInfo> aliveList = new Dictionary<string, ClientInfo>(StringComparer.OrdinalIgnoreCase);
            using (TimedLock.Lock(mConnectedClients))
            {
                foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                {
                    if (kvp.Value.clientSoundInfo.mSenderIsManikinWithSecondGenLinkbox && !kvp.Value.clientSoundInfo.mSenderIsManikin)
                    {
                        aliveList.Add(kvp.Key, kvp.Value);
                        break;
                    }
                }
            }
            return aliveList;
        }

        public Dictionary<string, ClientInfo> getAliveARInstructors()
        {
            Dictionary<string, ClientInfo> aliveList = new Dictionary<string, ClientInfo>(StringComparer.OrdinalIgnoreCase);
            using (TimedLock.Lock(mConnectedClients))
            {
                foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                {
                    if (kvp.Value.clientSoundInfo.mSenderIsManikinWithFirstGenLinkbox && !kvp.Value.clientSoundInfo.mSenderIsManikin)
                    {
                        aliveList.Add(kvp.Key, kvp.Value);
                        break;
                    }
                }
            }
            return aliveList;
        }
        public Dictionary<string, ClientInfo> getAliveVirtualManikinInstructors()
        {
            Dictionary<string, ClientInfo> aliveList = new Dictionary<string, ClientInfo>(StringComparer.OrdinalIgnoreCase);
            using (TimedLock.Lock(mConnectedClients))
            {
                foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                {
                    if (kvp.Value.clientSoundInfo.mSenderIsVirtualManikin && !kvp.Value.clientSoundInfo.mSenderIsManikin)
                    {
                        aliveList.Add(kvp.Key, kvp.Value);
                        break;
                    }
                }
            }
            return aliveList;
        }

        public Dictionary<string, ClientInfo> getAliveManikins()
        {
            // All manikin peers whatever their connection state, each traced when signalling logs
            // are on.
            Dictionary<string, ClientInfo> aliveList = new Dictionary<string, ClientInfo>(StringComparer.OrdinalIgnoreCase);
            using (TimedLock.Lock(mConnectedClients))
            {
                foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                {
                    if (kvp.Value.clientSoundInfo.mSenderIsManikin)
                    {
                        if (ConfigManager.logSignalling)
                        {
                            ClientWarningManager.get().reportTrace(__Function() + " add: " + kvp.Value.clientSoundInfo.mSender);
                        }
                        aliveList.Add(kvp.Key, kvp.Value);
                    }
                }
            }
            return aliveList;
        }

        public ArrayList getConnectedClients()
        {
            // Unlike the other getters, this returns the key and value pairs of connected peers,
            // not just their keys.
            ArrayList ret = new ArrayList();
            using (TimedLock.Lock(mConnectedClients))
            {
                foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                {
                    if (kvp.Value.connectionStatus == ConnectionStatus.CONNECTED)
                        ret.Add(kvp);
                }
            }
            return ret;
        }

        public ArrayList getConnectedInstructors()
        {
            ArrayList ret = new ArrayList();
            using (TimedLock.Lock(mConnectedClients))
            {
                foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                {
                    if (!kvp.Value.clientSoundInfo.mSenderIsManikin && kvp.Value.connectionStatus == ConnectionStatus.CONNECTED)
                        ret.Add(kvp.Key);
                }
            }
            return ret;
        }

        public ArrayList getConnectedARInstructors()
        {
            ArrayList ret = new ArrayList();
            using (TimedLock.Lock(mConnectedClients))
            {
                foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                {
                    // A peer counts here when it reports either a first-generation link box or a
                    // virtual manikin, without checking whether it is a manikin itself.
                    if (kvp.Value.clientSoundInfo.mSenderIsManikinWithFirstGenLinkbox || kvp.Value.clientSoundInfo.mSenderIsVirtualManikin)
                    {
                        if (kvp.Value.connectionStatus == ConnectionStatus.CONNECTED)
                            ret.Add(kvp.Key);
                    }
                }
            }
            return ret;
        }

        public ArrayList getConnectedManikins()
        {
            ArrayList ret = new ArrayList();
            using (TimedLock.Lock(mConnectedClients))
            {
                foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                {
                    if (kvp.Value.clientSoundInfo.mSenderIsManikin && kvp.Value.connectionStatus == ConnectionStatus.CONNECTED)
                        ret.Add(kvp.Key);
                }
            }
            return ret;
        }

        public void removeConnectedManikins()
        {
            // Collects the addresses under the lock and closes TCP connections after releasing it.
            // Each address gets up to two close attempts, the second only when the first
            // succeeded, and each outcome is traced when audio routing logs are on.
            ArrayList ips = new ArrayList();
            using (TimedLock.Lock(mConnectedClients))
            {
                foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                {
                    if (kvp.Value.clientSoundInfo.mSenderIsManikin && kvp.Value.connectionStatus == ConnectionStatus.CONNECTED)
                        ips.Add(kvp.Value.ipAddress);
                }
            }

            foreach (string ipa in ips)
            {
                if (mTcpManager.CloseClientIP(ipa))
                {
                    if (ConfigManager.logAudioRouting)
                        ClientWarningManager.get().reportTrace(string.Format("Closing 1st connection to manikin IP {0} success", ipa));

                    if (mTcpManager.CloseClientIP(ipa))
                    {
                        if (ConfigManager.logAudioRouting)
                            ClientWarningManager.get().reportTrace(string.Format("Closing 2nd connection to manikin IP {0} success", ipa));
                    }
                    else if (ConfigManager.logAudioRouting)
                        ClientWarningManager.get().reportTrace(string.Format("Closing 2nd connection to manikin IP {0} failed", ipa));
                }
                else if (ConfigManager.logAudioRouting)
                    ClientWarningManager.get().reportTrace(string.Format("Closing 1st connection to manikin IP {0} failed", ipa));
            }
        }

        public void addSendJob(string adr, Boolean isLinkBox)
        {
            // Picks the job by address scheme: "tcp" gives the TCP chat job, "udp" gives the link
            // box job when isLinkBox is set and the UDP chat job otherwise, and other schemes do
            // nothing. Only the link box job passes true as the last argument to AddSendJob.
            if (mServerFacade == null)
                return;

            if (adr.ToLower().StartsWith("tcp"))
            {
                Trace(ConfigManager.logSignalling, string.Format("addSendJob tcp: " + adr));
                mVoiceSendJobChatTCP = mServerFacade.AddSendJob(jobNameChat, adr, null, null, 0, false, -1, false, serviceData, false);
            }
            else if (adr.ToLower().StartsWith("udp") & isLinkBox)
            {
                Trace(ConfigManager.logSignalling, string.Format("addSendJob udp Link Box: " + adr));
                mVoiceSendJobLinkBoxUDP = mServerFacade.AddSendJob(JobNameLinkBoxChat, adr, null, null, 0, false, -1, false, serviceData, true);
            }
            else if (adr.ToLower().StartsWith("udp"))
            {
                Trace(ConfigManager.logSignalling, string.Format("addSendJob udp: " + adr));
                mVoiceSendJobChatUDP = mServerFacade.AddSendJob(jobNameChat, adr, null, null, 0, false, -1, false, serviceData, false);
            }
        }

        public void AddReceiverJob(string addr, Boolean isLinkBoxJob)
        {
            // Registers a receive job whose packets go to processChat; link box jobs use the fixed
            // link box job name and the chat jobs use jobNameChat.
            Trace(ConfigManager.logSignalling, string.Format("AddReceiverJob " + addr));
            if (mClientFacade == null)
                return;

            mClientFacade.AddReceiveJob(addr, isLinkBoxJob ? JobNameLinkBoxChat : jobNameChat, processChat, false, IPAddress.Any, 0, isLinkBoxJob);
        }

        private void AddTcpConnection(string addr, string remoteName)
        {
            // Skips a null address and a peer whose name equals the local machine name, compared
            // case-sensitively; everything else connects to port 9898 at that address.
            if (addr != null && remoteName != getLocalMachineName())
            {
                Uri uri = new Uri("tcp://" + addr + ":9898");
                mTcpManager.Connect(uri);
            }
        }

        public void StartConnectionListener()
        {
            // Listens on every local address at the fixed port 9898, routes incoming packets to
            // processTcpPackets, and hands the manager to the configuration manager so it can send
            // configuration packets on the same connections.
            string connectionAddress = "tcp://" + IPAddress.Any.ToString() + ":9898";

            mTcpManager = new TcpManager(processTcpPackets);

            mTcpManager.StartSetupSocket(new Uri(connectionAddress));
            mTcpManager.ConnectionAdded += OnConnectionAdded;
            mTcpManager.ConnectionLost += OnConnectionLost;
            mTcpManager.ConnectionFailed += mTcpManager_ConnectionFailed;

            configMngr.registerTcpManager(mTcpManager);
        }

        void mTcpManager_ConnectionFailed(string ip)
        {
            // A failed connect marks the peers at that address disconnected, which removes them
            // from mConnectedClients.
            Trace(true, "Failed connecting to client. Diconnecting from IP: " + ip);
            updatedClientStatus(ip, ConnectionStatus.DISCONNECTED);
        }

        void OnConnectionAdded(string ip)
        {
            // Waits 500 ms on the thread that raised the event before adding the address to the
            // wanted list and marking the peers at that address connected.
            System.Threading.Thread.Sleep(500);
            Trace(true, "Connection to client succeeded. IP: " + ip);
            AddWantedClient(ip);
            if (ConfigManager.logSignalling)
            {
                ClientWarningManager.get().reportTrace(__Function() + " IP: " + ip + " CONNECTED");
            }
            updatedClientStatus(ip, ConnectionStatus.CONNECTED);
            if (ConfigManager.logSignalling)
            {
                dumpConnectionStatusInfo();
            }
        }

        void OnConnectionLost(string ip)
        {
            Trace(true, "Connection to client was lost. IP: " + ip);
            if (ConfigManager.logSignalling)
            {
                ClientWarningManager.get().reportTrace(__Function() + " IP: " + ip + " DISCONNECTED");
            }
            // Marks the peers at that address disconnected, which removes the first of them from
            // mConnectedClients and informs the interface.
            updatedClientStatus(ip, ConnectionStatus.DISCONNECTED);
            if (ConfigManager.logSignalling)
            {
                dumpConnectionStatusInfo();
            }
        }

        public void forceDisplayManikinConnections()
        {
            // Lets outside code refresh the manikin list on demand, tracing whether the callback
            // was set.
            if (displayManikinConnections != null)
            {
                displayManikinConnections();
                ClientWarningManager.get().reportTrace("forceDisplayManikinConnections: displayManikinConnections performed");
            }
            else
            {
                ClientWarningManager.get().reportTrace("forceDisplayManikinConnections: displayManikinConnections was Null !!");
            }
        }

        public void dumpConnectionStatusInfo()
        {
            ClientWarningManager.get().reportTrace("-------------------------Connection Status Dump start----------------------------");
            // Writes peers and their channels, TCP client sockets, connected manikins and UDP job
            // counters to the trace log, all while holding the mConnectedClients lock.
            using (TimedLock.Lock(mConnectedClients))
            {
                foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                {
                    ClientWarningManager.get().reportTrace("ClientInfo:");
                    ClientWarningManager.get().reportTrace("Key: " + kvp.Key + " ipadress: " + kvp.Value.ipAddress + " connectionStatus " + kvp.Value.connectionStatus.ToString() + " sender: " + kvp.Value.clientSoundInfo.mSender + " isManikin: " + kvp.Value.clientSoundInfo.mSenderIsManikin.ToString());
                    if (kvp.Value.clientSoundInfo != null && kvp.Value.clientSoundInfo.mChannelStatus != null)
                    {
                        foreach (ChannelStatus c in kvp.Value.clientSoundInfo.mChannelStatus)
                        {
                            ClientWarningManager.get().reportTrace("channel name: " + c.mName + " channel status: " + c.mStatus);
                        }
                    }
                }

                ClientWarningManager.get().reportTrace("Tcp connection status: Connected = " + mTcpManager.IsConnected() + " ready to receive = " + mTcpManager.IsReadyToReceive() + " ready to send = " + mTcpManager.IsReadyToSend());
                ClientWarningManager.get().reportTrace("TCP Clients:");

                foreach (var client in mTcpManager.getClientList())
                {
                    ClientWarningManager.get().reportTrace("Socket remote endpoint: " + client.GetSocket().RemoteEndPoint.ToString() + " local endpoint: " + client.GetSocket().LocalEndPoint.ToString() + " Connected = " + client.GetSocket().Connected + " received " + client.GetReceiveCounter());
                }

                ClientWarningManager.get().reportTrace("Connected manikins: ");
                foreach (string manikin in getConnectedManikins())
                {
                    ClientWarningManager.get().reportTrace(manikin);
                }

                if (mVoiceSendJobChatUDP != null)
                    ClientWarningManager.get().reportTrace("Udp Send connection status: No of jobs = " + mVoiceSendJobChatUDP.GetJobData().mJobsTotalCounter + " name = " + mVoiceSendJobChatUDP.GetJobData().mName + " sent = " + mVoiceSendJobChatUDP.GetJobData().mSendTotalCounter + " received = " + mVoiceSendJobChatUDP.GetJobData().mReceiveTotalCounter);

                DataTransmitJob clientJob = mClientFacade.GetJob(jobNameChat);
                if (clientJob != null)
                    ClientWarningManager.get().reportTrace("Udp Receive connection status: No of jobs = " + clientJob.GetJobData().mJobsTotalCounter + " name = " + clientJob.GetJobData().mName + " sent = " + clientJob.GetJobData().mSendTotalCounter + " received = " + clientJob.GetJobData().mReceiveTotalCounter + " errors = " + clientJob.GetTotalReceiveErrorCount());
            }
            ClientWarningManager.get().reportTrace("============================Connection Status Dump end============================");
        }

        /**
         * Used by a CCB receiving an InstructorVoice G2 Linkbox AUDIO_ROUTING stream destined for its HLAA Manikin mate
         * from a ANY HLAA Instructor.
         */
        public void enableLinkBoxUDPConnection(VoiceConfTypes.Attendee attendee)
        {
            // Registers the attendee as a CONNECTING link box peer when its name is unknown, then
            // marks the peers at its IP connected; with directed UDP that creates the link box
            // send and receive jobs.
            using (TimedLock.Lock(mConnectedClients))
            {
                if (!mConnectedClients.ContainsKey(attendee.getName()))
                {
                    ClientInfo clientInfo = new ClientInfo();
                    clientInfo.connectionStatus = ConnectionStatus.CONNECTING;
                    clientInfo.ipAddress = attendee.getIP();
                    clientInfo.clientSoundInfo = new SoundData();
                    clientInfo.clientSoundInfo.mSender = attendee.getName();
                    clientInfo.clientSoundInfo.mSenderIsManikin = attendee.getType().Equals("Manikin", StringComparison.OrdinalIgnoreCase);
                    clientInfo.isLinkBox = true;
                    mConnectedClients.Add(attendee.getName(), clientInfo);
                }
            }
                    
            updatedClientStatus(attendee.getIP(), ConnectionStatus.CONNECTED);
        }

        
        /**
         * Used by a CCB receiving an InstructorVoice G2 Linkbox AUDIO_ROUTING stream destined for its HLAA Manikin mate
         * from a ANY HLAA Instructor that has stopped sending the stream.
         */
        public void disableLinkBoxUDPConnection(string attendeeName)
        {
            // Drops the entry without any status change or interface callback.
            using (TimedLock.Lock(mConnectedClients))
            {
                if (mConnectedClients.ContainsKey(attendeeName))
                {
                    mConnectedClients.Remove(attendeeName);
                }
            }
        }

        /// <summary>
        /// Applies a new connection state to the first peer at this IP whose state differs, deletes
        /// it on DISCONNECTED, and adds directed UDP jobs on CONNECTED. Interface callbacks and
        /// configuration notices follow once the lock is released. Returns true for a manikin or
        /// instructor change, but not for a link box change.
        /// </summary>
        private Boolean updatedClientStatus(String ip, ConnectionStatus newStatus)
        {
            if (ip == null ||
                mConnectedClients == null)
            {
                return false;
            }

            Boolean manikinUpdateFlag = false;
            Boolean instructorUpdateFlag = false;
            Boolean manikinLinkBoxUpdateFlag = false;

            using (TimedLock.Lock(mConnectedClients))
            {
                foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                {
                    if (kvp.Value.ipAddress == ip &&
                        kvp.Value.connectionStatus != newStatus)
                    {
                        kvp.Value.connectionStatus = newStatus;

                        if (kvp.Value.clientSoundInfo.mSenderIsManikin)
                            manikinUpdateFlag = true;
                        else
                        {
                            if (kvp.Value.isLinkBox)
                                manikinLinkBoxUpdateFlag = true;
                            else
                                instructorUpdateFlag = true;
                        }

                        if (newStatus == ConnectionStatus.DISCONNECTED)
                        {
                            ClientWarningManager.get().reportTrace("Removing disconnected client: " + kvp.Key + " ip: " + kvp.Value.ipAddress);
                            // The removal is followed by the break below, so the enumeration never
                            // resumes over the changed dictionary; evaluating discovery data again
                            // lets a disconnected peer be picked up when it reappears.
                            mConnectedClients.Remove(kvp.Key);

                            // Since disconnected client might initiate a new connect recalculate bonjour data for new state
                            reEvaluateBonjourData();
                        }

                        if (newStatus == ConnectionStatus.CONNECTED)
                        {
                            // Directed UDP gives each connected peer its own send and receive jobs
                            // to its IP address.
                            if (useDirectedUDP)
                            {
                                ClientWarningManager.get().reportTrace("Add Directed UDP Send Receive client: " + kvp.Key + " ip: " + kvp.Value.ipAddress);
                                addUdpSendReceiveAddr(kvp.Value.ipAddress, kvp.Value.isLinkBox);
                            }
                        }
                        break;
                    }
                }
            }

            if (manikinUpdateFlag)
            {
                if (displayManikinConnections != null)
                    displayManikinConnections();

                configMngr.manikinStateChanged(newStatus);
            }

            if (manikinLinkBoxUpdateFlag)
            {
                if (displayManikinConnections != null)
                    displayManikinConnections();

                configMngr.manikinStateChanged(newStatus);
            }

            if (instructorUpdateFlag)
            {
                if (displayInstructorConnections != null)
                    displayInstructorConnections();

                configMngr.instructorStateChanged(newStatus);

                // For an instructor, the UDP target built from its IP and audioUdpPort is removed
                // from the chat send job.
                if (newStatus == ConnectionStatus.DISCONNECTED)
                {
                    string to = "udp://" + ip + audioUdpPort;
                    mServerFacade.DeleteFromSendJob(jobNameChat, to);
                }
            }

            return manikinUpdateFlag | instructorUpdateFlag;
        }

        public void addUdpSendReceiveAddr(string ipAddress, Boolean isLinkBox)
        {
            String to = "udp://" + ipAddress + (isLinkBox ? linkBoxAudioUdpPort : audioUdpPort);
            Trace(true, "Adding send and receive jobs to: " + to + " isLinkBox: " + isLinkBox);
            addSendJob(to, isLinkBox);
            AddReceiverJob(to, isLinkBox);
        }

        public void RequestManualConnection(string ip, Action<string, string> created)
        {
            // Connects over TCP and installs a one-shot resolver: the first TCP packet from that
            // exact address reports its sender name and address to created and then clears the
            // resolver. A second call before that replaces the pending resolver.
            if (created == null) throw new ArgumentException("created");
            AddTcpConnection(ip, "MANUAL");
            resolveNameForIp = (string hostname, string ipresolve) =>
            {
                if (ip == ipresolve)
                {
                    resolveNameForIp = null;
                    if (created != null) created(hostname, ipresolve);
                }
            };
        }

        private void processTcpPackets(Byte[] aData, EndPoint aLocalEndPoint, EndPoint aRemoteEndPoint)
        {
            // Handles every TCP packet: voice-conference data refreshes peer flags, may create a
            // two-person channel, and updates channel membership, while configuration data goes to
            // the configuration manager.
            DataPacket recvDataPacket = DataSerialization.DeserializePacket(aData);
            if (null == recvDataPacket)
                return;

            Byte[] tmp = recvDataPacket.mContentsData.GetBinary();

            SoundData recvMsg = null;
            // Configuration packets and packets without a body are never decoded as sound data, so
            // recvMsg stays null for them.
            if (tmp != null && tmp.Length != 0 && recvDataPacket.mContentsData.mType != ContentsType.CONFIGURATION_DATA)
                recvMsg = DataSerialization.DeserializeSoundData(tmp);

            string ret_t = aRemoteEndPoint.ToString();
            if (ret_t.IndexOf(":") > 0)
                ret_t = ret_t.Substring(0, ret_t.IndexOf(":"));

            recvDataPacket.mSenderIp = ret_t;

            if (resolveNameForIp != null)
                resolveNameForIp(recvDataPacket.mSenderId, recvDataPacket.mSenderIp);

            if (recvDataPacket.mContentsData.mType == ContentsType.VOICECONF_DATA)
            {
                if (recvMsg != null)
                {
                    // A known sender only refreshes its link box and virtual manikin flags; an
                    // unknown instructor is put on the connect-back list and discovery data is
                    // evaluated again.
                    using (TimedLock.Lock(mConnectedClients))
                    {
                        if (mConnectedClients.ContainsKey(recvDataPacket.mSenderId))
                        {
                            mConnectedClients[recvDataPacket.mSenderId].clientSoundInfo.mSenderIsManikinWithFirstGenLinkbox = recvMsg.mSenderIsManikinWithFirstGenLinkbox;
                            mConnectedClients[recvDataPacket.mSenderId].clientSoundInfo.mSenderIsManikinWithSecondGenLinkbox = recvMsg.mSenderIsManikinWithSecondGenLinkbox;
                            mConnectedClients[recvDataPacket.mSenderId].clientSoundInfo.mSenderIsVirtualManikin = recvMsg.mSenderIsVirtualManikin;
                        }
                        else if (!recvMsg.mSenderIsManikin)
                        {
                            ClientWarningManager.get().reportTrace("processTcpPackets: Adding to ConnectBackList, senderID: " + recvDataPacket.mSenderId + " senderIp: " + recvDataPacket.mSenderIp);
                            AddToConnectBackList(recvDataPacket.mSenderId, recvDataPacket.mSenderIp);
                            reEvaluateBonjourData();
                        }
                    }
                }

                // Receivers follow the layout written by establishChannelConnection: channel name,
                // target attendee, sender IP. The channel is only created here when the target
                // names this machine, alone or with one of the manikin channel suffixes.
                if (recvMsg != null && recvDataPacket.mContentsData.mReceivers != null && recvDataPacket.mContentsData.mReceivers.Length >= 3
                    && recvDataPacket.mContentsData.mReceivers[1] != null)
                {
                    string senderChatChannelName = recvDataPacket.mContentsData.mReceivers[1].ToLower();
                    string senderChatChannelNameManikinWithFirstGenLinkbox = localMachineName.ToLower() + ConfigManager.manikinChWithFirstGenLinkboxString.ToLower();
                    string senderChatChannelNameManikinWithSecondGenLinkbox = localMachineName.ToLower() + ConfigManager.manikinChWithSecondGenLinkboxString.ToLower();
                    string senderChatChannelNameVirtualManikin = localMachineName.ToLower() + ConfigManager.manikinChWithVirtualString.ToLower();

                    if (senderChatChannelName.Equals(localMachineName, StringComparison.OrdinalIgnoreCase)
                        || senderChatChannelNameManikinWithFirstGenLinkbox.Equals(senderChatChannelName, StringComparison.OrdinalIgnoreCase)
                        || senderChatChannelNameManikinWithSecondGenLinkbox.Equals(senderChatChannelName, StringComparison.OrdinalIgnoreCase)
                        || senderChatChannelNameVirtualManikin.Equals(senderChatChannelName, StringComparison.OrdinalIgnoreCase))
                    {
                        string chatChannelName = recvDataPacket.mContentsData.mReceivers[0];

                        // The channel gets exactly two attendees, the sender and this node, both
                        // with status 0; addChannel replaces any earlier attendees of that
                        // channel.
                        Dictionary<string, Attendee> attendees = new Dictionary<string, Attendee>(StringComparer.OrdinalIgnoreCase);
                        Attendee senderAtt = new Attendee(recvDataPacket.mSenderId, 0, (recvMsg.mSenderIsManikin ? "Manikin" : "Instructor"), ret_t);
                        Attendee localAtt = new Attendee(localMachineName, 0, (mIsManikin ? "Manikin" : "Instructor"), configMngr.getLocalIpAddress());

                        attendees.Add(recvDataPacket.mSenderId, senderAtt);
                        attendees.Add(localMachineName, localAtt);
                        addChannel(chatChannelName, attendees);

                        if (ConfigManager.logSignalling)
                        {
                            ClientWarningManager.get().reportTrace(string.Format("processTcpPackets Ch: {0} added SenderId: {1} : {2}", chatChannelName, recvDataPacket.mSenderId, mIsManikin ? "Manikin" : "Instructor"));
                        }
                        if (displayChannelUpdate != null)
                        {
                            if (ConfigManager.logSignalling)
                            {
                                ClientWarningManager.get().reportTrace("processTcpPackets calling displayChannelUpdate.Invoke");
                            }
                            displayChannelUpdate();
                        }
                    }
                }

                if (recvMsg != null)
                {
                    if (ConfigManager.logSignalling && recvMsg.mChannelStatus != null && recvMsg.mChannelStatus.Length > 0)
                    {
                        foreach (var cs in recvMsg.mChannelStatus)
                        {
                            ClientWarningManager.get().reportTrace(string.Format("processTcpPackets: ChannelStatus: Name:{0} Status:{1}", cs.mName, cs.mStatus));
                        }
                    }
                    // Any manikin or link box flag makes the sender count as "Manikin" for channel
                    // bookkeeping.
                    checkChannelInformation(recvMsg.mSender, recvDataPacket.mSenderIp, (recvMsg.mSenderIsManikin || recvMsg.mSenderIsManikinWithFirstGenLinkbox || recvMsg.mSenderIsManikinWithSecondGenLinkbox || recvMsg.mSenderIsVirtualManikin) ? "Manikin" : "Instructor", recvMsg.mChannelStatus, "processTcpPackets()");
                }
            }
            else if (recvDataPacket.mContentsData.mType == ContentsType.CONFIGURATION_DATA)
                configMngr.handleConfigParams(recvDataPacket);
        }

        /// <summary>
        /// Sends this node's SoundData with receivers set to channel name, attendee and local IP;
        /// processTcpPackets on the other machine creates the channel when the attendee names that
        /// machine.
        /// </summary>
        public void establishChannelConnection(string channelName, string attendee)
        {
            if (mTcpManager != null)
            {
                ContentsData data = new ContentsData();
                data.mType = ContentsType.VOICECONF_DATA;
                data.mLayoutKind = NetDataLib.LayoutKind.DIRECTED;
                data.mFormatterVersion = "";
                data.mReceivers = new string[] { channelName, attendee, configMngr.getLocalIpAddress() };

                mSoundData.mChannelStatus = getSoundDataList();

                data.SetBinary(DataSerialization.SerializeSoundData(mSoundData));

                DataPacket dataPacket = new DataPacket();
                dataPacket.mSenderId = getLocalMachineName();
                dataPacket.mContentsData = data;

                mTcpManager.SendDataPacket(dataPacket);
            }
        }

        /** 
         * Sends a tcp packet over all TCP communication stream connections, 
         * regarding what sound channels that are mute or unmute.
         * 
         * Is the core method in this class that updates the GUI on connections
         * */
        public void updateSoundStatus()
        {
            // Sends this node's SoundData over the TCP connections with no receivers set; peers
            // read the channel statuses from it in processTcpPackets.
            if (mTcpManager != null)
            {
                ContentsData data = new ContentsData();
                data.mType = ContentsType.VOICECONF_DATA;
                data.mLayoutKind = NetDataLib.LayoutKind.DIRECTED;
                data.mFormatterVersion = "";
                // Without mSoundData the packet goes out with no body, and receivers then skip the
                // sound data handling in processTcpPackets.
                if (mSoundData != null)
                {
                    mSoundData.mChannelStatus = getSoundDataList();
                    data.SetBinary(DataSerialization.SerializeSoundData(mSoundData));
                }


                DataPacket dataPacket = new DataPacket();
                dataPacket.mSenderId = getLocalMachineName();
                dataPacket.mContentsData = data;

                mTcpManager.SendDataPacket(dataPacket);
            }
        }

        /** 
         * Used by the timer to notify state changes in sound channels
         * */
        private void soundStatusTimer_Tick(Object sender, EventArgs e)
        {
            // this code updates the lost and restored connection status, which will be sent by tcp packet
            updateSoundStatus();
        }

        /**
         * Manual adressing
         * */
        public void ConnectManually(String ipAddress, Boolean connectBack)
        {
            // Does not connect by itself: it adds or removes a connect-back entry for the address
            // in the local mDNS record and republishes it, with the current channel list.
            // Exceptions are traced and not rethrown.
            Trace(ConfigManager.logSignalling, string.Format("ProcessAliveData Call: ConnectManually {0}", connectBack));
            if (mServerFacade != null && !isDisposed())
            {
                try
                {
                    if (connectBack)
                    {
                        AddWantedClient(ipAddress);
                        mDNSForVCA.get().LocalService.AddConnectBack(ipAddress);
                    }
                    else
                    {
                        mDNSForVCA.get().LocalService.RemoveConnectBack(ipAddress);
                    }
                    mDNSForVCA.get().LocalService.Channels = getSoundDataList();
                    mDNSForVCA.get().RefreshLocalService();
                }
                catch (Exception ex)
                {
                    Trace(true, "Exception in ConnectManually: " + ex.ToString());
                }
            }
        }

        // This flag allows us to enforce filters on the basis of xpid, not only on the basis of channel name.
        public Boolean AcceptRandomClients
        {
            get
            {
                return acceptRandomClients;
            }
            set
            {
                // Discovery data is evaluated again only when the value actually changes.
                if (acceptRandomClients != value)
                {
                    acceptRandomClients = value;

                    Trace(true, "AcceptRandomClients = " + value.ToString());

                    reEvaluateBonjourData();
                }
            }
        }

        public void AddToConnectBackList(string hostName, string ip)
        {
            // The first address recorded for a host is kept; later calls for the same host do
            // nothing.
            if (!connectBack.ContainsKey(hostName))
            {
                connectBack.Add(hostName, ip);
            }
        }

        public Dictionary<string, string> GetConnectBackList()
        {
            // Returns the live dictionary, not a copy.
            return connectBack;
        }



        // A bit hacky way to make sure that one and the same client isn't allowed to send on two different links.
        // This occurs during directed TCP connect back to RANDOM and DIRECTED layout after the RANDOM channel and the DIRECTED channel has been 
        // selected after having launched the VCA. The VM is set to RANDOM layout when then VCA starts in JAVA, and upon connection back within that channel will set the
        // channel to be RANDOM when it starts, causing unwanted behaviour.
        // This preferredIP dictionary remembers the use of TCP instead of bonjour data that would potentially be used at a later stage to determine layout kind,
        // in which case it isn't as vital. But it is vital in the way described above.
        public void AddPreferredIP(string hostName, string ip)
        {
            // Overwrites any earlier address for the host; later calls win, unlike
            // AddToConnectBackList.
            preferredIP[hostName] = ip;
        }

        public Boolean GetPreferredIP(string hostName, out string ip)
        {
            return preferredIP.TryGetValue(hostName, out ip);
        }

        public Boolean HasPreferredIP()
        {
            return preferredIP.Count > 0;
        }

        public void RemovePreferredIP(string ip)
        {
            // If any host maps to this address, every entry is cleared, not just that one.
            if (preferredIP.ContainsValue(ip))
                preferredIP.Clear();
        }

        // Keeps a list of sender names that Ccb wants to communicate with
        public void AddWantedClient(string wantedClient)
        {
            // Does nothing unless only wanted clients are allowed; duplicates are ignored, and
            // each new entry triggers a new evaluation of discovery data.
            if (ConfigManager.allowOnlyWantedClients == false)
                return;

            // if ip address append with :xxxx, that is remove it
            int indexOfColon = wantedClient.IndexOf(':');
            if (indexOfColon > 0)
            {
                wantedClient = wantedClient.Substring(0, indexOfColon);
            }
            if (!WantedClientsList.Contains(wantedClient))
            {
                WantedClientsList.Add(wantedClient);
                Trace(true, "Added wanted client: " + wantedClient);
                reEvaluateBonjourData();
            }
        }

        private Boolean checkIfWantedClient(VcaServiceItem item, Boolean connectBack)
        {
            // Accepts a peer whose sender name or IP is on the wanted list, one that asks this
            // node to connect back, one whose connect-back list holds the "AllClientsRespond"
            // marker, or any peer while AcceptRandomClients is on. For wanted or connect-back
            // peers, the names of their channels are also added to the wanted list.
            string itemSender = item.Sender.ToLower();
            Boolean clientXpAllowed = false;
            foreach (var client in WantedClientsList)
            {
                string lowerCasedClient = "";

                if (client != null)
                    lowerCasedClient = client.ToLower();

                if (itemSender == lowerCasedClient || item.SenderIp == lowerCasedClient)
                {
                    clientXpAllowed = true;
                }
            }
            Boolean allClientsRespond = false;
            if (item.ConnectBackTo.Count > 0)
            {
                foreach (string s in item.ConnectBackTo)
                {
                    // client asks for all clients to respond
                    if (s == "AllClientsRespond")
                    {
                        allClientsRespond = true;
                    }
                }
            }
            if (AcceptRandomClients == false && clientXpAllowed == false && connectBack == false && allClientsRespond == false)
            {
                return false;
            }

            // if this client wants to talk to us, add it, so we will get their channels sent to us
            if (clientXpAllowed || connectBack)
            {
                foreach (var chan in item.Channels)
                {
                    AddWantedClient(chan.mName);
                }
            }
            return true;
        }

        private Boolean checkConnectBack(VcaServiceItem item)
        {
            // True when any entry of the peer's connect-back list equals one of this machine's
            // local IP addresses in string form.
            int count = item.ConnectBackTo.Count;
            Boolean cBa = false;
            if (count > 0)
            {
                foreach (IPAddress a in ClientFacade.sGet().getAvailableLocalIPFromString(ClientFacade.sGet().getAvailableLocalIPAsString()))
                {
                    string a_string = a.ToString();
                    foreach (string s in item.ConnectBackTo)
                    {
                        if (s == a_string)
                        {
                            cBa = true;
                            break;
                        }
                    }
                }
            }
            return cBa;

        }

        /**
         * Adds the the instructor to the bonjourlist, which distincts its presence on the network
         * 
         * Also adds or updates ReceiveTo message where will be set the TCP connection on and thus
         * also is the raison that the message is called receive_to. The connection line in 
         * the mClientFacade.AddReceiveJob is the UDP connection, where ReceiveTo directly cannot be
         * used due to that it will add an udp connection on each send packet and then OutOfMemory.
         * 
         * */
        public void ProcessBonjourData(string name, VcaServiceItem item)
        {
            // Handles one discovery record: records and connects to new peers, refreshes their
            // channel list and alive time, updates channel membership, notifies the interface, and
            // publishes or withdraws a connect-back request.
            Boolean updatedInstructor = false;
            Boolean updatedAll = false;
            Boolean updatedManikin = false;
            Boolean hasAddedTcpConnection = false;

            // Records without a sender name, IP or type are ignored.
            if (item.Sender == null || item.Sender == "")
            {
                return;
            }

            if (item.SenderIp == null || item.SenderIp == "")
            {
                return;
            }

            if (item.VcaType == null || item.VcaType == "")
            {
                return;
            }

            string sender = item.Sender;
            string lowerCasedSender = item.Sender.ToLower();

            Trace(true, "ProcessBonjourData, sender: " + sender + " ip: " + item.SenderIp);
            // Need to check always on this one, since we should never receive a bonjour message from ourselves.
            // If a VCA is started subsequent to the ccb, that new VCA will receive the bonjour message from the ccb, and must know that this is itself
            // to keep things working.
            if (item.Sender.ToLower() == mDNSForVCA.get().LocalService.Sender.ToLower())
            {
                // This node's own record is ignored, comparing names without regard to case.
                return;
            }

            if (item.VcaType != "Manikin" && item.VcaType != "Instructor")
            {
                return;
            }

            Boolean sendIsManikin = item.VcaType == "Manikin";
            Boolean connectBack = checkConnectBack(item);

            // With the wanted-client filter on, a peer that is not accepted is dropped before any
            // state changes.
            if (ConfigManager.allowOnlyWantedClients && !checkIfWantedClient(item, connectBack))
                return;

            // Two manikins never track each other, and a manikin peer is skipped while this node
            // routes audio to a first-generation link box.
            if (!(mIsManikin && sendIsManikin)) // skip when both sides are manikins
            {
                if (!(sendIsManikin && getDeviceConfiguration().EnableAudioRoute)) // if != manikin and g1 linkbox support
                {
                    using (TimedLock.Lock(mConnectedClients))
                    {
                        ClientInfo cI;
                        if (mConnectedClients.ContainsKey(lowerCasedSender))
                        {
                            cI = mConnectedClients[lowerCasedSender];
                        }
                        else
                        {
                            // A new peer starts as CONNECTING under its lowercased name and gets a
                            // TCP connection and a wanted-list entry right away.
                            hasAddedTcpConnection = true;
                            cI = new ClientInfo();
                            cI.connectionStatus = ConnectionStatus.CONNECTING;
                            cI.ipAddress = item.SenderIp;
                            cI.clientSoundInfo = new SoundData();
                            cI.clientSoundInfo.mSender = sender;
                            cI.clientSoundInfo.mSenderIsManikin = sendIsManikin;
                            mConnectedClients.Add(lowerCasedSender, cI);
                            if (sendIsManikin)
                            {
                                updatedManikin = true;
                            }
                            else
                            {
                                updatedInstructor = true;
                            }
                            Trace(true, "ProcessBonjourData - AddTcpConnection: " + cI.ipAddress + " sender: " + sender);
                            AddTcpConnection(cI.ipAddress, sender);
                            AddWantedClient(lowerCasedSender);
                        }
                        cI.clientSoundInfo.mChannelStatus = item.Channels;
                        cI.timeForLastAlivePacket = DateTime.Now.Ticks;
                        // updatedAll is true only for a peer that was already CONNECTED before
                        // this record.
                        updatedAll = cI.connectionStatus == ConnectionStatus.CONNECTED;
                    }
                }
            }

            checkChannelInformation(sender, item.SenderIp, item.VcaType, item.Channels, "ProcessBonjourData()");
            if (updatedInstructor && displayInstructorConnections != null)
            {
                Trace(ConfigManager.logSignalling, "ProcessBonjourData: displayInstructorConnections.Invoke");
                displayInstructorConnections();

                // A newly added instructor is marked connected at once, but only when the
                // instructor callback is set.
                if (hasAddedTcpConnection)
                {
                    updatedClientStatus(item.SenderIp, ConnectionStatus.CONNECTED); //Since it's added to connectedList, call
                }
            }
            if (updatedManikin && displayManikinConnections != null)
            {
                Trace(ConfigManager.logSignalling, "ProcessBonjourData: displayManikinConnections.Invoke");
                displayManikinConnections();
            }

            if (connectBack)
            {
                // An unconnected peer asking for a connect-back gets an entry in the local record;
                // an already connected peer has its entry withdrawn.
                if (!updatedAll && lowerCasedSender != localMachineName.ToLower())
                {
                    ConnectManually(item.SenderIp, true);
                }
                else
                {
                    ConnectManually(item.SenderIp, false);
                }
            }

        }

        private void Trace(Boolean logThis, string msg)
        {
            // Writes msg to the trace log only when logThis is true.
            if (logThis)
                ClientWarningManager.get().reportTrace(msg);
        }

        private void checkChannelInformation(string soundClient, string ip, string chanType, ChannelStatus[] newSoundDataList, string calledBy)
        {
            // Brings mChannels in line with a peer's reported channel list. A manikin reporting an
            // empty list is dropped from mConnectedClients; then channels it left lose the
            // attendee, and each listed channel gets it added or its status updated. The channel
            // callback fires only if something changed.
            Boolean updated = false;
            Trace(ConfigManager.logSignalling, string.Format("checkChannelInformation sender {0} chanType {1} Called by {2} ", soundClient, chanType, calledBy));
            if (chanType.Equals("Manikin", StringComparison.OrdinalIgnoreCase))
            {
                if (newSoundDataList != null && newSoundDataList.Length == 0)
                {
                    using (TimedLock.Lock(mConnectedClients))
                    {
                        if (mConnectedClients.ContainsKey(soundClient.ToLower()))
                        {
                            Trace(true, "Removing from connected clients since manikin has no channels: Name=" + soundClient + " IP=" + ip);
                            mConnectedClients.Remove(soundClient.ToLower());
                        }
                    }
                    if (displayManikinConnections != null)
                    {
                        displayManikinConnections();
                    }
                }
            }

            Boolean removed = removeChannelAttendees(soundClient, newSoundDataList);

            if (newSoundDataList != null)
            {
                Trace(ConfigManager.logSignalling, "checkChannelInformation newSoundDataList. Called by: " + calledBy);
                for (int i = 0; i < newSoundDataList.Length; i++)
                {
                    if (updateChannelAttendee(newSoundDataList[i].mName, soundClient, newSoundDataList[i].mStatus, chanType, ip, "VM.checkChannelInformation newSoundDataList"))
                    {
                        updated = true;
                    }
                }
            }
            if ((updated || removed) && displayChannelUpdate != null)
            {
                Trace(ConfigManager.logSignalling, "checkChannelInformation call displayChannelUpdate.Invoke updated: " + updated + " removed: " + removed);
                displayChannelUpdate();
            }
        }

        private Boolean removeChannelAttendees(string soundClient, ChannelStatus[] newSoundDataList)
        {
            // Compares the channel list last stored for the peer with the new one and removes the
            // peer from channels missing in the new list; with a null or empty new list every
            // stored channel loses it. Returns true when anything was removed; it locks mChannels,
            // then mConnectedClients.
            Boolean removed = true;
            Boolean aliveLastTime = false;
            string channelName;
            using (TimedLock.Lock(mChannels))
            {
                using (TimedLock.Lock(mConnectedClients))
                {
                    if (mConnectedClients.ContainsKey(soundClient)
                        && mConnectedClients[soundClient] != null)
                    {
                        if (mConnectedClients[soundClient].clientSoundInfo.mChannelStatus != null)
                        {
                            foreach (ChannelStatus cs in mConnectedClients[soundClient].clientSoundInfo.mChannelStatus)
                            {
                                channelName = cs.mName;
                                if (newSoundDataList != null && newSoundDataList.Length > 0)
                                {
                                    // if the channel CH1 has been removed
                                    if (mChannels.ContainsKey(channelName))
                                    {
                                        removed = true;
                                        foreach (ChannelStatus cs2 in newSoundDataList)
                                        {
                                            if (channelName == cs2.mName)
                                            {
                                                removed = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A stored channel that is not in mChannels is left alone
                                        // when the new list is non-empty.
                                        removed = false;
                                    }
                                }

                                if (removed == true)
                                {

                                    removeChannelAttendee(channelName, soundClient);
                                    aliveLastTime = true;
                                }
                            }
                        }
                    }
                }
            }
            return aliveLastTime;
        }

        public void startPlaying()
        {
            // Local playback starts unless playback is disabled, which manikins ignore;
            // audio-route playback starts whenever routing is enabled.
            if (!disablePlayback || mIsManikin)
                player.StartPlaying();

            if (player.vm.getDeviceConfiguration().EnableAudioRoute)
                player.StartPlayingAudioRoute();
        }

        public void stopPlaying()
        {
            player.StopPlaying();
        }

        public void startRecording(Boolean mic, Boolean wav, Boolean remote)
        {
            // The three flags pick the mic, wav and remote sources and go straight to the
            // recorder.
            recorder.StartRecording(mic, wav, remote);
        }

        public void stopRecording(Boolean mic, Boolean wav, Boolean remote)
        {
            recorder.StopRecording(mic, wav, remote);
        }

        public RecordingStatus RecordingStatus
        {
            get
            {
                // Before a recorder exists, and after Stop, this reports all three sources as not
                // recording.
                if (recorder != null)
                {
                    return recorder.RecordingStatus;
                }
                else
                {
                    return new RecordingStatus(false, false, false);
                }
            }
        }

        public RecordingStatisticsInfo getRecordingStats()
        {
            return recorder.getRecordingStats;
        }

        public PlayStatisticsInfo getPlayStats()
        {
            return player.getPlayStats;
        }

        public void resetPlaybackDriverCounter()
        {
            player.resetPlaybackDriverCount();
        }

        public void resetPlaybackCounters()
        {
            player.resetPlaybackCounters();
        }

        public void resetDataReceivedCounter()
        {
            player.resetDataReceivedCounter();
        }

        public void resetRecordedFramesCounter()
        {
            recorder.resetRecordedFrames();
        }

        public void resetRecordFrameStat()
        {
            recorder.resetFrameStats();
        }

        /// <summary>
        /// Stops the voice manager.
        /// 
        /// Explanataion: Since this is a singleton, this method should only call sThis.dispose() once, not several times, ie: the
        /// manikin substitute app should be responsible to check if dispose has already been called, this is to be able to reinitialize this class. *
        /// </summary>
        public void Stop()
        {
            // Stops the node for good: it halts the status timer and the audio devices, removes
            // every local channel without network updates, deletes the send and receive jobs,
            // drops the facades and callbacks, disposes the audio objects, and finally marks the
            // singleton disposed.
            stopping = true;
            if (soundStatusTimer != null)
                soundStatusTimer.Stop();

            mAudioDeviceConfiguration.Stop();

            // Iterates a snapshot from getSoundDataList, so removeChannelData can change
            // mChannelsData during the loop.
            foreach (ChannelStatus cs in getSoundDataList())
            {
                removeChannelData(cs.mName);
            }

            // The job names must still be set here, so Stop expects startNetwork to have run.
            mServerFacade.DeleteFromSendJob(jobNameChat);
            mServerFacade.DeleteFromSendJob(jobNameTcpChannel);
            mClientFacade.DeleteFromReceiveJob("UDP_ALIVESTATUSJOB");
            mServerFacade.DeleteFromSendJob("UDP_ALIVESTATUSJOB");


            mClientFacade.RemoveAllConnections(); // this will remove all client interfaces, discarding any data that might be 
            // in the outgoing buffers

            mClientFacade = null;

            mServerFacade = null;
            displayInstructorConnections = null;
            displayManikinConnections = null;
            displayChannelUpdate = null;


            // Each finally block clears the field even if Dispose throws, and that exception still
            // leaves Stop.
            if (recorder != null)
            {
                try
                {
                    recorder.Dispose();
                }
                finally
                {
                    recorder = null;
                }
            }
            if (player != null)
            {
                try
                {
                    player.Dispose();
                }
                finally
                {
                    player = null;
                }
            }
            if (masterSpeaker != null)
            {
                try
                {
                    masterSpeaker.Dispose();
                }
                finally
                {
                    masterSpeaker = null;
                }
            }
            if (Mic != null)
            {
                try
                {
                    Mic.Dispose();
                }
                finally
                {
                    Mic = null;
                }
            }

            // After this, sGet returns null for the rest of the process.
            sDisposed = true;
            sThis = null;
        }

        private Boolean isRecordingToManikin(string manikinName)
        {
            // True only while recording, when one send-list entry equals the manikin name without
            // regard to case and that entry is also the key of a connected manikin.
            if (recorder.RecordingStatus.IsRecording == false)
                return false;

            Boolean foundConnectedManikin = false;
            foreach (string it in getSendList())
            {
                if (it != null && manikinName != null)
                {
                    if (it.ToLower() == manikinName.ToLower() && getConnectedManikins().Contains(it))
                    {
                        foundConnectedManikin = true;
                    }
                }
            }

            if (foundConnectedManikin)
                return true;
            else
                return false;
        }

        public Boolean checkDiscardPacket(DataPacket aPacket)
        {
            // Only instructors filter. A packet is dropped when auto muting is on, its sender is a
            // known manikin, the channel holds a manikin and this node is recording to it; or when
            // peer instructor audio is disabled, its sender is a known instructor, the channel
            // holds a manikin and this node is not recording to it.
            if (!mIsManikin)
            {
                if (aPacket.mContentsData.mReceivers == null || aPacket.mContentsData.mReceivers.Length == 0)
                    return false;

                string channelWithSenderId = aPacket.mContentsData.mReceivers[0];
                Boolean manikinPresent;
                string manikinName = "";

                if (mIsManikin)
                    manikinPresent = true;
                else
                    manikinPresent = manikinPresentInChannel(channelWithSenderId, out manikinName);

                // Locks mChannels before mConnectedClients, the same order as the other methods
                // that take both.
                using (TimedLock.Lock(mChannels))
                {
                    using (TimedLock.Lock(mConnectedClients))
                    {
                        // Get all other connected manikins
                        foreach (KeyValuePair<string, ClientInfo> kvp in mConnectedClients)
                        {
                            string senderIdLowerCased = aPacket.mSenderId;
                            if (senderIdLowerCased != null)
                                senderIdLowerCased = senderIdLowerCased.ToLower();

                            string clientInfoSenderLowerCased = kvp.Value.clientSoundInfo.mSender;
                            if (clientInfoSenderLowerCased != null)
                                clientInfoSenderLowerCased = clientInfoSenderLowerCased.ToLower();

                            // Mute clients (manikin or instructor) that share the same packet id as with the sending client (manikin or instructor)
                            if (muteManikinAudioWhenSpeaking) // user has activated auto muting with compatible manikin software
                            {
                                if (kvp.Value.clientSoundInfo.mSenderIsManikin
                                    && senderIdLowerCased == clientInfoSenderLowerCased
                                    && manikinPresent
                                    && isRecordingToManikin(manikinName))
                                    return true;
                            }

                            if (disablePeerInstructorAudioInManikinChannel
                                && !kvp.Value.clientSoundInfo.mSenderIsManikin
                                && senderIdLowerCased == clientInfoSenderLowerCased
                                && manikinPresent
                                && !isRecordingToManikin(manikinName))
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        public void SetEnableDisablePeerInstructorAudioInManikinChannel(Boolean enableDisable)
        {
            disablePeerInstructorAudioInManikinChannel = enableDisable;
        }

        public long processChat(DataPacket aPacket)
        {
            // Handles one incoming voice packet: drops it while muted, without receivers or for an
            // offline channel; renames placeholder attendees from IP to sender name; then hands it
            // to the player. Always returns 0.
            if (!mIsSpeakerMuted)
            {
                if (aPacket.mContentsData == null || aPacket.mContentsData.mReceivers == null || aPacket.mContentsData.mReceivers.Length == 0)
                    return 0;

                string channel = aPacket.mContentsData.mReceivers[0];

                if (isChannelOnLine(channel) == false)
                    return 0;

                Boolean isLinkBoxPacket = false;
                // For the second-generation link box channel, the callback hears of the sender and
                // the flag for the player follows whether the recorder takes the mic.
                if (channel == getLinkBox2ndGenChannelName())
                {
                    linkBoxPacketReceived(aPacket.mSenderId, aPacket.mSenderIp);
                    isLinkBoxPacket = recorder.RecordingStatus.IsRecordingFromMic;
                }

                // A packet checkDiscardPacket rejects reaches the player with the flag set to
                // true, the same flag link box packets use.
                if (checkDiscardPacket(aPacket))
                    isLinkBoxPacket = true;

                if (player != null && aPacket.mContentsData.mFormatterType == NetDataLib.FormatterType.SPEEX)
                {
                    TimeSpan ts = DateTime.Now - VoiceManager.appStartTime;
                    TimeSpan timeSpan = DateTime.Now - lastSpeexReceiveTime;
                    if (ConfigManager.logRxProcChatSpeexFrames)
                    {
                        ClientWarningManager.get().reportTrace("RX10 prChat "
                                    + timeSpan.TotalMilliseconds + " sn "
                                    + (uint)aPacket.mContentsData.mSequenceNumber + " ses "
                                    + aPacket.mContentsData.mSequenceEndNumber + " snd "
                                    + aPacket.mSenderId + " ch "
                                    + channel + " ts " + ts.TotalMilliseconds);
                    }
                    lastSpeexReceiveTime = DateTime.Now;

                    // The sender increments before sending and casts to int, so a sequence number
                    // of 0 only appears after the counter wraps.
                    if (aPacket.mContentsData.mSequenceNumber == 0)
                        ClientWarningManager.get().reportTrace("RX12 prChat SEQ_NO_WRAP_AROUND sn " + (uint)aPacket.mContentsData.mSequenceNumber);
                }

                using (TimedLock.Lock(mChannels))
                {
                    string senderId = aPacket.mSenderId;
                    string senderIp = aPacket.mSenderIp;
                    foreach (KeyValuePair<string, Dictionary<string, Attendee>> kvp in mChannels)
                    {
                        // Looks at channels that do not yet hold the sender by name, or still hold
                        // it by IP. An attendee keyed by the sender IP whose name equals its IP,
                        // or whose key matches the sender id, is renamed, marked active and moved
                        // to the name key, and a peer entry keyed by that IP is moved too.
                        if (!kvp.Value.ContainsKey(senderId) || kvp.Value.ContainsKey(senderIp))
                        {
                            Attendee a = null;
                            foreach (KeyValuePair<string, Attendee> kvp2 in kvp.Value)
                            {
                                if (kvp2.Key.Equals(senderIp))
                                {
                                    if ((kvp2.Value.getName().Equals(kvp2.Value.getIP()) || kvp2.Key.Equals(senderId, StringComparison.OrdinalIgnoreCase)))
                                    {
                                        a = kvp2.Value;
                                        a.setName(senderId);
                                        a.setStatus(1);
                                        mAlteredAttendees[senderIp] = senderId;
                                        break;
                                    }
                                }
                            }
                            if (a != null)
                            {
                                kvp.Value.Remove(senderIp);
                                kvp.Value[senderId] = a;
                                using (TimedLock.Lock(mConnectedClients))
                                {
                                    ClientInfo ci = null;
                                    if (mConnectedClients.TryGetValue(senderIp, out ci))
                                    {
                                        mConnectedClients.Remove(senderIp);
                                        mConnectedClients[senderId] = ci;
                                    }
                                }
                                if (AttendeeAlteredEvent != null)
                                    AttendeeAlteredEvent(a);
                                // Only the first channel where a rename happens is changed for
                                // each packet.
                                break;
                            }
                        }
                    }
                }
                player.OnWriteBuffer(aPacket, channel, isLinkBoxPacket);
            }
            return 0;
        }

        public void sendMessage(byte[] msg, NetDataLib.FormatterType fType)
        {
            // Wraps an encoded frame as directed voice data addressed by getSendList, numbers it,
            // and sends it over the UDP chat job, or over the TCP job when directed UDP is off and
            // no UDP job exists. Instructors send only while the mic is unmuted; manikins always
            // send.
            if (mVoiceSendJobChatUDP != null || mVoiceSendJobChatTCP != null)
            {
                ContentsData data = new ContentsData();
                data.mType = ContentsType.VOICECONF_DATA;
                data.mLayoutKind = NetDataLib.LayoutKind.DIRECTED;
                data.mFormatterType = fType;
                data.mFormatterVersion = "";
                data.SetBinary(msg);
                data.mReceivers = getSendList();

                sendAudioSeqNo++;

                // The cast to int makes counters above int.MaxValue negative; the receiver logs 0
                // as a wrap-around.
                data.mSequenceNumber = (int)sendAudioSeqNo;
                data.mSequenceEndNumber = sendSessionNumber;

                {
                    TimeSpan ts = DateTime.Now - VoiceManager.appStartTime;
                    TimeSpan timeSpan = DateTime.Now - lastSpeexSendTime;

                    if (ConfigManager.logTxSendMessage)
                    {
                        ClientWarningManager.get().reportTrace("TX30 sndMsg " + timeSpan.TotalMilliseconds + " sn " + (uint)data.mSequenceNumber + " ses " + data.mSequenceEndNumber + " ts " + ts.TotalMilliseconds);
                    }

                    lastSpeexSendTime = DateTime.Now;
                }

                // Adds the link box URI to the chat sender's IP filter before every send while
                // both jobs exist.
                if (mVoiceSendJobLinkBoxUDP != null && mVoiceSendJobChatUDP != null)
                    ((UdpSender)mVoiceSendJobChatUDP.ActualTransportationLink).AddToIpFilter(((UdpSender)mVoiceSendJobLinkBoxUDP.ActualTransportationLink).GetLinkBoxUri());

                if (useDirectedUDP)
                {
                    if (mVoiceSendJobChatUDP != null)
                    {
                        if (!configMngr.IsManikin)
                        {
                            if (!Mic.isMicMuted)// messages are sent only if mic is not muted
                                mVoiceSendJobChatUDP.SendRaw(data);
                        }
                        else
                        {
                            mVoiceSendJobChatUDP.SendRaw(data);
                        }
                    }
                }
                else
                {
                    if (mVoiceSendJobChatUDP != null)
                    {
                        if (!configMngr.IsManikin)
                        {
                            if (!Mic.isMicMuted)// messages are sent only if mic is not muted
                                mVoiceSendJobChatUDP.SendRaw(data);
                        }
                        else
                        {
                            mVoiceSendJobChatUDP.SendRaw(data);
                        }
                    }
                    else if (mVoiceSendJobChatTCP != null)
                    {
                        mVoiceSendJobChatTCP.SendRaw(data);
                    }
                }

            }
        }


        public void sendMessageToLinkBox(byte[] msg, NetDataLib.FormatterType fType)
        {
            // Sends only when the link box job exists and the mic is unmuted, whatever the role;
            // the frame is wrapped in a SimPacket tagged OPUS for Opus input and SPEEX for any
            // other formatter type.
            if (mVoiceSendJobLinkBoxUDP != null)
            {
                if (!Mic.isMicMuted)// messages are sent only if mic is not muted
                {
                    SimPacket audio = new SimPacket(sendLBAudioSeqNo++, fType == NetDataLib.FormatterType.OPUS ? SimCodec.OPUS : SimCodec.SPEEX, msg);
                    mVoiceSendJobLinkBoxUDP.SendRaw(SimPacketSerialization.Serialize(audio));
                }
            }
        }

        public void emulateOutOfOrder(ContentsData contensData)
        {
        }


        public void SetCodec(NetDataLib.FormatterType fType)
        {
            // The recorder decides how the active codec is applied; this only passes the formatter
            // type on.
            recorder.SetActiveCodec(fType);
        }
        public void muteAll()
        {
            // Only incoming packets are affected; recording and sending go on while muted.
            mIsSpeakerMuted = true;
        }

        public void unMuteAll()
        {
            mIsSpeakerMuted = false;
        }

        public Boolean isSpeakerMuted()
        {
            return mIsSpeakerMuted;
        }

        public void SetAttendeeVolume(string attendee, float vol)
        {
            // Stores or replaces the gain for the attendee; names are compared without regard to
            // case.
            if (!mAttendeeVolume.ContainsKey(attendee))
            {
                mAttendeeVolume.Add(attendee, vol);
            }
            else
            {
                mAttendeeVolume[attendee] = vol;
            }
        }

        public float GetAttendeeVolume(string attendee)
        {
            // An attendee seen for the first time is stored with the default gain 1.0 before
            // returning it.
            if (!mAttendeeVolume.ContainsKey(attendee))
            {
                mAttendeeVolume.Add(attendee, 1.0f);
            }

            return mAttendeeVolume[attendee];
        }

        public float GetChannelVolume(string channel)
        {
            // A channel seen for the first time is stored with the default gain 1.0 before
            // returning it.
            if (!mChannelVolume.ContainsKey(channel))
            {
                mChannelVolume.Add(channel, 1.0f);
            }

            return mChannelVolume[channel];
        }

        public void SetChannelVolume(string channel, float volume)
        {
            // Stores or replaces the channel gain; names are compared without regard to case.
            if (!mChannelVolume.ContainsKey(channel))
            {
                mChannelVolume.Add(channel, volume);
            }
            else
            {
                mChannelVolume[channel] = volume;
            }
        }

        public float GetChannelVolumeFromAttendee(string attendee)
        {
            // Returns the lowest channel gain among the channels holding the attendee, capped at
            // 1.0: gains 0.8 and 0.5 give 0.5, and no channel or only gains above 1.0 give 1.0.
            float tmp = 1.0f;
            foreach (var ch in GetChannelsAttendeePresentIn(attendee))
            {
                if (GetChannelVolume(ch) < tmp)
                    tmp = GetChannelVolume(ch);
            }
            return tmp;
        }

        List<string> GetChannelsAttendeePresentIn(string attendee)
        {
            // Channel names whose attendee dictionary holds this key, in dictionary order,
            // collected under the mChannels lock.
            List<string> retVal = new List<string>();
            using (TimedLock.Lock(mChannels))
            {
                foreach (var it in mChannels)
                {
                    if (it.Value.ContainsKey(attendee))
                    {
                        retVal.Add(it.Key);
                    }
                }
            }

            return retVal;
        }

        #region *************** Some CHANNEL NUMBER management ***************
        public int PeekFirstAvailableChannelNumber()
        {
            // Lowest number not yet in use without reserving it: with 0, 1 and 3 in use it returns
            // 2, and with all eight in use it returns -1.
            for (int i = 0; i < MAXCHANNELS; i++)
            {
                if (usedChannels.Contains(i) == false)
                {
                    return i;
                }
            }
            return -1;
        }

        // From 0 to MAXCHANNELS-1
        public int GetFirstAvailableChannelNumber()
        {
            // Reserves and returns the lowest free number, or -1 when all MAXCHANNELS numbers are
            // taken.
            int ret_t = PeekFirstAvailableChannelNumber();
            if (ret_t < 0)
                return -1;

            usedChannels.Add(ret_t);

            return ret_t;
        }

        public void ReleaseChannelNumber(int channel)
        {
            // Releasing a number that is not in use does nothing.
            usedChannels.Remove(channel);
        }

        public int GetNumberOfActiveChannels()
        {
            // Number of channel numbers currently reserved.
            return usedChannels.Count;
        }
        #endregion *************** Some CHANNEL NUMBER management ***************

        // this is always called from the main form, and it is very useful for debuging purposes
        public void DumpInfo()
        {
            // Writes peer keys and every channel and attendee pair to the diagnostics trace,
            // taking mChannels before mConnectedClients.
            using (TimedLock.Lock(mChannels))
            {
                using (TimedLock.Lock(mConnectedClients))
                {
                    System.Diagnostics.Trace.WriteLine("DumpInfo - mConnectedInstructors");
                    foreach (string it in mConnectedClients.Keys)
                    {
                        System.Diagnostics.Trace.WriteLine("mConnectedInstructor contains = " + it);
                    }
                    System.Diagnostics.Trace.WriteLine("DumpInfo - mChannels");
                    foreach (string ch in mChannels.Keys)
                    {
                        foreach (string at in mChannels[ch].Keys)
                        {
                            System.Diagnostics.Trace.WriteLine("mChannels contains channel = " + ch + " with attendee " + at);
                        }
                    }
                }
            }
        }

        #region **************** Changes relating toIcon Support ...
        private void ResetAudioDevices()
        {
            // Points the player and recorder at the devices currently held in the device
            // configuration; exceptions are reported and not rethrown.
            if (ConfigManager.logDispose == true)
            {
                ClientWarningManager.get().reportTrace("ResetAudioDevices");
            }
            try
            {
                DeviceConf config = getDeviceConfiguration();

                player.SetAudioDevice(config.outputDevice);
                recorder.SetAudioDevice(config.inputDevice);
            }
            catch (Exception exception)
            {
                ClientWarningManager.get().reportException(exception, "ResetAudioDevices failed: " + exception.Message);
            }
        }

        private void ResetAudioRoute()
        {
            // When audio routing is enabled, reapplies the routing device and pan and restarts
            // routed playback; exceptions are reported and not rethrown.
            if (ConfigManager.logDispose == true)
            {
                ClientWarningManager.get().reportTrace("ResetAudioRoute");
            }
            try
            {
                DeviceConf config = getDeviceConfiguration();

                if (config.EnableAudioRoute == true)
                {
                    player.SetAudioRouteDevice(config.audioRouteOutputDevice);
                    player.setAudioRoutePan(config.audioRouteDevicePan.PanString);
                    player.StartPlayingAudioRoute();
                }
            }
            catch (Exception exception)
            {
                ClientWarningManager.get().reportException(exception, "ResetAudioRoute failed: " + exception.Message);
            }
        }

        public void setSenderIsManikinWithFirstGenLinkbox(bool value)
        {
            // Changes the flag sent with the next status packet; mSoundData exists only after
            // startNetwork.
            if (ConfigManager.logAudioRouting == true)
            {
                ClientWarningManager.get().reportTrace("setSenderIsManikinWithFirstGenLinkbox:  " + value);
            }
            mSoundData.mSenderIsManikinWithFirstGenLinkbox = value;
        }


        public void setSenderIsManikinWithSecondGenLinkbox(bool value)
        {
            // Changes the flag sent with the next status packet; mSoundData exists only after
            // startNetwork.
            if (ConfigManager.logAudioRouting == true)
            {
                ClientWarningManager.get().reportTrace("setSenderIsManikinWithSecondGenLinkbox:  " + value);
            }
            mSoundData.mSenderIsManikinWithSecondGenLinkbox = value;
        }

        public void setSenderIsVirtualManikin(bool value)
        {
            // Changes the flag sent with the next status packet; mSoundData exists only after
            // startNetwork.
            if (ConfigManager.logAudioRouting == true)
            {
                ClientWarningManager.get().reportTrace("setSenderIsVirtualManikin:  " + value);
            }
            mSoundData.mSenderIsVirtualManikin = value;
        }

        public DeviceConf getDeviceConfiguration()
        {
            return mAudioDeviceConfiguration;
        }

        public void outputDeviceChanged(AudioDevice dev)
        {
            // The new device goes to the player at once; the device configuration object is not
            // updated here.
            player.SetAudioDevice(dev);
        }

        public void audioRouteOutputDeviceChanged(AudioDevice dev)
        {
            player.SetAudioRouteDevice(dev);
        }

        public void inputDeviceChanged(AudioDevice dev)
        {
            recorder.SetAudioDevice(dev);
        }

        public string __Function()
        {
            // Frame 1 of the stack is the caller, so this returns the caller's type and method
            // name for trace lines.
            StackTrace stackTrace = new StackTrace();
            return stackTrace.GetFrame(1).GetMethod().ReflectedType + " " + stackTrace.GetFrame(1).GetMethod().Name;
        }

        /**
         * Helper method to get one and the same channel name each time our SenderID is set.
         * */
        public string getAudioRoutingChannelName()
        {
            // Prefix, a space and the machine name: a prefix "AR" on machine "PC1" gives "AR PC1".
            return ConfigManager.audioRoutingChannelNamePrefix + " " + localMachineName;
        }

        /**
         * Helper method to get one and the same channel name each time our SenderID is set.
         * */
        public String getLinkBox2ndGenChannelName()
        {
            // Built once from the prefix and machine name and then cached; returns null while the
            // machine name is unknown.
            if (linkBoxChannelName == null && localMachineName != null)
                linkBoxChannelName = ConfigManager.linkBoxG2ChannelNamePrefix + " " + localMachineName;
            return linkBoxChannelName;
        }

        /**
         * Helper method to get one and the same channel name each time our SenderID is set.
         * */
        public String getVirtualManikinChannelName()
        {
            // Prefix, a space and the machine name, built anew on each call.
            return ConfigManager.virtualChannelNamePrefix + " " + localMachineName;
        }

        public void StartLinkBoxKeepAlive()
        {
            // Reuses an existing timer and sends a keep-alive packet every 500 ms. Each call
            // attaches another Elapsed handler to the timer.
            if (linkBoxKeepAlive == null)
            {
                linkBoxKeepAlive = new System.Timers.Timer();
            }

            linkBoxKeepAlive.Interval = 500;
            linkBoxKeepAlive.Elapsed += sendLinkBoxKeepAliveMessage;
            linkBoxKeepAlive.Enabled = true;
        }

        void StopLinkBoxKeepAlive()
        {
            // Stops the timer and drops it, so the next StartLinkBoxKeepAlive builds a new one.
            if (linkBoxKeepAlive != null)
            {
                linkBoxKeepAlive.Stop();
                linkBoxKeepAlive = null;
            }
        }


        void sendLinkBoxKeepAliveMessage(object sender, EventArgs args)
        {
            // Runs on a thread-pool thread for each tick. Pending settings are copied into the
            // shared packet, sent once, and reset to null, so later ticks send the packet without
            // them.
            if (mVoiceSendJobLinkBoxUDP != null)
            {
                KEEP_ALIVE_PACKET.cutOffFrequency = LinkBoxCutOffFrequency;
                KEEP_ALIVE_PACKET.micVolume = LinkBoxMicVolume;
                KEEP_ALIVE_PACKET.speakerVolume = LinkBoxSpeakerVolume;
                mVoiceSendJobLinkBoxUDP.SendRaw(SimPacketSerialization.Serialize(KEEP_ALIVE_PACKET));

                LinkBoxCutOffFrequency = null;
                LinkBoxMicVolume = null;
                LinkBoxSpeakerVolume = null;
            }
        }

        public bool PlayFileOnceOnLinkBoxChannel(string path, out long soundLength)
        {
            // Plays a file into the second-generation link box channel only when this machine is
            // one of its attendees. It saves the active channel and type, switches to the link box
            // channel, adds the wav source to the recorder's current mic and remote sources,
            // signals the speak event and starts playback; otherwise it returns false with a
            // length of 0.
            bool hasPlayed = false;
            soundLength = 0;
            using (TimedLock.Lock(mChannels))
            {
                if (mChannels.ContainsKey(getLinkBox2ndGenChannelName()))
                {
                    foreach (Attendee att in mChannels[getLinkBox2ndGenChannelName()].Values)
                    {
                        if (att.getName() == VoiceManager.sGet().localMachineName)
                        {
                            previousActiveChannel = getActiveChannel();
                            previourChannelType = getCurrentChannelType();

                            setActiveChannel(getLinkBox2ndGenChannelName());
                            setCurrentChannelType(ChannelType.LINKBOX);
                            startRecording(recorder.RecordingStatus.IsRecordingFromMic, true, recorder.RecordingStatus.IsRecordingFromRemote);
                            VoiceManager.sGet().speakEvent.Set();

                            hasPlayed = recorder.PlayFileOnce(path, out soundLength);

                            break;
                        }
                    }
                }
            }

            return hasPlayed;
        }

        public void StopFileOnLinkBoxChannel()
        {
            // Ends playback by the same reset that OnPlayFinished triggers.
            ResetStatusAfterPlayingWav();
        }

        public void PauseFileOnLinkBoxChannel()
        {
            recorder.PauseFile();
        }

        public void OnPlayFinished(object sender)
        {
            // Raises PlayFinished, then resets the recording state after a one-shot 100 ms timer,
            // which runs the reset on a thread-pool thread.
            if (PlayFinished != null)
                PlayFinished(this);

            System.Timers.Timer aTimer = new System.Timers.Timer(100);
            aTimer.Elapsed += timer_Elapsed;
            aTimer.AutoReset = false;
            aTimer.Enabled = true;
            aTimer.Start();
        }

        void timer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            ResetStatusAfterPlayingWav();
        }

        void ResetStatusAfterPlayingWav()
        {
            // Stops only the wav source, unmutes incoming audio, clears the speak event and
            // restores the saved channel and type when one was saved.
            stopRecording(false, true, false);
            unMuteAll();
            VoiceManager.sGet().speakEvent.Reset();

            if (previousActiveChannel != null)
            {
                setActiveChannel(previousActiveChannel);
                setCurrentChannelType(previourChannelType);
            }
        }

        public void OnPacketReceieved(string channel)
        {
            // A packet on the second-generation link box channel starts remote recording when it
            // is not running, and makes that channel active only when none is active, both only
            // while the recorder is not changing its audio device.
            if (!string.IsNullOrEmpty(channel))
            {
                if (channel == getLinkBox2ndGenChannelName())
                {
                    if (!this.RecordingStatus.IsRecordingFromRemote && !recorder.IsSettingAudioDevice)
                        startRecording(false, false, true);

                    if (getActiveChannel() != getLinkBox2ndGenChannelName())
                    {
                        if (getActiveChannel() == null || getActiveChannel() == "")
                        {
                            if (!recorder.IsSettingAudioDevice)
                            {
                                setActiveChannel(getLinkBox2ndGenChannelName());
                                setCurrentChannelType(ChannelType.LINKBOX);
                            }
                        }
                    }
                }
            }
        }

        public void AdjustAudioRouteVolume(double percentage)
        {
            // The percentage is a fraction scaled to 0..65535: 0.5 gives 32767 after the cast
            // drops the fraction.
            masterSpeaker.SetARSpeakerVolume((uint)(65535 * percentage));
        }

        public void MuteAudioRouteVolume(Boolean mute)
        {
            // True mutes and false unmutes the audio-route speaker of the master mixer.
            if (mute)
                masterSpeaker.MuteARSpeaker();
            else
                masterSpeaker.UnMuteARSpeaker();
        }


        #endregion
    }
}

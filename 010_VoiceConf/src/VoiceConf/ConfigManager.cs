/*
 * Holds one shared set of voice-conference settings. Values from app.config are loaded into static
 * fields when the type initializes, and the private constructor then overrides some of them from a
 * per-user registry key. Most setting properties write each change back to that key as
 * "TRUE"/"FALSE" or as decimal text. Instructor and manikin stations exchange settings as
 * ClientServerCommInfo messages: sendConfigUpdate serializes one with a restricted BinaryFormatter
 * and passes it to the registered TcpManager, and handleConfigParams on the other station
 * deserializes it, updates state and invokes the registered delegates. registerTcpManager must run
 * before anything is sent, and the delegate setters must run before messages arrive, because the
 * handlers invoke twoWayCommunicationStateChange, echoCancellingStateChange and volumeChange
 * without null checks.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net;
using System.Configuration;
using System.Management;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using NetDataLib;

namespace VoiceConf
{
    /// <summary>
    /// Singleton class holding configuration
    /// parameters for voice conferencing application
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// The single instance returned by sGet; the constructor also assigns it before it
        /// finishes.
        /// </summary>
        private static ConfigManager sThis = null;

        /// <summary>
        /// Shared scratch out-variables for the TryParse initializers in the app.config section;
        /// each initializer reads its result right after parsing.
        /// </summary>
        private static bool tempBool;
        private static int tempInt;

        // Settings that can be modified and saved to registry via app user interface
        // do not declare readonly //
        // if values are not found they will be added to registry //

        public static int maxVolume = 65535;
        /// <summary>
        /// Together with maxVolume, defines the PC volume range that sendConfigUpdate maps onto the
        /// 0.0 to 1.0 audio route volume.
        /// </summary>
        public static int minVolume = 0;

        /// <summary>
        /// Machine-wide key, read only by GetIsManikin to get the role flag.
        /// </summary>
        private const string SIMMAN3G_REG_KEY = @"SOFTWARE\Zalrevel Medical\SimMan3G";
        /// <summary>
        /// Per-user key that holds every setting read by readRegistry and written by writeRegistry.
        /// </summary>
        private const string VCA_REG_KEY = @"SOFTWARE\Zalrevel Medical\VoiceConferenceApplication";

        // Settings that can be modified and saved to registry via app user interface ///////////////
        public const string IsManikinRegKey = "RunningOnSOM";
        /// <summary>
        /// Registry value names under the per-user key; each is read in the constructor and written
        /// by the matching property setter.
        /// </summary>
        public const string ENABLE_MANIKIN_ECHO_CANCELLER_KEY = "EnableNewManikinEchoCanceller";
        public const string ENABLE_TWO_WAY_COMMUNICATION_KEY = "EnableTwoWayCommunication";
        public const string INSTRUCTOR_SPEAKER_MUTED_KEY = "InstructorSpeakerMuted";
        public const string ENABLE_MANIKIN_NOISE_REDUCTION_KEY = "EnableManikinNoiseReduction";

        public const string USE_NEW_DEVICE_KEY = "UseNewDeviceAutomatically";
        /// <summary>
        /// Written by setSoundQualitySetting and SoundQualitySetting with the SoundQuality string,
        /// but not read back by the constructor.
        /// </summary>
        public const string SOUND_QUALITY_KEY = @"VCA_SoundQuality2";
        public const string OUTPUT_DEVICE_KEY = "OutputDevice";
        public const string OUTPUT_PAN_KEY = "OutputPan";
        public const string INPUT_DEVICE_KEY = "InputDevice";

        /// <summary>
        /// Holds the manual connect address string, stored as one registry value.
        /// </summary>
        public const string MANUAL_CONNECT_ADDRESSES = "ManualConnectAddresses";

        public const string ENABLE_AUDIO_ROUTE_KEY = "EnableAudioRoute";
        public const string AUDIO_ROUTE_OUTPUT_DEVICE_KEY = "AudioRouteOutputDevice";
        public const string AUDIO_ROUTE_PAN_KEY = "AudioRoutePan";

        /// <summary>
        /// Stores the high-pass cut-off frequency as decimal text; the constructor reads it back as
        /// uint and the CutOffFrequency setter writes it.
        /// </summary>
        public const string CUTOFF_FREQ_KEY = @"VCA_CutOffFrequency";
        /// <summary>
        /// Stores the echo suppression level as decimal text, read back with readRegistryInt.
        /// </summary>
        public const string ECHO_SUPPRESSION_LEVEL_KEY = @"VCA_EchoSuppressionLevel";
        /// <summary>
        /// Set once by the constructor from GetIsManikin; it decides which side of every message
        /// exchange this instance plays.
        /// </summary>
        public bool IsManikin = false; // true if if VCA is running on a manikin
        /// <summary>
        /// Manikin volume and mute values, stored as decimal text or "TRUE"/"FALSE".
        /// </summary>
        public const string MANIKIN_MIC_VOLUME_KEY = @"VCA_ManikinMicVolume";
        public const string MANIKIN_MIC_MUTED_KEY = @"VCA_ManikinMicMuted";
        public const string MANIKIN_SPEAKER_VOLUME_KEY = @"VCA_ManikinSpeakerVolume";
        public const string MANIKIN_SPEAKER_MUTED_KEY = @"VCA_ManikinSpeakerMuted";
        ////////////////////////////////////////////////////////////////////////////


        public const string UDP_CONFIG_STR = "udp://"; // "xyz.xyz.xyz.xyz" de-facto determined by the endpoint
        /// <summary>
        /// Prefix and port text for TCP addresses.
        /// </summary>
        public const string TCP_CONFIG_STR = "tcp://";
        public const string TCP_PORT_STR = ":9898";
        /// <summary>
        /// Returned by getAudioUdpPort only when the audioUdpPort setting is absent.
        /// </summary>
        public string UDP_AUDIO_PORT_STR = ":11006/"; // Default audio UDP port. Changed by audioUdpPort in App.config file.
        /// <summary>
        /// Returned by getLinkBoxAudioUdpPort only when the linkBoxAudioUdpPort setting is absent.
        /// </summary>
        public string LINK_BOX_UDP_AUDIO_PORT_STR = ":11005/"; // Default link box audio UDP port. Changed by audioUdpPort in App.config file.

        /// <summary>
        /// Shown only on the instructor, when the manikin reports that enabling echo cancellation
        /// failed.
        /// </summary>
        private const string ENABLE_MANIKIN_ECHO_CANCELLER_FAILED_MSG = "Error! Enabling Acoustic Echo Canceller in Manikin FAILED!\nTry to restart Manikin to resolve the problem";

        /// <summary>
        /// Set by registerTcpManager; while it is null, serializeAndSend drops every outgoing
        /// message.
        /// </summary>
        private TcpManager mTcpManager;
        /// <summary>
        /// Guards the state changes in handleEchoCancellerConfig.
        /// </summary>
        private object threadLock1 = new object();

        public delegate void ChangeEchoCancellerState(Boolean check);
        /// <summary>
        /// Delegate for when any echo canceller algorithm is modified.
        /// </summary>
        public ChangeEchoCancellerState twoWayCommunicationStateChange;
        /// <summary>
        /// Invoked with the new echo cancelling state when an incoming message actually changes it.
        /// </summary>
        public ChangeEchoCancellerState echoCancellingStateChange;

        /// <summary>
        /// Delegate for changes to the ManikinNoiseReductionSetting
        /// </summary>
        public delegate void ChangeManikinNoiseReduction();
        /// <summary>
        /// Fired when the noise reduction setting changes, both from the property setter and after
        /// sending a noise reduction update.
        /// </summary>
        public ChangeManikinNoiseReduction manikinNoiseReductionChange;

        /// <summary>
        /// This instance initializer runs before the constructor body, so it keeps the app.config
        /// value before the constructor may clear the static flag; disabling two-way communication
        /// later restores this value.
        /// </summary>
        private bool initialDisablePeerInstructorAudioInManikinChannelSetting = disablePeerInstructorAudioInManikinChannel;
        /// <summary>
        /// Backing field for InstructorSpeakerMutedSetting; the constructor loads it from the
        /// registry.
        /// </summary>
        private bool instructorSpeakerMutedSetting = false;

        /// <summary>
        /// These flags record whether the instructor has sent a setting yet; the manikin echoes a
        /// setting back on reconnect only when its flag is set.
        /// </summary>
        private bool manikinNoiseReductionSettingReceived = false;
        private bool manikinEchoSuppressionLevelSettingReceived = false;

        public delegate void ChangeVolumeLevel(VolumeOperations op, uint volume);
        /// <summary>
        /// Invoked by handleVolumeConfig for every incoming volume message, including unknown
        /// operations.
        /// </summary>
        public ChangeVolumeLevel volumeChange;

        public delegate void SoundQualityChangedHandler();
        /// <summary>
        /// Optional notification fired by both sound quality setters after SampleRate and
        /// BufferSize change.
        /// </summary>
        public SoundQualityChangedHandler soundQualityChange;
        /// <summary>
        /// Set by handleSoundQualityConfig; instructorStateChanged reads it before sending sound
        /// quality back.
        /// </summary>
        private bool soundQualitySettingReceived = false;
        /// <summary>
        /// Current quality string; it selects the jitter buffer preset in
        /// UpdateJbParamsFromSoundQuality.
        /// </summary>
        private string soundQualitySetting = SoundQuality.HIGH; 

        /// <summary>
        /// Builds the instance in a fixed order: role detection first, then echo and two-way
        /// settings, then the high-pass filter, sound quality, volumes and addresses. Each registry
        /// read uses the value already loaded from app.config as its default, so a setting resolves
        /// from the registry first, then app.config, then the built-in initializer.
        /// </summary>
        private ConfigManager()
        {
            sThis = this;

            // Must come first, because every branch below depends on the role.
            IsManikin = GetIsManikin();

            // This seeds the default for the registry read below: on the instructor,
            // EchoCancellingEnabled returns this value, so a missing registry entry falls back to
            // useNewEchoCancellationOnManikin.
            useNewEchoCancellation = useNewEchoCancellationOnManikin;

            if (IsManikin == true)
            {
                // OS major version 5 selects the _XP_SOM delay value; any other major version
                // selects the _WIN7_SOM one.
                if (System.Environment.OSVersion.Version.Major == 5)
                {
                    echoDelayNewEchoCancellation = echoDelayNewEchoCancellation_XP_SOM;
                }
                else
                {
                    echoDelayNewEchoCancellation = echoDelayNewEchoCancellation_WIN7_SOM;
                }
            }
            else // Echocancelling enabled in both channels
            {
                // Only the instructor takes echo cancellation from the registry; the manikin keeps
                // the app.config value.
                useNewEchoCancellation = readRegistryBool(ENABLE_MANIKIN_ECHO_CANCELLER_KEY, EchoCancellingEnabled);
            }

            if (IsManikin == false) // Echocancelling enabled in instructor
            {
                if (useNewEchoCancellation == true)
                {
                    // This I just add to be sure PC does not want Manikin mic!
                    disablePeerInstructorAudioInManikinChannel = false;
                }
                // These three settings use their app.config values as defaults, and only the
                // instructor reads them from the registry.
                twoWayCommunicationEnabled = readRegistryBool(ENABLE_TWO_WAY_COMMUNICATION_KEY, TwoWayCommunicationEnabled);
                cutOffFrequency = readRegistryUInt(CUTOFF_FREQ_KEY, cutOffFrequency);
                echoSuppressionLevelNewEchoCancellation = readRegistryInt(ECHO_SUPPRESSION_LEVEL_KEY, echoSuppressionLevelNewEchoCancellation);
            }
            
            // The default is the property's current value, false, because the field has not been
            // loaded yet.
            instructorSpeakerMutedSetting = readRegistryBool(INSTRUCTOR_SPEAKER_MUTED_KEY, InstructorSpeakerMutedSetting);


            // The filter is set on both roles here, while the CutOffFrequency setter updates it
            // only on a manikin.
            BiQuadFilter.setHiPassFilter(cutOffFrequency);
           
            // Set sample rate and buffer size based on values in app.config
            soundQualitySetting = SoundQuality.HIGH;
            // This branch always runs because the line above just set HIGH, so every start uses
            // HighQualitySampleRate and HighQualityBufferSize. NormalSampleRate and
            // NormalBufferSize keep the app.config values captured at type initialization.
            if (soundQualitySetting == SoundQuality.HIGH)
            {
                SampleRate = HighQualitySampleRate;
                BufferSize = HighQualityBufferSize;
                WaveParameters.SAMPLESEC = SampleRate;
                // Integer arithmetic before conversion to double: for example, BufferSize 640 and
                // SampleRate 16000 give (1000*640/2)/16000 = 20.
                frameInterval = (1000 * BufferSize / 2) / SampleRate;
            }

            // The app.config default volumes replace the built-in defaults before the registry is
            // consulted. UInt32.Parse throws on text that is not a valid unsigned number.
            if (defMicVolStr != null)
            {
                ManikinDefaultMicVolume = UInt32.Parse(defMicVolStr);
            }
            if (defSpeakerVolStr != null)
            {
                manikinSpeakerVolume = UInt32.Parse(defSpeakerVolStr);
            }
            // The mic default is ManikinDefaultMicVolume (30000 unless configured), so the 45874
            // initializer on manikinMicVolume never takes effect.
            manikinMicVolume = readRegistryUInt(MANIKIN_MIC_VOLUME_KEY, ManikinDefaultMicVolume);
            manikinMicMuted = readRegistryBool(MANIKIN_MIC_MUTED_KEY, manikinMicMuted);
            // Speaker volume resolves in order: registry, then ManikinDefaultSpeakerVolume, then
            // the 45874 initializer.
            manikinSpeakerVolume = readRegistryUInt(MANIKIN_SPEAKER_VOLUME_KEY, manikinSpeakerVolume);
            manikinSpeakerMuted = readRegistryBool(MANIKIN_SPEAKER_MUTED_KEY, manikinSpeakerMuted);

            useNoiseReduction = readRegistryBool(ENABLE_MANIKIN_NOISE_REDUCTION_KEY, useNoiseReduction);

            // readRegistry returns null when the value or the key is missing, so the empty-string
            // fallback below keeps the property non-null.
            manualConnectAddresses = readRegistry(MANUAL_CONNECT_ADDRESSES);
            if (manualConnectAddresses == null)
            {
                manualConnectAddresses = ""; // Always known if no value in registry
            }

            // Set different Jitter Buffer parameters from sound quality if enabled
            if (jbParamsFromSoundQuality)
            {
                // Copies the high or normal jitter buffer preset to match the quality chosen
                // above.
                UpdateJbParamsFromSoundQuality();
            }
            
        } // constructor
        /// <summary>
        /// Convert the PC volume to the LinkBox volume. The LinkBox volume updates in steps of 1
        /// between 0 and 10. The PC volume updates in steps of 1 between 0 and 65535.
        /// The PC volume is scaled to the LinkBox range and rounded to the nearest step.
        /// </summary>
        /// <param name="PCVolume">Volume between 0 and 65535.</param>
        /// <returns>LinkBox volume between 0 and 10.</returns>
        public static int convertPCVolumeToLinkboxVolume(uint PCVolume)
        {
            // Scales 0..65535 onto 0..10 and rounds half up, because the cast truncates a
            // non-negative value. For example, 32768 gives 5.0001 + 0.5, which becomes 5; 3277
            // gives 0.50004 + 0.5, which becomes 1; 65535 gives 10.
            return (int)(((double)PCVolume) / 65535.0 * 10.0 + 0.5); // +0,5 to round off correctly
        }
        // GET THE SINGLETON OBJECT
        public static ConfigManager sGet()
        {
            // Lazy creation: the first call runs the constructor, and every later call returns the
            // same object.
            if (sThis == null)
            {
                sThis = new ConfigManager();
            }

            return sThis;
        }

        public string LivePipeName { get; set; }
        public string FilePipeName { get; set; }

        public bool startMinimized{ get; set; }
        
        /// <summary>
        /// Sends the current value through the CutOffFrequency setter, so it is persisted again
        /// and, on a manikin, re-applied to the filter.
        /// </summary>
        public void InitCutOffFrequency()
        {
            CutOffFrequency = cutOffFrequency;
        }

        /// <summary>
        /// Returns the address to advertise for this station. When InterfaceIP is absent from
        /// app.config, a WMI query returns the first IP address of the first IP-enabled adapter
        /// that lists a non-null default gateway. If no adapter matches, or the query throws, the
        /// InterfaceIP setting is used, and if that is absent too the loopback address is used.
        /// When InterfaceIP is set, it is returned directly without a query.
        /// </summary>
        public string getLocalIpAddress()
        {
            string newAddress;
            try
            {
                // Get current network interface alive and with gateway
                if ((System.Configuration.ConfigurationManager.AppSettings["InterfaceIP"] == null))
                {
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE'");
                    foreach (ManagementObject queryObj in searcher.Get())
                    {
                        string[] str = (string[])(queryObj["DefaultIPGateway"]);
                        // A null gateway array means no gateway, so that adapter is skipped; an
                        // empty array never enters the inner loop.
                        if (str != null)
                            foreach (string tope in str)
                                if (str[0] != null)
                                    return ((string[])queryObj["IPAddress"])[0];
                    }
                }
            }
            catch (Exception e)
            {
                // Query failures are only reported, and control falls through to the InterfaceIP
                // and loopback fallbacks.
                ClientWarningManager.get().reportException(e, "ConfigManager.getLocalIpAddress(): ");
            }
            newAddress = System.Configuration.ConfigurationManager.AppSettings["InterfaceIP"];
            if (newAddress == null)
            {
                newAddress = IPAddress.Loopback.ToString(); // fail handling of network interface, use loopback instead
            }

            return newAddress; // use the local interface IP in vca session data
        }

        /// <summary>
        /// Parses the app.config default mic volume again on each call; it returns 30000 when the
        /// setting is absent and throws if the setting is not a valid uint.
        /// </summary>
        public uint getConfigMicVolume()
        {
            if (defMicVolStr != null)
            {
                ManikinDefaultMicVolume = UInt32.Parse(defMicVolStr);
            }
            return ManikinDefaultMicVolume;
        }

        /// <summary>
        /// Reads the role flag from the machine-wide key: any nonzero integer means manikin. A
        /// missing key or a value that is not an integer ends in the catch block, so the result is
        /// false.
        /// </summary>
        private bool GetIsManikin()
        {
            bool tmpIsManikin = false;

            try
            {
                RegistryKey sysMan = Registry.LocalMachine.OpenSubKey(SIMMAN3G_REG_KEY);
                // GetValue with a default of 0 returns a boxed 0 when the value is absent, so the
                // cast below runs only on a value that exists or on that 0.
                if (sysMan.GetValue(IsManikinRegKey, 0) != null)
                {
                    tmpIsManikin = ((int)sysMan.GetValue(IsManikinRegKey, 0) != 0);
                }
                sysMan.Close();
            }
            catch (System.Exception)
            {
            }

            return tmpIsManikin;
        }

        /// <summary>
        /// Stores the sender used by serializeAndSend; until this is called, all outgoing
        /// configuration is discarded.
        /// </summary>
        public void registerTcpManager(TcpManager tcpManager)
        {
            mTcpManager = tcpManager;
        }

        /// <summary>
        /// Turns the configured port number into ":port/" form, for example "12000" into ":12000/",
        /// and returns ":11006/" when the setting is absent.
        /// </summary>
        public string getAudioUdpPort()
        {
            string retAudioUdpPort = audioUdpPort;
            if (retAudioUdpPort == null)
            {
                retAudioUdpPort = UDP_AUDIO_PORT_STR;
            }
            else
            {
                retAudioUdpPort = ":" + retAudioUdpPort + @"/";
            }
            return retAudioUdpPort;
        }

        /// <summary>
        /// Same as getAudioUdpPort, but for linkBoxAudioUdpPort with the ":11005/" fallback.
        /// </summary>
        public string getLinkBoxAudioUdpPort()
        {
            string retAudioUdpPort = linkBoxAudioUdpPort;
            if (retAudioUdpPort == null)
            {
                retAudioUdpPort = LINK_BOX_UDP_AUDIO_PORT_STR;
            }
            else
            {
                retAudioUdpPort = ":" + retAudioUdpPort + @"/";
            }
            return retAudioUdpPort;
        }

        /// <summary>
        /// Entry point for a received packet: extracts the binary payload and deserializes it with
        /// the type-restricting binder before dispatching.
        /// </summary>
        public void handleConfigParams(DataPacket dataPacket)
        {
            byte[] tmpContentsData = dataPacket.mContentsData.GetBinary();
            handleConfigParams(DeserializeClentServerCommInfo(tmpContentsData));
        }

        // All received configuration messages are handled here
        public void handleConfigParams(ClientServerCommInfo clientServerCommInfo)
        {
            // Routes by infoType. Echo canceller operations and manikin volume operations go to
            // their handlers. VOLUMEOP_INFO with DIALOGVOLUME sets the local playback channels.
            // Every other type is ignored.
            if (clientServerCommInfo.infoType == (CommInfoType.newEchoCancellerOp))
            {
                handleEchoCancellerConfig(clientServerCommInfo.echoCancellerOperation);
            }
            else
            {
                if (clientServerCommInfo.infoType == (CommInfoType.manikinVolume))
                {
                    handleVolumeConfig(clientServerCommInfo.volumeOpInfo);
                }
                else if (clientServerCommInfo.infoType == CommInfoType.VOLUMEOP_INFO &&
                         clientServerCommInfo.volumeOpInfo.volumeSetting == VolumeOperations.DIALOGVOLUME)
                {
                    // The volume of the sound files played on this station (the pipe's Start), in percent;
                    // the players mix under the names of their AudioPlayerChannel.
                    float dialogVolume = clientServerCommInfo.volumeOpInfo.volumeLevel / 100f;
                    // The percent level becomes a 0..1 factor, for example 75 gives 0.75, and is
                    // applied to both the Local and AudioRoute player channels.
                    VoiceManager.sGet().SetAttendeeVolume(AudioPlayerChannel.Local.ToString(), dialogVolume);
                    VoiceManager.sGet().SetAttendeeVolume(AudioPlayerChannel.AudioRoute.ToString(), dialogVolume);
                }
            }
        }

        /// <summary>
        /// Applies an echo canceller or two-way operation while holding threadLock1. Each operation
        /// acts only when it changes the current state, so a repeated message does nothing. The
        /// change delegates are invoked inside the lock.
        /// </summary>
        private void handleEchoCancellerConfig(EchoCancellerOperation echoCancellerOperation)
        {
            lock (threadLock1)
            {
                if ((echoCancellerOperation == EchoCancellerOperation.ENABLE_TWO_WAY_COMMUNICATION) &&
                    (TwoWayCommunicationEnabled == false))
                {
                    // The property setter persists the new state before the delegate notifies the
                    // UI.
                    TwoWayCommunicationEnabled = true;
                    twoWayCommunicationStateChange(true);
                    if (IsManikin == false)
                    {
                        // When two way communication enabled no reason to remove manikin mic
                        disablePeerInstructorAudioInManikinChannel = false;
                    }
                }
                else
                {
                    if ((echoCancellerOperation == EchoCancellerOperation.DISABLE_TWO_WAY_COMMUNICATION) &&
                        (TwoWayCommunicationEnabled == true))
                    {
                        TwoWayCommunicationEnabled = false;
                        // Asks VoiceManager to collect delay metrics again after two-way
                        // communication is turned off.
                        VoiceManager.sGet().wantsDelayMetrics = true;
                        twoWayCommunicationStateChange(false);

                        if (IsManikin == false)
                        {
                            // Restores the peer instructor audio setting captured from app.config
                            // at construction, through VoiceManager instead of the static field.
                            VoiceManager.sGet().SetEnableDisablePeerInstructorAudioInManikinChannel(initialDisablePeerInstructorAudioInManikinChannelSetting);
                        }
                    }
                    else
                    {
                        if ((echoCancellerOperation == EchoCancellerOperation.REPORT_ENABLE_ECHO_CANCELLATION_FAILED))
                        {
                            // The failure report is sent by a manikin and shown only on an
                            // instructor; the UI is told that two-way communication is off.
                            if (IsManikin == false)
                            {
                                MessageBox.Show(ENABLE_MANIKIN_ECHO_CANCELLER_FAILED_MSG);
                                twoWayCommunicationStateChange(false);
                            }
                        }
                        else
                        {
                            if ((echoCancellerOperation == EchoCancellerOperation.ECHO_CANCELLING_DISABLE) &&
                                (useNewEchoCancellation == true))
                            {
                                // Sets the field directly rather than EchoCancellingEnabled, so
                                // this incoming change is not written to the registry.
                                useNewEchoCancellation = false;
                                VoiceManager.sGet().wantsDelayMetrics = true;

                                echoCancellingStateChange(false);
                                ClientWarningManager.get().reportTrace("EchoCancellingEnabled=" + useNewEchoCancellation.ToString());
                            }
                            else
                            {
                                if ((echoCancellerOperation == EchoCancellerOperation.ECHO_CANCELLING_ENABLE) &&
                                    (useNewEchoCancellation == false))
                                {
                                    // Same as the disable branch: the new state is not persisted,
                                    // and delay metrics are requested only when disabling.
                                    useNewEchoCancellation = true;
                                    echoCancellingStateChange(true);
                                    ClientWarningManager.get().reportTrace("EchoCancellingEnabled=" + useNewEchoCancellation.ToString());
                                }
                            }
                        }
                    }

                }
            }

        }

        /// <summary>
        /// On a manikin, applies the received operation to the local mic, speaker or processing
        /// settings, then notifies volumeChange. On an instructor, only notifies volumeChange and
        /// records the noise reduction state. volumeLevel carries a volume, a 0/1 flag, a frequency
        /// or a level, depending on volumeSetting.
        /// </summary>
        private void handleVolumeConfig(VolumeOpInfo volumeOpInfo)
        {
            if (IsManikin == true)
            {
                switch (volumeOpInfo.volumeSetting)
                {
                    case VolumeOperations.manikinMicVolumeAdjust:
                        VoiceManager.sGet().Mic.SetMicVolume(volumeOpInfo.volumeLevel);
                        break;
                    case VolumeOperations.manikinSpeakerVolumeAdjust:
                        VoiceManager.sGet().masterSpeaker.SetMasterSpeakerVolume(volumeOpInfo.volumeLevel);
                        break;
                    case VolumeOperations.manikinMuteMic:
                        VoiceManager.sGet().Mic.MuteMic();
                        break;
                    case VolumeOperations.manikinMuteSpeaker:
                        VoiceManager.sGet().masterSpeaker.MuteSpeaker();
                        break;
                    case VolumeOperations.manikinUnMuteMic:
                        VoiceManager.sGet().Mic.UnMuteMic();
                        break;
                    case VolumeOperations.manikinUnMuteSpeaker:
                        VoiceManager.sGet().masterSpeaker.UnMuteSpeaker();
                        break;
                    case VolumeOperations.manikinNoiseReduction:
                        // Only a level of exactly 1 means on; any other value means off.
                        bool noiseReductionSetting = (volumeOpInfo.volumeLevel == 1);
                        if (useNoiseReduction != noiseReductionSetting)
                        {
                            // The setter persists the value and fires manikinNoiseReductionChange;
                            // after that, the codec and WebRTC processing are rebuilt and the
                            // applied value is sent back to the instructor.
                            ManikinNoiseReductionSetting = noiseReductionSetting;
                            VoiceManager.sGet().initCodec();
                            VoiceManager.sGet().webRTC_ConfigChanged();
                            sendConfigUpdate(VolumeOperations.manikinNoiseReduction, (uint)(useNoiseReduction ? 1 : 0));
                        }
                        // Marked as received even when the value did not change, so a later
                        // instructorStateChanged will echo it back.
                        manikinNoiseReductionSettingReceived = true;
                        break;
                    case VolumeOperations.manikinCutOffFreqeuncy:
                        // On a manikin, the CutOffFrequency setter also updates the high-pass
                        // filter, then persists the value.
                        CutOffFrequency = volumeOpInfo.volumeLevel;
                        break;
                    case VolumeOperations.manikinEchoSuppressionLevel:
                        // The level arrives as uint and is compared as int. The received flag is
                        // set only when the value actually changes.
                        if ((int)volumeOpInfo.volumeLevel != EchoSuppressionLevel)
                        {
                            EchoSuppressionLevel = ((int)volumeOpInfo.volumeLevel);
                            manikinEchoSuppressionLevelSettingReceived = true;
                            VoiceManager.sGet().webRTC_ConfigChanged();

                            ClientWarningManager.get().reportTrace("EchoSuppressionLevel=" + EchoSuppressionLevel);
                        }
                        break;
                    default:
                        ClientWarningManager.get().reportError("configManager: handleVolumeConfig received unknown volumeOpInfo-value");
                        break;
                } // switch
                // Runs after every case, including the default one, so the UI sees even
                // unrecognized operations.
                volumeChange((volumeOpInfo.volumeSetting), (volumeOpInfo.volumeLevel));
            }
            else
            {
                volumeChange((volumeOpInfo.volumeSetting), (volumeOpInfo.volumeLevel));

                if (volumeOpInfo.volumeSetting == VolumeOperations.manikinNoiseReduction)
                {
                    bool noiseReductionSetting = (volumeOpInfo.volumeLevel == 1);
                    if (useNoiseReduction != noiseReductionSetting)
                    {
                        // Instructor side: persists the value and fires the change delegate,
                        // without rebuilding the codec and without replying.
                        ManikinNoiseReductionSetting = noiseReductionSetting;
                    }
                    manikinNoiseReductionSettingReceived = true;
                }
            }
        }

        /// <summary>
        /// Records that the instructor's sound quality has arrived, then applies the rate and
        /// buffer size only when either differs from the current ones.
        /// </summary>
        private void handleSoundQualityConfig(SoundQualityInfo soundQualityInfo)
        {
            soundQualitySettingReceived = true;

            // Set new quality setting and notify GUI
            if ((soundQualityInfo.sampleRate != SampleRate) || (soundQualityInfo.bufferSize != BufferSize))
            {
                setSoundQualitySetting((int)soundQualityInfo.sampleRate, (int)soundQualityInfo.bufferSize);

                if (IsManikin)
                {
                    sendSoundQualityConfigUpdate(SampleRate, BufferSize);
                }
            }
        }

        /// <summary>
        /// Sends an echo canceller operation to the peer; nothing is applied locally.
        /// </summary>
        public void sendConfigUpdate(EchoCancellerOperation ecOperation)
        {
            ContentsData tmpEchoCancellerContentsData = buildConfigContentsData();
            
            // Fill and send
            ClientServerCommInfo tmpClientServerCommInfo = new ClientServerCommInfo(CommInfoType.newEchoCancellerOp);
            tmpClientServerCommInfo.echoCancellerOperation = ecOperation;
            serializeAndSend(tmpEchoCancellerContentsData, tmpClientServerCommInfo);
        }

        /// <summary>
        /// Sends a volume operation to the peer and then mirrors it locally: link box levels are
        /// converted to the 0..10 scale, the audio route gets a 0..1 volume, and the matching
        /// persisted property is updated. Operations not listed in the switch are only sent.
        /// </summary>
        public void sendConfigUpdate(VolumeOperations volOp, uint volume)
        {
            ContentsData tmpEchoCancellerContentsData = buildConfigContentsData();

            ClientServerCommInfo tmpClientServerCommInfo = new ClientServerCommInfo(CommInfoType.manikinVolume);
            tmpClientServerCommInfo.volumeOpInfo.volumeLevel = volume;
            tmpClientServerCommInfo.volumeOpInfo.volumeSetting = volOp;
            serializeAndSend(tmpEchoCancellerContentsData, tmpClientServerCommInfo);

            if (volOp == VolumeOperations.manikinNoiseReduction)
            {
                // Activate the changed settings locally!
                if (manikinNoiseReductionChange != null)
                {
                    // Runs the local noise reduction change handler after sending, so the change
                    // takes effect on this station as well.
                    manikinNoiseReductionChange();
                }
            }

            switch (volOp)
            {
                case VolumeOperations.manikinSpeakerVolumeAdjust:
                    // A volume adjustment also clears the persisted speaker mute flag.
                    ManikinSpeakerMuted = false;
                    VoiceManager tmpVoiceManager = VoiceManager.sGet(); // get local instance
                    if (tmpVoiceManager.HasLinkBoxChannel)
                    {
                        // Volume must be converted from vca volume sent in command into linkbox volume 
                        // to be consistent with manikin and instructor when different versions of linkbox
                        tmpVoiceManager.LinkBoxSpeakerVolume = (uint)convertPCVolumeToLinkboxVolume(volume);
                    }
                    // Register audio route flag to be used setting volume in PCMSpeaker for instance
                    // because volume range for VCA and AudioRoute is greately different
                    if (tmpVoiceManager.getDeviceConfiguration().EnableAudioRoute == true)
                    {
                        // The audio route takes a fraction of the PC range, for example 49151
                        // gives about 0.75. The guard leaves it at 0.0 if the range is empty,
                        // which avoids a division by zero.
                        double audioRouteVolume = 0.0;
                        if (maxVolume > minVolume)
                        {
                            audioRouteVolume = ((volume - (double)minVolume) / (maxVolume - minVolume));
                        }
                        tmpVoiceManager.AdjustAudioRouteVolume(audioRouteVolume);
                    }
                    ManikinSpeakerVolume = volume;
                    break;
                case VolumeOperations.manikinMicVolumeAdjust:
                    tmpVoiceManager = VoiceManager.sGet();
                    if (tmpVoiceManager.HasLinkBoxChannel)
                    {
                        // Volume must be converted from vca volume sent in command into linkbox volume 
                        tmpVoiceManager.LinkBoxMicVolume = (uint)convertPCVolumeToLinkboxVolume(volume);
                    }
                    ManikinMicVolume = volume;
                    break;
                case VolumeOperations.manikinMuteMic:
                    ManikinMicMuted = true;
                    tmpVoiceManager = VoiceManager.sGet();
                    if (tmpVoiceManager.HasLinkBoxChannel)
                    {
                        // Muting sets the link box level to 0, because the link box is given only
                        // a level here.
                        tmpVoiceManager.LinkBoxMicVolume = 0;
                    }
                    break;
                case VolumeOperations.manikinUnMuteMic:
                    ManikinMicMuted = false;
                    tmpVoiceManager = VoiceManager.sGet();
                    if (tmpVoiceManager.HasLinkBoxChannel)
                    {
                        // Unmuting restores the link box from the volume argument, so callers must
                        // pass the level they want back.
                        tmpVoiceManager.LinkBoxMicVolume = (uint)convertPCVolumeToLinkboxVolume(volume);
                    }
                   break;
                case VolumeOperations.manikinMuteSpeaker:
                    ManikinSpeakerMuted = true;
                    tmpVoiceManager = VoiceManager.sGet();
                    if (tmpVoiceManager.HasLinkBoxChannel)
                    {
                        tmpVoiceManager.LinkBoxSpeakerVolume = 0;
                    }
                    if (tmpVoiceManager.getDeviceConfiguration().EnableAudioRoute == true)
                    {
                        // Audio route mute is a separate flag in VoiceManager, so its stored
                        // volume is kept for unmuting.
                        tmpVoiceManager.MuteAudioRouteVolume(true);
                    }
                    break;
                case VolumeOperations.manikinUnMuteSpeaker:
                    ManikinSpeakerMuted = false;
                    tmpVoiceManager = VoiceManager.sGet();
                    if (tmpVoiceManager.HasLinkBoxChannel)
                    {
                        tmpVoiceManager.LinkBoxSpeakerVolume = (uint)convertPCVolumeToLinkboxVolume(volume);
                    }
                    if (tmpVoiceManager.getDeviceConfiguration().EnableAudioRoute == true)
                    {
                        tmpVoiceManager.MuteAudioRouteVolume(false);
                    }
                    break;
                case VolumeOperations.manikinCutOffFreqeuncy:
                    tmpVoiceManager = VoiceManager.sGet();
                    if (tmpVoiceManager.HasLinkBoxChannel)
                    {
                        // The link box receives the raw frequency; no scaling is applied here.
                        tmpVoiceManager.LinkBoxCutOffFrequency = volume;
                    }
                    CutOffFrequency = volume;
                    break;
                case VolumeOperations.manikinEchoSuppressionLevel:
                    EchoSuppressionLevel = ((int)volume);
                    // Sending a level counts as having it, so a manikin sending its own level will
                    // also echo it back on reconnect.
                    manikinEchoSuppressionLevelSettingReceived = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Instructor-only shortcut that re-applies the current rate and buffer size.
        /// </summary>
        public void sendSoundQualityConfigUpdate()
        {
            if (!IsManikin)
            {
                sendSoundQualityConfigUpdate(SampleRate, BufferSize);
            }
        }

        /// <summary>
        /// Applies the rate and buffer size locally through setSoundQualitySetting; it builds no
        /// message itself.
        /// </summary>
        public void sendSoundQualityConfigUpdate(int sampleRate, int bufferSize)
        {
            setSoundQualitySetting(sampleRate, bufferSize); // Set new quality setting and notify GUI
        }

        /// <summary>
        /// Creates a new configuration envelope for each message; serializeAndSend fills in its
        /// binary body.
        /// </summary>
        public ContentsData buildConfigContentsData()
        {
            return new ContentsData()
            {
                mType = ContentsType.CONFIGURATION,
                mLayoutKind = LayoutKind.VCA_BINARY,
                mFormatterVersion = ""
            };
        }

        /// <summary>
        /// Serializes the message into the envelope, stamps the sender name and hands the packet to
        /// the TcpManager. Without a registered TcpManager the message is silently dropped.
        /// </summary>
        public void serializeAndSend(ContentsData contensData, ClientServerCommInfo commInfo)
        {
            if (mTcpManager != null)
            {
                contensData.SetBinary(SerializeClentServerCommInfo(commInfo));

                DataPacket outDataPacket = new DataPacket()
                {
                    mSenderId = HostNameInfo.GetBonjourAndAliveDataName(),
                    mContentsData = contensData
                };

                mTcpManager.SendDataPacket(outDataPacket);
            }
        }

        /// <summary>
        /// When the manikin connection comes up, the instructor pushes its full state: two-way and
        /// echo cancelling first, then sound quality, noise reduction, cut-off, speaker and mic
        /// volume, and echo suppression. Other connection states are ignored.
        /// </summary>
        public void manikinStateChanged(ConnectionStatus connState)
        {
            if (connState == ConnectionStatus.CONNECTED)
            {
                if (IsManikin == false)
                {
                    if (TwoWayCommunicationEnabled == true)
                    {
                        sendConfigUpdate(EchoCancellerOperation.ENABLE_TWO_WAY_COMMUNICATION);
                        twoWayCommunicationStateChange(true);
                    }
                    else
                    {
                        sendConfigUpdate(EchoCancellerOperation.DISABLE_TWO_WAY_COMMUNICATION);
                        twoWayCommunicationStateChange(false);
                    }

                    if (EchoCancellingEnabled == true)
                    {
                        sendConfigUpdate(EchoCancellerOperation.ECHO_CANCELLING_ENABLE);
                    }
                    else
                    {
                        sendConfigUpdate(EchoCancellerOperation.ECHO_CANCELLING_DISABLE);
                    }
                }
                if (IsManikin == false)
                {
                    sendSoundQualityConfigUpdate(SampleRate, BufferSize);
                    sendConfigUpdate(VolumeOperations.manikinNoiseReduction, (uint)(useNoiseReduction ? 1 : 0));
                    sendConfigUpdate(VolumeOperations.manikinCutOffFreqeuncy, CutOffFrequency);
                    // Because sendConfigUpdate mirrors locally, this also clears and persists
                    // ManikinSpeakerMuted on every connect.
                    sendConfigUpdate(VolumeOperations.manikinSpeakerVolumeAdjust, ManikinSpeakerVolume);
                    sendConfigUpdate(VolumeOperations.manikinMicVolumeAdjust, ManikinMicVolume);

                    // Sends the static level field, which holds the same value as
                    // EchoSuppressionLevel.
                    sendConfigUpdate(VolumeOperations.manikinEchoSuppressionLevel, (uint)echoSuppressionLevelNewEchoCancellation);
                }
            }
        }

        /// <summary>
        /// When the instructor connects to a manikin, the manikin reports its live mic and speaker
        /// levels, and echoes back only the settings it has already received from an instructor. On
        /// an instructor, a HIGH setting is re-applied locally.
        /// </summary>
        public void instructorStateChanged(ConnectionStatus connState)
        {
            if (connState == ConnectionStatus.CONNECTED)
            {
                if (IsManikin)
                {
                    uint tmpMicVol = 0;
                    uint tmpSpeakerVol = 0;

                    // The levels are read from the devices, not from the stored settings, so the
                    // instructor sees the actual hardware volume.
                    VoiceManager.sGet().Mic.GetMicVol(ref tmpMicVol);
                    VoiceManager.sGet().masterSpeaker.GetMasterSpeakerVolume(ref tmpSpeakerVol);

                    sendConfigUpdate(VolumeOperations.manikinCurrentMicVolume, tmpMicVol);
                    sendConfigUpdate(VolumeOperations.manikinCurrentSpeakerVolume, tmpSpeakerVol);

                    // Only send it to instructor if we got mandatory info from instructor bevor
                    if (soundQualitySettingReceived)
                    {
                        // Manikin has received mandatory info from instructor. 
                        // Manikin should send audio quality preferences to instructor
                        sendSoundQualityConfigUpdate(SampleRate, BufferSize);
                    }

                    // Only send it to instructor if we got mandatory info from instructor bevor
                    if (manikinNoiseReductionSettingReceived)
                    {
                        // Manikin has received mandatory info from instructor. 
                        // Manikin should send noise Reduction preferences to instructor
                        sendConfigUpdate(VolumeOperations.manikinNoiseReduction, (uint)(useNoiseReduction ? 1 : 0));
                    }

                    // Only send it to instructor if we got mandatory info from instructor bevor
                    if (manikinEchoSuppressionLevelSettingReceived)
                    {
                        // Manikin has received mandatory info from instructor. 
                        // Manikin should send it's EchoSuppressionLevel to instructor
                        sendConfigUpdate(VolumeOperations.manikinEchoSuppressionLevel, (uint)echoSuppressionLevelNewEchoCancellation);
                    }
                }
                else
                {
                    // Only HIGH triggers this; a NORMAL setting leaves the current values
                    // untouched.
                    if (SoundQualitySetting == SoundQuality.HIGH)
                    {
                        sendSoundQualityConfigUpdate(SampleRate, BufferSize);
                    }
                }
            }
        }

        /// <summary>
        /// Manikin only: tells the instructor that enabling echo cancellation failed, which makes
        /// the instructor show a message box.
        /// </summary>
        public void handleEchoCancellerActivationError()
        {
            if (IsManikin)
            {
                sendConfigUpdate(EchoCancellerOperation.REPORT_ENABLE_ECHO_CANCELLATION_FAILED);
            }
        }

        /// <summary>
        /// Each setter replaces the previous delegate, so only one handler per event is kept.
        /// </summary>
        public void setTwoWayCommunicationSettingChangeDelegate(ChangeEchoCancellerState callback)
        {
            twoWayCommunicationStateChange = callback;
        }

        public void setEchoCancellingStateChangeDelegate(ChangeEchoCancellerState callback)
        {
            echoCancellingStateChange = callback;
        }
        public void setVolumeLevelChangeDelegate(ChangeVolumeLevel callback)
        {
            volumeChange = callback;
        }

        public void setManikinNoiseReductionChangeDelegate(ChangeManikinNoiseReduction callback)
        {
            manikinNoiseReductionChange = callback;
        }

        // ***************************************************
        // UTIL SERIALIZE DESERILIZE CLIENT SERVER COMM INFO
        static private BinaryFormatter binaryFormatter = new BinaryFormatter() { Binder = new CommInfoBinder() };

        /// <summary>
        /// Restricts deserialized types to this application's own types and simple system values.
        /// </summary>
        private sealed class CommInfoBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the requested type and allows only types from the assembly that defines
            /// ClientServerCommInfo, plus primitives, enums and strings from the core library.
            /// Anything else, including arrays and collections from the core library, throws
            /// SerializationException, which makes the deserializer below return null.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type != null &&
                    (type.Assembly == typeof(ClientServerCommInfo).Assembly ||
                     (type.Assembly == typeof(object).Assembly && (type.IsPrimitive || type.IsEnum || type == typeof(string)))))
                {
                    return type;
                }
                throw new SerializationException("Type not allowed: " + typeName);
            }
        }

        /// <summary>
        /// The lock serializes use of the one shared formatter. It returns the serialized bytes, or
        /// null if serialization throws.
        /// </summary>
        static private byte[] SerializeClentServerCommInfo(ClientServerCommInfo clientServerCommInfo)
        {
            lock (binaryFormatter)
            {
                MemoryStream memoryStream = new MemoryStream();
                try
                {
                    binaryFormatter.Serialize(memoryStream, clientServerCommInfo);
                    return memoryStream.ToArray();
                }
                catch (System.Exception)
                {
                }
            }

            return (null);
        }
        /// <summary>
        /// Shares the formatter lock with serialization. It returns null for a malformed payload or
        /// a type the binder rejects.
        /// </summary>
        static private ClientServerCommInfo DeserializeClentServerCommInfo(byte[] aData)
        {
            lock (binaryFormatter)
            {
                MemoryStream memoryStream = new MemoryStream(aData);
                try
                {
                    return (ClientServerCommInfo)(binaryFormatter.Deserialize(memoryStream));
                }
                catch (System.Exception)
                {
                    // base64 string of data sent may help to track down what config data causes this failure ....
                    Convert.ToBase64String(aData);
                }
            }
            return (null);
        }
        // ***************************************************
        // BEGIN SlimDax AUDIO ROUTING SETTINGS ///////////////
        public void setSoundQualitySetting(int sampleRate, int bufferSize)
        {
            // Update only if values are different from current values
            if ((sampleRate != SampleRate) || (bufferSize != BufferSize))
            {
                // Set sample rate and buffer size
                SampleRate = sampleRate;
                // The whole method acts only when the rate or buffer size differs, so repeating
                // the current values is a no-op. Otherwise it updates the wave parameters,
                // reclassifies quality, notifies, persists and recomputes the frame interval.
                BufferSize = bufferSize;
                WaveParameters.SAMPLESEC = SampleRate;

                // Quality is judged against the app.config normal values: with normal 8000/320, a
                // request of 16000/320 becomes HIGH, and 8000/320 becomes NORMAL.
                if ((SampleRate > NormalSampleRate) || (BufferSize > NormalBufferSize))
                {
                    soundQualitySetting = SoundQuality.HIGH;
                }
                else
                {
                    soundQualitySetting = SoundQuality.NORMAL;
                }

                // to make sure it is always the current setting
                if (soundQualityChange != null)
                {
                    // Handlers run before frameInterval and the jitter buffer settings are updated
                    // below, so during the callback those still hold the previous values.
                    soundQualityChange();
                }

                writeRegistry(SOUND_QUALITY_KEY, soundQualitySetting);

                // Same integer formula as in the constructor; for example, BufferSize 320 and
                // SampleRate 8000 give 20.
                frameInterval = (1000 * BufferSize / 2) / SampleRate;
                
                // Set different Jitter Buffer parameters from sound quality if enabled
                if (jbParamsFromSoundQuality)
                {
                    UpdateJbParamsFromSoundQuality();
                }
            }
        }

        // Use app.config HighQualitySampleRate und HighQualityBufferSize ///////
        public string SoundQualitySetting
        {
            // Setting a quality string picks the preset rates: HIGH selects the high-quality pair,
            // and any other string selects the normal pair while the given string is still stored
            // and persisted.
            get { return soundQualitySetting; }
            set
            {
                // String equality compares content, so assigning the current setting again does
                // nothing.
                if (value != soundQualitySetting)
                {
                    // New rate and buffer size parameters
                    soundQualitySetting = value;
                    int tmpSampleRate = ConfigManager.NormalSampleRate;
                    int tmpBufferSize = ConfigManager.NormalBufferSize;
                    if (value == SoundQuality.HIGH)
                    {
                        tmpSampleRate = ConfigManager.HighQualitySampleRate;
                        tmpBufferSize = ConfigManager.HighQualityBufferSize;
                    }

                    // Set sample rate and buffer size
                    SampleRate = tmpSampleRate;
                    // Updates SampleRate, BufferSize and the wave parameters together, so these
                    // stay consistent before the change handler runs.
                    BufferSize = tmpBufferSize;
                    WaveParameters.SAMPLESEC = SampleRate;

                    // to make sure it is always the current setting
                    if (soundQualityChange != null)
                    {
                        soundQualityChange();
                    }

                    writeRegistry(SOUND_QUALITY_KEY, soundQualitySetting);

                    // Recomputed from the new rate and size, as in setSoundQualitySetting.
                    frameInterval = (1000 * BufferSize / 2) / SampleRate;

                    // Set different Jitter Buffer parameters from sound quality if enabled
                    if (jbParamsFromSoundQuality)
                    {
                        UpdateJbParamsFromSoundQuality();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the high or normal jitter buffer preset into the live fields and derives two
        /// limits from the new maximum size. For example, a size of 70 with a start border of 90
        /// gives a shrink border of 63 and a dynamic prefetch cap of (int)(70/1.4) = 50; a size of
        /// 6 gives 5 and 4.
        /// </summary>
        public void UpdateJbParamsFromSoundQuality()
        {
            if (soundQualitySetting == SoundQuality.HIGH)
            {
                reorderCompressedFrames = highQualityReorderCompressedFrames;
                jBufMaxSize = highQualityJBufMaxSize;
                jbPrefetchSize = highQualityJbPrefetchSize;
                dynJbPrefetchFromJitter = highQualityDynJbPrefetchFromJitter;
                shrinkToPrefetchDelOldest = highQualityShrinkToPrefetchDelOldest;
                // Integer percentage of the maximum size; the division truncates.
                shrinkToPrefetchBorder = (jBufMaxSize * shrinkToPrefetchStartBorder) / 100;
                maxDynJbPrefetchSize = (int)(jBufMaxSize / 1.4);
                compensateLostFrames = highQualityCompensateLostFrames;
            }
            else // normal quality
            {
                reorderCompressedFrames = lowQualityReorderCompressedFrames;
                jBufMaxSize = lowQualityJBufMaxSize;
                jbPrefetchSize = lowQualityJbPrefetchSize;
                dynJbPrefetchFromJitter = lowQualityDynJbPrefetchFromJitter;
                shrinkToPrefetchDelOldest = lowQualityShrinkToPrefetchDelOldest;
                shrinkToPrefetchBorder = (jBufMaxSize * shrinkToPrefetchStartBorder) / 100;
                maxDynJbPrefetchSize = (int)(jBufMaxSize / 1.4);
                compensateLostFrames = lowQualityCompensateLostFrames;
            }
        }

        /// <summary>
        /// Writes to the registry on every assignment, even when the value is unchanged.
        /// </summary>
        public bool InstructorSpeakerMutedSetting
        {
            get { return instructorSpeakerMutedSetting; }
            set
            {
                instructorSpeakerMutedSetting = value;
                writeRegistry(INSTRUCTOR_SPEAKER_MUTED_KEY, value ? "TRUE" : "FALSE");
            }
        }

        /// <summary>
        /// Reads and writes the static flag also used by the echo canceller handler, but only this
        /// setter persists it.
        /// </summary>
        public bool EchoCancellingEnabled
        {
            get { return useNewEchoCancellation; }
            set
            {
                useNewEchoCancellation = value;
                writeRegistry(ENABLE_MANIKIN_ECHO_CANCELLER_KEY, value ? "TRUE" : "FALSE");
            }
        }

        /// <summary>
        /// Backed by the static field loaded from app.config and overridden from the registry in
        /// the constructor.
        /// </summary>
        public bool TwoWayCommunicationEnabled
        {
            get { return twoWayCommunicationEnabled; }
            set
            {
                twoWayCommunicationEnabled = value;
                writeRegistry(ENABLE_TWO_WAY_COMMUNICATION_KEY, value ? "TRUE" : "FALSE");
            }
        }

        /// <summary>
        /// Changes only on a different value; it persists first and then fires
        /// manikinNoiseReductionChange.
        /// </summary>
        public bool ManikinNoiseReductionSetting
        {
            get { return useNoiseReduction; }
            set
            {
                if (useNoiseReduction != value)
                {
                    useNoiseReduction = value;
                    writeRegistry(ENABLE_MANIKIN_NOISE_REDUCTION_KEY, value ? "TRUE" : "FALSE");

                    if (manikinNoiseReductionChange != null)
                    {
                        manikinNoiseReductionChange();
                    }
                }
            }
        }

        /// <summary>
        /// Persists only when the text changes; the constructor guarantees it starts non-null.
        /// </summary>
        public string ManualConnectAddresses
        {
            get { return manualConnectAddresses; }
            set
            {
                if (manualConnectAddresses != value)
                {
                    manualConnectAddresses = value;
                    writeRegistry(MANUAL_CONNECT_ADDRESSES, manualConnectAddresses);
                }
            }
        }

        /// <summary>
        /// Stored as decimal text so that readRegistryUInt can read it back.
        /// </summary>
        public uint ManikinMicVolume
        {
            get { return manikinMicVolume; }
            set
            {
                manikinMicVolume = value;
                writeRegistry(MANIKIN_MIC_VOLUME_KEY, value.ToString());
            }
        }

        public bool ManikinMicMuted
        {
            get { return manikinMicMuted; }
            set
            {
                manikinMicMuted = value;
                writeRegistry(MANIKIN_MIC_MUTED_KEY, value ? "TRUE" : "FALSE");
            }
        }

        public uint ManikinSpeakerVolume
        {
            get { return manikinSpeakerVolume; }
            set
            {
                manikinSpeakerVolume = value;
                writeRegistry(MANIKIN_SPEAKER_VOLUME_KEY, value.ToString());
            }
        }

        public bool ManikinSpeakerMuted
        {
            get { return manikinSpeakerMuted; }
            set
            {
                manikinSpeakerMuted = value;
                writeRegistry(MANIKIN_SPEAKER_MUTED_KEY, value ? "TRUE" : "FALSE");
            }
        }

        /// <summary>
        /// The high-pass filter is updated only when VoiceManager reports a manikin; the value is
        /// always persisted.
        /// </summary>
        public uint CutOffFrequency
        {
            get { return cutOffFrequency; }
            set
            {
                cutOffFrequency = value;

                // used on manikin - notOnManikin to avoid useless variable changes
                if (VoiceManager.sGet().mIsManikin == true)
                {
                    BiQuadFilter.setHiPassFilter(cutOffFrequency);
                }
                writeRegistry(CUTOFF_FREQ_KEY, value.ToString());
            }
        }

        /// <summary>
        /// Stored as decimal text and read back with readRegistryInt.
        /// </summary>
        public int EchoSuppressionLevel
        {
            get { return echoSuppressionLevelNewEchoCancellation; }
            set
            {
                echoSuppressionLevelNewEchoCancellation = value;
                writeRegistry(ECHO_SUPPRESSION_LEVEL_KEY, value.ToString());
            }
        }

        /// <summary>
        /// Only the exact text "TRUE" reads as true. Any other stored text, such as "true" or "1",
        /// reads as false rather than falling back to the default. The default is used only when
        /// the value is missing.
        /// </summary>
        public bool readRegistryBool(string key, bool defaultValue)
        {
            string value = readRegistry(key);
            if (value != null)
            {
                return value.Equals("TRUE");
            }

            return defaultValue;
        }

        /// <summary>
        /// Falls back to the default both when the value is missing and when its text is not a
        /// valid int, for example "abc".
        /// </summary>
        public int readRegistryInt(string key, int defaultValue)
        {
            string value = readRegistry(key);
            if (value != null)
            {
                int outValue = 0;
                if (Int32.TryParse(value, out outValue))
                {
                    return outValue;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Same as readRegistryInt, but for uint, so negative text also falls back to the default.
        /// </summary>
        public uint readRegistryUInt(string key, uint defaultValue)
        {
            string value = readRegistry(key);
            if (value != null)
            {
                uint outValue = 0;
                if (UInt32.TryParse(value, out outValue))
                {
                    return outValue;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Only a missing value uses the default; a stored empty string is returned as it is.
        /// </summary>
        public string readRegistryString(string key, string defaultValue)
        {
            string value = readRegistry(key);
            if (value != null)
            {
                return value;
            }

            return defaultValue;
        }
        
        /// <summary>
        /// Returns the value under the per-user key as text, so a DWORD 5 comes back as "5".
        /// Returns null when the value is absent, and also when the key is missing, because that
        /// case ends in the catch block.
        /// </summary>
        public string readRegistry(string key)
        {
            string sValue = null;
            try
            {
                RegistryKey vca = Registry.CurrentUser.OpenSubKey(VCA_REG_KEY);
                if (vca.GetValue(key) == null)
                {
                    return (sValue);
                }
                if (vca.GetValue(key, 0) != null)
                {
                    sValue = vca.GetValue(key, 0).ToString();
                }
                vca.Close();
            }
            catch (System.Exception)
            {
            }

            return sValue;
        }

        /// <summary>
        /// Opens the per-user key for writing, creating it when absent, and stores the text as a
        /// string value. Failures are swallowed, so the in-memory setting can differ from the
        /// persisted one.
        /// </summary>
        public void writeRegistry(string key, string value)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(VCA_REG_KEY, true);
                if (rk == null)
                {
                    rk = Registry.CurrentUser.CreateSubKey(VCA_REG_KEY);
                }
                rk.SetValue(key, value);
                rk.Close();
            }
            catch (System.Exception)
            {
            }

        }
        // END AUDIO ROUTING SETTINGS /////////////////////////
        // BEGIN SETTINGS CAME FROM APP.CONFIG ////////////////
        public static bool LogTrace = bool.Parse(ConfigurationManager.AppSettings.Get("LogTrace"));

        /// <summary>
        /// Static initializers run in the order written when the type is first used. Settings
        /// parsed with bool.Parse or int.Parse have no fallback, so a missing or malformed key
        /// makes type initialization throw.
        /// </summary>
        public static bool useNewEchoCancellation = false;
        /// <summary>
        /// Only the manikin variant is read in the constructor; this client flag is just loaded
        /// here.
        /// </summary>
        public static bool useNewEchoCancellationOnClient = bool.Parse(ConfigurationManager.AppSettings.Get("useNewEchoCancellationOnClient"));
        public static bool useNewEchoCancellationOnManikin = bool.Parse(ConfigurationManager.AppSettings.Get("useNewEchoCancellationOnManikin"));
        /// <summary>
        /// Overwritten on a manikin by one of the two OS-specific values below.
        /// </summary>
        public static int echoDelayNewEchoCancellation = int.Parse(ConfigurationManager.AppSettings.Get("echoDelayNewEchoCancellation"));
        public static int echoDelayNewEchoCancellation_WIN7_SOM = int.Parse(ConfigurationManager.AppSettings.Get("echoDelayNewEchoCancellation_WIN7_SOM"));
        public static int echoDelayNewEchoCancellation_XP_SOM = int.Parse(ConfigurationManager.AppSettings.Get("echoDelayNewEchoCancellation_XP_SOM"));
        public static int echoDelayCorrectionActiveNewEchoCancellation = int.Parse(ConfigurationManager.AppSettings.Get("echoDelayCorrectionActiveNewEchoCancellation"));
        public static int noiseSuppressionActiveNewEchoCancellation = int.Parse(ConfigurationManager.AppSettings.Get("noiseSuppressionActiveNewEchoCancellation"));
        /// <summary>
        /// Starting value of EchoSuppressionLevel; on an instructor, the registry may replace it.
        /// </summary>
        public static int echoSuppressionLevelNewEchoCancellation = int.Parse(ConfigurationManager.AppSettings.Get("echoSuppressionLevelNewEchoCancellation"));
        public static int noiseSuppressionLevelNewEchoCancellation = int.Parse(ConfigurationManager.AppSettings.Get("noiseSuppressionLevelNewEchoCancellation"));

        public static bool recordPlayedAndRecordedSound = bool.Parse(System.Configuration.ConfigurationManager.AppSettings.Get("recordPlayedAndRecordedSound"));
        public static bool recordWithEchoCancellation = bool.Parse(System.Configuration.ConfigurationManager.AppSettings.Get("recordWithEchoCancellation"));
        /// <summary>
        /// Starting value of TwoWayCommunicationEnabled; on an instructor, the registry may replace
        /// it.
        /// </summary>
        public static bool twoWayCommunicationEnabled = bool.Parse(System.Configuration.ConfigurationManager.AppSettings.Get("twoWayCommunicationEnabled"));
        public static bool useNoiseReduction = bool.Parse(ConfigurationManager.AppSettings.Get("useNoiseReduction"));
        public static int NoiseSuppressionAmount = Int32.Parse(ConfigurationManager.AppSettings.Get("NoiseSuppressionAmount"));
        public static bool useDirectedUDP = bool.Parse(ConfigurationManager.AppSettings.Get("UseDirectedUDP_VCA"));
        public static bool disablePlayback = bool.Parse(ConfigurationManager.AppSettings.Get("disablePlayback"));
        public static bool WLAN_DisableBackgroundScan = bool.Parse(ConfigurationManager.AppSettings.Get("WLAN_DisableBackgroundScan"));
        public static bool WLAN_EnableMultimediaStreaming = bool.Parse(ConfigurationManager.AppSettings.Get("WLAN_EnableMultimediaStreaming"));
        /// <summary>
        /// Captured into initialDisablePeerInstructorAudioInManikinChannelSetting before the
        /// constructor can clear it.
        /// </summary>
        public static bool disablePeerInstructorAudioInManikinChannel = bool.Parse(System.Configuration.ConfigurationManager.AppSettings.Get("disablePeerInstructorAudioInManikinChannel"));
        /// <summary>
        /// Either port string may be null; getAudioUdpPort and getLinkBoxAudioUdpPort supply the
        /// defaults.
        /// </summary>
        public static string audioUdpPort = ConfigurationManager.AppSettings.Get("audioUdpPort");
        public static string linkBoxAudioUdpPort = ConfigurationManager.AppSettings.Get("linkBoxAudioUdpPort");
        public static string muteManikinAudioWhenSpeaking = System.Configuration.ConfigurationManager.AppSettings.Get("muteManikinAudioWhenSpeaking");
        /// <summary>
        /// These four lines must stay in this order: NormalBufferSize and NormalSampleRate copy the
        /// app.config values before the constructor switches BufferSize and SampleRate to the
        /// high-quality values.
        /// </summary>
        public static int BufferSize = Int32.Parse(ConfigurationManager.AppSettings.Get("BufferSize"));
        public static int NormalBufferSize = BufferSize;
        public static int SampleRate = Int32.Parse(ConfigurationManager.AppSettings.Get("SampleRate"));
        public static int NormalSampleRate = SampleRate;
        public static int HighQualityBufferSize = Int32.Parse(ConfigurationManager.AppSettings.Get("HighQualityBufferSize"));
        public static int HighQualitySampleRate = Int32.Parse(ConfigurationManager.AppSettings.Get("HighQualitySampleRate"));
        public static int EchoSupressionAmount = Int32.Parse(ConfigurationManager.AppSettings.Get("echoSupression"));
        public static int CompressionQuality = Int32.Parse(ConfigurationManager.AppSettings.Get("CompressionQuality"));
        public static bool UseSpeexPerceptualEnhancement = Boolean.Parse(System.Configuration.ConfigurationManager.AppSettings.Get("useSpeexPerceptualEnhancement"));
        public static string Compression = ConfigurationManager.AppSettings.Get("Compression");
        public static string BroadcastAddress = ConfigurationManager.AppSettings.Get("Broadcast");
        public static string UpdateServiceHeartbeatInterval = ConfigurationManager.AppSettings.Get("UpdateServiceHeartbeatInterval");
        public static string UpdateServiceHeartbeatAddress = ConfigurationManager.AppSettings.Get("UpdateServiceHeartbeatAddress");
        public static string UpdateServiceHeartbeatString = ConfigurationManager.AppSettings.Get("UpdateServiceHeartbeatString");
        public static string ShowStatistics = ConfigurationManager.AppSettings.Get("showStatistics");
        /// <summary>
        /// Default used when ManikinDefaultMicVolume is absent from app.config.
        /// </summary>
        public static uint ManikinDefaultMicVolume = 30000;
        /// <summary>
        /// Kept as raw text, so that the constructor and getConfigMicVolume parse it only when it
        /// is present.
        /// </summary>
        private static string defMicVolStr = ConfigurationManager.AppSettings.Get("ManikinDefaultMicVolume");
        private static string defSpeakerVolStr = ConfigurationManager.AppSettings.Get("ManikinDefaultSpeakerVolume");
        public static string AudioTestFileName = ConfigurationManager.AppSettings.Get("audioTestFileName");
        public static bool UseAudioSourceLineIn = Boolean.Parse(ConfigurationManager.AppSettings.Get("UseAudioSourceLineIn"));

        /// <summary>
        /// From here on, each setting uses TryParse with a built-in default, so a missing or
        /// malformed key gives the default instead of throwing.
        /// </summary>
        public static bool enableDebugToolStripMenuItem = Boolean.TryParse(ConfigurationManager.AppSettings.Get("enableDebugToolStripMenuItem"), out tempBool) ? tempBool : false;
        public static bool enableGraphToolStripMenuItem = Boolean.TryParse(ConfigurationManager.AppSettings.Get("enableGraphToolStripMenuItem"), out tempBool) ? tempBool : false;
        public static bool showDebugForm = Boolean.TryParse(ConfigurationManager.AppSettings.Get("showDebugForm"), out tempBool) ? tempBool : false;
        public static bool logTxFetchAudiFrames = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logTxFetchAudiFrames"), out tempBool) ? tempBool : false;
        public static bool logTxFetchAudiFramesWithFrame = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logTxFetchAudiFramesWithFrame"), out tempBool) ? tempBool : false;
        public static bool logTxRecSoundSpeexFrames = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logTxRecSoundSpeexFrames"), out tempBool) ? tempBool : false;
        public static bool logTxSendMessage = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logTxSendMessage"), out tempBool) ? tempBool : false;
        public static bool logRxStatistics = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logRxStatistics"), out tempBool) ? tempBool : false;
        public static bool logRxProcChatSpeexFrames = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logRxProcChatSpeexFrames"), out tempBool) ? tempBool : false;
        public static bool logRxOnWriteBufFrames = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logRxOnWriteBufFrames"), out tempBool) ? tempBool : false;
        public static bool logRxAddDataToBuf = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logRxAddDataToBuf"), out tempBool) ? tempBool : false;
        public static bool logRxAddDataToBufOk = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logRxAddDataToBufOk"), out tempBool) ? tempBool : false;
        public static bool logRxGetDataFromBuff = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logRxGetDataFromBuff"), out tempBool) ? tempBool : false;
        public static bool logRxPlaySilence = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logRxPlaySilence"), out tempBool) ? tempBool : false;
        public static bool logRxWriteDataToPlayBuffer = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logRxWriteDataToPlayBuffer"), out tempBool) ? tempBool : false;
        public static bool logRxPlayChunk = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logRxPlayChunk"), out tempBool) ? tempBool : false;
        public static bool logRxDynPrefetchJitter = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logRxDynPrefetchJitter"), out tempBool) ? tempBool : false;
        public static bool logRxAddDataLock = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logRxAddDataLock"), out tempBool) ? tempBool : false;
        public static bool logRxWriteDataToPlayBufferWithFrame = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logRxWriteDataToPlayBufferWithFrame"), out tempBool) ? tempBool : false;
        public static bool logStartRecording = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logStartRecording"), out tempBool) ? tempBool : false;
        public static bool logPrefetchStartStop = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logPrefetchStartStop"), out tempBool) ? tempBool : false;
        public static bool logJbContent = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logJbContent"), out tempBool) ? tempBool : false;
        /// <summary>
        /// Configured in millions of bytes: for example, 5 gives 5,000,000; the default is
        /// 20,000,000.
        /// </summary>
        public static int maxLogFileSize = Int32.TryParse(ConfigurationManager.AppSettings.Get("maxLogFileSize"), out tempInt) ? (1000000 * tempInt) : 20000000;
        public static int BufferAmount = Int32.TryParse(ConfigurationManager.AppSettings.Get("BufferAmount"), out tempInt) ? tempInt : 70;
        /// <summary>
        /// Defaults to BufferAmount, so it depends on that field being initialized on the line
        /// above.
        /// </summary>
        public static int jBufMaxSize = Int32.TryParse(ConfigurationManager.AppSettings.Get("jBufMaxSize"), out tempInt) ? tempInt : BufferAmount;
        public static bool reorderCompressedFrames = Boolean.TryParse(ConfigurationManager.AppSettings.Get("reorderCompressedFrames"), out tempBool) ? tempBool : true;
        public static int recSeqNosListMaxSize = Int32.TryParse(ConfigurationManager.AppSettings.Get("recSeqNosListMaxSize"), out tempInt) ? tempInt : 100;
        public static bool jbPrefetch = Boolean.TryParse(ConfigurationManager.AppSettings.Get("jbPrefetch"), out tempBool) ? tempBool : true;
        public static int jbPrefetchSize = Int32.TryParse(ConfigurationManager.AppSettings.Get("jbPrefetchSize"), out tempInt) ? tempInt : 3;
        public static bool dynJbPrefetchFromJitter = Boolean.TryParse(ConfigurationManager.AppSettings.Get("dynJbPrefetchFromJitter"), out tempBool) ? tempBool : true;
        public static bool dynJbPrefetchFromJitterUseLast = Boolean.TryParse(ConfigurationManager.AppSettings.Get("dynJbPrefetchFromJitterUseLast"), out tempBool) ? tempBool : false;
        public static bool dynJbPrefetchFromEmptyBuf = Boolean.TryParse(ConfigurationManager.AppSettings.Get("dynJbPrefetchFromEmptyBuf"), out tempBool) ? tempBool : false;
        /// <summary>
        /// Defaults to the same size/1.4 rule used in UpdateJbParamsFromSoundQuality: for example,
        /// 70 gives 50.
        /// </summary>
        public static int maxDynJbPrefetchSize = Int32.TryParse(ConfigurationManager.AppSettings.Get("maxDynJbPrefetchSize"), out tempInt) ? tempInt : (int)(jBufMaxSize / 1.4);
        public static int minDynJbPrefetchSize = Int32.TryParse(ConfigurationManager.AppSettings.Get("minDynJbPrefetchSize"), out tempInt) ? tempInt : 1;
        public static int dynPrefetchUpNos = Int32.TryParse(ConfigurationManager.AppSettings.Get("dynPrefetchUpNos"), out tempInt) ? tempInt : 3; // horizontal axis => numbers of frames within dynPrefetchUpInt(ev. plus a few more frames exceeding this border)
        public static int dynPrefetchUpInt = Int32.TryParse(ConfigurationManager.AppSettings.Get("dynPrefetchUpInt"), out tempInt) ? tempInt : 50; // vertical axis => time interval in ms to watch number of updates
        public static int dynPrefetchDownInt = Int32.TryParse(ConfigurationManager.AppSettings.Get("dynPrefetchDownInt"), out tempInt) ? tempInt : 1000; // vertical axis => time interval in ms to watch number of updates
        public static int calcJitterFactor = Int32.TryParse(ConfigurationManager.AppSettings.Get("calcJitterFactor"), out tempInt) ? tempInt : 2; // time elapsed in ms between play buffer exceeds prefetchLevel and underrun
        public static int avgJbLenFactor = Int32.TryParse(ConfigurationManager.AppSettings.Get("avgJbLenFactor"), out tempInt) ? tempInt : 500;
        public static bool shrinkToPrefetchDelOldest = Boolean.TryParse(ConfigurationManager.AppSettings.Get("shrinkToPrefetchDelOldest"), out tempBool) ? tempBool : true;
        public static int shrinkToPrefetchDelOldestInterval = Int32.TryParse(ConfigurationManager.AppSettings.Get("shrinkToPrefetchDelOldestInterval"), out tempInt) ? tempInt : 10;
        public static bool shrinkToPrefetchDelSilence = Boolean.TryParse(ConfigurationManager.AppSettings.Get("shrinkToPrefetchDelSilence"), out tempBool) ? tempBool : false;
        public static int pcmSilenceLevel = Int32.TryParse(ConfigurationManager.AppSettings.Get("pcmSilenceLevel"), out tempInt) ? tempInt : 50;
        public static bool calcAvgPcmSampleValue = Boolean.TryParse(ConfigurationManager.AppSettings.Get("calcMeanPcmSampleValue"), out tempBool) ? tempBool : true;
        public static int shrinkToPrefetchStartBorder = Int32.TryParse(ConfigurationManager.AppSettings.Get("shrinkToPrefetchStartBorder"), out tempInt) ? tempInt : 90;
        /// <summary>
        /// Computed once from the values above and recomputed by UpdateJbParamsFromSoundQuality
        /// when the preset changes.
        /// </summary>
        public static int shrinkToPrefetchBorder = ((jBufMaxSize * shrinkToPrefetchStartBorder) / 100);
        public static bool shrinkDynPrefetch = Boolean.TryParse(ConfigurationManager.AppSettings.Get("shrinkDynPrefetch"), out tempBool) ? tempBool : true;
        public static int calcAvgFramesPerSecFactor = Int32.TryParse(ConfigurationManager.AppSettings.Get("calcAvgFramesPerSecFactor"), out tempInt) ? tempInt : 512;
        public static int talksproutEndDetectionTime = Int32.TryParse(ConfigurationManager.AppSettings.Get("talksproutEndDetectionTime"), out tempInt) ? tempInt : 2;
        public static bool compensateLostFrames = Boolean.TryParse(ConfigurationManager.AppSettings.Get("compensateLostFrames"), out tempBool) ? tempBool : true;
        public static int compensateByRepeatNos = Int32.TryParse(ConfigurationManager.AppSettings.Get("compensateByRepeatNos"), out tempInt) ? tempInt : 2;
        public static bool wavTxFromFile = Boolean.TryParse(ConfigurationManager.AppSettings.Get("wavTxFromFile"), out tempBool) ? tempBool : false;
        public static bool wavRxRecord = Boolean.TryParse(ConfigurationManager.AppSettings.Get("wavRxRecord"), out tempBool) ? tempBool : false;
        public static bool wavSaveRxRecToFile = false;
        public static int wavSecondsToRec = Int32.TryParse(ConfigurationManager.AppSettings.Get("wavSecondsToRec"), out tempInt) ? tempInt : 10;
        public static bool useFetchAudioTimer = Boolean.TryParse(ConfigurationManager.AppSettings.Get("useFetchAudioTimer"), out tempBool) ? tempBool : false;
        public static int fetchAudioTimerDelay = Int32.TryParse(ConfigurationManager.AppSettings.Get("fetchAudioTimerDelay"), out tempInt) ? tempInt : 20;
        public static int fetchAudioTimerResolution = Int32.TryParse(ConfigurationManager.AppSettings.Get("fetchAudioTimerResolution"), out tempInt) ? tempInt : 10;
        public static bool fetchOneAudioFramePerInterval = true;
        /// <summary>
        /// Uses the app.config rate and size; the constructor recomputes it after switching to high
        /// quality.
        /// </summary>
        public static double frameInterval = (1000 * BufferSize / 2) / SampleRate;

        /// <summary>
        /// When true, the constructor and both sound quality setters overwrite the jitter buffer
        /// fields with the high or normal preset below.
        /// </summary>
        public static bool jbParamsFromSoundQuality = Boolean.TryParse(ConfigurationManager.AppSettings.Get("jbParamsFromSoundQuality"), out tempBool) ? tempBool : false;

        public static bool highQualityReorderCompressedFrames = Boolean.TryParse(ConfigurationManager.AppSettings.Get("highQualityReorderCompressedFrames"), out tempBool) ? tempBool : true;
        public static int highQualityJBufMaxSize = Int32.TryParse(ConfigurationManager.AppSettings.Get("highQualityJBufMaxSize"), out tempInt) ? tempInt : 70;
        public static int highQualityJbPrefetchSize = Int32.TryParse(ConfigurationManager.AppSettings.Get("highQualityJbPrefetchSize"), out tempInt) ? tempInt : 3;
        public static bool highQualityShrinkToPrefetchDelOldest = Boolean.TryParse(ConfigurationManager.AppSettings.Get("highQualityShrinkToPrefetchDelOldest"), out tempBool) ? tempBool : true;
        public static bool highQualityDynJbPrefetchFromJitter = Boolean.TryParse(ConfigurationManager.AppSettings.Get("highQualityDynJbPrefetchFromJitter"), out tempBool) ? tempBool : true;
        public static bool highQualityCompensateLostFrames = Boolean.TryParse(ConfigurationManager.AppSettings.Get("highQualityCompensateLostFrames"), out tempBool) ? tempBool : true;

        public static bool lowQualityReorderCompressedFrames = Boolean.TryParse(ConfigurationManager.AppSettings.Get("lowQualityReorderCompressedFrames"), out tempBool) ? tempBool : false;
        public static int lowQualityJBufMaxSize = Int32.TryParse(ConfigurationManager.AppSettings.Get("lowQualityJBufMaxSize"), out tempInt) ? tempInt : 6;
        public static int lowQualityJbPrefetchSize = Int32.TryParse(ConfigurationManager.AppSettings.Get("lowQualityJbPrefetchSize"), out tempInt) ? tempInt : 2;
        public static bool lowQualityShrinkToPrefetchDelOldest = Boolean.TryParse(ConfigurationManager.AppSettings.Get("lowQualityShrinkToPrefetchDelOldest"), out tempBool) ? tempBool : false;
        public static bool lowQualityDynJbPrefetchFromJitter = Boolean.TryParse(ConfigurationManager.AppSettings.Get("lowQualityDynJbPrefetchFromJitter"), out tempBool) ? tempBool : false;
        public static bool lowQualityCompensateLostFrames = Boolean.TryParse(ConfigurationManager.AppSettings.Get("lowQualityCompensateLostFrames"), out tempBool) ? tempBool : false;

        /// <summary>
        /// Parsed as int and then cast to uint; it starts the constructor's registry fallback chain
        /// for the cut-off frequency.
        /// </summary>
        public static uint cutOffFrequency = (uint)(Int32.TryParse(ConfigurationManager.AppSettings.Get("cutOffFrequency"), out tempInt) ? tempInt : 200);

        // audio routing params ///////////////////////////////
        public static int enableAudioRouting = Int32.TryParse(ConfigurationManager.AppSettings.Get("enableAudioRouting"), out tempInt) ? tempInt : -1; // -1 (default, registry) : 0 (no voice conf on routing) : 1 (supported)
        /// <summary>
        /// Audio routing settings with built-in defaults.
        /// </summary>
        public static bool copyLastAudioRouting = Boolean.TryParse(ConfigurationManager.AppSettings.Get("copyLastAudioRouting"), out tempBool) ? tempBool : true; // on miss take last else zero
        public static int queueLengthAudioRouting = Int32.TryParse(ConfigurationManager.AppSettings.Get("queueLengthAudioRouting"), out tempInt) ? tempInt : 4; // length of 'waiting for data queue'
        public static string audioRoutingChannelNamePrefix = "Audio Routing";
        public static string linkBoxG2ChannelNamePrefix = "Link Box";
        public static string virtualChannelNamePrefix = "Virtual simulator";

        // logging params /////////////////////////////////////
        public static bool logSignalling = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logSignalling"), out tempBool) ? tempBool : false;
        /// <summary>
        /// Logging switches; each is off unless app.config sets it to true.
        /// </summary>
        public static bool logAudioRouting = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logAudioRouting"), out tempBool) ? tempBool : false;
        public static bool logPlayAudioRouting = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logPlayAudioRouting"), out tempBool) ? tempBool : false;
        public static bool logAEC = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logAEC"), out tempBool) ? tempBool : false;
        public static bool logExceptionsVerbose = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logExceptionsVerbose"), out tempBool) ? tempBool : false;
        public static bool logDispose = Boolean.TryParse(ConfigurationManager.AppSettings.Get("logDispose"), out tempBool) ? tempBool : false;

        // Manual Manikin Connect Window //////////////////////
        public static bool manualManikinConnect = Boolean.TryParse(ConfigurationManager.AppSettings.Get("manualManikinConnect"), out tempBool) ? tempBool : true;
        /// <summary>
        /// Fixed suffix strings for manikin channel types.
        /// </summary>
        public static string manikinChWithFirstGenLinkboxString ="(Linkbox)";
        public static string manikinChWithSecondGenLinkboxString = "(Linkbox2)";
        public static string manikinChWithVirtualString = "(Virtual)";

        // AKA allowed clients in technician role
        public static bool allowOnlyWantedClients = Boolean.TryParse(ConfigurationManager.AppSettings.Get("allowOnlyWantedClients"), out tempBool) ? tempBool : true;
        
        /// <remarks>
        /// Opus Specific variables:
        /// </remarks>
        public static int opusBitRate = Int32.TryParse(ConfigurationManager.AppSettings.Get("opusBitRate"), out tempInt) ? tempInt : 12000; // Valid values: 6000-51000
        /// <summary>
        /// Opus encoder settings; each falls back to its built-in default.
        /// </summary>
        public static int opusExpectedPacketLossPercentage = Int32.TryParse(ConfigurationManager.AppSettings.Get("opusExpectedPacketLossPercentage"), out tempInt) ? tempInt : 0;
        public static bool opusUseInbandFEC = Boolean.TryParse(ConfigurationManager.AppSettings.Get("opusUseInbandFEC"), out tempBool) ? tempBool : false;
        public static bool opusUseUnconstrainedVBR = Boolean.TryParse(ConfigurationManager.AppSettings.Get("opusUseUnconstrainedVBR"), out tempBool) ? tempBool : false;
        public static bool opusDtxEnabled = Boolean.TryParse(ConfigurationManager.AppSettings.Get("opusDtxEnabled"), out tempBool) ? tempBool : false;
        /// <summary>
        /// The integer is cast to the enum without a range check; the default is 3.
        /// </summary>
        public static POpusCodec.Enums.Complexity opusComplexity = (POpusCodec.Enums.Complexity) (Int32.TryParse(ConfigurationManager.AppSettings.Get("opusComplexity"), out tempInt) ? tempInt : 3);
        
        // END SETTINGS CAME FROM APP.CONFIG //////////////////

        public static uint manikinMicVolume = 45874;
        /// <summary>
        /// These initial values are overwritten in the constructor from app.config or the registry;
        /// only the speaker volume can keep 45874.
        /// </summary>
        public static bool manikinMicMuted = false;
        public static uint manikinSpeakerVolume = 45874;
        public static bool manikinSpeakerMuted = false;

        /// <summary>
        /// Replaced in the constructor by the registry value, or by the empty string when none is
        /// stored.
        /// </summary>
        public static string manualConnectAddresses = "";


    } // ConfigManager
} // namespace

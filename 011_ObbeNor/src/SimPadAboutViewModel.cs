/*
 * Supplies an About wizard step with device parameters read live through GarmeLix's parameter
 * manager, plus the SSH user name and key for each device platform. The view model reads the
 * current link box name at construction and keeps a second copy as the last value seen from the
 * server. It refreshes its bindings whenever the manager reports a change. Renaming sends the
 * edited name to the server, and CanChangeLinkBoxName stays true until the server echoes the name
 * back and updates both copies. Leaving the step by any route other than Next disconnects
 * GarmeLix.
 */
namespace ObbeNor
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Maps a device platform to a login user name and private key; the three plus platforms share
    /// one pair, and every other value, PT_UNKNOWN included, falls to the default pair.
    /// </summary>
    internal static class SimPadConnectInfo
    {
        public static string UserName(SimPadDevice.PlatformType platform)
        {
            switch (platform)
            {
                case SimPadDevice.PlatformType.PT_CPU_MODULE:
                case SimPadDevice.PlatformType.PT_LINKBOX_PLUS:
                case SimPadDevice.PlatformType.PT_SIMPAD_PLUS:
                    return "root";

                // PT_SIMPAD and PT_LINKBOX:
                default:
                    return "vitalsim2";
            }
        }

        private static readonly Renci.SshNet.PrivateKeyFile key;
        private static readonly Renci.SshNet.PrivateKeyFile keyPlus;

        /// <summary>
        /// Both keys are loaded once from embedded resources when the class is first used; an
        /// exception here makes the whole class unusable for the rest of the process.
        /// </summary>
        static SimPadConnectInfo()
        {
            System.IO.Stream sshKey = typeof(SimPadUploader).Assembly.GetManifestResourceStream(typeof(SimPadUploader), "SimPad.simpad_service.rsa");
            key = new Renci.SshNet.PrivateKeyFile(sshKey);
            sshKey.Close();

            System.IO.Stream sshKeyPlus = typeof(SimPadUploader).Assembly.GetManifestResourceStream(typeof(SimPadUploader), "SimPad.simpad_plus_service.rsa");
            keyPlus = new Renci.SshNet.PrivateKeyFile(sshKeyPlus);
            sshKeyPlus.Close();
        }

        public static Renci.SshNet.PrivateKeyFile Key(SimPadDevice.PlatformType platform)
        {
            switch (platform)
            {
                case SimPadDevice.PlatformType.PT_CPU_MODULE:
                case SimPadDevice.PlatformType.PT_LINKBOX_PLUS:
                case SimPadDevice.PlatformType.PT_SIMPAD_PLUS:
                    return keyPlus;

                // PT_SIMPAD and PT_LINKBOX:
                default:
                    return key;
            }
        }
    }

    internal class SimPadAboutViewModel : WizardStepWithMessage
    {
        /// <summary>
        /// Parameter list for older firmware. AboutVSParametersNew replaces BUWiFiStatus and
        /// BUWiFiFrequency with BUWiFiState and BUWiFiChannel, and adds SimulatorSerial and the two
        /// flight mode entries. This matches ChannelText, which reads the frequency on old devices
        /// and the channel on new ones.
        /// </summary>
        public static readonly VSParameterEnum[] AboutVSParameters =
        {
            VSParameterEnum.LinkBoxName,
            VSParameterEnum.BUSerial,
            VSParameterEnum.BUUID,
            VSParameterEnum.BUBuildStamp,
            VSParameterEnum.IOSoftwareVersion,
            VSParameterEnum.BUBoardControllerVersion,
            VSParameterEnum.BUHostName,
            VSParameterEnum.BUHardwareVersion,
            VSParameterEnum.BUWiFiSsid,
            VSParameterEnum.BUWiFiStatus,
            VSParameterEnum.BUWiFiIp,
            VSParameterEnum.BUWiFiFrequency,
            VSParameterEnum.BUWiFiMac,
            VSParameterEnum.BUWiredIp,
            VSParameterEnum.BUWiredMac,
            VSParameterEnum.ManikinState,
            VSParameterEnum.ManikinUpdateProgress,
            VSParameterEnum.ManikinUpdateInfo,
            VSParameterEnum.ManikinUpdateInfos,
            VSParameterEnum.CurrentManikinType,
        };

        public static readonly VSParameterEnum[] AboutVSParametersNew =
        {
            VSParameterEnum.LinkBoxName,
            VSParameterEnum.BUSerial,
            VSParameterEnum.SimulatorSerial,
            VSParameterEnum.BUUID,
            VSParameterEnum.BUBuildStamp,
            VSParameterEnum.IOSoftwareVersion,
            VSParameterEnum.BUBoardControllerVersion,
            VSParameterEnum.BUHostName,
            VSParameterEnum.BUHardwareVersion,
            VSParameterEnum.BUWiFiSsid,
            VSParameterEnum.BUWiFiState,
            VSParameterEnum.BUWiFiIp,
            VSParameterEnum.BUWiFiChannel,
            VSParameterEnum.BUFlightMode,
            VSParameterEnum.BUFlightModeStatus,
            VSParameterEnum.BUWiFiMac,
            VSParameterEnum.BUWiredIp,
            VSParameterEnum.BUWiredMac,
            VSParameterEnum.ManikinState,
            VSParameterEnum.ManikinUpdateProgress,
            VSParameterEnum.ManikinUpdateInfo,
            VSParameterEnum.ManikinUpdateInfos,
            VSParameterEnum.CurrentManikinType,
        };

        /// <summary>
        /// Both entries also appear in AboutVSParametersNew, and SerialNumber treats an empty or
        /// missing SimulatorSerial as normal.
        /// </summary>
        public static readonly VSParameterEnum[] OptionalVSParams =
        {
            VSParameterEnum.BUFlightModeStatus,
            VSParameterEnum.SimulatorSerial,
        };

        private readonly string title;
        private readonly SimPadDevice device;
        private readonly string deviceTypeName;
        private readonly GarmeLix garmelix;
        /// <summary>
        /// Last name seen from the server; compared with linkBoxName to tell whether the user has
        /// edited it.
        /// </summary>
        private string originalLinkBoxName;
        private string linkBoxName;
        private string aboutText;

        /// <summary>
        /// Example: SimulatorSerial S2 and BUSerial B1 give "S2 (B1)"; a null or empty
        /// SimulatorSerial returns BUSerial alone, which is itself null when absent or not a
        /// string.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                string buSerial = Parameters["BUSerial"] as string;
                string simulatorSerial = Parameters["SimulatorSerial"] as string;

                if (string.IsNullOrEmpty(simulatorSerial))
                {
                    return buSerial;
                }

                return simulatorSerial + " (" + buSerial + ")";
            }
        }

        public override string Title
        {
            get { return this.title; }
        }

        public SimPadAboutViewModel(SimPadDevice device, GarmeLix garmelix)
        {
            this.garmelix = garmelix;
            this.deviceTypeName = device.Type.GetDescription();
            this.title = Localization.Translate("About {0}", device.Name);
            this.device = device;

            // Read once here; later values arrive through ParameterChanged.
            this.linkBoxName = garmelix.ParameterManager[VSParameterEnum.LinkBoxName] as string;
            this.originalLinkBoxName = this.linkBoxName;
            garmelix.ParameterManager.ParameterChanged += this.ParameterManager_ParameterChanged;
        }

        /// <summary>
        /// Runs for every parameter the manager reports, not only the ones this step shows.
        /// </summary>
        private void ParameterManager_ParameterChanged(object sender, VSParameterEnum parEnum, object parValue)
        {
            if (parEnum == VSParameterEnum.LinkBoxName)
            {
                // A name from the server overwrites any unsaved edit and makes both copies equal,
                // so CanChangeLinkBoxName turns false. Its change is raised explicitly because the
                // LinkBoxName setter returns early when the text already matches, for example when
                // the server echoes a name the user just sent.
                this.originalLinkBoxName = parValue as string;
                this.LinkBoxName = this.originalLinkBoxName;
                this.NotifyPropertyChanged(() => this.CanChangeLinkBoxName);
            }

            // Raised for every parameter so bindings through the Parameters indexer re-read their
            // values.
            this.NotifyPropertyChanged(() => this.Parameters);

            // SerialNumber combines two parameters, so a change to either one must refresh it.
            if (parEnum == VSParameterEnum.BUSerial || parEnum == VSParameterEnum.SimulatorSerial)
            {
                this.NotifyPropertyChanged(() => this.SerialNumber);
            }
        }

        public string LinkBoxName
        {
            get
            {
                return this.linkBoxName;
            }

            set
            {
                // Equal values raise nothing, which avoids redundant notifications to the view.
                if (this.linkBoxName == value)
                {
                    return;
                }

                this.linkBoxName = value;
                this.NotifyPropertyChanged(() => this.LinkBoxName);
                // An edit changes whether the name differs from originalLinkBoxName, so rename
                // availability is refreshed with it.
                this.NotifyPropertyChanged(() => this.CanChangeLinkBoxName);
            }
        }

        /// <summary>
        /// Example: a new device reporting channel 6 gives 5 * 5 + 2412 = 2437 MHz, and an old
        /// device reporting 2437 MHz gives 25 / 5 + 1 = channel 6. Integer division floors
        /// frequencies in between, so 2439 MHz also shows channel 6. A missing value shows "-".
        /// </summary>
        public string ChannelText
        {
            get
            {
                int channel = 0;
                int freq = 0;
                if (this.device.IsNewVersion)
                {
                    object channelObj = this.garmelix.ParameterManager[VSParameterEnum.BUWiFiChannel];
                    if (channelObj == null)
                    {
                        return "-";
                    }

                    channel = Convert.ToInt32(channelObj);
                    freq = 5 * (channel - 1) + 2412;
                }
                else
                {
                    object freqObj = this.garmelix.ParameterManager[VSParameterEnum.BUWiFiFrequency];
                    if (freqObj == null)
                    {
                        return "-";
                    }

                    freq = Convert.ToInt32(freqObj);
                    channel = (freq - 2412) / 5 + 1;
                }

                if (channel < 1)
                {
                    channel = 1;
                }
                else if (channel > 13)
                {
                    channel = 14;
                }

                return string.Format("{0} ({1} MHz)", channel, freq);
            }
        }

        /// <summary>
        /// True only when the name is non-empty, at most 128 characters and different from the last
        /// server value; a 129-character name returns false.
        /// </summary>
        public bool CanChangeLinkBoxName
        {
            get
            {
                if (string.IsNullOrEmpty(this.linkBoxName))
                {
                    return false;
                }

                if (this.linkBoxName.Length > 128)
                {
                    return false;
                }

                if (this.linkBoxName == this.originalLinkBoxName)
                {
                    return false;
                }

                return true;
            }
        }

        private void ChangeName()
        {
            // Only sends the request; originalLinkBoxName changes when the server reports the name
            // back through ParameterChanged.
            this.garmelix.ParameterManager.SetOnServer(VSParameterEnum.LinkBoxName, this.LinkBoxName);
        }

        public ICommand ChangeNameCommand
        {
            get
            {
                return new DelegateCommand(o => this.ChangeName(), null);
            }
        }

        public VSParameterManager Parameters
        {
            get { return this.garmelix.ParameterManager; }
        }

        public string AboutText
        {
            get { return this.aboutText; }

            set
            {
                if (this.aboutText == value)
                {
                    return;
                }

                this.aboutText = value;
                this.NotifyPropertyChanged(() => this.AboutText);
            }
        }

        /// <summary>
        /// There is nothing to wait for, so back and next are enabled at once.
        /// </summary>
        public override void Start(CancellationToken token)
        {
            this.CanGoBack = true;
            this.IsReadyForNext = true;
        }

        public override void Stop(StopMethod stopMethod)
        {
            // Next keeps the connection for the following step; any other stop method disconnects
            // GarmeLix, which also resets its client and manager.
            if (stopMethod != StopMethod.Next)
            {
                this.garmelix.Disconnect();
            }

            base.Stop(stopMethod);
        }
    }
}

/*
 * Drives the wizard page where the user picks the next setup operation for the router or the
 * manikin. The constructor receives what earlier discovery found, and the Enable properties turn
 * those facts into which buttons can be used, unless the show-all command overrides them. Each
 * command either records a choice at once or first asks for a file or a confirmation. On success,
 * SetResult stores the choice and calls Next, after which SetupChoice and the matching file-name
 * property hold the outcome. Start only presets the choice when the wizard forces one.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Input;

namespace JaltaVik
{
    /// <summary>
    /// Wizard step whose result is a SetupChoicesEnum, plus the chosen path for file-based choices.
    /// </summary>
    class SetupChoicesViewModel : WizardStep
    {
        private IRouter router;
        private IRouterData routerData;
        /// <summary>
        /// True when the router needs a reset first; this blocks network configuration and saving
        /// unless show-all is on.
        /// </summary>
        private bool requireConfigurationReset;
        private bool isManikinFound;
        private bool isRouterFound;
        private string manikinName;
        private string manikinIP;
        private string message;
        private string details;
        private SetupChoicesEnum setupChoice;
        private string saveConfigurationFileName;
        private string applyConfigurationFileName;
        private string applyFirmwareFileName;
        /// <summary>
        /// Set by ShowAll and never cleared; while true, every Enable property returns true.
        /// </summary>
        private bool showAll;

        public override string Title
        {
            get {  return Localization.Translate("Select setup operation"); }
        }

        public IRouterData RouterData
        {
            get
            {
                return routerData;
            }
        }

        public bool IsAPMode
        {
            get { return routerData.RouterMode == RouterModeEnum.AP; }
        }

        public bool IsClientMode
        {
            get { return routerData.RouterMode == RouterModeEnum.Client; }
        }

        public bool ShowSSID
        {
            // The SSID is shown only when one is set and wireless is not disabled.
            get { return !String.IsNullOrEmpty(routerData.SSID) && !routerData.DisableWlan; }
        }

        public bool IsManikinFound
        {
            get { return this.isManikinFound;}
        }

        public string ManikinName
        {
            get { return this.manikinName; }
        }

        public string ManikinIPText
        {
            get { return this.manikinIP; }
        }

        /// <summary>
        /// Requires a router that was found and does not first need a reset.
        /// </summary>
        public bool EnableConfigureNetwork
        {
            get
            {
                if (showAll)
                {
                    return true;
                }

                return this.isRouterFound && !this.requireConfigurationReset;
            }
        }

        /// <summary>
        /// Flags a router whose DHCP mode does not fit its mode, using the same pairing
        /// CheckConfiguration enforces: AP with DHCP server, Client with DHCP disabled. For
        /// example, AP with DHCP disabled gives true when the router was found and no reset is
        /// pending, while an unsupported mode gives false. Show-all does not affect this property.
        /// </summary>
        public bool RequireConfigureNetwork
        {
            get
            {
                var requireConfigureNetwork =
                    (routerData.RouterMode == RouterModeEnum.AP && routerData.DhcpMode != DhcpModeEnum.Server) ||
                    (routerData.RouterMode == RouterModeEnum.Client && routerData.DhcpMode != DhcpModeEnum.Disable);
                return requireConfigureNetwork && isRouterFound && !requireConfigurationReset;
            }
        }

        public bool EnableManikinOptions
        {
            get
            {
                if (showAll)
                {
                    return true;
                }

                return this.isManikinFound;
            }
        }

        /// <summary>
        /// Follows the same rule as network configuration; SaveConfiguration also rejects an
        /// inconsistent configuration when it runs.
        /// </summary>
        public bool EnableSaveConfiguration
        {
            get
            {
                if (showAll)
                {
                    return true;
                }

                return this.EnableConfigureNetwork;
            }
        }

        public bool EnableApplyConfiguration
        {
            get
            {
                if (showAll)
                {
                    return true;
                }

                return this.isRouterFound;
            }
        }

        public bool EnableResetConfiguration
        {
            get
            {
                if (showAll)
                {
                    return true;
                }

                return this.isRouterFound;
            }
        }

        public bool EnableUpdateFirmware
        {
            get
            {
                if (showAll)
                {
                    return true;
                }

                return this.isRouterFound;
            }
        }

        /// <summary>
        /// The translated placeholder is used only when there is no router data; a null version
        /// inside the data is returned as it is.
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                if (routerData != null)
                {
                    return routerData.FirmwareVersion;
                }
                return Localization.Translate("Unknown");
            }
        }

        public string FirmwareVersionInInstaller
        {
            get
            {
                if (routerData != null)
                {
                    return routerData.FirmwareVersionInInstaller;
                }
                return Localization.Translate("Unknown");
            }
        }

        /// <summary>
        /// Versions are compared as plain strings, so any difference in text counts as out of date,
        /// while missing router data counts as current.
        /// </summary>
        public bool IsFirmwareOutOfDate
        {
            get
            {
                if (routerData == null)
                {
                    return false;
                }
                return routerData.FirmwareVersion != routerData.FirmwareVersionInInstaller;
            }
        }

        public string Message
        {
            get { return this.message; }
        }

        public string Details
        {
            get { return this.details; }
        }

        public SetupChoicesViewModel(IRouter router, IRouterData routerData, bool requireConfigurationReset, bool isManikinFound, bool isRouterFound, string aManikinName, string aManikinIP)
        {
            this.router = router;
            this.routerData = routerData;
            this.requireConfigurationReset = requireConfigurationReset;
            this.isManikinFound = isManikinFound;
            this.isRouterFound = isRouterFound;
            this.manikinName = aManikinName;
            this.manikinIP = aManikinIP;

            this.message = Localization.Translate("Please select:");

            // The reset notice is prepared only when the router is reachable; otherwise details
            // stays null.
            if (isRouterFound & requireConfigurationReset)
            {
                details = Localization.Translate("The router needs to be reset:");
            }
        }

        /// <summary>
        /// A forced choice must be a SetupChoicesEnum, as it is cast directly. Without one, the
        /// choice keeps its current value.
        /// </summary>
        public override void Start(CancellationToken token)
        {
            //select the default option
            if (this.ForceNextObject != null)
            {
                this.setupChoice = (SetupChoicesEnum)this.ForceNextObject;
            }
        }

        public SetupChoicesEnum SetupChoice
        {
            get { return setupChoice; }
        }

        /// <summary>
        /// The choice is stored before Next is called, so anything reacting to the move forward
        /// already sees it in SetupChoice.
        /// </summary>
        private void SetResult(SetupChoicesEnum setupChoice)
        {
            this.setupChoice = setupChoice;
            Next();
        }

        #region SaveConfiguration

        public string SaveConfigurationFileName
        {
            get
            {
                return saveConfigurationFileName;
            }
        }

        /// <summary>
        /// Saves nothing itself. It validates the configuration, lets the user pick a .dat path
        /// starting from a generated backup name, and records that path for the step that does the
        /// saving. Cancelling the dialog leaves the page unchanged.
        /// </summary>
        private void SaveConfiguration()
        {
            if (!ConfigurationApplyViewModel.CheckConfiguration(this.routerData))
            {
                MessageBox.Show(Localization.Translate("Unable to save configuration because the router configuration is invalid."));
                return;
            }

            string fileName = RouterSettings.NewRouterSettingsFileName(routerData);
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = Localization.Translate("Configuration files") + " (*.dat)|*.dat";
            // The generated default path is split so the dialog opens in its folder with its file
            // name already filled in.
            saveFileDialog.FileName = Path.GetFileName(fileName);
            saveFileDialog.InitialDirectory = Path.GetDirectoryName(fileName);
            saveFileDialog.CheckPathExists = true;

            if (saveFileDialog.ShowDialog() == true)
            {
                saveConfigurationFileName = saveFileDialog.FileName;

                SetResult(SetupChoicesEnum.SaveConfiguration);
            }
        }
        #endregion SaveConfiguration

        #region ApplyConfiguration
        public string ApplyConfigurationFileName
        {
            get
            {
                return applyConfigurationFileName;
            }
        }

        /// <summary>
        /// Picks one existing .dat file, starting in the folder where generated backups go, and
        /// records its path for the restore step.
        /// </summary>
        private void ApplyConfiguration()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.InitialDirectory = Path.GetDirectoryName(RouterSettings.NewRouterSettingsFileName(this.routerData));
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.Filter = Localization.Translate("Configuration files") + " (*.dat)|*.dat";
            openFileDialog.Multiselect = false;
            openFileDialog.Title = Localization.Translate("Select configuration to restore");

            if (openFileDialog.ShowDialog() == true)
            {
                // -- setup data is now read and ready to be restored to router -- 
                // set restore config file
                this.applyConfigurationFileName = openFileDialog.FileName;

                SetResult(SetupChoicesEnum.ApplyConfiguration);
            }
        }
        #endregion ApplyConfiguration

        #region ResetConfiguration
        /// <summary>
        /// Only an OK answer proceeds; this choice carries no file.
        /// </summary>
        private void ResetConfiguration()
        {
            if (System.Windows.MessageBox.Show(Localization.Translate("Are you sure you want to reset to the default configuration?"), AppTools.ProgramName, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                SetResult(SetupChoicesEnum.ResetConfiguration);
            }
        }
        #endregion

        #region UpdateFirmware
        public string ApplyFirmwareFileName
        {
            get
            {
                return applyFirmwareFileName;
            }
        }

        /// <summary>
        /// Offers only files in the program folder whose names match Firmware_ plus the router's
        /// short name and end in .bin. For a short name of AB the pattern is Firmware_AB*.bin.
        /// </summary>
        private void ApplyFirmware()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Title = Localization.Translate("Select firmware to apply to router");
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.Multiselect = false;
            openFileDialog.InitialDirectory = Constants.ExecutingAssemblyPath;
            openFileDialog.Filter = Localization.Translate("Firmware") + "|Firmware_" + routerData.RouterShortName + "*.bin";

            if (openFileDialog.ShowDialog() == true)
            {
                // -- firmware is now selected and ready to be applied to router -- 
                string applyFirmwareFileShortName = Path.GetFileName(openFileDialog.FileName);
                // The confirmation shows the current firmware version next to the chosen file
                // name. The path is stored only after OK, so cancelling leaves any earlier path
                // untouched.
                if (System.Windows.MessageBox.Show(Localization.Translate("The current version of the firmware on the router is '{0}'.",this.routerData.FirmwareVersion)
                    + Environment.NewLine
                    + Environment.NewLine
                    + Localization.Translate("Are you sure you want to apply the firmware '{0}' to the router?", applyFirmwareFileShortName),
                    AppTools.ProgramName, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    this.applyFirmwareFileName = openFileDialog.FileName;

                    SetResult(SetupChoicesEnum.UpdateFirmware);
                }
            }
        }
        #endregion UpdateFirmware

        #region ManikinOptions
        private void ManikinOptions()
        {
            SetResult(SetupChoicesEnum.ManikinOptions);
        }
        #endregion

        /// <summary>
        /// Each read builds a new command. Network configuration needs no dialog, so it goes
        /// straight to SetResult.
        /// </summary>
        public ICommand ConfigureNetworkCommand
        {
            get
            {
                return new DelegateCommand(o => SetResult(SetupChoicesEnum.ConfigureNetwork));
            }
        }

        public ICommand ApplyConfigurationCommand
        {
            get
            {
                return new DelegateCommand(o => ApplyConfiguration());
            }
        }

        public ICommand SaveConfigurationCommand
        {
            get
            {
                return new DelegateCommand(o => SaveConfiguration());
            }
        }

        public ICommand ResetConfigurationCommand
        {
            get
            {
                return new DelegateCommand(o => ResetConfiguration());
            }
        }

        public ICommand UpdateFirmwareCommand
        {
            get
            {
                return new DelegateCommand(o => ApplyFirmware());       
            }
        }

        public ICommand ManikinOptionsCommand
        {
            get
            {
                return new DelegateCommand(o => ManikinOptions());
            }
        }

        /// <summary>
        /// Raises a change notification for each Enable property so bound controls re-read them and
        /// enable at once. RequireConfigureNetwork is left out because show-all does not change it.
        /// </summary>
        private void ShowAll()
        {
            showAll = true;

            this.NotifyPropertyChanged<bool>(() => this.EnableApplyConfiguration);
            this.NotifyPropertyChanged<bool>(() => this.EnableConfigureNetwork);
            this.NotifyPropertyChanged<bool>(() => this.EnableResetConfiguration);
            this.NotifyPropertyChanged<bool>(() => this.EnableSaveConfiguration);
            this.NotifyPropertyChanged<bool>(() => this.EnableManikinOptions);
            this.NotifyPropertyChanged<bool>(() => this.EnableUpdateFirmware);
        }

        public ICommand ShowAllCommand
        {
            get
            {
                return new DelegateCommand(o => ShowAll());
            }
        }
    }
}

/*
 * Runs a wizard step that force-reflashes the firmware of a simulator attached to a SimPad device,
 * working through a GarmeLix parameter connection. The constructor reads the manikin parameters
 * once and subscribes to ParameterChanged. It then parses two text parameters: one describing the
 * attached manikin, and one listing the firmware images on offer for each type. Start recomputes
 * which type choices are offered from CurrentManikinType. The user picks a type with
 * SelectSimulatorCommand, which enables StartForceUpgradeSimulatorCommand, and starting writes a
 * FORCE update request to the server. Progress then arrives as ParameterChanged events, and once
 * progress reaches 100 the step finishes and disconnects the GarmeLix link.
 */
using System;
using System.Collections.Generic;

namespace ObbeNor
{
    internal class SimPadForceUpgradeSimViewModel : WizardStepWithMessage
    {
        readonly string title;
        readonly SimPadDevice device;
        private readonly GarmeLix garmelix;

        /// <summary>
        /// Raw numeric manikin type code. Both ParseUpdateInfo and CurrentManikinType parameter
        /// events write it, and ParseUpdateInfo casts it to SimPadManikinType to produce
        /// currentType.
        /// </summary>
        private int currentManikinType = 0;
        private int manikinState;
        private int manikinUpdateProgress;
        /// <summary>
        /// Progress value seen before the latest update. ProgrammingProgressFinished uses it to
        /// tell a normal finish (99) from a failure (0) or an abrupt end.
        /// </summary>
        private int prevManikinUpdateProgress;
        private string currentManikinSW;
        /// <summary>
        /// Text of the ManikinUpdateInfo parameter describing the attached manikin. It is null when
        /// the parameter is not a string, and ParseUpdateInfo then shows the default text.
        /// </summary>
        private string manikinUpdateInfo;
        /// <summary>
        /// Text of the ManikinUpdateInfos parameter: semicolon-separated entries, one per firmware
        /// image, read by ParseUpdateInfos.
        /// </summary>
        private string manikinUpdateInfos;
        private string currentManikinTypeString;
        /// <summary>
        /// Maps a manikin type code to its firmware version string. It is cleared and rebuilt on
        /// each ParseUpdateInfos call.
        /// </summary>
        private Dictionary<int, string> manSWVer = new Dictionary<int, string>();

        /// <summary>
        /// The Contains flags control which simulator types are offered. ParseUpdateInfos and
        /// DecideAvailableFirmwareSelections both reset and rewrite all five, so whichever ran last
        /// decides the choices.
        /// </summary>
        private bool containsSimJuniorUpdate = false;
        private bool containsAlsSimUpdate = false;
        private bool containsSimNewBUpdate = false;
        private bool containsSimManALSUpdate = false;
        private bool containsSimMomUpdate = false;

        private bool showForceUpdateProgress;
        private bool programmingOngoing = false;
        private string statusMessage;

        private string defaultManikinTypeString = Localization.Translate("Unknown type. (Check if simulator is properly attached)");
        /// <summary>
        /// Type chosen by the user. While it is NOT_DEFINED, CanStartForceUpdate keeps the start
        /// command disabled, and every CurrentManikinType change resets it to NOT_DEFINED.
        /// </summary>
        private SimPadManikinType selectedType = SimPadManikinType.NOT_DEFINED;
        /// <summary>
        /// Type decoded from ManikinUpdateInfo; it keeps its previous value when the info string
        /// splits into fewer than two parts.
        /// </summary>
        private SimPadManikinType currentType = SimPadManikinType.NOT_DEFINED;

        /// <summary>
        /// Each version stays at 0.0 until ParseUpdateInfos finds an entry for the matching type.
        /// </summary>
        private Version alsSimSwVersion = new Version();
        private Version simJuniorSwVersion = new Version();
        private Version simMomSwVersion = new Version();
        private Version simNewBSwVersion = new Version();
        private Version simManALSSwVersion = new Version();

        DelegateCommand _startForceUpgradeSimulatorCommand;
        #region Properties

        public override string Title { get { return title; } }

        public string CurrentManikinTypeString
        {
            get { return currentManikinTypeString; }
            set
            {
                // The setter raises no notification when the value is unchanged; the other
                // notifying properties below, except StatusMessage, follow the same pattern.
                if (currentManikinTypeString == value)
                    return;
                currentManikinTypeString = value;
                NotifyPropertyChanged(() => CurrentManikinTypeString);
            }
        }

        public bool ContainsSimJuniorUpdate
        {
            get { return containsSimJuniorUpdate; }
            set
            {
                if (containsSimJuniorUpdate == value)
                    return;
                containsSimJuniorUpdate = value;
                NotifyPropertyChanged(() => ContainsSimJuniorUpdate);
            }
        }
        public bool ContainsAlsSimUpdate
        {
            get { return containsAlsSimUpdate; }
            set
            {
                if (containsAlsSimUpdate == value)
                    return;
                containsAlsSimUpdate = value;
                NotifyPropertyChanged(() => ContainsAlsSimUpdate);
            }
        }

        public bool ContainsSimNewBUpdate
        {
            get { return containsSimNewBUpdate; }
            set
            {
                if (containsSimNewBUpdate == value)
                    return;
                containsSimNewBUpdate = value;
                NotifyPropertyChanged(() => ContainsSimNewBUpdate);
            }
        }
        public bool ContainsSimManALSUpdate
        {
            get { return containsSimManALSUpdate; }
            set
            {
                if (containsSimManALSUpdate == value)
                    return;
                containsSimManALSUpdate = value;
                NotifyPropertyChanged(() => ContainsSimManALSUpdate);
            }
        }

        public bool ContainsSimMomUpdate
        {
            get { return containsSimMomUpdate; }
            set
            {
                if (containsSimMomUpdate == value)
                    return;
                containsSimMomUpdate = value;
                NotifyPropertyChanged(() => ContainsSimMomUpdate);
            }
        }

        public Version AlsSimSwVersion
        {
            get { return alsSimSwVersion; }
            set
            {
                if (alsSimSwVersion == value)
                    return;
                alsSimSwVersion = value;
                NotifyPropertyChanged(() => AlsSimSwVersion);
            }
        }
        public Version SimJuniorSwVersion
        {
            get { return simJuniorSwVersion; }
            set
            {
                if (simJuniorSwVersion == value)
                    return;
                simJuniorSwVersion = value;
                NotifyPropertyChanged(() => SimJuniorSwVersion);
            }
        }
        public Version SimMomSwVersion
        {
            get { return simMomSwVersion; }
            set
            {
                if (simMomSwVersion == value)
                    return;
                simMomSwVersion = value;
                NotifyPropertyChanged(() => SimMomSwVersion);
            }
        }
        public Version SimNewBSwVersion
        {
            get { return simNewBSwVersion; }
            set
            {
                if (simNewBSwVersion == value)
                    return;
                simNewBSwVersion = value;
                NotifyPropertyChanged(() => SimNewBSwVersion);
            }
        }
        public Version SimManALSSwVersion
        {
            get { return simManALSSwVersion; }
            set
            {
                if (simManALSSwVersion == value)
                    return;
                simManALSSwVersion = value;
                NotifyPropertyChanged(() => SimManALSSwVersion);
            }
        }

        public bool ShowForceUpdateProgress
        {
            get { return showForceUpdateProgress; }
            set
            {
                if (showForceUpdateProgress == value)
                    return;
                showForceUpdateProgress = value;
                NotifyPropertyChanged(() => ShowForceUpdateProgress);
            }
        }

        /// <summary>
        /// This property has no setter, so the ParameterChanged handler raises its notification by
        /// hand after updating the progress field.
        /// </summary>
        public string UpdateProgress
        {
            get
            {
                return manikinUpdateProgress.ToString();
            }
        }

        public bool ProgrammingOngoing
        {
            get { return programmingOngoing; }
            set
            {
                if (programmingOngoing == value)
                    return;
                programmingOngoing = value;
                NotifyPropertyChanged(() => ProgrammingOngoing);
            }
        }

        public string StatusMessage
        {
            get { return statusMessage; }
            set
            {
                // Unlike the other setters, there is no equality check, so assigning the same
                // message again still raises PropertyChanged.
                statusMessage = value;
                NotifyPropertyChanged(() => StatusMessage);
            }
        }

        public System.Windows.Input.ICommand StartForceUpgradeSimulatorCommand
        {
            get
            {
                // The command is created once and kept in the field, because SelectSimulator and
                // the ParameterChanged handler call CanExecute on that stored instance.
                if (_startForceUpgradeSimulatorCommand == null)
                    _startForceUpgradeSimulatorCommand = new DelegateCommand(o => StartForceUpdate(), o => CanStartForceUpdate(o));
                return _startForceUpgradeSimulatorCommand;
            }
        }

        public System.Windows.Input.ICommand SelectSimulatorCommand
        {
            get
            {
                // A new command is built on every read and has no can-execute predicate. Its
                // parameter is the string that SelectSimulator maps to a type.
                return new DelegateCommand(o => SelectSimulator(o), null);
            }
        }

        #endregion

        public SimPadForceUpgradeSimViewModel(SimPadDevice device, GarmeLix garmelix)
        {
            this.garmelix = garmelix;
            title = Localization.Translate("Firmware repair of Simulator connected to {0}", device.Name);

            this.device = device;

            // Initial values are read before the ParameterChanged subscription; Convert.ToInt32
            // turns a null parameter value into 0.
            manikinState = Convert.ToInt32(garmelix.ParameterManager[VSParameterEnum.ManikinState]);
            manikinUpdateProgress = Convert.ToInt32(garmelix.ParameterManager[VSParameterEnum.ManikinUpdateProgress]);
            manikinUpdateInfo = this.garmelix.ParameterManager[VSParameterEnum.ManikinUpdateInfo] as String;
            manikinUpdateInfos = garmelix.ParameterManager[VSParameterEnum.ManikinUpdateInfos] as String;

            this.garmelix.ParameterManager.ParameterChanged += ParameterManager_ParameterChanged;
            SetMessage(MessageEnum.Message, Localization.Translate("Please select type of Simulator connected and start repair"));
            // The field is set directly, without notification; ParseUpdateInfo then replaces it
            // through the property.
            currentManikinTypeString = defaultManikinTypeString;
            // ParseUpdateInfos fills the offered types and versions first; ParseUpdateInfo then
            // builds the text for the attached manikin.
            ParseUpdateInfos();
            ParseUpdateInfo();
        }

        private void ParameterManager_ParameterChanged(object sender, VSParameterEnum parEnum, object parValue)
        {
            // Only these four parameters are handled, and each branch rereads the current value
            // from ParameterManager instead of using parValue.
            if (parEnum == VSParameterEnum.ManikinUpdateProgress)
            {
                // The old value is saved before it is overwritten, so a step from 99 to 100
                // reports success while a jump from 0 to 100 reports failure.
                prevManikinUpdateProgress = manikinUpdateProgress;
                manikinUpdateProgress = Convert.ToInt32(garmelix.ParameterManager[VSParameterEnum.ManikinUpdateProgress]);
                NotifyPropertyChanged(() => UpdateProgress);
                if (manikinUpdateProgress == 100)
                {
                    ProgrammingProgressFinished(prevManikinUpdateProgress);
                }
            }
            else if (parEnum == VSParameterEnum.ManikinState)
            {
                manikinState = Convert.ToInt32(garmelix.ParameterManager[VSParameterEnum.ManikinState]);
                Log.Info("ManikinState={0}", manikinState);
            }
            else if (parEnum == VSParameterEnum.ManikinUpdateInfo)
            {
                // Like the constructor, a null parameter value yields null here.
                manikinUpdateInfo = garmelix.ParameterManager[VSParameterEnum.ManikinUpdateInfo] as String;
                ParseUpdateInfo();
            }
            else if (parEnum == VSParameterEnum.CurrentManikinType)
            {
                // A new type code recomputes the offered choices and clears the user's selection,
                // which disables the start command until a type is picked again.
                currentManikinType = Convert.ToInt32(garmelix.ParameterManager[VSParameterEnum.CurrentManikinType]);
                DecideAvailableFirmwareSelections();
                selectedType = SimPadManikinType.NOT_DEFINED;
                // The call is queued on the application dispatcher, so the command is touched on
                // the UI thread rather than on the thread raising ParameterChanged.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { _startForceUpgradeSimulatorCommand.CanExecute(new object()); }));
            }
        }

        void ParseUpdateInfo()
        {
            if (manikinUpdateInfo != null)
            {
                // The string is split on both '=' and ','. For example, "T=5,V=1.2.3" gives T, 5,
                // V, 1.2.3, so index 1 holds the type code and index 3 the firmware version.
                string[] vars = manikinUpdateInfo.Split('=', ',');
                if (vars.Length >= 2)
                {
                    currentManikinType = Convert.ToInt32(vars[1]);
                    try
                    {
                        currentType = (SimPadManikinType)currentManikinType;
                    }
                    catch (Exception exc)
                    {
                        Log.Info("Unknown manikin type. Exception=" + exc.Message);
                        currentType = SimPadManikinType.NOT_DEFINED;
                    }
                    currentManikinTypeString = currentType.GetDescription();
                    if (vars.Length >= 4)
                    {
                        currentManikinSW = vars[3];
                    }
                }
                // With four or more parts, the text shows the description plus the version in
                // brackets. With two or three parts, the no-firmware note is appended, unless the
                // type is NOT_DEFINED, which shows the description alone.
                CurrentManikinTypeString = currentType.GetDescription() + (vars.Length >= 4 ? " ( " + Localization.Translate("firnware version:") + " " + currentManikinSW + ")" : (currentType != SimPadManikinType.NOT_DEFINED ? " " + Localization.Translate("(has no firmware)") : ""));
            }
            else
            {
                CurrentManikinTypeString = defaultManikinTypeString;
            }
        }

        void ParseUpdateInfos()
        {
            // The map and all five flags are cleared first, so types missing from a new string are
            // no longer offered.
            manSWVer.Clear();
            ContainsSimJuniorUpdate = false;
            ContainsAlsSimUpdate = false;
            ContainsSimMomUpdate = false;
            ContainsSimNewBUpdate = false;
            ContainsSimManALSUpdate = false;

            if (manikinUpdateInfos != null)
            {
                string[] infos = manikinUpdateInfos.Split(';');
                foreach (var info in infos)
                {
                    string[] vars = info.Split('=', ',');
                    // Only entries that split into exactly four parts are used, with index 1 as
                    // the type code and index 3 as the version; other entries are skipped.
                    if (vars.Length == 4)
                    {
                        try
                        {
                            manSWVer.Add(Convert.ToInt32(vars[1]), vars[3]);
                        }
                        catch (FormatException)
                        {
                            // A non-numeric type code ends the loop, so later entries are not
                            // read, while entries added before it stay in the map.
                            break;
                        }
                    }
                }
            }
            // Codes with no case below are ignored; each matched type raises its flag and stores
            // its parsed version.
            foreach (var item in manSWVer)
            {
                SimPadManikinType manikinType = (SimPadManikinType)item.Key;
                switch (manikinType)
                {
                    case SimPadManikinType.SIM_JUNIOR:
                        {
                            ContainsSimJuniorUpdate = true;
                            Version ver = new Version(item.Value);
                            SimJuniorSwVersion = ver;
                        }
                        break;
                    case SimPadManikinType.ALS_SIM:
                        {
                            ContainsAlsSimUpdate = true;
                            Version ver = new Version(item.Value);
                            AlsSimSwVersion = ver;
                        }
                        break;
                    case SimPadManikinType.SIM_MOM:
                        {
                            ContainsSimMomUpdate = true;
                            Version ver = new Version(item.Value);
                            SimMomSwVersion = ver;
                        }
                        break;
                    case SimPadManikinType.SIM_NEW_B_ADV:
                        {
                            ContainsSimNewBUpdate = true;
                            Version ver = new Version(item.Value);
                            SimNewBSwVersion = ver;
                        }
                        break;
                    case SimPadManikinType.SIMMAN_ALS:
                        {
                            ContainsSimManALSUpdate = true;
                            Version ver = new Version(item.Value);
                            // Support to filter 0.0.0 Simman ALS firmware as available
                            if (ver.Major == 0)
                                ContainsSimManALSUpdate = false;
                            SimManALSSwVersion = ver;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Derives the offered types from CurrentManikinType alone, overwriting what
        /// ParseUpdateInfos set. Code 255 offers four types but not SimMan ALS, codes 23 and 20
        /// offer only SimMom, and any other code offers none.
        /// </summary>
        void DecideAvailableFirmwareSelections()
        {
            currentManikinType = Convert.ToInt32(garmelix.ParameterManager[VSParameterEnum.CurrentManikinType]);

            ContainsAlsSimUpdate = false;
            ContainsSimJuniorUpdate = false;
            ContainsSimMomUpdate = false;
            ContainsSimNewBUpdate = false;
            ContainsSimManALSUpdate = false;

            if (currentManikinType == 255)
            {
                // All if it's unknown/first connect
                ContainsAlsSimUpdate = true;
                ContainsSimJuniorUpdate = true;
                ContainsSimMomUpdate = true;
                ContainsSimNewBUpdate = true;
                ContainsSimManALSUpdate = false;
            }
            else
            {
                if (currentManikinType == 23 || currentManikinType == 20)
                    ContainsSimMomUpdate = true;
            }
        }

        void StartForceUpdate()
        {
            ShowForceUpdateProgress = true;
            // The enum's numeric value goes into the request, e.g. "Manikin=7,UpdateType=FORCE"
            // for a value of 7. The outcome arrives later as ManikinUpdateProgress events, not as
            // a return value.
            String cmd = "Manikin=" + (Int32)selectedType + ",UpdateType=FORCE";
            garmelix.ParameterManager.SetOnServer(VSParameterEnum.ManikinUpdate, cmd);
            ProgrammingOngoing = true;
            StatusMessage = Localization.Translate("Programming simulator...");
            Log.Info("ForceProgramming started. ManikinType={0}", selectedType);
        }

        /// <summary>
        /// Backs the start command's enabled state: it is true only after SelectSimulator has set a
        /// real type.
        /// </summary>
        bool CanStartForceUpdate(object o)
        {
            return (selectedType != SimPadManikinType.NOT_DEFINED);
        }

        public override void Start(System.Threading.CancellationToken cancellationToken)
        {
            CanGoBack = true;
            // When the step becomes active, the offered types are recomputed from the current
            // parameter, replacing the flags the constructor derived from ManikinUpdateInfos.
            DecideAvailableFirmwareSelections();
        }

        public override void Stop(StopMethod method)
        {
            // Only closing the wizard drops the GarmeLix connection, and it does so before the
            // base stop logic runs; other stop methods leave the connection open.
            if (method == StopMethod.Close)
            {
                if (garmelix != null)
                    garmelix.Disconnect();
            }
            base.Stop(method);
        }

        void SelectSimulator(object o)
        {
            // The parameter's string form selects the type; any unrecognised string sets
            // NOT_DEFINED, which disables the start command.
            switch (o.ToString())
            {
                case "AlsSim":
                    selectedType = SimPadManikinType.ALS_SIM;
                    break;

                case "SimJunior":
                    selectedType = SimPadManikinType.SIM_JUNIOR;
                    break;

                case "SimNewB":
                    selectedType = SimPadManikinType.SIM_NEW_B;
                    break;

                case "SimMom":
                    selectedType = SimPadManikinType.SIM_MOM;
                    break;

                case "SimManALS":
                    selectedType = SimPadManikinType.SIMMAN_ALS;
                    break;

                default:
                    selectedType = SimPadManikinType.NOT_DEFINED;
                    break;
            }
            _startForceUpgradeSimulatorCommand.CanExecute(new object());
        }

        void ProgrammingProgressFinished(int prevProgress)
        {
            // Called when progress reaches 100; the message depends on the value just before. 0
            // means progress went straight to 100, 99 is a normal finish, and anything else, such
            // as 50, is an abrupt end.
            if (prevProgress == 0)
            {
                StatusMessage = Localization.Translate("Repair firmware seems to have failed. Please ensure the manikin is properly connected to the LinkBox and try again.");
            }
            else if (prevProgress == 99)
            {
                StatusMessage = Localization.Translate("Repair firmware finished.");
            }
            else
            {
                StatusMessage = Localization.Translate("Repair firmware finished abruptly. Please check if it was properly repaired. Otherwise check all connections and try to repair it again.");
            }
            // Each of the three outcomes ends the connection and lets the wizard move on, the
            // failure case included.
            if (garmelix != null)
            {
                garmelix.Disconnect();
            }
            ProgrammingOngoing = false;
            IsReadyForNext = true;
        }
    }
}

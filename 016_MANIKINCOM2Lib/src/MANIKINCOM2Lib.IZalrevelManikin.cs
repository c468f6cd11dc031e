/*
 * Declares the COM interface through which managed code drives an external component reached via a
 * runtime callable wrapper; no logic here runs in .NET. Commands go out as int, byte and bool
 * arguments and mostly return a bool, while queries come back as BSTR strings, ref or out
 * integers, and SAFEARRAYs filled by the component. Features often come in groups: a setter with a
 * matching getter, a request call beside a fetch call, or a ref-array method beside an Ex variant
 * with an out array. The runtime dispatches by table slot, so member order is part of the
 * contract.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MANIKINCOM2Lib
{
    /// <summary>
    /// ComImport with this Guid makes a cast of the wrapper object to this interface run
    /// QueryInterface for exactly this interface ID, so changing the Guid makes that cast fail with
    /// InvalidCastException. FDispatchable marks the interface as derived from IDispatch.
    /// </summary>
    [Guid("5DB6FD44-0C3C-416C-9F3F-9A3E4D01707C"), ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IZalrevelManikin
    {
        /// <summary>
        /// Every member is InternalCall with no body, so the runtime forwards the call to the COM
        /// object's method table by position. Inserting, removing or reordering any member shifts
        /// every later slot and sends calls to the wrong native method without any compile error;
        /// new members belong after the last one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LogStart();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LogPause();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LogStop();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Ping();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool RequestVersion();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CompSamplingOn();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CompSamplingOff();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool PowerOff();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool PowerOn();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool VentSamplesOn();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool VentSamplesOff();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool PollRequest();
        /// <summary>
        /// Terminate returns nothing, so a failure can only surface as an exception from the
        /// failing HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Terminate();
        /// <summary>
        /// The BSTR return is turned into a managed string by the marshaler, which also frees the
        /// native BSTR, so the caller has nothing to release.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string getType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LogDownloadStart();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LogDownloadCPRResults();
        /// <summary>
        /// The rate goes across by value and is not range-checked in this declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool StartMetronom([In] int rate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool StopMetronom();
        /// <summary>
        /// Defaults such as soundchannel = 0 are compiled into each calling site, so changing a
        /// default here affects only callers rebuilt afterwards; the component always receives an
        /// explicit value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SoundOn([In] int soundid, [In] int soundchannel = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SoundContinous([In] int soundid, [In] int soundchannel = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SoundOff([In] int soundchannel = 0);
        /// <summary>
        /// All four obstruction calls take the same intubationmode int, passed through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetRightObstruction([In] int intubationmode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetLeftObstruction([In] int intubationmode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetFullObstruction([In] int intubationmode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ClearObstruction([In] int intubationmode);
        /// <summary>
        /// The bool is marshaled as VARIANT_BOOL; GetMetric below is the matching read-back call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMetricConversion([In] bool conversion);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetMetric();
        /// <summary>
        /// The array is passed in and out as a SAFEARRAY of VT_RECORD whose element layout comes
        /// from ManikinData, so that struct must keep the record layout the component expects; the
        /// callee may replace the array the caller passed, and the int result comes from the
        /// component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int getManikinDatas([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(ManikinData))] ref Array ppSA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool MarkEvent([In] int eventtype);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDStatus();
        /// <summary>
        /// The port comes back as a 16-bit short rather than an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        short getPort();
        /// <summary>
        /// The rhythm goes across as a single byte, so only values 0 to 255 can be sent; the two
        /// trailing ints default to 0 at the call site when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ECGRunning([In] byte rythm, [In] int qrstype = 0, [In] int extrasysprob = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ECGWaiting([In] byte rythm, [In] int qrstype = 0, [In] int extrasysprob = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ECGModeChange([In] byte ecgmode);
        /// <summary>
        /// AEDRemoteScenario is the only member of the AEDRemote group that takes an argument; the
        /// rest are parameterless commands returning bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemoteScenario([In] int s);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemotePlayScenario();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemotePauseScenario();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemoteMove();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemotePadsLoose();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemotePadsOK();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemoteShockable();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemoteNonShockable();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemoteChestLeds();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemoteBatteryLow();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemoteNeedsMaintenance();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemoteShowScenario();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemoteVolumeDown();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AEDRemoteVolumeUp();
        /// <summary>
        /// These three timestamp calls are void, so unlike most commands here they give no bool
        /// status.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReStartTimeStamp();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PauseTimeStamp();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ContinueTimeStamp();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CalledHelp();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool BreathChecked();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool DefibArrival();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool PerformedAbdominalThrust();
        /// <summary>
        /// Six ints in a fixed positional order; swapping two of them still compiles, so named
        /// arguments help keep them straight.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetLimits([In] int vattempt, [In] int vcorrect, [In] int vtoomuch, [In] int cattempt, [In] int ccorrect, [In] int ctoomuch);
        /// <summary>
        /// Each ref int is copied in and written back on return, so C# requires every variable to
        /// be assigned before the call even though the values are being read.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetLimits([In, Out] ref int vattempt, [In, Out] ref int vcorrect, [In, Out] ref int vtoomuch, [In, Out] ref int cattempt, [In, Out] ref int ccorrect, [In, Out] ref int ctoomuch);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string GetStandard();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDebug([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetDebugMode();
        /// <summary>
        /// SetBP and GetBP form a pair; GetBP returns both values through ref ints in the same
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetBP([In] int syst, [In] int diast);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetBP([In, Out] ref int syst, [In, Out] ref int diast);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetBreathRate([In] int rate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetHearthRate([In] int rate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetPulseRate([In] int rate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ChangeAirwayComplex([In] int BlockType, [In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool PulseAuscultationGap([In] bool on);
        /// <summary>
        /// Each Monitor_ level setter passes one int as is; no range is enforced on the managed
        /// side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_SPO2Level([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_CO2Level([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_TempLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_PeripheralTempLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_TO4Level([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_TO4FRLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_FIO2Level([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_FIN2OLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_FIAnestheticLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_ETO2Level([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_ETN2OLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_ETAnestheticLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_COLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_CVPLevel([In] int level);
        /// <summary>
        /// Monitor_ calls taking a single bool switch a setting on or off, sent as VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_SetCelcius([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_SetMMHg([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_SPO2([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_CO2([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_Temp([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_NIBP([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_ECG([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_IBP([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_BR([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_PTemp([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_TO4([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_TO4FR([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_HRSPO2([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_CVP([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_FIO2([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_FIN2O([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_FIAnesthetic([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_ETO2([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_ETN2O([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_ETAnesthetic([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_CO([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_Calibrate();
        /// <summary>
        /// Hour, minute and seconds are separate ints, not a TimeSpan, so the caller splits the
        /// time before calling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_SetTime([In] int hour, [In] int minute, [In] int seconds, [In] bool start);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SoundVolume([In] int volume, [In] int soundchannel = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ChestDrainInstalled([In] bool available);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetPacingCaptureLevel([In] int levellow, [In] int levelhigh);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool UseExternalECG([In] bool UseExternalECG, [In] int minLevel, [In] int maxLevel);
        /// <summary>
        /// dataIsTag defaults to true at the call site, so a call that passes only ts and data
        /// sends true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool setExternalECGData([In] int ts, [In] int data, [In] bool dataIsTag = true);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_BeeperVolume([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool clearExternalECGData();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Breathing([In] int direction);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool EnableCO2Out([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ActivateWaitingRhythm();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Paroxysmal();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Chestrise([In] bool act);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Apnea([In] bool act);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetSystemStatus();
        /// <summary>
        /// Unlike getManikinDatas, no SAFEARRAY element subtype is declared here, and the array is
        /// passed in as well as out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetScenNames([In, Out] ref Array ppSA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetLogNames([In, Out] ref Array ppSA);
        /// <summary>
        /// fileNo is a plain index passed through; its meaning and range are decided by the
        /// component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetLogFile([In] int fileNo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool PutScenarioFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool DeleteScenarioFile([In] int fileNo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool UpdateManikinFileSystem();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetPulseStrength([In] int PulseNo, [In] int Strength);
        /// <summary>
        /// The status comes back as an int return rather than a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetFileSystemStatus();
        /// <summary>
        /// RequestButtonNames yields only a bool, so the names themselves come back through
        /// GetButtonNames or GetButtonNamesEx.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool RequestButtonNames();
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetButtonNames([In, Out] ref Array ppSA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ScenarioStart([In] int sno);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ScenarioStop();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ScenarioPause();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ScenarioResume();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool O2Enriched([In] bool act);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool EventButton([In] int butNo);
        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT, whose variant type
        /// follows the boxed value: an int goes as VT_I4, a string as VT_BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LogEvent([In, MarshalAs(UnmanagedType.Struct)] object val);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CalibrateBPCuff();
        /// <summary>
        /// Lung valve calibration is spread over separate enter, save, cancel and per-lung up and
        /// down calls, each with its own bool result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool EnterLungValveCalibration();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SaveLungValveCalibration();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CancelLungValveCalibration();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LeftLungUpCalib();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LeftLungDownCalib();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool RightLungUpCalib();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool RightLungDownCalib();
        /// <summary>
        /// Takes both a pause flag and a seconds count in one call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetLogTime([In] bool pause, [In] int seconds);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_Variation([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool RequestOldMonitorVersion();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_MakeNBPMeasurement();
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Monitor_CanDisplaySPO2([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CirculationChecked();
        /// <summary>
        /// The out array is not sent in, so the caller need not create one; the SAFEARRAY built by
        /// the component becomes the managed array with ManikinData records.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int getManikinDatasEx([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(ManikinData))] out Array ppSA);
        /// <summary>
        /// The Ex name calls mirror the ref versions above but use out, so no input array is
        /// needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetScenNamesEx(out Array ppSA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetLogNamesEx(out Array ppSA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetButtonNamesEx(out Array ppSA);
        /// <summary>
        /// Returned as a BSTR-converted string; no format check happens on the managed side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string GetIpAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string GetManikinUserDefinedName();
        /// <summary>
        /// scoringModeAED is a ref bool marshaled as VARIANT_BOOL, beside five ref ints that are
        /// written back on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetCPRScore([In, Out] ref int cpr_score, [In, Out] ref int comp_score, [In, Out] ref int vent_score, [In, Out] ref int flowFractionScore, [In, Out] ref int flowFractionPerc, [In, Out] ref bool scoringModeAED);
        /// <summary>
        /// Thirty ints, two bools and a BSTR guideline ID, all positional; neighbouring ints share
        /// one type, so a swapped argument compiles silently, and named arguments guard against
        /// that.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetLimitsEx([In] int vent_attempt_level, [In] int vent_adequate_level, [In] int vent_excessive_level, [In] int vent_inflation_time_min, [In] int vent_inflation_time_max, [In] int vent_rate_low_cpr, [In] int vent_rate_high_cpr, [In] int vent_rate_low_cpr_two_rescuer, [In] int vent_rate_high_cpr_two_rescuer, [In] int vent_rate_low_vents_only, [In] int vent_rate_high_vents_only, [In] int vent_inactivity_timeout, [In] int num_vents_in_cycle, [In] int depth_limit_for_incomplete_release, [In] int force_limit_for_incomplete_release, [In] int attempt_depth, [In] int lower_comp_depth, [In] int upper_comp_depth, [In] int min_comp_rate, [In] int max_comp_rate, [In] int num_comps_in_cycle, [In] int num_comps_in_cycle_two_rescuer, [In] int min_accepted_flowtime_percentage_comps_only, [In] int min_accepted_flowtime_percentage_cpr, [In] int min_accepted_flowtime_percentage_cpr_two_rescuer, [In] int comp_inactivity_level0_timeout, [In] int comp_inactivity_level0_timeout_w_vents, [In] int comp_inactivity_level1_timeout, [In] int comp_inactivity_level2_timeout, [In] int comp_inactivity_level3_timeout, [In] bool useRelativeDepth, [In] bool isOfficial, [In, MarshalAs(UnmanagedType.BStr)] string guidelineID);
        /// <summary>
        /// Same order as SetLimitsEx, but guidelineID is out, so it needs no initial value while
        /// every ref argument must be assigned first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetLimitsEx([In, Out] ref int vent_attempt_level, [In, Out] ref int vent_adequate_level, [In, Out] ref int vent_excessive_level, [In, Out] ref int vent_inflation_time_min, [In, Out] ref int vent_inflation_time_max, [In, Out] ref int vent_rate_low_cpr, [In, Out] ref int vent_rate_high_cpr, [In, Out] ref int vent_rate_low_cpr_two_rescuer, [In, Out] ref int vent_rate_high_cpr_two_rescuer, [In, Out] ref int vent_rate_low_vents_only, [In, Out] ref int vent_rate_high_vents_only, [In, Out] ref int vent_inactivity_timeout, [In, Out] ref int num_vents_in_cycle, [In, Out] ref int depth_limit_for_incomplete_release, [In, Out] ref int force_limit_for_incomplete_release, [In, Out] ref int attempt_depth, [In, Out] ref int lower_comp_depth, [In, Out] ref int upper_comp_depth, [In, Out] ref int min_comp_rate, [In, Out] ref int max_comp_rate, [In, Out] ref int num_comps_in_cycle, [In, Out] ref int num_comps_in_cycle_two_rescuer, [In, Out] ref int min_accepted_flowtime_percentage_comps_only, [In, Out] ref int min_accepted_flowtime_percentage_cpr, [In, Out] ref int min_accepted_flowtime_percentage_cpr_two_rescuer, [In, Out] ref int comp_inactivity_level0_timeout, [In, Out] ref int comp_inactivity_level0_timeout_w_vents, [In, Out] ref int comp_inactivity_level1_timeout, [In, Out] ref int comp_inactivity_level2_timeout, [In, Out] ref int comp_inactivity_level3_timeout, [In, Out] ref bool useRelativeDepth, [In, Out] ref bool isOfficial, [MarshalAs(UnmanagedType.BStr)] out string guidelineID);
        /// <summary>
        /// protocolType and the training mode below go across as bytes, so an int value needs an
        /// explicit cast and only 0 to 255 can be expressed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetCprProtocolType([In] byte protocolType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetTrainingMode([In] byte mode);
        /// <summary>
        /// Fourteen ref ints are filled on return; each must be assigned before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetGuidelineIndependentStatistics([In, Out] ref int sessionDurationInSeconds, [In, Out] ref int numCompsTotal, [In, Out] ref int numCompCycles, [In, Out] ref int sessionCompInactivityNumPeriods, [In, Out] ref int averageCompDepth, [In, Out] ref int avarageReleaseDepth, [In, Out] ref int averageCompRate, [In, Out] ref int percentGoodHandpos, [In, Out] ref int totalCompInactivityTime, [In, Out] ref int averageCompInactivityTime, [In, Out] ref int numVentsTotal, [In, Out] ref int numVentCycles, [In, Out] ref int averageVentilationVolume, [In, Out] ref int averageVentilationRate);
        /// <summary>
        /// Thirteen ref ints in a fixed order, filled on return like the statistics call above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetGuidelineDependentStatistics([In, Out] ref int depthAdequatePerformance, [In, Out] ref int correctReleasePerformance, [In, Out] ref int compRateOKPerformance, [In, Out] ref int compRateLowPerformance, [In, Out] ref int volumeAdequatePerformance, [In, Out] ref int volumeInsufficientPerformance, [In, Out] ref int ventRateOKOngoingCompsPerformance, [In, Out] ref int ventRateHighOngoingCompsPerformance, [In, Out] ref int ventRateOKVentsOnlyPerformance, [In, Out] ref int ventRateHighVentsOnlyPerformance, [In, Out] ref int ventCorrectInflationTimePerformance, [In, Out] ref int ventTooFastInflationTimePerformance, [In, Out] ref int strokeLengthAdequatePerformance);
        /// <summary>
        /// getVariant holds the last slot in the method table; members added later go after it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string getVariant();
    }
}

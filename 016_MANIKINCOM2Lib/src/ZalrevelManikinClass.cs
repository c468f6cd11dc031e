/*
 * Lets managed code create and drive a native COM object as if it were an ordinary class. Every
 * member is an extern InternalCall with no managed body, so the runtime forwards each call to the
 * native instance built from the class GUID. Commands and queries go out as method calls that
 * mostly return a bool. Notifications come back through the outgoing event interface named on the
 * class. Arrays cross as SAFEARRAYs, strings as BSTRs, and several getters write into
 * caller-supplied by-reference variables. Calling `new` creates the native object, and every later
 * call and event subscription goes to that same instance.
 */
namespace MANIKINCOM2Lib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because of ComImport, `new` asks COM to create the coclass identified by this GUID, so
    /// construction throws a COMException if that class is not registered. ClassInterfaceType.None
    /// means no class interface is generated, so the members are reached through the interfaces
    /// listed on the declaration. The ComSourceInterfaces string is a NUL-separated list ending in
    /// a double NUL. It names the outgoing interface whose callbacks the runtime surfaces as events
    /// through _IZalrevelManikinEvents_Event.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("C61AD292-D2C4-4B9E-9601-EA62B3309B3E"), TypeLibType(TypeLibTypeFlags.FCanCreate), ComSourceInterfaces("MANIKINCOM2Lib._IZalrevelManikinEvents\0\0")]
    public class ZalrevelManikinClass : IZalrevelManikin, ZalrevelManikin, _IZalrevelManikinEvents_Event
    {
        /// <summary>
        /// None of these methods carries PreserveSig, so a failing HRESULT from the native side is
        /// raised as a COMException instead of arriving as false. A false result is therefore a
        /// value the native method returned on success, and callers need to handle both outcomes
        /// separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool LogStart();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool LogPause();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool LogStop();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Ping();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool RequestVersion();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CompSamplingOn();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CompSamplingOff();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool PowerOff();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool PowerOn();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool VentSamplesOn();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool VentSamplesOff();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool PollRequest();
        /// <summary>
        /// This method returns nothing, so an exception raised from a failed HRESULT is the only
        /// way it can signal failure. The managed wrapper keeps its COM reference until it is
        /// released or collected, whatever this call does natively.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Terminate();
        /// <summary>
        /// The native side allocates the BSTR, and the marshaler copies it into a managed string
        /// and frees the native buffer. A null BSTR comes back as a null string, so callers should
        /// not assume a non-null result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string getType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool LogDownloadStart();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool LogDownloadCPRResults();
        /// <summary>
        /// The rate travels as a 32-bit integer by value. No range check happens on the managed
        /// side, so any validation is up to the native method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool StartMetronom([In] int rate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool StopMetronom();
        /// <summary>
        /// DefaultParameterValue(0) lets C# callers omit soundchannel, and 0 is then passed.
        /// SoundContinous, SoundOff and SoundVolume follow the same rule for their channel
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SoundOn([In] int soundid, [Optional, In, DefaultParameterValue(0)] int soundchannel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SoundContinous([In] int soundid, [Optional, In, DefaultParameterValue(0)] int soundchannel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SoundOff([Optional, In, DefaultParameterValue(0)] int soundchannel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetRightObstruction([In] int intubationmode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetLeftObstruction([In] int intubationmode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetFullObstruction([In] int intubationmode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ClearObstruction([In] int intubationmode);
        /// <summary>
        /// This setter returns void, so only an exception reports failure. Nothing comes back to
        /// show whether the conversion setting was accepted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMetricConversion([In] bool conversion);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetMetric();
        /// <summary>
        /// The array is marshaled as a SAFEARRAY of VT_RECORD whose element layout is fixed to
        /// ManikinData. Because the parameter is ref with In and Out, the caller's array is sent in
        /// and the native side may replace it. After the call, the variable can therefore refer to
        /// a different Array instance. The int result is the method's own return value, not an
        /// HRESULT, because the marshaler consumes the HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int getManikinDatas([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(ManikinData))] ref Array ppSA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool MarkEvent([In] int eventtype);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDStatus();
        /// <summary>
        /// The result is a signed 16-bit value, so it can only cover -32768 to 32767 as seen by
        /// managed code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern short getPort();
        /// <summary>
        /// rythm is a byte, so only 0 to 255 can be passed. qrstype and extrasysprob default to 0
        /// when omitted. For example, ECGRunning(3) sends 3, 0, 0, and ECGWaiting below takes the
        /// same three arguments in the same order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ECGRunning([In] byte rythm, [Optional, In, DefaultParameterValue(0)] int qrstype, [Optional, In, DefaultParameterValue(0)] int extrasysprob);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ECGWaiting([In] byte rythm, [Optional, In, DefaultParameterValue(0)] int qrstype, [Optional, In, DefaultParameterValue(0)] int extrasysprob);
        /// <summary>
        /// ecgmode is also a byte, so the compiler rejects values outside 0 to 255 unless the
        /// caller casts them, and a cast wraps the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ECGModeChange([In] byte ecgmode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemoteScenario([In] int s);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemotePlayScenario();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemotePauseScenario();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemoteMove();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemotePadsLoose();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemotePadsOK();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemoteShockable();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemoteNonShockable();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemoteChestLeds();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemoteBatteryLow();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemoteNeedsMaintenance();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemoteShowScenario();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemoteVolumeDown();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AEDRemoteVolumeUp();
        /// <summary>
        /// These three timestamp calls return void, so they give no result to check; they can only
        /// fail by throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReStartTimeStamp();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PauseTimeStamp();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ContinueTimeStamp();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CalledHelp();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool BreathChecked();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool DefibArrival();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool PerformedAbdominalThrust();
        /// <summary>
        /// The six limits are positional integers of the same type. The compiler will not catch two
        /// arguments passed in the wrong order, so matching them to the order GetLimits fills is up
        /// to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetLimits([In] int vattempt, [In] int vcorrect, [In] int vtoomuch, [In] int cattempt, [In] int ccorrect, [In] int ctoomuch);
        /// <summary>
        /// With ref and In/Out, each variable's current value is sent in and whatever the native
        /// side writes back replaces it. C# requires all six to be assigned before the call. If the
        /// native method leaves a slot unwritten, the caller keeps the value it passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetLimits([In, Out] ref int vattempt, [In, Out] ref int vcorrect, [In, Out] ref int vtoomuch, [In, Out] ref int cattempt, [In, Out] ref int ccorrect, [In, Out] ref int ctoomuch);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetStandard();
        /// <summary>
        /// A void setter; GetDebugMode below reads the flag back and is the only shown way to
        /// confirm it took effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDebug([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetDebugMode();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetBP([In] int syst, [In] int diast);
        /// <summary>
        /// Both values go in and come back by reference, so syst and diast must be initialized
        /// before the call. Their returned contents replace the originals, in the same order SetBP
        /// takes them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetBP([In, Out] ref int syst, [In, Out] ref int diast);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetBreathRate([In] int rate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetHearthRate([In] int rate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetPulseRate([In] int rate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ChangeAirwayComplex([In] int BlockType, [In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool PulseAuscultationGap([In] bool on);
        /// <summary>
        /// Each Monitor_ level method in this group passes one 32-bit integer by value. No scaling
        /// or range check happens here, so any units and limits are whatever the native method
        /// applies.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_SPO2Level([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_CO2Level([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_TempLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_PeripheralTempLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_TO4Level([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_TO4FRLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_FIO2Level([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_FIN2OLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_FIAnestheticLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_ETO2Level([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_ETN2OLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_ETAnestheticLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_COLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_CVPLevel([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_SetCelcius([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_SetMMHg([In] bool on);
        /// <summary>
        /// The on flags in this group use default COM bool marshaling (VARIANT_BOOL), so true and
        /// false are converted to the COM representation on the way out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_SPO2([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_CO2([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_Temp([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_NIBP([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_ECG([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_IBP([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_BR([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_PTemp([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_TO4([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_TO4FR([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_HRSPO2([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_CVP([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_FIO2([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_FIN2O([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_FIAnesthetic([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_ETO2([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_ETN2O([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_ETAnesthetic([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_CO([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_Calibrate();
        /// <summary>
        /// hour, minute and seconds are separate integers with no managed validation. For example,
        /// 14, 5, 0 is passed through unchanged, and start is a separate bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_SetTime([In] int hour, [In] int minute, [In] int seconds, [In] bool start);
        /// <summary>
        /// Like the other sound calls, soundchannel falls back to 0 when omitted, while volume must
        /// always be supplied.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SoundVolume([In] int volume, [Optional, In, DefaultParameterValue(0)] int soundchannel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ChestDrainInstalled([In] bool available);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetPacingCaptureLevel([In] int levellow, [In] int levelhigh);
        /// <summary>
        /// The flag and both level bounds travel together in one call. Changing only the bounds
        /// still requires passing the flag again.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool UseExternalECG([In] bool UseExternalECG, [In] int minLevel, [In] int maxLevel);
        /// <summary>
        /// Unlike the other optional parameters here, dataIsTag defaults to true, not 0.
        /// setExternalECGData(ts, data) is therefore the same call as passing true explicitly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool setExternalECGData([In] int ts, [In] int data, [Optional, In, DefaultParameterValue(true)] bool dataIsTag);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_BeeperVolume([In] int level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool clearExternalECGData();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Breathing([In] int direction);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool EnableCO2Out([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ActivateWaitingRhythm();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Paroxysmal();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Chestrise([In] bool act);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Apnea([In] bool act);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetSystemStatus();
        /// <summary>
        /// This ref Array has no MarshalAs, so unlike getManikinDatas its element type is not
        /// pinned to a record layout here. As with the other ref arrays, the caller's array goes in
        /// and may be replaced. The Ex form further down takes an out parameter instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetScenNames([In, Out] ref Array ppSA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetLogNames([In, Out] ref Array ppSA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetLogFile([In] int fileNo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool PutScenarioFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool DeleteScenarioFile([In] int fileNo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool UpdateManikinFileSystem();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetPulseStrength([In] int PulseNo, [In] int Strength);
        /// <summary>
        /// The integer is the native method's return value, not an HRESULT; a failed HRESULT would
        /// have thrown before any value is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetFileSystemStatus();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool RequestButtonNames();
        /// <summary>
        /// This follows the same in/out array pattern as GetScenNames and GetLogNames. The variable
        /// must be assigned before the call and may point to a new array afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetButtonNames([In, Out] ref Array ppSA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ScenarioStart([In] int sno);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ScenarioStop();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ScenarioPause();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ScenarioResume();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool O2Enriched([In] bool act);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool EventButton([In] int butNo);
        /// <summary>
        /// MarshalAs Struct sends the object as a VARIANT whose type follows the value's runtime
        /// type. For example, an int becomes VT_I4, a string becomes VT_BSTR, and null becomes
        /// VT_EMPTY. A value the marshaler cannot turn into a VARIANT makes the call throw before
        /// anything reaches the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LogEvent([In, MarshalAs(UnmanagedType.Struct)] object val);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CalibrateBPCuff();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool EnterLungValveCalibration();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SaveLungValveCalibration();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CancelLungValveCalibration();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool LeftLungUpCalib();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool LeftLungDownCalib();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool RightLungUpCalib();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool RightLungDownCalib();
        /// <summary>
        /// pause and seconds are sent together, so setting one requires supplying a value for the
        /// other as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetLogTime([In] bool pause, [In] int seconds);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_Variation([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool RequestOldMonitorVersion();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_MakeNBPMeasurement();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Monitor_CanDisplaySPO2([In] bool on);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CirculationChecked();
        /// <summary>
        /// With out, no array is sent in; the native side creates the SAFEARRAY and it is assigned
        /// on return. Callers can therefore pass an unassigned variable. The elements use the same
        /// ManikinData record layout as getManikinDatas.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int getManikinDatasEx([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(ManikinData))] out Array ppSA);
        /// <summary>
        /// These out-only Ex methods mirror GetScenNames, GetLogNames and GetButtonNames without
        /// needing an incoming array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetScenNamesEx(out Array ppSA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetLogNamesEx(out Array ppSA);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetButtonNamesEx(out Array ppSA);
        /// <summary>
        /// This is a BSTR return like getType, so the managed string may be null. The text is
        /// whatever the native side produced, and no parsing happens here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetIpAddress();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetManikinUserDefinedName();
        /// <summary>
        /// Five integers and one bool are passed by reference in the order shown. scoringModeAED
        /// uses VARIANT_BOOL marshaling and is copied back like the integers. All six must be
        /// initialized before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetCPRScore([In, Out] ref int cpr_score, [In, Out] ref int comp_score, [In, Out] ref int vent_score, [In, Out] ref int flowFractionScore, [In, Out] ref int flowFractionPerc, [In, Out] ref bool scoringModeAED);
        /// <summary>
        /// The arguments are thirty integers, then two bools, then a BSTR, all positional. Named
        /// arguments are the practical way to keep them aligned. GetLimitsEx below reads them back
        /// in exactly this order. guidelineID is copied into a native BSTR for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetLimitsEx([In] int vent_attempt_level, [In] int vent_adequate_level, [In] int vent_excessive_level, [In] int vent_inflation_time_min, [In] int vent_inflation_time_max, [In] int vent_rate_low_cpr, [In] int vent_rate_high_cpr, [In] int vent_rate_low_cpr_two_rescuer, [In] int vent_rate_high_cpr_two_rescuer, [In] int vent_rate_low_vents_only, [In] int vent_rate_high_vents_only, [In] int vent_inactivity_timeout, [In] int num_vents_in_cycle, [In] int depth_limit_for_incomplete_release, [In] int force_limit_for_incomplete_release, [In] int attempt_depth, [In] int lower_comp_depth, [In] int upper_comp_depth, [In] int min_comp_rate, [In] int max_comp_rate, [In] int num_comps_in_cycle, [In] int num_comps_in_cycle_two_rescuer, [In] int min_accepted_flowtime_percentage_comps_only, [In] int min_accepted_flowtime_percentage_cpr, [In] int min_accepted_flowtime_percentage_cpr_two_rescuer, [In] int comp_inactivity_level0_timeout, [In] int comp_inactivity_level0_timeout_w_vents, [In] int comp_inactivity_level1_timeout, [In] int comp_inactivity_level2_timeout, [In] int comp_inactivity_level3_timeout, [In] bool useRelativeDepth, [In] bool isOfficial, [In, MarshalAs(UnmanagedType.BStr)] string guidelineID);
        /// <summary>
        /// The order matches SetLimitsEx, so a value read here can be passed back positionally. The
        /// thirty-two ref slots go in and come back. guidelineID is out, so nothing is sent for it,
        /// and it receives a native BSTR converted to a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetLimitsEx([In, Out] ref int vent_attempt_level, [In, Out] ref int vent_adequate_level, [In, Out] ref int vent_excessive_level, [In, Out] ref int vent_inflation_time_min, [In, Out] ref int vent_inflation_time_max, [In, Out] ref int vent_rate_low_cpr, [In, Out] ref int vent_rate_high_cpr, [In, Out] ref int vent_rate_low_cpr_two_rescuer, [In, Out] ref int vent_rate_high_cpr_two_rescuer, [In, Out] ref int vent_rate_low_vents_only, [In, Out] ref int vent_rate_high_vents_only, [In, Out] ref int vent_inactivity_timeout, [In, Out] ref int num_vents_in_cycle, [In, Out] ref int depth_limit_for_incomplete_release, [In, Out] ref int force_limit_for_incomplete_release, [In, Out] ref int attempt_depth, [In, Out] ref int lower_comp_depth, [In, Out] ref int upper_comp_depth, [In, Out] ref int min_comp_rate, [In, Out] ref int max_comp_rate, [In, Out] ref int num_comps_in_cycle, [In, Out] ref int num_comps_in_cycle_two_rescuer, [In, Out] ref int min_accepted_flowtime_percentage_comps_only, [In, Out] ref int min_accepted_flowtime_percentage_cpr, [In, Out] ref int min_accepted_flowtime_percentage_cpr_two_rescuer, [In, Out] ref int comp_inactivity_level0_timeout, [In, Out] ref int comp_inactivity_level0_timeout_w_vents, [In, Out] ref int comp_inactivity_level1_timeout, [In, Out] ref int comp_inactivity_level2_timeout, [In, Out] ref int comp_inactivity_level3_timeout, [In, Out] ref bool useRelativeDepth, [In, Out] ref bool isOfficial, [MarshalAs(UnmanagedType.BStr)] out string guidelineID);
        /// <summary>
        /// Both this call and SetTrainingMode take a byte, so only 0 to 255 can be expressed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetCprProtocolType([In] byte protocolType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SetTrainingMode([In] byte mode);
        /// <summary>
        /// Fourteen integers are filled by reference in the order listed. Each must be initialized
        /// beforehand, and any slot the native side does not write keeps its incoming value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetGuidelineIndependentStatistics([In, Out] ref int sessionDurationInSeconds, [In, Out] ref int numCompsTotal, [In, Out] ref int numCompCycles, [In, Out] ref int sessionCompInactivityNumPeriods, [In, Out] ref int averageCompDepth, [In, Out] ref int avarageReleaseDepth, [In, Out] ref int averageCompRate, [In, Out] ref int percentGoodHandpos, [In, Out] ref int totalCompInactivityTime, [In, Out] ref int averageCompInactivityTime, [In, Out] ref int numVentsTotal, [In, Out] ref int numVentCycles, [In, Out] ref int averageVentilationVolume, [In, Out] ref int averageVentilationRate);
        /// <summary>
        /// Thirteen integers are filled the same way as in the method above. Their order differs
        /// from GetGuidelineIndependentStatistics, so results cannot be copied between the two
        /// positionally.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetGuidelineDependentStatistics([In, Out] ref int depthAdequatePerformance, [In, Out] ref int correctReleasePerformance, [In, Out] ref int compRateOKPerformance, [In, Out] ref int compRateLowPerformance, [In, Out] ref int volumeAdequatePerformance, [In, Out] ref int volumeInsufficientPerformance, [In, Out] ref int ventRateOKOngoingCompsPerformance, [In, Out] ref int ventRateHighOngoingCompsPerformance, [In, Out] ref int ventRateOKVentsOnlyPerformance, [In, Out] ref int ventRateHighVentsOnlyPerformance, [In, Out] ref int ventCorrectInflationTimePerformance, [In, Out] ref int ventTooFastInflationTimePerformance, [In, Out] ref int strokeLengthAdequatePerformance);
        /// <summary>
        /// This is a BSTR return like getType and GetStandard, so a null result is possible and
        /// should be handled.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string getVariant();
    }
}

using System;

namespace ObbeNor
{
    /// <summary>
    /// Members before __StartOfDependentParameters take implicit values in declaration order
    /// starting at 0, so the numeric id of each parameter is its position; the wire ids depend on
    /// this order and the list must only grow at the marked end.
    /// </summary>
    internal enum VSParameterEnum
    {
        DeviceUsed,
        PlatformUsed,
        RunningMode,
        ClientWarning,
        ServerVersion,                                  // String = Major.Minor.Micro
        AirwayBlockage,
        AuscultationFocus,
        Bleeding,
        BleedingRate,
        BPCuffCalibrationResult,
        BPCuffGain,
        BPCuffPressure,
        BUBatteries,                                    // Numeric from 0 to 3
        BUBatteryStatus,                                // PowerSupplyStatus
        BUBoardControllerVersion,
        BUBuildStamp,
        BUHardwareVersion,                              // ACTIVE when hardware revision is Rev2
        BUHostName,                                     // String
        BUClientConnected,
        BUSerial,
        SimulatorSerial,                                // Simulator Serial Number converted to string
        BUSystemVersion,
        BUUID,                                          // 128 bit UUID that’s generated from a cpu ID and the cpu name
        BUWiFiMac,                                      // String with the MAC address of the wifi interface, "xx:xx:xx:xx:xx:xx"
        BUWiFiIp,                                       // String with the IP address of the wifi interface, "a.b.c.d"
        BUWiFiSsid,                                     // String, "Ssid"
        BUWiFiFrequency,                                // Float in Mhz
        BUWiFiSignalStrength,                           // Numeric in "%"
        /// <summary>
        /// The wireless status uses the active-connection constants 0 to 4, a different numbering
        /// from BUWiFiStatusEnum, which follows the device-state constants.
        /// </summary>
        BUWiFiStatus,                                   // UINT32 using NetworkManagers NM_ACTIVE_CONNECTION_STATE_* constants;
                                                        // NM_ACTIVE_CONNECTION_STATE_UNKNOWN = 0, NM_ACTIVE_CONNECTION_STATE_ACTIVATING = 1, NM_ACTIVE_CONNECTION_STATE_ACTIVATED = 2, NM_ACTIVE_CONNECTION_STATE_DEACTIVATING = 3, NM_ACTIVE_CONNECTION_STATE_DEACTIVATED = 4
        BUWiredMac,                                     // String with the MAC address of the wire interface, "xx:xx:xx:xx:xx:xx"
        BUWiredIp,                                      // String with the IP address of the wire interface, "a.b.c.d"
        /// <summary>
        /// The wired status uses the device-state constants, the same numbering as
        /// BUWiFiStatusEnum.
        /// </summary>
        BUWiredStatus,                                  // Using NetworkManagers NM_DEVICE_STATE_* constants;
                                                        // NM_DEVICE_STATE_UNKNOWN = 0, NM_DEVICE_STATE_UNMANAGED = 10, NM_DEVICE_STATE_UNAVAILABLE = 20, NM_DEVICE_STATE_DISCONNECTED = 30, NM_DEVICE_STATE_PREPARE = 40, NM_DEVICE_STATE_CONFIG = 50, NM_DEVICE_STATE_NEED_AUTH = 60, NM_DEVICE_STATE_IP_CONFIG = 70, NM_DEVICE_STATE_IP_CHECK = 80, NM_DEVICE_STATE_SECONDARIES = 90, NM_DEVICE_STATE_ACTIVATED = 100, NM_DEVICE_STATE_DEACTIVATING = 110, NM_DEVICE_STATE_FAILED = 120
        BUConnectToSsid,                                // When set the BU will try to assign the wlan0 interface to this Ssid
        /// <summary>
        /// The ids 32 and 33 cited here are the positions of BUConnectToSsid and
        /// BUConnectToPassword by implicit numbering (BUWiFiStatus is 29, BUWiredMac 30, BUWiredIp
        /// 31), so moving any earlier member breaks these references.
        /// </summary>
        BUConnectToPassword,                            // When set the BU will use this as the passphrase when attempting to connect to the Ssid set by id 32. Needed for secure networks.
        /// <summary>
        /// Works on the Ssid and password stored in the two parameters above, so those should be
        /// set before this event is sent.
        /// </summary>
        BUEventConnectToWiFi,                           // When set the BU will try to connect to the Ssid set by id 32. Security is implied if id 33 contains a valid password.
        BUConnectAudio,                                 // When set the BU will try to assign the audio interface to the Ssid set by id 32. Security is implied if id 33 contains a valid password.
        BUDisconnectAudio,                              // When set the BU will try to disassociate the wlan0 interface (if connected to wifi) or disconnect Ethernet if the audio interface is on Ethernet
        BUConnectAudioToIP,                             // String, a.b.c.d, When set the BU will try to assign the audio interface to the regular network (if audio is not currently connected) and construct a route to an IP address
        AudioRTPBufferTimeMs,                           // Integer (milliseconds)
        BUMicStatus,                                    // False if mic is not connected else true
        BUAudioConnected,                               // Bool
        BUEnableStreams,                                // Bitmask
        EventServerPing,                                // Client <-> Server keep alive confirmation event
        EventCheckedPulseCarotid,                       // Client applies haptic buzzer, server returns "checked pulse" event
        EventCheckedPulseBrachialLeft,                  // Client applies haptic buzzer, server returns "checked pulse" event
        EventCheckedPulseBrachialRight,                 // Client applies haptic buzzer, server returns "checked pulse" event
        EventCheckedPulseRadialLeft,                    // Client applies haptic buzzer, server returns "checked pulse" event
        EventCheckedPulseRadialRight,                   // Client applies haptic buzzer, server returns "checked pulse" event
        ChestRise,                                      // int: dm (decimetres)
        ClientHostname,                                 // string: cpuname
        CompleteFilteredLog,                            // filtered log of the currect session, all relevant parameter changes
        CPRmeterConnected,                              // true if the CPR has been started, makes the statechanges work with many BUs
        CurrentManikinType,
        CurrentManikinTypeStr,
        CurrentSoundRouting,                            // bitmask
        Cyanosis,                                       // true if active
        CyanosisThreshold,                              // Numeric from 0 - 15 (the level that should be active)
        CyanosisLevel,                                  // Gives the actual Cyanosis degree - used to cover the case where Cyanosis threshold is set to 'None'
        EventActivateWaiting,                           // a tritone sound is played when entering a state that requires user input to proceed
        EventCancelWaiting,                             // turn off tritone sound
        EventCompression,                               // $?$ large interpression breathing noise - full cpr module - test needed
        EventBUBatteryCritical,                         // Battery has reached critical level
        EventBUBatteryFatal,                            // Power shutting down due to battery being too low
        EventBUBatteryLow,                              // Battery getting low
        EventBUPowerDownFromRC,                         // remote has asked BU to power down
        EventBUPoweringDown,                            // battery getting low, starting power down sequence
        EventCalibrateCuff,                             // Calibration command for NIBP cuff - when cuff calibration is done the server returns BPCuffCalibrationResult with 1 (success), 2(low supply) or 0 (fail)
        EventGroupCount,                                // group not equal zero starts counter, command group 0 stops counter
        EventHeadTilt,                                  // trigger airway opening measurement
        EventJawThrust,                                 // trigger airway opening measurement
        EventNewLogFile,                                // requests new JSON log file where upcoming events will be logged until next trigger
        EventReqCompleteLog,                            // requests a complete log of the session as single page with all relevant events (filtered)
        EventSaveCustomState,                           // material for custom state ... not clear ...
        EventCprSingleCompression,
        EventVentilationLeft,                           // trigger ventilation check
        EventVentilationRight,                          // trigger ventilation check (right)
        SingleVentilationLeft,
        SingleVentilationRight,
        EventBPMeasured,
        /// <summary>
        /// Scale is 0 to 10: for example 0 to 2 reads as low, 5 as medium, 10 as high.
        /// </summary>
        ExhaleCO2,                                      // Numeric going from 0-10 on current macbook versions - intended to show low (0-2) medium (5) and high (10) CO2 levels
        Instructor,                                     // Id number, the same as the number plate on the BU
        IOSoftwareVersion,
        Language,                                                   // Active values en, de, sv, nl, fr, it, es etc ...
        LastActivateTime,
        LegacyIAEnablePacing,                           // activates defibrillator pacing interface
        LegacyIAPacingSpike,                            // client triggers pacing spike, the server acknowledges with an identical return
        LegacyIAEnableExhaleInhale,                     // activates defibrillator exhale inhale interface
        LegacyIAEventExhale,                            // ack, server indicates that the new breath is a complete exhale
        LegacyIAEventInhale,                            // ack, server indicates that the new breath is a complete inhale
        /// <summary>
        /// Volume range runs from -20 to 20, so 0 lies at the middle of the range.
        /// </summary>
        LineInVolume,                                   // integer from -20 to 20, volume of the line in signal (pulses,heart beats, pacing spikes)
        LinkBoxName,                                    // manikin name
        SessionSyncStatus,                              // 0 to 4 represent current sync status during manikin update process
        LogDeleteEntry,                                 // request a log entry related file (json) be removed from simulator
        LogEventTime,                                   // requests the serverlog entry time ( result to client is params dt & t)
        ManikinBatteryStatus,                           // BATTERY_BUFFER              System is running on battery and the devices inside are powered via UPS
                                                        // BATTERY_STRESS              System is running on battery. but starts switching to inverter during longer on-time
                                                        // BATTERY_NOT_PRESENT         No battery present
                                                        // BATTERY_INVERTER            System is running on battery and the devices inside are powered from the output of the inverter
                                                        // AC_LOW                      System is running from low AC and is charging battery
                                                        // AC_HIGH                     System is running from high AC and is charging battery
                                                        // AC_OVERLOAD                 System is overloaded draw less power
                                                        // AC_LINE_FAULT               Line fault rejects input
                                                        // BATTERY_OVER_TEMPERATURE    Battery temperature > limit
                                                        // BATTERY_OVER_CURRENT        Battery is overcurrent
                                                        // BATTERY_CRITICAL            Battery voltage is almost based on U1
                                                        // AC_LOW_BYPASS               System is running from bypass and AC is low
                                                        // ALARM_CHARGER_FAILURE       Charger failure alarm (redundancy models only)
                                                        // ALARM_PFC_FAILURE           PFC stage failure alarm
                                                        // ALARM_INVERTER_FAILURE      Inverter stage failure alarm
                                                        // ALARM_THERMAL_SHUTDOWN      All power converters are off due to heat sink being over maximum allowable temperature limit
                                                        // ALARM_BATTERY_LOW           Battery nearly exhausted
                                                        // ALARM_BYPASS_ABNORMAL       The output of the inverter is out of sync with the output of the bypass or the output of the inverter has gone out of regulation
                                                        // ALARM_OUTPUT_OVERLOAD       The conditions causing the unit to go beyond the overload load limits have persisted for too long a period of time
                                                        // ALARM_BYPASS_NOT_AVAILABLE  The unit in bypass condition outside the requirements
                                                        // ALARM_INPUT_LOST            The unit lost is AC input
                                                        // AC_ABNORMAL                 Likely states AC input abnormal - should be merged with AC_LINE_FAULT
                                                        // DIAGNOSTIC_MODE             Unit set into diagnostic mode
                                                        // DISCHARGE_NORMAL            When we run the discharge test and we are within boundaries
                                                        // DISCHARGE_ABORT             This is likely unused
                                                        // DISCHARGE_FAIL              When running a discharge test and battery voltage drops too low after some time
                                                        // BATTERY_CHARGING            Full charge used by discharge test. Also CHARGING is canceling the discharge test.
        ManikinPower,                                   // 0 = Off, 1 = Standby, 2 = Normal
        EventManikinShaked,                             // triggers the shake detection event - 1 event every 10 sec
        ManikinState,                                   // state changing, many states :(
        ManikinUpdateProgress,                          // sends android version of update status
        ManikinUpdateInfo,                              // sends information about one available update as JSON
        ManikinUpdateInfos,                             // sends a JSON list with information about available updates
        /// <summary>
        /// Commands: 0 searches for updates, 1 starts one, 2 cancels it.
        /// </summary>
        ManikinUpdate,                                  // 0 find updates 1 start update 2 cancel update
        /// <summary>
        /// Result codes: 0 unknown, 1 in progress, 2 failure, 3 success; these match
        /// SimPadServerStatus by position and numeric value.
        /// </summary>
        ManikinUpdateResult,                            // 0 Unknown 1 = Progress, 2 = Failure 3 = Success
        MovementRate,
        NewLogEvent,                                    // sends JSON with event information of every new filtered logentry
        PalpatingPulseBrachial,                         // $?$ not used? percent value "100" is surely wrong ...
        PalpatingPulseCarotid,
        PalpatingPulseFemoral,                          // $?$ not used?
        PalpatingPulseRadial,                           // $?$ not used? percent value "100" is surely wrong ...
        Participant1,                                   // client sends input to server (small text titles above manikin)
        Participant2,                                   // allowed to send /n => newline
        Participant3,
        PMAttach3leadECG,                               // Client 'presses' to 'attach device' and receives result in another parameter
        PMObtain12leadECG,                              // Client 'presses' to 'attach device' and receives result in another parameter
        PMAttachABPSensor,                              // Client 'presses' to 'attach device' and receives result in another parameter
        PMAttachPulseOximeter,                          // Client 'presses' to 'attach device' and receives result in another parameter
        PMAttachNIBPCuff,                               // Client 'presses' to 'attach device' and receives result in another parameter
        Pneumothorax,
        PneumothoraxStrength,
        ServerBuildStamp,
        ServerSystemVersion,
        SessionName,                                    // client sends / applies session name -> results in log event - implemented in Mac GUI
        SessionState,                                   // active/waiting/aborted - whatever the names are
        SessionTime,                                    // Time passed since session/running state in active state
        SessionTimeFactor,                              // float, tweak for client app used to run simulator
        StomachDistension,
        SystemTime,                                     // sends simulator systemtime - used to set the client time (clock on the front)
        SystemTimeLocation,                             // format: "(+/-)HH:MM"
        SetManikinType,                                 // sets the manikin type, we use string args of the manikin name
        StateChangeCommands,                            // list of available events
        StateCount,                                     // number of states
        StateName,                                      // name of current state
        ValidateParametersEnabled,                      // disallow_invalid_params OBSOLETE?
        TestPacingSpike,
        ThemeCount,
        ThemeId,
        ThemeName,                                      // name of active theme file
        TongueEdema,
        TongueEdemaStrength,
        TransitionProgress,
        UrineStrength,
        Urine,
        UseFahrenheit,                                  // boolean to switch between celsius or fahrenheit clients change
        Uterus,
        UterusStrength,
        VirtualServer,
        WaitingStateId,
        RealtimeCompressionDepth,
        RealtimeCompressionCount,
        RealtimeCompressionRate,
        RealtimeCompressionStarted,
        RealtimeCompressionForce,
        RealtimeCompressionReleaseDepthEvent,
        RealtimeCompressionPeakDepthEvent,
        CompShallowFeedbackLevel2,
        CompLeaningFeedbackLevel2,
        RealtimeInactivityTime,
        RealtimeCompressionPeakDepth,
        RealtimeCompressionReleaseDepth,
        RealtimeCompressionReleaseForce,
        RealtimeVentilationVolume,
        ECGConfig,
        HR,
        RR,
        BP,
        MaxBP,
        MovementState,
        CompressorOn,
        CompressorSetting,
        Seizure,
        LungSoundLeft,
        LungSoundRight,
        VocalSound,
        EventPlayVocalSound,
        VocalSoundPlaying,
        VocalSoundProgress,
        VocalSoundRepeat,
        EventGetManikinType,
        EventPlayKorotkoffSound,
        KorotkoffSound,
        ScenarioCommand,                // request to start, pause, rewind, skip a scenario=
        ScenarioCommandResult,          // reguest result to cover any error cases
        ScenarioView,                   // Used to request simulator to return a view of scenario as either "timeline" or an ordered "list"
        ScenarioFrameName,              // name of frame similar to code value of a StateChangeInfo
        ScenarioFrameDesc,              // plain text description associated to frame similar to description of a StateChangeInfo
        ScenarioFrameTime,              // number of seconds, scenario time, of the current frame in a scenario
        ScenarioEventsViewTime,         // number of seconds, scenario time, to be included in the UI 'ScriptedEvents' stream/list
        ScenarioViewItemRemoved,        // scenario item removed after being triggered/consumed
        ScenarioViewItemCount,          // Item count for the scenario ScriptedEvent when returned as variant not list
        ScenarioViewItemTrigger,        // Simulator internal event name of the scenario item (if any)
        ScenarioViewItemHighlight,      // "Hint" text to be presented in simulator UI relative to a particular ScriptedEvent
        ScenarioWarning,                // warning to user in simulator UI 'ScriptedEvents' which is NOT the result of a trigger or command execution but due to inconsistencies or issues
        ScenarioInstructorPopup,        // text for an instructor popup triggered by a ScriptedEvent during playback
        ScenarioTrends,                 // comma separated string(list) of the parameter names that make up the "trends" visible to the user in a created Scenario
        ParamsRefreshing,               // Begin or end of GUI Needs refresh on parameter list

        /// <summary>
        /// These follow ParamsRefreshing in implicit order; new ordinary parameters go after
        /// BUFlightModeStatus and before the dependent block so existing ids stay put.
        /// </summary>
        BUConnectToAdhoc,
        BUConnectToChannel,
        BUWiFiChannel,
        BUWiFiState,
        BUFlightMode,
        BUFlightModeStatus,

        // NOTE: Additions in this area will shift the later ids! Add new above

        // Dependent parameters (to make it easier and safer to use PMAccess for scenario)
        // Note: This should be an internal detail once PMAccess class has been developed, to
        // get it correct - ignored when getting from/setting in XML param files
        __StartOfDependentParameters = 1000,
        /// <summary>
        /// Explicit 1000 on the marker restarts numbering, so BPSystolic is 1001, BPDiastolic 1002
        /// and so on; growing the list above cannot collide with these ids unless it passes 999
        /// members.
        /// </summary>
        BPSystolic,
        BPDiastolic,
        PulseCentral,
        PulsePeripheral,
        OverridePulse,
        MaxBPSystolic,
        MaxBPDiastolic,
        SeizureOn,
        SeizureType,
        SeizureStrength,
        Rhythm,
        ExtraSystoleType,
        ExtraSystoleProbability,
        VFAmplitude,
        AVBlockRatio,
        ACArtifacts,
        MuscularArtifacts,
        HyperkalemiaSeverity,
        AsystoleType,
        StElevation,
        /// <summary>
        /// New dependent parameters append after PEA and continue upward from 1021.
        /// </summary>
        PEA
        // Here comes more dependent parameters...
    }
}

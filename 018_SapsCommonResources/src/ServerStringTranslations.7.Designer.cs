namespace SapsCommonResources {
    internal partial class ServerStringTranslations {
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP On/Off.
        /// </summary>
        internal static string Patient_monitor_ABP_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor ABP On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP sensor connected.
        /// </summary>
        internal static string Patient_monitor_ABP_sensor_connected {
            get {
                return ResourceManager.GetString("Patient monitor ABP sensor connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP upper scale.
        /// </summary>
        internal static string Patient_monitor_ABP_upper_scale {
            get {
                return ResourceManager.GetString("Patient monitor ABP upper scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP zeroing.
        /// </summary>
        internal static string Patient_monitor_ABP_zeroing {
            get {
                return ResourceManager.GetString("Patient monitor ABP zeroing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor Alarm volume.
        /// </summary>
        internal static string Patient_monitor_Alarm_volume {
            get {
                return ResourceManager.GetString("Patient monitor Alarm volume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor alarms on/off.
        /// </summary>
        internal static string Patient_monitor_alarms_on_off {
            get {
                return ResourceManager.GetString("Patient monitor alarms on/off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor alarms Silenced.
        /// </summary>
        internal static string Patient_monitor_alarms_Silenced {
            get {
                return ResourceManager.GetString("Patient monitor alarms Silenced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor awRR mode.
        /// </summary>
        internal static string Patient_monitor_awRR_mode {
            get {
                return ResourceManager.GetString("Patient monitor awRR mode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor CO2 alarm enable.
        /// </summary>
        internal static string Patient_monitor_CO2_alarm_enable {
            get {
                return ResourceManager.GetString("Patient monitor CO2 alarm enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor CO2 On/Off.
        /// </summary>
        internal static string Patient_monitor_CO2_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor CO2 On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor CVP alarm enable.
        /// </summary>
        internal static string Patient_monitor_CVP_alarm_enable {
            get {
                return ResourceManager.GetString("Patient monitor CVP alarm enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor CVP flatline.
        /// </summary>
        internal static string Patient_monitor_CVP_flatline {
            get {
                return ResourceManager.GetString("Patient monitor CVP flatline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor CVP lower scale.
        /// </summary>
        internal static string Patient_monitor_CVP_lower_scale {
            get {
                return ResourceManager.GetString("Patient monitor CVP lower scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor CVP numeric lower limit.
        /// </summary>
        internal static string Patient_monitor_CVP_numeric_lower_limit {
            get {
                return ResourceManager.GetString("Patient monitor CVP numeric lower limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor CVP numeric upper limit.
        /// </summary>
        internal static string Patient_monitor_CVP_numeric_upper_limit {
            get {
                return ResourceManager.GetString("Patient monitor CVP numeric upper limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor CVP On/Off.
        /// </summary>
        internal static string Patient_monitor_CVP_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor CVP On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor CVP sensor connected.
        /// </summary>
        internal static string Patient_monitor_CVP_sensor_connected {
            get {
                return ResourceManager.GetString("Patient monitor CVP sensor connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor CVP upper scale.
        /// </summary>
        internal static string Patient_monitor_CVP_upper_scale {
            get {
                return ResourceManager.GetString("Patient monitor CVP upper scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor CVP zeroing.
        /// </summary>
        internal static string Patient_monitor_CVP_zeroing {
            get {
                return ResourceManager.GetString("Patient monitor CVP zeroing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ECG curve size.
        /// </summary>
        internal static string Patient_monitor_ECG_curve_size {
            get {
                return ResourceManager.GetString("Patient monitor ECG curve size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ECG curve speed.
        /// </summary>
        internal static string Patient_monitor_ECG_curve_speed {
            get {
                return ResourceManager.GetString("Patient monitor ECG curve speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ECG lead.
        /// </summary>
        internal static string Patient_monitor_ECG_lead {
            get {
                return ResourceManager.GetString("Patient monitor ECG lead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ECG On/Off.
        /// </summary>
        internal static string Patient_monitor_ECG_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor ECG On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ECG QRS volume.
        /// </summary>
        internal static string Patient_monitor_ECG_QRS_volume {
            get {
                return ResourceManager.GetString("Patient monitor ECG QRS volume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor etCO2 numeric lower limit.
        /// </summary>
        internal static string Patient_monitor_etCO2_numeric_lower_limit {
            get {
                return ResourceManager.GetString("Patient monitor etCO2 numeric lower limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor etCO2 numeric upper limit.
        /// </summary>
        internal static string Patient_monitor_etCO2_numeric_upper_limit {
            get {
                return ResourceManager.GetString("Patient monitor etCO2 numeric upper limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor etCO2 upper scale.
        /// </summary>
        internal static string Patient_monitor_etCO2_upper_scale {
            get {
                return ResourceManager.GetString("Patient monitor etCO2 upper scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor HR alarm enable.
        /// </summary>
        internal static string Patient_monitor_HR_alarm_enable {
            get {
                return ResourceManager.GetString("Patient monitor HR alarm enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor HR numeric lower limit.
        /// </summary>
        internal static string Patient_monitor_HR_numeric_lower_limit {
            get {
                return ResourceManager.GetString("Patient monitor HR numeric lower limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor HR numeric upper limit.
        /// </summary>
        internal static string Patient_monitor_HR_numeric_upper_limit {
            get {
                return ResourceManager.GetString("Patient monitor HR numeric upper limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ICP alarm enable.
        /// </summary>
        internal static string Patient_monitor_ICP_alarm_enable {
            get {
                return ResourceManager.GetString("Patient monitor ICP alarm enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ICP numeric lower limit.
        /// </summary>
        internal static string Patient_monitor_ICP_numeric_lower_limit {
            get {
                return ResourceManager.GetString("Patient monitor ICP numeric lower limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ICP numeric upper limit.
        /// </summary>
        internal static string Patient_monitor_ICP_numeric_upper_limit {
            get {
                return ResourceManager.GetString("Patient monitor ICP numeric upper limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ICP On/Off.
        /// </summary>
        internal static string Patient_monitor_ICP_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor ICP On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ICP sensor connected.
        /// </summary>
        internal static string Patient_monitor_ICP_sensor_connected {
            get {
                return ResourceManager.GetString("Patient monitor ICP sensor connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor imCO2 numeric upper limit.
        /// </summary>
        internal static string Patient_monitor_imCO2_numeric_upper_limit {
            get {
                return ResourceManager.GetString("Patient monitor imCO2 numeric upper limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Monitor Labs displayed.
        /// </summary>
        internal static string Patient_Monitor_Labs_displayed {
            get {
                return ResourceManager.GetString("Patient Monitor Labs displayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP alarm enable.
        /// </summary>
        internal static string Patient_monitor_NBP_alarm_enable {
            get {
                return ResourceManager.GetString("Patient monitor NBP alarm enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP alarm source.
        /// </summary>
        internal static string Patient_monitor_NBP_alarm_source {
            get {
                return ResourceManager.GetString("Patient monitor NBP alarm source", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP Auto measurement on/off.
        /// </summary>
        internal static string Patient_monitor_NBP_Auto_measurement_on_off {
            get {
                return ResourceManager.GetString("Patient monitor NBP Auto measurement on/off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP end measurement state.
        /// </summary>
        internal static string Patient_monitor_NBP_end_measurement_state {
            get {
                return ResourceManager.GetString("Patient monitor NBP end measurement state", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP lower diastolic limit.
        /// </summary>
        internal static string Patient_monitor_NBP_lower_diastolic_limit {
            get {
                return ResourceManager.GetString("Patient monitor NBP lower diastolic limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP lower mean limit.
        /// </summary>
        internal static string Patient_monitor_NBP_lower_mean_limit {
            get {
                return ResourceManager.GetString("Patient monitor NBP lower mean limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP lower systolic limit.
        /// </summary>
        internal static string Patient_monitor_NBP_lower_systolic_limit {
            get {
                return ResourceManager.GetString("Patient monitor NBP lower systolic limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP measurement completed.
        /// </summary>
        internal static string Patient_monitor_NBP_measurement_completed {
            get {
                return ResourceManager.GetString("Patient monitor NBP measurement completed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP Measurement repetition time.
        /// </summary>
        internal static string Patient_monitor_NBP_Measurement_repetition_time {
            get {
                return ResourceManager.GetString("Patient monitor NBP Measurement repetition time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP Measurement state.
        /// </summary>
        internal static string Patient_monitor_NBP_Measurement_state {
            get {
                return ResourceManager.GetString("Patient monitor NBP Measurement state", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP On/Off.
        /// </summary>
        internal static string Patient_monitor_NBP_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor NBP On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP STAT measurement.
        /// </summary>
        internal static string Patient_monitor_NBP_STAT_measurement {
            get {
                return ResourceManager.GetString("Patient monitor NBP STAT measurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP upper diastolic limit.
        /// </summary>
        internal static string Patient_monitor_NBP_upper_diastolic_limit {
            get {
                return ResourceManager.GetString("Patient monitor NBP upper diastolic limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP upper mean limit.
        /// </summary>
        internal static string Patient_monitor_NBP_upper_mean_limit {
            get {
                return ResourceManager.GetString("Patient monitor NBP upper mean limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor NBP upper systolic limit.
        /// </summary>
        internal static string Patient_monitor_NBP_upper_systolic_limit {
            get {
                return ResourceManager.GetString("Patient monitor NBP upper systolic limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Monitor ordered Media.
        /// </summary>
        internal static string Patient_Monitor_ordered_Media {
            get {
                return ResourceManager.GetString("Patient Monitor ordered Media", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Monitor ordered test.
        /// </summary>
        internal static string Patient_Monitor_ordered_test {
            get {
                return ResourceManager.GetString("Patient Monitor ordered test", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Monitor ordered Xray.
        /// </summary>
        internal static string Patient_Monitor_ordered_Xray {
            get {
                return ResourceManager.GetString("Patient Monitor ordered Xray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Monitor Otherfile displayed.
        /// </summary>
        internal static string Patient_Monitor_Otherfile_displayed {
            get {
                return ResourceManager.GetString("Patient Monitor Otherfile displayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP alarm enable.
        /// </summary>
        internal static string Patient_monitor_PAP_alarm_enable {
            get {
                return ResourceManager.GetString("Patient monitor PAP alarm enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP alarm source.
        /// </summary>
        internal static string Patient_monitor_PAP_alarm_source {
            get {
                return ResourceManager.GetString("Patient monitor PAP alarm source", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP flatline.
        /// </summary>
        internal static string Patient_monitor_PAP_flatline {
            get {
                return ResourceManager.GetString("Patient monitor PAP flatline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP lower scale.
        /// </summary>
        internal static string Patient_monitor_PAP_lower_scale {
            get {
                return ResourceManager.GetString("Patient monitor PAP lower scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP numeric lower dia limit.
        /// </summary>
        internal static string Patient_monitor_PAP_numeric_lower_dia_limit {
            get {
                return ResourceManager.GetString("Patient monitor PAP numeric lower dia limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP numeric lower mean limit.
        /// </summary>
        internal static string Patient_monitor_PAP_numeric_lower_mean_limit {
            get {
                return ResourceManager.GetString("Patient monitor PAP numeric lower mean limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP numeric lower sys limit.
        /// </summary>
        internal static string Patient_monitor_PAP_numeric_lower_sys_limit {
            get {
                return ResourceManager.GetString("Patient monitor PAP numeric lower sys limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP numeric upper dia limit.
        /// </summary>
        internal static string Patient_monitor_PAP_numeric_upper_dia_limit {
            get {
                return ResourceManager.GetString("Patient monitor PAP numeric upper dia limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP numeric upper mean limit.
        /// </summary>
        internal static string Patient_monitor_PAP_numeric_upper_mean_limit {
            get {
                return ResourceManager.GetString("Patient monitor PAP numeric upper mean limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP numeric upper sys limit.
        /// </summary>
        internal static string Patient_monitor_PAP_numeric_upper_sys_limit {
            get {
                return ResourceManager.GetString("Patient monitor PAP numeric upper sys limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP On/Off.
        /// </summary>
        internal static string Patient_monitor_PAP_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor PAP On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP sensor connected.
        /// </summary>
        internal static string Patient_monitor_PAP_sensor_connected {
            get {
                return ResourceManager.GetString("Patient monitor PAP sensor connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP upper scale.
        /// </summary>
        internal static string Patient_monitor_PAP_upper_scale {
            get {
                return ResourceManager.GetString("Patient monitor PAP upper scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PAP zeroing.
        /// </summary>
        internal static string Patient_monitor_PAP_zeroing {
            get {
                return ResourceManager.GetString("Patient monitor PAP zeroing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PTC Auto measurement on/off.
        /// </summary>
        internal static string Patient_monitor_PTC_Auto_measurement_on_off {
            get {
                return ResourceManager.GetString("Patient monitor PTC Auto measurement on/off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PTC Countdown.
        /// </summary>
        internal static string Patient_monitor_PTC_Countdown {
            get {
                return ResourceManager.GetString("Patient monitor PTC Countdown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PTC Measurement repetition time.
        /// </summary>
        internal static string Patient_monitor_PTC_Measurement_repetition_time {
            get {
                return ResourceManager.GetString("Patient monitor PTC Measurement repetition time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PTC Measurement state.
        /// </summary>
        internal static string Patient_monitor_PTC_Measurement_state {
            get {
                return ResourceManager.GetString("Patient monitor PTC Measurement state", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PTC On/Off.
        /// </summary>
        internal static string Patient_monitor_PTC_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor PTC On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor PTC Resetting state.
        /// </summary>
        internal static string Patient_monitor_PTC_Resetting_state {
            get {
                return ResourceManager.GetString("Patient monitor PTC Resetting state", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor Pulse alarm enable.
        /// </summary>
        internal static string Patient_monitor_Pulse_alarm_enable {
            get {
                return ResourceManager.GetString("Patient monitor Pulse alarm enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor Pulse numeric lower limit.
        /// </summary>
        internal static string Patient_monitor_Pulse_numeric_lower_limit {
            get {
                return ResourceManager.GetString("Patient monitor Pulse numeric lower limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor Pulse numeric upper limit.
        /// </summary>
        internal static string Patient_monitor_Pulse_numeric_upper_limit {
            get {
                return ResourceManager.GetString("Patient monitor Pulse numeric upper limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor Pulse On/Off.
        /// </summary>
        internal static string Patient_monitor_Pulse_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor Pulse On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor Pulse source desired.
        /// </summary>
        internal static string Patient_monitor_Pulse_source_desired {
            get {
                return ResourceManager.GetString("Patient monitor Pulse source desired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor recording.
        /// </summary>
        internal static string Patient_monitor_recording {
            get {
                return ResourceManager.GetString("Patient monitor recording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor Respiratory wave speed.
        /// </summary>
        internal static string Patient_monitor_Respiratory_wave_speed {
            get {
                return ResourceManager.GetString("Patient monitor Respiratory wave speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor RR alarm enable.
        /// </summary>
        internal static string Patient_monitor_RR_alarm_enable {
            get {
                return ResourceManager.GetString("Patient monitor RR alarm enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor RR apnea alarm time.
        /// </summary>
        internal static string Patient_monitor_RR_apnea_alarm_time {
            get {
                return ResourceManager.GetString("Patient monitor RR apnea alarm time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor RR numeric lower limit.
        /// </summary>
        internal static string Patient_monitor_RR_numeric_lower_limit {
            get {
                return ResourceManager.GetString("Patient monitor RR numeric lower limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor RR numeric upper limit.
        /// </summary>
        internal static string Patient_monitor_RR_numeric_upper_limit {
            get {
                return ResourceManager.GetString("Patient monitor RR numeric upper limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor RR On/Off.
        /// </summary>
        internal static string Patient_monitor_RR_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor RR On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor settings.
        /// </summary>
        internal static string Patient_monitor_settings {
            get {
                return ResourceManager.GetString("Patient monitor settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor setup.
        /// </summary>
        internal static string Patient_monitor_setup {
            get {
                return ResourceManager.GetString("Patient monitor setup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor SpO2 alarm enable.
        /// </summary>
        internal static string Patient_monitor_SpO2_alarm_enable {
            get {
                return ResourceManager.GetString("Patient monitor SpO2 alarm enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor SpO2 desat limit.
        /// </summary>
        internal static string Patient_monitor_SpO2_desat_limit {
            get {
                return ResourceManager.GetString("Patient monitor SpO2 desat limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor SpO2 numeric lower limit.
        /// </summary>
        internal static string Patient_monitor_SpO2_numeric_lower_limit {
            get {
                return ResourceManager.GetString("Patient monitor SpO2 numeric lower limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor SpO2 numeric upper limit.
        /// </summary>
        internal static string Patient_monitor_SpO2_numeric_upper_limit {
            get {
                return ResourceManager.GetString("Patient monitor SpO2 numeric upper limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor SpO2 On/Off.
        /// </summary>
        internal static string Patient_monitor_SpO2_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor SpO2 On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor SpO2 Tone Modulation On/Off.
        /// </summary>
        internal static string Patient_monitor_SpO2_Tone_Modulation_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor SpO2 Tone Modulation On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor TOF Auto measurement on/off.
        /// </summary>
        internal static string Patient_monitor_TOF_Auto_measurement_on_off {
            get {
                return ResourceManager.GetString("Patient monitor TOF Auto measurement on/off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor TOF Measurement repetition time.
        /// </summary>
        internal static string Patient_monitor_TOF_Measurement_repetition_time {
            get {
                return ResourceManager.GetString("Patient monitor TOF Measurement repetition time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor TOF Measurement state.
        /// </summary>
        internal static string Patient_monitor_TOF_Measurement_state {
            get {
                return ResourceManager.GetString("Patient monitor TOF Measurement state", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor TOF On/Off.
        /// </summary>
        internal static string Patient_monitor_TOF_On_Off {
            get {
                return ResourceManager.GetString("Patient monitor TOF On/Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor Wedge measurement.
        /// </summary>
        internal static string Patient_monitor_Wedge_measurement {
            get {
                return ResourceManager.GetString("Patient monitor Wedge measurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Monitor Xray displayed.
        /// </summary>
        internal static string Patient_Monitor_Xray_displayed {
            get {
                return ResourceManager.GetString("Patient Monitor Xray displayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient put on respirator.
        /// </summary>
        internal static string Patient_put_on_respirator {
            get {
                return ResourceManager.GetString("Patient put on respirator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient sent to CT scan.
        /// </summary>
        internal static string Patient_sent_to_CT_scan {
            get {
                return ResourceManager.GetString("Patient sent to CT scan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient sent to hyperbaric O2 treatment.
        /// </summary>
        internal static string Patient_sent_to_hyperbaric_O2_treatment {
            get {
                return ResourceManager.GetString("Patient sent to hyperbaric O2 treatment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient sent to ICU.
        /// </summary>
        internal static string Patient_sent_to_ICU {
            get {
                return ResourceManager.GetString("Patient sent to ICU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient sent to Medical ward.
        /// </summary>
        internal static string Patient_sent_to_Medical_ward {
            get {
                return ResourceManager.GetString("Patient sent to Medical ward", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient sent to Observation at ER.
        /// </summary>
        internal static string Patient_sent_to_Observation_at_ER {
            get {
                return ResourceManager.GetString("Patient sent to Observation at ER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient sent to OR.
        /// </summary>
        internal static string Patient_sent_to_OR {
            get {
                return ResourceManager.GetString("Patient sent to OR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient sent to other hospital.
        /// </summary>
        internal static string Patient_sent_to_other_hospital {
            get {
                return ResourceManager.GetString("Patient sent to other hospital", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient sent to PCI.
        /// </summary>
        internal static string Patient_sent_to_PCI {
            get {
                return ResourceManager.GetString("Patient sent to PCI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient sent to Surgery.
        /// </summary>
        internal static string Patient_sent_to_Surgery {
            get {
                return ResourceManager.GetString("Patient sent to Surgery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient sent to transvenous pacing.
        /// </summary>
        internal static string Patient_sent_to_transvenous_pacing {
            get {
                return ResourceManager.GetString("Patient sent to transvenous pacing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Patients available&quot;.
        /// </summary>
        internal static string Patients_available {
            get {
                return ResourceManager.GetString("Patients available", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause.
        /// </summary>
        internal static string Pause {
            get {
                return ResourceManager.GetString("Pause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paused.
        /// </summary>
        internal static string Paused {
            get {
                return ResourceManager.GetString("Paused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peak-flow measurement.
        /// </summary>
        internal static string Peak_flow_measurement {
            get {
                return ResourceManager.GetString("Peak-flow measurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pelvis.
        /// </summary>
        internal static string Pelvis {
            get {
                return ResourceManager.GetString("Pelvis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pentothal 4 mg/kg.
        /// </summary>
        internal static string Pentothal_4_mg_kg {
            get {
                return ResourceManager.GetString("Pentothal 4 mg/kg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Perform a tracheal suctioning for culture.
        /// </summary>
        internal static string Perform_a_tracheal_suctioning_for_culture {
            get {
                return ResourceManager.GetString("Perform a tracheal suctioning for culture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performe a non-invasive BP measurement.
        /// </summary>
        internal static string Performe_a_non_invasive_BP_measurement {
            get {
                return ResourceManager.GetString("Performe a non-invasive BP measurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performed log roll.
        /// </summary>
        internal static string Performed_log_roll {
            get {
                return ResourceManager.GetString("Performed log roll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pericardiocentesis.
        /// </summary>
        internal static string Pericardiocentesis {
            get {
                return ResourceManager.GetString("Pericardiocentesis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pericardiocentesis performed.
        /// </summary>
        internal static string Pericardiocentesis_performed {
            get {
                return ResourceManager.GetString("Pericardiocentesis performed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pericardiocentesisHandler.
        /// </summary>
        internal static string pericardiocentesisHandler {
            get {
                return ResourceManager.GetString("pericardiocentesisHandler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pericarditis.
        /// </summary>
        internal static string Pericarditis {
            get {
                return ResourceManager.GetString("Pericarditis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Period of inactivity before manikin goes into sleep mode (minutes).
        /// </summary>
        internal static string Period_of_inactivity_before_manikin_goes_into_sleep_mode__minutes_ {
            get {
                return ResourceManager.GetString("Period of inactivity before manikin goes into sleep mode (minutes)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peripheral temperature.
        /// </summary>
        internal static string Peripheral_temperature {
            get {
                return ResourceManager.GetString("Peripheral temperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peritoneal catheter.
        /// </summary>
        internal static string Peritoneal_catheter {
            get {
                return ResourceManager.GetString("Peritoneal catheter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Martin Oakley.
        /// </summary>
        internal static string Peter_Prileza {
            get {
                return ResourceManager.GetString("Martin Oakley", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pH.
        /// </summary>
        internal static string pH {
            get {
                return ResourceManager.GetString("pH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pH alarm off.
        /// </summary>
        internal static string pH_alarm_off {
            get {
                return ResourceManager.GetString("pH alarm off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pH alarm on.
        /// </summary>
        internal static string pH_alarm_on {
            get {
                return ResourceManager.GetString("pH alarm on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pH Lower Limit.
        /// </summary>
        internal static string pH_Lower_Limit {
            get {
                return ResourceManager.GetString("pH Lower Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pH On.
        /// </summary>
        internal static string pH_On {
            get {
                return ResourceManager.GetString("pH On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pH Upper Limit.
        /// </summary>
        internal static string pH_Upper_Limit {
            get {
                return ResourceManager.GetString("pH Upper Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pharyngeal obstruction.
        /// </summary>
        internal static string Pharyngeal_obstruction {
            get {
                return ResourceManager.GetString("Pharyngeal obstruction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pharyngeal obstruction off.
        /// </summary>
        internal static string Pharyngeal_obstruction_off {
            get {
                return ResourceManager.GetString("Pharyngeal obstruction off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pharyngeal obstruction on.
        /// </summary>
        internal static string Pharyngeal_obstruction_on {
            get {
                return ResourceManager.GetString("Pharyngeal obstruction on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PharyngealObstruction.
        /// </summary>
        internal static string PharyngealObstruction {
            get {
                return ResourceManager.GetString("PharyngealObstruction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phenylephrine 100 mcg.
        /// </summary>
        internal static string Phenylephrine_100_mcg {
            get {
                return ResourceManager.GetString("Phenylephrine 100 mcg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daniel Carter.
        /// </summary>
        internal static string Philip_Smith {
            get {
                return ResourceManager.GetString("Daniel Carter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daniel Carter is a 29-year-old male who is admitted to the emergency department with seizures. According to his friend who called the ambulance, they had been playing computer games for the last couple of hours, when suddenly Daniel lost consciousness and began having a seizure. During transportation the patient has been seizing intermittently without a lucid interval..
        /// </summary>
        internal static string Philip_Smith_is_a_29_year_old_male_who_is_admitted_to_the_emergency_department_with_seizures__According_to_his_friend_who_called_the_ambulance__they_had_been_playing_computer_games_for_the_last_couple_of_hours__when_suddenly_Philip_lost_consciousness_and_began_having_a_seizure__During_transportation_the_patient_has_been_seizing_intermittently_without_a_lucid_interval_ {
            get {
                return ResourceManager.GetString("Daniel Carter is a 29-year-old male who is admitted to the emergency department with sei" +
                        "zures. According to his friend who called the ambulance, they had been playing c" +
                        "omputer games for the last couple of hours, when suddenly Daniel lost consciousn" +
                        "ess and began having a seizure. During transportation the patient has been seizi" +
                        "ng intermittently without a lucid interval.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone for help.
        /// </summary>
        internal static string Phone_for_help {
            get {
                return ResourceManager.GetString("Phone for help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place a catheter in the bladder.
        /// </summary>
        internal static string Place_a_catheter_in_the_bladder {
            get {
                return ResourceManager.GetString("Place a catheter in the bladder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place cervical collar.
        /// </summary>
        internal static string Place_cervical_collar {
            get {
                return ResourceManager.GetString("Place cervical collar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Placed blanket.
        /// </summary>
        internal static string Placed_blanket {
            get {
                return ResourceManager.GetString("Placed blanket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Placed cooling blanket.
        /// </summary>
        internal static string Placed_cooling_blanket {
            get {
                return ResourceManager.GetString("Placed cooling blanket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Placed ice.
        /// </summary>
        internal static string Placed_ice {
            get {
                return ResourceManager.GetString("Placed ice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Placed patient in recovery position.
        /// </summary>
        internal static string Placed_patient_in_recovery_position {
            get {
                return ResourceManager.GetString("Placed patient in recovery position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Placed space blanket.
        /// </summary>
        internal static string Placed_space_blanket {
            get {
                return ResourceManager.GetString("Placed space blanket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Placed warming blanket.
        /// </summary>
        internal static string Placed_warming_blanket {
            get {
                return ResourceManager.GetString("Placed warming blanket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plasma.
        /// </summary>
        internal static string Plasma {
            get {
                return ResourceManager.GetString("Plasma", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play.
        /// </summary>
        internal static string Play {
            get {
                return ResourceManager.GetString("Play", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Playback Controls.
        /// </summary>
        internal static string Playback_Controls {
            get {
                return ResourceManager.GetString("Playback Controls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select configuration template.
        /// </summary>
        internal static string Please_select_configuration_template {
            get {
                return ResourceManager.GetString("Please select configuration template", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select profile.
        /// </summary>
        internal static string Please_select_profile {
            get {
                return ResourceManager.GetString("Please select profile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait....
        /// </summary>
        internal static string Please_wait___ {
            get {
                return ResourceManager.GetString("Please wait...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait, awaiting debriefing files ....
        /// </summary>
        internal static string Please_wait__awaiting_debriefing_files____ {
            get {
                return ResourceManager.GetString("Please wait, awaiting debriefing files ...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait while opening debrief....
        /// </summary>
        internal static string Please_wait_while_opening_debrief___ {
            get {
                return ResourceManager.GetString("Please wait while opening debrief...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait while saving debrief....
        /// </summary>
        internal static string Please_wait_while_saving_debrief___ {
            get {
                return ResourceManager.GetString("Please wait while saving debrief...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pleth.
        /// </summary>
        internal static string Pleth {
            get {
                return ResourceManager.GetString("Pleth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pleth (SpO&amp;d2).
        /// </summary>
        internal static string Pleth__SpO_d2_ {
            get {
                return ResourceManager.GetString("Pleth (SpO&d2)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pleural Rub.
        /// </summary>
        internal static string Pleural_Rub {
            get {
                return ResourceManager.GetString("Pleural Rub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pneumonia.
        /// </summary>
        internal static string Pneumonia {
            get {
                return ResourceManager.GetString("Pneumonia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pneumothorax.
        /// </summary>
        internal static string Pneumothorax {
            get {
                return ResourceManager.GetString("Pneumothorax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pneumothorax pressure. Allowed range 0 - 6.
        /// </summary>
        internal static string Pneumothorax_pressure__Allowed_range_0___6 {
            get {
                return ResourceManager.GetString("Pneumothorax pressure. Allowed range 0 - 6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Popliteal left pulse check..
        /// </summary>
        internal static string Popliteal_left_pulse_check_ {
            get {
                return ResourceManager.GetString("Popliteal left pulse check.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Popliteal left pulse check. .
        /// </summary>
        internal static string Popliteal_left_pulse_check__ {
            get {
                return ResourceManager.GetString("Popliteal left pulse check. ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Popliteal right pulse check..
        /// </summary>
        internal static string Popliteal_right_pulse_check_ {
            get {
                return ResourceManager.GetString("Popliteal right pulse check.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Popliteal right pulse check. .
        /// </summary>
        internal static string Popliteal_right_pulse_check__ {
            get {
                return ResourceManager.GetString("Popliteal right pulse check. ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        internal static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Portable suction device.
        /// </summary>
        internal static string Portable_suction_device {
            get {
                return ResourceManager.GetString("Portable suction device", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Positioning.
        /// </summary>
        internal static string Positioning {
            get {
                return ResourceManager.GetString("Positioning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post-tetanicCountTwoLine.
        /// </summary>
        internal static string Post_tetanicCountTwoLine {
            get {
                return ResourceManager.GetString("Post-tetanicCountTwoLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Posterior.
        /// </summary>
        internal static string Posterior {
            get {
                return ResourceManager.GetString("Posterior", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Posterior tibial left pulse check..
        /// </summary>
        internal static string Posterior_tibial_left_pulse_check_ {
            get {
                return ResourceManager.GetString("Posterior tibial left pulse check.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Posterior tibial left pulse check. .
        /// </summary>
        internal static string Posterior_tibial_left_pulse_check__ {
            get {
                return ResourceManager.GetString("Posterior tibial left pulse check. ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Posterior tibial right pulse check..
        /// </summary>
        internal static string Posterior_tibial_right_pulse_check_ {
            get {
                return ResourceManager.GetString("Posterior tibial right pulse check.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Posterior tibial right pulse check. .
        /// </summary>
        internal static string Posterior_tibial_right_pulse_check__ {
            get {
                return ResourceManager.GetString("Posterior tibial right pulse check. ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pre-alert hospital.
        /// </summary>
        internal static string Pre_alert_hospital {
            get {
                return ResourceManager.GetString("Pre-alert hospital", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Precordial Thump.
        /// </summary>
        internal static string Precordial_Thump {
            get {
                return ResourceManager.GetString("Precordial Thump", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Precordial thump performed.
        /// </summary>
        internal static string Precordial_thump_performed {
            get {
                return ResourceManager.GetString("Precordial thump performed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Predicted trends.
        /// </summary>
        internal static string Predicted_trends {
            get {
                return ResourceManager.GetString("Predicted trends", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset 1:.
        /// </summary>
        internal static string Preset_1_ {
            get {
                return ResourceManager.GetString("Preset 1:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset 2:.
        /// </summary>
        internal static string Preset_2_ {
            get {
                return ResourceManager.GetString("Preset 2:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset 3:.
        /// </summary>
        internal static string Preset_3_ {
            get {
                return ResourceManager.GetString("Preset 3:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset 4:.
        /// </summary>
        internal static string Preset_4_ {
            get {
                return ResourceManager.GetString("Preset 4:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset 5:.
        /// </summary>
        internal static string Preset_5_ {
            get {
                return ResourceManager.GetString("Preset 5:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset 6:.
        /// </summary>
        internal static string Preset_6_ {
            get {
                return ResourceManager.GetString("Preset 6:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset 7:.
        /// </summary>
        internal static string Preset_7_ {
            get {
                return ResourceManager.GetString("Preset 7:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset 8:.
        /// </summary>
        internal static string Preset_8_ {
            get {
                return ResourceManager.GetString("Preset 8:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset name.
        /// </summary>
        internal static string Preset_name {
            get {
                return ResourceManager.GetString("Preset name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview of the ECG.
        /// </summary>
        internal static string Preview_of_the_ECG {
            get {
                return ResourceManager.GetString("Preview of the ECG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary ECG Lead.
        /// </summary>
        internal static string Primary_ECG_Lead {
            get {
                return ResourceManager.GetString("Primary ECG Lead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary Lead.
        /// </summary>
        internal static string Primary_Lead {
            get {
                return ResourceManager.GetString("Primary Lead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print....
        /// </summary>
        internal static string Print___ {
            get {
                return ResourceManager.GetString("Print...", resourceCulture);
            }
        }
    }
}

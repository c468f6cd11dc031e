namespace SapsCommonResources {
    internal partial class ServerStringTranslations {
        
        /// <summary>
        ///   Looks up a localized string similar to Print Pre&amp;view.
        /// </summary>
        internal static string Print_Pre_view {
            get {
                return ResourceManager.GetString("Print Pre&view", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedures.
        /// </summary>
        internal static string Procedures {
            get {
                return ResourceManager.GetString("Procedures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile Configuration.
        /// </summary>
        internal static string Profile_Configuration {
            get {
                return ResourceManager.GetString("Profile Configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Propofol 2 mg/kg.
        /// </summary>
        internal static string Propofol_2_mg_kg {
            get {
                return ResourceManager.GetString("Propofol 2 mg/kg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTC.
        /// </summary>
        internal static string PTC {
            get {
                return ResourceManager.GetString("PTC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTC measured. PTC: .
        /// </summary>
        internal static string PTC_measured__PTC__ {
            get {
                return ResourceManager.GetString("PTC measured. PTC: ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTC Stimulate.
        /// </summary>
        internal static string PTC_Stimulate {
            get {
                return ResourceManager.GetString("PTC Stimulate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulmonary area.
        /// </summary>
        internal static string Pulmonary_area {
            get {
                return ResourceManager.GetString("Pulmonary area", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulmonary edema.
        /// </summary>
        internal static string Pulmonary_edema {
            get {
                return ResourceManager.GetString("Pulmonary edema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulmonary edema secondary to heart failure.
        /// </summary>
        internal static string Pulmonary_edema_secondary_to_heart_failure {
            get {
                return ResourceManager.GetString("Pulmonary edema secondary to heart failure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulmonary Stenosis.
        /// </summary>
        internal static string Pulmonary_Stenosis {
            get {
                return ResourceManager.GetString("Pulmonary Stenosis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse.
        /// </summary>
        internal static string Pulse {
            get {
                return ResourceManager.GetString("Pulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse absent.
        /// </summary>
        internal static string Pulse_absent {
            get {
                return ResourceManager.GetString("Pulse absent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse alarm off.
        /// </summary>
        internal static string Pulse_alarm_off {
            get {
                return ResourceManager.GetString("Pulse alarm off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse alarm on.
        /// </summary>
        internal static string Pulse_alarm_on {
            get {
                return ResourceManager.GetString("Pulse alarm on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse brachialis..
        /// </summary>
        internal static string Pulse_brachialis_ {
            get {
                return ResourceManager.GetString("Pulse brachialis.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse checked.
        /// </summary>
        internal static string Pulse_checked {
            get {
                return ResourceManager.GetString("Pulse checked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse femoralis..
        /// </summary>
        internal static string Pulse_femoralis_ {
            get {
                return ResourceManager.GetString("Pulse femoralis.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse foot left..
        /// </summary>
        internal static string Pulse_foot_left_ {
            get {
                return ResourceManager.GetString("Pulse foot left.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse foot right..
        /// </summary>
        internal static string Pulse_foot_right_ {
            get {
                return ResourceManager.GetString("Pulse foot right.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse neck..
        /// </summary>
        internal static string Pulse_neck_ {
            get {
                return ResourceManager.GetString("Pulse neck.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse oximeter.
        /// </summary>
        internal static string Pulse_oximeter {
            get {
                return ResourceManager.GetString("Pulse oximeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse radialis/brachialis left..
        /// </summary>
        internal static string Pulse_radialis_brachialis_left_ {
            get {
                return ResourceManager.GetString("Pulse radialis/brachialis left.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse radialis/brachialis right..
        /// </summary>
        internal static string Pulse_radialis_brachialis_right_ {
            get {
                return ResourceManager.GetString("Pulse radialis/brachialis right.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse radialis left..
        /// </summary>
        internal static string Pulse_radialis_left_ {
            get {
                return ResourceManager.GetString("Pulse radialis left.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse radialis right..
        /// </summary>
        internal static string Pulse_radialis_right_ {
            get {
                return ResourceManager.GetString("Pulse radialis right.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse rate.
        /// </summary>
        internal static string Pulse_rate {
            get {
                return ResourceManager.GetString("Pulse rate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse strength: normal.
        /// </summary>
        internal static string Pulse_strength__normal {
            get {
                return ResourceManager.GetString("Pulse strength: normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse strength: weak.
        /// </summary>
        internal static string Pulse_strength__weak {
            get {
                return ResourceManager.GetString("Pulse strength: weak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulseless Electrical Activity (PEA) secondary to tension pneumothorax.
        /// </summary>
        internal static string Pulseless_Electrical_Activity__PEA__secondary_to_tension_pneumothorax {
            get {
                return ResourceManager.GetString("Pulseless Electrical Activity (PEA) secondary to tension pneumothorax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulseless electrical activity secondary to tension pneumothorax.
        /// </summary>
        internal static string Pulseless_electrical_activity_secondary_to_tension_pneumothorax {
            get {
                return ResourceManager.GetString("Pulseless electrical activity secondary to tension pneumothorax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulseless VT.
        /// </summary>
        internal static string Pulseless_VT {
            get {
                return ResourceManager.GetString("Pulseless VT", resourceCulture);
            }
        }
        
        internal static string qcprMaxVentRateText {
            get {
                return ResourceManager.GetString("qcprMaxVentRateText", resourceCulture);
            }
        }
        
        internal static string qcprMaxVentRateTip {
            get {
                return ResourceManager.GetString("qcprMaxVentRateTip", resourceCulture);
            }
        }
        
        internal static string qcprMaxVentRateVentOnlyText {
            get {
                return ResourceManager.GetString("qcprMaxVentRateVentOnlyText", resourceCulture);
            }
        }
        
        internal static string qcprMaxVentRateVentOnlyTip {
            get {
                return ResourceManager.GetString("qcprMaxVentRateVentOnlyTip", resourceCulture);
            }
        }
        
        internal static string qcprMaxVentVolumeText {
            get {
                return ResourceManager.GetString("qcprMaxVentVolumeText", resourceCulture);
            }
        }
        
        internal static string qcprMaxVentVolumeTip {
            get {
                return ResourceManager.GetString("qcprMaxVentVolumeTip", resourceCulture);
            }
        }
        
        internal static string qcprMinVentRateText {
            get {
                return ResourceManager.GetString("qcprMinVentRateText", resourceCulture);
            }
        }
        
        internal static string qcprMinVentRateTip {
            get {
                return ResourceManager.GetString("qcprMinVentRateTip", resourceCulture);
            }
        }
        
        internal static string qcprMinVentRateVentOnlyText {
            get {
                return ResourceManager.GetString("qcprMinVentRateVentOnlyText", resourceCulture);
            }
        }
        
        internal static string qcprMinVentRateVentOnlyTip {
            get {
                return ResourceManager.GetString("qcprMinVentRateVentOnlyTip", resourceCulture);
            }
        }
        
        internal static string qcprMinVentVolumeText {
            get {
                return ResourceManager.GetString("qcprMinVentVolumeText", resourceCulture);
            }
        }
        
        internal static string qcprMinVentVolumeTip {
            get {
                return ResourceManager.GetString("qcprMinVentVolumeTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QRS appearance in different leads. Lead II displayed by default on the monitor.
        /// </summary>
        internal static string QRS_appearance_in_different_leads__Lead_II_displayed_by_default_on_the_monitor_ {
            get {
                return ResourceManager.GetString("QRS appearance in different leads. Lead II displayed by default on the monitor.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QRS beep volume.
        /// </summary>
        internal static string QRS_beep_volume {
            get {
                return ResourceManager.GetString("QRS beep volume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QRS Volume.
        /// </summary>
        internal static string QRS_Volume {
            get {
                return ResourceManager.GetString("QRS Volume", resourceCulture);
            }
        }
        
        internal static string QRSVolumeTwoLine {
            get {
                return ResourceManager.GetString("QRSVolumeTwoLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quality.
        /// </summary>
        internal static string Quality {
            get {
                return ResourceManager.GetString("Quality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radial / Brachial pulse check..
        /// </summary>
        internal static string Radial___Brachial_pulse_check_ {
            get {
                return ResourceManager.GetString("Radial / Brachial pulse check.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radial / Brachial pulse check. .
        /// </summary>
        internal static string Radial___Brachial_pulse_check__ {
            get {
                return ResourceManager.GetString("Radial / Brachial pulse check. ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radial left pulse check. .
        /// </summary>
        internal static string Radial_left_pulse_check__ {
            get {
                return ResourceManager.GetString("Radial left pulse check. ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radial right pulse check. .
        /// </summary>
        internal static string Radial_right_pulse_check__ {
            get {
                return ResourceManager.GetString("Radial right pulse check. ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radiology.
        /// </summary>
        internal static string Radiology {
            get {
                return ResourceManager.GetString("Radiology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Raised the patient.
        /// </summary>
        internal static string Raised_the_patient {
            get {
                return ResourceManager.GetString("Raised the patient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rate.
        /// </summary>
        internal static string Rate {
            get {
                return ResourceManager.GetString("Rate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ratio 15:2.
        /// </summary>
        internal static string Ratio_15_2 {
            get {
                return ResourceManager.GetString("Ratio 15:2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ratio 5:1.
        /// </summary>
        internal static string Ratio_5_1 {
            get {
                return ResourceManager.GetString("Ratio 5:1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ratio 50:5.
        /// </summary>
        internal static string Ratio_50_5 {
            get {
                return ResourceManager.GetString("Ratio 50:5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ray Davis.
        /// </summary>
        internal static string Ray_Davis {
            get {
                return ResourceManager.GetString("Ray Davis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RBBB.
        /// </summary>
        internal static string RBBB {
            get {
                return ResourceManager.GetString("RBBB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Really shutdown.
        /// </summary>
        internal static string Really_shutdown {
            get {
                return ResourceManager.GetString("Really shutdown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recorded trends.
        /// </summary>
        internal static string Recorded_trends {
            get {
                return ResourceManager.GetString("Recorded trends", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recording source.
        /// </summary>
        internal static string Recording_source {
            get {
                return ResourceManager.GetString("Recording source", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recovery position.
        /// </summary>
        internal static string Recovery_position {
            get {
                return ResourceManager.GetString("Recovery position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red.
        /// </summary>
        internal static string Red {
            get {
                return ResourceManager.GetString("Red", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reduce HR scale.
        /// </summary>
        internal static string Reduce_HR_scale {
            get {
                return ResourceManager.GetString("Reduce HR scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Regions for xray.
        /// </summary>
        internal static string Regions_for_xray {
            get {
                return ResourceManager.GetString("Regions for xray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relative (Positive/Negative/Neutral).
        /// </summary>
        internal static string Relative__Positive_Negative_Neutral_ {
            get {
                return ResourceManager.GetString("Relative (Positive/Negative/Neutral)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to released.
        /// </summary>
        internal static string released {
            get {
                return ResourceManager.GetString("released", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remember last setting.
        /// </summary>
        internal static string Remember_last_setting {
            get {
                return ResourceManager.GetString("Remember last setting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove mouth to mouth.
        /// </summary>
        internal static string Remove_mouth_to_mouth {
            get {
                return ResourceManager.GetString("Remove mouth to mouth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove mouth to pocket mask.
        /// </summary>
        internal static string Remove_mouth_to_pocket_mask {
            get {
                return ResourceManager.GetString("Remove mouth to pocket mask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove restart point.
        /// </summary>
        internal static string Remove_restart_point {
            get {
                return ResourceManager.GetString("Remove restart point", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove the selected curve.
        /// </summary>
        internal static string Remove_the_selected_curve {
            get {
                return ResourceManager.GetString("Remove the selected curve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removed Bag.
        /// </summary>
        internal static string Removed_Bag {
            get {
                return ResourceManager.GetString("Removed Bag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removed BiPAP mask.
        /// </summary>
        internal static string Removed_BiPAP_mask {
            get {
                return ResourceManager.GetString("Removed BiPAP mask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removed blanket.
        /// </summary>
        internal static string Removed_blanket {
            get {
                return ResourceManager.GetString("Removed blanket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removed capnograph.
        /// </summary>
        internal static string Removed_capnograph {
            get {
                return ResourceManager.GetString("Removed capnograph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removed cooling blanket.
        /// </summary>
        internal static string Removed_cooling_blanket {
            get {
                return ResourceManager.GetString("Removed cooling blanket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removed CPAP mask.
        /// </summary>
        internal static string Removed_CPAP_mask {
            get {
                return ResourceManager.GetString("Removed CPAP mask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removed defibrillator pads.
        /// </summary>
        internal static string Removed_defibrillator_pads {
            get {
                return ResourceManager.GetString("Removed defibrillator pads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removed ice.
        /// </summary>
        internal static string Removed_ice {
            get {
                return ResourceManager.GetString("Removed ice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removed oxygen mask.
        /// </summary>
        internal static string Removed_oxygen_mask {
            get {
                return ResourceManager.GetString("Removed oxygen mask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removed space blanket.
        /// </summary>
        internal static string Removed_space_blanket {
            get {
                return ResourceManager.GetString("Removed space blanket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removed warming blanket.
        /// </summary>
        internal static string Removed_warming_blanket {
            get {
                return ResourceManager.GetString("Removed warming blanket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repetition Time.
        /// </summary>
        internal static string Repetition_Time {
            get {
                return ResourceManager.GetString("Repetition Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request blood.
        /// </summary>
        internal static string Request_blood {
            get {
                return ResourceManager.GetString("Request blood", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset this page to default.
        /// </summary>
        internal static string Reset_this_page_to_default {
            get {
                return ResourceManager.GetString("Reset this page to default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Respiration rate.
        /// </summary>
        internal static string Respiration_rate {
            get {
                return ResourceManager.GetString("Respiration rate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Respirator.
        /// </summary>
        internal static string Respirator {
            get {
                return ResourceManager.GetString("Respirator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Respiratory Speed.
        /// </summary>
        internal static string Respiratory_Speed {
            get {
                return ResourceManager.GetString("Respiratory Speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Response.
        /// </summary>
        internal static string Response {
            get {
                return ResourceManager.GetString("Response", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Response to defibrillation disabled.
        /// </summary>
        internal static string Response_to_defibrillation_disabled {
            get {
                return ResourceManager.GetString("Response to defibrillation disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Responsivness.
        /// </summary>
        internal static string Responsivness {
            get {
                return ResourceManager.GetString("Responsivness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart point.
        /// </summary>
        internal static string Restart_point {
            get {
                return ResourceManager.GetString("Restart point", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart point:.
        /// </summary>
        internal static string Restart_point_ {
            get {
                return ResourceManager.GetString("Restart point:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retraction.
        /// </summary>
        internal static string Retraction {
            get {
                return ResourceManager.GetString("Retraction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reversal agents.
        /// </summary>
        internal static string Reversal_agents {
            get {
                return ResourceManager.GetString("Reversal agents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RFID.
        /// </summary>
        internal static string RFID {
            get {
                return ResourceManager.GetString("RFID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rhonchi.
        /// </summary>
        internal static string Rhonchi {
            get {
                return ResourceManager.GetString("Rhonchi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Lower Lobe.
        /// </summary>
        internal static string Right_Lower_Lobe {
            get {
                return ResourceManager.GetString("Right Lower Lobe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right lung.
        /// </summary>
        internal static string Right_lung {
            get {
                return ResourceManager.GetString("Right lung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right lung resistance high.
        /// </summary>
        internal static string Right_lung_resistance_high {
            get {
                return ResourceManager.GetString("Right lung resistance high", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right lung resistance maximal.
        /// </summary>
        internal static string Right_lung_resistance_maximal {
            get {
                return ResourceManager.GetString("Right lung resistance maximal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right lung resistance moderate.
        /// </summary>
        internal static string Right_lung_resistance_moderate {
            get {
                return ResourceManager.GetString("Right lung resistance moderate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right lung resistance normal.
        /// </summary>
        internal static string Right_lung_resistance_normal {
            get {
                return ResourceManager.GetString("Right lung resistance normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Middle Lobe.
        /// </summary>
        internal static string Right_Middle_Lobe {
            get {
                return ResourceManager.GetString("Right Middle Lobe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right pneumothorax.
        /// </summary>
        internal static string Right_pneumothorax {
            get {
                return ResourceManager.GetString("Right pneumothorax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right pneumothorax removed.
        /// </summary>
        internal static string Right_pneumothorax_removed {
            get {
                return ResourceManager.GetString("Right pneumothorax removed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right sided chest tube inserted.
        /// </summary>
        internal static string Right_sided_chest_tube_inserted {
            get {
                return ResourceManager.GetString("Right sided chest tube inserted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right sided chest tube removed.
        /// </summary>
        internal static string Right_sided_chest_tube_removed {
            get {
                return ResourceManager.GetString("Right sided chest tube removed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Upper Lobe.
        /// </summary>
        internal static string Right_Upper_Lobe {
            get {
                return ResourceManager.GetString("Right Upper Lobe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rinse patient.
        /// </summary>
        internal static string Rinse_patient {
            get {
                return ResourceManager.GetString("Rinse patient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rinsed the patient.
        /// </summary>
        internal static string Rinsed_the_patient {
            get {
                return ResourceManager.GetString("Rinsed the patient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rocuronium.
        /// </summary>
        internal static string Rocuronium {
            get {
                return ResourceManager.GetString("Rocuronium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RR.
        /// </summary>
        internal static string RR {
            get {
                return ResourceManager.GetString("RR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RR alarm off.
        /// </summary>
        internal static string RR_alarm_off {
            get {
                return ResourceManager.GetString("RR alarm off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RR alarm on.
        /// </summary>
        internal static string RR_alarm_on {
            get {
                return ResourceManager.GetString("RR alarm on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Running: .
        /// </summary>
        internal static string Running__ {
            get {
                return ResourceManager.GetString("Running: ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ruth Livingston.
        /// </summary>
        internal static string Ruth_Livingston {
            get {
                return ResourceManager.GetString("Ruth Livingston", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saline.
        /// </summary>
        internal static string Saline {
            get {
                return ResourceManager.GetString("Saline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Samuel Johnson.
        /// </summary>
        internal static string Samuel_Johnson {
            get {
                return ResourceManager.GetString("Samuel Johnson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Samuel Johnson is a 48-year-old banker who was the unrestrained driver of a motor vehicle that struck a utility pole at 50 miles per hour on an icy day. The airbags were deployed. He has facial injuries and an oozing laceration to his left forearm. There is no history of loss of consciousness. He is complaining of pain in the left arm and lower back. He has been tachycardic with a normal blood pressure during transport to the emergency department. EMS has immobilized his spine..
        /// </summary>
        internal static string Samuel_Johnson_is_a_48_year_old_banker_who_was_the_unrestrained_driver_of_a_motor_vehicle_that_struck_a_utility_pole_at_50_miles_per_hour_on_an_icy_day__The_airbags_were_deployed__He_has_facial_injuries_and_an_oozing_laceration_to_his_left_forearm__There_is_no_history_of_loss_of_consciousness__He_is_complaining_of_pain_in_the_left_arm_and_lower_back__He_has_been_tachycardic_with_a_normal_blood_pressure_during_transport_to_the_emergency_department__EMS_has_immobilized_his_spine_ {
            get {
                return ResourceManager.GetString("Samuel Johnson is a 48-year-old banker who was the unrestrained driver of a motor vehicl" +
                        "e that struck a utility pole at 50 miles per hour on an icy day. The airbags wer" +
                        "e deployed. He has facial injuries and an oozing laceration to his left forearm." +
                        " There is no history of loss of consciousness. He is complaining of pain in the " +
                        "left arm and lower back. He has been tachycardic with a normal blood pressure du" +
                        "ring transport to the emergency department. EMS has immobilized his spine.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SAP.
        /// </summary>
        internal static string SAP {
            get {
                return ResourceManager.GetString("SAP", resourceCulture);
            }
        }
        
        internal static string SAPS_dialogMonitorPulseValue {
            get {
                return ResourceManager.GetString("SAPS_dialogMonitorPulseValue", resourceCulture);
            }
        }
        
        internal static string SAPS_dialogPulseSourceId {
            get {
                return ResourceManager.GetString("SAPS_dialogPulseSourceId", resourceCulture);
            }
        }
        
        internal static string SAPS_patientName {
            get {
                return ResourceManager.GetString("SAPS_patientName", resourceCulture);
            }
        }
        
        internal static string saps10AirwayDavidMorden {
            get {
                return ResourceManager.GetString("saps10AirwayDavidMorden", resourceCulture);
            }
        }
        
        internal static string saps10AirwayJamesLister {
            get {
                return ResourceManager.GetString("saps10AirwayJamesLister", resourceCulture);
            }
        }
        
        internal static string saps10BleedingMikeJohnson {
            get {
                return ResourceManager.GetString("saps10BleedingMikeJohnson", resourceCulture);
            }
        }
        
        internal static string saps10BleedingTimRaynolds {
            get {
                return ResourceManager.GetString("saps10BleedingTimRaynolds", resourceCulture);
            }
        }
        
        internal static string saps10BreathingChrisHayes {
            get {
                return ResourceManager.GetString("saps10BreathingChrisHayes", resourceCulture);
            }
        }
        
        internal static string saps10BreathingIsaacMorris {
            get {
                return ResourceManager.GetString("saps10BreathingIsaacMorris", resourceCulture);
            }
        }
        
        internal static string saps10CardiacArrestJasonCarter {
            get {
                return ResourceManager.GetString("saps10CardiacArrestJasonCarter", resourceCulture);
            }
        }
        
        internal static string saps10CardiacArrestTreyAnderson {
            get {
                return ResourceManager.GetString("saps10CardiacArrestTreyAnderson", resourceCulture);
            }
        }
        
        internal static string saps10HeadAndSpinalDanBern {
            get {
                return ResourceManager.GetString("saps10HeadAndSpinalDanBern", resourceCulture);
            }
        }
        
        internal static string saps10HeadAndSpinalJackHamilton {
            get {
                return ResourceManager.GetString("saps10HeadAndSpinalJackHamilton", resourceCulture);
            }
        }
        
        internal static string Saturation_signal_low {
            get {
                return ResourceManager.GetString("Saturation signal low", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save &amp;As....
        /// </summary>
        internal static string Save__As___ {
            get {
                return ResourceManager.GetString("Save &As...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save As....
        /// </summary>
        internal static string Save_As___ {
            get {
                return ResourceManager.GetString("Save As...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save failed.
        /// </summary>
        internal static string Save_failed {
            get {
                return ResourceManager.GetString("Save failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save failed due to read-only file.
        /// </summary>
        internal static string Save_failed_due_to_read_only_file {
            get {
                return ResourceManager.GetString("Save failed due to read-only file", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save log as....
        /// </summary>
        internal static string Save_log_as___ {
            get {
                return ResourceManager.GetString("Save log as...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to this location.
        /// </summary>
        internal static string Save_to_this_location {
            get {
                return ResourceManager.GetString("Save to this location", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving options....
        /// </summary>
        internal static string Saving_options___ {
            get {
                return ResourceManager.GetString("Saving options...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scale.
        /// </summary>
        internal static string Scale {
            get {
                return ResourceManager.GetString("Scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan the patient&apos;s pericardium and abdomen with ultrasound.
        /// </summary>
        internal static string Scan_the_patient_s_pericardium_and_abdomen_with_ultrasound {
            get {
                return ResourceManager.GetString("Scan the patient\'s pericardium and abdomen with ultrasound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scenario Comment.
        /// </summary>
        internal static string Scenario_Comment {
            get {
                return ResourceManager.GetString("Scenario Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scenario started.
        /// </summary>
        internal static string Scenario_started {
            get {
                return ResourceManager.GetString("Scenario started", resourceCulture);
            }
        }
        
        internal static string sec {
            get {
                return ResourceManager.GetString("sec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sec..
        /// </summary>
        internal static string sec_ {
            get {
                return ResourceManager.GetString("sec.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Second parameter.
        /// </summary>
        internal static string Second_parameter {
            get {
                return ResourceManager.GetString("Second parameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Second shock in Joules.
        /// </summary>
        internal static string Second_shock_in_Joules {
            get {
                return ResourceManager.GetString("Second shock in Joules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary ECG Lead.
        /// </summary>
        internal static string Secondary_ECG_Lead {
            get {
                return ResourceManager.GetString("Secondary ECG Lead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary Lead.
        /// </summary>
        internal static string Secondary_Lead {
            get {
                return ResourceManager.GetString("Secondary Lead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to seconds.
        /// </summary>
        internal static string seconds {
            get {
                return ResourceManager.GetString("seconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sedatives/Hypnotics.
        /// </summary>
        internal static string Sedatives_Hypnotics {
            get {
                return ResourceManager.GetString("Sedatives/Hypnotics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seesaw.
        /// </summary>
        internal static string Seesaw {
            get {
                return ResourceManager.GetString("Seesaw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select &apos;Internal&apos; if you are using the internal compressor in the manikin by default. Select &apos;External&apos; if you are using an external compressor by default..
        /// </summary>
        internal static string Select__Internal__if_you_are_using_the_internal_compressor_in_the_manikin_by_default__Select__External__if_you_are_using_an_external_compressor_by_default_ {
            get {
                return ResourceManager.GetString("Select \'Internal\' if you are using the internal compressor in the manikin by default" +
                        ". Select \'External\' if you are using an external compressor by default.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Region for Radiology.
        /// </summary>
        internal static string Select_Region_for_Radiology {
            get {
                return ResourceManager.GetString("Select Region for Radiology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the check box to make it automatic stand clear. Otherwise it has to be done manually during the scenario.
        /// </summary>
        internal static string Select_the_check_box_to_make_it_automatic_stand_clear__Otherwise_it_has_to_be_done_manually_during_the_scenario {
            get {
                return ResourceManager.GetString("Select the check box to make it automatic stand clear. Otherwise it has to be done ma" +
                        "nually during the scenario", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the concentration of the drug.
        /// </summary>
        internal static string Select_the_concentration_of_the_drug {
            get {
                return ResourceManager.GetString("Select the concentration of the drug", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the kind of ventilation you want.
        /// </summary>
        internal static string Select_the_kind_of_ventilation_you_want {
            get {
                return ResourceManager.GetString("Select the kind of ventilation you want", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the settings that corresponds to your guidelines. The CPR feedback will adapt to the chosen values.
        /// </summary>
        internal static string Select_the_settings_that_corresponds_to_your_guidelines__The_CPR_feedback_will_adapt_to_the_chosen_values {
            get {
                return ResourceManager.GetString("Select the settings that corresponds to your guidelines. The CPR feedback will adapt " +
                        "to the chosen values", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the source for awRR in the patient monitor. The awRR will be activated when the selected source is enabled..
        /// </summary>
        internal static string Select_the_source_for_awRR_in_the_patient_monitor__The_awRR_will_be_activated_when_the_selected_source_is_enabled_ {
            get {
                return ResourceManager.GetString("Select the source for awRR in the patient monitor. The awRR will be activated when th" +
                        "e selected source is enabled.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the unit for the concentration of the drug. When changing this make sure the default dose gets a matching unit as well..
        /// </summary>
        internal static string Select_the_unit_for_the_concentration_of_the_drug__When_changing_this_make_sure_the_default_dose_gets_a_matching_unit_as_well_ {
            get {
                return ResourceManager.GetString("Select the unit for the concentration of the drug. When changing this make sure the " +
                        "default dose gets a matching unit as well.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the unit that the drug is administered with. When changing this make sure the concentration gets a matching unit as well..
        /// </summary>
        internal static string Select_the_unit_that_the_drug_is_administered_with__When_changing_this_make_sure_the_concentration_gets_a_matching_unit_as_well_ {
            get {
                return ResourceManager.GetString("Select the unit that the drug is administered with. When changing this make sure the" +
                        " concentration gets a matching unit as well.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select this button if you want the patient diagnosis to be available on the debriefing screen.
        /// </summary>
        internal static string Select_this_button_if_you_want_the_patient_diagnosis_to_be_available_on_the_debriefing_screen {
            get {
                return ResourceManager.GetString("Select this button if you want the patient diagnosis to be available on the debrief" +
                        "ing screen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select which defibrillator that should be available at each location, if any.
        /// </summary>
        internal static string Select_which_defibrillator_that_should_be_available_at_each_location__if_any {
            get {
                return ResourceManager.GetString("Select which defibrillator that should be available at each location, if any", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selects the recording sorce.
        /// </summary>
        internal static string Selects_the_recording_sorce {
            get {
                return ResourceManager.GetString("Selects the recording sorce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Session started:.
        /// </summary>
        internal static string Session_started_ {
            get {
                return ResourceManager.GetString("Session started:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Session summary.
        /// </summary>
        internal static string Session_summary {
            get {
                return ResourceManager.GetString("Session summary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set .
        /// </summary>
        internal static string Set_ {
            get {
                return ResourceManager.GetString("Set ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Arterial BP.
        /// </summary>
        internal static string Set_Arterial_BP {
            get {
                return ResourceManager.GetString("Set Arterial BP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Blood Temperature.
        /// </summary>
        internal static string Set_Blood_Temperature {
            get {
                return ResourceManager.GetString("Set Blood Temperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set BP.
        /// </summary>
        internal static string Set_BP {
            get {
                return ResourceManager.GetString("Set BP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set BP....
        /// </summary>
        internal static string Set_BP___ {
            get {
                return ResourceManager.GetString("Set BP...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Cardiac Output.
        /// </summary>
        internal static string Set_Cardiac_Output {
            get {
                return ResourceManager.GetString("Set Cardiac Output", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Central Venous BP.
        /// </summary>
        internal static string Set_Central_Venous_BP {
            get {
                return ResourceManager.GetString("Set Central Venous BP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set CO2.
        /// </summary>
        internal static string Set_CO2 {
            get {
                return ResourceManager.GetString("Set CO2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set CO2....
        /// </summary>
        internal static string Set_CO2___ {
            get {
                return ResourceManager.GetString("Set CO2...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set CO2 Waveform Slope.
        /// </summary>
        internal static string Set_CO2_Waveform_Slope {
            get {
                return ResourceManager.GetString("Set CO2 Waveform Slope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set current position as restart point.
        /// </summary>
        internal static string Set_current_position_as_restart_point {
            get {
                return ResourceManager.GetString("Set current position as restart point", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set ECG....
        /// </summary>
        internal static string Set_ECG___ {
            get {
                return ResourceManager.GetString("Set ECG...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Gas Parameters.
        /// </summary>
        internal static string Set_Gas_Parameters {
            get {
                return ResourceManager.GetString("Set Gas Parameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Heart Rate.
        /// </summary>
        internal static string Set_Heart_Rate {
            get {
                return ResourceManager.GetString("Set Heart Rate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set if instructor&apos;s monitor buttons should be visible as default.
        /// </summary>
        internal static string Set_if_instructor_s_monitor_buttons_should_be_visible_as_default {
            get {
                return ResourceManager.GetString("Set if instructor\'s monitor buttons should be visible as default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set if instructor&apos;s monitor setup shall follow Patient monitor setup.
        /// </summary>
        internal static string Set_if_instructor_s_monitor_setup_shall_follow_Patient_monitor_setup {
            get {
                return ResourceManager.GetString("Set if instructor\'s monitor setup shall follow Patient monitor setup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Non-invasive BP.
        /// </summary>
        internal static string Set_Non_invasive_BP {
            get {
                return ResourceManager.GetString("Set Non-invasive BP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set parameter.
        /// </summary>
        internal static string Set_parameter {
            get {
                return ResourceManager.GetString("Set parameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Peripheral Temperature.
        /// </summary>
        internal static string Set_Peripheral_Temperature {
            get {
                return ResourceManager.GetString("Set Peripheral Temperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set pH value.
        /// </summary>
        internal static string Set_pH_value {
            get {
                return ResourceManager.GetString("Set pH value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Pulmonary BP.
        /// </summary>
        internal static string Set_Pulmonary_BP {
            get {
                return ResourceManager.GetString("Set Pulmonary BP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Pulse.
        /// </summary>
        internal static string Set_Pulse {
            get {
                return ResourceManager.GetString("Set Pulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Respiratory Rate.
        /// </summary>
        internal static string Set_Respiratory_Rate {
            get {
                return ResourceManager.GetString("Set Respiratory Rate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set RR....
        /// </summary>
        internal static string Set_RR___ {
            get {
                return ResourceManager.GetString("Set RR...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set SpO2.
        /// </summary>
        internal static string Set_SpO2 {
            get {
                return ResourceManager.GetString("Set SpO2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set SpO2....
        /// </summary>
        internal static string Set_SpO2___ {
            get {
                return ResourceManager.GetString("Set SpO2...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the apnea alarm limit for adult patients..
        /// </summary>
        internal static string Set_the_apnea_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the apnea alarm limit for adult patients.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the apnea alarm limit for infant patients..
        /// </summary>
        internal static string Set_the_apnea_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the apnea alarm limit for infant patients.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the apnea alarm limit for juvenile patients..
        /// </summary>
        internal static string Set_the_apnea_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the apnea alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the apnea alarm limit for neonate patients..
        /// </summary>
        internal static string Set_the_apnea_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the apnea alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the audio source for web camera video recording.
        /// </summary>
        internal static string Set_the_audio_source_for_web_camera_video_recording {
            get {
                return ResourceManager.GetString("Set the audio source for web camera video recording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the bleeding rate factor.
        /// </summary>
        internal static string Set_the_bleeding_rate_factor {
            get {
                return ResourceManager.GetString("Set the bleeding rate factor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the color of the AGT parameter on the patient monitor..
        /// </summary>
        internal static string Set_the_color_of_the_AGT_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the AGT parameter on the patient monitor.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the color of the arterial blood pressure parameter on the patient monitor..
        /// </summary>
        internal static string Set_the_color_of_the_arterial_blood_pressure_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the arterial blood pressure parameter on the patient monitor.", resourceCulture);
            }
        }
    }
}

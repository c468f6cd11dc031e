namespace SapsCommonResources {
    internal partial class ServerStringTranslations {
        
        internal static string Enable_drip_set__pressurized_ {
            get {
                return ResourceManager.GetString("Enable drip set (pressurized)", resourceCulture);
            }
        }
        
        internal static string Enable_flush_with_saline {
            get {
                return ResourceManager.GetString("Enable flush with saline", resourceCulture);
            }
        }
        
        internal static string Enable_flushing_the_IV_line_with_saline {
            get {
                return ResourceManager.GetString("Enable flushing the IV line with saline", resourceCulture);
            }
        }
        
        internal static string Enable_glucose_measurement {
            get {
                return ResourceManager.GetString("Enable glucose measurement", resourceCulture);
            }
        }
        
        internal static string Enable_infusion_pump {
            get {
                return ResourceManager.GetString("Enable infusion pump", resourceCulture);
            }
        }
        
        internal static string Enable_IV_in_arm {
            get {
                return ResourceManager.GetString("Enable IV in arm", resourceCulture);
            }
        }
        
        internal static string Enable_IV_in_femoral_vein {
            get {
                return ResourceManager.GetString("Enable IV in femoral vein", resourceCulture);
            }
        }
        
        internal static string Enable_IV_in_foot {
            get {
                return ResourceManager.GetString("Enable IV in foot", resourceCulture);
            }
        }
        
        internal static string Enable_IV_in_hand {
            get {
                return ResourceManager.GetString("Enable IV in hand", resourceCulture);
            }
        }
        
        internal static string Enable_IV_in_neck {
            get {
                return ResourceManager.GetString("Enable IV in neck", resourceCulture);
            }
        }
        
        internal static string Enable_IV_in_tibia {
            get {
                return ResourceManager.GetString("Enable IV in tibia", resourceCulture);
            }
        }
        
        internal static string Enable_M40_mask_and_hood_as_part_of_the_MOPP_gear {
            get {
                return ResourceManager.GetString("Enable M40 mask and hood as part of the MOPP-gear", resourceCulture);
            }
        }
        
        internal static string Enable_monitor_recording {
            get {
                return ResourceManager.GetString("Enable monitor recording", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_automatic_Non_Invasive_Blood_Pressure_measurement {
            get {
                return ResourceManager.GetString("Enable or disable automatic Non-Invasive Blood Pressure measurement", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_the_option_of_an_oxygen_mask_with_reservoir__100__O2_ {
            get {
                return ResourceManager.GetString("Enable or disable the option of an oxygen mask with reservoir (100% O2)", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_the_option_of_inserting_an_IV_line_in_the_arm {
            get {
                return ResourceManager.GetString("Enable or disable the option of inserting an IV line in the arm", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_the_option_of_inserting_an_IV_line_in_the_femoral_vein {
            get {
                return ResourceManager.GetString("Enable or disable the option of inserting an IV line in the femoral vein", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_the_option_of_inserting_an_IV_line_in_the_foot {
            get {
                return ResourceManager.GetString("Enable or disable the option of inserting an IV line in the foot", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_the_option_of_inserting_an_IV_line_in_the_hand {
            get {
                return ResourceManager.GetString("Enable or disable the option of inserting an IV line in the hand", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_the_option_of_inserting_an_IV_line_in_the_neck {
            get {
                return ResourceManager.GetString("Enable or disable the option of inserting an IV line in the neck", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_the_option_of_inserting_an_IV_line_in_the_tibia {
            get {
                return ResourceManager.GetString("Enable or disable the option of inserting an IV line in the tibia", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_the_option_of_mouth_to_pocket_mask_or_mouth_to_mouth_ventilation_with_or_without_the_use_of_a_face_shield {
            get {
                return ResourceManager.GetString("Enable or disable the option of mouth to pocket mask or mouth to mouth ventilation" +
                        " with or without the use of a face shield", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_the_option_of_performing_needle_decompression_of_the_chest {
            get {
                return ResourceManager.GetString("Enable or disable the option of performing needle decompression of the chest", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_the_option_of_placing_a_chest_tube {
            get {
                return ResourceManager.GetString("Enable or disable the option of placing a chest tube", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_the_option_of_using_an_infusion_pump {
            get {
                return ResourceManager.GetString("Enable or disable the option of using an infusion pump", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_the_use_of_a_capnometer_to_measure_the_CO2_level_during_the_patient_s_exhalation_ {
            get {
                return ResourceManager.GetString("Enable or disable the use of a capnometer to measure the CO2 level during the pat" +
                        "ient\'s exhalation.", resourceCulture);
            }
        }
        
        internal static string Enable_or_disable_this_administration_route {
            get {
                return ResourceManager.GetString("Enable or disable this administration route", resourceCulture);
            }
        }
        
        internal static string Enable_patient_diagnosis {
            get {
                return ResourceManager.GetString("Enable patient diagnosis", resourceCulture);
            }
        }
        
        internal static string Enable_two_person_continuous_ventilation_with_bag_and_mask {
            get {
                return ResourceManager.GetString("Enable two-person continuous ventilation with bag and mask", resourceCulture);
            }
        }
        
        internal static string Enable_upper_airway_obstruction_automation {
            get {
                return ResourceManager.GetString("Enable upper airway obstruction automation", resourceCulture);
            }
        }

        internal static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }
        
        internal static string enabled_at {
            get {
                return ResourceManager.GetString("enabled at", resourceCulture);
            }
        }
        
        internal static string Enables_administration_of_nebulized_drugs {
            get {
                return ResourceManager.GetString("Enables administration of nebulized drugs", resourceCulture);
            }
        }
        
        internal static string Enables_camera_1 {
            get {
                return ResourceManager.GetString("Enables camera 1", resourceCulture);
            }
        }
        
        internal static string Enables_camera_2 {
            get {
                return ResourceManager.GetString("Enables camera 2", resourceCulture);
            }
        }
        
        internal static string Enables_camera_3 {
            get {
                return ResourceManager.GetString("Enables camera 3", resourceCulture);
            }
        }
        
        internal static string Enables_camera_4 {
            get {
                return ResourceManager.GetString("Enables camera 4", resourceCulture);
            }
        }
        
        internal static string Enables_monitor_recording {
            get {
                return ResourceManager.GetString("Enables monitor recording", resourceCulture);
            }
        }
        
        internal static string Enables_oxygen_rates_to_be_automatically_set_for_the_different_oxygen_masks {
            get {
                return ResourceManager.GetString("Enables oxygen rates to be automatically set for the different oxygen masks", resourceCulture);
            }
        }
        
        internal static string Enables_SI_units_on_measurements__excluding_those_listed_below_ {
            get {
                return ResourceManager.GetString("Enables SI units on measurements (excluding those listed below)", resourceCulture);
            }
        }
        
        internal static string Enables_the_option_to_leave_the_patient_on_the_scene {
            get {
                return ResourceManager.GetString("Enables the option to leave the patient on the scene", resourceCulture);
            }
        }
        
        internal static string Enabling_this_option_will_change_the_debriefing_such_that_only_drugs_used_for_ACLS_are_demanded_in_the_debriefing__Used_for_nurses__EMTs__etc__ {
            get {
                return ResourceManager.GetString("Enabling this option will change the debriefing such that only drugs used for ACLS a" +
                        "re demanded in the debriefing. Used for nurses, EMTs, etc..", resourceCulture);
            }
        }
        
        internal static string End_tidal_CO2 {
            get {
                return ResourceManager.GetString("End tidal CO2", resourceCulture);
            }
        }
        
        internal static string Endotracheal_intubation {
            get {
                return ResourceManager.GetString("Endotracheal intubation", resourceCulture);
            }
        }
        
        internal static string Endotracheal_intubation_is_a_means_for_obtaining_a_definitive_airway_in_casualties_who_have_lost_airway_protective_reflexes__It_allows_ventilation_and_prevents_aspiration {
            get {
                return ResourceManager.GetString("Endotracheal intubation is a means for obtaining a definitive airway in casualties" +
                        " who have lost airway protective reflexes. It allows ventilation and prevents asp" +
                        "iration", resourceCulture);
            }
        }
        
        internal static string ENF {
            get {
                return ResourceManager.GetString("ENF", resourceCulture);
            }
        }
        
        internal static string enf_Lower_Limit {
            get {
                return ResourceManager.GetString("enf Lower Limit", resourceCulture);
            }
        }
        
        internal static string enf_Upper_Limit {
            get {
                return ResourceManager.GetString("enf Upper Limit", resourceCulture);
            }
        }
        
        internal static string Ephedrine_10_mg {
            get {
                return ResourceManager.GetString("Ephedrine 10 mg", resourceCulture);
            }
        }
        
        internal static string Epileptic_seizures {
            get {
                return ResourceManager.GetString("Epileptic seizures", resourceCulture);
            }
        }
        
        internal static string Epinephrine {
            get {
                return ResourceManager.GetString("Epinephrine", resourceCulture);
            }
        }
        
        internal static string Equipment_wipe_down {
            get {
                return ResourceManager.GetString("Equipment wipe down", resourceCulture);
            }
        }
        
        internal static string Equipment_wipedown {
            get {
                return ResourceManager.GetString("Equipment wipedown", resourceCulture);
            }
        }
        
        internal static string ErrorLocalizedDebriefFile {
            get {
                return ResourceManager.GetString("ErrorLocalizedDebriefFile", resourceCulture);
            }
        }
        
        internal static string Esmolol_1mg_kg {
            get {
                return ResourceManager.GetString("Esmolol 1mg/kg", resourceCulture);
            }
        }
        
        internal static string Esophageal_detector_device {
            get {
                return ResourceManager.GetString("Esophageal detector device", resourceCulture);
            }
        }
        
        internal static string Esophageal_detector_devices_are_used_for_secondary_confirmation_of_proper_endotracheal_tube_placement__Select_the_device_that_corresponds_to_your_local_procedures__None__bulb__or_syringe {
            get {
                return ResourceManager.GetString("Esophageal detector devices are used for secondary confirmation of proper endotrache" +
                        "al tube placement. Select the device that corresponds to your local procedures:" +
                        " None, bulb, or syringe", resourceCulture);
            }
        }
        
        internal static string Estimate_loss_of_blood {
            get {
                return ResourceManager.GetString("Estimate loss of blood", resourceCulture);
            }
        }
        
        internal static string estimateLossOfBlood {
            get {
                return ResourceManager.GetString("estimateLossOfBlood", resourceCulture);
            }
        }
        
        internal static string et {
            get {
                return ResourceManager.GetString("et", resourceCulture);
            }
        }
        
        internal static string ET_tube_inserted {
            get {
                return ResourceManager.GetString("ET-tube inserted", resourceCulture);
            }
        }
        
        internal static string ET_tube_removed {
            get {
                return ResourceManager.GetString("ET-tube removed", resourceCulture);
            }
        }
        
        internal static string etAgt {
            get {
                return ResourceManager.GetString("etAgt", resourceCulture);
            }
        }
        
        internal static string etCO_d2 {
            get {
                return ResourceManager.GetString("etCO&d2", resourceCulture);
            }
        }
        
        internal static string etCO_d2_High {
            get {
                return ResourceManager.GetString("etCO&d2 High", resourceCulture);
            }
        }
        
        internal static string etCO_d2_Low {
            get {
                return ResourceManager.GetString("etCO&d2 Low", resourceCulture);
            }
        }
        
        internal static string etCO2 {
            get {
                return ResourceManager.GetString("etCO2", resourceCulture);
            }
        }
        
        internal static string etCO2__ {
            get {
                return ResourceManager.GetString("etCO2: ", resourceCulture);
            }
        }
        
        internal static string etN_d2O {
            get {
                return ResourceManager.GetString("etN&d2O", resourceCulture);
            }
        }
        
        internal static string etN2O {
            get {
                return ResourceManager.GetString("etN2O", resourceCulture);
            }
        }
        
        internal static string etO_d2 {
            get {
                return ResourceManager.GetString("etO&d2", resourceCulture);
            }
        }
        
        internal static string etO2 {
            get {
                return ResourceManager.GetString("etO2", resourceCulture);
            }
        }
        
        internal static string Etomidate_0_3_mg_kg {
            get {
                return ResourceManager.GetString("Etomidate 0.3 mg/kg", resourceCulture);
            }
        }
        
        internal static string Evaluate_response_to_treatment {
            get {
                return ResourceManager.GetString("Evaluate response to treatment", resourceCulture);
            }
        }
        
        internal static string evaluateResponseToTreatment {
            get {
                return ResourceManager.GetString("evaluateResponseToTreatment", resourceCulture);
            }
        }
        
        internal static string Examination {
            get {
                return ResourceManager.GetString("Examination", resourceCulture);
            }
        }
        
        internal static string Examine {
            get {
                return ResourceManager.GetString("Examine", resourceCulture);
            }
        }
        
        internal static string Examine_eyes {
            get {
                return ResourceManager.GetString("Examine eyes", resourceCulture);
            }
        }
        
        internal static string Examine_head_to_toe {
            get {
                return ResourceManager.GetString("Examine head-to-toe", resourceCulture);
            }
        }
        
        internal static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        internal static string Exit_full_screen {
            get {
                return ResourceManager.GetString("Exit full screen", resourceCulture);
            }
        }
        
        internal static string Expert {
            get {
                return ResourceManager.GetString("Expert", resourceCulture);
            }
        }
        
        internal static string Expiration {
            get {
                return ResourceManager.GetString("Expiration", resourceCulture);
            }
        }
        
        internal static string Export_LogView_as_XML_in_C___SimManLogOutput_xml {
            get {
                return ResourceManager.GetString("Export LogView as XML in C:\\\\SimManLogOutput.xml", resourceCulture);
            }
        }
        
        internal static string Exposure {
            get {
                return ResourceManager.GetString("Exposure", resourceCulture);
            }
        }
        
        internal static string External_default {
            get {
                return ResourceManager.GetString("External default", resourceCulture);
            }
        }
        
        internal static string Extrasystole {
            get {
                return ResourceManager.GetString("Extrasystole", resourceCulture);
            }
        }
        
        internal static string Extrasystole_frequency {
            get {
                return ResourceManager.GetString("Extrasystole frequency", resourceCulture);
            }
        }
        
        internal static string Extreme {
            get {
                return ResourceManager.GetString("Extreme", resourceCulture);
            }
        }
        
        internal static string EXTREME_BRADY {
            get {
                return ResourceManager.GetString("EXTREME BRADY", resourceCulture);
            }
        }
        
        internal static string EXTREME_TACHY {
            get {
                return ResourceManager.GetString("EXTREME TACHY", resourceCulture);
            }
        }
        
        internal static string Extubation {
            get {
                return ResourceManager.GetString("Extubation", resourceCulture);
            }
        }
        
        internal static string Eye_examination {
            get {
                return ResourceManager.GetString("Eye examination", resourceCulture);
            }
        }
        
        internal static string Eyes {
            get {
                return ResourceManager.GetString("Eyes", resourceCulture);
            }
        }
        
        internal static string Eyes_examined {
            get {
                return ResourceManager.GetString("Eyes examined", resourceCulture);
            }
        }
        
        internal static string F {
            get {
                return ResourceManager.GetString("F", resourceCulture);
            }
        }
        
        internal static string Failed_to_include_installation_on_CD_DVD {
            get {
                return ResourceManager.GetString("Failed to include installation on CD/DVD", resourceCulture);
            }
        }
        
        internal static string Fast_forward_started {
            get {
                return ResourceManager.GetString("Fast forward started", resourceCulture);
            }
        }
        
        internal static string Fast_forward_stopped_ {
            get {
                return ResourceManager.GetString("Fast forward stopped.", resourceCulture);
            }
        }
        
        internal static string FBAO_detected {
            get {
                return ResourceManager.GetString("FBAO detected", resourceCulture);
            }
        }
        
        internal static string FBAO_removed {
            get {
                return ResourceManager.GetString("FBAO removed", resourceCulture);
            }
        }
        
        internal static string Femoral_pulse_check_ {
            get {
                return ResourceManager.GetString("Femoral pulse check.", resourceCulture);
            }
        }
        
        internal static string Femoral_pulse_check__ {
            get {
                return ResourceManager.GetString("Femoral pulse check. ", resourceCulture);
            }
        }
        
        internal static string Fentanyl {
            get {
                return ResourceManager.GetString("Fentanyl", resourceCulture);
            }
        }
        
        internal static string Fentanyl_1_ug_kg__min_IV {
            get {
                return ResourceManager.GetString("Fentanyl 1 ug/kg /min IV", resourceCulture);
            }
        }
        
        internal static string Fentanyl_100_ug_IV {
            get {
                return ResourceManager.GetString("Fentanyl 100 ug IV", resourceCulture);
            }
        }
        
        internal static string Fentanyl_2_mcg_kg {
            get {
                return ResourceManager.GetString("Fentanyl 2 mcg/kg", resourceCulture);
            }
        }
        
        internal static string Fentanyl_50_ug_IV {
            get {
                return ResourceManager.GetString("Fentanyl 50 ug IV", resourceCulture);
            }
        }
        
        internal static string fiAGT_etAGT {
            get {
                return ResourceManager.GetString("fiAGT-etAGT", resourceCulture);
            }
        }
        
        internal static string fiberoptic_intubation {
            get {
                return ResourceManager.GetString("fiberoptic intubation", resourceCulture);
            }
        }
        
        internal static string Field_Medical_Card {
            get {
                return ResourceManager.GetString("Field Medical Card", resourceCulture);
            }
        }
        
        internal static string fiN2O_etN2O {
            get {
                return ResourceManager.GetString("fiN2O-etN2O", resourceCulture);
            }
        }
        
        internal static string Fine_Crackles {
            get {
                return ResourceManager.GetString("Fine Crackles", resourceCulture);
            }
        }
        
        internal static string Finger_sweep {
            get {
                return ResourceManager.GetString("Finger sweep", resourceCulture);
            }
        }
        
        internal static string Finger_sweep_is_used_to_clear_the_airway_of_foreign_bodies {
            get {
                return ResourceManager.GetString("Finger sweep is used to clear the airway of foreign bodies", resourceCulture);
            }
        }
        
        internal static string Finger_sweep_performed {
            get {
                return ResourceManager.GetString("Finger sweep performed", resourceCulture);
            }
        }
        
        internal static string fiO2_etO2 {
            get {
                return ResourceManager.GetString("fiO2-etO2", resourceCulture);
            }
        }
        
        internal static string First_shock_in_Joules {
            get {
                return ResourceManager.GetString("First shock in Joules", resourceCulture);
            }
        }
        
        internal static string Flat_line_on_patient_monitor {
            get {
                return ResourceManager.GetString("Flat line on patient monitor", resourceCulture);
            }
        }
        
        internal static string Flatline {
            get {
                return ResourceManager.GetString("Flatline", resourceCulture);
            }
        }
        
        internal static string Flow {
            get {
                return ResourceManager.GetString("Flow", resourceCulture);
            }
        }
        
        internal static string Flumazenil {
            get {
                return ResourceManager.GetString("Flumazenil", resourceCulture);
            }
        }
        
        internal static string Flumazenil_0_1_mg_IV {
            get {
                return ResourceManager.GetString("Flumazenil 0.1 mg IV", resourceCulture);
            }
        }
        
        internal static string Flumazenil_0_3_mg_IV {
            get {
                return ResourceManager.GetString("Flumazenil 0.3 mg IV", resourceCulture);
            }
        }
        
        internal static string Flush {
            get {
                return ResourceManager.GetString("Flush", resourceCulture);
            }
        }
        
        internal static string Flushed_the_eyes {
            get {
                return ResourceManager.GetString("Flushed the eyes", resourceCulture);
            }
        }
        
        internal static string Flushed_the_patient {
            get {
                return ResourceManager.GetString("Flushed the patient", resourceCulture);
            }
        }
        
        internal static string FMC {
            get {
                return ResourceManager.GetString("FMC", resourceCulture);
            }
        }
        
        internal static string Fontanelle {
            get {
                return ResourceManager.GetString("Fontanelle", resourceCulture);
            }
        }
        
        internal static string Fontanelle_full {
            get {
                return ResourceManager.GetString("Fontanelle full", resourceCulture);
            }
        }
        
        internal static string Fontanelle_normal {
            get {
                return ResourceManager.GetString("Fontanelle normal", resourceCulture);
            }
        }
        
        internal static string Foreign_body_airway_obstruction__FBAO_ {
            get {
                return ResourceManager.GetString("Foreign body airway obstruction (FBAO)", resourceCulture);
            }
        }
        
        internal static string Foriegn_body_airway_obstruction {
            get {
                return ResourceManager.GetString("Foriegn body airway obstruction", resourceCulture);
            }
        }
        
        internal static string Friction_Rub {
            get {
                return ResourceManager.GetString("Friction Rub", resourceCulture);
            }
        }
        
        internal static string From {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }
        
        internal static string Full_screen_toggle {
            get {
                return ResourceManager.GetString("Full screen toggle", resourceCulture);
            }
        }
        
        internal static string Gallop {
            get {
                return ResourceManager.GetString("Gallop", resourceCulture);
            }
        }
        
        internal static string Gender_ {
            get {
                return ResourceManager.GetString("Gender:", resourceCulture);
            }
        }
        
        internal static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        internal static string General_sound_settings {
            get {
                return ResourceManager.GetString("General sound settings", resourceCulture);
            }
        }
        
        internal static string generalVol1AirwayDannyMortano {
            get {
                return ResourceManager.GetString("generalVol1AirwayDannyMortano", resourceCulture);
            }
        }
        
        internal static string generalVol1AirwayLeeBarker {
            get {
                return ResourceManager.GetString("generalVol1AirwayLeeBarker", resourceCulture);
            }
        }
        
        internal static string generalVol1AirwayPeterHelliwell {
            get {
                return ResourceManager.GetString("generalVol1AirwayPeterHelliwell", resourceCulture);
            }
        }
        
        internal static string generalVol1AirwayPhilipSmith {
            get {
                return ResourceManager.GetString("generalVol1AirwayPhilipSmith", resourceCulture);
            }
        }
        
        internal static string generalVol1BleedingChrisParker {
            get {
                return ResourceManager.GetString("generalVol1BleedingChrisParker", resourceCulture);
            }
        }
        
        internal static string generalVol1BleedingMichaelHodgetts {
            get {
                return ResourceManager.GetString("generalVol1BleedingMichaelHodgetts", resourceCulture);
            }
        }
        
        internal static string generalVol1BleedingOrlandoTrenton {
            get {
                return ResourceManager.GetString("generalVol1BleedingOrlandoTrenton", resourceCulture);
            }
        }
        
        internal static string generalVol1BleedingSamuelJohnson {
            get {
                return ResourceManager.GetString("generalVol1BleedingSamuelJohnson", resourceCulture);
            }
        }
        
        internal static string generalVol1BreathingDanielPhillips {
            get {
                return ResourceManager.GetString("generalVol1BreathingDanielPhillips", resourceCulture);
            }
        }
        
        internal static string generalVol1BreathingJamesMorton {
            get {
                return ResourceManager.GetString("generalVol1BreathingJamesMorton", resourceCulture);
            }
        }
        
        internal static string generalVol1BreathingJohnFawcett {
            get {
                return ResourceManager.GetString("generalVol1BreathingJohnFawcett", resourceCulture);
            }
        }
        
        internal static string generalVol1BreathingMichaelColeman {
            get {
                return ResourceManager.GetString("generalVol1BreathingMichaelColeman", resourceCulture);
            }
        }
        
        internal static string generalVol1CardiacCalvinVonn {
            get {
                return ResourceManager.GetString("generalVol1CardiacCalvinVonn", resourceCulture);
            }
        }
        
        internal static string generalVol1CardiacRayDavis {
            get {
                return ResourceManager.GetString("generalVol1CardiacRayDavis", resourceCulture);
            }
        }
        
        internal static string generalVol1CardiacTeryWalsh {
            get {
                return ResourceManager.GetString("generalVol1CardiacTeryWalsh", resourceCulture);
            }
        }
        
        internal static string generalVol1CardiacWalterParker {
            get {
                return ResourceManager.GetString("generalVol1CardiacWalterParker", resourceCulture);
            }
        }
        
        internal static string generalVol1HeadnSpinalBillCunningham {
            get {
                return ResourceManager.GetString("generalVol1HeadnSpinalBillCunningham", resourceCulture);
            }
        }
        
        internal static string generalVol1HeadnSpinalGregWaters {
            get {
                return ResourceManager.GetString("generalVol1HeadnSpinalGregWaters", resourceCulture);
            }
        }
        
        internal static string generalVol1HeadnSpinalJoeFletcher {
            get {
                return ResourceManager.GetString("generalVol1HeadnSpinalJoeFletcher", resourceCulture);
            }
        }
        
        internal static string generalVol1HeadnSpinalTheodoreJohnson {
            get {
                return ResourceManager.GetString("generalVol1HeadnSpinalTheodoreJohnson", resourceCulture);
            }
        }
        
        internal static string Generic {
            get {
                return ResourceManager.GetString("Generic", resourceCulture);
            }
        }
        
        internal static string Generic_defibrillator {
            get {
                return ResourceManager.GetString("Generic defibrillator", resourceCulture);
            }
        }
        
        internal static string Gentle_stimulus__shake_shoulder_ {
            get {
                return ResourceManager.GetString("Gentle stimulus (shake shoulder)", resourceCulture);
            }
        }
        
        internal static string Give_the_patient_water {
            get {
                return ResourceManager.GetString("Give the patient water", resourceCulture);
            }
        }
        
        internal static string Give_the_user_a_choice_of_different_types_of_medevac___urgent_medevac____urgent_surgical_medevac____priority_medevac____routine_medevac__and__convenience_medevac___If_you_disable_this__the_user_will_not_have_a_choice_between_medevacs_and_can_only_simply__request_medevac__ {
            get {
                return ResourceManager.GetString("Give the user a choice of different types of medevac: \"urgent medevac\", \"urgent " +
                        "surgical medevac\", \"priority medevac\", \"routine medevac\" and \"convenience m" +
                        "edevac\". If you disable this, the user will not have a choice between medevacs " +
                        "and can only simply \"request medevac\".", resourceCulture);
            }
        }
        
        internal static string Give_water {
            get {
                return ResourceManager.GetString("Give water", resourceCulture);
            }
        }
        
        internal static string Gloves {
            get {
                return ResourceManager.GetString("Gloves", resourceCulture);
            }
        }
        
        internal static string Glucose {
            get {
                return ResourceManager.GetString("Glucose", resourceCulture);
            }
        }
        
        internal static string Glucose_5_ {
            get {
                return ResourceManager.GetString("Glucose 5%", resourceCulture);
            }
        }
        
        internal static string Glucose_50_ {
            get {
                return ResourceManager.GetString("Glucose 50%", resourceCulture);
            }
        }
        
        internal static string Glucose_checked_ {
            get {
                return ResourceManager.GetString("Glucose checked:", resourceCulture);
            }
        }
        
        internal static string Glucose_measured_ {
            get {
                return ResourceManager.GetString("Glucose measured:", resourceCulture);
            }
        }
        
        internal static string Glycopyroniumbromide {
            get {
                return ResourceManager.GetString("Glycopyroniumbromide", resourceCulture);
            }
        }
        
        internal static string Glycopyrrolate_0_2_mg {
            get {
                return ResourceManager.GetString("Glycopyrrolate 0.2 mg", resourceCulture);
            }
        }
        
        internal static string Grade_ {
            get {
                return ResourceManager.GetString("Grade ", resourceCulture);
            }
        }
        
        internal static string Graphical_Trends {
            get {
                return ResourceManager.GetString("Graphical Trends", resourceCulture);
            }
        }
        
        internal static string GraphTrendsTwoLine {
            get {
                return ResourceManager.GetString("GraphTrendsTwoLine", resourceCulture);
            }
        }
        
        internal static string Green {
            get {
                return ResourceManager.GetString("Green", resourceCulture);
            }
        }
        
        internal static string Greg_Waters {
            get {
                return ResourceManager.GetString("Greg Waters", resourceCulture);
            }
        }
        
        internal static string Greg_Waters_is_a_20_year_old_man_who_was_skateboarding_without_a_helmet_on_the_sidewalk_when_he_suddently_fell_and_hit_his_head_on_the_pavement__When_the_ambulance_arrives__he_is_arousable_but_bystanders_say_that_he_was_unconscious_for_about_5_minutes__On_arrival_at_the_ED_he_appears_drowsy_ {
            get {
                return ResourceManager.GetString("Greg Waters is a 20-year-old man who was skateboarding without a helmet on the side" +
                        "walk when he suddently fell and hit his head on the pavement. When the ambulance" +
                        " arrives, he is arousable but bystanders say that he was unconscious for about 5" +
                        " minutes. On arrival at the ED he appears drowsy.", resourceCulture);
            }
        }
        
        internal static string Guidelines {
            get {
                return ResourceManager.GetString("Guidelines", resourceCulture);
            }
        }
        
        internal static string Gunshot_upper_left_arm {
            get {
                return ResourceManager.GetString("Gunshot upper left arm", resourceCulture);
            }
        }
        
        internal static string Gurgling_Rhonchi {
            get {
                return ResourceManager.GetString("Gurgling Rhonchi", resourceCulture);
            }
        }
        
        internal static string HAL {
            get {
                return ResourceManager.GetString("HAL", resourceCulture);
            }
        }
        
        internal static string hal_Lower_Limit {
            get {
                return ResourceManager.GetString("hal Lower Limit", resourceCulture);
            }
        }
        
        internal static string hal_Upper_Limit {
            get {
                return ResourceManager.GetString("hal Upper Limit", resourceCulture);
            }
        }
        
        internal static string Halt {
            get {
                return ResourceManager.GetString("Halt", resourceCulture);
            }
        }
        
        internal static string Hand_decontamination {
            get {
                return ResourceManager.GetString("Hand decontamination", resourceCulture);
            }
        }
        
        internal static string Handler_start {
            get {
                return ResourceManager.GetString("Handler start", resourceCulture);
            }
        }
        
        internal static string Handler_stop {
            get {
                return ResourceManager.GetString("Handler stop", resourceCulture);
            }
        }
        
        internal static string Head_decontamination {
            get {
                return ResourceManager.GetString("Head decontamination", resourceCulture);
            }
        }
        
        internal static string Head_Tilt {
            get {
                return ResourceManager.GetString("Head Tilt", resourceCulture);
            }
        }
        
        internal static string Head_tilt___chin_lift_performed {
            get {
                return ResourceManager.GetString("Head tilt / chin lift performed", resourceCulture);
            }
        }
        
        internal static string Head_tilt___chin_lift_released {
            get {
                return ResourceManager.GetString("Head tilt / chin lift released", resourceCulture);
            }
        }
        
        internal static string Head_Tilt_Released {
            get {
                return ResourceManager.GetString("Head Tilt Released", resourceCulture);
            }
        }
        
        internal static string Head_to_toe_examination {
            get {
                return ResourceManager.GetString("Head-to-toe examination", resourceCulture);
            }
        }
        
        internal static string Head_to_toe_examination_performed {
            get {
                return ResourceManager.GetString("Head-to-toe examination performed", resourceCulture);
            }
        }
        
        internal static string Healthy_adult {
            get {
                return ResourceManager.GetString("Healthy adult", resourceCulture);
            }
        }
        
        internal static string Healthy_patient {
            get {
                return ResourceManager.GetString("Healthy patient", resourceCulture);
            }
        }
        
        internal static string Heart {
            get {
                return ResourceManager.GetString("Heart", resourceCulture);
            }
        }
        
        internal static string Heart_Rate {
            get {
                return ResourceManager.GetString("Heart Rate", resourceCulture);
            }
        }
        
        internal static string Heart_rate___Conduction {
            get {
                return ResourceManager.GetString("Heart rate / Conduction", resourceCulture);
            }
        }
        
        internal static string Heartstart_4000 {
            get {
                return ResourceManager.GetString("Heartstart 4000", resourceCulture);
            }
        }
    }
}

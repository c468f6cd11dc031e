namespace SapsCommonResources {
    internal partial class ServerStringTranslations {
        
        internal static string Auto_flush_with_saline {
            get {
                return ResourceManager.GetString("Auto flush with saline", resourceCulture);
            }
        }
        
        internal static string Auto_initiate_auscultation_focus {
            get {
                return ResourceManager.GetString("Auto initiate auscultation focus", resourceCulture);
            }
        }
        
        internal static string Auto_Size {
            get {
                return ResourceManager.GetString("Auto Size", resourceCulture);
            }
        }
        
        internal static string Automactic {
            get {
                return ResourceManager.GetString("Automactic", resourceCulture);
            }
        }
        
        internal static string Automatic__Stand_clear_ {
            get {
                return ResourceManager.GetString("Automatic \'Stand clear\'", resourceCulture);
            }
        }
        
        internal static string Automatic_NIBP {
            get {
                return ResourceManager.GetString("Automatic NIBP", resourceCulture);
            }
        }
        
        internal static string Automatic_oxygen_rate_selection {
            get {
                return ResourceManager.GetString("Automatic oxygen rate selection", resourceCulture);
            }
        }
        
        internal static string Automatically_flush_with_saline_after_inserting_iv {
            get {
                return ResourceManager.GetString("Automatically flush with saline after inserting iv", resourceCulture);
            }
        }
        
        internal static string aVF {
            get {
                return ResourceManager.GetString("aVF", resourceCulture);
            }
        }
        
        internal static string aVL {
            get {
                return ResourceManager.GetString("aVL", resourceCulture);
            }
        }
        
        internal static string aVR {
            get {
                return ResourceManager.GetString("aVR", resourceCulture);
            }
        }
        
        internal static string Awaken_the_patient {
            get {
                return ResourceManager.GetString("Awaken the patient", resourceCulture);
            }
        }
        
        internal static string awRR {
            get {
                return ResourceManager.GetString("awRR", resourceCulture);
            }
        }
        
        internal static string awRR__ {
            get {
                return ResourceManager.GetString("awRR: ", resourceCulture);
            }
        }
        
        internal static string awRR_source {
            get {
                return ResourceManager.GetString("awRR source", resourceCulture);
            }
        }
        
        internal static string Baby_is_cyanotic {
            get {
                return ResourceManager.GetString("Baby is cyanotic", resourceCulture);
            }
        }
        
        internal static string Baby_is_not_cyanotic {
            get {
                return ResourceManager.GetString("Baby is not cyanotic", resourceCulture);
            }
        }
        
        internal static string Backdoor_for_Automatic_Manikin_Events {
            get {
                return ResourceManager.GetString("Backdoor for Automatic Manikin Events", resourceCulture);
            }
        }
        
        internal static string Bag {
            get {
                return ResourceManager.GetString("Bag", resourceCulture);
            }
        }
        
        internal static string Bag_tube_ventilation {
            get {
                return ResourceManager.GetString("Bag-tube-ventilation", resourceCulture);
            }
        }
        
        internal static string Basal_crackles {
            get {
                return ResourceManager.GetString("Basal crackles", resourceCulture);
            }
        }
        
        internal static string Basic_rhythm {
            get {
                return ResourceManager.GetString("Basic rhythm", resourceCulture);
            }
        }
        
        internal static string Beginner {
            get {
                return ResourceManager.GetString("Beginner", resourceCulture);
            }
        }
        
        internal static string Benzo_opioid_synergistic_effect {
            get {
                return ResourceManager.GetString("Benzo/opioid synergistic effect", resourceCulture);
            }
        }
        
        internal static string Benzodiazepenes {
            get {
                return ResourceManager.GetString("Benzodiazepenes", resourceCulture);
            }
        }
        
        internal static string Benzodiazepines {
            get {
                return ResourceManager.GetString("Benzodiazepines", resourceCulture);
            }
        }
        
        internal static string Bill_Cunningham {
            get {
                return ResourceManager.GetString("Bill Cunningham", resourceCulture);
            }
        }
        
        internal static string BiPAP_mask {
            get {
                return ResourceManager.GetString("BiPAP mask", resourceCulture);
            }
        }
        
        internal static string Biphasic_shock_protocol {
            get {
                return ResourceManager.GetString("Biphasic shock protocol", resourceCulture);
            }
        }
        
        internal static string Biphasic_waveform_shock_protocol {
            get {
                return ResourceManager.GetString("Biphasic waveform shock protocol", resourceCulture);
            }
        }
        
        internal static string Blanket {
            get {
                return ResourceManager.GetString("Blanket", resourceCulture);
            }
        }
        
        internal static string Bleeding_and_fluids {
            get {
                return ResourceManager.GetString("Bleeding and fluids", resourceCulture);
            }
        }
        
        internal static string Bleeding_rate_factor {
            get {
                return ResourceManager.GetString("Bleeding rate factor", resourceCulture);
            }
        }
        
        internal static string Blood {
            get {
                return ResourceManager.GetString("Blood", resourceCulture);
            }
        }
        
        internal static string Blood_culture {
            get {
                return ResourceManager.GetString("Blood culture", resourceCulture);
            }
        }
        
        internal static string Blood_culture_performed {
            get {
                return ResourceManager.GetString("Blood culture performed", resourceCulture);
            }
        }
        
        internal static string Blood_pressure {
            get {
                return ResourceManager.GetString("Blood pressure", resourceCulture);
            }
        }
        
        internal static string Blood_pressure_check {
            get {
                return ResourceManager.GetString("Blood pressure check", resourceCulture);
            }
        }
        
        internal static string Blood_pressure_method {
            get {
                return ResourceManager.GetString("Blood pressure method", resourceCulture);
            }
        }
        
        internal static string Blood_sample {
            get {
                return ResourceManager.GetString("Blood sample", resourceCulture);
            }
        }
        
        internal static string Blood_temperature {
            get {
                return ResourceManager.GetString("Blood temperature", resourceCulture);
            }
        }
        
        internal static string Blood_tests {
            get {
                return ResourceManager.GetString("Blood tests", resourceCulture);
            }
        }
        
        internal static string Blue {
            get {
                return ResourceManager.GetString("Blue", resourceCulture);
            }
        }
        
        internal static string Blunt_head_and_thoracic_trauma {
            get {
                return ResourceManager.GetString("Blunt head and thoracic trauma", resourceCulture);
            }
        }
        
        internal static string Bobby_Davis {
            get {
                return ResourceManager.GetString("Bobby Davis", resourceCulture);
            }
        }
        
        internal static string Borborygmus {
            get {
                return ResourceManager.GetString("Borborygmus", resourceCulture);
            }
        }
        
        internal static string Bowel {
            get {
                return ResourceManager.GetString("Bowel", resourceCulture);
            }
        }
        
        internal static string BP {
            get {
                return ResourceManager.GetString("BP", resourceCulture);
            }
        }
        
        internal static string BPM {
            get {
                return ResourceManager.GetString("BPM", resourceCulture);
            }
        }
        
        internal static string Brachial_left_pulse_check__ {
            get {
                return ResourceManager.GetString("Brachial left pulse check. ", resourceCulture);
            }
        }
        
        internal static string BRADY__Pulse_ {
            get {
                return ResourceManager.GetString("BRADY (Pulse)", resourceCulture);
            }
        }
        
        internal static string Brandon_Sharp {
            get {
                return ResourceManager.GetString("Brandon Sharp", resourceCulture);
            }
        }
        
        internal static string Breathing {
            get {
                return ResourceManager.GetString("Breathing", resourceCulture);
            }
        }
        
        internal static string Bronchopneumonia {
            get {
                return ResourceManager.GetString("Bronchopneumonia", resourceCulture);
            }
        }
        
        internal static string Browse___ {
            get {
                return ResourceManager.GetString("Browse...", resourceCulture);
            }
        }
        
        internal static string Bulb {
            get {
                return ResourceManager.GetString("Bulb", resourceCulture);
            }
        }
        
        internal static string Burn_later {
            get {
                return ResourceManager.GetString("Burn later", resourceCulture);
            }
        }
        
        internal static string Burn_now {
            get {
                return ResourceManager.GetString("Burn now", resourceCulture);
            }
        }
        
        internal static string Burn_options {
            get {
                return ResourceManager.GetString("Burn options", resourceCulture);
            }
        }
        
        internal static string BURP {
            get {
                return ResourceManager.GetString("BURP", resourceCulture);
            }
        }
        
        internal static string C {
            get {
                return ResourceManager.GetString("C", resourceCulture);
            }
        }
        
        internal static string C_O_ {
            get {
                return ResourceManager.GetString("C.O.", resourceCulture);
            }
        }
        
        internal static string C_O__measurement__ {
            get {
                return ResourceManager.GetString("C.O. measurement: ", resourceCulture);
            }
        }
        
        internal static string C_O__off {
            get {
                return ResourceManager.GetString("C.O. off", resourceCulture);
            }
        }
        
        internal static string C_O__on {
            get {
                return ResourceManager.GetString("C.O. on", resourceCulture);
            }
        }
        
        internal static string C_Spine {
            get {
                return ResourceManager.GetString("C-Spine", resourceCulture);
            }
        }
        
        internal static string Calculating_future___ {
            get {
                return ResourceManager.GetString("Calculating future...", resourceCulture);
            }
        }
        
        internal static string Call_for_help {
            get {
                return ResourceManager.GetString("Call for help", resourceCulture);
            }
        }
        
        internal static string Called_for_help {
            get {
                return ResourceManager.GetString("Called for help", resourceCulture);
            }
        }
        
        internal static string CallForHelp {
            get {
                return ResourceManager.GetString("CallForHelp", resourceCulture);
            }
        }
        
        internal static string Calvin_Vonn {
            get {
                return ResourceManager.GetString("Calvin Vonn", resourceCulture);
            }
        }
        
        internal static string Calvin_Vonn_is_an_83_year_old_male_known_to_have_severe_congestive_heart_failure__Today_he_has_not_been_feeling_well_and_calls_his_daughter_for_help__When_she_comes_to_see_him__he_complains_of_chest_pain_and_shortness_of_breath__so_she_drives_him_to_the_emergency_department__Upon_entry_into_the_ED_he_collapses_and_a_paramedic_who_is_passing_by_calls_for_help_and_starts_CPR__Mr__Vonn_is_quickly_placed_on_a_gurney_and_brought_to_the_resuscitation_area_ {
            get {
                return ResourceManager.GetString("Calvin Vonn is an 83-year-old male known to have severe congestive heart failure. T" +
                        "oday he has not been feeling well and calls his daughter for help. When she comes" +
                        " to see him, he complains of chest pain and shortness of breath, so she drives h" +
                        "im to the emergency department. Upon entry into the ED he collapses and a paramed" +
                        "ic who is passing by calls for help and starts CPR. Mr. Vonn is quickly placed on" +
                        " a gurney and brought to the resuscitation area.", resourceCulture);
            }
        }
        
        internal static string Camera_1 {
            get {
                return ResourceManager.GetString("Camera 1", resourceCulture);
            }
        }
        
        internal static string Camera_2 {
            get {
                return ResourceManager.GetString("Camera 2", resourceCulture);
            }
        }
        
        internal static string Camera_3 {
            get {
                return ResourceManager.GetString("Camera 3", resourceCulture);
            }
        }
        
        internal static string Camera_4 {
            get {
                return ResourceManager.GetString("Camera 4", resourceCulture);
            }
        }
        
        internal static string Can_do_intubation_on_the_manikin_practice {
            get {
                return ResourceManager.GetString("Can do intubation on the manikin practice", resourceCulture);
            }
        }
        
        internal static string Can_t_open_help__unknown_help_type {
            get {
                return ResourceManager.GetString("Can\'t open help, unknown help type", resourceCulture);
            }
        }
        
        internal static string Can_t_ventilate__Can_t_intubate_ {
            get {
                return ResourceManager.GetString("Can\'t ventilate/ Can\'t intubate ", resourceCulture);
            }
        }
        
        internal static string Can_ventilate__Can_t_intubate_ {
            get {
                return ResourceManager.GetString("Can ventilate/ Can\'t intubate ", resourceCulture);
            }
        }
        
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string Canceling_going_to_Debrief__Please_wait_or_click_cancel_again_to_force_close_ {
            get {
                return ResourceManager.GetString("Canceling going to Debrief. Please wait or click cancel again to force close.", resourceCulture);
            }
        }
        
        internal static string Cannot_open_XML_4_0_DLLs__Please_reinstall_XML_4_0 {
            get {
                return ResourceManager.GetString("Cannot open XML 4.0 DLLs. Please reinstall XML 4.0", resourceCulture);
            }
        }
        
        internal static string Capillary_refill_time {
            get {
                return ResourceManager.GetString("Capillary refill time", resourceCulture);
            }
        }
        
        internal static string Capillary_refill_time_checked {
            get {
                return ResourceManager.GetString("Capillary refill time checked", resourceCulture);
            }
        }
        
        internal static string Capnograph_applied {
            get {
                return ResourceManager.GetString("Capnograph applied", resourceCulture);
            }
        }
        
        internal static string Capnometer {
            get {
                return ResourceManager.GetString("Capnometer", resourceCulture);
            }
        }
        
        internal static string Capnometer_unit {
            get {
                return ResourceManager.GetString("Capnometer unit", resourceCulture);
            }
        }
        
        internal static string Cardiac {
            get {
                return ResourceManager.GetString("Cardiac", resourceCulture);
            }
        }
        
        internal static string Cardiac_Output {
            get {
                return ResourceManager.GetString("Cardiac Output", resourceCulture);
            }
        }
        
        internal static string CardiacOutputTwoLine {
            get {
                return ResourceManager.GetString("CardiacOutputTwoLine", resourceCulture);
            }
        }
        
        internal static string Carl_Shapiro {
            get {
                return ResourceManager.GetString("Carl Shapiro", resourceCulture);
            }
        }
        
        internal static string Carotid_auscultation_performed {
            get {
                return ResourceManager.GetString("Carotid auscultation performed", resourceCulture);
            }
        }
        
        internal static string Carotid_massage {
            get {
                return ResourceManager.GetString("Carotid massage", resourceCulture);
            }
        }
        
        internal static string Carotid_pulse_check__ {
            get {
                return ResourceManager.GetString("Carotid pulse check. ", resourceCulture);
            }
        }
        
        internal static string Carotid_sinus_massage {
            get {
                return ResourceManager.GetString("Carotid sinus massage", resourceCulture);
            }
        }
        
        internal static string Carotid_sinus_massage_performed {
            get {
                return ResourceManager.GetString("Carotid sinus massage performed", resourceCulture);
            }
        }
        
        internal static string CarotidMassage {
            get {
                return ResourceManager.GetString("CarotidMassage", resourceCulture);
            }
        }
        
        internal static string Central_pulses_ {
            get {
                return ResourceManager.GetString("Central pulses.", resourceCulture);
            }
        }
        
        internal static string Central_venous_pressure {
            get {
                return ResourceManager.GetString("Central venous pressure", resourceCulture);
            }
        }
        
        internal static string Cervical {
            get {
                return ResourceManager.GetString("Cervical", resourceCulture);
            }
        }
        
        internal static string Cervical_collar_applied {
            get {
                return ResourceManager.GetString("Cervical collar applied", resourceCulture);
            }
        }
        
        internal static string Cervical_collar_removed {
            get {
                return ResourceManager.GetString("Cervical collar removed", resourceCulture);
            }
        }
        
        internal static string Cervical_spine_injury {
            get {
                return ResourceManager.GetString("Cervical spine injury", resourceCulture);
            }
        }
        
        internal static string Change_ECG_Lead {
            get {
                return ResourceManager.GetString("Change ECG Lead", resourceCulture);
            }
        }
        
        internal static string Change_Numeric {
            get {
                return ResourceManager.GetString("Change Numeric", resourceCulture);
            }
        }
        
        internal static string Change_Screen {
            get {
                return ResourceManager.GetString("Change Screen", resourceCulture);
            }
        }
        
        internal static string Change_Wave {
            get {
                return ResourceManager.GetString("Change Wave", resourceCulture);
            }
        }
        
        internal static string Charles_Jones {
            get {
                return ResourceManager.GetString("Charles Jones", resourceCulture);
            }
        }
        
        internal static string Check_airway {
            get {
                return ResourceManager.GetString("Check airway", resourceCulture);
            }
        }
        
        internal static string Check_airway_patency {
            get {
                return ResourceManager.GetString("Check airway patency", resourceCulture);
            }
        }
        
        internal static string Check_breathing {
            get {
                return ResourceManager.GetString("Check breathing", resourceCulture);
            }
        }
        
        internal static string Check_diuresis {
            get {
                return ResourceManager.GetString("Check diuresis", resourceCulture);
            }
        }
        
        internal static string Check_Hemoglobine {
            get {
                return ResourceManager.GetString("Check Hemoglobine", resourceCulture);
            }
        }
        
        internal static string Check_pulse {
            get {
                return ResourceManager.GetString("Check pulse", resourceCulture);
            }
        }
        
        internal static string Check_pupil_response {
            get {
                return ResourceManager.GetString("Check pupil response", resourceCulture);
            }
        }
        
        internal static string Check_skin {
            get {
                return ResourceManager.GetString("Check skin", resourceCulture);
            }
        }
        
        internal static string Check_that_the_Debrief_Viewer_is_installed_correctly_ {
            get {
                return ResourceManager.GetString("Check that the Debrief Viewer is installed correctly.", resourceCulture);
            }
        }
        
        internal static string Check_that_the_Zalrevel_Debrief_Viewer_is_installed_correctly_ {
            get {
                return ResourceManager.GetString("Check that the Zalrevel Debrief Viewer is installed correctly.", resourceCulture);
            }
        }
        
        internal static string Check_the_skin {
            get {
                return ResourceManager.GetString("Check the skin", resourceCulture);
            }
        }
        
        internal static string CheckAirway {
            get {
                return ResourceManager.GetString("CheckAirway", resourceCulture);
            }
        }
        
        internal static string CheckDangers {
            get {
                return ResourceManager.GetString("CheckDangers", resourceCulture);
            }
        }
        
        internal static string Checked_breathing {
            get {
                return ResourceManager.GetString("Checked breathing", resourceCulture);
            }
        }
        
        internal static string Checked_electrodes {
            get {
                return ResourceManager.GetString("Checked electrodes", resourceCulture);
            }
        }
        
        internal static string Checked_scene_safety {
            get {
                return ResourceManager.GetString("Checked scene safety", resourceCulture);
            }
        }
        
        internal static string Checked_the_peak_flow {
            get {
                return ResourceManager.GetString("Checked the peak flow", resourceCulture);
            }
        }
        
        internal static string Checked_the_skin {
            get {
                return ResourceManager.GetString("Checked the skin", resourceCulture);
            }
        }
        
        internal static string Checked_the_tube {
            get {
                return ResourceManager.GetString("Checked the tube", resourceCulture);
            }
        }
        
        internal static string CheckPulse {
            get {
                return ResourceManager.GetString("CheckPulse", resourceCulture);
            }
        }
        
        internal static string Chest {
            get {
                return ResourceManager.GetString("Chest", resourceCulture);
            }
        }
        
        internal static string Chest_compressions_only {
            get {
                return ResourceManager.GetString("Chest compressions only", resourceCulture);
            }
        }
        
        internal static string Chest_tube {
            get {
                return ResourceManager.GetString("Chest tube", resourceCulture);
            }
        }
        
        internal static string Chest_X_ray {
            get {
                return ResourceManager.GetString("Chest X-ray", resourceCulture);
            }
        }
        
        internal static string Choose_between_Auscultatory_and_Palpatory_blood_pressure_measurement__You_can_only_choose_one_method__The_auscultatory_blood_pressure_is_measured_in_the_elbow_using_a_stethoscope__and_gives_you_both_the_systolic_and_diastolic_blood_pressure__The_palpatory_blood_pressure_can_be_measured_by_feeling_the_pulse_at_the_wrist__but_it_only_gives_the_systolic_blood_pressure_ {
            get {
                return ResourceManager.GetString("Choose between Auscultatory and Palpatory blood pressure measurement. You can only" +
                        " choose one method. The auscultatory blood pressure is measured in the elbow usi" +
                        "ng a stethoscope, and gives you both the systolic and diastolic blood pressure. " +
                        "The palpatory blood pressure can be measured by feeling the pulse at the wrist, " +
                        "but it only gives the systolic blood pressure.", resourceCulture);
            }
        }
        
        internal static string Choose_between_mmol_L_and_mg_dL_as_unit_for_the_lactate_measurement_ {
            get {
                return ResourceManager.GetString("Choose between mmol/L and mg/dL as unit for the lactate measurement.", resourceCulture);
            }
        }
        
        internal static string Choose_between_Regular__mono_phasic__waveform_and_Biphasic_waveform {
            get {
                return ResourceManager.GetString("Choose between Regular (mono-phasic) waveform and Biphasic waveform", resourceCulture);
            }
        }
        
        internal static string Choose_if_you_want_vocal_sounds_to_be_enabled_or_disabled_when_the_blood_pressure_drops_to_0_0_or_apnea {
            get {
                return ResourceManager.GetString("Choose if you want vocal sounds to be enabled or disabled when the blood pressure " +
                        "drops to 0/0 or apnea", resourceCulture);
            }
        }
        
        internal static string Choose_if_you_want_your_learner_event_lists_to_appear_sorted_or_not_in_classic_mode {
            get {
                return ResourceManager.GetString("Choose if you want your learner event lists to appear sorted or not in classic mod" +
                        "e", resourceCulture);
            }
        }
        
        internal static string Choose_which_type_of_wording_you_want_to_assign_to_the_three_levels_of_marking_of_log_post_and_comments_ {
            get {
                return ResourceManager.GetString("Choose which type of wording you want to assign to the three levels of marking of " +
                        "log post and comments.", resourceCulture);
            }
        }
        
        internal static string Chris_Hayes {
            get {
                return ResourceManager.GetString("Chris Hayes", resourceCulture);
            }
        }
        
        internal static string Chris_Hayes_is_a_59_year_old_male_who_was_discharged_from_the_hospital_yesterday_after_a_successful_cholecystectomy__This_morning_his_wife_found_him_in_bed_unconscious_with_slow_irregular_breathing__EMS_was_called__A_BLS_ambulance_responded_and_provided_oxygen_by_non_rebreathing_mask_during_transport__Upon_arrival_the_respiration_rate_is_less_than_8_per_minute_ {
            get {
                return ResourceManager.GetString("Chris Hayes is a 59-year-old male who was discharged from the hospital yesterda" +
                        "y after a successful cholecystectomy. This morning his wife found him in bed unc" +
                        "onscious with slow irregular breathing. EMS was called. A BLS ambulance responde" +
                        "d and provided oxygen by non-rebreathing mask during transport. Upon arrival the" +
                        " respiration rate is less than 8 per minute.", resourceCulture);
            }
        }
        
        internal static string Chris_Parker {
            get {
                return ResourceManager.GetString("Chris Parker", resourceCulture);
            }
        }
        
        internal static string Chris_Parker_is_an_87_year_old_retired_salesman_who_is_transported_to_the_emergency_department_by_EMS_after_being_hit_by_a_van_backing_out_of_a_parking_spot_at_low_speed__He_is_conscious_and_complaining_of_pain_in_the_left_thigh__Examination_or_any_attempt_to_move_the_left_lower_extremity_elicits_severe_pain__He_has_been_immobilized_for_transport_ {
            get {
                return ResourceManager.GetString("Chris Parker is an 87-year-old retired salesman who is transported to the emergen" +
                        "cy department by EMS after being hit by a van backing out of a parking spot at l" +
                        "ow speed. He is conscious and complaining of pain in the left thigh. Examination" +
                        " or any attempt to move the left lower extremity elicits severe pain. He has bee" +
                        "n immobilized for transport.", resourceCulture);
            }
        }
        
        internal static string Chronic_Obstructive_Pulmonary_Disease_exacerbation {
            get {
                return ResourceManager.GetString("Chronic Obstructive Pulmonary Disease exacerbation", resourceCulture);
            }
        }
        
        internal static string Circulation {
            get {
                return ResourceManager.GetString("Circulation", resourceCulture);
            }
        }
        
        internal static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        internal static string Click_left_right_to_change {
            get {
                return ResourceManager.GetString("Click left/right to change", resourceCulture);
            }
        }
        
        internal static string Client_Control {
            get {
                return ResourceManager.GetString("Client Control", resourceCulture);
            }
        }
        
        internal static string Client_restart_behavior {
            get {
                return ResourceManager.GetString("Client restart behavior", resourceCulture);
            }
        }
        
        internal static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        internal static string Closed_FMC {
            get {
                return ResourceManager.GetString("Closed FMC", resourceCulture);
            }
        }
        
        internal static string Clothes {
            get {
                return ResourceManager.GetString("Clothes", resourceCulture);
            }
        }
        
        internal static string Clothes_removed {
            get {
                return ResourceManager.GetString("Clothes removed", resourceCulture);
            }
        }
        
        internal static string cmH20 {
            get {
                return ResourceManager.GetString("cmH20", resourceCulture);
            }
        }
        
        internal static string cmH2O {
            get {
                return ResourceManager.GetString("cmH2O", resourceCulture);
            }
        }
        
        internal static string CMS {
            get {
                return ResourceManager.GetString("CMS", resourceCulture);
            }
        }
        
        internal static string CO_d2 {
            get {
                return ResourceManager.GetString("CO&d2", resourceCulture);
            }
        }
        
        internal static string CO_d2_No_Sensor {
            get {
                return ResourceManager.GetString("CO&d2 No Sensor", resourceCulture);
            }
        }
        
        internal static string CO_d2_Wave {
            get {
                return ResourceManager.GetString("CO&d2 Wave", resourceCulture);
            }
        }
        
        internal static string CO_on_Off {
            get {
                return ResourceManager.GetString("CO on/Off", resourceCulture);
            }
        }
        
        internal static string CO2 {
            get {
                return ResourceManager.GetString("CO2", resourceCulture);
            }
        }
        
        internal static string CO2_alarm_off {
            get {
                return ResourceManager.GetString("CO2 alarm off", resourceCulture);
            }
        }
        
        internal static string CO2_alarm_on {
            get {
                return ResourceManager.GetString("CO2 alarm on", resourceCulture);
            }
        }
        
        internal static string CO2_output_on_the_manikin {
            get {
                return ResourceManager.GetString("CO2 output on the manikin", resourceCulture);
            }
        }
        
        internal static string CO2_sensor_connected {
            get {
                return ResourceManager.GetString("CO2 sensor connected", resourceCulture);
            }
        }
        
        internal static string CO2_sensor_disconnected {
            get {
                return ResourceManager.GetString("CO2 sensor disconnected", resourceCulture);
            }
        }
        
        internal static string CO2_waveform_slope_control_is_not_available_when_using_SimMan_ver__2_x_Patient_Monitors {
            get {
                return ResourceManager.GetString("CO2 waveform slope control is not available when using SimMan ver. 2.x Patient Mo" +
                        "nitors", resourceCulture);
            }
        }
        
        internal static string Coarse_Crackles {
            get {
                return ResourceManager.GetString("Coarse Crackles", resourceCulture);
            }
        }
        
        internal static string Color {
            get {
                return ResourceManager.GetString("Color", resourceCulture);
            }
        }
        
        internal static string Combi {
            get {
                return ResourceManager.GetString("Combi", resourceCulture);
            }
        }
        
        internal static string Combined_aortic_insufficiency_and_stenosis {
            get {
                return ResourceManager.GetString("Combined aortic insufficiency and stenosis", resourceCulture);
            }
        }
        
        internal static string Combitube {
            get {
                return ResourceManager.GetString("Combitube", resourceCulture);
            }
        }
        
        internal static string Combitube_inserted {
            get {
                return ResourceManager.GetString("Combitube inserted", resourceCulture);
            }
        }
        
        internal static string Combitube_removed {
            get {
                return ResourceManager.GetString("Combitube removed", resourceCulture);
            }
        }
        
        internal static string Comfort_patient {
            get {
                return ResourceManager.GetString("Comfort patient", resourceCulture);
            }
        }
        
        internal static string comfortPatient {
            get {
                return ResourceManager.GetString("comfortPatient", resourceCulture);
            }
        }
        
        internal static string Comment {
            get {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }
        
        internal static string Comments_ {
            get {
                return ResourceManager.GetString("Comments:", resourceCulture);
            }
        }
        
        internal static string Commercial_tube_holder {
            get {
                return ResourceManager.GetString("Commercial tube holder", resourceCulture);
            }
        }
        
        internal static string Commercial_tube_holder_applied {
            get {
                return ResourceManager.GetString("Commercial tube holder applied", resourceCulture);
            }
        }
        
        internal static string Complex___Acute_Myocardial_Infarction__Acute_Myocardial_Infarction {
            get {
                return ResourceManager.GetString("Complex - Acute Myocardial Infarction, Acute Myocardial Infarction", resourceCulture);
            }
        }
        
        internal static string Complex___Chronic_Obstructive_Pulmonary_Disease__Spontaneous_Pneumothorax {
            get {
                return ResourceManager.GetString("Complex - Chronic Obstructive Pulmonary Disease, Spontaneous Pneumothorax", resourceCulture);
            }
        }
        
        internal static string Complex___Diabetic__Hypoglycemia {
            get {
                return ResourceManager.GetString("Complex - Diabetic, Hypoglycemia", resourceCulture);
            }
        }
        
        internal static string Complex___Immediate_Postoperative_Abdominal_Hysterectomy__Opoid_Intoxication {
            get {
                return ResourceManager.GetString("Complex - Immediate Postoperative Abdominal Hysterectomy, Opoid Intoxication", resourceCulture);
            }
        }
        
        internal static string Complex___Lower_Leg_Fracture__Compartment_Syndrome {
            get {
                return ResourceManager.GetString("Complex - Lower Leg Fracture, Compartment Syndrome", resourceCulture);
            }
        }
        
        internal static string Complex___Pneumonia__Severe_Reaction_to_Antibiotic {
            get {
                return ResourceManager.GetString("Complex - Pneumonia, Severe Reaction to Antibiotic", resourceCulture);
            }
        }
        
        internal static string Complex___Postoperative_Hemicolectomy__Pulmonary_Embolism {
            get {
                return ResourceManager.GetString("Complex - Postoperative Hemicolectomy, Pulmonary Embolism", resourceCulture);
            }
        }
        
        internal static string Complex___Postoperative_Hip_Arthroplasty__Blood_Transfusion_Reaction {
            get {
                return ResourceManager.GetString("Complex - Postoperative Hip Arthroplasty, Blood Transfusion Reaction", resourceCulture);
            }
        }
        
        internal static string Complex___Preoperative_Bowel_Obstruction__Fluid_and_Electrolyte_Imbalance {
            get {
                return ResourceManager.GetString("Complex - Preoperative Bowel Obstruction, Fluid and Electrolyte Imbalance", resourceCulture);
            }
        }
        
        internal static string Complex___Severe_Asthma {
            get {
                return ResourceManager.GetString("Complex - Severe Asthma", resourceCulture);
            }
        }
        
        internal static string Complexes {
            get {
                return ResourceManager.GetString("Complexes", resourceCulture);
            }
        }
        
        internal static string Compression {
            get {
                return ResourceManager.GetString("Compression", resourceCulture);
            }
        }
        
        internal static string Compressions {
            get {
                return ResourceManager.GetString("Compressions", resourceCulture);
            }
        }
        
        internal static string Compressions_started {
            get {
                return ResourceManager.GetString("Compressions started", resourceCulture);
            }
        }
        
        internal static string Compressions_Stopped {
            get {
                return ResourceManager.GetString("Compressions Stopped", resourceCulture);
            }
        }
        
        internal static string Compressor_setup {
            get {
                return ResourceManager.GetString("Compressor setup", resourceCulture);
            }
        }
        
        internal static string Concentration {
            get {
                return ResourceManager.GetString("Concentration", resourceCulture);
            }
        }
        
        internal static string Concentration_unit {
            get {
                return ResourceManager.GetString("Concentration unit", resourceCulture);
            }
        }
        
        internal static string Conduction {
            get {
                return ResourceManager.GetString("Conduction", resourceCulture);
            }
        }
        
        internal static string Connect_ABP_sensor {
            get {
                return ResourceManager.GetString("Connect ABP sensor", resourceCulture);
            }
        }
        
        internal static string Connect_CO2_sensor {
            get {
                return ResourceManager.GetString("Connect CO2 sensor", resourceCulture);
            }
        }
        
        internal static string Connect_CVP_sensor {
            get {
                return ResourceManager.GetString("Connect CVP sensor", resourceCulture);
            }
        }
        
        internal static string Connect_PAP_sensor {
            get {
                return ResourceManager.GetString("Connect PAP sensor", resourceCulture);
            }
        }
        
        internal static string Connect_SpO2_sensor {
            get {
                return ResourceManager.GetString("Connect SpO2 sensor", resourceCulture);
            }
        }
        
        internal static string Connected_to {
            get {
                return ResourceManager.GetString("Connected to", resourceCulture);
            }
        }
    }
}

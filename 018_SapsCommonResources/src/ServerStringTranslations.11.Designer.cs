namespace SapsCommonResources {
    using System;
    
    
    internal partial class ServerStringTranslations {
        
        /// <summary>
        ///   Looks up a localized string similar to Set the users&apos; amount of experience in using a LMA-Fastrach (TM). A beginner will only have a small chance of success, whereas an expert with a lot of experience will have a high chance of success. Select the level of experience that corresponds to the user.
        /// </summary>
        internal static string Set_the_users__amount_of_experience_in_using_a_LMA_Fastrach__TM___A_beginner_will_only_have_a_small_chance_of_success__whereas_an_expert_with_a_lot_of_experience_will_have_a_high_chance_of_success__Select_the_level_of_experience_that_corresponds_to_the_user {
            get {
                return ResourceManager.GetString("Set the users\' amount of experience in using a LMA-Fastrach (TM). A beginner wi" +
                        "ll only have a small chance of success, whereas an expert with a lot of experie" +
                        "nce will have a high chance of success. Select the level of experience that cor" +
                        "responds to the user", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Train of four.
        /// </summary>
        internal static string Set_Train_of_four {
            get {
                return ResourceManager.GetString("Set Train of four", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Train of four/PTC.
        /// </summary>
        internal static string Set_Train_of_four_PTC {
            get {
                return ResourceManager.GetString("Set Train of four/PTC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set unit for temperature, Celsius or Fahrenheit..
        /// </summary>
        internal static string Set_unit_for_temperature__Celsius_or_Fahrenheit_ {
            get {
                return ResourceManager.GetString("Set unit for temperature, Celsius or Fahrenheit.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Vital Signs.
        /// </summary>
        internal static string Set_Vital_Signs {
            get {
                return ResourceManager.GetString("Set Vital Signs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Waiting Rhythm BP.
        /// </summary>
        internal static string Set_Waiting_Rhythm_BP {
            get {
                return ResourceManager.GetString("Set Waiting Rhythm BP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sets the initial ventilation rate when you start ventilating. The rate must be between 1 and 30 per minute. You can change this rate at any time during the simulation.
        /// </summary>
        internal static string Sets_the_initial_ventilation_rate_when_you_start_ventilating__The_rate_must_be_between_1_and_30_per_minute__You_can_change_this_rate_at_any_time_during_the_simulation {
            get {
                return ResourceManager.GetString("Sets the initial ventilation rate when you start ventilating. The rate must be b" +
                        "etween 1 and 30 per minute. You can change this rate at any time during the sim" +
                        "ulation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sets the maximum recording time regardeless of source.
        /// </summary>
        internal static string Sets_the_maximum_recording_time_regardeless_of_source {
            get {
                return ResourceManager.GetString("Sets the maximum recording time regardeless of source", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sets the number of minutes of no activity after which the manikin will go into a low power state (sleep) mode. During sleep mode the simulation will still be running. The manikin will wake up immediately when the user handles the manikin or the instructor application. If you set this value to more than 20 minutes you will decrease the lifetime of the manikin components and increase power consumption..
        /// </summary>
        internal static string Sets_the_number_of_minutes_of_no_activity_after_which_the_manikin_will_go_into_a_low_power_state__sleep__mode__During_sleep_mode_the_simulation_will_still_be_running__The_manikin_will_wake_up_immediately_when_the_user_handles_the_manikin_or_the_instructor_application__If_you_set_this_value_to_more_than_20_minutes_you_will_decrease_the_lifetime_of_the_manikin_components_and_increase_power_consumption_ {
            get {
                return ResourceManager.GetString("Sets the number of minutes of no activity after which the manikin will go into a" +
                        " low power state (sleep) mode. During sleep mode the simulation will still be r" +
                        "unning. The manikin will wake up immediately when the user handles the manikin " +
                        "or the instructor application. If you set this value to more than 20 minutes yo" +
                        "u will decrease the lifetime of the manikin components and increase power consum" +
                        "ption.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sets the recording quality.
        /// </summary>
        internal static string Sets_the_recording_quality {
            get {
                return ResourceManager.GetString("Sets the recording quality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sets the volume of each breath to be used during ventilation in a cardiac arrest. The volume must be between 0.2 and 1.2 L/min.
        /// </summary>
        internal static string Sets_the_volume_of_each_breath_to_be_used_during_ventilation_in_a_cardiac_arrest__The_volume_must_be_between_0_2_and_1_2_L_min {
            get {
                return ResourceManager.GetString("Sets the volume of each breath to be used during ventilation in a cardiac arrest" +
                        ". The volume must be between 0.2 and 1.2 L/min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sets the volume of each breath to be used during ventilation when the patient is not in cardiac arrest. The volume must be between 0.4 and 1.2 L/min.
        /// </summary>
        internal static string Sets_the_volume_of_each_breath_to_be_used_during_ventilation_when_the_patient_is_not_in_cardiac_arrest__The_volume_must_be_between_0_4_and_1_2_L_min {
            get {
                return ResourceManager.GetString("Sets the volume of each breath to be used during ventilation when the patient is" +
                        " not in cardiac arrest. The volume must be between 0.4 and 1.2 L/min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings for drugs and fluids.
        /// </summary>
        internal static string Settings_for_drugs_and_fluids {
            get {
                return ResourceManager.GetString("Settings for drugs and fluids", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup ABP.
        /// </summary>
        internal static string Setup_ABP {
            get {
                return ResourceManager.GetString("Setup ABP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup AGT.
        /// </summary>
        internal static string Setup_AGT {
            get {
                return ResourceManager.GetString("Setup AGT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup awRR.
        /// </summary>
        internal static string Setup_awRR {
            get {
                return ResourceManager.GetString("Setup awRR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup C.O..
        /// </summary>
        internal static string Setup_C_O_ {
            get {
                return ResourceManager.GetString("Setup C.O.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup CO&amp;d2.
        /// </summary>
        internal static string Setup_CO_d2 {
            get {
                return ResourceManager.GetString("Setup CO&d2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup CVP.
        /// </summary>
        internal static string Setup_CVP {
            get {
                return ResourceManager.GetString("Setup CVP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup DES.
        /// </summary>
        internal static string Setup_DES {
            get {
                return ResourceManager.GetString("Setup DES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup ECG.
        /// </summary>
        internal static string Setup_ECG {
            get {
                return ResourceManager.GetString("Setup ECG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup ENF.
        /// </summary>
        internal static string Setup_ENF {
            get {
                return ResourceManager.GetString("Setup ENF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup HAL.
        /// </summary>
        internal static string Setup_HAL {
            get {
                return ResourceManager.GetString("Setup HAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup ICP.
        /// </summary>
        internal static string Setup_ICP {
            get {
                return ResourceManager.GetString("Setup ICP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup ISO.
        /// </summary>
        internal static string Setup_ISO {
            get {
                return ResourceManager.GetString("Setup ISO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup N&amp;d2O.
        /// </summary>
        internal static string Setup_N_d2O {
            get {
                return ResourceManager.GetString("Setup N&d2O", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup NBP.
        /// </summary>
        internal static string Setup_NBP {
            get {
                return ResourceManager.GetString("Setup NBP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup O&amp;d2.
        /// </summary>
        internal static string Setup_O_d2 {
            get {
                return ResourceManager.GetString("Setup O&d2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup PAP.
        /// </summary>
        internal static string Setup_PAP {
            get {
                return ResourceManager.GetString("Setup PAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup pH.
        /// </summary>
        internal static string Setup_pH {
            get {
                return ResourceManager.GetString("Setup pH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup PTC.
        /// </summary>
        internal static string Setup_PTC {
            get {
                return ResourceManager.GetString("Setup PTC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup Pulse.
        /// </summary>
        internal static string Setup_Pulse {
            get {
                return ResourceManager.GetString("Setup Pulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup Screen.
        /// </summary>
        internal static string Setup_Screen {
            get {
                return ResourceManager.GetString("Setup Screen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup SEV.
        /// </summary>
        internal static string Setup_SEV {
            get {
                return ResourceManager.GetString("Setup SEV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup SpO&amp;d2.
        /// </summary>
        internal static string Setup_SpO_d2 {
            get {
                return ResourceManager.GetString("Setup SpO&d2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup Tblood.
        /// </summary>
        internal static string Setup_Tblood {
            get {
                return ResourceManager.GetString("Setup Tblood", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup TOF.
        /// </summary>
        internal static string Setup_TOF {
            get {
                return ResourceManager.GetString("Setup TOF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setup Tperi.
        /// </summary>
        internal static string Setup_Tperi {
            get {
                return ResourceManager.GetString("Setup Tperi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SEV.
        /// </summary>
        internal static string SEV {
            get {
                return ResourceManager.GetString("SEV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sev Lower Limit.
        /// </summary>
        internal static string sev_Lower_Limit {
            get {
                return ResourceManager.GetString("sev Lower Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sev Upper Limit.
        /// </summary>
        internal static string sev_Upper_Limit {
            get {
                return ResourceManager.GetString("sev Upper Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Severe concussion.
        /// </summary>
        internal static string Severe_concussion {
            get {
                return ResourceManager.GetString("Severe concussion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Severity.
        /// </summary>
        internal static string Severity {
            get {
                return ResourceManager.GetString("Severity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shake and shout.
        /// </summary>
        internal static string Shake_and_shout {
            get {
                return ResourceManager.GetString("Shake and shout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ShakeAndShout.
        /// </summary>
        internal static string ShakeAndShout {
            get {
                return ResourceManager.GetString("ShakeAndShout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shallow.
        /// </summary>
        internal static string Shallow {
            get {
                return ResourceManager.GetString("Shallow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shock electrodes.
        /// </summary>
        internal static string Shock_electrodes {
            get {
                return ResourceManager.GetString("Shock electrodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shock modality.
        /// </summary>
        internal static string Shock_modality {
            get {
                return ResourceManager.GetString("Shock modality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shock using.
        /// </summary>
        internal static string Shock_using {
            get {
                return ResourceManager.GetString("Shock using", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show both line and symbol.
        /// </summary>
        internal static string Show_both_line_and_symbol {
            get {
                return ResourceManager.GetString("Show both line and symbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show diagnosis.
        /// </summary>
        internal static string Show_diagnosis {
            get {
                return ResourceManager.GetString("Show diagnosis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Help.
        /// </summary>
        internal static string Show_Help {
            get {
                return ResourceManager.GetString("Show Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show instructor&apos;s monitor buttons.
        /// </summary>
        internal static string Show_instructor_s_monitor_buttons {
            get {
                return ResourceManager.GetString("Show instructor\'s monitor buttons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show line only.
        /// </summary>
        internal static string Show_line_only {
            get {
                return ResourceManager.GetString("Show line only", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show normal values.
        /// </summary>
        internal static string Show_normal_values {
            get {
                return ResourceManager.GetString("Show normal values", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show symbol only.
        /// </summary>
        internal static string Show_symbol_only {
            get {
                return ResourceManager.GetString("Show symbol only", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Showed ECG help.
        /// </summary>
        internal static string Showed_ECG_help {
            get {
                return ResourceManager.GetString("Showed ECG help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shutdown monitor.
        /// </summary>
        internal static string Shutdown_monitor {
            get {
                return ResourceManager.GetString("Shutdown monitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Silence.
        /// </summary>
        internal static string Silence {
            get {
                return ResourceManager.GetString("Silence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Single breath.
        /// </summary>
        internal static string Single_breath {
            get {
                return ResourceManager.GetString("Single breath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus Rhythm.
        /// </summary>
        internal static string Sinus_Rhythm {
            get {
                return ResourceManager.GetString("Sinus Rhythm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus Rhythm, Post Ischemia.
        /// </summary>
        internal static string Sinus_Rhythm__Post_Ischemia {
            get {
                return ResourceManager.GetString("Sinus Rhythm, Post Ischemia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus Rhythm with Ischemia.
        /// </summary>
        internal static string Sinus_Rhythm_with_Ischemia {
            get {
                return ResourceManager.GetString("Sinus Rhythm with Ischemia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with Anterior AMI, Late.
        /// </summary>
        internal static string Sinus_with_Anterior_AMI__Late {
            get {
                return ResourceManager.GetString("Sinus with Anterior AMI, Late", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with Anterior AMI, ST elevation.
        /// </summary>
        internal static string Sinus_with_Anterior_AMI__ST_elevation {
            get {
                return ResourceManager.GetString("Sinus with Anterior AMI, ST elevation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with Hyperkalemia.
        /// </summary>
        internal static string Sinus_with_Hyperkalemia {
            get {
                return ResourceManager.GetString("Sinus with Hyperkalemia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with Inferior AMI, ST elevation.
        /// </summary>
        internal static string Sinus_with_Inferior_AMI__ST_elevation {
            get {
                return ResourceManager.GetString("Sinus with Inferior AMI, ST elevation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with LBBB.
        /// </summary>
        internal static string Sinus_with_LBBB {
            get {
                return ResourceManager.GetString("Sinus with LBBB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with Left Ventricular Hypertrophy.
        /// </summary>
        internal static string Sinus_with_Left_Ventricular_Hypertrophy {
            get {
                return ResourceManager.GetString("Sinus with Left Ventricular Hypertrophy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with prolonged QT time.
        /// </summary>
        internal static string Sinus_with_prolonged_QT_time {
            get {
                return ResourceManager.GetString("Sinus with prolonged QT time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with RBBB.
        /// </summary>
        internal static string Sinus_with_RBBB {
            get {
                return ResourceManager.GetString("Sinus with RBBB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with right axis deviation.
        /// </summary>
        internal static string Sinus_with_right_axis_deviation {
            get {
                return ResourceManager.GetString("Sinus with right axis deviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus with right ventricular hypertrophy.
        /// </summary>
        internal static string Sinus_with_right_ventricular_hypertrophy {
            get {
                return ResourceManager.GetString("Sinus with right ventricular hypertrophy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sinus WPW.
        /// </summary>
        internal static string Sinus_WPW {
            get {
                return ResourceManager.GetString("Sinus WPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size Down.
        /// </summary>
        internal static string Size_Down {
            get {
                return ResourceManager.GetString("Size Down", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size Up.
        /// </summary>
        internal static string Size_Up {
            get {
                return ResourceManager.GetString("Size Up", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skills check-off.
        /// </summary>
        internal static string Skills_check_off {
            get {
                return ResourceManager.GetString("Skills check-off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skin.
        /// </summary>
        internal static string Skin {
            get {
                return ResourceManager.GetString("Skin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skyler Hansen.
        /// </summary>
        internal static string Skyler_Hansen {
            get {
                return ResourceManager.GetString("Skyler Hansen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slow infusion as default.
        /// </summary>
        internal static string Slow_infusion_as_default {
            get {
                return ResourceManager.GetString("Slow infusion as default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort learner event list alphabetically (classic mode only).
        /// </summary>
        internal static string Sort_learner_event_list_alphabetically__classic_mode_only_ {
            get {
                return ResourceManager.GetString("Sort learner event list alphabetically (classic mode only)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sound.
        /// </summary>
        internal static string Sound {
            get {
                return ResourceManager.GetString("Sound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sound volumes etc. for the simulation.
        /// </summary>
        internal static string Sound_volumes_etc__for_the_simulation {
            get {
                return ResourceManager.GetString("Sound volumes etc. for the simulation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sounds.
        /// </summary>
        internal static string Sounds {
            get {
                return ResourceManager.GetString("Sounds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space blanket.
        /// </summary>
        internal static string Space_blanket {
            get {
                return ResourceManager.GetString("Space blanket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speed.
        /// </summary>
        internal static string Speed {
            get {
                return ResourceManager.GetString("Speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speed block.
        /// </summary>
        internal static string Speed_block {
            get {
                return ResourceManager.GetString("Speed block", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spinal backboard.
        /// </summary>
        internal static string Spinal_backboard {
            get {
                return ResourceManager.GetString("Spinal backboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spine.
        /// </summary>
        internal static string Spine {
            get {
                return ResourceManager.GetString("Spine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO&amp;d2.
        /// </summary>
        internal static string SpO_d2 {
            get {
                return ResourceManager.GetString("SpO&d2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO&amp;d2 No Sensor.
        /// </summary>
        internal static string SpO_d2_No_Sensor {
            get {
                return ResourceManager.GetString("SpO&d2 No Sensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO&amp;d2 Wave.
        /// </summary>
        internal static string SpO_d2_Wave {
            get {
                return ResourceManager.GetString("SpO&d2 Wave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO2.
        /// </summary>
        internal static string SpO2 {
            get {
                return ResourceManager.GetString("SpO2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO2 alarm off.
        /// </summary>
        internal static string SpO2_alarm_off {
            get {
                return ResourceManager.GetString("SpO2 alarm off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO2 alarm on.
        /// </summary>
        internal static string SpO2_alarm_on {
            get {
                return ResourceManager.GetString("SpO2 alarm on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO2 probe attached.
        /// </summary>
        internal static string SpO2_probe_attached {
            get {
                return ResourceManager.GetString("SpO2 probe attached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO2 probe detached.
        /// </summary>
        internal static string SpO2_probe_detached {
            get {
                return ResourceManager.GetString("SpO2 probe detached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO2 probe is attached.
        /// </summary>
        internal static string SpO2_probe_is_attached {
            get {
                return ResourceManager.GetString("SpO2 probe is attached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO2 tone modulation off.
        /// </summary>
        internal static string SpO2_tone_modulation_off {
            get {
                return ResourceManager.GetString("SpO2 tone modulation off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO2 tone modulation on.
        /// </summary>
        internal static string SpO2_tone_modulation_on {
            get {
                return ResourceManager.GetString("SpO2 tone modulation on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spontaneous pneumothorax.
        /// </summary>
        internal static string Spontaneous_pneumothorax {
            get {
                return ResourceManager.GetString("Spontaneous pneumothorax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spontanoues pneumothorax.
        /// </summary>
        internal static string Spontanoues_pneumothorax {
            get {
                return ResourceManager.GetString("Spontanoues pneumothorax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ST-elevation.
        /// </summary>
        internal static string ST_elevation {
            get {
                return ResourceManager.GetString("ST-elevation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ST elevation infarction going into VF.
        /// </summary>
        internal static string ST_elevation_infarction_going_into_VF {
            get {
                return ResourceManager.GetString("ST elevation infarction going into VF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stab wound to the abdomen.
        /// </summary>
        internal static string Stab_wound_to_the_abdomen {
            get {
                return ResourceManager.GetString("Stab wound to the abdomen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stabilisation.
        /// </summary>
        internal static string Stabilisation {
            get {
                return ResourceManager.GetString("Stabilisation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stan Checketts.
        /// </summary>
        internal static string Stan_Checketts {
            get {
                return ResourceManager.GetString("Stan Checketts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        internal static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start / Stop.
        /// </summary>
        internal static string Start___Stop {
            get {
                return ResourceManager.GetString("Start / Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Scenario search folder.
        /// </summary>
        internal static string Start_Scenario_search_folder {
            get {
                return ResourceManager.GetString("Start Scenario search folder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sternal rub.
        /// </summary>
        internal static string Sternal_rub {
            get {
                return ResourceManager.GetString("Sternal rub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sternal rub performed.
        /// </summary>
        internal static string Sternal_rub_performed {
            get {
                return ResourceManager.GetString("Sternal rub performed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SternalRub.
        /// </summary>
        internal static string SternalRub {
            get {
                return ResourceManager.GetString("SternalRub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stills Murmur.
        /// </summary>
        internal static string Stills_Murmur {
            get {
                return ResourceManager.GetString("Stills Murmur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stimuli.
        /// </summary>
        internal static string Stimuli {
            get {
                return ResourceManager.GetString("Stimuli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stimulus.
        /// </summary>
        internal static string Stimulus {
            get {
                return ResourceManager.GetString("Stimulus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stomach decompression.
        /// </summary>
        internal static string Stomach_decompression {
            get {
                return ResourceManager.GetString("Stomach decompression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stomach distention.
        /// </summary>
        internal static string Stomach_distention {
            get {
                return ResourceManager.GetString("Stomach distention", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stomach distention disabled.
        /// </summary>
        internal static string Stomach_distention_disabled {
            get {
                return ResourceManager.GetString("Stomach distention disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stomach distention enabled.
        /// </summary>
        internal static string Stomach_distention_enabled {
            get {
                return ResourceManager.GetString("Stomach distention enabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stomach distention released.
        /// </summary>
        internal static string Stomach_distention_released {
            get {
                return ResourceManager.GetString("Stomach distention released", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StomachDistension.
        /// </summary>
        internal static string StomachDistension {
            get {
                return ResourceManager.GetString("StomachDistension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        internal static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop lower bleeding.
        /// </summary>
        internal static string Stop_lower_bleeding {
            get {
                return ResourceManager.GetString("Stop lower bleeding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop upper bleeding.
        /// </summary>
        internal static string Stop_upper_bleeding {
            get {
                return ResourceManager.GetString("Stop upper bleeding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StopLowerBleedingDirectPressure.
        /// </summary>
        internal static string StopLowerBleedingDirectPressure {
            get {
                return ResourceManager.GetString("StopLowerBleedingDirectPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StopLowerBleedingDressing.
        /// </summary>
        internal static string StopLowerBleedingDressing {
            get {
                return ResourceManager.GetString("StopLowerBleedingDressing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StopLowerBleedingPliers.
        /// </summary>
        internal static string StopLowerBleedingPliers {
            get {
                return ResourceManager.GetString("StopLowerBleedingPliers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StopLowerBleedingTourniquet.
        /// </summary>
        internal static string StopLowerBleedingTourniquet {
            get {
                return ResourceManager.GetString("StopLowerBleedingTourniquet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StopUpperBleedingDirectPressure.
        /// </summary>
        internal static string StopUpperBleedingDirectPressure {
            get {
                return ResourceManager.GetString("StopUpperBleedingDirectPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StopUpperBleedingDressing.
        /// </summary>
        internal static string StopUpperBleedingDressing {
            get {
                return ResourceManager.GetString("StopUpperBleedingDressing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StopUpperBleedingPliers.
        /// </summary>
        internal static string StopUpperBleedingPliers {
            get {
                return ResourceManager.GetString("StopUpperBleedingPliers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StopUpperBleedingTourniquet.
        /// </summary>
        internal static string StopUpperBleedingTourniquet {
            get {
                return ResourceManager.GetString("StopUpperBleedingTourniquet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stridor.
        /// </summary>
        internal static string Stridor {
            get {
                return ResourceManager.GetString("Stridor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Students:.
        /// </summary>
        internal static string Students_ {
            get {
                return ResourceManager.GetString("Students:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Succhinylcholine.
        /// </summary>
        internal static string Succhinylcholine {
            get {
                return ResourceManager.GetString("Succhinylcholine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Succinylcholine 1.5 mg/kg.
        /// </summary>
        internal static string Succinylcholine_1_5_mg_kg {
            get {
                return ResourceManager.GetString("Succinylcholine 1.5 mg/kg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Suction.
        /// </summary>
        internal static string Suction {
            get {
                return ResourceManager.GetString("Suction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Suction device.
        /// </summary>
        internal static string Suction_device {
            get {
                return ResourceManager.GetString("Suction device", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Suction performed.
        /// </summary>
        internal static string Suction_performed {
            get {
                return ResourceManager.GetString("Suction performed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Suctioning is used to clear the airway of the patient.
        /// </summary>
        internal static string Suctioning_is_used_to_clear_the_airway_of_the_patient {
            get {
                return ResourceManager.GetString("Suctioning is used to clear the airway of the patient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary of vital signs:.
        /// </summary>
        internal static string Summary_of_vital_signs_ {
            get {
                return ResourceManager.GetString("Summary of vital signs:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to supplemental oxygen.
        /// </summary>
        internal static string supplemental_oxygen {
            get {
                return ResourceManager.GetString("supplemental oxygen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supraventricular Tachycardia (SVT).
        /// </summary>
        internal static string Supraventricular_Tachycardia__SVT_ {
            get {
                return ResourceManager.GetString("Supraventricular Tachycardia (SVT)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surgical 1.
        /// </summary>
        internal static string Surgical_1 {
            get {
                return ResourceManager.GetString("Surgical 1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surgical 2.
        /// </summary>
        internal static string Surgical_2 {
            get {
                return ResourceManager.GetString("Surgical 2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surgical 3.
        /// </summary>
        internal static string Surgical_3 {
            get {
                return ResourceManager.GetString("Surgical 3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surgical 4.
        /// </summary>
        internal static string Surgical_4 {
            get {
                return ResourceManager.GetString("Surgical 4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surgical 5.
        /// </summary>
        internal static string Surgical_5 {
            get {
                return ResourceManager.GetString("Surgical 5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surgical cricothyroidotomy.
        /// </summary>
        internal static string Surgical_cricothyroidotomy {
            get {
                return ResourceManager.GetString("Surgical cricothyroidotomy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surgical cricothyrotomy performed.
        /// </summary>
        internal static string Surgical_cricothyrotomy_performed {
            get {
                return ResourceManager.GetString("Surgical cricothyrotomy performed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surgical cricothyrotomy removed.
        /// </summary>
        internal static string Surgical_cricothyrotomy_removed {
            get {
                return ResourceManager.GetString("Surgical cricothyrotomy removed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swap.
        /// </summary>
        internal static string Swap {
            get {
                return ResourceManager.GetString("Swap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Symbol.
        /// </summary>
        internal static string Symbol {
            get {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synergism &amp; Resistance.
        /// </summary>
        internal static string Synergism___Resistance {
            get {
                return ResourceManager.GetString("Synergism & Resistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Syringe.
        /// </summary>
        internal static string Syringe {
            get {
                return ResourceManager.GetString("Syringe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sys.
        /// </summary>
        internal static string Sys {
            get {
                return ResourceManager.GetString("Sys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sys..
        /// </summary>
        internal static string Sys_ {
            get {
                return ResourceManager.GetString("Sys.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sys. High.
        /// </summary>
        internal static string Sys__High {
            get {
                return ResourceManager.GetString("Sys. High", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sys. Low.
        /// </summary>
        internal static string Sys__Low {
            get {
                return ResourceManager.GetString("Sys. Low", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System Pulse.
        /// </summary>
        internal static string System_Pulse {
            get {
                return ResourceManager.GetString("System Pulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Systolic.
        /// </summary>
        internal static string Systolic {
            get {
                return ResourceManager.GetString("Systolic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Systolic arterial pressure.
        /// </summary>
        internal static string Systolic_arterial_pressure {
            get {
                return ResourceManager.GetString("Systolic arterial pressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Systolic Murmur.
        /// </summary>
        internal static string Systolic_Murmur {
            get {
                return ResourceManager.GetString("Systolic Murmur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Systolic pulmonary arterial pressure.
        /// </summary>
        internal static string Systolic_pulmonary_arterial_pressure {
            get {
                return ResourceManager.GetString("Systolic pulmonary arterial pressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T blood alarm off.
        /// </summary>
        internal static string T_blood_alarm_off {
            get {
                return ResourceManager.GetString("T blood alarm off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T blood alarm on.
        /// </summary>
        internal static string T_blood_alarm_on {
            get {
                return ResourceManager.GetString("T blood alarm on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T peri alarm off.
        /// </summary>
        internal static string T_peri_alarm_off {
            get {
                return ResourceManager.GetString("T peri alarm off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T peri alarm on.
        /// </summary>
        internal static string T_peri_alarm_on {
            get {
                return ResourceManager.GetString("T peri alarm on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T peri off.
        /// </summary>
        internal static string T_peri_off {
            get {
                return ResourceManager.GetString("T peri off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T peri on.
        /// </summary>
        internal static string T_peri_on {
            get {
                return ResourceManager.GetString("T peri on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tablet size 1.
        /// </summary>
        internal static string Tablet_size_1 {
            get {
                return ResourceManager.GetString("Tablet size 1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tablet size 2.
        /// </summary>
        internal static string Tablet_size_2 {
            get {
                return ResourceManager.GetString("Tablet size 2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TACHY (Pulse).
        /// </summary>
        internal static string TACHY__Pulse_ {
            get {
                return ResourceManager.GetString("TACHY (Pulse)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tapped and shouted.
        /// </summary>
        internal static string Tapped_and_shouted {
            get {
                return ResourceManager.GetString("Tapped and shouted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tblood.
        /// </summary>
        internal static string Tblood {
            get {
                return ResourceManager.GetString("Tblood", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tblood: .
        /// </summary>
        internal static string Tblood__ {
            get {
                return ResourceManager.GetString("Tblood: ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tblood Alarm On.
        /// </summary>
        internal static string Tblood_Alarm_On {
            get {
                return ResourceManager.GetString("Tblood Alarm On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tblood Lower Limit.
        /// </summary>
        internal static string Tblood_Lower_Limit {
            get {
                return ResourceManager.GetString("Tblood Lower Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tblood On.
        /// </summary>
        internal static string Tblood_On {
            get {
                return ResourceManager.GetString("Tblood On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tblood Upper imit.
        /// </summary>
        internal static string Tblood_Upper_imit {
            get {
                return ResourceManager.GetString("Tblood Upper imit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature.
        /// </summary>
        internal static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature measurement.
        /// </summary>
        internal static string Temperature_measurement {
            get {
                return ResourceManager.GetString("Temperature measurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terry Walsh.
        /// </summary>
        internal static string Terry_Walsh {
            get {
                return ResourceManager.GetString("Terry Walsh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terry Walsh is a 72-year-old male who comes to the emergency department with chest pain and palpitations that started when he was washing his car. After 30 minutes, the chest pain has still not disappeared despite administration of nitroglycerine, and his wife therefore drives him to the emergency department..
        /// </summary>
        internal static string Terry_Walsh_is_a_72_year_old_male_who_comes_to_the_emergency_department_with_chest_pain_and_palpitations_that_started_when_he_was_washing_his_car__After_30_minutes__the_chest_pain_has_still_not_disappeared_despite_administration_of_nitroglycerine__and_his_wife_therefore_drives_him_to_the_emergency_department_ {
            get {
                return ResourceManager.GetString("Terry Walsh is a 72-year-old male who comes to the emergency department with ch" +
                        "est pain and palpitations that started when he was washing his car. After 30 mi" +
                        "nutes, the chest pain has still not disappeared despite administration of nitro" +
                        "glycerine, and his wife therefore drives him to the emergency department.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The combitube is a double-lumen tube that may be inserted without the use of a laryngoscope. It is used for emergency intubation and difficult airways.
        /// </summary>
        internal static string The_combitube_is_a_double_lumen_tube_that_may_be_inserted_without_the_use_of_a_laryngoscope__It_is_used_for_emergency_intubation_and_difficult_airways {
            get {
                return ResourceManager.GetString("The combitube is a double-lumen tube that may be inserted without the use of a l" +
                        "aryngoscope. It is used for emergency intubation and difficult airways", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The computer that the web camera is connected to.
        /// </summary>
        internal static string The_computer_that_the_web_camera_is_connected_to {
            get {
                return ResourceManager.GetString("The computer that the web camera is connected to", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The debriefing focuses on basic skills for managing airway, breathing and circulation.
        /// </summary>
        internal static string The_debriefing_focuses_on_basic_skills_for_managing_airway__breathing_and_circulation {
            get {
                return ResourceManager.GetString("The debriefing focuses on basic skills for managing airway, breathing and circul" +
                        "ation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The debriefing focuses on vital signs, such as breathing, pulse and blood pressure.
        /// </summary>
        internal static string The_debriefing_focuses_on_vital_signs__such_as_breathing__pulse_and_blood_pressure {
            get {
                return ResourceManager.GetString("The debriefing focuses on vital signs, such as breathing, pulse and blood pressu" +
                        "re", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The default dose.
        /// </summary>
        internal static string The_default_dose {
            get {
                return ResourceManager.GetString("The default dose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The defibrillator automatically analyzes the electrical activity of the heart (ECG) and determines if the rhythm is &apos;shockable&apos; or &apos;non-shockable&apos;. Follow the voice prompts given by the defibrillator, these are the same as the actual machine.
        /// </summary>
        internal static string The_defibrillator_automatically_analyzes_the_electrical_activity_of_the_heart__ECG__and_determines_if_the_rhythm_is__shockable__or__non_shockable___Follow_the_voice_prompts_given_by_the_defibrillator__these_are_the_same_as_the_actual_machine {
            get {
                return ResourceManager.GetString("The defibrillator automatically analyzes the electrical activity of the heart (" +
                        "ECG) and determines if the rhythm is \'shockable\' or \'non-shockable\'. Follow the" +
                        " voice prompts given by the defibrillator, these are the same as the actual mach" +
                        "ine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The defibrillator can be used in the automatic mode or in a manual setting. Select the energy levels for the first three shocks. These energy levels will be used when the defibrillator is in the automatic mode. They will also be used in the debriefing as the &apos;correct&apos; protocol when the manual mode is used.
        /// </summary>
        internal static string The_defibrillator_can_be_used_in_the_automatic_mode_or_in_a_manual_setting__Select_the_energy_levels_for_the_first_three_shocks__These_energy_levels_will_be_used_when_the_defibrillator_is_in_the_automatic_mode__They_will_also_be_used_in_the_debriefing_as_the__correct__protocol_when_the_manual_mode_is_used {
            get {
                return ResourceManager.GetString("The defibrillator can be used in the automatic mode or in a manual setting. Sele" +
                        "ct the energy levels for the first three shocks. These energy levels will be us" +
                        "ed when the defibrillator is in the automatic mode. They will also be used in t" +
                        "he debriefing as the \'correct\' protocol when the manual mode is used", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The first port for monitor client. The client allocates two ports.
        /// </summary>
        internal static string The_first_port_for_monitor_client__The_client_allocates_two_ports {
            get {
                return ResourceManager.GetString("The first port for monitor client. The client allocates two ports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The IP address of the video server. You must put in a valid IP address of the format X.Y.Y.Y where X is a number from from 1 to 255, and Y are numbers from 0-255..
        /// </summary>
        internal static string The_IP_address_of_the_video_server__You_must_put_in_a_valid_IP_address_of_the_format_X_Y_Y_Y_where_X_is_a_number_from_from_1_to_255__and_Y_are_numbers_from_0_255_ {
            get {
                return ResourceManager.GetString("The IP address of the video server. You must put in a valid IP address of the fo" +
                        "rmat X.Y.Y.Y where X is a number from from 1 to 255, and Y are numbers from 0-25" +
                        "5.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The LMA-Fastrach(TM) is an advanced laryngeal mask airway that can be used on its own or serve as an intubating tool.
        /// </summary>
        internal static string The_LMA_Fastrach_TM__is_an_advanced_laryngeal_mask_airway_that_can_be_used_on_its_own_or_serve_as_an_intubating_tool {
            get {
                return ResourceManager.GetString("The LMA-Fastrach(TM) is an advanced laryngeal mask airway that can be used on its" +
                        " own or serve as an intubating tool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The name used in the program.
        /// </summary>
        internal static string The_name_used_in_the_program {
            get {
                return ResourceManager.GetString("The name used in the program", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The peak flow is measured by asking the patient to blow into the peak flow meter..
        /// </summary>
        internal static string The_peak_flow_is_measured_by_asking_the_patient_to_blow_into_the_peak_flow_meter_ {
            get {
                return ResourceManager.GetString("The peak flow is measured by asking the patient to blow into the peak flow meter" +
                        ".", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The RFID for this administration type.
        /// </summary>
        internal static string The_RFID_for_this_administration_type {
            get {
                return ResourceManager.GetString("The RFID for this administration type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The temperature will be measured in the ear..
        /// </summary>
        internal static string The_temperature_will_be_measured_in_the_ear_ {
            get {
                return ResourceManager.GetString("The temperature will be measured in the ear.", resourceCulture);
            }
        }
    }
}

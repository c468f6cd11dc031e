namespace SapsCommonResources {
    internal partial class ServerStringTranslations {
        
        internal static string Set_the_color_of_the_awRR_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the awRR parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_cardiac_output_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the cardiac output parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_central_venous_pressure_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the central venous pressure parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_CO2_parameters_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the CO2 parameters on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_DES_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the DES parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_ENF_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the ENF parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_HAL_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the HAL parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_heart_rate_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the heart rate parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_Intra_Cranial_Pressure_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the Intra Cranial Pressure parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_ISO_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the ISO parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_N2O_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the N2O parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_non_invasive_blood_pressure_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the non-invasive blood pressure parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_O2_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the O2 parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_pH_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the pH parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_PTC_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the PTC parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_pulmonary_artery_pressure_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the pulmonary artery pressure parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_SEV_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the SEV parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_SpO2_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the SpO2 parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_Tblood_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the Tblood parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_TOF_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the TOF parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_color_of_the_Tperi_parameter_on_the_patient_monitor_ {
            get {
                return ResourceManager.GetString("Set the color of the Tperi parameter on the patient monitor.", resourceCulture);
            }
        }
        
        internal static string Set_the_cut_off_limit_for_SpO2_curve_ {
            get {
                return ResourceManager.GetString("Set the cut off limit for SpO2 curve.", resourceCulture);
            }
        }
        
        internal static string Set_the_default_alarm_volume_for_the_Patient_Monitor__The_volume_must_be_between_0__silent__and_9__max_volume__ {
            get {
                return ResourceManager.GetString("Set the default alarm volume for the Patient Monitor. The volume must be between 0 (sil" +
                        "ent) and 9 (max volume).", resourceCulture);
            }
        }
        
        internal static string Set_the_default_QRS_beep_sound_level_for_the_Patient_Monitor__The_volume_must_be_between_0__silent__and_9__max_volume__ {
            get {
                return ResourceManager.GetString("Set the default QRS beep sound level for the Patient Monitor. The volume must be betwee" +
                        "n 0 (silent) and 9 (max volume).", resourceCulture);
            }
        }
        
        internal static string Set_the_default_setup_for_the_instructor_s_monitor {
            get {
                return ResourceManager.GetString("Set the default setup for the instructor\'s monitor", resourceCulture);
            }
        }
        
        internal static string Set_the_default_setup_for_the_Patient_monitor {
            get {
                return ResourceManager.GetString("Set the default setup for the Patient monitor", resourceCulture);
            }
        }
        
        internal static string Set_the_desaturation_SpO2_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the desaturation SpO2 alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_desaturation_SpO2_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the desaturation SpO2 alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_desaturation_SpO2_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the desaturation SpO2 alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_desaturation_SpO2_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the desaturation SpO2 alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_AGT_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower AGT alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_AGT_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower AGT alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_AGT_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower AGT alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_AGT_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower AGT alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_awRR_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower awRR alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_awRR_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower awRR alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_awRR_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower awRR alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_awRR_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower awRR alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_DES_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower DES alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_DES_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower DES alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_DES_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower DES alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_DES_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower DES alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_diastolic_Arterial_BP_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower diastolic Arterial BP alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_diastolic_Arterial_BP_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower diastolic Arterial BP alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_diastolic_Arterial_BP_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower diastolic Arterial BP alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_diastolic_Arterial_BP_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower diastolic Arterial BP alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_diastolic_non_invasive_BP_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower diastolic non-invasive BP alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_diastolic_non_invasive_BP_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower diastolic non-invasive BP alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_diastolic_non_invasive_BP_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower diastolic non-invasive BP alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_diastolic_non_invasive_BP_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower diastolic non-invasive BP alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_diastolic_pulmonary_artery_pressure_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower diastolic pulmonary artery pressure alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_diastolic_pulmonary_artery_pressure_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower diastolic pulmonary artery pressure alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_diastolic_pulmonary_artery_pressure_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower diastolic pulmonary artery pressure alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_diastolic_pulmonary_artery_pressure_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower diastolic pulmonary artery pressure alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_ENF_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower ENF alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_ENF_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower ENF alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_ENF_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower ENF alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_ENF_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower ENF alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_etCO2_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower etCO2 alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_etCO2_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower etCO2 alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_etCO2_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower etCO2 alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_etCO2_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower etCO2 alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_HAL_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower HAL alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_HAL_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower HAL alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_HAL_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower HAL alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_HAL_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower HAL alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_heart_rate_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower heart rate alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_heart_rate_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower heart rate alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_heart_rate_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower heart rate alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_heart_rate_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower heart rate alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_imCO2_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower imCO2 alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_imCO2_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower imCO2 alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_inO2_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower inO2 alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_inO2_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower inO2 alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_inO2_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower inO2 alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_inO2_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower inO2 alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_ISO_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower ISO alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_ISO_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower ISO alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_ISO_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower ISO alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_ISO_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower ISO alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_Arterial_BP_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean Arterial BP alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_Arterial_BP_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean Arterial BP alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_Arterial_BP_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean Arterial BP alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_Arterial_BP_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean Arterial BP alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_central_venous_pressure_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean central venous pressure alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_central_venous_pressure_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean central venous pressure alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_central_venous_pressure_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean central venous pressure alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_central_venous_pressure_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean central venous pressure alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_ICP_alarm_limit_for_adult_patient__cmH2O__ {
            get {
                return ResourceManager.GetString("Set the lower mean ICP alarm limit for adult patient (cmH2O).", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_ICP_alarm_limit_for_adult_patient__mmHg__ {
            get {
                return ResourceManager.GetString("Set the lower mean ICP alarm limit for adult patient (mmHg).", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_ICP_alarm_limit_for_child_patient__cmH2O__ {
            get {
                return ResourceManager.GetString("Set the lower mean ICP alarm limit for child patient (cmH2O).", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_ICP_alarm_limit_for_child_patient__mmHg__ {
            get {
                return ResourceManager.GetString("Set the lower mean ICP alarm limit for child patient (mmHg).", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_ICP_alarm_limit_for_infant_patient__cmH2O__ {
            get {
                return ResourceManager.GetString("Set the lower mean ICP alarm limit for infant patient (cmH2O).", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_ICP_alarm_limit_for_infant_patient__mmHg__ {
            get {
                return ResourceManager.GetString("Set the lower mean ICP alarm limit for infant patient (mmHg).", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_ICP_alarm_limit_for_newborn_patient__cmH2O__ {
            get {
                return ResourceManager.GetString("Set the lower mean ICP alarm limit for newborn patient (cmH2O).", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_ICP_alarm_limit_for_newborn_patient__mmHg__ {
            get {
                return ResourceManager.GetString("Set the lower mean ICP alarm limit for newborn patient (mmHg).", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_non_invasive_BP_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean non-invasive BP alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_non_invasive_BP_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean non-invasive BP alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_non_invasive_BP_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean non-invasive BP alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_non_invasive_BP_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean non-invasive BP alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_pulmonary_artery_pressure_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean pulmonary artery pressure alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_pulmonary_artery_pressure_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean pulmonary artery pressure alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_pulmonary_artery_pressure_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean pulmonary artery pressure alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_mean_pulmonary_artery_pressure_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower mean pulmonary artery pressure alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_pH_alarm_limit_ {
            get {
                return ResourceManager.GetString("Set the lower pH alarm limit.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_pH_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower pH alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_pH_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower pH alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_pH_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower pH alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_pH_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower pH alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_pulse_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower pulse alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_pulse_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower pulse alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_pulse_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower pulse alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_pulse_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower pulse alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_SEV_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower SEV alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_SEV_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower SEV alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_SEV_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower SEV alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_SEV_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower SEV alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_SpO2_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower SpO2 alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_SpO2_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower SpO2 alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_SpO2_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower SpO2 alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_SpO2_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower SpO2 alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_systolic_Arterial_BP_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower systolic Arterial BP alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_systolic_Arterial_BP_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower systolic Arterial BP alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_systolic_Arterial_BP_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower systolic Arterial BP alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_systolic_Arterial_BP_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower systolic Arterial BP alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_systolic_non_invasive_BP_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower systolic non-invasive BP alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_systolic_non_invasive_BP_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower systolic non-invasive BP alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_systolic_non_invasive_BP_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower systolic non-invasive BP alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_systolic_non_invasive_BP_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower systolic non-invasive BP alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_systolic_pulmonary_artery_pressure_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower systolic pulmonary artery pressure alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_systolic_pulmonary_artery_pressure_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower systolic pulmonary artery pressure alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_systolic_pulmonary_artery_pressure_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower systolic pulmonary artery pressure alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_systolic_pulmonary_artery_pressure_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower systolic pulmonary artery pressure alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_Tblood_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower Tblood alarm limit for adult patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_Tblood_alarm_limit_for_infant_patients_ {
            get {
                return ResourceManager.GetString("Set the lower Tblood alarm limit for infant patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_Tblood_alarm_limit_for_juvenile_patients_ {
            get {
                return ResourceManager.GetString("Set the lower Tblood alarm limit for juvenile patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_Tblood_alarm_limit_for_neonate_patients_ {
            get {
                return ResourceManager.GetString("Set the lower Tblood alarm limit for neonate patients.", resourceCulture);
            }
        }
        
        internal static string Set_the_lower_Tperi_alarm_limit_for_adult_patients_ {
            get {
                return ResourceManager.GetString("Set the lower Tperi alarm limit for adult patients.", resourceCulture);
            }
        }
    }
}

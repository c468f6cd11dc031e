namespace SapsCommonResources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class ServerStringTranslations {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ServerStringTranslations() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SapsCommonResources.ServerStringTranslations", typeof(ServerStringTranslations).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string __ {
            get {
                return ResourceManager.GetString(" %", resourceCulture);
            }
        }
        
        internal static string ___na____ {
            get {
                return ResourceManager.GetString("---na----", resourceCulture);
            }
        }
        
        internal static string ___neg___ {
            get {
                return ResourceManager.GetString("---neg---", resourceCulture);
            }
        }
        
        internal static string ___pos___ {
            get {
                return ResourceManager.GetString("---pos---", resourceCulture);
            }
        }
        
        internal static string __BP__ {
            get {
                return ResourceManager.GetString(", BP: ", resourceCulture);
            }
        }
        
        internal static string __HR__ {
            get {
                return ResourceManager.GetString(", HR: ", resourceCulture);
            }
        }
        
        internal static string __new_ordered_ {
            get {
                return ResourceManager.GetString(" (new ordered)", resourceCulture);
            }
        }
        
        internal static string __SpO2__ {
            get {
                return ResourceManager.GetString(", SpO2: ", resourceCulture);
            }
        }
        
        internal static string _1_min {
            get {
                return ResourceManager.GetString("1 min", resourceCulture);
            }
        }
        
        internal static string _10 {
            get {
                return ResourceManager.GetString("10", resourceCulture);
            }
        }
        
        internal static string _10_min {
            get {
                return ResourceManager.GetString("10 min", resourceCulture);
            }
        }
        
        internal static string _100 {
            get {
                return ResourceManager.GetString("100", resourceCulture);
            }
        }
        
        internal static string _102_0 {
            get {
                return ResourceManager.GetString("102.0", resourceCulture);
            }
        }
        
        internal static string _10A_Core___Liver_Cirrhosis__Patient_family_teaching {
            get {
                return ResourceManager.GetString("10A Core - Liver Cirrhosis, Patient-family teaching", resourceCulture);
            }
        }
        
        internal static string _10B_Complex___Liver_Cirrhosis__End_Stage_Disease {
            get {
                return ResourceManager.GetString("10B Complex - Liver Cirrhosis, End Stage Disease", resourceCulture);
            }
        }
        
        internal static string _12_5_mm_sec {
            get {
                return ResourceManager.GetString("12.5 mm/sec", resourceCulture);
            }
        }
        
        internal static string _12_lead_ECG_attached {
            get {
                return ResourceManager.GetString("12-lead ECG attached", resourceCulture);
            }
        }
        
        internal static string _12_lead_ECG_monitor_update {
            get {
                return ResourceManager.GetString("12 lead ECG monitor update", resourceCulture);
            }
        }
        
        internal static string _12_lead_ECG_removed {
            get {
                return ResourceManager.GetString("12-lead ECG removed", resourceCulture);
            }
        }
        
        internal static string _12_leadECGTwoLine {
            get {
                return ResourceManager.GetString("12-leadECGTwoLine", resourceCulture);
            }
        }
        
        internal static string _127_0_0_1 {
            get {
                return ResourceManager.GetString("127.0.0.1", resourceCulture);
            }
        }
        
        internal static string _15_min {
            get {
                return ResourceManager.GetString("15 min", resourceCulture);
            }
        }
        
        internal static string _15_sec {
            get {
                return ResourceManager.GetString("15 sec", resourceCulture);
            }
        }
        
        internal static string _160 {
            get {
                return ResourceManager.GetString("160", resourceCulture);
            }
        }
        
        internal static string _1A_Core___Spinal_Cord_Injury__Skin_Integrity {
            get {
                return ResourceManager.GetString("1A Core - Spinal Cord Injury, Skin Integrity", resourceCulture);
            }
        }
        
        internal static string _1B_Complex___Spinal_Cord_Injury__Autonomic_Dysreflexia {
            get {
                return ResourceManager.GetString("1B Complex - Spinal Cord Injury, Autonomic Dysreflexia", resourceCulture);
            }
        }
        
        internal static string _1st_shock__J_ {
            get {
                return ResourceManager.GetString("1st shock (J)", resourceCulture);
            }
        }
        
        internal static string _2_min {
            get {
                return ResourceManager.GetString("2 min", resourceCulture);
            }
        }
        
        internal static string _20_min {
            get {
                return ResourceManager.GetString("20 min", resourceCulture);
            }
        }
        
        internal static string _25_mm_sec {
            get {
                return ResourceManager.GetString("25 mm/sec", resourceCulture);
            }
        }
        
        internal static string _2A_Core___Cerebral_Vascular_Accident__Aspiration {
            get {
                return ResourceManager.GetString("2A Core - Cerebral Vascular Accident, Aspiration", resourceCulture);
            }
        }
        
        internal static string _2B_Complex___Cerebral_Vascular_Accident__Ischemic_Stroke {
            get {
                return ResourceManager.GetString("2B Complex - Cerebral Vascular Accident, Ischemic Stroke", resourceCulture);
            }
        }
        
        internal static string _2nd_shock__J_ {
            get {
                return ResourceManager.GetString("2nd shock (J)", resourceCulture);
            }
        }
        
        internal static string _3_lead_ECG {
            get {
                return ResourceManager.GetString("3-lead ECG", resourceCulture);
            }
        }
        
        internal static string _3_lead_ECG_attached {
            get {
                return ResourceManager.GetString("3-lead ECG attached", resourceCulture);
            }
        }
        
        internal static string _3_lead_ECG_removed {
            get {
                return ResourceManager.GetString("3-lead ECG removed", resourceCulture);
            }
        }
        
        internal static string _3_min {
            get {
                return ResourceManager.GetString("3 min", resourceCulture);
            }
        }
        
        internal static string _31_0 {
            get {
                return ResourceManager.GetString("31.0", resourceCulture);
            }
        }
        
        internal static string _34_0 {
            get {
                return ResourceManager.GetString("34.0", resourceCulture);
            }
        }
        
        internal static string _36_0 {
            get {
                return ResourceManager.GetString("36.0", resourceCulture);
            }
        }
        
        internal static string _39_0 {
            get {
                return ResourceManager.GetString("39.0", resourceCulture);
            }
        }
        
        internal static string _3A_Core___AICD__Malfunction {
            get {
                return ResourceManager.GetString("3A Core - AICD, Malfunction", resourceCulture);
            }
        }
        
        internal static string _3B_Complex___AICD__Firing {
            get {
                return ResourceManager.GetString("3B Complex - AICD, Firing", resourceCulture);
            }
        }
        
        internal static string _3rd_shock__J_ {
            get {
                return ResourceManager.GetString("3rd shock (J)", resourceCulture);
            }
        }
        
        internal static string _4_min {
            get {
                return ResourceManager.GetString("4 min", resourceCulture);
            }
        }
        
        internal static string _4A_Core___Congestive_Heart_Failure__Medication_Management {
            get {
                return ResourceManager.GetString("4A Core - Congestive Heart Failure, Medication Management", resourceCulture);
            }
        }
        
        internal static string _4B_Complex___Congestive_Heart_Failure__Overload {
            get {
                return ResourceManager.GetString("4B Complex - Congestive Heart Failure, Overload", resourceCulture);
            }
        }
        
        internal static string _5_min {
            get {
                return ResourceManager.GetString("5 min", resourceCulture);
            }
        }
        
        internal static string _50___60_Hz {
            get {
                return ResourceManager.GetString("50 / 60 Hz", resourceCulture);
            }
        }
        
        internal static string _50_60Hz_artifacts {
            get {
                return ResourceManager.GetString("50/60Hz artifacts", resourceCulture);
            }
        }
        
        internal static string _50_mm_sec {
            get {
                return ResourceManager.GetString("50 mm/sec", resourceCulture);
            }
        }
        
        internal static string _50Hz_noise {
            get {
                return ResourceManager.GetString("50Hz noise", resourceCulture);
            }
        }
        
        internal static string _5A_Core___Sickle_Cell_Anemia__Mild_Acute_Exacerbation {
            get {
                return ResourceManager.GetString("5A Core - Sickle Cell Anemia, Mild Acute Exacerbation", resourceCulture);
            }
        }
        
        internal static string _5B_Complex___Sickle_Cell_Anemia__Acute_Chest_Syndrome {
            get {
                return ResourceManager.GetString("5B Complex - Sickle Cell Anemia, Acute Chest Syndrome", resourceCulture);
            }
        }
        
        internal static string _5wave {
            get {
                return ResourceManager.GetString("5wave", resourceCulture);
            }
        }
        
        internal static string _6_25_mm_sec {
            get {
                return ResourceManager.GetString("6.25 mm/sec", resourceCulture);
            }
        }
        
        internal static string _6_min {
            get {
                return ResourceManager.GetString("6 min", resourceCulture);
            }
        }
        
        internal static string _6A_Core___Altered_Renal_Function__Pain_Management {
            get {
                return ResourceManager.GetString("6A Core - Altered Renal Function, Pain Management", resourceCulture);
            }
        }
        
        internal static string _6B_Complex___Altered_Renal_Function__Acute_Kidney_Injury__ {
            get {
                return ResourceManager.GetString("6B Complex - Altered Renal Function, Acute Kidney Injury  ", resourceCulture);
            }
        }
        
        internal static string _7_35 {
            get {
                return ResourceManager.GetString("7.35", resourceCulture);
            }
        }
        
        internal static string _7_45 {
            get {
                return ResourceManager.GetString("7.45", resourceCulture);
            }
        }
        
        internal static string _70 {
            get {
                return ResourceManager.GetString("70", resourceCulture);
            }
        }
        
        internal static string _7A_Core___Gastrointestinal_Bleeding__Assessment_and_patient_teaching {
            get {
                return ResourceManager.GetString("7A Core - Gastrointestinal Bleeding, Assessment and patient teaching", resourceCulture);
            }
        }
        
        internal static string _7B_Complex___Gastrointestinal_Bleeding__Ethical_considerations {
            get {
                return ResourceManager.GetString("7B Complex - Gastrointestinal Bleeding, Ethical considerations", resourceCulture);
            }
        }
        
        internal static string _8_min {
            get {
                return ResourceManager.GetString("8 min", resourceCulture);
            }
        }
        
        internal static string _80 {
            get {
                return ResourceManager.GetString("80", resourceCulture);
            }
        }
        
        internal static string _8A_Core___Pancreatitis__Assessment_and_Symptom_Management {
            get {
                return ResourceManager.GetString("8A Core - Pancreatitis, Assessment and Symptom Management", resourceCulture);
            }
        }
        
        internal static string _8B_Complex___Pancreatitis__Hemodynamic_and_Respiratory_Instability {
            get {
                return ResourceManager.GetString("8B Complex - Pancreatitis, Hemodynamic and Respiratory Instability", resourceCulture);
            }
        }
        
        internal static string _90 {
            get {
                return ResourceManager.GetString("90", resourceCulture);
            }
        }
        
        internal static string _92_0 {
            get {
                return ResourceManager.GetString("92.0", resourceCulture);
            }
        }
        
        internal static string _9A_Core___Hip_Fracture__Impaired_Mobility {
            get {
                return ResourceManager.GetString("9A Core - Hip Fracture, Impaired Mobility", resourceCulture);
            }
        }
        
        internal static string _9B_Complex___Hip_Fracture__Altered_Mental_Status {
            get {
                return ResourceManager.GetString("9B Complex - Hip Fracture, Altered Mental Status", resourceCulture);
            }
        }
        
        internal static string _About {
            get {
                return ResourceManager.GetString("&About", resourceCulture);
            }
        }
        
        internal static string _Agonal_ {
            get {
                return ResourceManager.GetString("(Agonal)", resourceCulture);
            }
        }
        
        internal static string _at_ {
            get {
                return ResourceManager.GetString(" at ", resourceCulture);
            }
        }
        
        internal static string _cmH2O {
            get {
                return ResourceManager.GetString(" cmH2O", resourceCulture);
            }
        }
        
        internal static string _current_value__ {
            get {
                return ResourceManager.GetString("(current value):", resourceCulture);
            }
        }
        
        internal static string _d_min {
            get {
                return ResourceManager.GetString("%d min", resourceCulture);
            }
        }
        
        internal static string _d_sec {
            get {
                return ResourceManager.GetString("%d sec", resourceCulture);
            }
        }
        
        internal static string _etO2__ {
            get {
                return ResourceManager.GetString(" etO2: ", resourceCulture);
            }
        }
        
        internal static string _File {
            get {
                return ResourceManager.GetString("&File", resourceCulture);
            }
        }
        
        internal static string _Flat_Line {
            get {
                return ResourceManager.GetString(" Flat Line", resourceCulture);
            }
        }
        
        internal static string _Help {
            get {
                return ResourceManager.GetString("&Help", resourceCulture);
            }
        }
        
        internal static string _in {
            get {
                return ResourceManager.GetString("in", resourceCulture);
            }
        }
        
        internal static string _kPa {
            get {
                return ResourceManager.GetString(" kPa", resourceCulture);
            }
        }
        
        internal static string _min {
            get {
                return ResourceManager.GetString(" min", resourceCulture);
            }
        }
        
        internal static string _mixed_values_ {
            get {
                return ResourceManager.GetString("(mixed values)", resourceCulture);
            }
        }
        
        internal static string _mmHg {
            get {
                return ResourceManager.GetString(" mmHg", resourceCulture);
            }
        }
        
        internal static string _Monitor_Layout_Files_ {
            get {
                return ResourceManager.GetString(" Monitor Layout Files ", resourceCulture);
            }
        }
        
        internal static string _new_value__ {
            get {
                return ResourceManager.GetString("(new value):", resourceCulture);
            }
        }
        
        internal static string _Option {
            get {
                return ResourceManager.GetString("&Option", resourceCulture);
            }
        }
        
        internal static string _P_waves_ {
            get {
                return ResourceManager.GetString("(P-waves)", resourceCulture);
            }
        }
        
        internal static string _peripheralTemperature_temperature_value_C_ {
            get {
                return ResourceManager.GetString("[peripheralTemperature;temperature_value;C]", resourceCulture);
            }
        }
        
        internal static string _r1No_Labs_available_yet_ {
            get {
                return ResourceManager.GetString("#r1No Labs available yet.", resourceCulture);
            }
        }
        
        internal static string _r1No_Medias_available_yet_ {
            get {
                return ResourceManager.GetString("#r1No Medias available yet.", resourceCulture);
            }
        }
        
        internal static string _r1No_Radiologies_available_yet_ {
            get {
                return ResourceManager.GetString("#r1No Radiologies available yet.", resourceCulture);
            }
        }
        
        internal static string _sec {
            get {
                return ResourceManager.GetString(" sec", resourceCulture);
            }
        }
        
        internal static string _temperature_temperature_value_C_ {
            get {
                return ResourceManager.GetString("[temperature;temperature_value;C]", resourceCulture);
            }
        }
        
        internal static string A_mechanical_device_used_to_maintain_patency_of_the_patient_s_airway {
            get {
                return ResourceManager.GetString("A mechanical device used to maintain patency of the patient\'s airway", resourceCulture);
            }
        }
        
        internal static string A_surgical_procedure_giving_rapid_entrance_to_the_airway_by_way_of_an_incision_to_the_cricothyroid_membrane {
            get {
                return ResourceManager.GetString("A surgical procedure giving rapid entrance to the airway by way of an incision to the c" +
                        "ricothyroid membrane", resourceCulture);
            }
        }
        
        internal static string Abdomen {
            get {
                return ResourceManager.GetString("Abdomen", resourceCulture);
            }
        }
        
        internal static string Abdominal_thrust {
            get {
                return ResourceManager.GetString("Abdominal thrust", resourceCulture);
            }
        }
        
        internal static string Abdominal_thrust_performed {
            get {
                return ResourceManager.GetString("Abdominal thrust performed", resourceCulture);
            }
        }
        
        internal static string Abort_attempt {
            get {
                return ResourceManager.GetString("Abort attempt", resourceCulture);
            }
        }
        
        internal static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        internal static string ABP {
            get {
                return ResourceManager.GetString("ABP", resourceCulture);
            }
        }
        
        internal static string ABP_alarm_off {
            get {
                return ResourceManager.GetString("ABP alarm off", resourceCulture);
            }
        }
        
        internal static string ABP_alarm_on {
            get {
                return ResourceManager.GetString("ABP alarm on", resourceCulture);
            }
        }
        
        internal static string ABP_No_Sensor {
            get {
                return ResourceManager.GetString("ABP No Sensor", resourceCulture);
            }
        }
        
        internal static string ABP_sensor_connected {
            get {
                return ResourceManager.GetString("ABP sensor connected", resourceCulture);
            }
        }
        
        internal static string ABP_sensor_disconnected {
            get {
                return ResourceManager.GetString("ABP sensor disconnected", resourceCulture);
            }
        }
        
        internal static string ABP_Wave {
            get {
                return ResourceManager.GetString("ABP Wave", resourceCulture);
            }
        }
        
        internal static string ABP_zero {
            get {
                return ResourceManager.GetString("ABP zero", resourceCulture);
            }
        }
        
        internal static string ABPd {
            get {
                return ResourceManager.GetString("ABPd", resourceCulture);
            }
        }
        
        internal static string ABPm {
            get {
                return ResourceManager.GetString("ABPm", resourceCulture);
            }
        }
        
        internal static string ABPs {
            get {
                return ResourceManager.GetString("ABPs", resourceCulture);
            }
        }
        
        internal static string Absolute__Correct_step_Incorrect_step_Not_Applicable_ {
            get {
                return ResourceManager.GetString("Absolute (Correct step/Incorrect step/Not Applicable)", resourceCulture);
            }
        }
        
        internal static string Absorbed_AGT {
            get {
                return ResourceManager.GetString("Absorbed AGT", resourceCulture);
            }
        }
        
        internal static string Absorbed_N2O {
            get {
                return ResourceManager.GetString("Absorbed N2O", resourceCulture);
            }
        }
        
        internal static string Absorbed_oxygen {
            get {
                return ResourceManager.GetString("Absorbed oxygen", resourceCulture);
            }
        }
        
        internal static string Acute_asthma {
            get {
                return ResourceManager.GetString("Acute asthma", resourceCulture);
            }
        }
        
        internal static string Acute_subdural_hematoma_and_seizure {
            get {
                return ResourceManager.GetString("Acute subdural hematoma and seizure", resourceCulture);
            }
        }
        
        internal static string Add_Edit_Comment_And_Marking {
            get {
                return ResourceManager.GetString("Add/Edit Comment And Marking", resourceCulture);
            }
        }
        
        internal static string Adenosine {
            get {
                return ResourceManager.GetString("Adenosine", resourceCulture);
            }
        }
        
        internal static string Administer_drugs_on_physician_s_order {
            get {
                return ResourceManager.GetString("Administer drugs on physician\'s order", resourceCulture);
            }
        }
        
        internal static string Adult {
            get {
                return ResourceManager.GetString("Adult", resourceCulture);
            }
        }
        
        internal static string Advanced {
            get {
                return ResourceManager.GetString("Advanced", resourceCulture);
            }
        }
        
        internal static string Advanced_medevacs {
            get {
                return ResourceManager.GetString("Advanced medevacs", resourceCulture);
            }
        }
        
        internal static string Adverse_Narcan_reaction {
            get {
                return ResourceManager.GetString("Adverse Narcan reaction", resourceCulture);
            }
        }
        
        internal static string Age_ {
            get {
                return ResourceManager.GetString("Age:", resourceCulture);
            }
        }
        
        internal static string Agent {
            get {
                return ResourceManager.GetString("Agent", resourceCulture);
            }
        }
        
        internal static string agent_Alarm_On {
            get {
                return ResourceManager.GetString("agent Alarm On", resourceCulture);
            }
        }
        
        internal static string agent_Label {
            get {
                return ResourceManager.GetString("agent Label", resourceCulture);
            }
        }
        
        internal static string agent_On {
            get {
                return ResourceManager.GetString("agent On", resourceCulture);
            }
        }
        
        internal static string Agonal {
            get {
                return ResourceManager.GetString("Agonal", resourceCulture);
            }
        }
        
        internal static string AGT {
            get {
                return ResourceManager.GetString("AGT", resourceCulture);
            }
        }
        
        internal static string agt_Lower_Limit {
            get {
                return ResourceManager.GetString("agt Lower Limit", resourceCulture);
            }
        }
        
        internal static string agt_Upper_Limit {
            get {
                return ResourceManager.GetString("agt Upper Limit", resourceCulture);
            }
        }
        
        internal static string Airway {
            get {
                return ResourceManager.GetString("Airway", resourceCulture);
            }
        }
        
        internal static string Airway_Breathing {
            get {
                return ResourceManager.GetString("Airway/Breathing", resourceCulture);
            }
        }
        
        internal static string Airway_handler_start {
            get {
                return ResourceManager.GetString("Airway handler start", resourceCulture);
            }
        }
        
        internal static string Airway_handler_stop {
            get {
                return ResourceManager.GetString("Airway handler stop", resourceCulture);
            }
        }
        
        internal static string Airway_is_open {
            get {
                return ResourceManager.GetString("Airway is open", resourceCulture);
            }
        }
        
        internal static string Airway_obstruction_secondary_to_seizures {
            get {
                return ResourceManager.GetString("Airway obstruction secondary to seizures", resourceCulture);
            }
        }
        
        internal static string Airway_obstruction_secondary_to_seizuring {
            get {
                return ResourceManager.GetString("Airway obstruction secondary to seizuring", resourceCulture);
            }
        }
        
        internal static string Airway_patency_checked {
            get {
                return ResourceManager.GetString("Airway patency checked", resourceCulture);
            }
        }
        
        internal static string Alarm__ {
            get {
                return ResourceManager.GetString("Alarm: ", resourceCulture);
            }
        }
        
        internal static string Alarm_Volume {
            get {
                return ResourceManager.GetString("Alarm Volume", resourceCulture);
            }
        }
        
        internal static string Alarms {
            get {
                return ResourceManager.GetString("Alarms", resourceCulture);
            }
        }
        
        internal static string Alarms_from {
            get {
                return ResourceManager.GetString("Alarms from", resourceCulture);
            }
        }
        
        internal static string ALARMS_PAUSED {
            get {
                return ResourceManager.GetString("ALARMS PAUSED", resourceCulture);
            }
        }
        
        internal static string AlarmVolumeTwoLine {
            get {
                return ResourceManager.GetString("AlarmVolumeTwoLine", resourceCulture);
            }
        }
        
        internal static string Albumin {
            get {
                return ResourceManager.GetString("Albumin", resourceCulture);
            }
        }
        
        internal static string Allows_the_LMA_Fastrach_TM__to_be_used_as_an_intubating_tool {
            get {
                return ResourceManager.GetString("Allows the LMA-Fastrach(TM) to be used as an intubating tool", resourceCulture);
            }
        }
        
        internal static string American_Heart_Association___European_Resuscitation_Council_2005 {
            get {
                return ResourceManager.GetString("American Heart Association / European Resuscitation Council 2005", resourceCulture);
            }
        }
        
        internal static string American_Heart_Association___European_Resuscitation_Council_2010 {
            get {
                return ResourceManager.GetString("American Heart Association / European Resuscitation Council 2010", resourceCulture);
            }
        }
        
        internal static string Amiodarone {
            get {
                return ResourceManager.GetString("Amiodarone", resourceCulture);
            }
        }
        
        internal static string Amplitude {
            get {
                return ResourceManager.GetString("Amplitude", resourceCulture);
            }
        }
        
        internal static string Ampoule_size_1 {
            get {
                return ResourceManager.GetString("Ampoule size 1", resourceCulture);
            }
        }
        
        internal static string Ampoule_size_2 {
            get {
                return ResourceManager.GetString("Ampoule size 2", resourceCulture);
            }
        }
        
        internal static string Analgesics__IV_ {
            get {
                return ResourceManager.GetString("Analgesics (IV)", resourceCulture);
            }
        }
        
        internal static string Anaphylactic_reaction_secondary_to_bee_sting {
            get {
                return ResourceManager.GetString("Anaphylactic reaction secondary to bee sting", resourceCulture);
            }
        }
        
        internal static string Anesthesia_Related_Drugs_and_Agents {
            get {
                return ResourceManager.GetString("Anesthesia Related Drugs and Agents", resourceCulture);
            }
        }
        
        internal static string Angioedema_due_to_food_allergy {
            get {
                return ResourceManager.GetString("Angioedema due to food allergy", resourceCulture);
            }
        }
        
        internal static string Anterior {
            get {
                return ResourceManager.GetString("Anterior", resourceCulture);
            }
        }
        
        internal static string Any_available__CO2_primary__ECG_secondary_ {
            get {
                return ResourceManager.GetString("Any available (CO2 primary, ECG secondary)", resourceCulture);
            }
        }
        
        internal static string Any_available__ECG_primary__CO2_secondary_ {
            get {
                return ResourceManager.GetString("Any available (ECG primary, CO2 secondary)", resourceCulture);
            }
        }
        
        internal static string Aortic_area {
            get {
                return ResourceManager.GetString("Aortic area", resourceCulture);
            }
        }
        
        internal static string Aortic_insufficiency {
            get {
                return ResourceManager.GetString("Aortic insufficiency", resourceCulture);
            }
        }
        
        internal static string Aortic_Stenosis {
            get {
                return ResourceManager.GetString("Aortic Stenosis", resourceCulture);
            }
        }
        
        internal static string APNEA {
            get {
                return ResourceManager.GetString("APNEA", resourceCulture);
            }
        }
        
        internal static string Apnea_alarm_limit__sec_ {
            get {
                return ResourceManager.GetString("Apnea alarm limit (sec)", resourceCulture);
            }
        }
        
        internal static string Apnea_Time {
            get {
                return ResourceManager.GetString("Apnea Time", resourceCulture);
            }
        }
        
        internal static string Applied_cold_saline {
            get {
                return ResourceManager.GetString("Applied cold saline", resourceCulture);
            }
        }
        
        internal static string Applied_warm_saline {
            get {
                return ResourceManager.GetString("Applied warm saline", resourceCulture);
            }
        }
        
        internal static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }
        
        internal static string Arterial_blood_sample {
            get {
                return ResourceManager.GetString("Arterial blood sample", resourceCulture);
            }
        }
        
        internal static string Arterial_blood_sample_taken {
            get {
                return ResourceManager.GetString("Arterial blood sample taken", resourceCulture);
            }
        }
        
        internal static string Arterial_BP {
            get {
                return ResourceManager.GetString("Arterial BP", resourceCulture);
            }
        }
        
        internal static string Arterial_rate {
            get {
                return ResourceManager.GetString("Arterial rate", resourceCulture);
            }
        }
        
        internal static string Artifacts {
            get {
                return ResourceManager.GetString("Artifacts", resourceCulture);
            }
        }
        
        internal static string Artificial_ventilation {
            get {
                return ResourceManager.GetString("Artificial ventilation", resourceCulture);
            }
        }
        
        internal static string Artificial_ventilation_type {
            get {
                return ResourceManager.GetString("Artificial ventilation type", resourceCulture);
            }
        }
        
        internal static string Asked_patient {
            get {
                return ResourceManager.GetString("Asked patient", resourceCulture);
            }
        }
        
        internal static string Asphyxia_secondary_to_CO_poisoning {
            get {
                return ResourceManager.GetString("Asphyxia secondary to CO poisoning", resourceCulture);
            }
        }
        
        internal static string Asphyxiation_secondary_to_CO_poisoning {
            get {
                return ResourceManager.GetString("Asphyxiation secondary to CO poisoning", resourceCulture);
            }
        }
        
        internal static string Asystole {
            get {
                return ResourceManager.GetString("Asystole", resourceCulture);
            }
        }
        
        internal static string Asystole_due_to_hypothermia {
            get {
                return ResourceManager.GetString("Asystole due to hypothermia", resourceCulture);
            }
        }
        
        internal static string Atrial_Fibrillation__AFib_ {
            get {
                return ResourceManager.GetString("Atrial Fibrillation (AFib)", resourceCulture);
            }
        }
        
        internal static string Atrial_Flutter__AF_ {
            get {
                return ResourceManager.GetString("Atrial Flutter (AF)", resourceCulture);
            }
        }
        
        internal static string Atrial_rate {
            get {
                return ResourceManager.GetString("Atrial rate", resourceCulture);
            }
        }
        
        internal static string Atrial_Septal_Defect {
            get {
                return ResourceManager.GetString("Atrial Septal Defect", resourceCulture);
            }
        }
        
        internal static string Atrial_Tachycardia_with_Wandering_Pacem_ {
            get {
                return ResourceManager.GetString("Atrial Tachycardia with Wandering Pacem.", resourceCulture);
            }
        }
        
        internal static string Atropine {
            get {
                return ResourceManager.GetString("Atropine", resourceCulture);
            }
        }
        
        internal static string Atropine_0_4_mg {
            get {
                return ResourceManager.GetString("Atropine 0.4 mg", resourceCulture);
            }
        }
        
        internal static string Attach_ECG_leads {
            get {
                return ResourceManager.GetString("Attach ECG leads", resourceCulture);
            }
        }
        
        internal static string Attach_the_12_lead_ECG_to_the_patient_and_open_the_12_lead_ECG_monitor {
            get {
                return ResourceManager.GetString("Attach the 12-lead ECG to the patient and open the 12-lead ECG monitor", resourceCulture);
            }
        }
        
        internal static string Attached_defibrillator_pads {
            get {
                return ResourceManager.GetString("Attached defibrillator pads", resourceCulture);
            }
        }
        
        internal static string Audio_source {
            get {
                return ResourceManager.GetString("Audio source", resourceCulture);
            }
        }
        
        internal static string Auscultate_abdomen {
            get {
                return ResourceManager.GetString("Auscultate abdomen", resourceCulture);
            }
        }
        
        internal static string Auscultate_carotids {
            get {
                return ResourceManager.GetString("Auscultate carotids", resourceCulture);
            }
        }
        
        internal static string Auscultate_heart {
            get {
                return ResourceManager.GetString("Auscultate heart", resourceCulture);
            }
        }
        
        internal static string Auscultate_lungs {
            get {
                return ResourceManager.GetString("Auscultate lungs", resourceCulture);
            }
        }
        
        internal static string Auscultated_abdomen {
            get {
                return ResourceManager.GetString("Auscultated abdomen", resourceCulture);
            }
        }
        
        internal static string Auscultated_heart {
            get {
                return ResourceManager.GetString("Auscultated heart", resourceCulture);
            }
        }
        
        internal static string Auscultated_lungs {
            get {
                return ResourceManager.GetString("Auscultated lungs", resourceCulture);
            }
        }
        
        internal static string Auscultation {
            get {
                return ResourceManager.GetString("Auscultation", resourceCulture);
            }
        }
        
        internal static string Auscultation___percussion {
            get {
                return ResourceManager.GetString("Auscultation & percussion", resourceCulture);
            }
        }
        
        internal static string Auscultation_gap_disabled {
            get {
                return ResourceManager.GetString("Auscultation gap disabled", resourceCulture);
            }
        }
        
        internal static string Auscultation_gap_enabled {
            get {
                return ResourceManager.GetString("Auscultation gap enabled", resourceCulture);
            }
        }
        
        internal static string Auscultation_sound_presets {
            get {
                return ResourceManager.GetString("Auscultation sound presets", resourceCulture);
            }
        }
        
        internal static string Auscultation_sounds {
            get {
                return ResourceManager.GetString("Auscultation sounds", resourceCulture);
            }
        }
        
        internal static string Auscultatory {
            get {
                return ResourceManager.GetString("Auscultatory", resourceCulture);
            }
        }
        
        internal static string Austin_Flint_Murmur {
            get {
                return ResourceManager.GetString("Austin Flint Murmur", resourceCulture);
            }
        }
        
        internal static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        internal static string Auto___Manual {
            get {
                return ResourceManager.GetString("Auto / Manual", resourceCulture);
            }
        }
        
        internal static string Auto__d_min {
            get {
                return ResourceManager.GetString("Auto %d min", resourceCulture);
            }
        }
    }
}

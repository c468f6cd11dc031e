namespace SapsCommonResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class ServerStringTranslations {
        
        /// <summary>
        ///   Looks up a localized string similar to Needle decompression on left side performed.
        /// </summary>
        internal static string Needle_decompression_on_left_side_performed {
            get {
                return ResourceManager.GetString("Needle decompression on left side performed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Needle decompression on left side removed.
        /// </summary>
        internal static string Needle_decompression_on_left_side_removed {
            get {
                return ResourceManager.GetString("Needle decompression on left side removed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Needle decompression on right side performed.
        /// </summary>
        internal static string Needle_decompression_on_right_side_performed {
            get {
                return ResourceManager.GetString("Needle decompression on right side performed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Needle decompression on right side removed.
        /// </summary>
        internal static string Needle_decompression_on_right_side_removed {
            get {
                return ResourceManager.GetString("Needle decompression on right side removed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Needle decompression right side.
        /// </summary>
        internal static string Needle_decompression_right_side {
            get {
                return ResourceManager.GetString("Needle decompression right side", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neostigmine.
        /// </summary>
        internal static string Neostigmine {
            get {
                return ResourceManager.GetString("Neostigmine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        internal static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nitroglycerine.
        /// </summary>
        internal static string Nitroglycerine {
            get {
                return ResourceManager.GetString("Nitroglycerine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nitroprusside.
        /// </summary>
        internal static string Nitroprusside {
            get {
                return ResourceManager.GetString("Nitroprusside", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 1 - Medical 1.
        /// </summary>
        internal static string PELVOVIO_Vol_1___Medical_1 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 1 - Medical 1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 1 - Medical 2.
        /// </summary>
        internal static string PELVOVIO_Vol_1___Medical_2 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 1 - Medical 2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 1 - Medical 3.
        /// </summary>
        internal static string PELVOVIO_Vol_1___Medical_3 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 1 - Medical 3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 1 - Medical 4.
        /// </summary>
        internal static string PELVOVIO_Vol_1___Medical_4 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 1 - Medical 4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 1 - Medical 5.
        /// </summary>
        internal static string PELVOVIO_Vol_1___Medical_5 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 1 - Medical 5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 1 - Surgical 1.
        /// </summary>
        internal static string PELVOVIO_Vol_1___Surgical_1 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 1 - Surgical 1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 1 - Surgical 2.
        /// </summary>
        internal static string PELVOVIO_Vol_1___Surgical_2 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 1 - Surgical 2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 1 - Surgical 3.
        /// </summary>
        internal static string PELVOVIO_Vol_1___Surgical_3 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 1 - Surgical 3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 1 - Surgical 4.
        /// </summary>
        internal static string PELVOVIO_Vol_1___Surgical_4 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 1 - Surgical 4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 1 - Surgical 5.
        /// </summary>
        internal static string PELVOVIO_Vol_1___Surgical_5 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 1 - Surgical 5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 2 - Patient Case 1.
        /// </summary>
        internal static string PELVOVIO_Vol_2___Patient_Case_1 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 2 - Patient Case 1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 2 - Patient Case 10.
        /// </summary>
        internal static string PELVOVIO_Vol_2___Patient_Case_10 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 2 - Patient Case 10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 2 - Patient Case 2.
        /// </summary>
        internal static string PELVOVIO_Vol_2___Patient_Case_2 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 2 - Patient Case 2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 2 - Patient Case 3.
        /// </summary>
        internal static string PELVOVIO_Vol_2___Patient_Case_3 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 2 - Patient Case 3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 2 - Patient Case 4.
        /// </summary>
        internal static string PELVOVIO_Vol_2___Patient_Case_4 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 2 - Patient Case 4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 2 - Patient Case 5.
        /// </summary>
        internal static string PELVOVIO_Vol_2___Patient_Case_5 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 2 - Patient Case 5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 2 - Patient Case 6.
        /// </summary>
        internal static string PELVOVIO_Vol_2___Patient_Case_6 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 2 - Patient Case 6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 2 - Patient Case 7.
        /// </summary>
        internal static string PELVOVIO_Vol_2___Patient_Case_7 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 2 - Patient Case 7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 2 - Patient Case 8.
        /// </summary>
        internal static string PELVOVIO_Vol_2___Patient_Case_8 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 2 - Patient Case 8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PELVOVIO Vol 2 - Patient Case 9.
        /// </summary>
        internal static string PELVOVIO_Vol_2___Patient_Case_9 {
            get {
                return ResourceManager.GetString("PELVOVIO Vol 2 - Patient Case 9", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Medical1KennethBronsonComplex {
            get {
                return ResourceManager.GetString("pelvovioVol1Medical1KennethBronsonComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Medical1KennethBronsonCore {
            get {
                return ResourceManager.GetString("pelvovioVol1Medical1KennethBronsonCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Medical2JenniferHoffmanComplex {
            get {
                return ResourceManager.GetString("pelvovioVol1Medical2JenniferHoffmanComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Medical2JenniferHoffmanCore {
            get {
                return ResourceManager.GetString("pelvovioVol1Medical2JenniferHoffmanCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Medical3VincentBrodyComplex {
            get {
                return ResourceManager.GetString("pelvovioVol1Medical3VincentBrodyComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Medical3VincentBrodyCore {
            get {
                return ResourceManager.GetString("pelvovioVol1Medical3VincentBrodyCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Medical4CarlShapiroComplex {
            get {
                return ResourceManager.GetString("pelvovioVol1Medical4CarlShapiroComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Medical4CarlShapiroCore {
            get {
                return ResourceManager.GetString("pelvovioVol1Medical4CarlShapiroCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Medical5SkylerHansenComplex {
            get {
                return ResourceManager.GetString("pelvovioVol1Medical5SkylerHansenComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Medical5SkylerHansenCore {
            get {
                return ResourceManager.GetString("pelvovioVol1Medical5SkylerHansenCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Surgical1MarilynHughesComplex {
            get {
                return ResourceManager.GetString("pelvovioVol1Surgical1MarilynHughesComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Surgical1MarilynHughesCore {
            get {
                return ResourceManager.GetString("pelvovioVol1Surgical1MarilynHughesCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Surgical2StanCheckettsComplex {
            get {
                return ResourceManager.GetString("pelvovioVol1Surgical2StanCheckettsComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Surgical2StanCheckettsCore {
            get {
                return ResourceManager.GetString("pelvovioVol1Surgical2StanCheckettsCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Surgical3DorisBowmanComplex {
            get {
                return ResourceManager.GetString("pelvovioVol1Surgical3DorisBowmanComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Surgical3DorisBowmanCore {
            get {
                return ResourceManager.GetString("pelvovioVol1Surgical3DorisBowmanCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Surgical4VernonWatkinsComplex {
            get {
                return ResourceManager.GetString("pelvovioVol1Surgical4VernonWatkinsComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Surgical4VernonWatkinsCore {
            get {
                return ResourceManager.GetString("pelvovioVol1Surgical4VernonWatkinsCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Surgical5LloydBennettComplex {
            get {
                return ResourceManager.GetString("pelvovioVol1Surgical5LloydBennettComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol1Surgical5LloydBennettCore {
            get {
                return ResourceManager.GetString("pelvovioVol1Surgical5LloydBennettCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase01ABrandonSharpCore {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase01ABrandonSharpCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase01BBrandonSharpComplex {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase01BBrandonSharpComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase02AWilliamEdwardsCore {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase02AWilliamEdwardsCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase02BWilliamEdwardsComplex {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase02BWilliamEdwardsComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase03ALilingSungCore {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase03ALilingSungCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase03BLilingSungComplex {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase03BLilingSungComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase04ACharlesJonesCore {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase04ACharlesJonesCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase04BCharlesJonesComplex {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase04BCharlesJonesComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase05ATonyWallaceCore {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase05ATonyWallaceCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase05BTonyWallaceComplex {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase05BTonyWallaceComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase06ABobbyDavisCore {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase06ABobbyDavisCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase06BBobbyDavisComplex {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase06BBobbyDavisComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase07AValerieJonesCore {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase07AValerieJonesCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase07BValerieJonesComplex {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase07BValerieJonesComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase08AMariaGonzalesCore {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase08AMariaGonzalesCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase08BMariaGonzalesComplex {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase08BMariaGonzalesComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase09ARuthLivingstonCore {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase09ARuthLivingstonCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase09BRuthLivingstonComplex {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase09BRuthLivingstonComplex", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase10ADaleMaymanCore {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase10ADaleMaymanCore", resourceCulture);
            }
        }
        
        internal static string pelvovioVol2PatientCase10BDaleMaymanComplex {
            get {
                return ResourceManager.GetString("pelvovioVol2PatientCase10BDaleMaymanComplex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No artificial ventilation.
        /// </summary>
        internal static string No_artificial_ventilation {
            get {
                return ResourceManager.GetString("No artificial ventilation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No CO2 output on the manikin.
        /// </summary>
        internal static string No_CO2_output_on_the_manikin {
            get {
                return ResourceManager.GetString("No CO2 output on the manikin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No defibrillator.
        /// </summary>
        internal static string No_defibrillator {
            get {
                return ResourceManager.GetString("No defibrillator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No video recording or monitor recording to play..
        /// </summary>
        internal static string No_video_recording_or_monitor_recording_to_play_ {
            get {
                return ResourceManager.GetString("No video recording or monitor recording to play.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non-invasive pacing.
        /// </summary>
        internal static string Non_invasive_pacing {
            get {
                return ResourceManager.GetString("Non-invasive pacing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        internal static string Normal {
            get {
                return ResourceManager.GetString("Normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal Bowel 20 year old.
        /// </summary>
        internal static string Normal_Bowel_20_year_old {
            get {
                return ResourceManager.GetString("Normal Bowel 20 year old", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal Bowel 60 year old.
        /// </summary>
        internal static string Normal_Bowel_60_year_old {
            get {
                return ResourceManager.GetString("Normal Bowel 60 year old", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novice.
        /// </summary>
        internal static string Novice {
            get {
                return ResourceManager.GetString("Novice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Now.
        /// </summary>
        internal static string Now {
            get {
                return ResourceManager.GetString("Now", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NPA.
        /// </summary>
        internal static string NPA {
            get {
                return ResourceManager.GetString("NPA", resourceCulture);
            }
        }
        
        internal static string num_etCO2 {
            get {
                return ResourceManager.GetString("num_etCO2", resourceCulture);
            }
        }
        
        internal static string num_inCO2 {
            get {
                return ResourceManager.GetString("num_inCO2", resourceCulture);
            }
        }
        
        internal static string num_SpO2 {
            get {
                return ResourceManager.GetString("num_SpO2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O&amp;d2.
        /// </summary>
        internal static string O_d2 {
            get {
                return ResourceManager.GetString("O&d2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O2.
        /// </summary>
        internal static string O2 {
            get {
                return ResourceManager.GetString("O2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O2 alarm off.
        /// </summary>
        internal static string O2_alarm_off {
            get {
                return ResourceManager.GetString("O2 alarm off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O2 alarm on.
        /// </summary>
        internal static string O2_alarm_on {
            get {
                return ResourceManager.GetString("O2 alarm on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to o2 AlarmOn.
        /// </summary>
        internal static string o2_AlarmOn {
            get {
                return ResourceManager.GetString("o2 AlarmOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O2 Coupled.
        /// </summary>
        internal static string O2_Coupled {
            get {
                return ResourceManager.GetString("O2 Coupled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to o2 Lower Limit.
        /// </summary>
        internal static string o2_Lower_Limit {
            get {
                return ResourceManager.GetString("o2 Lower Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to o2 On.
        /// </summary>
        internal static string o2_On {
            get {
                return ResourceManager.GetString("o2 On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to o2 Upper Limit.
        /// </summary>
        internal static string o2_Upper_Limit {
            get {
                return ResourceManager.GetString("o2 Upper Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Obtain a venous blood culture.
        /// </summary>
        internal static string Obtain_a_venous_blood_culture {
            get {
                return ResourceManager.GetString("Obtain a venous blood culture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Off.
        /// </summary>
        internal static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On.
        /// </summary>
        internal static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to one-time surgical stimulus.
        /// </summary>
        internal static string one_time_surgical_stimulus {
            get {
                return ResourceManager.GetString("one-time surgical stimulus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OPA.
        /// </summary>
        internal static string OPA {
            get {
                return ResourceManager.GetString("OPA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open an ECG monitor that can display all 12 leads.
        /// </summary>
        internal static string Open_an_ECG_monitor_that_can_display_all_12_leads {
            get {
                return ResourceManager.GetString("Open an ECG monitor that can display all 12 leads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open FMC.
        /// </summary>
        internal static string Open_FMC {
            get {
                return ResourceManager.GetString("Open FMC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opened the jacket.
        /// </summary>
        internal static string Opened_the_jacket {
            get {
                return ResourceManager.GetString("Opened the jacket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to openPacerDoc.
        /// </summary>
        internal static string openPacerDoc {
            get {
                return ResourceManager.GetString("openPacerDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opioid resistant.
        /// </summary>
        internal static string Opioid_resistant {
            get {
                return ResourceManager.GetString("Opioid resistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opioids.
        /// </summary>
        internal static string Opioids {
            get {
                return ResourceManager.GetString("Opioids", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optimum Scale.
        /// </summary>
        internal static string Optimum_Scale {
            get {
                return ResourceManager.GetString("Optimum Scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        internal static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orange.
        /// </summary>
        internal static string Orange {
            get {
                return ResourceManager.GetString("Orange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order chest x-ray.
        /// </summary>
        internal static string Order_chest_x_ray {
            get {
                return ResourceManager.GetString("Order chest x-ray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order New Labs.
        /// </summary>
        internal static string Order_New_Labs {
            get {
                return ResourceManager.GetString("Order New Labs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order New Media.
        /// </summary>
        internal static string Order_New_Media {
            get {
                return ResourceManager.GetString("Order New Media", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order New Radiology.
        /// </summary>
        internal static string Order_New_Radiology {
            get {
                return ResourceManager.GetString("Order New Radiology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order New Xray.
        /// </summary>
        internal static string Order_New_Xray {
            get {
                return ResourceManager.GetString("Order New Xray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orlando Trenton.
        /// </summary>
        internal static string Orlando_Trenton {
            get {
                return ResourceManager.GetString("Orlando Trenton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orlando Trenton is an 18-year-old male driven to the ED by his friend after an accident with fireworks. His left arm distal to the mid-shaft of the humerus has been avulsed and despite the placement of dressings by his friend, he continues to bleed from the wound. The friend also brings the amputated arm wrapped in a T-shirt..
        /// </summary>
        internal static string Orlando_Trenton_is_an_18_year_old_male_driven_to_the_ED_by_his_friend_after_an_accident_with_fireworks__His_left_arm_distal_to_the_mid_shaft_of_the_humerus_has_been_avulsed_and_despite_the_placement_of_dressings_by_his_friend__he_continues_to_bleed_from_the_wound__The_friend_also_brings_the_amputated_arm_wrapped_in_a_T_shirt_ {
            get {
                return ResourceManager.GetString("Orlando Trenton is an 18-year-old male driven to the ED by his friend after an accid" +
                        "ent with fireworks. His left arm distal to the mid-shaft of the humerus has bee" +
                        "n avulsed and despite the placement of dressings by his friend, he continues to" +
                        " bleed from the wound. The friend also brings the amputated arm wrapped in a T-" +
                        "shirt.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orogastric tube inserted.
        /// </summary>
        internal static string Orogastric_tube_inserted {
            get {
                return ResourceManager.GetString("Orogastric tube inserted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orogastric tube removed.
        /// </summary>
        internal static string Orogastric_tube_removed {
            get {
                return ResourceManager.GetString("Orogastric tube removed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oropharyngal airway inserted.
        /// </summary>
        internal static string Oropharyngal_airway_inserted {
            get {
                return ResourceManager.GetString("Oropharyngal airway inserted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oropharyngal airway removed.
        /// </summary>
        internal static string Oropharyngal_airway_removed {
            get {
                return ResourceManager.GetString("Oropharyngal airway removed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OS70.
        /// </summary>
        internal static string OS70 {
            get {
                return ResourceManager.GetString("OS70", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Others.
        /// </summary>
        internal static string Others {
            get {
                return ResourceManager.GetString("Others", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen.
        /// </summary>
        internal static string Oxygen {
            get {
                return ResourceManager.GetString("Oxygen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen mask 100%.
        /// </summary>
        internal static string Oxygen_mask_100_ {
            get {
                return ResourceManager.GetString("Oxygen mask 100%", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen mask with 28% Venturi.
        /// </summary>
        internal static string Oxygen_mask_with_28__Venturi {
            get {
                return ResourceManager.GetString("Oxygen mask with 28% Venturi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen mask with 40% Venturi.
        /// </summary>
        internal static string Oxygen_mask_with_40__Venturi {
            get {
                return ResourceManager.GetString("Oxygen mask with 40% Venturi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen mask with nebulizer.
        /// </summary>
        internal static string Oxygen_mask_with_nebulizer {
            get {
                return ResourceManager.GetString("Oxygen mask with nebulizer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen mask with partial rebreather.
        /// </summary>
        internal static string Oxygen_mask_with_partial_rebreather {
            get {
                return ResourceManager.GetString("Oxygen mask with partial rebreather", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen mask with reservoir.
        /// </summary>
        internal static string Oxygen_mask_with_reservoir {
            get {
                return ResourceManager.GetString("Oxygen mask with reservoir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen nasal.
        /// </summary>
        internal static string Oxygen_nasal {
            get {
                return ResourceManager.GetString("Oxygen nasal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen nebulizer mask.
        /// </summary>
        internal static string Oxygen_nebulizer_mask {
            get {
                return ResourceManager.GetString("Oxygen nebulizer mask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen non rebreather.
        /// </summary>
        internal static string Oxygen_non_rebreather {
            get {
                return ResourceManager.GetString("Oxygen non rebreather", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen rate.
        /// </summary>
        internal static string Oxygen_rate {
            get {
                return ResourceManager.GetString("Oxygen rate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen_Removed.
        /// </summary>
        internal static string Oxygen_Removed {
            get {
                return ResourceManager.GetString("Oxygen_Removed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen saturation.
        /// </summary>
        internal static string Oxygen_saturation {
            get {
                return ResourceManager.GetString("Oxygen saturation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen venturi mask(24%).
        /// </summary>
        internal static string Oxygen_venturi_mask_24__ {
            get {
                return ResourceManager.GetString("Oxygen venturi mask(24%)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen venturi mask(28%).
        /// </summary>
        internal static string Oxygen_venturi_mask_28__ {
            get {
                return ResourceManager.GetString("Oxygen venturi mask(28%)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen venturi mask(36%).
        /// </summary>
        internal static string Oxygen_venturi_mask_36__ {
            get {
                return ResourceManager.GetString("Oxygen venturi mask(36%)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen venturi mask(40%).
        /// </summary>
        internal static string Oxygen_venturi_mask_40__ {
            get {
                return ResourceManager.GetString("Oxygen venturi mask(40%)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen venturi mask(60%).
        /// </summary>
        internal static string Oxygen_venturi_mask_60__ {
            get {
                return ResourceManager.GetString("Oxygen venturi mask(60%)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P-waves.
        /// </summary>
        internal static string P_waves {
            get {
                return ResourceManager.GetString("P-waves", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacemaker A-V seq..
        /// </summary>
        internal static string Pacemaker_A_V_seq_ {
            get {
                return ResourceManager.GetString("Pacemaker A-V seq.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacemaker LOC.
        /// </summary>
        internal static string Pacemaker_LOC {
            get {
                return ResourceManager.GetString("Pacemaker LOC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacemaker Ventr..
        /// </summary>
        internal static string Pacemaker_Ventr_ {
            get {
                return ResourceManager.GetString("Pacemaker Ventr.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacer used.
        /// </summary>
        internal static string Pacer_used {
            get {
                return ResourceManager.GetString("Pacer used", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacing.
        /// </summary>
        internal static string Pacing {
            get {
                return ResourceManager.GetString("Pacing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacing Capture.
        /// </summary>
        internal static string Pacing_Capture {
            get {
                return ResourceManager.GetString("Pacing Capture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacing capture. Threshold .
        /// </summary>
        internal static string Pacing_capture__Threshold_ {
            get {
                return ResourceManager.GetString("Pacing capture. Threshold ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacing capture stopped.
        /// </summary>
        internal static string Pacing_capture_stopped {
            get {
                return ResourceManager.GetString("Pacing capture stopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacing disabled.
        /// </summary>
        internal static string Pacing_disabled {
            get {
                return ResourceManager.GetString("Pacing disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacing started.
        /// </summary>
        internal static string Pacing_started {
            get {
                return ResourceManager.GetString("Pacing started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pacing stopped.
        /// </summary>
        internal static string Pacing_stopped {
            get {
                return ResourceManager.GetString("Pacing stopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paddles.
        /// </summary>
        internal static string Paddles {
            get {
                return ResourceManager.GetString("Paddles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Painful stimulus.
        /// </summary>
        internal static string Painful_stimulus {
            get {
                return ResourceManager.GetString("Painful stimulus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Palpatory.
        /// </summary>
        internal static string Palpatory {
            get {
                return ResourceManager.GetString("Palpatory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pancuronium.
        /// </summary>
        internal static string Pancuronium {
            get {
                return ResourceManager.GetString("Pancuronium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP.
        /// </summary>
        internal static string PAP {
            get {
                return ResourceManager.GetString("PAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP: .
        /// </summary>
        internal static string PAP__ {
            get {
                return ResourceManager.GetString("PAP: ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP alarm off.
        /// </summary>
        internal static string PAP_alarm_off {
            get {
                return ResourceManager.GetString("PAP alarm off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP alarm on.
        /// </summary>
        internal static string PAP_alarm_on {
            get {
                return ResourceManager.GetString("PAP alarm on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP and Tblood have to be present to measure cardiac output.
        /// </summary>
        internal static string PAP_and_Tblood_have_to_be_present_to_measure_cardiac_output {
            get {
                return ResourceManager.GetString("PAP and Tblood have to be present to measure cardiac output", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP dia.
        /// </summary>
        internal static string PAP_dia {
            get {
                return ResourceManager.GetString("PAP dia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP No Sensor.
        /// </summary>
        internal static string PAP_No_Sensor {
            get {
                return ResourceManager.GetString("PAP No Sensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP sensor connected.
        /// </summary>
        internal static string PAP_sensor_connected {
            get {
                return ResourceManager.GetString("PAP sensor connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP sensor disconnected.
        /// </summary>
        internal static string PAP_sensor_disconnected {
            get {
                return ResourceManager.GetString("PAP sensor disconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP sys.
        /// </summary>
        internal static string PAP_sys {
            get {
                return ResourceManager.GetString("PAP sys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP Wave.
        /// </summary>
        internal static string PAP_Wave {
            get {
                return ResourceManager.GetString("PAP Wave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP zero.
        /// </summary>
        internal static string PAP_zero {
            get {
                return ResourceManager.GetString("PAP zero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAPd.
        /// </summary>
        internal static string PAPd {
            get {
                return ResourceManager.GetString("PAPd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAPm.
        /// </summary>
        internal static string PAPm {
            get {
                return ResourceManager.GetString("PAPm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAPs.
        /// </summary>
        internal static string PAPs {
            get {
                return ResourceManager.GetString("PAPs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paralytic ileus.
        /// </summary>
        internal static string Paralytic_ileus {
            get {
                return ResourceManager.GetString("Paralytic ileus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paralytics.
        /// </summary>
        internal static string Paralytics {
            get {
                return ResourceManager.GetString("Paralytics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paralytics/Reversal.
        /// </summary>
        internal static string Paralytics_Reversal {
            get {
                return ResourceManager.GetString("Paralytics/Reversal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter.
        /// </summary>
        internal static string Parameter {
            get {
                return ResourceManager.GetString("Parameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameters.
        /// </summary>
        internal static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path to where the &apos;Start Scenario&apos; menu shall search. Ignored if not valid..
        /// </summary>
        internal static string Path_to_where_the__Start_Scenario__menu_shall_search__Ignored_if_not_valid_ {
            get {
                return ResourceManager.GetString("Path to where the \'Start Scenario\' menu shall search. Ignored if not valid.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Case 1.
        /// </summary>
        internal static string Patient_Case_1 {
            get {
                return ResourceManager.GetString("Patient Case 1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Case 10.
        /// </summary>
        internal static string Patient_Case_10 {
            get {
                return ResourceManager.GetString("Patient Case 10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Case 2.
        /// </summary>
        internal static string Patient_Case_2 {
            get {
                return ResourceManager.GetString("Patient Case 2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Case 3.
        /// </summary>
        internal static string Patient_Case_3 {
            get {
                return ResourceManager.GetString("Patient Case 3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Case 4.
        /// </summary>
        internal static string Patient_Case_4 {
            get {
                return ResourceManager.GetString("Patient Case 4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Case 5.
        /// </summary>
        internal static string Patient_Case_5 {
            get {
                return ResourceManager.GetString("Patient Case 5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Case 6.
        /// </summary>
        internal static string Patient_Case_6 {
            get {
                return ResourceManager.GetString("Patient Case 6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Case 7.
        /// </summary>
        internal static string Patient_Case_7 {
            get {
                return ResourceManager.GetString("Patient Case 7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Case 8.
        /// </summary>
        internal static string Patient_Case_8 {
            get {
                return ResourceManager.GetString("Patient Case 8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Case 9.
        /// </summary>
        internal static string Patient_Case_9 {
            get {
                return ResourceManager.GetString("Patient Case 9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient description visible at start.
        /// </summary>
        internal static string Patient_description_visible_at_start {
            get {
                return ResourceManager.GetString("Patient description visible at start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient discharged.
        /// </summary>
        internal static string Patient_discharged {
            get {
                return ResourceManager.GetString("Patient discharged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient disconnected from respirator.
        /// </summary>
        internal static string Patient_disconnected_from_respirator {
            get {
                return ResourceManager.GetString("Patient disconnected from respirator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Information.
        /// </summary>
        internal static string Patient_Information {
            get {
                return ResourceManager.GetString("Patient Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient laid down.
        /// </summary>
        internal static string Patient_laid_down {
            get {
                return ResourceManager.GetString("Patient laid down", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor.
        /// </summary>
        internal static string Patient_monitor {
            get {
                return ResourceManager.GetString("Patient monitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP alarm enable.
        /// </summary>
        internal static string Patient_monitor_ABP_alarm_enable {
            get {
                return ResourceManager.GetString("Patient monitor ABP alarm enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP alarm source.
        /// </summary>
        internal static string Patient_monitor_ABP_alarm_source {
            get {
                return ResourceManager.GetString("Patient monitor ABP alarm source", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP flatline.
        /// </summary>
        internal static string Patient_monitor_ABP_flatline {
            get {
                return ResourceManager.GetString("Patient monitor ABP flatline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP lower scale.
        /// </summary>
        internal static string Patient_monitor_ABP_lower_scale {
            get {
                return ResourceManager.GetString("Patient monitor ABP lower scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP numeric Dia lower limit.
        /// </summary>
        internal static string Patient_monitor_ABP_numeric_Dia_lower_limit {
            get {
                return ResourceManager.GetString("Patient monitor ABP numeric Dia lower limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP numeric Dia upper limit.
        /// </summary>
        internal static string Patient_monitor_ABP_numeric_Dia_upper_limit {
            get {
                return ResourceManager.GetString("Patient monitor ABP numeric Dia upper limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP numeric Mean lower limit.
        /// </summary>
        internal static string Patient_monitor_ABP_numeric_Mean_lower_limit {
            get {
                return ResourceManager.GetString("Patient monitor ABP numeric Mean lower limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP numeric Mean upper limit.
        /// </summary>
        internal static string Patient_monitor_ABP_numeric_Mean_upper_limit {
            get {
                return ResourceManager.GetString("Patient monitor ABP numeric Mean upper limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP numeric Sys lower limit.
        /// </summary>
        internal static string Patient_monitor_ABP_numeric_Sys_lower_limit {
            get {
                return ResourceManager.GetString("Patient monitor ABP numeric Sys lower limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient monitor ABP numeric Sys upper limit.
        /// </summary>
        internal static string Patient_monitor_ABP_numeric_Sys_upper_limit {
            get {
                return ResourceManager.GetString("Patient monitor ABP numeric Sys upper limit", resourceCulture);
            }
        }
    }
}

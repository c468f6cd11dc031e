/*
 * Declares the shared enumerations for this library: metric unit prefixes, unit kinds and unit
 * groups, venous lab panels as bit flags, event data sets, drug identifiers and picture types.
 * These are plain value types with no behaviour. Several of them end in a count member that sits
 * after the last real entry.
 */
namespace NetCommonLib
{
    /// <summary>
    /// Each value is an exponent of 1000, so a quantity scales by 1000 to the power of the prefix;
    /// MILLI (-1) gives 1000^-1 = 0.001.
    /// </summary>
    public enum UnitPrefix
    {
        /// <summary>
        /// The MIN and MAX aliases share their values with NANO and GIGA, so a loop from MIN to MAX
        /// visits seven prefixes. Because those values are duplicated, Enum.ToString for -3 or 3
        /// may return either name.
        /// </summary>
        UNIT_PREFIX_MIN = -3,
        NANO = -3,
        MICRO = -2,
        MILLI = -1,
        NONE = 0,
        KILO = 1,
        MEGA = 2,
        GIGA = 3,
        UNIT_PREFIX_MAX = 3
    }

    /// <summary>
    /// The members take implicit values from 0 upward, so UNIT_NUMBER_OF equals 14, the count of
    /// the units before it.
    /// </summary>
    public enum UnitTypeEnum
    {
        UNIT_G,
        UNIT_L,
        UNIT_S,
        UNIT_MIN,
        UNIT_HR,
        UNIT_M,
        UNIT_MIUS,
        UNIT_INCH,
        UNIT_CM,
        UNIT_MOL,
        UNIT_IU,
        UNIT_U,
        UNIT_PROCENT,
        UNIT_G_PT,
        /// <summary>
        /// Inserting a unit before this member raises the count by one and renumbers every unit
        /// after the insertion point.
        /// </summary>
        UNIT_NUMBER_OF
    }

    /// <summary>
    /// The values are written out explicitly, and UNITS_NUMBER_OF (10) is one past the last real
    /// group.
    /// </summary>
    public enum UnitType
    {
        UNITS_BOLUS = 0,
        UNITS_PROCENT = 1,
        UNITS_IU = 2,
        UNITS_U = 3,
        UNITS_RATES = 4,
        UNITS_RATES_IU = 5,
        UNITS_RATES_GRAM = 6,
        UNITS_GRAM = 7,
        UNITS_MASS_AND_L_TIME = 8,
        UNITS_DERMAL = 9,
        UNITS_NUMBER_OF = 10
    }


    /// <summary>
    /// The panel values are distinct powers of two, so they can be combined with bitwise OR;
    /// BASIC_METABOLIC_PANEL | LIVER_PANEL gives 2 | 8 = 10. There is no [Flags] attribute, so
    /// ToString on a combined value prints the number instead of the names.
    /// </summary>
    public enum VenousPanels
    {
        NO_PANEL = 0,
        COMPREHENSIVE_METABOLIC_PANEL = 1,
        BASIC_METABOLIC_PANEL = 2,
        ELECTROLYTE_PANEL = 4,
        LIVER_PANEL = 8,
        LIPID_PANEL = 16,
        COMPLETE_BLOOD_COUNT = 32,
        COAGULATION_PANEL = 64,
        /// <summary>
        /// 0xFFFF sets the low 16 bits, which covers all seven panel flags plus bits that no panel
        /// uses.
        /// </summary>
        ALL_PANELS = 0xFFFF
    }


    /// <summary>
    /// MISC and MED follow ABC implicitly, so they are 1 and 2.
    /// </summary>
    public enum EventRegistrationDataSet
    {
        ABC = 0,
        MISC,
        MED
    }

    /// <summary>
    /// The values are implicit and run from 0 in declaration order. Adding a member anywhere except
    /// just before NUMBER_OF renumbers every drug after it.
    /// </summary>
    public enum DrugEnum
    {
        ACETYLSALICYLIC,
        CHARCOAL,
        ADENOSINE,
        ALNOTOX,
        AMINOPHYLINE,
        AMIODARONE,
        ATROPINE,
        /// <summary>
        /// Entries marked _NOT_USED still take up their positions, so the drugs after them keep
        /// their numbers.
        /// </summary>
        BRETYLIUM_NOT_USED,
        CALCIUM,
        DEXTROSE_NOT_USED,
        DIAZEPAM,
        DIPHENHYDRAMINE,
        DOBUTAMINE,
        DOPAMINE,
        EPINEPHRINE,
        FLUMAZENIL,   //antidotum
        FUROSEMID,
        GLUCAGON,
        GLUCOSE,
        GTN,
        HAES,
        HALOPERIDOL,
        INSULIN,
        IPRATROPIUM,
        LABETALOL,
        LIDOCAINE,
        MAGNESIUM,
        METHYLPREDNISOLONE,
        MORPHINE,
        NALOXONE,   //antidotum
        NIFEDIPINE,
        NOREPINEPHRINE,
        KCL,
        PROCAINAMIDE,
        PROMETHAZINE,
        RINGER_LACTATE,
        SALBUTAMOL,
        SALINE,
        WARM_SALINE,
        SODIUM_BICARBONATE,
        SYRUP,
        TERBUTALINE,
        THIAMIN,
        VASOPRESSIN,
        VERAPAMIL,
        CLONAZEPAM,
        DEXAMETHASON,
        DIMETHYLAMINOPHENOL,
        ESMOLOL,
        FENTANYL,
        FYSIOSTIGMIN,
        KETAMIN,
        METOCLOPRAMID,
        MIDAZOLAM,
        NATRIUMTHIOSULFAT,
        OBIDOXIM,
        PANCURONIUM,
        PREDNISOLON,
        PROPANOLOL,
        SCOPOLAMIN,
        SOTALOL,
        SUXAMETHONIUM,
        DILTIAZEM,
        PROPOFOL,
        DIGOXIN,
        FLECAINIDE,
        QUINIDINE,
        KAYEXALATE,
        GLUCOSE_INSULIN,
        ENALAPRIL,
        RAMIPRIL,
        CAPTOPRIL,
        LISINOPRIL,
        AMRINONE,
        CLOPIDOGREL,
        TICLOPIDINE,
        DIPYRIDAMOL,
        DIGIBIND,
        ABCIXIMAB,
        TIROFIBAN,
        EPTIFIBITIDE,
        HEPARIN,
        ISOPRENALINE,
        DALTEPARIN,
        NADROPARIN,
        ENOXAPARIN,
        MANNITOL,
        PROTAMINE,
        SODIUM_NITROPRUSSIDE,
        TENECTEPLASE,
        RETEPLASE,
        ANISTREPLASE,
        ALTEPLASE,
        STREPTOKINASE,
        EPHEDRINE,
        CUSTOMDRUG1,
        CUSTOMDRUG2,
        CUSTOMDRUG3,
        CUSTOMDRUG4,
        SODIUM_NITRITE,
        PENICILLIN,
        DOXYCYCLINE,
        CEFAZOLIN,
        IBUPROFEN,
        PARACETAMOL,
        CIPROFLOXACIN,
        TETANUS_TOXOID,
        TETANUS_IMMUNOGLOBULIN,
        ATNAA,
        ATENOLOL,
        METOPROLOL,
        HYDROCORTISONE,
        BETAMETHASONE,
        ETOMIDATE,
        COLD_SALINE,
        ANTIBIOTICS,
        WARM_RINGER_LACTATE,
        VOLUVEN,
        DEXTRAN,
        SAG_M,
        FRESH_FROZEN_PLASMA,
        THROMBOCYTES,
        BUDESONIDE,
        VECURONIUM,
        EPINEPHRINE_RACEMIC,
        THIOPENTAL,
        HYPERTONIC_SALINE,
        DEX5NS,
        METHOXYFLURANE,
        METARAMINOL,
        NEOSYNEPHRINE,
        FACTORVII,
        PROMITEN,
        MILRINONE,
        ROCURONIUM,
        CEFTRIAXONE,
        ONDANSETRON,
        CIMETIDINE,
        INSULININTERMEDIATE,
        INSULINLONG,
        PHENYTOIN,
        DEX5NSKCL,
        NSKCL,
        OMEPRAZOLE,
        ESOMEPRAZOLE,
        HYDROMORPHONE,
        NATRECOR,
        CALCIUMGLUCONATE,
        PHENOBARBITAL,
        LORAZEPAM,
        /// <summary>
        /// One member sits on each line from ACETYLSALICYLIC (0) to LORAZEPAM (149), so NUMBER_OF
        /// equals 150.
        /// </summary>
        NUMBER_OF
    }

    /// <summary>
    /// The values are explicit and run from 0 to 21, and unlike the other lists there is no count
    /// member.
    /// </summary>
    public enum FocusPictureType
    {
        PICT_NONE = 0,
        PICT_BOLUS = 1,
        PICT_BOLUSIM = 2,
        PICT_NEBULIZER = 3,
        PICT_EPIPEN = 4,
        PICT_RECTAL = 5,
        PICT_ORAL = 6,
        PICT_ORAL_GLUC = 7,
        PICT_SPRAY = 8,
        PICT_ENDOTRACH = 9,
        PICT_SUBCUTAN = 10,
        PICT_INFUSION = 11,
        PICT_DRINK = 12,
        PICT_AUTOINJECTOR = 13,
        PICT_INHALER = 14,
        PICT_GASTRIC_TUBE = 15,
        PICT_AUTOINJECTOR_ATROPINE = 16,
        PICT_AUTOINJECTOR_DIAZEPAM = 17,
        PICT_AUTOINJECTOR_OBIDOXIM = 18,
        PICT_AUTOINJECTOR_ATNAA = 19,
        PICT_DERMAL_PASTE = 20,
        PICT_DERMAL_PATCH = 21
    }
}

/*
 * Defines the drug administration routes and the drug categories. AdminType runs from FLUID = 0 to
 * DERMAL = 15, so ADMIN_NUMBER_OF is 16, the number of routes. DrugCategory starts at
 * uninitialized = -1, so analgesic is 0 and end is 21, while size is set to 23 explicitly.
 */
namespace NetCommonLib
{
    public enum AdminType
    {
        FLUID,
        BOLUS,
        RECTAL,
        INTRAMUSCULAR,
        ORAL,
        ENDOTRACHEAL,
        SUBCUTAN,
        NEBULIZED,
        GAS,
        SPRAY,
        MEDICINE_INFUSION,
        AUTO_INJECTION,
        GASTRIC_TUBE,
        BOLUS_LARGE,
        BOLUS_ALTERNATE_CONCENTRATION,
        DERMAL,
        // -- add new drug admin only at end of list --
        ADMIN_NUMBER_OF
    };

    public enum DrugCategory
    {
        uninitialized = -1,
        analgesic,
        anesthetics,
        antiarr,
        antibiotics,
        anticoagulantia,
        antagonist,
        antiallergic,
        antipsychotic,
        antithrombotic,
        cv,
        diuretic,
        electrolyte,
        emetic,
        fibrinolytics,
        fluid,
        glucosereg,
        hypnotic,
        pulmonary,
        steroid,
        vitamin,
        other,
        end,
        size = 23
    };
}

/*
 * Maps numeric SimPad manikin codes to readable model names through Description attributes, and
 * defines a separate small set of SimPad server status values.
 */
using System;
using System.ComponentModel;

namespace ObbeNor
{
    /// <summary>
    /// Codes are explicit and grouped with gaps: 1 to 9, 20 to 23, 30 to 32, 40 to 43, 50, 100 to
    /// 101, 150 and 255; a number outside these still casts to the enum but has no named member.
    /// </summary>
    public enum SimPadManikinType
    {
        [Description("ALS Simulator")]
        ALS_SIM             = 1,

        [Description("MegaCode Kelly Basic")]
        MCK_BASIC           = 2,

        [Description("Sounds Trainer")]
        SOUNDS_TRAINER      = 3,

        [Description("MegaCode Kelly Adv.")]
        MCK_ADULT_MALE      = 4,

        [Description("Nursing Anne")]
        MCK_ADULT_FEMALE    = 5,

        [Description("MegaCode Kid")]
        MCK_CHILD           = 6,

        [Description("BP Trainer")]
        BP_TRAINER          = 7,

        [Description("Nursing Baby")]
        MCK_INFANT          = 8,

        [Description("ECG Trainer")]
        ECG_TRAINER         = 9,

        [Description("Resusci Anne Simulator")]
        RA_SIM              = 20,

        [Description("SimJunior")]
        SIM_JUNIOR          = 21,

        [Description("SimMom")]
        SIM_MOM             = 22,

        [Description("Resusci Anne Advanced Skilltrainer")]
        ADV_SKILLTRAINER    = 23,

        [Description("SimNewB Classic")]
        SIM_NEW_B           = 30,

        /// <summary>
        /// Shares the Description text of SIM_NEW_B, so only the values 30 and 31 tell the two
        /// apart.
        /// </summary>
        [Description("SimNewB Classic")]
        SIM_NEW_B_ADV       = 31,

        [Description("SimMan ALS")]
        SIMMAN_ALS          = 32,

        [Description("Resusci Anne Plus")]
        RESUSCI_ANNE_PLUS   = 40,

        [Description("Resusci Baby")]
        RESUSCI_BABY        = 41,

        [Description("Resusci Anne Plus CPR-D")]
        RESUSCI_ANNE_PLUS_CPR_D = 42,

        [Description("Resusci Junior")]
        RESUSCI_JUNIOR      = 43,

        [Description("Premature Anne")]
        PREMATURE_ANNE      = 50,

        [Description("SimBaby")]
        SIMBABY2            = 100,

        [Description("SimNewB")]
        SIMNEWB2            = 101,

        [Description("Nursing Anne Simulator")]
        P77                 = 150,

        /// <summary>
        /// At 255 this is the largest code and still fits in one unsigned byte.
        /// </summary>
        [Description("Unknown Manikin")]
        NOT_DEFINED         = 255,
    }

    /// <summary>
    /// Declared without a modifier, so it is internal; members run 0 to 3 and
    /// default(SimPadServerStatus) is Unknown.
    /// </summary>
    enum SimPadServerStatus
    {
        Unknown,
        Error,
        Progress,
        Succeeded
    }

}

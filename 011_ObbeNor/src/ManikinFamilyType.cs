/*
 * Names seven manikin and hardware families, each with a Description attribute that holds a
 * readable label.
 */
using System.ComponentModel;

namespace ObbeNor
{
    /// <summary>
    /// Values are implicit, 0 for SimMan3GFamily up to 6 for CPUModule, so reordering members
    /// changes them.
    /// </summary>
    public enum ManikinFamilyType
    {
        [Description("SimMan 3G/Essential/Bleeding")]
        SimMan3GFamily,
        [Description("SimMan/SimBaby Classic")]
        SimManBaby,
        [Description("SimNewB Classic/ALS/SimJunior")]
        VitalSim,
        [Description("SimPad over USB")]
        SimPadUSB,
        [Description("SimPad")]
        SimPad,
        [Description("Simulator Link Box")]
        LinkBox,
        [Description("Simulator CPU")]
        CPUModule,
    }


}

/*
 * KeyLengthUnknown is 0, so an unset value reads as unknown length.
 */
namespace JaltaVik
{
    public enum WepKeyLengthEnum
    {
        KeyLengthUnknown = 0,
        KeyLength64Bit = 1,
        KeyLength128Bit = 2,
    }
}

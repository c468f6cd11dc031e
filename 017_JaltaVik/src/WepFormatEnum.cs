/*
 * ASCII is 0, so an unset WepFormatEnum defaults to ASCII.
 */
namespace JaltaVik
{
    public enum WepFormatEnum
    {
        ASCII = 0,
        Hex = 1,
    }
}

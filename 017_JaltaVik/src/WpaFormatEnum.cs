/*
 * Passphrase is 0, so an unset WpaFormatEnum defaults to Passphrase.
 */
namespace JaltaVik
{
    public enum WpaFormatEnum
    {
        Passphrase = 0,
        Hex64Characters = 1,
    }
}

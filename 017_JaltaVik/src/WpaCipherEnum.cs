/*
 * No member is 0; Both equals TKIP plus AES numerically (1 + 2).
 */
namespace JaltaVik
{
    public enum WpaCipherEnum
    {
        TKIP = 1,
        AES = 2,
        Both = 3,
    }
}

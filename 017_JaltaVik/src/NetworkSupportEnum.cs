/*
 * Numbering starts at 1, so default(NetworkSupportEnum), which is 0, matches no named member.
 */
namespace JaltaVik
{
    public enum NetworkSupportEnum
    {
        CableAndBand2G = 1,
        CableAndBand5G = 2,
        CableOnly = 3,
    }
}

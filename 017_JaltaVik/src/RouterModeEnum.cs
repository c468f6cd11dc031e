/*
 * Values are explicit, so integer casts depend on them: AP is 5, not 2.
 */
namespace JaltaVik
{
    public enum RouterModeEnum
    {
        Router = 0,
        Client = 1,
        AP = 5,
    }
}

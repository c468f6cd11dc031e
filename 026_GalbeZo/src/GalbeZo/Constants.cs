/*
 * Declares an empty class with no members; its constructor does nothing.
 */
namespace GalbeZo
{
    public class Constants
    {
        public Constants()
        {

        }
    }
}

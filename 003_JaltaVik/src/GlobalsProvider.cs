/*
 * Instance wrapper exposing the shared Globals.UI object for bindings that need an instance.
 */
namespace JaltaVik
{
    class GlobalsProvider
    {
        public UI UI
        {
            get
            {
                return Globals.UI;
            }
        }
    }
}

using System.Resources;
using System.Globalization;

namespace NetCommonLib
{
    public partial class Init
    {
        private Init() { }

        public static void init()
        {
            // Uses the name of the current thread's culture, for example "de-DE", as the argument
            // to the init overload.
            init(System.Globalization.CultureInfo.CurrentCulture.Name);
        }
    }
}

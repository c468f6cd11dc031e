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

        /// <summary>
        /// Makes the named culture the UI culture of the calling thread, so resource lookups use it.
        /// </summary>
        public static void init(string aCultureName)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(aCultureName);
        }
    }
}

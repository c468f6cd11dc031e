using System.Windows;

namespace JaltaVik
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Culture name that the background thread applies as its UI culture when it starts.
        /// </summary>
        public static string SelectedLanguage = "en-US";
    }
}

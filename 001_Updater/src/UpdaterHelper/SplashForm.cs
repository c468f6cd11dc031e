using System;
using System.Windows.Forms;

namespace UpdaterHelper
{
    /// <summary>
    /// Splash window shown while the product starts; remembers when it was shown
    /// </summary>
    public class SplashForm : Form
    {
        public DateTime SplashShown = DateTime.Now;

        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Shown += (s, e) => SplashShown = DateTime.Now;
        }
    }
}

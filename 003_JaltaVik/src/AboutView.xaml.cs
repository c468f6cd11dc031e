/*
 * Code-behind for the About window; the constructor loads its XAML.
 */
using System.Windows;

namespace JaltaVik
{
    public partial class AboutView : Window
    {
        public AboutView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows;
using System.Windows.Controls;

namespace ObbeNor
{
    /// <summary>
    /// Interaction logic for AboutView.xaml
    /// </summary>
    public partial class AboutView : Window
    {
        /// <summary>
        /// The window has no logic of its own beyond loading its XAML layout.
        /// </summary>
        public AboutView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control; InitializeComponent builds its XAML content.
 */
using System.Windows.Controls;

namespace JaltaVik
{
    public partial class ClientNetworkView : UserControl
    {
        public ClientNetworkView()
        {
            InitializeComponent();
        }
    }
}

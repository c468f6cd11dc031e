/*
 * Code-behind for a WPF user control; InitializeComponent builds its XAML content.
 */
using System.Windows.Controls;

namespace JaltaVik
{
    public partial class ClientBandView : UserControl
    {
        public ClientBandView()
        {
            InitializeComponent();
        }
    }
}

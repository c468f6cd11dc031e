/*
 * Code-behind for the setup-choices user control; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace JaltaVik
{
    /// <summary>
    /// Interaction logic for SetupChoicesView.xaml
    /// </summary>
    public partial class SetupChoicesView : UserControl
    {
        public SetupChoicesView()
        {
            InitializeComponent();
        }
    }
}

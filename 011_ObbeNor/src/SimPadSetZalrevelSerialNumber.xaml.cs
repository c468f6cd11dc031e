/*
 * Code-behind for a user control whose constructor only loads the layout defined in its XAML.
 */
using Microsoft.Win32;
using System.Windows.Controls;

namespace ObbeNor
{
    /// <summary>
    /// Interaction logic for SimPadSetZalrevelSerialNumber.xaml
    /// </summary>
    public partial class SimPadSetZalrevelSerialNumber : UserControl
    {
        public SimPadSetZalrevelSerialNumber()
        {
            InitializeComponent();
        }

    }
}

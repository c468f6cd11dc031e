/*
 * Code-behind for the simulator help view; its constructor only loads the layout defined in the
 * XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObbeNor
{
    /// <summary>
    /// Interaction logic for HelpFindSimulatorsView.xaml
    /// </summary>
    public partial class HelpFindSimulatorsView : UserControl
    {
        public HelpFindSimulatorsView()
        {
            InitializeComponent();
        }
    }
}

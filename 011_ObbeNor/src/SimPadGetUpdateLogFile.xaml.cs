using System.Windows.Controls;

namespace ObbeNor
{
    /// <summary>
    /// Interaction logic for SimPadGetUpdateLogFile.xaml
    /// </summary>
    public partial class SimPadGetUpdateLogFile : UserControl
    {
        public SimPadGetUpdateLogFile()
        {
            InitializeComponent();
        }
    }
}

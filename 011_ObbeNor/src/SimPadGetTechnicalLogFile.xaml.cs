using System.Windows.Controls;

namespace ObbeNor
{
    /// <summary>
    /// Interaction logic for SimPadGetTechnicalLogFile.xaml
    /// </summary>
    public partial class SimPadGetTechnicalLogFile : UserControl
    {
        public SimPadGetTechnicalLogFile()
        {
            InitializeComponent();
        }
    }
}

namespace ObbeNor
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SimPadUpgradeView.xaml
    /// </summary>
    public partial class SimPadUpgradeView : UserControl
    {
        /// <summary>
        /// Built by the XAML-generated InitializeComponent; holds no logic of its own.
        /// </summary>
        public SimPadUpgradeView()
        {
            this.InitializeComponent();
        }
    }
}

namespace ObbeNor
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SimPadAboutView.xaml
    /// </summary>
    public partial class SimPadAboutView : UserControl
    {
        /// <summary>
        /// Built by the XAML-generated InitializeComponent; holds no logic of its own.
        /// </summary>
        public SimPadAboutView()
        {
            this.InitializeComponent();
        }
    }
}

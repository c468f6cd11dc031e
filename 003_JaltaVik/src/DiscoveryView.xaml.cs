namespace JaltaVik {
    using System;
    using System.Windows.Controls;

    public partial class DiscoveryView : UserControl {
        /// <summary>
        /// Initializes a new instance of the DiscoveryView class.
        /// </summary>
        [Obsolete("This is here only to keep the designer working.", true)]
        public DiscoveryView() {
            // The parameterless constructor is marked obsolete as an error, so code cannot call
            // it; only the XAML designer uses it.
            InitializeComponent();
        }
    }
}

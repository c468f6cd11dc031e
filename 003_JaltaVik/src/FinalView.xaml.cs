namespace JaltaVik {
    using System.Windows.Controls;

    public partial class FinalView : UserControl {
        /// <summary>
        /// Initializes a new instance of the FinalView class.
        /// </summary>
        public FinalView() {
            InitializeComponent();
        }
    }
}

namespace JaltaVik {
    using System.Windows.Controls;

    public partial class ErrorView : UserControl {
        /// <summary>
        /// Initializes a new instance of the ErrorView class.
        /// </summary>
        public ErrorView() {
            InitializeComponent();
        }
    }
}

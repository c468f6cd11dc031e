namespace JaltaVik {
    using System.Windows.Controls;

    public partial class FirstView : UserControl {
        /// <summary>
        /// Initializes a new instance of the FirstView class.
        /// </summary>
        public FirstView() {
            InitializeComponent();
        }
    }
}

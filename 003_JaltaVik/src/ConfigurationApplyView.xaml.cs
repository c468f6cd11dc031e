/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaltaVik {
    public partial class ConfigurationApplyView : UserControl {
        public ConfigurationApplyView() {
            InitializeComponent();
        }
    }
}

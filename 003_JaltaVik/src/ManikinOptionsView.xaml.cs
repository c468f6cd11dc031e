using System.Windows;
using System.Windows.Controls;

namespace JaltaVik
{
  /// <summary>
  /// Interaction logic for ManikinOptionsView.xaml
  /// </summary>
  public partial class ManikinOptionsView : UserControl
  {
    public ManikinOptionsView()
    {
      // Loads the XAML-defined layout.
      InitializeComponent();
    }
  }
}

/*
 * Code-behind for the main window; a close is allowed or cancelled by the result of
 * MainViewModel.Closing.
 */
using System.Windows;

namespace ObbeNor
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			InitializeComponent();
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			var model = DataContext as MainViewModel;
			e.Cancel = !model.Closing();
		}
	}
}

/*
 * Hosts the missing-image dialog. The view model gets CloseRequest, which sets DialogResult and
 * closes the window through the dispatcher, so it also works when called from a worker thread.
 * Closing the window stops downloads and the USB polling timer.
 */
using System.Windows;

namespace ObbeNor.SimPad
{
	/// <summary>
	/// Interaction logic for SimPadMissingImageWindow.xaml
	/// </summary>
	public partial class SimPadMissingImageWindow : Window
	{
		private SimPadMissingImageViewmodel _viewModel;
		private bool _result;

		public SimPadMissingImageWindow(Window owner, bool USBCheckOnly, bool isPlusPlatform)
		{
			InitializeComponent();
			Owner = owner;
			_viewModel = new SimPadMissingImageViewmodel(CloseRequest, USBCheckOnly, isPlusPlatform);
			DataContext = _viewModel;
		}

		private void CloseRequest(bool result)
		{
			_result = result;
			this.Dispatcher.Invoke(() =>
			{
				DialogResult = result;
				Close();
			});
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			_viewModel.StopDownload();
			_viewModel.StopTicker();
		}
	}
}

using System.Windows;

namespace JaltaVik
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Window shell; its behaviour lives in the bound view model.
		/// </summary>
		public MainWindow()
		{
			InitializeComponent();
		}
	}
}

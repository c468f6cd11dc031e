/*
 * WPF code-behind that only builds this control's XAML-defined content on construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObbeNor
{
	public partial class SimPadDateAndTimeView : UserControl
	{
		public SimPadDateAndTimeView()
		{
			InitializeComponent();
		}
	}
}

/*
 * Code-behind for the SimPad USB WPF user control; its only work is loading the layout defined in
 * the control's XAML when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObbeNor
{
    //----------------------------------------------------------------------------------
    public partial class SimPadUSBView : UserControl
    {
        //--------------------------------------------------------------------------------------
        public SimPadUSBView()
        {
            InitializeComponent();
        }   
    }//close class
}

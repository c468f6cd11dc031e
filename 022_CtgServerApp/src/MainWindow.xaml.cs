/*
 * Window that takes the view model as its DataContext. It ends the process with exit code 0 when
 * the server raises ShutdownEvent, and disposes the view model after the window closes.
 */
using System;
using System.Windows;

namespace CtgServerApp
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    public MainWindow()
    {
      InitializeComponent();
      this.DataContext = vm;
      vm.Server.ShutdownEvent += Server_ShutdownEvent;
    }

    void Server_ShutdownEvent()
    {
      Environment.Exit(0);
    }

    Application_VM vm = new Application_VM();

    private void Window_Closed(object sender, EventArgs e)
    {
      vm.Dispose();
    }
  }
}

/*
 * Registers a process-wide handler for unhandled exceptions before normal startup. The handler
 * shows the exception text in a message box and then writes the same text to APPERROR.txt on the
 * user's desktop, replacing any earlier file.
 */
using System;
using System.Windows;
using System.IO;

namespace CtgServerApp
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application
  {
    protected override void OnStartup(StartupEventArgs e)
    {
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
      base.OnStartup(e);
    }
    private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      MessageBox.Show(e.ExceptionObject.ToString());
      StreamWriter outfile = File.CreateText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "APPERROR.txt"));
      outfile.WriteLine(e.ExceptionObject.ToString());
      outfile.Close();
     }

  }
}

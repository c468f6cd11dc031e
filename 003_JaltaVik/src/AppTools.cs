using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;
using System.Windows;
using Microsoft.Win32;

namespace JaltaVik
{
  internal static class AppTools
  {
    public static string ProgramVersion
    {
      get
      {
        string ret = "0.0.0.0";
        try
        {
          RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Zalrevel Medical\Zalrevel 3G Network Configuration");
          ret = regkey.GetValue("Version") as string;
        }
        catch
        {
        }

        return ret;
      }
    }

    /// <summary>
    /// Program name
    /// </summary>
    public static string ProgramName
    {
      get
      {
        // The name is run through Localization so that its translation is shown.
        return Localization.Translate("SimMan 3G Network Configuration Tool");
      }
    }

    /// <summary>
    /// Text to use for about box
    /// </summary>
    public static string AboutText
    {
      get
      {
        return Localization.Translate("About {0}", ProgramName);
      }
    }

    /// <summary>
    /// Is the user elevated?
    /// </summary>
    /// <returns>true if is elevated/administrator</returns>
    public static bool IsElevated()
    {
      WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
      return principal.IsInRole(WindowsBuiltInRole.Administrator);
    }

    /// <summary>
    /// Try to restart with admin rights, so vista will behave nicely.
    /// </summary>
    public static void RestartElevated()
    {
      if (!IsElevated())
      {
        // We need to leave current execution. All processes must be terminated because only one application is allowed to open the Router Config page at a time
        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
          // RunElevated starts another process as admin. http://msdn.microsoft.com/en-us/library/ms950431.aspx
          String appLocation = Assembly.GetExecutingAssembly().Location;
          if (Application.Current != null && Application.Current.MainWindow != null)
          {
            // The window is closed before the new process starts, so only one instance reaches the
            // router configuration page.
            Application.Current.MainWindow.Close();
          }
          RunElevated(appLocation);
        }));
      }
    }


    private static bool RunElevated(string fileName)
    {
      ProcessStartInfo processInfo = new ProcessStartInfo();
      // "runas" requests elevation through the UAC prompt; declining raises Win32Exception.
      processInfo.Verb = "runas";
      processInfo.FileName = fileName;
      try
      {
        System.Diagnostics.Process.Start(processInfo);
        return true;
      }
      catch (Win32Exception)
      {
        //Do nothing. Probably the user declined to run as administrator
      }

      return false;
    }

  }
}

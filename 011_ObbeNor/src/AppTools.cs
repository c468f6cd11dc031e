/*
 * Static helpers shared across the program: the displayed name and version, the localized About
 * caption, the program folder, and a check-and-relaunch path for administrator rights.
 * RestartElevated queues work on the WPF dispatcher that closes the main window and then starts
 * this same executable through RunElevated.
 */
using Microsoft.Win32;

using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows;

namespace ObbeNor
{
    static class AppTools
    {
        public static string ProgramVersion
        {
            get
            {
                string version = "0.0.0.0";
                try
                {
                    RegistryKey manikinUpdate = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Zalrevel Medical\ObbeNor");
                    version = manikinUpdate.GetValue("Version") as string;
                }
                catch { }
                return version;
            }
        }

        public static string ProgramName
        {
            get
            {
                return ObbeNor.Properties.Resources.AppTitle;
            }
        }

        public static string AboutText
        {
            get
            {
                // ProgramName fills the {0} placeholder of the translated format.
                return Localization.Translate("About {0}", ProgramName);
            }
        }

        public static bool IsElevated()
        {
            return new System.Security.Principal.WindowsPrincipal(
                System.Security.Principal.WindowsIdentity.GetCurrent()).IsInRole(
                System.Security.Principal.WindowsBuiltInRole.Administrator);
        }

        public static void RestartElevated()
        {
            // Does nothing when the process already runs as administrator.
            if (!IsElevated())
            {
                // BeginInvoke queues the work, so the caller returns before the window closes and
                // the new process starts.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    string executingAssemblyLocation = Assembly.GetExecutingAssembly().Location;

                    if (System.Windows.Application.Current != null && System.Windows.Application.Current.MainWindow != null)
                        System.Windows.Application.Current.MainWindow.Close();

                    RunElevated(executingAssemblyLocation);
                }));
            }
        }

        private static bool RunElevated(string fileName)
        {
            ProcessStartInfo processInfo = new ProcessStartInfo();
            // The runas verb asks Windows to start the file with administrator rights, which shows
            // the elevation prompt; declining it raises Win32Exception, caught here so the method
            // returns false.
            processInfo.Verb = "runas";
            processInfo.FileName = fileName;
            try
            {
                Process.Start(processInfo);
                return true;
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
            return false;
        }

        private static string programPath;
        public static string ProgramPath
        {
            get
            {
                // Computed on first access and cached for later calls.
                if (programPath == null)
                    programPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return programPath;
            }
        }
    }
}

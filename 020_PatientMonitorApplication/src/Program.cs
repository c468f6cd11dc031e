/*
 * Entry point that starts the monitor client. It blocks a second instance through a named mutex,
 * with separate names for EFM and non-EFM starts, unless an "AllowMultiple" argument is given. It
 * then sets the language from the installation's registry entry and the arguments, forces the
 * settings file to load, applies a "Connect:" argument and initialises StartupLib with the program
 * name. The monitor mode is chosen from the arguments or the saved setting, the main form runs
 * until it closes, and the mode in use is then saved. Any exception is shown in a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Configuration;
using System.Threading;
using Zalrevel.Startup;
using ElteNoPublic.Startup;
using ElteNoPublic.Tools;
using ZalrevelUtil;
using NetClientLib;
using PatientMonitorApplication.Properties;
using UnifiedTools;
using static UnifiedTools.InstallationManager;
using SapsCommonResources;
using NetDataLib;

namespace PatientMonitorApplication
{

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // Searches the whole command line text, so "EFMMode:EFM" anywhere in it, even
                // inside a longer argument, counts.
                bool bEFMMode = Environment.CommandLine.Contains("EFMMode:EFM");
                Mutex instanceMutex = null;

                // True when no argument equals "AllowMultiple" exactly.
                if ((args.Length == 0) || ((args.Length > 0) && (Array.Find(args, element => element == "AllowMultiple") == null)))
                {
                    // The suffix gives EFM starts their own name, so one EFM and one non-EFM
                    // instance can run side by side.
                    string globalMutexString = "GlobalMutex_PM";

                    if (bEFMMode)
                        globalMutexString += "_EFM";

                    bool createdNew = false;
                    // If the name already exists, createdNew is false and this start returns
                    // silently.
                    instanceMutex = new Mutex(true, globalMutexString, out createdNew);
                    if (createdNew == false)
                    {
                        return; // Existing instance running
                    }
                }

                var installation = InstallationManager.Instance.GetInstallation(InstallationEnum.PatientMonitor);
                var selectedLanguageRegistryLookupFolderPath = Path.Combine("Languages", "Patient Monitor");

                var selectedLanguage = installation.GetProductRegistryEntry(selectedLanguageRegistryLookupFolderPath, "Selected");

                SapsCommonResources.Translator.setCultureInfoFromStartArgs(args, selectedLanguage);
                SapsCommonResources.Translator.SapsCommonResourcesBridge_enableBridge();
                AssemblyInfo.Initialize();
                try
                {
                    // Reading a setting loads the user configuration, so a broken file raises
                    // ConfigurationErrorsException here rather than later.
                    Settings.Default.MyState.ToString();
                }
                catch (ConfigurationErrorsException e)
                {
                    StartupLib.HandleConfigurationErrorsException(e);
                }

                if(args.Length > 0)
                {
                    var connectArgument = Array.Find(args, element => element.StartsWith("Connect:"));
                    if(null != connectArgument)
                    {
                        // Removes the 8 characters of "Connect:"; for example, "Connect:pc1"
                        // becomes "pc1".
                        connectArgument = connectArgument.Substring(8);
                        Zalrevel.Startup.StartupLib.ChangeAutoConnectArgs(connectArgument);
                    }
                }

                var applicationName = AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.ProgramName);
                if (bEFMMode)
                    applicationName = applicationName.Replace("Zalrevel ", "Zalrevel EFM ");
                StartupLib.Initialize(applicationName);

                Log.Info("Application Version: " + AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.Version));
                Log.Info("Application BuildDate: " + AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.BuildDate));

                // An EFM start sets the mode for this session only; "NoAutoConnect" clears auto
                // connect and the saved mode; "EFMMode:PM" saves PM; with none of these, the saved
                // mode is used.
                if (bEFMMode)
                {
                    SessionManager.get().PatientMonitorEFMMode = "EFM";
                }
                else
                {
                    string argFound = (args.Length > 0) ? Array.Find(args, element => element == "NoAutoConnect") : null;
                    if (argFound != null)
                    {
                        Zalrevel.Startup.StartupLib.ClearAutoConnect();
                        SessionManager.get().PatientMonitorEFMMode = null;
                        Settings.Default.PatientMonitorEFMMode = null;
                        Settings.Default.Save();
                    }
                    else if (Environment.CommandLine.Contains("EFMMode:EFM"))
                    {
                        SessionManager.get().PatientMonitorEFMMode = "EFM";
                        Settings.Default.PatientMonitorEFMMode = "EFM";
                        Settings.Default.Save();
                    }
                    else if (Environment.CommandLine.Contains("EFMMode:PM"))
                    {
                        SessionManager.get().PatientMonitorEFMMode = "PM";
                        Settings.Default.PatientMonitorEFMMode = "PM";
                        Settings.Default.Save();
                    }
                    else
                    {
                        SessionManager.get().PatientMonitorEFMMode = Settings.Default.PatientMonitorEFMMode;
                    }
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Blocks until the form's message loop ends.
                Application.Run(new PatientMonitorApplicationForm());
                // Saves the mode in use at exit so the next start without arguments reuses it,
                // except after an EFM start, which sets the mode for that run only.
                if (!bEFMMode)
                {
                    Settings.Default.PatientMonitorEFMMode = SessionManager.get().PatientMonitorEFMMode;
                    Settings.Default.Save();
                }
                // Keeps the mutex object reachable until here, so it cannot be collected and
                // release the name while the form is running.
                GC.KeepAlive(instanceMutex);
            }
            catch (Exception ex)
            {
                // Any exception during start-up or the run is shown as its full text.
                MessageBox.Show(ex.ToString());
            }
        }
    }
}

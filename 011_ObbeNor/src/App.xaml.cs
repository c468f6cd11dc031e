/*
 * Starts the WPF application. It records the system UI language, switches the thread UI culture to
 * the language saved in the installation registry, hooks exception logging and busy-cursor
 * updates, and then shows the main window with its view model. The startup checks and the view
 * model's Start run only after the window has loaded, and a failure in either closes the window.
 * StartupCheck also assigns garmelix, so that field is set only from that point on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using UnifiedTools;
using ObbeNor.Properties;

namespace ObbeNor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Null until StartupCheck runs from the main window's Loaded handler.
        /// </summary>
        internal static GarmeLix garmelix;

        /// <summary>
        /// Returns false after a warning when Tools.IsRunning reports a process from the listed
        /// names. When another instance is reported, it asks the user and either kills that
        /// instance or returns false. True lets startup continue.
        /// </summary>
        private static bool StartupCheck(MainWindow window)
        {
            garmelix = new GarmeLix();

            List<Process> processes;

            List<string> runningExclude = new List<string>()
            {
                "ManikinUpdateClient", "SimBMUpdate", "JaltaVik", "PatientMonitorApplication", "InstructorApplication"
            };

            if (Tools.IsRunning(runningExclude, out processes))
            {
                // Each reported process adds its executable's file description on its own line,
                // and the process count picks the plural or singular message format.
                var list = string.Join("\n", processes.ConvertAll<string>((p) => FileVersionInfo.GetVersionInfo(p.MainModule.FileName).FileDescription).ToArray());
                var text = processes.Count > 1 ?
                    Localization.Translate(ObbeNor.Properties.Resources.WarningCannotStartFormat, AppTools.ProgramName, list) :
                    Localization.Translate(ObbeNor.Properties.Resources.WarningCannotStartFormatSingle, AppTools.ProgramName, list);
                MessageBox.Show(window, text, AppTools.ProgramName, MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return false;
            }

            List<int> al;
            if (Tools.IsAlreadyRunning(out al))
            {
                if (MessageBox.Show(window, AppTools.ProgramName + Localization.Translate(ObbeNor.Properties.Resources.WarningAlreadyRunning), AppTools.ProgramName, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    // Kills and re-checks in a loop, so this passes only once no other instance is
                    // reported.
                    while (Tools.IsAlreadyRunning(out al))
                    {
                        Tools.KillProcesses(al);
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;

        }

        public static string SelectedLanguage;
        public static string SystemLanguage;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Keeps the system UI language before the saved choice replaces the thread culture, so
            // the two can differ (app settings are read-only at run time).
            SystemLanguage = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

            // Reads the saved language from the ManikinUpdate installation's registry; a missing
            // entry falls back to "en".
            var selectedLanguage = InstallationManager.Instance.GetInstallation(InstallationManager.InstallationEnum.ManikinUpdate).GetProductRegistryEntry(System.IO.Path.Combine("Languages", "Simulator Update"), "Selected");
            if (selectedLanguage == null)
            {
                selectedLanguage = "en";
            }
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(selectedLanguage);
            SelectedLanguage = selectedLanguage;

            Current.DispatcherUnhandledException += OnDispatcherUnhandledException;

            BackgroundThread.Instance.PropertyChanged += BackgroundThread_PropertyChanged;

            var window = new MainWindow();

            this.MainWindow = window;

            var viewModel = new MainViewModel();

            window.DataContext = viewModel;

            // The checks run here rather than before Show, so their message boxes have a visible
            // owner. Topmost is set before Show and cleared once loaded, so the window comes to
            // the front without staying above other windows.
            window.Loaded += (o, r) =>
            {
                window.Activate();
                window.Topmost = false;
                window.Focus();

                if (!StartupCheck(window))
                {
                    window.Close();
                    return;
                }

                if (!viewModel.Start())
                {
                    window.Close();
                }
            };

            window.Topmost = true;

            window.Show();
        }
        /// <summary>
        /// Only logs; e.Handled stays false, so WPF's default unhandled-exception handling still
        /// follows.
        /// </summary>
        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Log.Error(e.Exception, "Unhandled exception");
        }

        /// <summary>
        /// This may be raised off the UI thread, so the cursor change is queued to the dispatcher.
        /// Current is checked again inside because the application can shut down before the action
        /// runs. Any property change re-reads IsRunning.
        /// </summary>
        private void BackgroundThread_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Application.Current == null)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                                    {
                                                                        if (Application.Current != null && Application.Current.MainWindow != null)
                                                                            Application.Current.MainWindow.Cursor = BackgroundThread.Instance.IsRunning ? Cursors.Wait : Cursors.Arrow;
                                                                    }));
        }
    }
}

namespace JaltaVik {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Configuration;
    using UnifiedTools;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Threading;
    using JaltaVik.Properties;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {

        private static bool StartupCheck(MainWindow window) {
			List<int> processIds;
			if (Tools.IsRunning("ManikinUpdateClient")) {
				// Without the command-line switch the other tool is left running and this app
				// exits; with it, the loop kills instances until none remain, ignoring failures
				// such as a process that already exited.
				if (Environment.GetCommandLineArgs().Contains("/close3gconfigtool")) {
					while (Process.GetProcessesByName("ManikinUpdateClient").Length > 0) {
						try {
							Process.GetProcessesByName("ManikinUpdateClient")[0].Kill();
							System.Threading.Thread.Sleep(100);
						} catch {
						}
					}
				} else {
					MessageBox.Show(window, string.Format(JaltaVik.Properties.Resources.cannotRunWhileConfigToolIsRunning, AppTools.ProgramName));
					return false;
				}

			}
            if (Tools.IsAlreadyRunning(out processIds)) {
                if (MessageBox.Show(window, string.Format(JaltaVik.Properties.Resources.questionKillOtherInstanceOfApp, AppTools.ProgramName), AppTools.ProgramName, MessageBoxButton.OKCancel) == MessageBoxResult.OK) {
                    // Repeats until no other instance is found, so instances started meanwhile are
                    // killed too; this does not finish while another copy keeps coming back.
                    while (Tools.IsAlreadyRunning(out processIds)) {
                        Tools.KillProcesses(processIds);
                    }
                } else {
                    return false;
                }
            }
            return true;
        }

        protected override void OnStartup(StartupEventArgs e) {
            base.OnStartup(e);
            // The stored language choice takes precedence over the system UI culture; "en" is used
            // when none is stored.
            var lang = InstallationManager.Instance.GetInstallation((InstallationManager.InstallationEnum)5).GetProductRegistryEntry(Path.Combine("Languages", "3G Network Configuration"), "Selected");
            if (lang == null) {
                lang = "en";
            }

            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
            SelectedLanguage = lang;

            Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
			BackgroundThread.Instance.PropertyChanged += BackgroundThread_PropertyChanged;
            MainWindow window = new MainWindow();
            this.MainWindow = window;
            MainViewModel model = new MainViewModel();
            window.DataContext = model;
            // Startup checks run after the window is loaded so the message boxes have an owner
            // window; Topmost is set before Show and cleared here to bring the window to the front
            // once.
            window.Loaded += delegate(object o, RoutedEventArgs r) {
                window.Activate();
                window.Topmost = false;
                window.Focus();
                bool ok = StartupCheck(window);
                if (ok) {
                    if (!model.Start()) {
                        window.Close();
                    }
                } else {
                    window.Close();
                }
            };
            window.Topmost = true;
            window.Show();
        }

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
            // The exception is only logged; e.Handled stays false, so the default handling still
            // happens.
            Log.Error(e.Exception, "Unhandled exception");
        }

		private void BackgroundThread_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			// PropertyChanged can be raised from the background thread, so the cursor change is
			// marshalled to the UI dispatcher.
			Application.Current.Dispatcher.BeginInvoke(new Action(
				() => {
					if (Application.Current.MainWindow != null) {
						Application.Current.MainWindow.Cursor =  BackgroundThread.Instance.IsRunning ? Cursors.Wait : Cursors.Arrow;
					}
				}
			), null);
		}
	}
}

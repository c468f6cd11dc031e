/*
 * Serves as a shared view model for window-level toggles and commands: opening the log file or
 * folder, Windows network tools, the documentation viewer, and a single About window. It
 * subscribes to BackgroundThread's IsRunning changes and re-raises them as IsNotRunning, so bound
 * controls can disable themselves while work runs. Each command property returns a new
 * DelegateCommand on every read.
 */
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;

namespace JaltaVik
{
    public class UI : NotifyPropertyChangedBase
    {
        public UI()
        {
            // Touching Instance creates the singleton and starts its worker thread if that has not
            // happened yet.
            BackgroundThread.Instance.PropertyChanged += Instance_PropertyChanged;
        }

        void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Matches the property name as a string and runs on whichever thread raised the
            // change, often the worker thread.
            if (e.PropertyName == "IsRunning")
                NotifyPropertyChanged(() => IsNotRunning);
        }
        public bool IsNotRunning { get { return !BackgroundThread.Instance.IsRunning; } }

        private bool showDetails;
        public bool ShowDetails
        {
            get { return showDetails; }
            set
            {
                if (showDetails == value) return;
                showDetails = value;
                NotifyPropertyChanged(() => ShowDetails);
            }
        }
        private bool showAdvancedSettings;
        public bool ShowAdvancedSettings
        {
            get { return showAdvancedSettings; }
            set
            {
                if (showAdvancedSettings == value) return;
                showAdvancedSettings = value;
                NotifyPropertyChanged(() => ShowAdvancedSettings);
            }
        }
        private void OpenLogFile()
        {
            System.Diagnostics.Process.Start(Log.FilePath);
        }
        public ICommand OpenLogFileCommand
        {
            get { return new DelegateCommand(o => OpenLogFile()); }
        }
        private void OpenLogFolder()
        {
            System.Diagnostics.Process.Start(Path.GetDirectoryName(Log.FilePath));
        }
        public ICommand OpenLogFolderCommand
        {
            get { return new DelegateCommand(o => OpenLogFolder()); }
        }
        private void WindowsNetworkConnections()
        {
            // ncpa.cpl opens the Windows Network Connections control panel.
            System.Diagnostics.Process.Start("ncpa.cpl");
        }
        public ICommand WindowsNetworkConnectionsCommand
        {
            get { return new DelegateCommand(o => WindowsNetworkConnections()); }
        }
        private void WindowsIPConfiguration()
        {
            // /k keeps the console window open after ipconfig /all has printed.
            System.Diagnostics.Process.Start("cmd", "/k \"ipconfig /all\"");
        }
        public ICommand WindowsIPConfigurationCommand
        {
            get { return new DelegateCommand(o => WindowsIPConfiguration()); }
        }
        private void ConfigurationGuide()
        {
            ShowHelpFile("manikinUpdateHelp");
        }
        private static void ShowHelpFile(string helpFile)
        {
            string launcher = "";
            try
            {
                // OpenSubKey returns null for a missing key, so a missing key or value throws here
                // and falls through to the Path value joined with DocumentationViewer.exe.
                launcher = Registry.LocalMachine.OpenSubKey(@"Software\Zalrevel Medical\Zalrevel Documentation Viewer", false).GetValue("LaunchPath").ToString();
            }
            catch
            {
                // If the fallback key is also missing, the viewer is reported as not found.
                try
                {
                    launcher = Path.Combine(Registry.LocalMachine.OpenSubKey(@"Software\Zalrevel Medical\Zalrevel Documentation Viewer", false).GetValue("Path").ToString(), "DocumentationViewer.exe");
                }
                catch
                {
                    MessageBox.Show("The documentation viewer could not be found.");
                    return;
                }
            }
            // For example, ConfigurationGuide passes "doc=manikinUpdateHelp" to the viewer.
            string args = "doc=" + helpFile;
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = launcher,
                Arguments = args
            });
        }
        public ICommand ConfigurationGuideCommand
        {
            get { return new DelegateCommand(o => ConfigurationGuide()); }
        }
        private void About()
        {
            // Keeps at most one About window: a second request activates the open one. The Closed
            // handler clears the field so the next request creates a new window.
            if (window != null)
            {
                window.Activate();
                return;
            }
            window = new AboutView();
            window.DataContext = new AboutViewModel();
            window.Closed += (o, e) => { window = null; };
            // Owning the window by the main window keeps it above the main window and ties it to
            // that window's lifetime.
            window.Owner = Application.Current.MainWindow;
            window.Show();
        }
        public ICommand AboutCommand
        {
            get { return new DelegateCommand(o => About()); }
        }
        public string AboutText { get { return AppTools.AboutText; } }
        AboutView window;
        private bool showAdditionalInformation;
        public bool ShowAdditionalInformation
        {
            get { return showAdditionalInformation; }
            set
            {
                if (showAdditionalInformation == value)
                    return;
                showAdditionalInformation = value;
                NotifyPropertyChanged(() => ShowAdditionalInformation);
            }
        }
        private void CloseWindow(Window w)
        {
            // The command parameter is cast with as, so a missing or non-Window parameter does
            // nothing.
            if (w != null)
                w.Close();
        }
        public System.Windows.Input.ICommand CloseWindowCommand
        {
            get { return new DelegateCommand(o => CloseWindow(o as Window)); }
        }
    }
}

/*
 * View model behind the main window's menus and toggles. It mirrors the background worker's
 * running state as IsNotRunning and holds two change-notified visibility flags. It exposes
 * commands that open the log file or folder, Windows network tools, an external documentation
 * viewer, a single About window, and a close action for a passed-in window.
 */
using ObbeNor.Properties;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace ObbeNor
{
    /// <summary>
    /// ViewModel with data and event handlers for the views
    /// </summary>
    public class UI : NotifyPropertyChangedBase
    {
        #region local variables
        private bool showDetails;
        /// <summary>
        /// The About window currently shown. It is null when none is open.
        /// </summary>
        private AboutView window;
        private bool showAdditionalInformation;
        #endregion

        #region constructor
        public UI()
        {
            // Subscribes to the BackgroundThread singleton for the object's lifetime. Nothing here
            // unsubscribes.
            BackgroundThread.Instance.PropertyChanged += Instance_PropertyChanged;
        }

        private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsRunning")
            {
                // IsNotRunning has no backing field, so it must be re-announced whenever the
                // worker's IsRunning changes.
                NotifyPropertyChanged(() => this.IsNotRunning);
            }
        }
        #endregion

        #region properties
        public bool IsNotRunning
        {
            get { return !BackgroundThread.Instance.IsRunning; }
        }
        public bool ShowDetails
        {
            get
            {
                return this.showDetails;
            }
            set
            {
                // Setting the same value raises no notification.
                if (this.showDetails == value) return;
                this.showDetails = value;
                NotifyPropertyChanged(() => ShowDetails);
            }
        }
        #endregion

        #region event handlers
        private void OpenLogFile()
        {
            // Starts the log file through the shell, so it opens in whatever program is associated
            // with its type.
            Process.Start(Log.FilePath);
        }

        public ICommand OpenLogFileCommand
        {
            get
            {
                // Each read of the property returns a new command instance.
                return new DelegateCommand(o => OpenLogFile());
            }
        }

        private void OpenLogFolder()
        {
            Process.Start(System.IO.Path.GetDirectoryName(Log.FilePath));
        }

        public ICommand OpenLogFolderCommand
        {
            get
            {
                return new DelegateCommand(o => OpenLogFolder());
            }
        }

        private void WindowsNetworkConnections()
        {
            // Opens the Windows Network Connections control panel.
            Process.Start("ncpa.cpl");
        }

        public ICommand WindowsNetworkConnectionsCommand
        {
            get
            {
                return new DelegateCommand(o => WindowsNetworkConnections());
            }
        }

        private void WindowsIPConfiguration()
        {
            // /k keeps the console open after ipconfig /all prints, so the output stays readable.
            Process.Start("cmd", "/k \"ipconfig /all\"");
        }

        public ICommand WindowsIPConfigurationCommand
        {
            get
            {
                return new DelegateCommand(o => WindowsIPConfiguration());
            }
        }

        private void ConfigurationGuide()
        {
            string documentName = "manikinUpdateHelp";
            // When the viewer's registry key or Path value is missing, the viewer is reported as not found.
            string viewerPath;
            // If the registry key or its Path value is missing, the null result throws inside the
            // try. The catch turns any such failure into a message box.
            try
            {
                viewerPath = System.IO.Path.Combine(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Zalrevel Medical\\Zalrevel DOcumentation Viewer", false).GetValue("Path").ToString(), "DocumentationViewer.exe");
            }
            catch
            {
                MessageBox.Show("The documentation viewer could not be found.");
                return;
            }
            // Asks the viewer to open the manikinUpdateHelp document.
            string arguments = "doc=" + documentName;
            Process.Start(new ProcessStartInfo() { FileName = viewerPath, Arguments = arguments });
        }

        public ICommand ConfigurationGuideCommand
        {
            get
            {
                return new DelegateCommand(o => ConfigurationGuide());
            }
        }

        private void About()
        {
            // Only one About window is kept. Another request brings the open one to the front.
            if (window != null)
            {
                window.Activate();
                return;
            }

            window = new AboutView();
            window.DataContext = new AboutViewModel();
            // Clearing the field on close lets the next request create a fresh window.
            window.Closed += (o, e) => window = null;
            window.Owner = Application.Current.MainWindow;

            window.Show();
        }

        public ICommand AboutCommand
        {
            get
            {
                return new DelegateCommand(o => About());
            }
        }

        public string AboutText
        {
            get { return AppTools.AboutText; }
        }

        public bool ShowAdditionalInformation
        {
            get
            {
                return this.showAdditionalInformation;
            }
            set
            {
                // Setting the same value raises no notification.
                if (this.showAdditionalInformation == value) return;
                this.showAdditionalInformation = value;
                NotifyPropertyChanged(() => ShowAdditionalInformation);
            }
        }

        private void CloseWindow(Window w)
        {
            if (w != null)
            {
                w.Close();
            }
        }

        public ICommand CloseWindowCommand
        {
            get
            {
                // The command parameter must be a Window. Any other value, or null, does nothing.
                return new DelegateCommand(o => CloseWindow(o as Window));
            }
        }

        #endregion
    }
}

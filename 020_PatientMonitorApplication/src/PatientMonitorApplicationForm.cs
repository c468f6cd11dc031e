/*
 * Hosts the main window of the patient monitor client and drives its start, reconnect and
 * shutdown. The constructor sets up translation, a splash screen timed by a thread-pool timer, the
 * firewall rule, the hosted PMControl and a WPF application object, and registers connection and
 * parameter callbacks with StartupLib. Load waits for the timer's flag, checks the session
 * licence, then retries StartupLib.Startup, whose AfterStartup callback runs the registered
 * callbacks and starts parameter updates and connection checks. ConnectionLost stores the last
 * started session ID and ConnectionRestored compares it with the current one to resume, abort or
 * report an error. Window size, location, state, full-screen flag and screen index are kept in
 * Settings under separate EFM and non-EFM keys, and custom window messages reach the same handlers
 * as the menu items.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Zalrevel.Startup;
using ElteNo;
using ElteNoPublic.Startup;
using ElteNoPublic.Tools;
using ElteNoWPF.InputDialog;
using ElteNoWPF.Manikin_PC_Status;
using ZalrevelUtil;
using Microsoft.Win32;
using Application = System.Windows.Forms.Application;
using Timer = System.Timers.Timer;
using NetClientLib;
using NetDataLib;
using PatientMonitorApplication.Properties;
using SapsCommonResources;

namespace PatientMonitorApplication
{
    public class PatientMonitorApplicationForm : Form
    {
        /// <summary>
        /// Monitor view hosted in monitorPanel; it is created after InitializeComponent because the
        /// panel must exist before it can be added.
        /// </summary>
        private PMControl pmControl;
        private readonly NameValueCollection allAppSettings = ConfigurationManager.AppSettings;
        private Splash splash;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so its handler only sets
        /// hideSplash instead of touching the splash window.
        /// </summary>
        private Timer splashTimer;
        private InputDialog_VM inputDialog;
        /// <summary>
        /// Written by the timer thread and polled by the Load handler on the UI thread.
        /// </summary>
        private bool hideSplash;         // taken out in splashTimer_Elapsed function, later path in Main Form load.
        /// <summary>
        /// Milliseconds.
        /// </summary>
        private int splashDisplayTime = 2000; // Two seconds
        /// <summary>
        /// Set by ConnectionLost and compared in ConnectionRestored; a value of 0 is treated as a
        /// mismatch there, so the restore is aborted.
        /// </summary>
        private int lastSessionID;

        #region Taskbar
        /// <summary>
        /// Handled in WndProc to show the form's own exit menu while the window is borderless.
        /// </summary>
        public const int WM_TaskbarRClick = 0x0313;
        public const int WM_USER = 0x0400; 
        /// <summary>
        /// Derived values: 0x0400 + 0x205 = 0x605, so WM_FULLSCREEN is 0x606, WM_SHOWLABSDIALOG
        /// 0x607, WM_MINIMIZE 0x608 and WM_MYABOUT 0x609.
        /// </summary>
        public const int WM_MYHELP = WM_USER + 0x205; 
        public const int WM_FULLSCREEN = WM_MYHELP + 1; 
        public const int WM_SHOWLABSDIALOG = WM_FULLSCREEN + 1; 
        public const int WM_MINIMIZE = WM_SHOWLABSDIALOG + 1; 
        public const int WM_MYABOUT = WM_MINIMIZE + 1; 
        /// <summary>
        /// 0x609 + 7 = 0x610; none of the values between WM_MYABOUT and this one is handled in
        /// WndProc.
        /// </summary>
        public const int WM_MOVESCREEN = WM_MYABOUT + 7; 
        #endregion

        /// <summary>
        /// Owns contextMenuStrip1 and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Panel monitorPanel;
        private System.Windows.Forms.ToolStripMenuItem fullScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem debugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parameterLoggingToolStripMenuItem;

        public PatientMonitorApplicationForm()
        {
            // Runs before the translator, firewall and logging calls that follow in this
            // constructor.
            FolderManager.Init("Client_PM");

            Translator.QueryAboutChangingSystemLocale(Translator.SpecificLocale, this);

            ZalrevelTranslator translator = new ZalrevelTranslator();
            // Lets the translator look up strings in this assembly's Resources file in addition to
            // the resource managers it already has.
            translator.addResourceManager(new ResourceManager("PatientMonitorApplication.Properties.Resources", Assembly.GetExecutingAssembly()));
            NetParamLibCS.CultureConverter.ActiveTranslator = translator;
            ZalrevelUtil.Util.MainForm = this;


            // The interval is counted from here, so the time spent on firewall checks and
            // InitializeComponent counts toward the splash time.
            splashTimer = new Timer();

            // Set the interval time to two seconds (one seconds equals 1000)
            splashTimer.Interval = splashDisplayTime;

            // Enable the timer
            splashTimer.Elapsed += splashTimer_Elapsed;
            // Elapsed fires only once because its handler disables the timer again.
            splashTimer.Enabled = true;

            // Start the Splash
            splash = Splash.get();
            splash.SetImage(Resources.splash_pm);
            splash.ShowSplash();

            // Fix firewall
            try
            {
                // A failed check or repair is only logged, and start-up continues.
                if (!FirewallManager.CheckPMFirewall())
                {
                    FirewallManager.RepairPMFirewall();
                }
            }
            catch (Exception ex)
            {
                Log.Info(ex.ToString());
            }

            // Enable PupilMonitor routines: "enablePupilMonitor" is set in App.config, as AppSettings
            // are read-only at run time and the log writer reads it before this form exists.
            
            InitializeComponent();
            // Overwrites the name "PatientMonitorApplicationForm" that InitializeComponent
            // assigns.
            Name = AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.ProgramName);
            pmControl = new PMControl(this);
            monitorPanel.Controls.Add(pmControl);

            // WPF dialogs need a System.Windows.Application; WPF exists on Windows only, and its
            // types are touched in a method of their own so the form builds elsewhere too.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // Called from a separate method, so the WPF types are touched only when the
                // platform check passes.
                CreateWpfApplication();
            }

            // Must exist before its SetupParameters is registered on the next lines.
            inputDialog = new InputDialog_VM();

            // These callbacks run later, when AfterStartup calls ConnectionEstablishedInvoke and
            // ParameterInitialiseInvoke.
            StartupLib.AddConnectionEstablished(ConnectionObtained);
            StartupLib.AddParameterInitialiser(SetupParameters);
            StartupLib.AddParameterInitialiser(inputDialog.SetupParameters);

            // Copies the form's position and size to the input dialog each time the window moves;
            // a resize that keeps the top-left corner fixed does not raise this event.
            LocationChanged += (a, b) =>
            {
                inputDialog.PM_Pos.X = this.Left;
                inputDialog.PM_Pos.Y = this.Top;
                inputDialog.PM_Size.Width = this.Width;
                inputDialog.PM_Size.Height = this.Height;
            };

            Icon = Resources.PM;
            WLan.configureWLAN();
        }

        /// <summary>
        /// OnExplicitShutdown stops the WPF application from ending the process when a WPF window
        /// closes.
        /// </summary>
        private static void CreateWpfApplication()
        {
            // Only one System.Windows.Application may exist per AppDomain; a new one registers
            // itself as Current, so the instance does not need to be stored.
            if (System.Windows.Application.Current == null)
            {
                new System.Windows.Application
                {
                    ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown
                };
            }
        }

        /// <summary>
        /// Disables the timer so the flag is set once, then lets the Load loop close the splash on
        /// the UI thread.
        /// </summary>
        void splashTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            splashTimer.Enabled = false;
            this.hideSplash = true;
        }

        #region UI functions
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which runs Exit.
            Close();
        }

        /// <summary>
        /// Saves window state, lets pmControl prepare to close and ends the network client; when
        /// exit is true it also ends the application.
        /// </summary>
        private void Exit(bool exit)
        {
            try
            {
                // Any failure while saving is ignored so that the rest of the shutdown still runs.
                saveWindowState();
            }
            catch (Exception)
            {
            }
            pmControl.PrepareToClose();
            NetClientManager.sGet().terminateClient();

            if (exit)
            {
                // Unhooked first, because Application.Exit closes this form again and would
                // otherwise call Exit a second time.
                FormClosing -= PatientMonitorApplicationMainForm_FormClosing;

                Application.Exit();
                Application.ExitThread();
            }
        }

        private void PatientMonitorApplicationMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close passes true and ends the application; a close caused by
            // Application.Exit only runs the cleanup.
            Exit(e.CloseReason != CloseReason.ApplicationExitCall);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the licence page from the Licenses folder beside the executable as a file URL.
            AboutView.ShowWindow("file://" + Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"Licenses\LegalInfo.html"));
        }
        #endregion

        #region First steps
        private void PatientMonitorApplicationMainForm_Load(object sender, EventArgs e)
        {
            // Blocks the UI thread in 100 ms steps until the timer sets hideSplash, so the splash
            // stays up for at least splashDisplayTime from construction.
            while (!hideSplash)
            {
                Thread.Sleep(100);
            }
            splash.CloseSplash();

            if (!LicenseLib.CheckAndSetSessionLicense())
            {
                // Exit does not stop this method, so it returns here: the startup loop below must
                // not run after a licence failure.
                Exit(true);
                return;
            }

            // Repeats start-up after each exception, once the user confirms the warning; a false
            // result ends the application and success leaves the loop.
            while (true)
            {
                try
                {
                    // Set again before every attempt so that each Startup call has the callback.
                    StartupLib.SetAfterStartupDelegate(AfterStartup);

                    if (!StartupLib.Startup())
                    {
                        Exit(true);
                        break;
                    }

                    // Reached only when Startup returned true.
                    pmControl.SetEFMMode();
                }
                catch (Exception)
                {
                    MessageBox.Show(Translator.gettextTranslate("Failed connecting to Manikin, please try again."), "Connection failed 2", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    continue;
                }
                break;
            }
           
        }

        /// <summary>
        /// Returns false after logging if any step throws. Otherwise it runs the connection
        /// callbacks (window layout, managers) and then the parameter callbacks (including the
        /// licence check), queues old jobs, sets the receive filter, and finally installs the
        /// reconnect handlers and starts updates and connection checks.
        /// </summary>
        private bool AfterStartup()
        {
            try
            {
                StartupLib.ConnectionEstablishedInvoke();
                StartupLib.ParameterInitialiseInvoke();
                PerformCommonInitialization();

                // The content flags are combined with OR and passed as one uint mask.
                ClientFacade.sGet().SetReceiveContentFilter(
                    (uint)(ContentsType.ParameterDefinition |
                    ContentsType.CprMonitorData |
                    ContentsType.ParameterValue |
                    ContentsType.Warning));

                StartupLib.SetReconnectDelegates(ConnectionLost, ConnectionRestored);
                StartupLib.StartParameterUpdate();
                StartupLib.StartConnectionCheck();
            }
            catch (Exception e)
            {	
                LogException(e, "AfterStartup failed");
                return false;
            }
            return true;
        }

        private void PerformCommonInitialization()
        {
            NetClientManager.sGet().addOldJobs();
        }
        #endregion

        #region Common methods
        private void ConnectionLost()
        {
            // Stored before the client is stopped so that ConnectionRestored can tell whether the
            // same session is still running.
            lastSessionID = SessionManager.@get().getLastStartedSimulationID();
            NetClientManager.sGet().stopClient();
            Manikin_PC_StatusManager.Instance.SimEngineLostConnection();
        }

        /// <summary>
        /// Worked cases: last 5 and current 5 resumes with Success; last 5 and current 0 returns
        /// Error; last 5 and current 7 shows a message, exits and returns Abort; last 0 aborts with
        /// any current ID, including 0.
        /// </summary>
        private ConnectionRestoredResult ConnectionRestored()
        {
            int sessionID = SessionManager.@get().getCurrentSimulationID();
            if (sessionID != this.lastSessionID || this.lastSessionID == 0)
            {
                if ((sessionID == 0) && (this.lastSessionID != 0))
                {
                    return ConnectionRestoredResult.Error;
                }
                else
                {
                    MessageBox.Show(Translator.gettextTranslate("SessionDiffersText"), Translator.gettextTranslate("SessionDiffersTitle"), MessageBoxButtons.OK);
                    NetDataLib.ClientWarningManager.get().addDataToLocalLog(Translator.gettextTranslate("SessionDiffersText"));
                    // Control.Invoke runs Exit on the UI thread and waits for it to finish before
                    // Abort is returned.
                    Invoke(new Action<bool>(Exit), true);
                    return ConnectionRestoredResult.Abort;
                }
            }

            try
            {
                // Repeats the tail of AfterStartup but not the connection and parameter callbacks,
                // and also refreshes the execution mode.
                NetClientManager.sGet().addOldJobs();
                StartupLib.UpdateExecutionMode();
                StartupLib.StartParameterUpdate();
                StartupLib.StartConnectionCheck();
                return ConnectionRestoredResult.Success;
            }
            catch (Exception ex)
            {
                ClientWarningManager.get().reportException(ex, "Failed to reconnect");
                return (ConnectionRestoredResult.Error);
            }
        }

        private static void LogTrace(string message)
        {
            ClientWarningManager.get().reportTrace(message);
        }

        private static void LogError(string message)
        {
            ClientWarningManager.get().reportError(message);
        }

        /// <summary>
        /// Reports the exception and then one level of inner exception; deeper inner exceptions are
        /// not reported separately.
        /// </summary>
        private static void LogException(Exception ex, string message)
        {
            ClientWarningManager.get().reportException(ex, "Exception: " + message);
            if (ex.InnerException != null)
            {
                ClientWarningManager.get().reportException(ex.InnerException, "Inner exception: " + message);
            }
        }

        protected void EnableGUI(bool enable)
        {
            Enabled = enable;
        }
        #endregion

        #region Help
        private void ShowHelp()
        {
            string docID = "patientMonitorHelp";
            string viewerPath = "";

            try
            {
                // Prefers the LaunchPath value. If it is missing, it falls back to Path plus
                // DocumentationViewer.exe. If the fallback also fails, it is logged and no viewer starts.
                viewerPath = Registry.LocalMachine.OpenSubKey(@"Software\Zalrevel Medical\Zalrevel Documentation Viewer", false).GetValue("LaunchPath").ToString();
            }
            catch
            {
                // Fall back to earlier setting
                try
                {
                    viewerPath = Path.Combine(Registry.LocalMachine.OpenSubKey(@"Software\Zalrevel Medical\Zalrevel Documentation Viewer", false).GetValue("Path").ToString(), "DocumentationViewer.exe");
                }
                catch (Exception ex)
                {
                    LogException(ex, "Documentation viewer not found");
                    return;
                }
            }

            // Passes the document ID to the viewer as "doc=patientMonitorHelp".
            string cmdLine = "doc=" + docID;
            ProcessStartInfo psi = new ProcessStartInfo()
            {
                FileName = viewerPath,
                Arguments = cmdLine
            };

            Process.Start(psi);
        }

        private void helpToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            ShowHelp();
        }
        #endregion

        #region Taskbar & menu commands
        /// <summary>
        /// Custom messages from the system menu return without calling the base handler; every
        /// other message goes to the default processing.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {

                case WM_MYHELP: //The user selected the appropriate option from the app's system menu
                    ShowHelp();
                    return;

                case WM_MYABOUT: //The user selected the appropriate option from the app's system menu
                    aboutToolStripMenuItem_Click(null, null);
                    return;

                case WM_FULLSCREEN: //The user selected the appropriate option from the app's system menu
                    fullScreenToolStripMenuItem_Click(null, null);
                    return;

                case WM_MOVESCREEN:
                    moveScreen();
                    return;

                case WM_MINIMIZE: //The user selected the appropriate option from the app's system menu
                    WindowState = System.Windows.Forms.FormWindowState.Minimized;
                    return;

                case WM_SHOWLABSDIALOG: //The user selected the appropriate option from the app's system menu
                    pmControl.PMShowLabsDialog();
                    return;

                case WM_TaskbarRClick:
                    //Shows context menu to allow exiting the app.
                    {
                        // The own menu is shown only while the form is borderless; otherwise
                        // Windows handles the right-click.
                        if (FormBorderStyle == System.Windows.Forms.FormBorderStyle.None)
                        {
                            int x = Cursor.Position.X - this.Location.X;
                            // Converts screen coordinates to form coordinates and lifts the menu
                            // by one item height. Example: cursor at (500, 1060), form at (0, 0),
                            // item height 22 gives (500, 1038).
                            int y = Cursor.Position.Y - this.Location.Y - exitToolStripMenuItem1.Height;
                            Point p = new Point(x, y);
                            contextMenuStrip1.Show(this, p);
                        }
                        else
                        {
                            base.WndProc(ref m);
                        }
                    }
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        /// <summary>
        /// Leaving full screen restores the saved size and location but passes false, so the border
        /// and menu set here are kept. Entering full screen saves first, while the border is still
        /// sizable, so the stored full-screen flag is false.
        /// </summary>
        private void fullScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FormBorderStyle == FormBorderStyle.None)
            {
                FormBorderStyle = FormBorderStyle.Sizable;
                menuStrip1.Visible = true;

                restoreWindowState(false);

            }
            else
            {

                saveWindowState();

                FormBorderStyle = FormBorderStyle.None;
                // Uses Bounds rather than WorkingArea, so the window covers the whole screen that
                // holds most of the form, including the taskbar area.
                Screen s = Screen.FromControl(this);
                this.Left = s.Bounds.Left;
                this.Top = s.Bounds.Top;
                this.Width = s.Bounds.Width;
                this.Height = s.Bounds.Height;

                menuStrip1.Visible = false;
            }
        }

        /// <summary>
        /// Chooses the EFM or non-EFM keys by the session's mode. When the window is maximized or
        /// minimized with a border, RestoreBounds is stored so that the normal size is kept; when
        /// it is normal or borderless, the current bounds are stored.
        /// </summary>
        private void saveWindowState()
        {
            // Copy bounds over
            if ("EFM" == SessionManager.get().PatientMonitorEFMMode)
            {
                Settings.Default.MyStateEFM = WindowState;
                if (WindowState == FormWindowState.Normal || FormBorderStyle == FormBorderStyle.None)
                {
                    Settings.Default.MySizeEFM = this.Size;
                    Settings.Default.MyLocEFM = this.Location;
                }
                else
                {
                    Settings.Default.MySizeEFM = this.RestoreBounds.Size;
                    Settings.Default.MyLocEFM = this.RestoreBounds.Location;
                }
                Settings.Default.MyFullScreenEFM = (FormBorderStyle == FormBorderStyle.None);
            }
            else
            {
                Settings.Default.MyState = WindowState;
                if (WindowState == FormWindowState.Normal || FormBorderStyle == FormBorderStyle.None)
                {
                    Settings.Default.MySize = this.Size;
                    Settings.Default.MyLoc = this.Location;
                }
                else
                {
                    Settings.Default.MySize = this.RestoreBounds.Size;
                    Settings.Default.MyLoc = this.RestoreBounds.Location;
                }
                Settings.Default.MyFullScreen = (FormBorderStyle == FormBorderStyle.None);
            }
            
            Settings.Default.Save();
        }

        /// <summary>
        /// With restoreFullFlag false, only size and location are applied; with true, the border
        /// style, menu visibility and window state come from Settings too.
        /// </summary>
        private void restoreWindowState(bool restoreFullFlag)
        {
            // Copy saved values back if customized
            System.Drawing.Point tentativeLocation;

            if ("EFM" == SessionManager.get().PatientMonitorEFMMode)
            {
                tentativeLocation = Settings.Default.MyLocEFM;
                if (restoreFullFlag)
                {
                    if (Settings.Default.MyFullScreenEFM)
                    {
                        menuStrip1.Visible = false;
                        FormBorderStyle = FormBorderStyle.None;
                        WindowState = FormWindowState.Normal;    // make FormBorderStyle for the size (not Maximized)
                    }
                    else
                    {
                        menuStrip1.Visible = true;
                        FormBorderStyle = FormBorderStyle.Sizable;
                        WindowState = Settings.Default.MyStateEFM;
                    }
                }
                Size = Settings.Default.MySizeEFM;
            }
            else
            {
                tentativeLocation = Settings.Default.MyLoc;
                if (restoreFullFlag)
                {
                    if (Settings.Default.MyFullScreen)
                    {
                        menuStrip1.Visible = false;
                        FormBorderStyle = FormBorderStyle.None;
                        WindowState = FormWindowState.Normal;    // make FormBorderStyle for the size (not Maximized)
                    }
                    else
                    {
                        menuStrip1.Visible = true;
                        FormBorderStyle = FormBorderStyle.Sizable;
                        WindowState = Settings.Default.MyState;
                    }
                }
                Size = Settings.Default.MySize;
            }

            // Keeps the saved location only if it lies in some screen's working area; otherwise it
            // uses (0, 0).
            Point desired = new Point(0, 0);
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.Contains(tentativeLocation))
                {
                    desired = tentativeLocation;
                    break;
                }
            }

            Location = desired;

            // A location to the right of or below the primary screen is reset too. Example: a
            // primary 1920 wide and a saved X of 2500 on a second screen still ends at (0, 0).
            if (Location.X >= Screen.PrimaryScreen.Bounds.Right
                || Location.Y >= Screen.PrimaryScreen.Bounds.Bottom)
            {
                Location = new Point(0, 0);
            }
        }
        #endregion

        /// <summary>
        /// Registered as a parameter initialiser; if the licence check fails after setup,
        /// Exit(true) is run on the UI thread.
        /// </summary>
        private void SetupParameters()
        {
            pmControl.SetupParameters();

            // Check the current session license, preventing PM start in the case of an issue.
            if (!pmControl.CheckSessionLicense())
            {
                Invoke(new Action<bool>(Exit), true);
            }
        }

        private void ConnectionObtained(INetClient newConnection)
        {
            // Runs on the UI thread and blocks the caller until the window and managers have been
            // updated.
            Invoke(new Action<INetClient>(ConnectionObtainedInvoked), newConnection);
        }

        private void ConnectionObtainedInvoked(INetClient newConnection)
        {
            // A missing key or "true" restores the saved layout; any other value makes the window
            // borderless on the chosen screen.
            string enableFullScreenMenus = ConfigurationManager.AppSettings["enableFullScreenMenus"];
            if (enableFullScreenMenus == null || enableFullScreenMenus == "true")
            {
                restoreWindowState(true);
            }
            else
            {
                FormBorderStyle = FormBorderStyle.None;
                Screen S = null;
                // A saved index outside the screen list falls back to the first non-primary
                // screen; with a single screen, the loop ends with that screen.
                int tmpScreenIndex = ("EFM" == SessionManager.get().PatientMonitorEFMMode) ? Settings.Default.MyScreenIndexEFM : Settings.Default.MyScreenIndex;
                if (tmpScreenIndex >= 0 && tmpScreenIndex < Screen.AllScreens.Length)
                {
                    S = Screen.AllScreens[tmpScreenIndex];
                }
                else
                {
                    // not found, just pick first non-main screen
                    foreach (Screen screen in Screen.AllScreens)
                    {
                        S = screen;
                        if (S != Screen.PrimaryScreen)
                        {
                            break;
                        }
                    }
                }
                this.Left = S.Bounds.Left;
                this.Top = S.Bounds.Top;
                this.Width = S.Bounds.Width;
                this.Height = S.Bounds.Height;

                menuStrip1.Visible = false;
            }

            // The host name is extended with the server address when they differ. Example: "pc1"
            // and "pc2" give "pc1, pc2"; an empty host name gives "pc2".
            pmControl.ConnectionString = StartupLib.GetConnectionHostName();
            if (pmControl.ConnectionString != newConnection.getServerAddress())
            {
                if (pmControl.ConnectionString.Length > 0)
                {
                    pmControl.ConnectionString += ", ";
                }
                pmControl.ConnectionString += newConnection.getServerAddress();
            }

            pmControl.ConnectionObtained(newConnection);           
            UserManager.@get().ConnectionObtained(newConnection);
            SessionManager.@get().ConnectionObtained(newConnection);
        }

       #region Debug
        private void parameterLoggingToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region key handling
        private void PatientMonitorApplicationMainForm_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Finds the screen whose left edge matches the form's and moves to the next one, wrapping
        /// to 0. Example with three screens: index 1 goes to 2, and 2 goes to 0; with no match the
        /// index reaches 3, then 4, and becomes 0. The index is saved for the current mode and read
        /// again by ConnectionObtainedInvoked.
        /// </summary>
        private void moveScreen()
        {
            int index = 0;
            foreach (var screen in Screen.AllScreens)
            {
                if (this.Left == screen.Bounds.Left)
                {
                    break;
                }
                index++;
            }

            index++;
            if (index >= Screen.AllScreens.Length)
            {
                index = 0;
            }

            Screen s = Screen.AllScreens[index];
            this.Left = s.Bounds.Left;
            this.Top = s.Bounds.Top;
            this.Width = s.Bounds.Width;
            this.Height = s.Bounds.Height;

            if ("EFM" == SessionManager.get().PatientMonitorEFMMode)
            {
                Settings.Default.MyScreenIndexEFM = index;
            }
            else
            {
                Settings.Default.MyScreenIndex = index;
            }
            
            Settings.Default.Save();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus, panel and context menu from resources; both exit items share one click
        /// handler, and FormClosing, Load and PreviewKeyDown are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientMonitorApplicationForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fullScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parameterLoggingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorPanel = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();

            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.viewToolStripMenuItem,
                this.helpStripMenuItem,
                this.debugToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";

            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");

            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);

            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fullScreenToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");

            this.fullScreenToolStripMenuItem.Name = "fullScreenToolStripMenuItem";
            resources.ApplyResources(this.fullScreenToolStripMenuItem, "fullScreenToolStripMenuItem");
            this.fullScreenToolStripMenuItem.Click += new System.EventHandler(this.fullScreenToolStripMenuItem_Click);

            this.helpStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.aboutToolStripMenuItem,
                this.helpToolStripMenuItem});
            this.helpStripMenuItem.Name = "helpStripMenuItem";
            resources.ApplyResources(this.helpStripMenuItem, "helpStripMenuItem");

            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);

            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click_1);

            this.debugToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.parameterLoggingToolStripMenuItem});
            this.debugToolStripMenuItem.Name = "debugToolStripMenuItem";
            resources.ApplyResources(this.debugToolStripMenuItem, "debugToolStripMenuItem");

            this.parameterLoggingToolStripMenuItem.Name = "parameterLoggingToolStripMenuItem";
            resources.ApplyResources(this.parameterLoggingToolStripMenuItem, "parameterLoggingToolStripMenuItem");
            this.parameterLoggingToolStripMenuItem.Click += new System.EventHandler(this.parameterLoggingToolStripMenuItem_Click);

            this.monitorPanel.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.monitorPanel, "monitorPanel");
            this.monitorPanel.Name = "monitorPanel";

            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.exitToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");

            resources.ApplyResources(this.exitToolStripMenuItem1, "exitToolStripMenuItem1");
            this.exitToolStripMenuItem1.Image = Resources.x1;
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.monitorPanel);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "PatientMonitorApplicationForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PatientMonitorApplicationMainForm_FormClosing);
            this.Load += new System.EventHandler(this.PatientMonitorApplicationMainForm_Load);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.PatientMonitorApplicationMainForm_PreviewKeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

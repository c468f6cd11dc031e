/*
 * Runs the updater window: on start it handles install hand-off arguments, launches the
 * application, then checks for updates on a pool thread and either closes or shows the offer.
 * Accepting downloads the package through Downloader, whose progress, completion and error
 * callbacks are marshalled back to the UI thread with Invoke. On completion the updater copies
 * itself to a temp folder as installUpdate.exe and restarts from there with "install=" and
 * "installPath=" arguments. That copy's Load runs the package, cleans up, and starts the
 * Updater.exe in the original folder again. The fields path, file, URL and Version carry state
 * from the offer to the download and install steps.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Net;
using UpdaterHelper;

namespace Updater
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// One downloader serves the whole form; MainForm_FormClosing closes it.
        /// </summary>
        Downloader downloader = new Downloader();

        public MainForm()
        {
            InitializeComponent();

            // Height of the form without release notes; releaseNotesHeight adds 250, giving 402,
            // and ShowUpdate picks one of the two.
            baseHeight = 152;
            releaseNotesHeight = baseHeight + 250;

            // With proxy detection turned off in settings, WebRequest.DefaultWebProxy is cleared
            // so later web requests go out without a proxy.
            if (!Updater.Properties.Settings.Default.DetectWebProxy)
            {
                WebRequest.DefaultWebProxy = null;
            }

            path=Path.Combine(
                 Path.Combine(new string[] { Path.GetTempPath(), "Zalrevel Medical", "Updater" }));
        
            // The temp folder must exist before any download is written into it;
            // downloadButton_Click checks again in case it was removed meanwhile.
            Directory.CreateDirectory(path);

            // Starting name only; downloadButton_Click replaces it with a title-and-version name
            // before downloading.
            file = Path.Combine(path, Guid.NewGuid().ToString() + "_setup.exe");

            // The loading panel is stretched over the whole form so only the "Checking for
            // updates" state shows until ShowUpdate hides it.
            loadingPanel.Top = 0;
            loadingPanel.Width = Width;
            loadingPanel.Left = 0;
            loadingPanel.Height = Height;
            loadingPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        }

        public string path;
        public string file;
        public string URL;

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Once per start: Mono raises Load again when DoHide's ShowInTaskbar recreates the window
            Load -= MainForm_Load;
            // Starts minimized so nothing is seen while the check runs; ShowUpdate restores it
            // only when the user must be asked.
            WindowState = FormWindowState.Minimized;
            updaterManager = new UpdaterManager(Path.GetDirectoryName(Application.ExecutablePath));
            try
            {
                // A custom icon is used only when one is configured and the file exists; any
                // failure loading it keeps the default icon.
                if (updaterManager.GetIcon() != "" && File.Exists(updaterManager.GetIcon()))
                    Icon = new System.Drawing.Icon(updaterManager.GetIcon());
            }
            catch (Exception) { }

            string installPath="";

            // Arguments come from the installUpdate.exe hand-off in client_DownloadFileCompleted:
            // "install=" names the downloaded package, "installPath=" the original install folder.
            string[] args = Environment.GetCommandLineArgs();
            foreach (string s in args)
            {
                if (s.StartsWith("install="))
                {
                    string file = s.Substring("install=".Length);
                    try
                    {
                        // Runs the package first; every cleanup after it runs even if this throws,
                        // and each delete is guarded alone so one failure does not skip the rest.
                        updaterManager.RunDownloadedFile(file);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Exception: " + ex.ToString());
                    }

                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception) { }
                    try
                    {
                        File.Delete(file + ".info");
                    }
                    catch (Exception) { }
                    try
                    {
                        File.Delete(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Updater.txt"));
                    }
                    catch (Exception) { }
                    try
                    {
                        if (File.Exists(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "launch.txt")))
                            File.Delete(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "launch.txt"));

                    }
                    catch (Exception) { }

                }
                else if (s.StartsWith("installPath="))
                {
                    installPath = s.Substring("installPath=".Length);
                }
            }

            // In the temp copy, after installing, control goes back to the Updater.exe in the
            // install folder and this process closes without checking for updates itself.
            if (installPath != "")
            {
                updaterManager.ResetAutoUpdateLocation();
                string updaterpath = Path.Combine(installPath, "Updater.exe");
                if (File.Exists(updaterpath))
                {
                    Process p = Process.Start(updaterpath);
                    Close();
                    return;
                }
            }

            // The application is started before the update check, and closeWin is false so this
            // form stays open for the check.
            LaunchApp(false);

            // Waits the configured NetworkDelay on the UI thread before the check is queued.
            Thread.Sleep(Updater.Properties.Settings.Default.NetworkDelay);

            ThreadPool.QueueUserWorkItem(CheckForUpdates);
        }

        /// <summary>
        /// Runs on a thread pool thread, so both outcomes reach the form through Invoke; with no
        /// update available the form just closes.
        /// </summary>
        private void CheckForUpdates(object o)
        {
            bestUpdater = updaterManager.CheckForUpdates(false);
            if (bestUpdater != null)
            {
                Invoke(new Action(ShowUpdate));
            }
            else
            {            
                Invoke(new Action(Close));
            }

        }


        /// <summary>
        /// Fills the offer from one updater's values; size text for a file of 5,000,000 bytes is
        /// 5000000/1024/1000 = 4, giving "4 MB", for 10,000 bytes 10000/1024 = 9, giving "9 kB",
        /// and at 3072 or less just the number.
        /// </summary>
        public void Set(string title, string curVer, string newVer, Version vNewVer, long newFileSize, string url, string info)
        {
            Text = title;

            releaseNotesBox.Text = info;

            titleLabel.Text = title;
            currLabel.Text = curVer;
            newVersionLabel.Text = newVer;
            Version = vNewVer;

            URL = url;

            if (newFileSize > 3072 * 1000)
                newVersionSize.Text = ((int)newFileSize / 1024 / 1000 + " MB");
            else if (newFileSize > 3072)
                newVersionSize.Text = ((int)newFileSize / 1024 + " kB");
            else
                newVersionSize.Text = (newFileSize + "");

            // The size row is shown only for a positive size, so an unknown size of zero stays
            // hidden.
            newVersionSize.Visible = newVersionSizeLabel.Visible = (newFileSize>0);

            releaseNotesBox.Text = info;
        }

        private void ShowUpdate()
        {
           
            Height = baseHeight;
            loadingPanel.Visible = false;

            // The full-version package is offered only when its version string is set and its
            // version is newer than the current one; otherwise the regular update values are used.
            if (bestUpdater.AvailableFullVersionString != null && bestUpdater.AvailableFullVersionString != "" &&
                bestUpdater.AvailableFullVersion  > bestUpdater.CurrentVersion)
            {
                Set(updaterManager.GetTitle() + " " + bestUpdater.customName, updaterManager.GetVersionString(),
                    bestUpdater.AvailableFullVersionString.ToString(),
                    bestUpdater.AvailableFullVersion,
                    bestUpdater.AvailableFullVersionSize, 
                    bestUpdater.fullUpdaterURL,
                    bestUpdater.Info);
            }
            else
            {
                Set(updaterManager.GetTitle() + " " + bestUpdater.customName, updaterManager.GetVersionString(),
                    bestUpdater.AvailableVersionString.ToString(),
                    bestUpdater.AvailableVersion,
                    bestUpdater.AvailableVersionSize,
                    bestUpdater.updateURL,
                    bestUpdater.Info);
            }
            // If another Updater process already has a window with the same title, that one
            // handles the update and this one closes.
            foreach (Process OtherPro in Process.GetProcessesByName("Updater"))
            {
                if (OtherPro.Id != Process.GetCurrentProcess().Id && OtherPro.MainWindowTitle == Process.GetCurrentProcess().MainWindowTitle)
                {
                    Invoke(new Action(Close));
                    return;
                }
            }

            // A choice stored for this exact version skips the question: YesPlease starts the
            // download at once and No closes as if ignored.
            UpdaterManager.UpdateChoiceEnum uc = updaterManager.GetUpdateChoice(Version.ToString());
            switch (uc)
            {
                case UpdaterManager.UpdateChoiceEnum.Ask:
                    WindowState = FormWindowState.Normal;
                    Show();
                    this.BringToFront();
                    break;
                case UpdaterManager.UpdateChoiceEnum.YesPlease:
                    downloadButton_Click(null, null);
                    break;
                case UpdaterManager.UpdateChoiceEnum.No:
                    ignoreButton_Click(null, null);
                    break;
            }


            // The form grows to show release notes only when there is text for them.
            if (releaseNotesBox.Text != "")
            {
                Height = releaseNotesHeight;
                releaseNotesBox.Visible = true;
            }
            else
            {
                Height = baseHeight;
                releaseNotesBox.Visible = false;
            }
        }
        
        private void downloadButton_Click(object sender, EventArgs e)
        {
            // Storing the choice makes later runs for this same version download without asking.
            if (rememberChoice.Checked)
                updaterManager.SetUpdateChoice(UpdaterManager.UpdateChoiceEnum.YesPlease, Version.ToString());


            WindowState = FormWindowState.Minimized;
            infoLabel.Text = Updater.Properties.Resources.DownloadingText;
            downloadButton.Enabled = false;

            // The package name is the title, an underscore, the new version and the URL's
            // extension; anything from a "?" on is cut, so "App_2.0.exe?x=1" becomes
            // "App_2.0.exe".
            file = updaterManager.GetTitle()+"_"+newVersionLabel.Text + Path.GetExtension(URL);
            if (file.Contains("?"))
                file = file.Substring(0, file.IndexOf("?"));
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            // Handlers are attached right before the download starts; the downloader calls them
            // off the UI thread, and each one uses Invoke.
            downloader.ProgressChanged += client_DownloadProgressChanged;
            downloader.DownloadComplete += client_DownloadFileCompleted;
            downloader.DownloadError += downloader_DownloadError;
            firstProgress = DateTime.Now;
            downloader.Download(new Uri(URL), Path.Combine(path, file), Version);
        }

        void downloader_DownloadError(string error)
        {
            // The localized failure text is prefixed to the downloader's message, then OnError
            // shows it on the UI thread and closes the form.
            Invoke(new Action<string>(OnError),Updater.Properties.Resources.DownloadFailed+" : "+error);
        }

        void OnError(string message)
        {
            WindowState = FormWindowState.Normal;
            MessageBox.Show(message);
            Close();
        }

        void OnUserCancelInstallation()
        {
            // Yes repeats the whole install step by calling the completion handler again with a
            // success result; No closes the updater.
            if(MessageBox.Show(Updater.Properties.Resources.UserCancelInstallation_RetryQuestion,
                Updater.Properties.Resources.UserCancelInstallation_RetryTitle,
                MessageBoxButtons.YesNo)==System.Windows.Forms.DialogResult.Yes)
                client_DownloadFileCompleted(null, new System.ComponentModel.AsyncCompletedEventArgs(null, false, null));
            else
                Close();
        }

        private void ignoreButton_Click(object sender, EventArgs e)
        {
            if (rememberChoice.Checked)
                updaterManager.SetUpdateChoice(UpdaterManager.UpdateChoiceEnum.No, Version.ToString());

            Close();
        }


        private delegate void progressDelegate(long val,long max);
        /// <summary>
        /// Shows percent, bytes done and time left; speed is total bytes gained over total seconds
        /// summed between calls.
        /// </summary>
        private void progress(long val, long max)
        {
            // On the first call the previous value is set to the current one, so that call adds no
            // bytes to the running total.
            if (lastProgressVal == 0)
                lastProgressVal = val;
            // A zero total size is skipped, which avoids dividing by zero.
            if (max == 0) return;
            // Percent of the download, e.g. 50 of 200 bytes gives 25.
            progressBar1.Value = (int)(100 * val / max);
            progressTextLabel.Visible = progressText.Visible = true;

            if (val >= 3072 * 1000)
                progressText.Text = ((int)(val / 1024 / 1000) + " MB");
            else if (val >= 3072)
                progressText.Text = ((int)(val / 1024) + " kB");
            else
                progressText.Text = ((int)(val) + " B");

            TimeSpan diff = DateTime.Now - lastProgress;
            long changeVal = val - lastProgressVal;
            totChange += changeVal;
            totTime += diff.TotalSeconds;

            if (totTime > 0)
            {
                // Time left is bytes remaining over average speed: 3,000,000 bytes left at
                // 1,000,000 bytes in 2 seconds (500,000 B/s) gives 6 seconds, shown as 00:00:06.
                long nogKvar = max - val;
                double speed = totChange / totTime;
                if (speed > 0)
                {
                    TimeSpan nog = TimeSpan.FromSeconds(nogKvar / speed);
                    progressText.Text += " (" + string.Format("{0:hh\\:mm\\:ss}", nog) + " "+Updater.Properties.Resources.UntilDoneTime+")";
                }
            }
            lastProgressVal = val;
            lastProgress = DateTime.Now;
        }

        void client_DownloadProgressChanged(long pos,long size)
        {
            Invoke(new progressDelegate(progress),pos,size);
        }

        /// <summary>
        /// Shrinks the window, moves it off-screen and hides it; changing ShowInTaskbar recreates
        /// the window, which is why Load unsubscribes itself.
        /// </summary>
        void DoHide()
        {
            ShowInTaskbar = false;
            TopMost = false;
            Height = 10;
            Width = 10;
            Left = -20;
            Hide();
        }

        void client_DownloadFileCompleted(Object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Invoke(new Action(DoHide));
            // A splash form, when one exists, is hidden through its own Invoke before installing.
            if (splashForm != null)
                splashForm.Invoke(new Action(splashForm.Hide));

            try
            {

                // A download error is shown and a cancelled download does nothing; both then fall
                // through to closing the form.
                if (e.Error != null)
                    MessageBox.Show(e.Error.ToString());
                else if (e.Cancelled)
                {
                }
                else
                {
                    // Copy the updater to the temp path
                    string path = Path.Combine(Path.Combine(new string[] { Path.GetTempPath(), "Zalrevel Medical", "Updater" }));
                    Directory.CreateDirectory(path);
                    string installerExe = Path.Combine(path, "installUpdate.exe");
                    bool sawInstallUpdate = false;
                    bool first = true;
                    // Loops while any installUpdate process still runs; the first pass checks
                    // without asking, later passes ask the user, and No closes the updater.
                    do
                    {
                        if (!first && MessageBox.Show(Updater.Properties.Resources.KillRunningInstallUpdateText, 
                            Updater.Properties.Resources.KillRunningInstallUpdateTitle, 
                            MessageBoxButtons.YesNo)==DialogResult.No)
                        {
                            // Updater can't continue
                            Invoke(new Action(Close));
                            return;            
                        }

                        sawInstallUpdate = false;
                        foreach (var process in Process.GetProcessesByName("installUpdate"))
                        {
                            sawInstallUpdate = true;
                            break;
                        }
                        first = false;
                    } while (sawInstallUpdate);

                    // The running updater is copied to the temp folder as installUpdate.exe, so
                    // the installer is driven by a copy outside the install folder.
                    File.Copy(Application.ExecutablePath, installerExe, true);

                    // Libraries matching "Unified*.dll" and "Updater*.dll" go next to the copy so
                    // it can start from the temp folder.
                    foreach (string dllfile in Directory.GetFiles(Path.GetDirectoryName(Application.ExecutablePath),"Unified*.dll"))
                    {
                        File.Copy(dllfile,Path.Combine(Path.GetDirectoryName(installerExe), Path.GetFileName(dllfile)), true);    
                    }
                    foreach (string dllfile in Directory.GetFiles(Path.GetDirectoryName(Application.ExecutablePath), "Updater*.dll"))
                    {
                        File.Copy(dllfile, Path.Combine(Path.GetDirectoryName(installerExe), Path.GetFileName(dllfile)), true);
                    }

                    // Updater.txt is required and a missing file throws into the general handler
                    // below; launch.txt is copied only when present.
                    File.Copy(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Updater.txt"),
                        Path.Combine(path,"Updater.txt"), true);
                    
                    if (File.Exists(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "launch.txt")))
                        File.Copy(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "launch.txt"),
                            Path.Combine(path, "launch.txt"), true);

                    ProcessStartInfo processInfo = new ProcessStartInfo(installerExe);
                    // Both arguments are quoted so paths with spaces survive; they are read back
                    // by MainForm_Load in the copy.
                    processInfo.Arguments = "\"install=" + Path.Combine(this.path, file) + "\" \"installPath=" + Path.GetDirectoryName(Application.ExecutablePath) + "\"";
                    Process process2=Process.Start(processInfo);
                    try
                    {
                        // Waiting for input idle throws for a process without a message loop; that
                        // is ignored and this process exits anyway.
                        process2.WaitForInputIdle();
                        Invoke(new Action(Hide));

                    }
                    catch { }
                    // Close current process
                    Environment.Exit(0);
                }

            }
            catch (System.ComponentModel.Win32Exception win32Exception)
            {
                // A Win32Exception anywhere in the install step is treated as the user cancelling
                // the install, which leads to the retry question.
                Invoke(new Action(OnUserCancelInstallation));
            }
            catch (Exception err)
            {
                Invoke(new Action<string>(OnError),err.ToString());
            }
            try
            {
                // Invoke can throw once the window handle is gone; Close is then called directly.
                Invoke(new Action(Close));
            }
            catch
            {
                Close();
            }
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
        }
        SplashForm splashForm;

        void LaunchApp(bool closeWin=true)
        {
            // Starts the application from the updater's own folder.
            updaterManager.Launch(Path.GetDirectoryName(Application.ExecutablePath));

            if (splashForm != null)
            {
                // With a splash form present, waits until it has been shown at least 3 seconds,
                // polling every 200 ms.
                while ((DateTime.Now-splashForm.SplashShown)<new TimeSpan(0,0,3))
                {
                    Thread.Sleep(200);
                }
            }


            if (closeWin)
                Invoke(new Action( Close));
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes the downloader on every close path, including ignore, errors and the
            // no-update case.
            downloader.Close();
        }
    }
}

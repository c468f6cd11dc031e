/*
 * Drives a SimPad device over SSH and SCP with SSH.NET: reading its version and serial number,
 * copying files to and from it, running remote commands such as the installer, the system-info
 * generator and the CAN configurator service, and writing a serial number. Each call opens its own
 * connection with platform-specific credentials and closes it before returning. Instance methods
 * report outcomes through StatusChanged rather than return values, and the last reported status is
 * kept in ServerStatus. Host-key, error and transfer events from the client feed the same
 * reporting path, so a subscriber sees progress, success and failure in the order they happen.
 */
using System;
using System.IO;
using System.Windows;
using Renci.SshNet;
using Renci.SshNet.Common;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;

namespace ObbeNor
{
	//-----------------------------------------------------------------------------
	class SimPadUploader
    {
        /// <summary>
        /// Device address; every connection made by the instance methods targets it.
        /// </summary>
        string host;
        /// <summary>
        /// Applied only to the SCP transfers in Upload and Download.
        /// </summary>
        TimeSpan operationTimeout;

        SimPadDevice.PlatformType platformType;

        private const string tempfile = "tempfile";
        string srcfile;
        string dstfile;
        public SimPadUploader(SimPadDevice.PlatformType aPlatformType, string host, TimeSpan operationTimeout)
        {
            platformType = aPlatformType;
            this.host = host;
            this.operationTimeout = operationTimeout;
        }

        /// <summary>
        /// Handlers receive this uploader, the new status and a readable message.
        /// </summary>
        public event Action<Object, SimPadServerStatus, string> StatusChanged;
        SimPadServerStatus serverStatus;
        void RaiseStatusChanged(SimPadServerStatus status, string message)
        {
            // Recorded before notifying, so ServerStatus reflects the latest report even when no
            // handler is attached.
            serverStatus = status;
            if (StatusChanged != null)
                StatusChanged(this, status, message);
        }

        public SimPadServerStatus ServerStatus { get { return serverStatus; } }

        private static string QuoteShellArgument(string value)
        {
            // Wraps the value in single quotes for a POSIX shell and turns each embedded quote
            // into '\'' (close, escaped quote, reopen), so O'Neil becomes 'O'\''Neil'; null
            // becomes an empty quoted argument.
            if (value == null)
                value = "";
            return "'" + value.Replace("'", "'\\''") + "'";
        }

        public static Version GetVersion(SimPadDevice.PlatformType platform, string host)
        {
            SshClient sshClient = null;
            // True only for PT_SIMPAD_PLUS, which reads the version file under /opt/simpad; every
            // other platform reads the vitalsim2 path.
            bool isSimPad = (platform == SimPadDevice.PlatformType.PT_SIMPAD_PLUS);
            try
            {
                // This client has no status handlers attached, so the static call reports nothing
                // through StatusChanged.
                sshClient = new SshClient(host, SimPadConnectInfo.UserName(platform), SimPadConnectInfo.Key(platform));
                sshClient.Connect();
                // get version 

                SshCommand result = sshClient.RunCommand(isSimPad ? "cat /opt/simpad/etc/system-version" : "cat /var/lib/vitalsim2/system/system_version");
                // An empty Version is returned when the command exits non-zero, and the catch also
                // returns one, so callers never get null.
                Version version = new Version();
                Log.Info("Version {0} : {1} {2}",host, result.ExitStatus, result.Result);
                if (result.ExitStatus == 0)
                {
                    version = SimPadViewModel.GetVersion(result.Result);
                }

                sshClient.Disconnect();
                return version;
            }
            catch (Exception)
            {
                Log.Info("Getting version failed");
                if (sshClient != null)
                {
                    sshClient.Disconnect();
                }

                return new Version();
            }
        }


        /// <summary>
        /// Tries three sources in turn: the LM_PRODUCT_SERIAL nvram variable, then the same key in
        /// the vs2-vpd file, then the suffix of an update file name in /data. Whichever source
        /// first runs with exit status 0 decides the result, and any exception gives an empty
        /// string.
        /// </summary>
        public string GetSerial(SimPadDevice.PlatformType platform)
        {
            SshClient sshClient = null;
            try {
                sshClient = new SshClient(host, SimPadConnectInfo.UserName(platform), SimPadConnectInfo.Key(platform));
                sshClient.Connect();
                string serial = "";

                // nvram key
                string addqyetflag = "-q";
                // The -q flag is passed only for PT_LINKBOX, PT_SIMPAD and the enum's default
                // value; other platforms call nvram get without it.
                if (platform != SimPadDevice.PlatformType.PT_LINKBOX &&
                    platform != SimPadDevice.PlatformType.PT_SIMPAD &&
                    platform != default(SimPadDevice.PlatformType))
                    addqyetflag = "";

                string nvram = "sudo nvram get " + addqyetflag + " LM_PRODUCT_SERIAL";

                SshCommand result = sshClient.RunCommand(nvram);
                if (result.ExitStatus == 0)
                {
          
                    serial = result.Result.Trim();
                    sshClient.Disconnect();
                    return serial;
                }

                // check LM_PRODUCT_SERIAL in vs2-vpd

                result = sshClient.RunCommand("cat /var/lib/vitalsim2/system/vs2-vpd");
                Log.Info("Version {0} : {1} {2}",host, result.ExitStatus, result.Result);
                if (result.ExitStatus == 0)
                {
                    // Splitting on both '=' and newline makes keys and values alternate, so the
                    // token after LM_PRODUCT_SERIAL is its value: LM_PRODUCT_SERIAL=ABC12 gives
                    // ABC12. If the key is absent, the empty serial is still returned and the
                    // update-file fallback is not tried.
                    string [] splitt = result.Result.Split(new char[]{'=','\n'});
                    bool found = false;
                    foreach (var s in splitt)
                    {
                        if (found)
                        {
                            serial = s;
                            break;
                        }

                        if (s.CompareTo("LM_PRODUCT_SERIAL") == 0)
                            found = true;

                    }
                    sshClient.Disconnect();
                    return serial;
                }

                // check update files

                
                result = sshClient.RunCommand("echo /data/SimPad_Update_*.dat");
                serial = "";
                Log.Info("Version {0} : {1} {2}",host, result.ExitStatus, result.Result);
                if (result.ExitStatus == 0)
                {
                    string [] splitt = result.Result.Split(new char[]{'=','\n'});
                    foreach (var s in splitt)
                    {
                        // Accepts a token holding the prefix past its first character and no '*';
                        // when no file matches, the shell echoes the glob back literally with its
                        // '*', so it is rejected. Only the first accepted name is used.
                        if (s.IndexOf("SimPad_Update_") > 0 && s.IndexOf("*") < 0)
                        {
                            // Keeps the text between the prefix and the last dot:
                            // /data/SimPad_Update_ABC12.dat gives ABC12.
                            serial = s.Substring(s.IndexOf("SimPad_Update_") + ("SimPad_Update_").Length);
                            serial = serial.Substring(0,serial.LastIndexOf("."));                            
                            break;
                        } 

                    }
                 
                }

                
                sshClient.Disconnect();
                return serial;
            }
            catch (Exception)
            {
                Log.Info("Getting serial failed");
                if (sshClient != null)
                {
                    sshClient.Disconnect();
                }

                return "";
            }
        }

        public void Upload(SimPadDevice.PlatformType platform, string srcfile, string dstfile)
        {
            ScpClient scpClient = null;
            try
            {
                Log.Info("Uploading {0} to {1} on host {2}", srcfile, dstfile, host);
                // Assigned directly, not raised, so no failure is announced yet; only a later
                // host-key or transfer event, which raises Progress, moves it off Error and lets
                // success be reported after the transfer.
                serverStatus = SimPadServerStatus.Error;
                this.srcfile = srcfile;
                this.dstfile = dstfile;

                scpClient = new ScpClient(host, SimPadConnectInfo.UserName(platform), SimPadConnectInfo.Key(platform));
                scpClient.OperationTimeout = operationTimeout;
                // Handlers are attached before Connect, so the host-key event raised during the
                // handshake is seen.
                scpClient.HostKeyReceived += HostKeyReceived;
                scpClient.ErrorOccurred += ErrorOccurred;
                scpClient.Uploading += Uploading;
                scpClient.Connect();
                scpClient.Upload(new FileInfo(srcfile), dstfile);
                // Waits three seconds after the transfer before disconnecting; events arriving
                // meanwhile still update the status checked below.
                Thread.Sleep(3000);
                Log.Info("Disconnect");
                scpClient.Disconnect();
                // Error stays set only when nothing (or an error event) answered.
                if (serverStatus != SimPadServerStatus.Error)
                {
                    RaiseStatusChanged(SimPadServerStatus.Succeeded, Localization.Translate("Finished uploading {0}", dstfile));
                }
            }
            catch (Exception ex)
            {
                Log.Info(ex, "Upload failed");
                if (scpClient != null)
                {
                    scpClient.Disconnect();
                }
                RaiseStatusChanged(SimPadServerStatus.Error, Localization.Translate("Exception Upload: {0}", ex));
            }
        }

        public void Download(SimPadDevice.PlatformType platform, string srcfile, string dstfile)
        {
            ScpClient scpClient = null;
            try
            {
                Log.Info("Downloading {0} to {1} on host {2}", srcfile, dstfile, host);
                // Works like Upload: the status starts at Error and only host-key or download
                // events move it, so a transfer that reports nothing is not announced as finished.
                serverStatus = SimPadServerStatus.Error;
                this.srcfile = srcfile;
                this.dstfile = dstfile;

                scpClient = new ScpClient(host, SimPadConnectInfo.UserName(platform), SimPadConnectInfo.Key(platform));
                scpClient.OperationTimeout = operationTimeout;
                scpClient.HostKeyReceived += HostKeyReceived;
                scpClient.ErrorOccurred += ErrorOccurred;
                scpClient.Downloading += Downloading;
                scpClient.Connect();
                scpClient.Download(srcfile, new FileInfo(dstfile));
                Thread.Sleep(3000);
                Log.Info("Disconnect");
                scpClient.Disconnect();
                // Error stays set only when nothing (or an error event) answered.
                if (serverStatus != SimPadServerStatus.Error)
                {
                    RaiseStatusChanged(SimPadServerStatus.Succeeded, Localization.Translate("Finished downloading {0}", dstfile));
                }
            }
            catch (Exception ex)
            {
                Log.Info(ex, "Download failed");
                if (scpClient != null)
                {
                    scpClient.Disconnect();
                }
                RaiseStatusChanged(SimPadServerStatus.Error, Localization.Translate("Exception Download: {0}", ex));
            }
        }

        /// <summary>
        /// Attaches the host-key and error handlers before connecting, so events during the
        /// handshake and later commands reach StatusChanged. If Connect throws, no client is
        /// returned and the caller's variable stays null.
        /// </summary>
        private SshClient ConnectSsh(SimPadDevice.PlatformType platform)
        {
            var sshClient = new SshClient(host, SimPadConnectInfo.UserName(platform), SimPadConnectInfo.Key(platform));
            sshClient.HostKeyReceived += HostKeyReceived;
            sshClient.ErrorOccurred += ErrorOccurred;
            sshClient.Connect();
            return sshClient;
        }

        private void DisconnectSsh(SshClient sshClient)
        {
            // Accepts null so catch blocks can call it even when ConnectSsh threw before a client
            // was assigned.
            if(sshClient == null)
            {
                return;
            }
            // Detaching stops a disconnected client from reporting through this uploader.
            sshClient.HostKeyReceived -= HostKeyReceived;
            sshClient.ErrorOccurred -= ErrorOccurred;
            sshClient.Disconnect();
        }

        public void RunScript(SimPadDevice.PlatformType platform, string script)
        {
            SshClient sshClient = null;
            try
            {
                sshClient = ConnectSsh(platform);
                SshCommand result = sshClient.RunCommand(script);
                // Exit status 0 counts as success; any other code raises Error carrying the code
                // and the command output.
                if (result.ExitStatus == 0)
                {
                    RaiseStatusChanged(SimPadServerStatus.Succeeded,
                        Localization.Translate("Calling script succeeded {0} {1}", result.ExitStatus, result.Result));
                }
                else
                {
                    RaiseStatusChanged(SimPadServerStatus.Error,
                        Localization.Translate("Calling script failed {0} {1}", result.ExitStatus, result.Result));
                }
                DisconnectSsh(sshClient);
            }
            catch (Exception ex)
            {
                var message = Localization.Translate("{0}: {1}", "Exception RunScript", ex);
                Log.Error(ex, "Exception RunScript");
                DisconnectSsh(sshClient);
                RaiseStatusChanged(SimPadServerStatus.Error, message);
            }
        }

        public void GenerateLogFile(SimPadDevice.PlatformType platform, string fileName)
        {
            SshClient sshClient = null;
            try
            {
                sshClient = ConnectSsh(platform);

                SshCommand result;
                // PT_LINKBOX_PLUS and PT_CPU_MODULE run sp-sysinfo without sudo, and all other
                // platforms run vs2-sysinfo under sudo. Quoting keeps a file name with spaces or
                // quotes as one argument.
                if (platform == SimPadDevice.PlatformType.PT_LINKBOX_PLUS || platform == SimPadDevice.PlatformType.PT_CPU_MODULE)
                    result = sshClient.RunCommand("/opt/simpad/bin/sp-sysinfo " + QuoteShellArgument(fileName));
                else
                    result = sshClient.RunCommand("sudo /usr/sbin/vs2-sysinfo " + QuoteShellArgument(fileName));

                if (result.ExitStatus == 0)
                {
                    RaiseStatusChanged(SimPadServerStatus.Succeeded,
                        Localization.Translate("Performing upgrade succeeded {0} {1}", result.ExitStatus, result.Result));
                }
                else
                {
                    RaiseStatusChanged(SimPadServerStatus.Error,
                        Localization.Translate("Performing upgrade failed {0} {1}", result.ExitStatus, result.Result));
                }
                DisconnectSsh(sshClient);
            }
            catch (Exception ex)
            {
                var message = Localization.Translate("{0}: {1}", "Exception PerformUpgrade", ex);
                Log.Error(ex, "Exception PerformUpgrade");
                DisconnectSsh(sshClient);
                RaiseStatusChanged(SimPadServerStatus.Error, message);
            }
        }

        public void PerformUpgrade(SimPadDevice.PlatformType platform)
        {
            SshClient sshClient = null;
            try
            {
                sshClient = ConnectSsh(platform);

                // Installs the package found at the platform's upgrade folder plus its upgrade
                // file name, so that file must already be on the device when this runs.
                SshCommand result = sshClient.RunCommand("sudo " + Constants.SimPadInstallerCommand(platform) + " install "
                    + Constants.SimPadUpgradeFolder(platform) + Constants.SimUpdateUpgradeFileName(platform)
                    + " --quiet --detach --logging --nofail --delete");
                if (result.ExitStatus == 0)
                {
                    RaiseStatusChanged(SimPadServerStatus.Succeeded,
                        Localization.Translate("Performing upgrade succeeded {0} {1}", result.ExitStatus, result.Result));
                }
                else
                {
                    RaiseStatusChanged(SimPadServerStatus.Error,
                        Localization.Translate("Performing upgrade failed {0} {1}", result.ExitStatus, result.Result));
                }
                DisconnectSsh(sshClient);
            }
            catch (Exception ex)
            {
                var message = Localization.Translate("{0}: {1}", "Exception PerformUpgrade", ex);
                Log.Error(ex, "Exception PerformUpgrade");
                DisconnectSsh(sshClient);
                RaiseStatusChanged(SimPadServerStatus.Error, message);
            }
        }

        public void StartCanConfigurator(SimPadDevice.PlatformType platform)
        {
            SshClient sshClient = null;
            string url = "";
            try
            {
                sshClient = ConnectSsh(platform);

                // Starts the canconfig systemd service; a non-zero exit raises Error and skips the
                // browser launch.
                SshCommand result = sshClient.RunCommand("systemctl start canconfig");
                if (result.ExitStatus == 0)
                {
                    RaiseStatusChanged(SimPadServerStatus.Succeeded,
                        Localization.Translate("Starting CAN config succeeded {0} {1}", result.ExitStatus, result.Result));
                    
                    // On success the session is closed here, before the wait, and nothing below
                    // uses the SSH connection.
                    DisconnectSsh(sshClient);

                    
                    // Wait a bit to make sure that we can connect
                    
                    System.Threading.Thread.Sleep(5000);

                    // Open chrome
        
                    url = "http://" + this.host + ":8080";
                
                    // Opens the configurator page at port 8080 on the device host with the browser
                    // executable; if that fails to start, a message box shows the address and
                    // Error is raised after the Succeeded already sent.
                    try
                    {
                        var chip = System.Diagnostics.Process.Start("chrome.exe", url);
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("The CAN config is only tested using Chrome. (" + url + ")", "Chrome not found", MessageBoxButtons.OK); 
                        RaiseStatusChanged(SimPadServerStatus.Error,"Failed to start chrome");
                    }

                }
                else
                {
                    RaiseStatusChanged(SimPadServerStatus.Error,
                        Localization.Translate("Starting CAN config failed {0} {1}", result.ExitStatus, result.Result));
                    DisconnectSsh(sshClient);
                }
            }
            catch (Exception ex)
            {
                var message = Localization.Translate("{0}: {1}", "Exception StartCanConfigurator", ex);
                Log.Error(ex, "Exception StartCanConfigurator");
                DisconnectSsh(sshClient);
                RaiseStatusChanged(SimPadServerStatus.Error, message);
            }
        }
        
        public void SetZalrevelSerialNumber(SimPadDevice.PlatformType platform, string serialNumber)
        {
            SshClient sshClient = null;
            try
            {
                sshClient = ConnectSsh(platform);
                // The serial is quoted for the shell, and a reboot is requested only after nvram
                // set succeeds.
                SshCommand result = sshClient.RunCommand("nvram set LM_MANIKIN_SERIAL " + QuoteShellArgument(serialNumber));
                if (result.ExitStatus == 0)
                {
                    RaiseStatusChanged(SimPadServerStatus.Succeeded,
                        Localization.Translate("Set Zalrevel serial number succeeded {0} {1}", result.ExitStatus, result.Result));
                
                    // systemd-run schedules the reboot as a transient timer one second later, so
                    // this command returns its exit status before the device goes down.
                    result = sshClient.RunCommand("systemd-run --on-active=1 reboot");
                    if (result.ExitStatus == 0)
                    {
                        RaiseStatusChanged(SimPadServerStatus.Succeeded,
                            Localization.Translate("Set Zalrevel serial number reboot succeeded {0} {1}", result.ExitStatus, result.Result));
                     }
                    else
                    {
                        RaiseStatusChanged(SimPadServerStatus.Error,
                            Localization.Translate("Set Zalrevel serial number reboot failed {0} {1}", result.ExitStatus, result.Result));
                    }
                }
                else
                {
                    RaiseStatusChanged(SimPadServerStatus.Error,
                        Localization.Translate("Set Zalrevel serial number failed {0} {1}", result.ExitStatus, result.Result));
                }
                DisconnectSsh(sshClient);
            }
            catch (Exception ex)
            {
                var message = Localization.Translate("{0}: {1}", "Exception set Zalrevel serial number", ex);
                Log.Error(ex, "Exception set Zalrevel serial number");
                DisconnectSsh(sshClient);
                RaiseStatusChanged(SimPadServerStatus.Error, message);
            }
        }

        private void HostKeyReceived(object sender, HostKeyEventArgs e)
        {
            // Raises Progress, which in Upload and Download is what moves the status off its
            // initial Error.
            Log.Info("Host key received", e.KeyLength);
            RaiseStatusChanged(SimPadServerStatus.Progress, Localization.Translate("Host key received {0}", e.KeyLength));
        }

        private void ErrorOccurred(object sender, ExceptionEventArgs e)
        {
            Log.Info("Error:", e.Exception);
            // Sets the status to Error, which also suppresses the finished message at the end of
            // Upload or Download.
            RaiseStatusChanged(SimPadServerStatus.Error, Localization.Translate("Error: {0}", e.Exception));
        }

        private void Uploading(object sender, ScpUploadEventArgs e)
        {
            // Completion is checked first, which also keeps a zero-size transfer from dividing by
            // zero below.
            if (e.Uploaded == e.Size)
            {
                Log.Info("Finished uploading file {0}, total size {1}", e.Filename, e.Size);
                RaiseStatusChanged(SimPadServerStatus.Progress, Localization.Translate("Finished uploading {0}", e.Filename));
                return;
            }

            // The rounded percentage is reported only when it changes: 512 of 2048 bytes gives
            // 25%.
            var percentDone = (int)Math.Round((e.Uploaded * 100.0) / e.Size);
            if (percentDone != lastPercent)
            {
                Log.Info("Uploading file {0}, total size {1}, uploaded: {2}, percent done: {3}%", e.Filename, e.Size, e.Uploaded, percentDone);
                RaiseStatusChanged(SimPadServerStatus.Progress, string.Format("Uploading is {0}% done.", percentDone));
                lastPercent = percentDone;
            }
        }

        private void Downloading(object sender, ScpDownloadEventArgs e)
        {
            if (e.Downloaded == e.Size)
            {
                Log.Info("Finished downloading file {0}, total size {1}", e.Filename, e.Size);
                RaiseStatusChanged(SimPadServerStatus.Progress, Localization.Translate("Finished downloading {0}", e.Filename));
                return;
            }

            // Same rounding and change filter as Uploading, sharing lastPercent with it.
            var percentDone = (int)Math.Round((e.Downloaded * 100.0) / e.Size);
            if (percentDone != lastPercent)
            {
                Log.Info("Downloading file {0}, total size {1}, downloaded: {2}, percent done: {3}%", e.Filename, e.Size, e.Downloaded, percentDone);
                RaiseStatusChanged(SimPadServerStatus.Progress, string.Format("Downloading is {0}% done.", percentDone));
                lastPercent = percentDone;
            }
        }

        /// <summary>
        /// Last percentage reported by Uploading or Downloading, shared by both and by every
        /// transfer of this instance; it starts at -1 so the first percentage computed is always
        /// reported.
        /// </summary>
        int lastPercent = -1;

    }//close class
}

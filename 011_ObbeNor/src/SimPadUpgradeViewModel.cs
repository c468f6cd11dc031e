/*
 * Runs the upgrade step of the device wizard. It shows device details and asks the user to
 * confirm. Firmware below 1.5 then gets instructions for a manual file copy, and anything newer is
 * uploaded and upgraded over the network through SimPadUploader. The network path runs its steps
 * in a fixed order and checks the uploader's ServerStatus after each one, stopping with a message
 * at the first error; exceptions there are logged and reported instead of propagating. Start marks
 * the step ready for Next at the end whatever the outcome, cancellation included.
 */
namespace ObbeNor
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Management;
    using System.Threading;
    using System.Windows;

    /// <summary>
    /// Upgrade device
    /// </summary>
    internal class SimPadUpgradeViewModel : WizardStepWithMessage
    {
        private readonly string title;
        private readonly SimPadDevice device;
        private readonly string deviceTypeName;
        private readonly Version installerVersion;
        private readonly Version deviceVersion;
        /// <summary>
        /// Local path of the upgrade package that CopyByLAN uploads.
        /// </summary>
        private readonly string upgradeFile;

        public override string Title
        {
            get { return this.title; }
        }

        public SimPadUpgradeViewModel(SimPadDevice device, Version installerVersion, Version deviceVersion, string upgradeFile)
        {
            this.installerVersion = installerVersion;
            this.deviceVersion = deviceVersion;
            this.upgradeFile = upgradeFile;
            this.deviceTypeName = device.Type.GetDescription();
            this.title = Localization.Translate("Preparing {0} for upgrade", device.Name);
            this.device = device;
        }

        public override void Start(CancellationToken token)
        {
            this.SetMessage(MessageEnum.Message, Localization.Translate("Upgrading {0} device named: {1}", deviceTypeName, device.Name));
            this.SetMessage(MessageEnum.DetailOnly, Localization.Translate("Device information: {0}", device.Description));
            string question = Localization.Translate("Are you sure you want to upgrade the connected {0} from version {1} to version {2}?", deviceTypeName, deviceVersion, installerVersion);
            this.SetMessage(MessageEnum.DetailOnly, question);
            // Any answer other than OK counts as a cancel.
            if (Tools.ShowMessageBox(question, AppTools.ProgramName, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
            {
                // Versions below 1.5 get manual instructions: 0.9 and 1.4 take this branch, while
                // 1.5 and 2.0 go to CopyByLAN.
                if (deviceVersion.Major < 1 || (deviceVersion.Major < 2 && deviceVersion.Minor < 5))
                {
                    // LinkBox units take the file on a USB drive inserted into the box; other
                    // devices are connected to the computer by USB cable and receive the file on
                    // their own drive.
                    if (device.Type == ManikinFamilyType.LinkBox)
                    {
                        this.SetMessage(MessageEnum.Message, Localization.Translate("This version of {0} must be upgraded by copying the upgrade file to an USB drive and inserting it into the {0}. Please copy the file {1}\\SimPad\\simpad-upgrade.vs2 to an USB drive and insert into the {0}. The upgrade process can take up to ten minutes and is done when the two green diodes are continuously on.", this.deviceTypeName, AppTools.ProgramPath));
                    }
                    else
                    {
                        this.SetMessage(MessageEnum.Message, Localization.Translate("This version of {0} must be upgraded by copying the upgrade file to the {0}. Please connect an USB cable between the computer and the {0}. Copy the file {1}\\SimPad\\simpad-upgrade.vs2 to the drive of the {0}. Then eject the drive on the computer and disconnect the USB cable. The upgrade process can take up to ten minutes and is done when the {0} restarts.", this.deviceTypeName, AppTools.ProgramPath));
                    }
                }
                else
                {
                    this.CopyByLAN();
                }
            }
            else
            {
                this.SetMessage(MessageEnum.Message, Localization.Translate("Upgrade of {0} was canceled.", this.deviceTypeName));
            }

            this.IsReadyForNext = true;
        }

        private void CopyByUSB()
        {
            // Wait for USB stick
            this.SetMessage(MessageEnum.Message, 
                Localization.Translate("This version of {0} must be upgraded by copying the upgrade file to an USB drive and " +
                    "inserting it into the linkbox.\n\nPlease insert an USB drive into the computer.\n\nIf the USB drive is already " +
                    "inserted, please remove and insert again.", this.deviceTypeName));

            ManagementEventWatcher watcher = new ManagementEventWatcher();

            // Insert USB drive:
            // EventType: 2 --> Device arrival
            WqlEventQuery query = new WqlEventQuery("SELECT * FROM Win32_VolumeChangeEvent WHERE EventType = 2");

            watcher.EventArrived += new EventArrivedEventHandler(this.UsbInserted);
            watcher.Query = query;
            watcher.Start();
        }

        private void UsbInserted(object sender, EventArrivedEventArgs e)
        {
            string ins;
            string driveName = null;
            foreach (var prop in e.NewEvent.Properties)
            {
                if (prop.Name == "DriveName")
                {
                    driveName = prop.Value as string;
                }
            }

            (sender as ManagementEventWatcher).Stop();

            if (driveName == null)
            {
                throw new ApplicationException("Unable to get drive name from the just inserted USB drive.");
            }

            DriveInfo driveInfo = new DriveInfo(driveName);
            long freeSpace = driveInfo.TotalFreeSpace;
            Log.Info("Free space on drive {0} is {1}", driveInfo, freeSpace);
            FileInfo fi = new FileInfo(this.upgradeFile);
            long fileSize = fi.Length;
            Log.Info("File size of {0} is {1}", this.upgradeFile, fileSize);

            if (freeSpace < fileSize)
            {
                // There is not enough free space.
                ins = Localization.Translate("There is not enough free space on drive {0}. There must be at least {1} MB free.", driveName, fileSize / (1024 * 1024));
                Log.Info(ins);
                MessageBox.Show(ins, AppTools.ProgramName, MessageBoxButton.OK);
                this.SetMessage(MessageEnum.Message, Localization.Translate("Upgrade of {0} was canceled.", this.deviceTypeName));
                return;
            }

            // All ok.
            ins = Localization.Translate("Do you want to copy the file '{0}' to the USB drive you just inserted?" , this.upgradeFile);
            Log.Info(ins);
            if (MessageBox.Show(ins, AppTools.ProgramName, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                this.SetMessage(MessageEnum.Message, Localization.Translate("Copying from {0} to {1}. Please wait...", this.upgradeFile, driveName));
                File.Copy(this.upgradeFile, driveName + "\\" + Constants.SimUpdateUpgradeFileName(device.Platform), true);
                ins = Localization.Translate(Properties.Resources.InfoUpgradeFileHasBeenCopied, this.deviceTypeName);
                this.SetMessage(MessageEnum.Message, ins);
            }
            else
            {
                this.SetMessage(MessageEnum.Message, Localization.Translate("Upgrade of {0} was canceled.", this.deviceTypeName));
            }
        }

        /// <summary>
        /// Forwards each uploader status update to the detail log only, writing "&lt;null&gt;" when
        /// no message text is given.
        /// </summary>
        private void UpgradeStatusChanged(object sender, SimPadServerStatus status, string message)
        {
            this.SetMessage(MessageEnum.DetailOnly, string.Format("Update status {0}: {1}", status, message == null ? "<null>" : message));
        }

        /// <summary>
        /// Copy to update server
        /// </summary>
        private void CopyByLAN()
        {
            try
            {
                // Six-minute timeout passed to the uploader.
                TimeSpan sshTimeout = TimeSpan.FromMinutes(6);
                string ipaddress = device.DeviceAddress.ToString();
                SimPadUploader update = new SimPadUploader(device.Platform, ipaddress, sshTimeout);
                update.StatusChanged += this.UpgradeStatusChanged;
                // Only non-plus platforms get the preparation scripts, which are uploaded and run
                // before the upgrade file is sent; plus platforms go straight to the upload.
                if (device.Platform != SimPadDevice.PlatformType.PT_LINKBOX_PLUS
                    && device.Platform != SimPadDevice.PlatformType.PT_SIMPAD_PLUS
                    && device.Platform != SimPadDevice.PlatformType.PT_CPU_MODULE)
                {
                    // Copy the update file.
                    this.SetMessage(MessageEnum.Message, Localization.Translate("Copying scripts to {0}. Please wait...", this.deviceTypeName));
                    update.Upload(device.Platform, Constants.SimPadScriptSource, Constants.SimPadScriptDestination);
                    // Each step's failure is read from ServerStatus, and returning here leaves the
                    // later steps unrun, so no upgrade starts after a failed preparation.
                    if (update.ServerStatus == SimPadServerStatus.Error)
                    {
                        this.SetMessage(MessageEnum.Message, Localization.Translate("Copyping scripts to {0} has failed. See the log for more information.", this.deviceTypeName));
                        return;
                    }

                    this.SetMessage(MessageEnum.Message, Localization.Translate("Running scripts on {0}. Please wait...", this.deviceTypeName));
                    // With script path P this becomes "chmod +x P; sudo bash P": the script gets
                    // execute permission, then runs as root through bash.
                    string command = string.Format("chmod +x {0}; sudo bash {0}", Constants.SimPadScriptDestination);
                    Log.Info("Executing command on server: '{0}'", command);
                    update.RunScript(device.Platform, command);
                    if (update.ServerStatus == SimPadServerStatus.Error)
                    {
                        this.SetMessage(MessageEnum.Message, Localization.Translate("Running scripts on {0} has failed. See the log for more information.", this.deviceTypeName));
                        return;
                    }
                }

                this.SetMessage(MessageEnum.Message, Localization.Translate("Copying upgrade file to {0}. This will take 1-3 minutes. Please wait...", this.deviceTypeName));
                // The destination path is chosen per platform, as is the upgrade call that
                // follows.
                update.Upload(device.Platform, upgradeFile, Constants.SimPadUpgradeDestination(device.Platform));
                if (update.ServerStatus == SimPadServerStatus.Error)
                {
                    this.SetMessage(MessageEnum.Message, Localization.Translate("Copying upgrade file to {0} has failed. See the log for more information.", this.deviceTypeName));
                    return;
                }

                this.SetMessage(MessageEnum.Message, Localization.Translate("Starting upgrade of {0}. Please wait...", this.deviceTypeName));
                // Success here only means the upgrade was started; the device then updates on its
                // own, so the following messages tell the user how to recognise completion or
                // failure.
                update.PerformUpgrade(device.Platform);
                if (update.ServerStatus == SimPadServerStatus.Error)
                {
                    this.SetMessage(MessageEnum.Message, Localization.Translate("Starting upgrade of {0} has failed. See the log for more information.", this.deviceTypeName));
                    return;
                }

                // LinkBox units show progress with LEDs; other devices restart when done.
                if (device.Type == ManikinFamilyType.LinkBox)
                {
                    this.SetMessage(MessageEnum.Message, Localization.Translate("Please wait while updating the {0}. This update takes about 10 minutes. The green Power LED will blink while updating. Wait until the LEDs on the {0} are steady green.", this.deviceTypeName));
                }
                else
                {
                    this.SetMessage(MessageEnum.Message, Localization.Translate("Please wait while updating the {0}. This update takes about 10 minutes. Please wait for it to restart.", this.deviceTypeName));
                }

                this.SetMessage(MessageEnum.DetailOnly, Localization.Translate("If the LED starts to blink red, an error has occurred and the device is not updated. It will blink red until the power button is pressed once."));
                this.SetMessage(MessageEnum.DetailOnly, Localization.Translate("Please use the Get last Update Log option to get the log files from the device."));
            }
            catch (Exception e)
            {
                // Any exception from the uploader or the message calls ends this method with a
                // generic message and the full exception in the log; Start still marks the step
                // ready afterwards.
                Log.Error(e, "Exception while copying");
                this.SetMessage(MessageEnum.Message, Localization.Translate("An exception occurred while copying."));
            }
        }
    }
}

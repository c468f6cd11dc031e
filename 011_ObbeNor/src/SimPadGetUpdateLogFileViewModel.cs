/*
 * Copies the upgrade log files of a SimPad device to a folder the user picks. Start lists notes
 * about USB updates, opens a folder dialog, and calls Download only when the user confirms.
 * IsReadyForNext is set either way. Download picks the file names by platform: three platforms
 * keep one fixed-name log, and the others keep two logs named after the device serial. Each file
 * is fetched in turn with a SimPadUploader that has a two-minute timeout, and the first failure
 * stops the rest.
 */
using System;
using System.Threading;
using ObbeNor.Properties;

namespace ObbeNor
{
    /// <summary>
    /// Wizard step to download the a SimPad update log file
    /// </summary>
    class SimPadGetUpdateLogFileViewModel : WizardStepWithMessage
    {
        readonly string title;
        readonly string deviceTypeName;
        SimPadDevice device;

        public override string Title { get { return title; } }

        /// <summary>
        /// Input: the device to get the file from
        /// </summary>
        public SimPadGetUpdateLogFileViewModel(SimPadDevice _device)
        {
            device = _device;
            deviceTypeName = device.Type.GetDescription();
            title = Localization.Translate("Get last upgrade log files from {0}", device.Name);
        }

        /// <summary>
        /// Gets the file download going
        /// </summary>
        public override void Start(CancellationToken cancellationToken)
        {
            SetMessage(MessageEnum.Message, Localization.Translate("Getting log files from last upgrade."));
            SetMessage(MessageEnum.DetailOnly, Localization.Translate("NB! Not handling updates using USB disk."));
            SetMessage(MessageEnum.DetailOnly, Localization.Translate("When updating using USB disks/sticks, the log files are automatically stored on the USB disk/stick itself."));

            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            fbd.ShowNewFolderButton = true;
            fbd.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            fbd.Description = Localization.Translate("Select the folder where the log files shall be stored");
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Download(fbd.SelectedPath);
            }

            IsReadyForNext = true;
        }

        /// <summary>
        /// Copies the log files to the destination folder.
        /// </summary>
        private void Download(string dstFolder)
        {
            try
            {
                TimeSpan timeout = TimeSpan.FromMinutes(2);
                string uri = device.DeviceAddress.ToString();

                SimPadUploader uploader = new SimPadUploader(device.Platform, uri, timeout);
                uploader.StatusChanged += DownloadStatusChanged;

                // These three platforms keep a single fixed-name upgrade log; the other platforms
                // keep two files built from the serial.
                bool isSent2020 = device.Platform == SimPadDevice.PlatformType.PT_SIMPAD_PLUS || device.Platform == SimPadDevice.PlatformType.PT_LINKBOX_PLUS || device.Platform == SimPadDevice.PlatformType.PT_CPU_MODULE;
                string serial = uploader.GetSerial(device.Platform);
                // An empty serial from the device falls back to the serial already stored on the
                // device object.
                if (serial=="")
                    serial = device.Serial;
                // Other platforms get prefix + serial + postfix1 and prefix + serial + postfix2.
                // The three platforms get only the fixed name + postfix1, and their srcFile2 is
                // never downloaded.
                string logFileName = isSent2020 ? Constants.SimPadPlusLogFile : Constants.SimPadLogFilePrefix + serial;
                string srcFile1 = logFileName + Constants.SimPadLogFilePostfix1;
                string srcFile2 = logFileName + Constants.SimPadLogFilePostfix2;

                // The second file is checked only on platforms that fetch it; finding either file
                // existing locally triggers one overwrite prompt.
                if (System.IO.File.Exists(System.IO.Path.Combine(dstFolder, srcFile1)) || (!isSent2020 && System.IO.File.Exists(System.IO.Path.Combine(dstFolder, srcFile2))))
                {
                    if (System.Windows.Forms.MessageBox.Show(string.Format(isSent2020 ? Resources.Warning_FileExistsOverwriteOrCancelFormatPlus : Resources.Warning_FileExistsOverwriteOrCancelFormat, srcFile1, srcFile2), Resources.Warning_FileExistsOverwriteOrCancelTitle,
                            System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                    {
                        // Cancel aborts before anything is downloaded.
                        SetMessage(MessageEnum.Message, string.Format(isSent2020 ? Resources.Message_FileExistsDownloadAbortedFormatPlus : Resources.Message_FileExistsDownloadAbortedFormat, srcFile1, srcFile2));
                        return;
                    }
                }

                SetMessage(MessageEnum.Message, Localization.Translate(Resources.InfoDownloadingOpenDetails, srcFile1));
                // The source path is the platform's upgrade log folder plus the file name, while
                // the local copy keeps the bare file name.
                uploader.Download(device.Platform, Constants.SimPadUpgradeLogFolder(device.Platform) + srcFile1, System.IO.Path.Combine(dstFolder, srcFile1));
                if (uploader.ServerStatus == SimPadServerStatus.Error)
                {
                    SetMessage(MessageEnum.Message, Localization.Translate("Downloading {0} from {1} has failed. See 'Details' or program log for more information.", srcFile1, deviceTypeName));
                    SetMessage(MessageEnum.DetailOnly, Localization.Translate("Note that if the {0} have never been upgraded using this program, there will not be any log files.", deviceTypeName));
                    // A failed first file ends the method here, so the second file is never tried.
                    return;
                }

                if (!isSent2020)
                {
                    SetMessage(MessageEnum.Message, Localization.Translate(Resources.InfoDownloadingOpenDetails, srcFile2));
                    // Same download and status check for the second file, used only on two-file
                    // platforms.
                    uploader.Download(device.Platform, Constants.SimPadUpgradeLogFolder(device.Platform) + srcFile2, System.IO.Path.Combine(dstFolder, srcFile2));
                    if (uploader.ServerStatus == SimPadServerStatus.Error)
                    {
                        SetMessage(MessageEnum.Message, Localization.Translate("Downloading {0} from {1} has failed. See 'Details' or program log for more information.", srcFile2, deviceTypeName));
                        SetMessage(MessageEnum.DetailOnly, Localization.Translate("Note that if the {0} have never been upgraded using this program, there will not be any log files.", deviceTypeName));
                        return;
                    }
                }

                // The success message names both files, or just one on the single-file platforms.
                if (!isSent2020)
                {
                    Log.Info("The log files {0} and {1}, have been downloaded successfully to {2}", srcFile1, srcFile2, dstFolder);
                    SetMessage(MessageEnum.Message, Localization.Translate("The log files '{0}' and '{1}', have been downloaded successfully to '{2}'.", srcFile1, srcFile2, dstFolder));
                }
                else
                {
                    Log.Info("The log file {0} have been downloaded successfully to {1}", srcFile1, dstFolder);
                    SetMessage(MessageEnum.Message, Localization.Translate("The log file '{0}' have been downloaded successfully to '{1}'.", srcFile1, dstFolder));
                }
            }
            catch (Exception exc)
            {
                // Any exception from the uploader, file checks or dialog is logged and reported,
                // not rethrown.
                Log.Error(exc, "Exception while copying");
                SetMessage(MessageEnum.Message, Localization.Translate("An exception occurred while copying. See 'Details' or program log file for more info."));
            }
        }

        void DownloadStatusChanged(object sender, SimPadServerStatus status, string message)
        {
            // A null message is shown as <null>.
            SetMessage(MessageEnum.DetailOnly, String.Format("Download status {0}: {1}", status, message == null ? "<null>" : message));
        }
    }
}

/*
 * Has a SimPad device build a system-info file and then copies that file to a folder the user
 * picks. Start opens a folder dialog and, only on OK, runs GenerateLogFile and then Download. Each
 * of those creates its own SimPadUploader with a two-minute timeout. The step is marked ready for
 * next whether or not the dialog was confirmed or the transfer worked, and progress and errors go
 * to the step's message list.
 */
using System;
using System.Threading;
using ObbeNor.Properties;

namespace ObbeNor
{
    /// <summary>
    /// Wizard step to download the SimPad log file
    /// </summary>
    class SimPadGetTechnicalLogFileViewModel: WizardStepWithMessage
    {
        readonly string title;
        readonly string deviceTypeName;
        string fileName;
        SimPadDevice device;

        public override string Title { get { return title; } }

        /// <summary>
        /// Input: the device to get the file from
        /// </summary>
        public SimPadGetTechnicalLogFileViewModel(SimPadDevice _device)
        {
            device = _device;
            deviceTypeName = device.Type.GetDescription();
            title = Localization.Translate("Get last technical log files from {0}", device.Name);

            // Fixed path on the device; both generation and download use it, and its file name
            // part becomes the local file name.
            fileName = "/tmp/spu-sysinfo.dat";
        }

        /// <summary>
        /// Gets the file download going
        /// </summary>
        public override void Start(CancellationToken cancellationToken)
        {
            SetMessage(MessageEnum.Message, Localization.Translate("Getting the technical log file."));

            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            fbd.ShowNewFolderButton = true;
            fbd.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            fbd.Description = Localization.Translate("Select the folder where the log files shall be stored");
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Download runs even when generation reported an error; its own status check then
                // reports the result.
                GenerateLogFile();
                Download(fbd.SelectedPath);
            }

            IsReadyForNext = true;
        }

        /// <summary>
        /// Ask PI to generate the SimPadLog so we can copy it....
        /// </summary>
        private void GenerateLogFile()
        {
            try
            {
                TimeSpan timeout = TimeSpan.FromMinutes(2);
                string uri = device.DeviceAddress.ToString();

                SimPadUploader uploader = new SimPadUploader(device.Platform, uri, timeout);
                SetMessage(MessageEnum.Message, "Generating logfile. Please wait...");
                uploader.GenerateLogFile(device.Platform, fileName);

                // Server status is checked after the call, and an error only sets a message rather
                // than throwing.
                if (uploader.ServerStatus == SimPadServerStatus.Error)
                {
                    SetMessage(MessageEnum.Error, "Generate logfile failed");
                }
            }
            catch (Exception exc)
            {
                // Exceptions are logged and reported as a message, not rethrown, so Start
                // continues on to Download.
                Log.Error(exc, "Exception generating log files");
                SetMessage(MessageEnum.Message, "An exception occurred trying to start can configurator. See 'Details' or program log file for more info.");
            }
        }

        /// <summary>
        /// Copies the log file to the destination folder.
        /// </summary>
        private void Download(string dstFolder)
        {
            try
            {
                TimeSpan timeout = TimeSpan.FromMinutes(2);
                string uri = device.DeviceAddress.ToString();

                SimPadUploader uploader = new SimPadUploader(device.Platform, uri, timeout);
                // Uploader status events are echoed as detail-only messages through
                // DownloadStatusChanged.
                uploader.StatusChanged += DownloadStatusChanged;

                uploader.GetSerial(device.Platform);
                string srcFile = fileName;

                // Path.GetFileName takes the part after the last '/', so the local file is named
                // spu-sysinfo.dat.
                string file = System.IO.Path.GetFileName(srcFile);
                if (System.IO.File.Exists(System.IO.Path.Combine(dstFolder, file)))
                {
                    // An existing local file needs confirmation: Cancel aborts with a message,
                    // while OK lets the download overwrite it.
                    if (System.Windows.Forms.MessageBox.Show(string.Format(Resources.Warning_FileExistsOverwriteOrCancelFormatPlus, file), Resources.Warning_FileExistsOverwriteOrCancelTitle,
                            System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                    {
                        SetMessage(MessageEnum.Message, string.Format(Resources.Message_FileExistsDownloadAbortedFormatPlus, file));
                        return;
                    }
                }

                SetMessage(MessageEnum.Message, Localization.Translate(Resources.InfoDownloadingOpenDetails, file));
                uploader.Download(device.Platform, srcFile, System.IO.Path.Combine(dstFolder, file));
                // Success is judged from ServerStatus after the call, not from a return value.
                if (uploader.ServerStatus == SimPadServerStatus.Error)
                {
                    SetMessage(MessageEnum.Message, Localization.Translate("Downloading {0} from {1} has failed. See 'Details' or program log for more information.", file, deviceTypeName));
                }
                else
                {
                    Log.Info("The log file {0} have been downloaded successfully to {1}", file, dstFolder);
                    SetMessage(MessageEnum.Message, Localization.Translate("The log file '{0}' have been downloaded successfully to '{1}'.", file, dstFolder));
                }

            }
            catch (Exception exc)
            {
                // Any exception from the uploader, file checks or dialog is logged and shown as a
                // message instead of propagating.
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

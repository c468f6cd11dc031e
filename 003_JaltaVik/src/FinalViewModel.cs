/*
 * Provides the final wizard page, which shows a completion message and gives access to the log.
 * Start marks the step ready immediately. The two commands pass the log file path or its directory
 * to Process.Start.
 */
namespace JaltaVik {
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Windows.Input;

    class FinalViewModel : WizardStep {
        string message;

        public FinalViewModel(string message) {
            this.message = message;
        }

        public override string Title {
            get {
                return Localization.Translate("Finished");
            }
        }

        public string Message {
            get {
                return this.message;
            }
        }

        public override void Start(CancellationToken token) {
            IsReadyForNext = true;
        }

        /// <summary>
        /// Only the file name is shown; the full path stays in Log.FilePath, which both commands
        /// use.
        /// </summary>
        public string LogFileName {
            get {
                return Path.GetFileName(Log.FilePath);
            }
        }

        private void OpenLogFile() {
            Process.Start(Log.FilePath);
        }

        /// <summary>
        /// A new command object is built on each read of this property.
        /// </summary>
        public ICommand OpenLogFileCommand {
            get {
                return new DelegateCommand(o => OpenLogFile());
            }
        }

        private void OpenLogFolder() {
            Process.Start(Path.GetDirectoryName(Log.FilePath));
        }

        public ICommand OpenLogFolderCommand {
            get {
                return new DelegateCommand(o => OpenLogFolder());
            }
        }
    }
}

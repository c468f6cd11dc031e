/*
 * Shows an error as a wizard page. It holds the short message and a details text that appends the
 * optional details, a line naming the log file and the exception text, each after a blank line.
 * Start marks the step ready at once.
 */
namespace JaltaVik {
    using System;
    using System.Threading;

    class ErrorViewModel : WizardStep {
        string message;
        string details;

        public ErrorViewModel(Exception ex, string message, string details) {
            this.message = message;
            // With both details and ex null, Details is just the message followed by the log-file
            // line.
            this.details = message +
                (details != null ? "\n\n" + details : "") + 
                string.Format("\n\n" + Properties.Resources.Error_SeeLogFileFormat, Log.FilePath) + 
                (ex != null ? "\n\n" + ex.ToString() : "");
        }

        public override string Title {
            get {
                return Localization.Translate("");
            }
        }

        public string Message {
            get {
                return this.message;
            }
        }

        public string Details {
            get {
                return this.details;
            }
        }

        public override void Start(CancellationToken token) {
            IsReadyForNext = true;
        }
    }
}

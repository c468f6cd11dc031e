/*
 * Provides the first wizard page, where the user chooses automatic router detection or a manual
 * router address. Changing either DetectionMode or RouterIPAddress runs Validate, whose result
 * becomes IsReadyForNext and which sets ValidationMessage when it fails. Start itself marks the
 * step ready without validating.
 */
namespace JaltaVik {
    using System.Net;
    using System.Threading;
    using System.Net.NetworkInformation;

    class FirstViewModel : WizardStep {
        private string validationMessage;
        private DetectionModeEnum detectionMode;

        public override string Title {
            get {
                return Localization.Translate("Configure your Zalrevel simulator network");
            }
        }

        public override void Start(CancellationToken token) {
            IsReadyForNext = true;
        }

        public string ValidationMessage {
            get {
                return this.validationMessage;
            }
            set {
                if (this.validationMessage == value) {
                    return;
                }
                this.validationMessage = value;
                NotifyPropertyChanged(() => ValidationMessage);
            }
        }

        /// <summary>
        /// Auto mode is always valid. Otherwise the text must parse with IPAddress.TryParse, which
        /// checks syntax only and contacts nothing. The message is cleared first, so a corrected
        /// entry hides the old error.
        /// </summary>
        private bool Validate() {
            ValidationMessage = "";

            if (this.DetectionMode == DetectionModeEnum.Auto) {
                return true;
            }


            IPAddress ignored;
            if(! IPAddress.TryParse(this.routerIPAddress, out ignored)) {
                ValidationMessage = Properties.Resources.IPValidationError;
                    return false;
            }

            return true;
        }

        public DetectionModeEnum DetectionMode {
            get {
                return this.detectionMode;
            }
            set {
                if (this.detectionMode == value) {
                    return;
                }
                this.detectionMode = value;
                // Validation runs before the change notification, so readiness and the message are
                // already updated when listeners react.
                IsReadyForNext = Validate();
                NotifyPropertyChanged(() => DetectionMode);
            }
        }

        /// <summary>
        /// Defaults to the standard router address from Constants, so manual mode is valid until
        /// the user edits the text.
        /// </summary>
        private string routerIPAddress = Constants.RouterIPAddress.ToString();
        public string RouterIPAddress {
            get {
                return this.routerIPAddress;
            }
            set {
                if (this.routerIPAddress == value) {
                    return;
                }
                this.routerIPAddress = value;

                // An address edit runs validation, as does switching DetectionMode; both
                // update IsReadyForNext.
                IsReadyForNext = Validate();
          
                NotifyPropertyChanged(() => RouterIPAddress);
            }
        }
    }
}

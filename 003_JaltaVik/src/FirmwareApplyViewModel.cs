/*
 * Runs a wizard step that backs up the router configuration, reads a firmware file and uploads it
 * through the router data object. It then waits through a restart countdown and reports the
 * outcome. Progress goes through SetMessage, and the cancellation token is checked between stages.
 * A cancel or an unreadable file returns without setting IsReadyForNext, while a failed upload
 * still sets it.
 */
using System;
using System.Threading;

namespace JaltaVik
{
    class FirmwareApplyViewModel : WizardStepWithMessage
    {
        IRouter router;
        IRouterData routerData;
        string fileName;

        public override string Title
        {
            get
            {
                return Localization.Translate("Applying firmware to router");
            }
        }

        public FirmwareApplyViewModel(IRouter router, IRouterData routerData, string fileName)
        {
            this.router = router;
            this.routerData = routerData;
            this.fileName = fileName;
        }
        public override void Start(CancellationToken cancellationToken)
        {
            SetMessage(MessageEnum.Message, null);
            // Clearing the flag here means the final check at the end reflects only errors logged
            // during this run.
            Log.IsError = false;
            ConfigurationApplyViewModel.BackupConfiguration(router, routerData, SetMessage);
            SetMessage(MessageEnum.Message, Localization.Translate("Applying firmware: {0}", fileName));
            if (cancellationToken.IsCancellationRequested)
                return;
            byte[] data;
            if (!Tools.ReadFile(fileName, out data))
            {
                SetMessage(MessageEnum.Message, Localization.Translate("File was not found"));
                SetMessage(MessageEnum.DetailOnly, Localization.Translate("File name: {0}", fileName));
                // Leaves IsReadyForNext unchanged, so this path does not enable the next step.
                return;
            }
            SetMessage(MessageEnum.Message, Localization.Translate("Applying firmware..."));
            if (!routerData.ApplyUploadFirmware(cancellationToken, router, fileName, data))
            {

                Log.Error("Failed to apply firmware file to router {0}", fileName);
                SetMessage(MessageEnum.Message, Localization.Translate("Unable to apply this firmware to the router, see the log for more details."));
                // A failed upload still lets the wizard move on after the message is shown.
                IsReadyForNext = true;
                return;
            }
            if (cancellationToken.IsCancellationRequested)
                return;
            // Passes 3 * 60 = 180 as the countdown length, with the same token so a cancel can end
            // the wait early.
            ConfigurationApplyViewModel.RestartRouterCountdown(cancellationToken, 3 * 60, SetMessage);
            if (cancellationToken.IsCancellationRequested)
                return;
            string msg = Environment.NewLine + Localization.Translate("The router will need additional configuration to function properly.");
            // Any error logged since the reset turns the final report into an error message, even
            // when the upload itself succeeded.
            if (Log.IsError)
                SetMessage(MessageEnum.Error, Localization.Translate("Upgrading firmware has finished, but with errors. The log file contains more information.") + msg);
            else
                SetMessage(MessageEnum.Message, Localization.Translate("Upgrading firmware has finished.") + msg);
            IsReadyForNext = true;
        }
    }
}

/*
 * Saves a backup of the router configuration. Start fetches the configuration bytes from the
 * router and writes them to fileName, creating the file or overwriting an existing one. Progress
 * and results go to the step's message, and Log.IsError is cleared first so the final check starts
 * from a cleared flag.
 */
using System;
using System.IO;
using System.Threading;

namespace JaltaVik
{
    class ConfigurationSaveViewModel : WizardStepWithMessage
    {
        IRouter router;
        string fileName;

        public override string Title
        {
            get
            {
                return Localization.Translate("Saving backup configuration");
            }
        }

        public ConfigurationSaveViewModel(IRouter router, string fileName)
        {
            this.router = router;
            this.fileName = fileName;
        }

        public override void Start(CancellationToken cancellationToken)
        {
            Details = "";
            Log.IsError = false;
            SetMessage(MessageEnum.Message, Localization.Translate("Retrieving configuration..."));
            if (cancellationToken.IsCancellationRequested) return;

            byte[] data;
            // If the router returns no data, Start stops here and leaves IsReadyForNext as it was.
            if (!router.GetConfiguration(out data))
            {
                SetMessage(MessageEnum.Message, Localization.Translate("Unable to get configuration from router."));
                return;
            }

            try
            {
                // FileMode.Create replaces any existing file at fileName, and the using block
                // closes the stream even if Write throws.
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    fs.Write(data, 0, data.Length);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Unable to save configuration.");
                SetMessage(MessageEnum.Message, Localization.Translate("Unable to save configuration."));
            }

            SetMessage(MessageEnum.Message, Localization.Translate("Backup configuration saved to: {0}", fileName));
            if (Log.IsError)
            {
                Log.Error("An apply error has occurred");
                SetMessage(MessageEnum.Message, Localization.Translate("An error occurred."));
            }
            IsReadyForNext = true;
        }
    }
}

/*
 * Restores a saved router configuration as one wizard step. Start first backs up the router's
 * current settings to a new file. It then reads the chosen file and hands its bytes to the router
 * data object to apply. Finally it waits through a fixed restart countdown before reporting
 * success or errors. CheckConfiguration, BackupConfiguration and RestartRouterCountdown are
 * static, and the setup-choices page calls CheckConfiguration before saving. All progress goes
 * through the SetMessage delegate, and the cancellation token is checked between stages, so
 * cancelling stops the step before its next stage begins.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace JaltaVik
{
    /// <summary>
    /// Wizard step built with the router, its data and the path of the configuration file to
    /// restore; all three stay fixed for the step's life.
    /// </summary>
    class ConfigurationApplyViewModel : WizardStepWithMessage
    {
        private IRouter router;
        private IRouterData routerData;
        /// <summary>
        /// Path of the configuration file the user chose to apply. It is not the backup path, which
        /// BackupConfiguration derives on its own.
        /// </summary>
        private string fileName;

        public ConfigurationApplyViewModel(IRouter router, IRouterData routerData, string fileName)
        {
            this.router = router;
            this.routerData = routerData;
            this.fileName = fileName;
        }

        public override string Title
        {
            get { return Localization.Translate("Restoring configuration");  }
        }

        /// <summary>
        /// Check if the current configuration in the router is consistent
        /// Used by the UI
        /// </summary>
        static public bool CheckConfiguration(IRouterData routerData)
        {
            Log.Info("Checking configuration for routerMode = {0}.", routerData.RouterMode);
            // A pending restart makes the configuration invalid before any mode-specific check
            // runs.
            if (routerData.RequireRestart)
            {
                Log.Info("Configuration is invalid because the router requires restart");
                return false; // invalid state
            }

            if (routerData.RouterMode == RouterModeEnum.AP)
            {
                if (routerData.DefaultGateway.ToString() != IPAddress.Any.ToString())
                {
                    Log.Info("Configuration is invalid because default gateway is not 0.0.0.0 in AP mode.");
                    return false; //invalid state
                }

                if (routerData.DhcpMode != DhcpModeEnum.Server)
                {
                    Log.Info("Configuration is invalid because DHCP mode must be 'Server' in AP mode.");
                    return false; //invalid state
                }
            }
            else if (routerData.RouterMode == RouterModeEnum.Client)
            {
                if (routerData.DefaultGateway.ToString() == IPAddress.Any.ToString())
                {
                    Log.Info("Configuration is invalid because default gateway is 0.0.0.0 in Client mode.");
                    return false; //invalid state
                }

                if (routerData.DhcpMode != DhcpModeEnum.Disable)
                {
                    Log.Info("Configuration is invalid because DHCP mode must be disabled in Client mode.");
                    return false; //invalid state
                }
            }
            else
            {
                Log.Info("Configuration is invalid because 'Router' mode is not supported.");
                return false; //invalid state (router mode not supported)
            }

            Log.Info("Configuration is valid.");
            return true;
        }

        /// <summary>
        /// Read config from router into a new file
        /// </summary>
        static public void BackupConfiguration(IRouter router, IRouterData routerData, SetMessageDelegate SetMessage)
        {
            // The backup path is generated from the router data before validation, but it is used
            // only if the check below passes.
            string fileName = RouterSettings.NewRouterSettingsFileName(routerData);

            // An inconsistent configuration is not backed up. This is reported as detail only and
            // the method returns normally, so Start still goes on to apply the new file.
            if (!CheckConfiguration(routerData))
            {
                SetMessage(MessageEnum.DetailOnly, Localization.Translate("Unable to save configuration because current router configuration is inconsistent."));

                return;
            }

            SetMessage(MessageEnum.MessageOnly, Localization.Translate("Saving backup configuration."));
            SetMessage(MessageEnum.DetailOnly, Localization.Translate("Saving backup configuration in: ") + fileName);

            //get current config from router (so that we can only change what was already on the router)
            byte[] currentConfig;
            // Separate messages let the user tell a failure to read from the router apart from a
            // failure to write the file on the computer.
            if (RouterSettings.GetCurrentConfig(router, out currentConfig))
            {
                // Save new router settings to file
                if (RouterSettings.SaveConfig(currentConfig, fileName))
                {
                    SetMessage(MessageEnum.Message, Localization.Translate("Backup configuration saved."));
                }
                else
                {
                    SetMessage(MessageEnum.Error, Localization.Translate("Unable to save configuration on computer (but could get it from the router)."));
                }
            }
            else
            {
                SetMessage(MessageEnum.Error, Localization.Translate("Unable to get configuration from router."));
            }
        }

        /// <summary>
        /// Blocks the calling thread for about timeout seconds and updates the remaining time once
        /// per second. It returns early, without a final message, whenever cancellation is
        /// requested.
        /// </summary>
        static public void RestartRouterCountdown(CancellationToken cancellationToken, int timeout, SetMessageDelegate SetMessage)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            SetMessage(MessageEnum.DetailOnly, Localization.Translate("Restarting router."));
            SetMessage(MessageEnum.DetailOnly, Localization.Translate("Do not turn off or operate any device during this time."));
            SetMessage(MessageEnum.Message, Localization.Translate("Waiting on the router to get up again."));

            DateTime t = DateTime.Now;

            for (; ; )
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // Elapsed time is truncated to whole seconds. With timeout 110 the text counts
                // down from 110 to 0, and the loop exits once 111 seconds have passed.
                int elapsed = (int)(DateTime.Now.Subtract(t).TotalSeconds);
                int secondsLeft = timeout - elapsed;

                if (secondsLeft < 0)
                {
                    break;
                }

                SetMessage(MessageEnum.MessageOnly,
                    Localization.Translate("Restarting router, about {0} seconds remaining...", secondsLeft)
                    + Environment.NewLine
                    + Localization.Translate("Do not turn off or operate any device during this time."));

                // One-second sleeps set the update rate, so a cancellation is noticed at most
                // about a second late.
                System.Threading.Thread.Sleep(1000);
            }

            SetMessage(MessageEnum.Message, Localization.Translate("Restarting router has finished."));
        }

        /// <summary>
        /// Runs the whole restore: backup, read file, apply, restart wait, then a final status
        /// chosen by the log's error flag. IsReadyForNext is set after a failed apply or after
        /// completion. If the file cannot be read, or the step is cancelled, it returns without
        /// setting the flag.
        /// </summary>
        public override void Start(CancellationToken cancellationToken)
        {
            SetMessage(MessageEnum.Message, null);

            // Resetting the global error flag first means the check at the end reflects only what
            // happens from here on, including the backup.
            Log.IsError = false;

            //backup config
            BackupConfiguration(router, routerData, SetMessage);

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            SetMessage(MessageEnum.Message, Localization.Translate("Applying configuration: ") + fileName);

            byte[] bin;

            // Tools.ReadFile reports failure by returning false; bin is used only when it
            // succeeds.
            if(!Tools.ReadFile(fileName, out bin))
            {
                SetMessage(MessageEnum.Message,  Localization.Translate("File was not found"));
                SetMessage(MessageEnum.DetailOnly,  Localization.Translate("File name: {0}", fileName));
                return;
            }

            SetMessage(MessageEnum.Message,  Localization.Translate("Applying configuration..."));

            // Passes the token, router, path and file bytes to the router data object. On failure
            // the user may move on, and no restart wait takes place.
            if(!routerData.ApplySaveConfig(cancellationToken, this.router, fileName, bin))
            {
                //error
                SetMessage(MessageEnum.Error,  Localization.Translate("Unable to apply this configuration file to the router, see the log for more details."));
                IsReadyForNext = true;
                return;
            }

            // 110 is the fixed number of seconds allowed for the router to come back after a
            // successful apply.
            RestartRouterCountdown(cancellationToken, 110, SetMessage);

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            if (Log.IsError)
            {
                SetMessage(MessageEnum.Error, Localization.Translate("Apply changes has finished, but with errors. The log file contains more information."));
            }
            else
            {
                SetMessage(MessageEnum.Message, Localization.Translate("Apply changes has finished."));
            }

            IsReadyForNext = true;
        }
    }
}

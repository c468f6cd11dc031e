/*
 * Drives the wizard step that points the router at an external wireless network. It backs up the
 * current configuration, then applies the network name, the security settings and the LAN
 * addresses through routerData, and finally restarts the router. Progress and failures reach the
 * step's message through SetMessage, and the cancellation token is checked between stages, so a
 * cancelled run returns with IsReadyForNext unchanged. A failing stage only reports its error and
 * the next stage still runs. The closing message depends on Log.IsError, which is cleared at the
 * start of Start.
 */
namespace JaltaVik
{
    class ClientApplyViewModel : WizardStepWithMessage
    {
        IRouter router;
        IRouterData routerData;
        SecuritySettings securitySettings;
        /// <summary>
        /// Name of the external network; it is applied as the network name and shown in the closing
        /// dialog.
        /// </summary>
        string ssid;

        public override string Title
        {
            get
            {
                return Localization.Translate("Connecting to external network");
            }
        }

        public ClientApplyViewModel(IRouter router, IRouterData routerData, string ssid, SecuritySettings securitySettings)
        {
            this.routerData = routerData;
            this.router = router;
            this.ssid = ssid;
            this.securitySettings = securitySettings;
        }

        public override void Start(System.Threading.CancellationToken cancellationToken)
        {
            SetMessage(MessageEnum.Message, null);
            Log.IsError = false;
            // The backup is taken before any setting is changed and reports its progress through
            // the same SetMessage callback.
            ConfigurationApplyViewModel.BackupConfiguration(router, routerData, SetMessage);


            if (cancellationToken.IsCancellationRequested) return;
            SetMessage(MessageEnum.Message, Localization.Translate("Setting network name..."));
            // The ssid from the wizard is passed in here; the other arguments are fixed values.
            var applyData = routerData.CreateBasicApplyData(routerData.BandSupport, false, ssid, false, 0, true);
            if (!routerData.ApplyBasic(cancellationToken, router, applyData))
            {
                SetMessage(MessageEnum.Error, Localization.Translate("Failed to set network name."));
            }

            if (cancellationToken.IsCancellationRequested) return;
            SetMessage(MessageEnum.Message, Localization.Translate("Setting network password.."));

            if (cancellationToken.IsCancellationRequested) return;
            applyData = routerData.CreateSecurityApplyData(securitySettings);
            if (!routerData.ApplySecurity(cancellationToken, router, applyData))
            {
                SetMessage(MessageEnum.Error, Localization.Translate("Failed to set network password."));
            }

            if (cancellationToken.IsCancellationRequested) return;
            SetMessage(MessageEnum.Message, Localization.Translate("Setting network addresses..."));
            // Constants.RouterIPAddress is passed in both the first and third positions, and DHCP
            // is set to Disable.
            applyData = routerData.CreateLanApplyData(Constants.RouterIPAddress, Constants.SubnetMask, Constants.RouterIPAddress,
                Constants.DhcpIPStartAddress, Constants.DhcpIPEndAddress, DhcpModeEnum.Disable);
            if (!routerData.ApplyLan(cancellationToken, router, applyData))
            {
                SetMessage(MessageEnum.Error, Localization.Translate("Failed to set network addresses."));
            }

            // The router state is read after the LAN apply and before the restart, and whether it
            // equals Restarting becomes the last argument to RestartRouter.
            bool restartCable = (router.RouterState == RouterState.Restarting);

            if (cancellationToken.IsCancellationRequested) return;
            APApplyViewModel.RestartRouter(cancellationToken, SetMessage, router, routerData, false, restartCable);

            // Errors from any stage, including the backup, end in this single summary rather than
            // stopping the sequence.
            if (Log.IsError)
            {
                SetMessage(MessageEnum.Error, Localization.Translate("Changes were applied, but with errors. The log file contains more information."));
            }
            else
            {
                SetMessage(MessageEnum.Message, Localization.Translate("Changes were applied."));
            }

            // Show blocks until OK is clicked, and {0} is filled with ssid, so Next is enabled
            // only after the user has closed the dialog.
            System.Windows.MessageBox.Show(Localization.Translate("Please pull out the cable between your computer and the router/patient simulator, and restart the patient simulator by pressing the power button.\n\nThe instructor application and patient monitor computers should connect to the wireless network '{0}' to be able to see the patient simulator.", ssid), AppTools.ProgramName, System.Windows.MessageBoxButton.OK);
            IsReadyForNext = true;
        }
    }
}

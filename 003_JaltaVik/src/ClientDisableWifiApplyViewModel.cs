/*
 * Switches the router to cable-only operation in three stages. It first resets the LAN addresses
 * and DHCP range to the fixed values in Constants. It then sends the basic-settings data built in
 * the constructor, asks the router to restart, and waits through the shared countdown. A failed
 * stage posts an error, but the sequence still goes on. Only cancellation, checked before each
 * stage, ends it early and leaves IsReadyForNext unset.
 */
using System.Threading;

namespace JaltaVik
{
  /// <summary>
  /// Respond to the apply the disable wifi.
  /// </summary>
  class ClientDisableWifiApplyViewModel : WizardStepWithMessage
  {
    private IRouter router;
    private IRouterData routerData;
    private string applyData;

    #region Wizardstep overrides
    public override string Title
    {
      get
      {
        return Localization.Translate("Changing network operation");
      }
    }
    #endregion

    public ClientDisableWifiApplyViewModel(IRouter router, IRouterData routerData)
    {
      this.router = router;
      this.routerData = routerData;

      // Built once here, so every Start sends the same basic-settings data.
      applyData = routerData.CreateBasicApplyData(BandSupportEnum.Band2G, true, "", false, 1, true);
    }

    public override void Start(CancellationToken cancellationToken)
    {
      SetMessage(MessageEnum.Message, null);
      // Resetting the flag lets the final message reflect only errors logged during this run.
      Log.IsError = false;

      if (cancellationToken.IsCancellationRequested) { return; }
      SetMessage(MessageEnum.Message, Localization.Translate("Setting network addresses..."));
      // The LAN data is built at Start time from constants only, so it does not depend on anything
      // the user entered earlier.
      string LanApplyData = routerData.CreateLanApplyData(Constants.RouterIPAddress, Constants.SubnetMask, Constants.RouterIPAddress, Constants.DhcpIPStartAddress, Constants.DhcpIPEndAddress, DhcpModeEnum.Server);
      if (!routerData.ApplyLan(cancellationToken, router, LanApplyData))
      {
        SetMessage(MessageEnum.Error, Localization.Translate("Failed to set network addresses."));
      }

      if (cancellationToken.IsCancellationRequested) { return; }
      SetMessage(MessageEnum.Message, Localization.Translate("Disabling wireless network..."));
      // Sent after the LAN change, so the wireless settings go to a router that already has the
      // fixed addresses.
      if (!routerData.ApplyBasic(cancellationToken, router, applyData))
      {
        SetMessage(MessageEnum.Error, Localization.Translate("Failed to disable wireless network"));
      }

      if (cancellationToken.IsCancellationRequested) { return; }
      // A failed restart reply is logged as info rather than reported as an error, so it does not
      // turn the final message into an error.
      if (!routerData.ApplyRestart(cancellationToken, router))
      {
        Log.Info("Sending restart message to router returned with error (this might be normal behavior)");
      }

      SetMessage(MessageEnum.DetailOnly, Localization.Translate("Sending restart message to router done"));

      // The countdown runs whether or not the restart request succeeded.
      ConfigurationApplyViewModel.RestartRouterCountdown(cancellationToken, 50, SetMessage);

      if (Log.IsError)
      {
        SetMessage(MessageEnum.Error, Localization.Translate("Disabling wireless network has finished, but with errors. The log file contains more information."));
      }
      else
      {
        SetMessage(MessageEnum.Message, Localization.Translate("Disabling wireless network has finished."));
      }
      IsReadyForNext = true;
    }
  }
}

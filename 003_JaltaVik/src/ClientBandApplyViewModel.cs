/*
 * Applies a band-support change to the router, waits through the router restart, then fetches
 * every router page again. The submit data is built once in the constructor from the chosen band.
 * Start sends it, runs the shared restart countdown from ConfigurationApplyViewModel, and then
 * walks RouterPages with a dot of progress per page. A failed apply only posts an error and the
 * steps go on. Cancellation, checked between stages, returns early and leaves IsReadyForNext
 * unset.
 */
using System;
using System.Threading;

namespace JaltaVik
{
  internal class ClientBandApplyViewModel : WizardStepWithMessage
  {
    private IRouter router;
    private IRouterData routerData;
    private string applyData;

    #region Wizardstep overrides
    public override string Title
    {
      get
      {
        return Localization.Translate("Changing network band");
      }
    }
    #endregion

    public ClientBandApplyViewModel(IRouter router, IRouterData routerData, BandSupportEnum bandSupport)
    {
      // create submit string
      applyData = routerData.CreateBandSupportApplyData(bandSupport);

      this.router = router;
      this.routerData = routerData;
    }

    public override void Start(CancellationToken cancellationToken)
    {
      SetMessage(MessageEnum.Message, null);
      // Clearing the flag here means the closing message reports only errors logged during this
      // run.
      Log.IsError = false;

      if (cancellationToken.IsCancellationRequested) { return; }
      SetMessage(MessageEnum.Message, Localization.Translate("Changing network band mode..."));
      // On failure the countdown and the page refresh still run, so the router is re-read either
      // way.
      if (!routerData.ApplyBandSupport(cancellationToken, router, applyData))
      {
        SetMessage(MessageEnum.Error, Localization.Translate("Failed to apply band mode"));
      }

      ConfigurationApplyViewModel.RestartRouterCountdown(cancellationToken, Constants.BandApplyRestartTime, SetMessage);

      if (cancellationToken.IsCancellationRequested) { return; }
      SetMessage(MessageEnum.Message, Localization.Translate("Refreshing information from router."));

      String postString;
      // Each page is fetched again after the restart; Message gains one dot per page and the page
      // description goes to the details.
      foreach (IRouterPage routerPage in routerData.RouterPages)
      {
        Message += ".";
        router.GetRouterPage(routerPage, out postString);
        SetMessage(MessageEnum.DetailOnly, routerPage.Description);
        if (cancellationToken.IsCancellationRequested) { return; }
      }

      if (Log.IsError)
      {
        SetMessage(MessageEnum.Error, Localization.Translate("Changing band has finished, but with errors. The log file contains more information."));
      }
      else
      {
        SetMessage(MessageEnum.Message, Localization.Translate("Changing band has finished."));
      }

      // Reached only when no cancellation was seen, so a cancelled run never enables Next.
      IsReadyForNext = true;
    }
  }
}

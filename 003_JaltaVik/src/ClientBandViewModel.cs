/*
 * Holds the user's choice of network support, starting from what the router reports, and tells
 * callers whether it now differs. The constructor maps router data in order: WLAN disabled gives
 * CableOnly, otherwise Band2G gives CableAndBand2G, and any other band gives CableAndBand5G.
 * Changed compares the current choice with that starting value. Start enables Next at once, since
 * keeping the current setting is also valid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Threading;

namespace JaltaVik
{
  /// <summary>
  /// ViewModel for the networkband step
  /// </summary>
  class ClientBandViewModel : WizardStep
  {
    private NetworkSupportEnum originalNetworkSupport;
    private NetworkSupportEnum networkSupport;

    private IRouterData routerData;

    #region Wizardstep overrides
    public override string Title
    {
      get
      {
        return Localization.Translate("Select network band");
      }
    }
    #endregion

    #region Data
    /// <summary>
    /// Has the network support been changed?
    /// </summary>
    public bool Changed
    {
      get
      {
        // Computed on each read, so it follows NetworkSupport without a notification of its own.
        return !(originalNetworkSupport == networkSupport);
      }
    }
    #endregion

    public ClientBandViewModel(IRouterData routerData)
    {
      this.routerData = routerData;
      if (this.routerData.DisableWlan)
      {
        this.originalNetworkSupport = NetworkSupportEnum.CableOnly;
      }
      else
      {
        if (this.routerData.BandSupport == BandSupportEnum.Band2G)
        {
          this.originalNetworkSupport = NetworkSupportEnum.CableAndBand2G;
        }
        else
        { 
          // Every band other than Band2G is shown as CableAndBand5G.
          this.originalNetworkSupport = NetworkSupportEnum.CableAndBand5G;
        }
      }
      // Both fields start equal, so Changed stays false until the user picks another value.
      this.networkSupport = this.originalNetworkSupport;
    }

    public override void Start(CancellationToken cancellationToken)
    {
      IsReadyForNext = true;
    }

    public NetworkSupportEnum NetworkSupport
    {
      get
      {
        return networkSupport;
      }
      set
      {
        // Setting the same value returns early and raises no notification.
        if (networkSupport == value)
        {
          return;
        }

        networkSupport = value;
        NotifyPropertyChanged(() => NetworkSupport);
      }
    }
  }
}

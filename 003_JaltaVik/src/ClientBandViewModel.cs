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
        return !(originalNetworkSupport == networkSupport);
      }
    }
    #endregion

    public ClientBandViewModel(IRouterData routerData)
    {
      this.routerData = routerData;
      // A disabled WLAN takes precedence over whatever band the router reports.
      if (this.routerData.DisableWlan)
      {
        this.originalNetworkSupport = NetworkSupportEnum.Disabled;
      }
      else
      {
        if (this.routerData.BandSupport == BandSupportEnum.WNG)
        {
          this.originalNetworkSupport = NetworkSupportEnum.G;
        }
        else
        { 
          // Every band other than WNG is shown as N.
          this.originalNetworkSupport = NetworkSupportEnum.N;
        }
      }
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

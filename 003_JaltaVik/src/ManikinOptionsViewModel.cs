/*
 * Builds one Manikin per entry of the name-to-address list and shows them through Manikins. Each
 * Manikin's PropertyChanged is wired to a handler that rescans the whole list on every change.
 * Next stays enabled only while at least one simulator has a pending change and every name is
 * valid. Start fetches each simulator's current network speed and sets IsNextApply.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Threading;
using System.Linq.Expressions;

namespace JaltaVik
{
  /// <summary>
  /// ViewModel for manikin options step
  /// </summary>
  class ManikinOptionsViewModel : WizardStep
  {
    private List<Manikin> manikins;
    #region Override Wizard Step properties
    public override bool HasShowAdvancedSettings
    {
      get
      {
        return true;
      }
    }

    public override string Title
    {
      get
      {
        return Localization.Translate("Change simulators properties");
      }
    }
    #endregion

    #region Manikins
    public List<Manikin> Manikins
    {
      get
      {
        return manikins;
      }
      set
      {
        if (manikins == value)
        {
          return;
        }

        manikins = value;
        NotifyPropertyChanged(() => Manikins); 
      }
    }
    #endregion

    public ManikinOptionsViewModel(SortedList<string, IPAddress> manikins)
    {
      // Entries come in SortedList key order, so the simulators keep that order.
      this.manikins = new List<Manikin>();
      foreach (KeyValuePair<string, IPAddress> pair in manikins)
      {
        Manikin manikin = new Manikin(pair.Key, pair.Value);
        manikin.PropertyChanged += Manikin_PropertyChanged;
        this.manikins.Add(manikin);
      }
    }

    /// <summary>
    /// Check if the data are valid for the manikins. Enable apply if so
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Manikin_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // The handler ignores sender and e and re-evaluates all simulators, so a change to one can
      // disable Next because of another.
      bool nameChanged = false;
      bool isNetworkSpeedChanged = false;
      bool isValid = true;
      foreach (Manikin manikin in manikins)
      {
        if (manikin.IsNameChanged)
        {
          nameChanged = true;
        }
        if (!manikin.IsNameValid)
        {
          isValid = false;
        }

        if (manikin.IsNetworkSpeedChanged)
        {
          isNetworkSpeedChanged = true;
        }
      }

      // Example: one simulator with a changed name and another with an invalid name gives true &&
      // false, so Next stays disabled.
      IsReadyForNext = (nameChanged || isNetworkSpeedChanged) && isValid;
    }

    public override void Start(CancellationToken cancellationToken)
    {
      // retrieve all network speeds
      Log.Info("Retrieving network speed from simulators");
      foreach (Manikin manikin in manikins)
      {
        // Speeds are fetched one simulator at a time, and the cancellation token is not consulted.
        manikin.RetrieveNetworkSpeed();
      }

      // IsReadyForNext is not set here, so it stays as it was until a simulator property changes.
      IsNextApply = true;
    }

  }
}

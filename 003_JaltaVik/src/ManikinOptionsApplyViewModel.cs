/*
 * Applies the pending name and network-speed changes to each simulator, restarts each one that
 * took a change, and then waits with a countdown that updates each second. The counter changed
 * counts successful single changes across all simulators. Comparing it with its value at the start
 * of each iteration decides whether that simulator is restarted. A failed change posts a plain
 * message and does not stop the others. Cancellation is checked between steps and during the wait;
 * returning early leaves IsReadyForNext unset.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading;
using System.Linq.Expressions;

namespace JaltaVik
{
  /// <summary>
  /// View Model for manikin applying step
  /// </summary>
  class ManikinOptionsApplyViewModel : WizardStepWithMessage
  {
    private List<Manikin> manikins;

    #region Wizardstep overrides
    public override string Title
    {
      get
      {
        return Localization.Translate("Changing patient simulator options");
      }
    }
    #endregion

    public ManikinOptionsApplyViewModel(List<Manikin> manikins)
    {
      this.manikins = manikins;
    }

    public override void Start(CancellationToken cancellationToken)
    {
      SetMessage(MessageEnum.Message, null);
      Log.IsError = false;

      int changed = 0;

      // first set all names. with names will all simulators are restarted
      foreach (Manikin manikin in manikins)
      {
        if (cancellationToken.IsCancellationRequested) { return; }
        // Snapshot of the running count, so the restart decision covers only this simulator.
        // Example: the count is 2, the name change succeeds and the speed change fails, so 3 > 2
        // and the simulator restarts.
        int originalChanged = changed;

        // set name
        if (manikin.IsNameChanged)
        {
          SetMessage(MessageEnum.Message, Localization.Translate("Changing patient simulator name to {0}", manikin.NewName));

          if (!manikin.SetManikinName())
          {
            // The failure is posted as a plain message, not as MessageEnum.Error.
            SetMessage(MessageEnum.Message, Localization.Translate("Unable to change name to {0}", manikin.NewName));
          }
          else
          {
            changed++;
          }
        }
        if (cancellationToken.IsCancellationRequested) { return; }

        // set network speed
        if (manikin.IsNetworkSpeedChanged)
        {
          SetMessage(MessageEnum.Message, Localization.Translate("Changing stability optimization for {0} from {1} to {2}", manikin.NewName, manikin.CurrentNetworkSpeed, manikin.ChangedNetworkSpeed));
          if (!manikin.ApplyNetworkSpeed())
          {
            SetMessage(MessageEnum.Message, Localization.Translate("Unable to apply the new network speed"));
          }
          else
          {
            changed++;
          }
        }
        if (cancellationToken.IsCancellationRequested) { return; }

        // restart manikin
        if (changed > originalChanged)
        {
          // A simulator is restarted only if at least one of its changes succeeded; one with only
          // failed changes is skipped.
          SetMessage(MessageEnum.Message, Localization.Translate("Restarting {0} because it was changed", manikin.NewName));
          manikin.CommitAndRestart();
        }
        else
        {
          Log.Info("Skipping patient simulator {0} because it was not changed", manikin.CurrentName);
        }


      }
      if (cancellationToken.IsCancellationRequested) { return; }

      // The wait runs only when at least one change succeeded. The word choice follows the change
      // count, not the simulator count: one simulator with both a name and a speed change gives 2
      // and the plural.
      if (changed > 0)
      {
        string message;
        if (changed > 1)
        {
          message = Localization.Translate("patient simulators");
        }
        else
        {
          message = Localization.Translate("patient simulator");
        }

        SetMessage(MessageEnum.Message, Localization.Translate("Restarting {0}...", message));

        DateTime startWaitTime = DateTime.Now;
        // The loop polls once a second and exits once more than 200 whole seconds have passed
        // since startWaitTime.
        int waitTimeInSeconds = 200;
        while (true)
        {
          int secondsPassed = (int)(DateTime.Now.Subtract(startWaitTime)).TotalSeconds;
          if (secondsPassed > waitTimeInSeconds)
          {
            break;
          }

          if (cancellationToken.IsCancellationRequested) { return; }

          // Keeps the shown value at 1 or more. At 200 seconds passed it shows 1 rather than 0,
          // and the loop ends on the next pass.
          int secondsRemaining = Math.Max(1, waitTimeInSeconds - secondsPassed);

          SetMessage(MessageEnum.MessageOnly, Localization.Translate("Restarting {0}, about {1} seconds remaining...", message, secondsRemaining) + Environment.NewLine + Localization.Translate("Do not turn off or operate any device during this time."));
          System.Threading.Thread.Sleep(1000);
        }
      }

      // Log.IsError was reset at the start, so this reflects only errors from this run.
      if (Log.IsError)
      {
        SetMessage(MessageEnum.Error, Localization.Translate("Changes were applied, but with errors. The log file contains more information."));
      }
      else
      {
        SetMessage(MessageEnum.Message, Localization.Translate("Changes were applied."));
      }

      IsReadyForNext = true;
    }
  }
}

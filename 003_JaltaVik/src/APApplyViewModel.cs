/*
 * Runs the wizard step that pushes prepared settings to the router and then restarts the router
 * and, when needed, the simulator. Start first backs up the configuration. It then applies the
 * network name, password, static address deletion, static address addition and LAN data, in that
 * order, through routerData, reporting each failure and carrying on. Next it renames and restarts
 * the simulator through SetManikinNameAndRestartIfNeeded, may queue an address renewal on the
 * simulator, and passes both restart flags to RestartRouter, which waits a fixed time while
 * showing a countdown. Cancellation is checked between steps, and an early return exits before
 * IsReadyForNext is set.
 */
using System;
using System.Threading;
using System.Net;

namespace JaltaVik
{
    class APApplyViewModel : WizardStepWithMessage
    {
        IRouter router;
        IRouterData routerData;

        /// <summary>
        /// Payloads built before this step; each is handed unchanged to the matching routerData
        /// Apply call in Start.
        /// </summary>
        string basicApplyData;
        string securityApplyData;
        string lanApplyData;
        /// <summary>
        /// A null value makes Start skip the matching static address step.
        /// </summary>
        string staticDhcpDeleteString;
        string staticDhcpAddString;
        /// <summary>
        /// Address used to reach the simulator for renaming, restarting and address renewal.
        /// </summary>
        System.Net.IPAddress currentManikinIp;
        /// <summary>
        /// When true, Start logs and skips adding the static address assignment.
        /// </summary>
        bool isRouterIPChanged;
        string newManikinName;
        string currentManikinName;
        /// <summary>
        /// Only when true does SetManikinNameAndRestartIfNeeded try to rename the simulator.
        /// </summary>
        bool isManikinFound;

        public override string Title { get { return Localization.Translate("Applying changes to network"); } }

        public APApplyViewModel(
            IRouter router, IRouterData routerData,
            string basicApplyData, string securityApplyData, string lanApplyData,
            string newManikinName, string currentManikinName, IPAddress currentManikinIp, bool isManikinFound, bool isRouterIPChanged,
            string staticDhcpDeleteString, string staticDhcpAddString)
        {
            this.isRouterIPChanged = isRouterIPChanged;
            this.isManikinFound = isManikinFound;

            this.router = router;
            this.routerData = routerData;
            this.basicApplyData = basicApplyData;
            this.securityApplyData = securityApplyData;
            this.lanApplyData = lanApplyData;
            this.newManikinName = newManikinName;
            this.currentManikinName = currentManikinName;
            this.currentManikinIp = currentManikinIp;
            this.staticDhcpDeleteString = staticDhcpDeleteString;
            this.staticDhcpAddString = staticDhcpAddString;
        }

        /// <summary>
        /// Renames and restarts the simulator only when it was found and the new name differs from
        /// the current one by string equality. It returns true only in that case, which tells Start
        /// to wait longer in RestartRouter and not to queue an address renewal. It returns false at
        /// once if cancellation was requested.
        /// </summary>
        public static bool SetManikinNameAndRestartIfNeeded(
            CancellationToken cancellationToken, SetMessageDelegate SetMessage,
            bool isManikinFound, IPAddress currentManikinIp,
            string currentManikinName, string newManikinName)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            Log.Info("Simulator is found: {0}", isManikinFound);
            if (isManikinFound)
            {
                Log.Info("Current simulator name: {0}", currentManikinName);
                Log.Info("New simulator name: {0}", newManikinName);
                if (newManikinName != currentManikinName)
                {
                    SetMessage(MessageEnum.Message, Localization.Translate("Setting simulator name..."));
                    SetMessage(MessageEnum.DetailOnly, Localization.Translate("Setting name on simulator at '{0}' to '{1}'", currentManikinIp, newManikinName));
                    var simMan1 = new SimMan(currentManikinIp);
                    simMan1.SetManikinName(newManikinName);

                    SetMessage(MessageEnum.Message, Localization.Translate("Restarting simulator..."));
                    // The restart is issued right after the name is set, on the same SimMan
                    // instance.
                    simMan1.CommitAndRestart();

                    return true;
                }
                else
                {
                    SetMessage(MessageEnum.DetailOnly, Localization.Translate("Skipping setting simulator name because it did not change (New: {0}, Previous: {1})", newManikinName, currentManikinName));
                }
            }
            else
            {
                SetMessage(MessageEnum.DetailOnly, Localization.Translate("Simulator name was not changed because it was not found."));
            }

            return false;
        }

        /// <summary>
        /// Sends the router restart unless one is already under way, then blocks the calling thread
        /// in one-second steps until the fixed wait has passed, refreshing the countdown message
        /// each second. Returns false if cancelled before or during the wait, and true once the
        /// wait ends.
        /// </summary>
        public static bool RestartRouter(CancellationToken cancellationToken, SetMessageDelegate SetMessage, IRouter router, IRouterData routerData, bool wasManikinRestarted, bool wasRouterRestarted)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            string restartedDeviceMessage = wasManikinRestarted ? Localization.Translate("router and simulator") : Localization.Translate("router");
            SetMessage(MessageEnum.Message, Localization.Translate("Restarting {0}...", restartedDeviceMessage));
            if (wasRouterRestarted)
            {
                Log.Info("Restart message was already send to the router");
            }
            else
            {
                // A failed restart call is only logged, and the method goes on to the wait as it
                // would after a success.
                if (!routerData.ApplyRestart(cancellationToken, router))
                {
                    Log.Info("Sending restart message to router returned with error (this might be normal behavior)");
                }
                SetMessage(MessageEnum.DetailOnly, Localization.Translate("Sending restart message to router done"));
            }

            SetMessage(MessageEnum.DetailOnly, Localization.Translate("Waiting on the {0} to get up again.", restartedDeviceMessage));
            // Math.Max(110, 200) is 200, so the wait is 200 seconds when the simulator was
            // restarted too and 110 seconds otherwise.
            int waitSeconds = wasManikinRestarted ? Math.Max(110, 200) : 110;
            DateTime startTime = DateTime.Now;
            while (true)
            {
                // Elapsed whole seconds; the loop ends only once this exceeds waitSeconds, so with
                // 110 it runs until 111 seconds have passed.
                int actualWaitSeconds = (int)DateTime.Now.Subtract(startTime).TotalSeconds;
                if (actualWaitSeconds > waitSeconds)
                {
                    break;
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                // Clamped to at least 1 so the countdown never shows 0; with a 200-second wait and
                // 45 seconds elapsed it shows 155.
                int remainingSeconds = Math.Max(1, waitSeconds - actualWaitSeconds);
                SetMessage(MessageEnum.MessageOnly, Localization.Translate("Restarting {0}, about {1} seconds remaining...", restartedDeviceMessage, remainingSeconds) + Environment.NewLine + Localization.Translate("Do not turn off or operate any device during this time."));

                Thread.Sleep(1000);
            }

            return true;
        }

        public override void Start(CancellationToken cancellationToken)
        {
            SetMessage(MessageEnum.Message, null);
            // Resetting this first means the summary at the end reflects only errors logged during
            // this run.
            Log.IsError = false;

            // The backup is taken before any change is sent to the router.
            ConfigurationApplyViewModel.BackupConfiguration(router, routerData, SetMessage);

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            SetMessage(MessageEnum.Message, Localization.Translate("Setting network name..."));
            // Each Apply step reports its failure and the sequence moves on; only cancellation
            // stops it.
            if (!routerData.ApplyBasic(cancellationToken, router, basicApplyData))
            {
                SetMessage(MessageEnum.Error, Localization.Translate("Failed to set network name"));
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            SetMessage(MessageEnum.Message, Localization.Translate("Setting network password..."));
            if (!routerData.ApplySecurity(cancellationToken, router, securityApplyData))
            {
                SetMessage(MessageEnum.Error, Localization.Translate("Failed to set network password"));
            }


            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            // The old assignment is deleted before the new one is added.
            if (staticDhcpDeleteString != null)
            {
                SetMessage(MessageEnum.Message, Localization.Translate("Deleting address assignment for simulator..."));
                if (!routerData.ApplyDeleteStaticDhcp(cancellationToken, router, staticDhcpDeleteString))
                {
                    SetMessage(MessageEnum.Error, Localization.Translate("Failed to address assignment for simulator"));
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            if (staticDhcpAddString != null)
            {
                // When the router address has changed, the new assignment is not sent; this is
                // only logged, not reported as an error.
                if (isRouterIPChanged)
                {
                    Log.Info("Cannot set the IP address to simulator because the router ip has changed");
                }
                else {
                    SetMessage(MessageEnum.Message, Localization.Translate("Assigning address to simulator..."));
                    if (!routerData.ApplyAddStaticDhcp(cancellationToken, router, staticDhcpAddString))
                    {
                        SetMessage(MessageEnum.Error, Localization.Translate("Failed to assign address to simulator"));
                    }
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            SetMessage(MessageEnum.Message, Localization.Translate("Setting network addresses..."));
            if (!routerData.ApplyLan(cancellationToken, router, lanApplyData))
            {
                SetMessage(MessageEnum.Error, Localization.Translate("Failed to set network addresses"));
            }

            // Read right after the LAN step: if that step left the router restarting,
            // RestartRouter does not send another restart.
            bool wasRouterRestarted = router.RouterState == RouterState.Restarting;


            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            //when the manikin name has to be set and the manikin is found before apply,
            //then we can set the manikin name and restart it

            bool wasManikinRestarted = SetManikinNameAndRestartIfNeeded(cancellationToken,
                SetMessage, isManikinFound, currentManikinIp, currentManikinName, newManikinName);

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            //if the manikin will not be rebooted then we releas its IP address to help with the simulator finding
            if (staticDhcpAddString != null && !wasManikinRestarted)
            {
                // The renewal runs on a thread-pool thread and is not awaited, so it overlaps the
                // router restart wait below.
                System.Threading.ThreadPool.QueueUserWorkItem(
                    new System.Threading.WaitCallback(
                        delegate(object state)
                        {
                            Log.Info("Renewing simulator address started.");
                            var simMan = new SimMan(currentManikinIp);
                            simMan.ReleaseAndRenewIP();
                            Log.Info("Renewing simulator address done.");
                        }
                    )
                );
            }

            // Whether this completes or is cancelled, the summary below is shown and the step is
            // marked ready.
            RestartRouter(cancellationToken, SetMessage, router, routerData, wasManikinRestarted, wasRouterRestarted);

            // Log.IsError was cleared at the start of Start, so this picks the summary from errors
            // logged during this run only.
            if (Log.IsError)
            {
                SetMessage(MessageEnum.Error, Localization.Translate("Changes were applied, but with errors. The log file contains more information."));
            }
            else {
                SetMessage(MessageEnum.Message, Localization.Translate("Changes were applied."));
            }

            // Reached only when every cancellation check before the router restart passed.
            this.IsReadyForNext = true;
        }
    }
}

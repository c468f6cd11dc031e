/*
 * Decides the wizard's flow. GetNextStep takes the step just finished and the stack of earlier
 * steps, and returns the next WizardStep view model. Several branches read their state from the
 * latest matching step on that stack rather than from the step passed in. They fall back to an
 * error step or to null when that step is missing. Unmatched steps yield a final step. The launch
 * helpers start an external updater and then close the main window, which ends this program.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using ObbeNor.Properties;

namespace ObbeNor
{
    public static class StateMachine
    {
        /// <summary>
        /// Wraps the exception and texts in an ErrorViewModel marked final, which ends the wizard.
        /// </summary>
        public static WizardStep GetError(Exception ex, string message, string details)
        {
            return new ErrorViewModel(ex, message, details) { IsFinal = true };
        }

        /// <summary>
        /// Stack enumeration starts at the most recently pushed item, so this returns the latest
        /// step of exactly type T. Subclasses do not match, and null means none was found.
        /// </summary>
        private static T FindPreviousStep<T>(Stack<WizardStep> previousSteps) where T : WizardStep
        {
            foreach (var item in previousSteps)
            {
                if (item.GetType() == typeof(T))
                {
                    return item as T;
                }
            }

            return null;
        }

        public static WizardStep GetNextStep(WizardStep step, Stack<WizardStep> previousSteps)
        {
            // A null step yields a fresh discovery step.
            if (step == null)
            {
                return new DiscoveryViewModel();
            }

            if (step is HelpFindSimulatorsViewModel)
            {
                switch ((step as HelpFindSimulatorsViewModel).SelectedHelpType)
                {
                    case HelpFindSimulatorsViewModel.HelpFindSimulatorType.Skagerak:
                        // Launches the other updater and closes the main window, but still returns
                        // the previous discovery step, or null when there is none.
                        OnLaunchSimManSimBabyManikinUpdate();
                        return FindPreviousStep<DiscoveryViewModel>(previousSteps);

                    case HelpFindSimulatorsViewModel.HelpFindSimulatorType.SimMan3G:
                        return new HelpFind3GViewModel(null);

                    case HelpFindSimulatorsViewModel.HelpFindSimulatorType.Linkbox:
                        return new HelpFindLinkboxViewModel();

                    default:
                        return FindPreviousStep<DiscoveryViewModel>(previousSteps);
                }
            }

            if (step is HelpFind3GViewModel)
            {
                return FindPreviousStep<DiscoveryViewModel>(previousSteps);
            }

            if (step is HelpFindLinkboxViewModel)
            {
                return FindPreviousStep<DiscoveryViewModel>(previousSteps);
            }

            if (step is DiscoveryViewModel)
            {
                // The result is read from the latest discovery step on the stack, not from step.
                // Without one, an error step ends the wizard.
                var discovery = FindPreviousStep<DiscoveryViewModel>(previousSteps);

                if (discovery == null)
                {
                    return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(DiscoveryViewModel));
                }

                // When no simulator was found, the wizard either offers help finding one or runs
                // discovery again.
                if (discovery.ManikinInfo == null)
                {
                    if (discovery.NeedHelpFindingSimulator)
                    {
                        return new HelpFindSimulatorsViewModel(null);
                    }

                    return new DiscoveryViewModel();
                }

                if (discovery.ManikinInfo.Type == ManikinFamilyType.SimPadUSB)
                {
                    // For USB devices the Source is the DriveInfo of the drive; its text is the drive name.
                    return new SimPadUSBViewModel(discovery.ManikinInfo.Source.ToString());
                }

                // These three families share SimPadViewModel. Source is passed as a SimPadDevice,
                // which is null if it is another type, and back navigation is disabled.
                if (discovery.ManikinInfo.Type == ManikinFamilyType.LinkBox || discovery.ManikinInfo.Type == ManikinFamilyType.SimPad || discovery.ManikinInfo.Type == ManikinFamilyType.CPUModule)
                {
                    return new SimPadViewModel(discovery.ManikinInfo.Source as SimPadDevice) { CanGoBack = false };
                }

                if (discovery.ManikinInfo.Type == ManikinFamilyType.SimMan3GFamily)
                {
                    return new HelpFind3GViewModel(discovery.ManikinInfo);
                }

                return new FinalViewModel(Localization.Translate("The configuration wizard has finished.")) { IsFinal = true };
            }

            // Carries the device, both versions and the upgrade file from the choice step into an
            // upgrade step that cannot go back.
            if (step is SimPadUpgradeChoiceViewModel)
            {
                var upgradeChoice = step as SimPadUpgradeChoiceViewModel;

                return new SimPadUpgradeViewModel(upgradeChoice.SimPadDevice, upgradeChoice.InstallerVersion, upgradeChoice.DeviceVersion, upgradeChoice.UpgradeFile)
                {
                    CanGoBack = false
                };
            }

            if (step is SimPadViewModel)
            {
                // The user's action is read from the latest SimPadViewModel on the stack. Each
                // recognised Result opens its own tool step with back navigation off, passing the
                // device and, for some, that step's GarmeLix value.
                var simPad = FindPreviousStep<SimPadViewModel>(previousSteps);

                if (simPad == null)
                {
                    return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(SimPadViewModel));
                }

                if (simPad.Result == SimPadViewModel.ResultEnum.Upgrade)
                {
                    return new SimPadUpgradeChoiceViewModel(simPad);
                }

                if (simPad.Result == SimPadViewModel.ResultEnum.GetLogFile)
                {
                    return new SimPadGetUpdateLogFileViewModel(simPad.SimPadDevice)
                    {
                        CanGoBack = false,
                    };
                }

                if (simPad.Result == SimPadViewModel.ResultEnum.GetTechnicalLogFile)
                {
                    return new SimPadGetTechnicalLogFileViewModel(simPad.SimPadDevice)
                    {
                        CanGoBack = false,
                    };
                }

                if (simPad.Result == SimPadViewModel.ResultEnum.ForceUpgradeSimulator)
                {
                    return new SimPadForceUpgradeSimViewModel(simPad.SimPadDevice, simPad.GarmeLix)
                    {
                        CanGoBack = false,
                    };
                }

                if (simPad.Result == SimPadViewModel.ResultEnum.SetZalrevelSerialNumber)
                {
                    return new SimPadSetZalrevelSerialNumberViewModel(simPad.SimPadDevice)
                    {
                        CanGoBack = false,
                    };
                }

                if (simPad.Result == SimPadViewModel.ResultEnum.StartCanConfigurator)
                {
                    return new SimPadStartCanConfiguratorViewModel(simPad.SimPadDevice)
                    {
                        CanGoBack = false,
                    };
                }

                if (simPad.Result == SimPadViewModel.ResultEnum.DateAndTime)
                {
                    return new SimPadDateAndTimeViewModel(simPad.SimPadDevice, simPad.GarmeLix)
                    {
                        CanGoBack = false,
                    };
                }

                if (simPad.Result == SimPadViewModel.ResultEnum.WiFi)
                {
                    return new SimPadWifiViewModel(simPad.SimPadDevice, simPad.GarmeLix)
                    {
                        CanGoBack = false,
                    };
                }

                if (simPad.Result == SimPadViewModel.ResultEnum.AboutLinkBox)
                {
                    return new SimPadAboutViewModel(simPad.SimPadDevice, simPad.GarmeLix)
                    {
                        CanGoBack = false,
                    };
                }

                // Any other Result ends the wizard with a message naming it.
                return new FinalViewModel(Localization.Translate("The configuration wizard has finished (You clicked {0}).", simPad.Result)) { IsFinal = true };
            }

            return new FinalViewModel(Localization.Translate("The configuration wizard has finished.")) { IsFinal = true };
        }

        /// <summary>
        /// Starts the updater at the assembly folder joined with the SimMan3GFamilyPath setting.
        /// Example: with legacyUpgrade true, this program started with /legacyEnabled and
        /// manikinName "A", the arguments become "/legacy /legacyEnabled /manikin=A" and the start
        /// uses the runas verb.
        /// </summary>
        public static void Start3GManikinUpdate(bool legacyUpgrade, string manikinName = null)
        {
            // Declared outside the try so the warnings can show the path; it stays empty if
            // building the path throws.
            var filePath = "";
            try
            {
                 filePath = Constants.ExecutingAssemblyPath + Path.DirectorySeparatorChar + Tools.GetAppSetting<string>("SimMan3GFamilyPath");
                ProcessStartInfo psi = new ProcessStartInfo(filePath);
                
                psi.Arguments = "";

                if (legacyUpgrade)
                {
                    psi.Arguments = "/legacy";
                    psi.Verb = "runas";
                }
                // Each /legacyEnabled argument given to this program is passed on to the updater.
                foreach (var arg in Environment.GetCommandLineArgs())
                {
                    if (arg.Equals("/legacyEnabled"))
                    {
                        psi.Arguments = psi.Arguments + " /legacyEnabled";
                    }
                }

                if (manikinName != null)
                {
                    psi.Arguments = psi.Arguments + " /manikin="+manikinName;
                }

                psi.WorkingDirectory = Path.GetDirectoryName(filePath);

                Process.Start(psi);

                // exit
                if (Application.Current != null && Application.Current.MainWindow != null)
                {
                    // Closing the main window ends this program once the updater has started. If
                    // Process.Start throws, this step is skipped and the window stays open.
                    Application.Current.MainWindow.Close();
                }
            }
            catch (Win32Exception ex)
            {
                // A Win32 failure with that code is ignored silently; any other shows the warning
                // with the path and error text.
                if (ex.NativeErrorCode != 1155)//No associated app
                {
                    MessageBox.Show(string.Format(Resources.Warning_UnableToUpdateProgramFormat, filePath, ex.Message));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Resources.Warning_UnableToUpdateProgramFormat, filePath, ex.Message));
            }
        }

        /// <summary>
        /// Uses the same launch-and-close steps for the SimManBabyPath setting, with no arguments,
        /// and shows the warning on every failure.
        /// </summary>
        private static void OnLaunchSimManSimBabyManikinUpdate()
        {
            var filePath = "";
            try
            {
                filePath = Constants.ExecutingAssemblyPath + Path.DirectorySeparatorChar + Tools.GetAppSetting<string>("SimManBabyPath");
                Process.Start(new ProcessStartInfo(filePath) { WorkingDirectory = Path.GetDirectoryName(filePath) });

                // exit
                if (Application.Current != null && Application.Current.MainWindow != null)
                {
                    Application.Current.MainWindow.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Resources.Warning_UnableToUpdateProgramFormat, filePath, ex.Message));
            }
        }
    }
}

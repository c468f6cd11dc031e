/*
 * Chooses the wizard's next screen from the step just finished and the stack of steps already
 * shown. GetNextStep branches on the runtime type of the current step and reads earlier answers,
 * chiefly the discovery result, back out of the stack through FindPreviousStep. When a needed
 * earlier step is missing, or the router state cannot be handled, it returns an error step built
 * by GetError. Apply and save steps are created with CanGoBack false.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Authentication;
using System.Threading;
using UnifiedTools;

namespace JaltaVik
{
	public static class StateMachine
	{
		/// <summary>
		/// Wraps the texts in an ErrorViewModel marked final, so the wizard stops there; every
		/// caller here passes a null exception.
		/// </summary>
		public static WizardStep GetError(Exception ex, string message, string details)
		{
			return new ErrorViewModel(ex, message, details) { IsFinal = true };
		}

		/// <summary>
		/// Scans the stack from the most recently pushed step downward and returns the first step
		/// whose runtime type is exactly T; a subclass of T does not match. Returns null when none
		/// is found, which callers turn into an error step.
		/// </summary>
		private static T FindPreviousStep<T>(Stack<WizardStep> previousSteps) where T : WizardStep
		{
			foreach (WizardStep ws in previousSteps)
			{
				if (ws.GetType() == typeof(T))
				{
					return ws as T;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Several branches read their own step type from previousSteps rather than from step, so
		/// for them the current step must already be on the stack, or they return an error step. A
		/// null step starts the wizard, and a type with no branch throws.
		/// </summary>
		public static WizardStep GetNextStep(WizardStep step, Stack<WizardStep> previousSteps)
		{
			if (step == null)
			{
				return new FirstViewModel();
			}
			else if (step is FirstViewModel)
			{
				FirstViewModel model = step as FirstViewModel;
				return new DiscoveryViewModel(model.DetectionMode == DetectionModeEnum.Auto, model.RouterIPAddress) { SkipOnBack = true };
			}
			else if (step is DiscoveryViewModel)
			{
				// The discovery step is taken from the stack rather than from step, so the most
				// recently pushed DiscoveryViewModel is the one used.
				DiscoveryViewModel discovery = FindPreviousStep<DiscoveryViewModel>(previousSteps);
				if (discovery == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(DiscoveryViewModel));
				}
				// Restart is checked before router mode. A router that needs a restart gets one,
				// and the wizard ends with a waiting message, even if it is also in Router mode.
				if(discovery.IsRouterFound && discovery.RouterData.RequireRestart==true)
				{
					// The restart is started with a default token, which can never be cancelled.
					discovery.RouterData.ApplyRestart(new System.Threading.CancellationToken(),discovery.Router);
					return GetError(null, Localization.Translate("Router needs to be restarted"), Localization.Translate("Please wait a minute for the router to restart."));
				}
				else if(discovery.IsRouterFound && discovery.RouterData.RouterMode==RouterModeEnum.Router)
				{
					return GetError(null,Localization.Translate("Router mode is not supported"), Localization.Translate("The router has its hardware switch set to 'Router' mode, but only 'AP' and 'Client' is supported by this application. Please locate the router inside the patient simulator (a white box the size of a cell phone), and change the switch on the side of it to one of those two modes."));
				}
				else
				{
					// The manikin flag is true when discovery found at least one manikin, e.g. a
					// Count of 2 gives true and 0 gives false.
					return new SetupChoicesViewModel(discovery.Router,discovery.RouterData,discovery.RequireConfigurationReset,discovery.AllManikins.Count>0, discovery.IsRouterFound,discovery.ManikinName,discovery.ManikinIPText);
				}
			}
			else if (step is SetupChoicesViewModel)
			{
				DiscoveryViewModel discovery = FindPreviousStep<DiscoveryViewModel>(previousSteps);
				if (discovery == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(DiscoveryViewModel));
				}
				SetupChoicesViewModel model = step as SetupChoicesViewModel;
				switch (model.SetupChoice)
				{
					case SetupChoicesEnum.ConfigureNetwork:
						{
							// Network configuration splits by router mode: Client goes to the band
							// choice, AP goes to naming the simulator, and any other mode ends in
							// an error step.
							if (discovery.RouterData.RouterMode == RouterModeEnum.Client)
							{
								return new ClientBandViewModel(discovery.RouterData);
							}
							else if (discovery.RouterData.RouterMode == RouterModeEnum.AP)
							{
								return new ManikinNameViewModel(discovery.ManikinIPAddress, discovery.RouterData.SSID,discovery.IsManikinFound,discovery.ManikinName);
							}
							else
							{
								return GetError(null, "Error", "Router mode 'Router' is not supported");
							}
						}
					case SetupChoicesEnum.ManikinOptions:
						{
							return new ManikinOptionsViewModel(discovery.AllManikins) { IsNextApply = true };
						}
					case SetupChoicesEnum.UpdateFirmware:
						{
							return new FirmwareApplyViewModel(discovery.Router, discovery.RouterData, model.ApplyFirmwareFileName) { CanGoBack = false };
						}
					case SetupChoicesEnum.ApplyConfiguration:
						{
							return new ConfigurationApplyViewModel(discovery.Router, discovery.RouterData, model.ApplyConfigurationFileName) { CanGoBack = false };
						}
					case SetupChoicesEnum.SaveConfiguration:
						{
							return new ConfigurationSaveViewModel(discovery.Router, model.SaveConfigurationFileName) { CanGoBack = false };
						}
					case SetupChoicesEnum.ResetConfiguration:
						{
							// Reset reuses the configuration apply step, pointing it at the router
							// data's default configuration file instead of a file the user chose.
							return new ConfigurationApplyViewModel(discovery.Router, discovery.RouterData, discovery.RouterData.DefaultConfigurationPath) { CanGoBack = false };
						}
					default:
						{
							// Any choice not listed above ends the wizard with an error step
							// naming the choice.
							return GetError(null, "Not implemented yet", "The function " + model.SetupChoice + " is not implemented yet");
						}
				}
			}
			else if (step is ManikinNameViewModel)
			{
				DiscoveryViewModel discovery = FindPreviousStep<DiscoveryViewModel>(previousSteps);
				if (discovery == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(DiscoveryViewModel));
				}
				// Only AP mode continues, with the simulator name read from the
				// ManikinNameViewModel on the stack.
				if (discovery.RouterData.RouterMode == RouterModeEnum.AP)
				{
					ManikinNameViewModel model = FindPreviousStep<ManikinNameViewModel>(previousSteps);
					if (model == null)
					{
						return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(ManikinNameViewModel));
					}
					return new APBasicViewModel(discovery.RouterData, model.Name);
				}
				else if (discovery.RouterData.RouterMode == RouterModeEnum.Client)
				{
					return GetError(null, "Error", "Router mode 'Client' is not supported after setting simulator name.");
				}
				else
				{
					return GetError(null, "Error", "Router mode 'Router' is not supported.");
				}
			}
			else if (step is ManikinOptionsViewModel)
			{
				// The manikins edited on the options screen are taken from the stack copy of that
				// step and then applied.
				ManikinOptionsViewModel model = FindPreviousStep<ManikinOptionsViewModel>(previousSteps);
				if (model == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(ManikinOptionsViewModel));
				}
				return new ManikinOptionsApplyViewModel(model.Manikins) { CanGoBack = false };
			}
			else if (step is APBasicViewModel)
			{
				DiscoveryViewModel discovery = FindPreviousStep<DiscoveryViewModel>(previousSteps);
				if (discovery == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(DiscoveryViewModel));
				}
 
				return new APInternetViewModel(discovery.RouterData, discovery.IsManikinFound, discovery.ManikinIPAddress) { IsNextApply = true };
			}
			else if (step is APInternetViewModel)
			{
                // Gathers the name, basic and Internet screens and the discovery result from the
                // stack. If any of the four is missing, the first missing one in this order is
                // reported in an error step.
                ManikinNameViewModel name = FindPreviousStep<ManikinNameViewModel>(previousSteps);

                if (name == null)
                {
                    return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(ManikinNameViewModel));
                }

				APBasicViewModel model = FindPreviousStep<APBasicViewModel>(previousSteps);

				if (model == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(APBasicViewModel));
				}

				APInternetViewModel model2 = FindPreviousStep<APInternetViewModel>(previousSteps);

				if (model2 == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(APInternetViewModel));
				}

				DiscoveryViewModel discovery = FindPreviousStep<DiscoveryViewModel>(previousSteps);

				if (discovery == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(DiscoveryViewModel));
				}

				string routerIP;
				string routerSubnetMask;
				// Each screen turns its inputs into apply values through out parameters. The basic
				// screen gives the router address and mask, and the Internet screen gives the
				// manikin mask, DNS and gateway.
				model.CreateApplyData(out routerIP, out routerSubnetMask);

				IPAddress manikinIP;
				string manikinSubnetMask;
				string manikinDNS;
				string manikinGateway;
				model2.CreateApplyData(out manikinIP, out manikinSubnetMask, out manikinDNS, out manikinGateway);
                var newName = name.Name;

                // Passes both the new simulator name and the name found during discovery, plus
                // whether the router address was changed on the Internet screen.
                return new APApplyViewModel(discovery.Router, discovery.RouterData, routerIP, routerSubnetMask, manikinSubnetMask, newName,discovery.ManikinName, discovery.ManikinIPAddress, discovery.IsManikinFound, model2.IsRouterIPChanged, manikinDNS, manikinGateway) { CanGoBack = false };
			}
			else if (step is ClientBandViewModel)
			{
				ClientBandViewModel model = step as ClientBandViewModel;
				DiscoveryViewModel discovery = FindPreviousStep<DiscoveryViewModel>(previousSteps);
				if (discovery == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(DiscoveryViewModel));
				}
				// There are four outcomes. A change to cable only disables Wi-Fi, and a change to
				// a wireless band applies that band. An unchanged wireless setting goes on to
				// network selection, and an unchanged cable-only setting finishes.
				bool bandChanged = model.Changed;
				bool none = model.NetworkSupport == NetworkSupportEnum.CableOnly;
				if (bandChanged)
				{
					if (none)
					{
						return new ClientDisableWifiApplyViewModel(discovery.Router, discovery.RouterData) { CanGoBack = false };
					}
					else
					{
						// Every setting other than CableAndBand2G maps to Band5G; CableOnly has
						// already been handled above.
						BandSupportEnum band = (model.NetworkSupport == NetworkSupportEnum.CableAndBand2G) ? BandSupportEnum.Band2G : BandSupportEnum.Band5G;
						return new ClientBandApplyViewModel(discovery.Router, discovery.RouterData, band) { CanGoBack = false };
					}
				}
				if (!none)
				{
					return new ClientNetworkViewModel(discovery.Router, discovery.RouterData);
				}
				else
				{
					// With the band unchanged and set to CableOnly there is nothing to configure, so
					// the wizard ends.
					return new FinalViewModel(Properties.Resources.finalMessage) { IsFinal = true };
				}
			}
			else if (step is ClientBandApplyViewModel)
			{
				DiscoveryViewModel discovery = FindPreviousStep<DiscoveryViewModel>(previousSteps);
				if (discovery == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(DiscoveryViewModel));
				}
				return new ClientNetworkViewModel(discovery.Router, discovery.RouterData) { CanGoBack = false };
			}
			else if (step is ClientNetworkViewModel)
			{
				DiscoveryViewModel discovery = FindPreviousStep<DiscoveryViewModel>(previousSteps);
				if (discovery == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(DiscoveryViewModel));
				}

				ClientNetworkViewModel model = FindPreviousStep<ClientNetworkViewModel>(previousSteps);
				if (model == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(ClientNetworkViewModel));
				}
				// The SSID and the security settings both come from the selected site; the
				// discovered router data derives the settings from it.
				return new ClientSecurityViewModel(model.Site.SSID, discovery.RouterData.CreateSecuritySettingsFromSite(model.Site)) { IsNextApply = true };
			}
			else if (step is ClientSecurityViewModel)
			{
				DiscoveryViewModel discovery = FindPreviousStep<DiscoveryViewModel>(previousSteps);
				if (discovery == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(DiscoveryViewModel));
				}

				ClientNetworkViewModel model2 = FindPreviousStep<ClientNetworkViewModel>(previousSteps);
				if (model2 == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(ClientNetworkViewModel));
				}

				ClientSecurityViewModel model3 = FindPreviousStep<ClientSecurityViewModel>(previousSteps);
				if (model3 == null)
				{
					return GetError(null, "Error", "Unable to find a previous step of type: " + typeof(ClientSecurityViewModel));
				}
				// The SSID comes from the network screen and the security settings from the
				// security screen, both read from the stack.
				return new ClientApplyViewModel(discovery.Router, discovery.RouterData, model2.Site.SSID, model3.Settings) { CanGoBack = false };
			}
			else if (step is FirmwareApplyViewModel)
			{
				// The firmware step returns null rather than a final screen, unlike the other
				// apply steps.
				return null;
			}
			else
			{
				// Every other apply or save step leads to the same final message screen, marked
				// final.
				if (step is APApplyViewModel || step is ClientApplyViewModel || step is ConfigurationApplyViewModel || step is ConfigurationSaveViewModel || step is ManikinOptionsApplyViewModel ||
					step is ClientDisableWifiApplyViewModel)
				{
					return new FinalViewModel(Properties.Resources.finalMessage) { IsFinal = true };
				}
				else
				{
					throw new ArgumentOutOfRangeException("StateMachine.GetNextStep(): Failed to find next step to " + step.GetType());
				}
			}
		}
	}
}

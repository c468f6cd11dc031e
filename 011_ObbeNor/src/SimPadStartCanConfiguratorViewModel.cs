/*
 * A wizard step that launches the CAN configurator on one SimPad device as soon as the step
 * starts. Start calls StartConfigurator synchronously, which opens a SimPadUploader at the device
 * address with a 10-second timeout and reports through SetMessage, then marks the step ready.
 */
using System;
using System.Threading;

namespace ObbeNor
{
	class SimPadStartCanConfiguratorViewModel : WizardStepWithMessage
	{
		readonly string title;
		readonly string deviceTypeName;

		SimPadDevice device;

		public override string Title => title;

		public SimPadStartCanConfiguratorViewModel(SimPadDevice _device)
		{
			device = _device;

			deviceTypeName = Tools.GetDescription(_device.Type);
			title = Localization.Translate("Start CAN configurator for {0}", device.Name);
		}


		public override void Start(CancellationToken cancellationToken)
		{
			StartConfigurator();
			// Reached even after a failed launch, since StartConfigurator catches every exception
			// itself.
			IsReadyForNext = true;
		}



		private void StartConfigurator()
		{
			try
			{
				TimeSpan timeout = TimeSpan.FromSeconds(10.0);
				string ip = device.DeviceAddress.ToString();
				SimPadUploader uploader = new SimPadUploader(device.Platform, ip, timeout);

				SetMessage(MessageEnum.Message, Localization.Translate("Starting CAN config on {0}. Please wait...", deviceTypeName));

				uploader.StartCanConfigurator(device.Platform);

				// An Error status gets an untranslated error message; success sets no new message,
				// so the "Please wait" text stays.
				if (uploader.ServerStatus == SimPadServerStatus.Error)
				{
					SetMessage(MessageEnum.Error, "Can configurator launch failed");
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Exception while trying to start CAN configurator");
				SetMessage(MessageEnum.Message, Localization.Translate("An exception occurred trying to start can configurator. See 'Details' or program log file for more info."));
			}
		}

	}
}

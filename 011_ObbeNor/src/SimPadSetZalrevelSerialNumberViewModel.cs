/*
 * A wizard step that writes a Zalrevel serial number to one SimPad device over the network. The
 * constructor caches the translated title and device type name. When SetSerialNumberCommand runs
 * SetSerialNumber, it opens a SimPadUploader at the device address with a 10-second timeout,
 * reports progress and outcome through SetMessage, and then lets the wizard move on.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;

namespace ObbeNor
{
	/// <summary>
	/// Wizard step that writes a Zalrevel serial number to one device. Nothing happens on Start;
	/// the write runs only when the user invokes SetSerialNumberCommand.
	/// </summary>
	class SimPadSetZalrevelSerialNumberViewModel : WizardStepWithMessage
	{
		readonly string title;
		readonly string deviceTypeName;

		SimPadDevice device;

		public override string Title => title;

		public SimPadSetZalrevelSerialNumberViewModel(SimPadDevice _device)
		{
			device = _device;

			deviceTypeName = Tools.GetDescription(_device.Type);
			title = Localization.Translate("Set serial Zalrevel serial number for {0}", device.Name);
		}


		public override void Start(CancellationToken cancellationToken)
		{
		}



		private string serialNumber;
		public string SerialNumber
		{
			get
			{
				return serialNumber;
			}
			set
			{
				// Equal values return early, so bindings get no change notice for an assignment
				// that changes nothing.
				if (serialNumber == value) return;
				serialNumber = value;
				NotifyPropertyChanged(() => SerialNumber);
			}
		}


		private void SetSerialNumber()
		{
			try
			{
				TimeSpan timeout = TimeSpan.FromSeconds(10.0);
				string ip = device.DeviceAddress.ToString();
				SimPadUploader uploader = new SimPadUploader(device.Platform, ip, timeout);

				SetMessage(MessageEnum.Message, Localization.Translate("Setting serial number on {0}. Please wait...", deviceTypeName));

				// Sends the current serialNumber field as it is; nothing here checks it for null
				// or empty.
				uploader.SetZalrevelSerialNumber(device.Platform, serialNumber);

				// Failure is read from ServerStatus after the call, not from an exception;
				// exceptions go to the catch below.
				if (uploader.ServerStatus == SimPadServerStatus.Error)
				{
					SetMessage(MessageEnum.Message, Localization.Translate("Setting serial number on {0} has failed. See the log for more information.", deviceTypeName));
				}
				else
				{
					SetMessage(MessageEnum.Message, Localization.Translate("Setting serial number on {0} has succeeded.", deviceTypeName));
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Exception while setting serial number");
				SetMessage(MessageEnum.Message, Localization.Translate("An exception occurred trying to set serial number. See 'Details' or program log file for more info."));
			}
			// Set after success and failure alike, so the user can continue even when the write
			// failed.
			IsReadyForNext = true;
		}



		public ICommand SetSerialNumberCommand
		{
			get
			{
				// A new command object is built on each get, with null as its second argument.
				return new DelegateCommand((o) =>
				{
					SetSerialNumber();
				}, null);
			}
		}

	}
}

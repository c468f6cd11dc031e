using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;

namespace ObbeNor
{
	/// <summary>
	/// Wizard step that lets the user choose a WiFi network for the device and sends the connect
	/// request to it through the GarmeLix parameter manager.
	/// </summary>
	internal class SimPadDateAndTimeViewModel : WizardStepWithMessage
	{
		#region Private members

		private readonly string title;
		private readonly SimPadDevice device;
		private readonly string deviceTypeName;
		private readonly GarmeLix garmelix;
		private ObservableCollection<SimPadWifiNetworkItem> networks = new ObservableCollection<SimPadWifiNetworkItem>();
		private string originalNetworkText;
		private string networkText;
		private string originalPasswordText = "";
		private string passwordText = "";
		#endregion

		#region Constants

		/// <summary>
		/// Name of the adhoc network that we attempt to connect to.
		/// </summary>
		private const string AdHocNetworkName = "SimLink";

		#endregion

		#region Construction

		public SimPadDateAndTimeViewModel(SimPadDevice device, GarmeLix garmelix)
		{
			this.garmelix = garmelix;
			this.deviceTypeName = Tools.GetDescription(device.Type);
			this.title = Localization.Translate("Network configuration for {0}", device.Name);
			this.device = device;

			// Starts from the SSID currently held by the parameter manager, so Connect stays
			// disabled until the user changes something.
			this.networkText = garmelix.ParameterManager[VSParameterEnum.BUWiFiSsid] as string;
			this.originalNetworkText = this.networkText;

			// This handler is never removed, so the parameter manager keeps this view model alive.
			this.garmelix.ParameterManager.ParameterChanged += ParameterManager_ParameterChanged;

			this.SetMessage(MessageEnum.Message, Localization.Translate("Connect LinkBox to WiFi network:"));
		}

		void ParameterManager_ParameterChanged(object sender, VSParameterEnum parEnum, object parValue)
		{
			if (parEnum == VSParameterEnum.BUWiFiStatus || parEnum == VSParameterEnum.BUWiFiState)
			{
				NotifyPropertyChanged(() => NetworkStatus);
			}
		}

		#endregion


		#region Properties

		#region List of networks

		public override string Title
		{
			get { return title; }
		}

		public ObservableCollection<SimPadWifiNetworkItem> Networks
		{
			get
			{
				return networks;
			}
		}

		public void SelectNetwork(SimPadWifiNetworkItem item)
		{
			NetworkText = item.Name;
			PasswordText = "";
		}

		private static string GetStringForSSID(NativeWifi.Wlan.Dot11Ssid ssid)
		{
			// Only the first SSIDLength bytes are valid; any byte outside ASCII is decoded as '?'.
			return Encoding.ASCII.GetString(ssid.SSID, 0, (int)ssid.SSIDLength);
		}

		#endregion


		#region Network and password boxes

		/// <summary>
		/// Current network name according to parameter manager.
		/// </summary>
		public string NetworkText
		{
			get
			{
				return this.networkText;
			}

			set
			{
				if (networkText == value)
				{
					return;
				}

				networkText = value;

				// If changing to ad hoc, discard any old passwords.
				if (networkText == AdHocNetworkName)
				{
					PasswordText = null;
				}

				NotifyPropertyChanged(() => NetworkText);
				NotifyPropertyChanged(() => IsConnectEnabled);
				NotifyPropertyChanged(() => IsPasswordEnabled);
				NotifyPropertyChanged(() => IsAdhoc);
			}
		}

		/// <summary>
		/// Current password according to parameter manager.
		/// </summary>
		public string PasswordText
		{
			get
			{
				return this.passwordText;
			}

			set
			{
				if (passwordText == value)
				{
					return;
				}

				passwordText = value;
				NotifyPropertyChanged(() => PasswordText);
				NotifyPropertyChanged(() => IsConnectEnabled);
				NotifyPropertyChanged(() => IsPasswordEnabled);
				// These flags depend on both fields, so they are raised whenever either field
				// changes.
				NotifyPropertyChanged(() => IsAdhoc);
			}
		}

		/// Should only be a possible action if network has changed
		public bool IsConnectEnabled
		{
			get
			{
				if (string.IsNullOrEmpty(networkText))
				{
					return false;
				}

				if (networkText.Length > 128)
				{
					return false;
				}

				// Connect is disabled while both fields still match what was last sent or loaded.
				if (originalNetworkText == networkText && originalPasswordText == passwordText)
				{
					return false;
				}

				return true;
			}
		}

		#endregion

		/// <summary>
		/// Adhoc is whenever the network name is not valid or differs from the SimLink name (which is just a name that we believe is reserved by CPR Trainer).
		/// </summary>
		private bool IsAdhoc
		{
			// Despite its name, this returns true for every network except SimLink, and that value
			// is what gets sent as BUConnectToAdhoc.
			get
			{
				if (string.IsNullOrEmpty(networkText))
				{
					return true;
				}

				return networkText != AdHocNetworkName;
			}
		}

		public bool IsPasswordEnabled
		{
			get
			{
				return Convert.ToBoolean(IsAdhoc);
			}
		}

		public string NetworkStatus
		{
			get
			{
				// Newer devices report BUWiFiState, older ones BUWiFiStatus; each has its own enum
				// and description table.
				if (this.device.IsNewVersion)
				{
					int networkState = Convert.ToInt32(garmelix.ParameterManager[VSParameterEnum.BUWiFiState]);
					NetworkStateEnum netStateEnum = (NetworkStateEnum)networkState;
					string statusText = NetworkState.GetDescription(netStateEnum);
					Log.Info("Network status changed to {0} {1} : {2}", networkState, netStateEnum, statusText);
					return statusText;
				}
				else
				{
					int obselteNetworkStatus = Convert.ToInt32(garmelix.ParameterManager[VSParameterEnum.BUWiFiStatus]);
					BUWiFiStatusEnum statusEnum = (BUWiFiStatusEnum)obselteNetworkStatus;
					string statusText = BUWifiStatus.GetDescription(statusEnum);
					Log.Info("Network status changed to {0} {1} : {2}", obselteNetworkStatus, statusEnum, statusText);
					return statusText;
				}
			}
		}

		public VSParameterManager Parameters
		{
			get
			{
				return garmelix.ParameterManager;
			}
		}

		#endregion

		#region Commands

		/// <summary>
		/// Sends a CPR Trainer server "system call".
		/// </summary>
		private void Connect()
		{
			// Only the network is recorded as sent. If the user then changes just the password,
			// Connect becomes enabled again.
			originalNetworkText = networkText;
			NotifyPropertyChanged(() => IsConnectEnabled);

			// Write target configuration
			garmelix.ParameterManager.SetOnServer(VSParameterEnum.BUConnectToSsid, networkText);
			garmelix.ParameterManager.SetOnServer(VSParameterEnum.BUConnectToPassword, passwordText);

			// SSID, password and flag are all written before the event is emitted, so the device
			// reads a complete configuration when it acts on it.
			garmelix.ParameterManager.SetOnServer(VSParameterEnum.BUConnectToAdhoc, IsAdhoc);
			garmelix.ParameterManager.EmitEventToServer(VSParameterEnum.BUEventConnectToWiFi);
		}

		/// <summary>
		/// Connect to network. Uses credentials as provided in public properties.
		/// </summary>
		public ICommand ConnectCommand
		{
			get
			{
				return new DelegateCommand(o => { Connect(); });
			}
		}

		#endregion

		public override void Start(CancellationToken token)
		{
			CanGoBack = true;
			IsReadyForNext = true;
		}

		public override void Stop(StopMethod stopMethod)
		{
			// On Back (to the device menu) the connection is left open; on any other stop it is closed
			// before the base handling.
			if (stopMethod != StopMethod.Back)
			{
				this.garmelix.Disconnect();
			}

			base.Stop(stopMethod);
		}
	}
}

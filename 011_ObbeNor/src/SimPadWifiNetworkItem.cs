/*
 * One entry in a WiFi network list owned by a SimPadWifiViewModel. It carries the network's
 * display data and signal strength, and its SelectedCommand hands the item back to the parent
 * through SelectNetwork.
 */
namespace ObbeNor
{
	class SimPadWifiNetworkItem
	{
		SimPadWifiViewModel parent;

		public static readonly string OtherNetwork = Localization.Translate("Other Network");

		public string Ssid { get; private set; }

		public bool IsLocalAdHoc { get; private set; }

		public bool IsAdhoc { get; private set; }

		public string Name { get; private set; }

		public string Description { get; private set; }

		public string ToolTip { get; private set; }

		/// <summary>
		/// True only for a strength above zero, so 0 or a negative value reads as no signal.
		/// </summary>
		public bool GotSignal => SignalStrength > 0.0;

		public double SignalStrength { get; private set; }

		void Selected()
		{
			parent.SelectNetwork(this);
		}

		public System.Windows.Input.ICommand SelectedCommand
		{
			get
			{
				return new DelegateCommand((o) =>
				{
					Selected();
				}, null);
			}
		}

		public SimPadWifiNetworkItem(SimPadWifiViewModel parent, string ssid, bool isAdhoc, string name, string description, string tooltip, double signalStrength)
		{
			SignalStrength = signalStrength;
			Ssid = ssid;
			IsAdhoc = isAdhoc;
			this.parent = parent;
			Name = name;
			Description = description;
			ToolTip = tooltip;
		}

	}
}

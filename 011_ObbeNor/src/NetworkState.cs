namespace ObbeNor
{
	/// <summary>
	/// Display text of the WiFi state a newer unit reports (BUWiFiState), from the Enums resources.
	/// </summary>
	internal static class NetworkState
	{
		public static string GetDescription(NetworkStateEnum state)
		{
			return Localization.TranslateEnum(state);
		}
	}

	/// <summary>
	/// Display text of the WiFi status an older unit reports (BUWiFiStatus), from the Enums resources.
	/// </summary>
	internal static class BUWifiStatus
	{
		public static string GetDescription(BUWiFiStatusEnum status)
		{
			return Localization.TranslateEnum(status);
		}
	}
}

// Stand-in for the Connectify hotspot SDK (ConnectifyHotspotAPI.ConnectifyHotspot), a vendor Windows program
// that hosts a Wi-Fi network on the PC. No hotspot software runs here: the hotspot is off and has no SSID.
namespace ConnectifyHotspotAPI
{
    public enum ConnectifyStatus
    {
        Off,
        On
    }

    public class ConnectifySettings
    {
        public string Ssid { get; set; }
    }

    public class ConnectifyHotspot
    {
        private readonly ConnectifySettings currentSettings = new ConnectifySettings();
        private ConnectifyStatus currentStatus = ConnectifyStatus.Off;

        public ConnectifySettings settings()
        {
            return currentSettings;
        }

        public ConnectifyStatus status()
        {
            return currentStatus;
        }
    }
}

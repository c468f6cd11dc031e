/*
 * Reads the server and login base URLs from appSettings once, falling back to built-in defaults
 * only when a key is absent.
 */
namespace simmanager_lib
{
    public static class Config
    {
        public static readonly string ServerURL = System.Configuration.ConfigurationManager.AppSettings["SimManagerServerURL"] ?? "https://api.training-sim.example";
        public static readonly string LoginURL = System.Configuration.ConfigurationManager.AppSettings["SimManagerLoginURL"] ?? "https://login.identity-provider.example";
    }

}

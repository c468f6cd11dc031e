namespace simmanager_lib
{
    public static class Config
    {
        public const string ServerURL = "https://api.training-sim.example";
        public const string LoginURL = "https://login.identity-provider.example";
    }

}

namespace Simbox.Client
{
    /// <summary>
    /// Result codes of the public SimboxManager calls. Ok must stay 0.
    /// </summary>
    public enum Result
    {
        Ok = 0,
        NotSimStore,
        CorruptedData,
        WhiteListNotFound,
        FileNotFound,
        ValidationError,
        DeviceIDError,
        ClockError,
        AccessDenied,
        NoLicense,
        ExpiredError,
        Unknown,
        IsLocked,
        SyncRequired,
        Aborted,
        ConnectionFailed,
        NoConnection,
        UnknownDevice,
        UnsupportedVersion,
        SyncInProgress,
        DownloadFailed
    }

    /// <summary>
    /// Answer of a SyncUpdateCallback: download (Ok), keep the old files (Skip) or stop the sync (Cancel).
    /// </summary>
    public enum SyncAnswer
    {
        Ok,
        Skip,
        Cancel
    }
}

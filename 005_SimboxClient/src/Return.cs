using System;

namespace Simbox.Client.Return
{
    // The internal error kinds. Each public call turns them into the matching Result code.
    public class AccessDenied : Exception { }
    public class CorruptedData : Exception { }
    public class FileNotFound : Exception { }
    public class WhitelistNotFound : Exception { }
    public class ValidationError : Exception { }
    public class DeviceIDError : Exception { }
    public class ClockError : Exception { }
    public class NoLicense : Exception { }
    public class ExpiredError : Exception { }
    public class IsLocked : Exception { }
    public class SyncRequired : Exception { }
    public class UnknownDevice : Exception { }
    public class NoConnection : Exception { }
    public class ConfigurationError : Exception { }
}

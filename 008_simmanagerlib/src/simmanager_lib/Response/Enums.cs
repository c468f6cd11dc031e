/*
 * Declares the library's error types as empty sealed exceptions that carry meaning only through
 * their type. Callers tell them apart by catching the specific type. SimManager throws
 * InvalidCredentials, InvalidOrganization and InvalidToken when its input checks fail, and reports
 * network failures as WebException instead.
 */
using System;

namespace simmanager_lib.Response
{
    public sealed class InvalidServerURL : System.Exception { }
    public sealed class InvalidToken : System.Exception{}
    public sealed class InvalidOrganization : System.Exception { }
    public sealed class InvalidCredentials : System.Exception { }
    public sealed class ServerNotFound : System.Exception { }
    public sealed class ServerConnectionFailure : System.Exception { }
    public sealed class ServerProtocolError : System.Exception { }
    public sealed class UnableToCompleteRequest : System.Exception { }
    public sealed class Timeout : System.Exception { }
    public sealed class UnknownError : System.Exception { }
    public sealed class SessionNotFound : System.Exception { }
    public sealed class InstitutionNotFound : System.Exception { }
}

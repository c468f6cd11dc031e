namespace NetLicenses
{
    /// <summary>
    /// Возвращаемые значения для всех API методов, релевантные для использования клиентом.
    /// </summary>
    public enum ReturnCode
    {
        /// SUCCESS! Match
        Ok = 0,
        /// There are not enough free items (seats) in licensee’s contract
        KeyInUse = 1,
        /// Validating one or more fields in a API is a date that has already occurred
        Expiration = 4,
        /// Validating the host field did not allow a match
        Host = 5,
        /// Validating the program field did not allow a match
        Program = 7,
        /// This server can not match your server
        Server = 8,
        /// The API attempted to use a macro hinting at your system’s configuration that this server doesn’t understand
        UnknownMacro = 14,
        /// The API’s signature did not successfully validate
        SignatureBad = 15,
        /// The default server could not be reached
        Unreachable = 21,
        /// The server validated the API and returned a REJECT
        Rejected = 22
    }
}

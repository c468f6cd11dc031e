/*
 * Holds the payloads passed to SimManager's completion events. Each carries the outcome of one
 * asynchronous call in a public result field, which is null or empty when the call failed. Only
 * InstitutionEventArgs also carries a failure message and WebExceptionStatus, which default to
 * empty and Success. The static Empty fields are never assigned here, so they stay null.
 */
using DALRIREX.OS.API;
using System.Net;

namespace simmanager_lib
{
    public class InstitutionEventArgs
    {
        public static readonly InstitutionEventArgs Empty;
        public SearchResultDTO<InstitutionDTO> result;
        public string ErorMessage = "";
        public WebExceptionStatus Error = WebExceptionStatus.Success;
        public override string ToString()
        {
            return base.ToString();
        }
    }

    public class AccessTokenEventArgs
    {
        public static readonly string Empty;
        public string result;
        public override string ToString()
        {
            return base.ToString();
        }
    }

    public class ScheduledSessionsEventArgs
    {
        public static readonly ScheduledSessionsEventArgs Empty;
        public SearchResultDTO<ClassSessionSearchResultDTO> result;
        public override string ToString()
        {
            return base.ToString();
        }
    }

    public class SessionEventArgs
    {
        public static readonly SessionEventArgs Empty;
        public ClassSessionDTO result;
        public override string ToString()
        {
            return base.ToString();
        }
    }
}

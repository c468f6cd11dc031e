using NetCommonLib;

namespace NetDataLib.Client
{
    /// <summary>
    /// Used by UI and other applications to handle exceptions
    /// </summary>
    public class ExceptionHandlingClient : ExceptionHandling
    {
        /// <summary>
        /// Lazily created on first sGet call; the null check is not locked, so two threads calling
        /// first at once could each build an instance.
        /// </summary>
        private static ExceptionHandlingClient sThis;
        private bool mNetworkError; //record network error and prohibit repeating network exception sending 

        public static ExceptionHandlingClient sGet()
        {
            if (sThis == null)
            {
                sThis = new ExceptionHandlingClient();
            }
            return sThis;
        }

        /// <summary>
        /// Replaces any earlier callback; the field is inherited from ExceptionHandling.
        /// </summary>
        public void Initialize(ProcessExceptionDelegate aNewExceptionCallback)
        {
            mSendExceptionOnNetworkDelegate = aNewExceptionCallback;
        }
        /// <summary>
        /// True until ReportNetworkException is called, and again after ReportNetworkConnected.
        /// </summary>
        public bool IsConnected()
        {
            return !mNetworkError;
        }
        public void ReportNetworkException()
        {
            mNetworkError = true;
        }
        public void ReportNetworkConnected()
        {
            mNetworkError = false;
        }
    }
}

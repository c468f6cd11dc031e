namespace NetRpcLib.Wcf.Server
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.ExceptionServices;
    using System.ServiceModel;

    /// <summary>
    /// Associates one reporter and one client to a server session
    /// </summary>
    internal partial class SessionAssociator : IDisposable
    {
        private Dictionary<string, Tuple<string, string, int>> mReporters;

        public SessionAssociator()
        {
            // Keyed by server session id; each value holds reporter id, role and scenario id.
            this.mReporters = new Dictionary<string, Tuple<string, string, int>>();
        }

        private void ReleaseResources()
        {
        }

        #region Explicit Dispose
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.ReleaseResources();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			// Take yourself off the Finalization queue
			// to prevent finalization code 
			// for this object from executing a second time.
			GC.SuppressFinalize(this);
		}
		#endregion
    
        /// <summary>
        ///  Adds new reporter
        /// </summary>
        public void SetReporterId(string aReporterId)
        {
            // Overwrites any entry for this session and resets role to empty and scenario id to 0.
            this.mReporters[GetSessionId()] = new Tuple<string, string, int>(aReporterId, "", 0);
        }

        /** Checks whether reporter has changed with respect to session
         */
        public bool HasSessionIdChanged(string aReporterId)
        {
            // Only the first session found for the reporter is checked; an unknown reporter counts
            // as unchanged.
            foreach (var sessionId in this.mReporters.Keys)
            {
                if (this.mReporters[sessionId].Item1 == aReporterId)
                {
                    return GetSessionId() != sessionId;
                }
            }
            return false;
        }

        /** Removes reporter from association table
            */
        public void RemoveReporter(string aReporterId)
        {
            foreach (var sessionId in this.mReporters.Keys)
            {
                if (this.mReporters[sessionId].Item1 == aReporterId)
                {
                    // Returning right after Remove avoids continuing to enumerate a changed
                    // collection.
                    this.mReporters.Remove(sessionId);
                    return;
                }
            }
        }

        /// <summary>
        ///  Sets role of clients
        /// </summary>
        public void SetRole(string aRoleName)
        {
            string sessionId = GetSessionId();
            // Throws KeyNotFoundException if SetReporterId was never called for this session.
            Tuple<string, string, int> t = this.mReporters[sessionId];
            this.mReporters[sessionId] = new Tuple<string, string, int>(t.Item1, aRoleName, t.Item3);
        }

        public int GetScenarioId()
        {
            // Also throws if no reporter is registered for the current session.
            return this.mReporters[GetSessionId()].Item3;
        }

        public void SetScenarioId(int scenarioId)
        {
            var sessionId = GetSessionId();
            var t = this.mReporters[sessionId];
            this.mReporters[sessionId] = new Tuple<string, string, int>(t.Item1, t.Item2, scenarioId);
        }
    }
}

/*
 * Wraps a callback and state in a result already completed at construction; End finishes it
 * through AsyncResult.End.
 */
using System;

namespace MyVoiceConfTest
{
    class CompletedAsyncResult : AsyncResult
    {
        public CompletedAsyncResult(AsyncCallback callback, object state)
            : base(callback, state)
        {
            this.Complete(true);
        }

        public static void End(IAsyncResult result)
        {
            AsyncResult.End<CompletedAsyncResult>(result);
        }
    }
}

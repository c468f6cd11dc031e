/**
 * @file Class NetDataLib.ExceptionHandling handles the sending of exceptions over the network. It also implements a method for decoding received exceptions and passing it to any registered listener(s).
 */

using System;
using System.Collections;
using NetCommonLib;

namespace NetDataLib
{
  /**
   * @class ExceptionHandling handles the sending of exceptions over the network. It also implements a method for decoding received exceptions and passing it to any registered listener(s).
   */
  public class ExceptionHandling
  {
    /// <summary>
    /// Null means exceptions are not sent over the network and go straight to the local listeners.
    /// </summary>
    protected ProcessExceptionDelegate mSendExceptionOnNetworkDelegate; //!< Delegate used to pass exceptions on to the network, null if not configured

    private ArrayList mReceivedExceptionCallbackList = new ArrayList (); //!< Registered listeners for received exceptions

    /// <summary>
    /// Duplicates are not filtered, so a callback added twice is called twice for each exception.
    /// </summary>
    public void AddExceptionHandler (ProcessExceptionDelegate aCallback)
    {
      mReceivedExceptionCallbackList.Add (aCallback);
    }

    public long SetException (ExceptionData aException)
    {
      // Check if configured for UDP transfer
      if (mSendExceptionOnNetworkDelegate == null)
        return ReportReceivedException (aException);

      try
      { // Passed over when configured
        // The return value of the network delegate is handed back unchanged.
        return mSendExceptionOnNetworkDelegate.Invoke (aException);
      }
      catch (Exception ) {
        // Fall back to local log and windows error messaging otherwise
        ReportReceivedException (aException);
        // -2 marks that sending failed and the exception went to the local listeners instead.
        return -2;
      }
    }

    public long ReportReceivedException (ExceptionData aException)
    {
      try
      {
        // mDestination is split on '¤'; a null destination throws and ends up in the catch
        // returning -1.
        string [] destination = aException.mDestination.Split ('¤');

        // Listeners are only called when the first destination part is empty; an exception
        // addressed elsewhere is dropped and still returns 0.
        if (destination.Length == 0 || destination [0].Length == 0)
        {

          foreach (ProcessExceptionDelegate cb in mReceivedExceptionCallbackList)
          {
            // A throwing callback stops the loop, so the remaining listeners miss this exception
            // and -1 is returned.
            cb (aException);
          }
        }
        return 0;
      }
      catch (Exception e)
      {
        ClientWarningManager.get ().reportException (e);
        return -1;
      }
    }
  }
}

using System;

namespace NetDataLib.Server
{

  public class ExceptionHandlingServer : ExceptionHandling
  {
    // Singleton of this class.
    private static ExceptionHandlingServer sThis;

    /// <summary>
    /// Initialisation. May be called systematically when changing context. Defines the delegate function to process exception on network.
    /// </summary>
    /// <param name="aNewExceptionCallback">Delegate to function that processes a new exception on network.</param>
    public void Initialize(ProcessExceptionDelegate aNewExceptionCallback)
    {
      // Replaces any earlier delegate, so calling this again on a context change rebinds the
      // callback.
      mSendExceptionOnNetworkDelegate = aNewExceptionCallback;
    }

    /// <summary>
    /// Gets the (static) singleton.
    /// </summary>
    ///<returns>a reference to the only instance of NetDataLib.Server.ExceptionHandlingServer</returns>
    public static ExceptionHandlingServer sGet()
    {
      // Lazy creation without locking. Concurrent first calls could create separate instances.
      if (null == sThis)
        sThis = new ExceptionHandlingServer();
      return sThis;
    }
  }
}

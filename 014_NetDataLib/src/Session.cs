/**
 * @file Data representation of session information.
 * */
using System;

namespace NetDataLib
{
  /**
   * Class Session
   */
  [Serializable]
  public class Session
  {
    /**
     * Standard Constructor
     */
    public Session ()
    {
    }

    /// <summary>
    /// All three fields are free-form strings and may be null.
    /// </summary>
    public string mPhysCheck;   //!<  Physical check information
    public string mMaster;      //!<  Master of the session
    public string mServer;      //!<  Server of the session
  }
}

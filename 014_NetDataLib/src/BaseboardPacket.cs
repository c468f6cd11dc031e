/**
 * @file Class NetDataLib.BaseboardPacket used to wrap body data.
 */

using System;

namespace NetDataLib
{
  /**
   * @class Class NetDataLib.BaseboardPacket used to wrap body data.
   */
  
  [System.Serializable]
  public class BaseboardPacket
  {
    /// <summary>
    /// Raw byte fields with no checks; Data may be null.
    /// </summary>
    public byte ClassId;
    public byte MsgId;
    public byte[] Data;
  }
}

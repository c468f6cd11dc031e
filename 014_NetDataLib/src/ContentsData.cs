/**
 * @file
 * Class NetDataLib.ContentsData used to wrap a networkmessage's contents.
 */

using System;
using System.Text;

namespace NetDataLib
{

  /**
  * @class ContentsData used to wrap a networkmessage's contents.
  */
  [Serializable]
  public class ContentsData
  {
    public string mName = null;
    public ContentsType mType;
    public LayoutKind mLayoutKind;
    public FormatterType mFormatterType;
    public string mFormatterVersion;
    public bool mOrderIsCritical;       //!< Sequence Information is always critical
    public Int32 mSequenceNumber;
    public Int32 mSequenceEndNumber;

    public string mData;                //!< This is where the payload of string data actually is stored in a serialized base64-encoded string.

    public string[] mReceivers;         //!< Receipient of this message

    /**
    * Return the binary data converted back from the stored base64 string variant
    * @return The message payload as an array of bytes
    */
    public byte[] GetBinary()
    {
      // Payloads that start with "<?" are treated as plain text and returned as UTF-8 bytes, not
      // base64 decoded.
      if (this.mData != null && this.mData.StartsWith("<?"))
      {
        return Encoding.UTF8.GetBytes(this.mData);
      }
      else
      {
        // A null mData throws here, as does any text that is not valid base64.
        return Convert.FromBase64String(this.mData);
      }
    }

    /**
    * Set the base64 encoded string from raw binary data
    * @aData An array of bytes that we want to encapsulate in this message bodys incoming bindary data storage part
    * @return Zero if all went well
    */
    public Int32 SetBinary(byte[] aData)
    {
      // Always stores base64, so a binary payload starting with "<?" is still decoded correctly by
      // GetBinary.
      this.mData = Convert.ToBase64String(aData);
      return 0;
    }
  }
}

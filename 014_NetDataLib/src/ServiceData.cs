/**
 * @file Data representation of services.
 * */
using System;

namespace NetDataLib
{
  /**
  * @class ServiceData
  */
  [Serializable]
  public class ServiceData
  {
    /// <summary>
    /// Standard Constructor
    /// </summary>
    public ServiceData ()
    {
    }
    /// <summary>
    /// Plain serializable record; all fields may be null when built with the default constructor.
    /// </summary>
    public string mName;                  //!< Name of service
    public ContentsType mContentsType;    //!< the type of contents supported by service. (Predefined values that can be found in contents.cs
    /// <summary>
    /// One service may list several formatter types for its contents type.
    /// </summary>
    public FormatterType[] mFormatterTypeList; //!< List over supported service handlers by the service. Referred to by indexes in mFormatterTypes. (Predefined values that can be found in contents.cs

  }
}

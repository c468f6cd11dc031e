using System;
using System.Configuration;
using System.Net;
using System.Reflection;

namespace NetDataLib
{
  /// <summary>
  /// Contains methods to access network name information availible for various needs throughout the netcommon witdits
  /// </summary>
  public static class HostNameInfo
  {
    #region data members

    private static string mLocalNameDns = null;
    private static string mLocalComputerName = null;
    private static string mLocalNameGiven = null;
    /// <summary>
    /// Captured once, when the class is first used. Framing uses it on both send and receive, so
    /// both ends must run the same assembly version.
    /// </summary>
    private static System.Version mLocalAssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;

    #endregion

    public static System.Version GetAssemblyVersion()
    {
      return mLocalAssemblyVersion;
    }

    public static int GetAppSettingOrDefaultInt(string settingName, int defaultValue)
    {
      int value;
      if (Int32.TryParse(ConfigurationManager.AppSettings[settingName], out value))
      {
        return value;
      }
      return defaultValue;
    }

    public static long GetAppSettingOrDefaultLong(string settingName, long defaultValue)
    {
      long value;
      if (long.TryParse(ConfigurationManager.AppSettings[settingName], out value))
      {
        return value;
      }
      return defaultValue;

    }

    public static string GetAppSettingOrDefaultString(string settingName, string defaultValue)
    {
      string value;
      value = ConfigurationManager.AppSettings[settingName];
      if ((null != value) && (0 < value.Length))
      {
        return value;
      }
      return defaultValue;
    }

    public static string GetLocalNameDns()
    {
      if (null == mLocalNameDns)
      {
        // Cached on first call and never refreshed for the life of the process.
        mLocalNameDns = Dns.GetHostName();
      }
      return mLocalNameDns;
    }

    public static string GetActualComputerName()
    {
      //uses .net method to determine the actual dns name of the local machine
      if (null == mLocalComputerName)
      {
        // Resolves "localhost" through DNS. It can throw if resolution fails, and the result is
        // cached. Elsewhere than on Windows "localhost" resolves to "localhost", so the host name
        // is taken instead.
        mLocalComputerName = Environment.OSVersion.Platform == PlatformID.Win32NT
          ? Dns.GetHostEntry("localhost").HostName : Dns.GetHostName();
      }
      return mLocalComputerName;
    }

    /// <summary>
    /// Returns the value used to identify this machine in (bonjourd and in) aliveData packets
    /// </summary>
    /// <remarks>
    /// Reads the data from the config file and replaces any local host synonyms defined locally (in this class) with the actual computer name. 
    /// </remarks>
    public static string GetBonjourAndAliveDataName()
    {
      if (null == mLocalNameGiven)
      {
        // An empty or missing localAddress setting gives "localhost", which is then replaced by
        // the resolved computer name.
        mLocalNameGiven = GetAppSettingOrDefaultString("localAddress", "localhost");
        mLocalNameGiven = ReplaceLocalHostSynonymsWith(mLocalNameGiven, GetActualComputerName(), true);
      }
      return mLocalNameGiven;
    }

    /// <summary>
    /// Takes a URI with a replaceholder in the port-number shape of ":autoport" and sets the specific port number for this user-machine combination.
    /// This is an almost insignificant chance to have a port-collision as the hash-function output range is 10000 numbers out of 65535 possible ports.
    /// </summary>
    /// <param name="aUri">A URI string (e.g. "udp://224.168.100.10:autoport/") with a :autoport as substitute for the port-number.</param>
    /// <returns>A URI string that specifies a port number in the range [15000..24999] deterministically derived from the machine and user id. </returns>
    public static string AutoGeneratePortNumber(string aUri)
    {
      if (null == aUri || 0 == aUri.Length)
        return aUri;

      // String.GetHashCode is not guaranteed to be stable across runtimes or processes. The
      // derived port is only repeatable while the hash stays the same.
      String lUsername = Dns.GetHostName().ToLower();
      // The modulo keeps the result within [-9999, 9999], and Math.Abs maps it into [15000,
      // 24999]. A hash of -12345 gives 15000 + 2345 = 17345.
      int lAdjustedPort = 15000 + Math.Abs((aUri + lUsername).GetHashCode() % 10000);
      // The whole URI is lowercased. The replacement adds "/", so a source ending ":autoport/"
      // produces a double slash.
      return aUri.ToLower().Replace(":autoport", ":" + Convert.ToString(lAdjustedPort) + "/");
    }

    /// <summary>
    /// Replaces any occurences of 'localhost' in the given string (aUri) with aReplacementString.
    /// Checks case-insensitively for 'localhost' and the network-adapter-derived local dns name 
    /// Also checks case-sensitively for the local ip.
    /// </summary>
    /// <param name="aUri">The URI string to check for instances of 'localhost'.</param>
    /// <param name="aReplacementString">The string to replace occurences of 'localhost' with.</param>
    /// <param name="aReplaceNullStrings">If true, aReplacementString is returned instead of null when the given uri is null or an empty string.</param>
    /// <returns>A localhost-URI with the text 'localhost' substituted with the value of aReplacementString.</returns>
    public static string ReplaceLocalHostSynonymsWith(string aUri, string aReplacementString, Boolean aReplaceNullStrings = false)
    {
      if (null == aUri || 0 == aUri.Length)
      {
        if (aReplaceNullStrings) return aReplacementString;
        return aUri;
      }

      //replace local hostname synonyms
      aUri = aUri.ToLower().Replace(GetBonjourAndAliveDataName().ToLower(), aReplacementString);
      aUri = aUri.ToLower().Replace(GetActualComputerName().ToLower(), aReplacementString);
      aUri = aUri.ToLower().Replace("localhost", aReplacementString);
      aUri = aUri.Replace("127.0.0.1", aReplacementString);
      aUri = aUri.Replace(IPAddress.Any.ToString(), aReplacementString);

      return aUri;
    }
  }
}

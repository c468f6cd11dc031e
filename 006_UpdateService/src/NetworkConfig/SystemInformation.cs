using System;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;


namespace NetworkConfig
{
  /// <summary>
  /// Reads and sets the computer host name through kernel32, and reads or writes address settings
  /// directly under the Tcpip interface keys in the registry.
  /// </summary>
  public class SystemInformation
  {
    // For more info see http://msdn.microsoft.com/en-us/library/ms724633(VS.85).aspx
    private enum COMPUTER_NAME_FORMAT
    {
      // NetBIOS name of the local computer
      ComputerNameNetBIOS,

      // DNS host name of the local computer
      ComputerNameDnsHostname,

      // DNS domain name of the local computer
      ComputerNameDnsDomain,

      // Fully qualified DNS name that uniquely identifies the local computer. This name is a combination of the DNS host name 
      // and the DNS domain name, using the form HostName.DomainName. For example, if the host name is corp and the domain name 
      // is widget.com, the fully qualified DNS name is corp.widget.com.
      ComputerNameDnsFullyQualified,

      // NetBIOS name of the local computer. If the local computer is a node in a cluster, lpBuffer receives the NetBIOS name 
      // of the cluster virtual server.
      ComputerNamePhysicalNetBIOS,

      // DNS host name of the local computer. If the local computer is a node in a cluster, lpBuffer receives the DNS host name of the 
      // cluster virtual server.
      ComputerNamePhysicalDnsHostname,

      // DNS domain name of the local computer. If the local computer is a node in a cluster, lpBuffer receives the DNS domain name of 
      // the cluster virtual server.
      ComputerNamePhysicalDnsDomain,

      // Fully qualified DNS name that uniquely identifies the computer. If the local computer is a node in a cluster, lpBuffer receives 
      // the fully qualified DNS name of the cluster virtual server.
      // Windows 2000:  This value is not supported.
      ComputerNamePhysicalDnsFullyQualified,

      // Not used.
      ComputerNameMax
    };

    [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern int SetComputerNameEx(
    COMPUTER_NAME_FORMAT NameType,  //name type
    string lpComputerName                 //set name
    );

    [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern bool GetComputerNameEx(
        COMPUTER_NAME_FORMAT NameType,  
        [Out] StringBuilder lpBuffer, 
        ref uint lpnSize);

    [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern int SetComputerName(string lpComputerName);

    /// <summary>
    /// The physical DNS host name form is used so the change applies to this machine itself and not
    /// to a cluster virtual server; it takes effect after a restart.
    /// </summary>
    public static bool SetDnsComputerName(string name)
    {
      // Changes the name of the local computer.
      return SetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsHostname, name) != 0;
    }

    public static bool GetDnsComputerName(out string name)
    {
      // kernel32 is Windows only; elsewhere the framework reads the same DNS host name.
      if (Environment.OSVersion.Platform != PlatformID.Win32NT)
      {
        name = System.Net.Dns.GetHostName();
        return true;
      }

      // Buffer size in characters; GetComputerNameEx fails if the name plus terminator does not
      // fit.
      uint len = 260;
      StringBuilder str = new StringBuilder((int)len);  
      bool success = GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsHostname, str, ref len);
      name = success ? str.ToString() : null;
      return success;
    }

    /// <summary>
    /// Multiple values are passed separated by ';' and stored as multi-string values; ipAddress,
    /// subnetMask, defaultGateway and nameServer must not be null when used.
    /// </summary>
    public static bool SetIPConfiguration(string interfaceId, 
      bool dhcpEnabled, 
      string ipAddress, string subnetMask, 
      string defaultGateway, 
      string nameServer)
    {
      string cmd = @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces";

      RegistryKey hKeyLocal = Registry.LocalMachine.OpenSubKey(cmd, true);
      if (hKeyLocal == null) return false;

      // interfaceId is the adapter's interface GUID key name under Interfaces.
      RegistryKey cardkey = hKeyLocal.OpenSubKey(interfaceId, true);
      if (cardkey == null) return false;

      if (dhcpEnabled)
      {
        cardkey.SetValue("EnableDHCP", 1);
      }
      else
      {
        cardkey.SetValue("EnableDHCP", 0);
        cardkey.SetValue("IPAddress", ipAddress.Split(new char[] { ';' }));
        cardkey.SetValue("SubnetMask", subnetMask.Split(new char[] { ';' }));
        cardkey.SetValue("DefaultGateway", defaultGateway.Split(new char[] { ';' }));
      }

      // The name server value holds one string, so ';' separators are turned into commas.
      cardkey.SetValue("NameServer", nameServer.Replace(';', ','));
      return true;
    }

    /// <summary>
    /// Returns false when any expected value is missing, but still fills in whatever was found;
    /// multi-string values are joined with ';'.
    /// </summary>
    public static bool GetIPConfiguration(string interfaceId, 
      out bool dhcpEnabled, 
      out string ipAddress, out string subnetMask, out string defaultGateway, out string nameServer)
    {
      ipAddress = null;
      dhcpEnabled = false;
      subnetMask = null;
      defaultGateway = null;
      nameServer = null;

      string cmd = @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces";

      RegistryKey hKeyLocal = Registry.LocalMachine.OpenSubKey(cmd);
      if (hKeyLocal == null) return false;

      RegistryKey cardkey = hKeyLocal.OpenSubKey(interfaceId);
      if (cardkey == null) return false;

      bool success = true;
      object enableDHCPS = cardkey.GetValue("EnableDHCP");
      if (enableDHCPS != null)
        dhcpEnabled = (int)enableDHCPS == 1;
      else
        success = false;

      // When DHCP is on, the leased values are read from the Dhcp-prefixed names instead of the
      // static ones.
      if (dhcpEnabled)
      {
        string tmp = cardkey.GetValue("DhcpIPAddress") as string;
        if (tmp != null) ipAddress = tmp; else success = false;

        tmp = cardkey.GetValue("DhcpSubnetMask") as string;
        if (tmp != null) subnetMask = tmp; else success = false;

        string[] tmps = cardkey.GetValue("DhcpDefaultGateway") as string[];
        if (tmps != null)
          defaultGateway = string.Join(";", tmps);
        else
          success = false;
      }
      else
      {
        string[] tmps = cardkey.GetValue("IPAddress") as string[];
        if (tmps != null)
          ipAddress = string.Join(";", tmps);
        else
          success = false;

        tmps = cardkey.GetValue("SubnetMask") as string[];
        if (tmps != null)
          subnetMask = string.Join(";", tmps);
        else
          success = false;

        tmps = cardkey.GetValue("DefaultGateway") as string[];
        if (tmps != null)
          defaultGateway = string.Join(";", tmps);
        else
          success = false;
      }

      nameServer = cardkey.GetValue("NameServer") as string;
      if (nameServer == null) success = false;
      return success;
    }
  }
}

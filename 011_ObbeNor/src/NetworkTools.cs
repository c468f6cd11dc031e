using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace ObbeNor
{
	/// <summary>
	/// Network configuration helpers.
	/// </summary>
	public static class NetworkTools
	{
		/// <summary>
		/// Both addresses are masked with the same mask, so byte order does not matter as long as
		/// ToInt is applied consistently to all three; IPv4 only, since ToInt reads exactly four
		/// bytes.
		/// </summary>
		private static bool IsSameSubNet(IPAddress ip1, IPAddress ip2, IPAddress mask)
		{
			uint maskInt = ToInt(mask);
			uint first = ToInt(ip1);
			uint second = ToInt(ip2);

			uint result1 = first & maskInt;
			uint result2 = second & maskInt;

			return (result1 == result2);
		}

		/// <summary>
		/// Convert IPAddress to int correctly in little endian order.
		/// </summary>
		public static uint ToInt(IPAddress address)
		{
			byte[] bytes = address.GetAddressBytes();
			return
				(((uint)bytes[3]) << 24)
				| (((uint)bytes[2]) << 16)
				| (((uint)bytes[1]) << 8)
				| (uint)bytes[0];
		}

		/// <summary>
		/// Returns true if the address is "172.26.x.x" since the SimLink wireless network is configured this way.
		/// </summary>
		public static bool IsSimLink(IPAddress address)
		{
			if (address.AddressFamily != AddressFamily.InterNetwork)
			{
				return false;
			}

			byte[] d = address.GetAddressBytes();
			return d[0] == 172 && d[1] == 26;
		}

		/// <summary>
		/// Return true of the address is a internetwork-link-local address (169.254.x.x),
		/// which indicates that we did not manage to get a IP address automatically via DHCP
		/// </summary>
		public static bool IsIPv4LinkLocal(IPAddress address)
		{
			if (address.AddressFamily != AddressFamily.InterNetwork)
			{
				return false;
			}

			byte[] d = address.GetAddressBytes();
			return d[0] == 169 && d[1] == 254;
		}

		/// <summary>
		/// Given the operating system "index number" from a IP address properties, find this
		/// entry in an array of network interface entries.
		/// </summary>
		/// <param name="networkInterfaces">Array of network interfaces to search.</param>
		/// <param name="networkInterfaceIndex">Index to find.</param>
		/// <returns>Found network interface that match the index, or null.</returns>
		public static NetworkInterface FindNetworkInterface(NetworkInterface[] networkInterfaces, int networkInterfaceIndex)
		{
			// Both conditions can never hold at once, so this check never throws. The value is
			// compared against interface index numbers below, not used as an array position.
			if (networkInterfaceIndex < 0 && networkInterfaceIndex >= networkInterfaces.Length)
			{
				throw new ApplicationException(String.Format("Network interface index was out of range: {0}", networkInterfaceIndex));
			}

			foreach (NetworkInterface networkInterface in networkInterfaces)
			{
				// GetIPv4Properties can return null for interfaces without IPv4, so those are
				// skipped.
				var ipv4Properties = networkInterface.GetIPProperties().GetIPv4Properties();
				if (ipv4Properties == null)
				{
					continue;
				}
				int index = ipv4Properties.Index;
				if (networkInterfaceIndex == index)
				{
					return networkInterface;
				}
			}

			return null;
		}

		/// <summary>
		/// Determine whether the given remote address is on the same network as the
		/// network interface. If it is on the same subnet then return it and return TRUE.
		/// If it is not on the same subnet, then calculate a new address on the network
		/// interface which is available to connect to.
		/// </summary>
		/// <param name="networkInterface">Interface used to connect. Can be also a simulated network.</param>
		/// <param name="remoteAddress">Remote address we want to connect to.</param>
		/// <param name="adapterAddress">Address we must use to connect to remote address.</param>
		/// <param name="adapterMask">The mask the adapter is using.</param>
		/// <param name="suggestedAddress">Suggested address to use from the adapter, can be used for a network manikin.</param>
		/// <returns>TRUE if addresses are sub-netted, FALSE otherwise.</returns>
		public static bool IsReachable(NetworkInterface networkInterface, IPAddress remoteAddress, out IPAddress adapterAddress, out IPAddress adapterMask, out IPAddress suggestedAddress)
		{
            // These defaults are returned unchanged when the interface has no IPv4 unicast
            // address.
            adapterAddress = IPAddress.Any;
			adapterMask = IPAddress.Any;
			suggestedAddress = IPAddress.Any;

			IPInterfaceProperties ipProperties = networkInterface.GetIPProperties();
			if (ipProperties == null)
			{
				throw new ApplicationException(String.Format("Unable to get network properties for interface {0}", networkInterface.Name));
			}

			foreach (var ipAddress in ipProperties.UnicastAddresses)
			{
				IPAddress address = ipAddress.Address;
				if (address.AddressFamily != AddressFamily.InterNetwork)
				{
					continue;
				}

				// Each IPv4 address overwrites the previous one, so on a miss the last IPv4
				// address and mask of the interface are reported.
				var mask = ipAddress.IPv4Mask;

				// Store so that if they are not on the same subnet, then we return a valid "adapter" address.
				adapterAddress = address;
				adapterMask = mask;

				bool sameSubNet = IsSameSubNet(address, remoteAddress, mask);
				Log.Info("Is {0} on same subnet as {1} with mask {2} ? : {3}", address, remoteAddress, mask, sameSubNet);
				if (sameSubNet)
				{
					return true;
				}
			}

			Log.Info("Detected address {0} was not on same subnet as network interface {1}", remoteAddress, networkInterface.Name);

			// Since the detected address was not on the same subnet as the adapter,
			// then provide a suggestion on who to use the network interface to
			// connect to the device.

			Random rnd = new Random();
			// If no IPv4 address was found, the mask is still IPAddress.Any (0), so every bit of
			// the suggestion comes from the random value.
			uint remoteAddressValue = ToInt(remoteAddress);
			uint adapterMaskValue = ToInt(adapterMask);

			var s = new List<uint>();
			s.Add(remoteAddressValue);

			for (int i = 0; i < 10; i++)
			{
				uint r = (uint)rnd.Next();
				uint result = (remoteAddressValue & adapterMaskValue) | (r & (~adapterMaskValue));

				// The list only holds the remote address, so this just avoids suggesting the
				// device's own address. After ten collisions the suggestion stays IPAddress.Any.
				if (!s.Contains(result))
				{
					suggestedAddress = new IPAddress(result);
					break;
				}
			}

			Log.Info("Not reachable, suggesting address {0} instead", suggestedAddress);

			return false;
		}

		/// <summary>
		/// Tests which IP address is first in the highest segment, ie 192.168.1.1 > 168.1.1.10 = true, 168.1.1.10 < 168.1.1.13 = false
		/// </summary>
		public static bool IsFirstLargest(IPAddress first, IPAddress second)
		{
			var bytes1 = first.GetAddressBytes();
			var bytes2 = second.GetAddressBytes();

			var ipLength = bytes1.Length;

			// A longer first address (for example IPv6 against IPv4) counts as larger; a shorter
			// one is compared over its own length only.
			if (ipLength > bytes2.Length)
			{
				return true;
			}

			for (var i = 0; i < ipLength; i++)
			{
				// The comparison is byte by byte from the most significant byte, so the first
				// differing byte decides and equal addresses give false.
				var diff = bytes1[i] - bytes2[i];
				if (diff != 0 && diff > 0)
				{
					return true;
				}

				if (diff < 0)
				{
					return false;
				}
			}

			return false;
		}

		/// <summary>
		/// Parse an IP address (32 bits).
		/// </summary>
		/// <param name="s">IP address as string.</param>
		/// <param name="address">Parsed IP address as IPAddress.</param>
		public static bool ParseIPAddress(string s, out IPAddress address)
		{
			// On failure the caller sees IPAddress.Any, not null. Both IPv4 and IPv6 text are
			// accepted.
			address = IPAddress.Any;

			if (String.IsNullOrEmpty(s))
			{
				return false;
			}

			IPAddress parsedIpAddress;
			if (IPAddress.TryParse(s, out parsedIpAddress) == false)
			{
				return false;
			}

			address = parsedIpAddress;
			return true;
		}

		/// <summary>
		/// Parse IP addressv4 field entry from user.
		/// </summary>
		/// <param name="str">A string given by the user.</param>
		/// <param name="ip">The byte that is given after parsing the string.</param>
		/// <param name="start">The lowest post integer value that is allowed to be specified.</param>
		/// <param name="end">The highest integer value that is allowed to be specified.</param>
		/// <returns>True if the string could be parsed and is in range. False otherwise.</returns>
		public static bool ParseIPByte(string str, out byte ip, byte start = 0, byte end = 255)
		{
			ip = 0;

			byte byteIp;
			// byte.TryParse already limits the value to 0..255, and start/end narrow that range
			// further.
			if (byte.TryParse(str, out byteIp) == false)
			{
				return false;
			}

			if (byteIp < start || byteIp > end)
			{
				return false;
			}

			ip  = byteIp;
			return true;
		}

		/// <summary>
		/// Determine if two addresses are in the same subnet using mask.
		/// </summary>
		/// <param name="ip1">IP Address 1.</param>
		/// <param name="ip2">IP Address 2.</param>
		/// <param name="mask">IP Mask.</param>
		/// <returns>True if in same subnet, false otherwise.</returns>
		public static bool IsInSameSubnet(IPAddress ip1, IPAddress ip2, IPAddress mask)
		{
			// Get the subnet bits
			byte[] ip1AddressBytes = ip1.GetAddressBytes();
			byte[] ip2AddressBytes = ip2.GetAddressBytes();
			byte[] subnetMaskBytes = mask.GetAddressBytes();

			// Mixing IPv4 and IPv6 gives false here rather than an index error in the loop.
			if (ip1AddressBytes.Length != subnetMaskBytes.Length)
			{
				return false;
			}

			if (ip1AddressBytes.Length != ip2AddressBytes.Length)
			{
				return false;
			}
			int byteCount = ip1AddressBytes.Length;

			// To check for a subnet, the subnet number is ANDed
			// with the subnet mask to calculate the network ID. If
			// both IP Addresses are the same on both sides of the mask, then they are in the subnet.

			for (int i = (byteCount - 1); i >= 0; i--)
			{
				int ip1SubnetByte = ip1AddressBytes[i] & subnetMaskBytes[i];
				int ip2SubnetByte = ip2AddressBytes[i] & subnetMaskBytes[i];
				if (ip1SubnetByte != ip2SubnetByte)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Determine if a manikin port is open on the given address.
		/// </summary>
		/// <remarks>
		/// Borrowed from here: http://stackoverflow.com/questions/9171534/asynchronous-ping-with-timeout
		/// </remarks>
		public static bool IsPortOpen(IPAddress address, int port, int timeout)
		{
			Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			try
			{
				// In non-blocking mode Connect returns at once with WSAEWOULDBLOCK while the
				// handshake is in progress, and Poll below waits for it.
				socket.Blocking = false;
				socket.Connect(address, port);
				socket.Close();
				return true;
			}
			catch (SocketException ex)
			{
				// 10035 == WSAEWOULDBLOCK
				if (ex.ErrorCode != 10035)
				{
					socket.Close();
					return false;
				}
				else
				{
					// Poll takes microseconds, so timeout is in milliseconds; a writable socket
					// means the connect completed. A refused connect can also wake the poll on
					// some stacks.
					if (socket.Poll(timeout * 1000, SelectMode.SelectWrite))
					{
						socket.Close();
						return true;
					}
					else
					{
						socket.Close();
						return false;
					}
				}
			}
		}

		/// <summary>
		/// Determine if the manikin port is open on the IP address. This means that the IP address is in fact
		/// a manikin. The method only returns true if address is not 0.0.0.0.
		/// </summary>
		/// <remarks>It is important that the address is pingable before using this method</remarks>
		/// <param name="address">IP address of a manikin. Can not be 0.0.0.0</param>
		/// <returns>True if port is opem false otherwise</returns>
		public static bool IsManikinPortOpen(IPAddress address)
		{
			/// Test will always fail for 0.0.0.0 since it is mapped to 127.0.0.1
			if (address.Equals(IPAddress.Any))
			{
				return false;
			}

			// Simulators are waiting on the same port that the update server is using
			int port = Tools.GetAppSettingOrDefault("ManikinUpdateServicePort", 9897);
			int timeout = Tools.GetAppSettingOrDefault("ManikinUpdateServiceConnectionCheckTimeout", 3000);
			Log.Info("Checking for simulators on {0}:{1}", address, port);

			return IsPortOpen(address, port, timeout);
		}

		/// <summary>
		/// Return TRUE if the name only contains the following characters:<br/>
		/// 'a' to 'z'<br/>
		/// 'A' to 'Z'<br/>
		/// '0' to '9'<br/>
		/// '-'<br/>
		/// </summary>
		/// <remarks>
		/// We use Zalrevel like characters in the beginning to limit the length of these
		/// names for the recent firmware.
		/// </remarks>
		/// <param name="name">String to test.</param>
		/// <returns>TRUE if is well-formed, FALSE otherwise.</returns>
		public static bool IsWellFormedName(string name)
		{
			if (name == null)
			{
				return false;
			}

			// Accepts 1 to 32 characters.
			if (name.Length < 1 || name.Length > 32)
			{
				return false;
			}

			foreach (var ch in name)
			{
				if (ch >= 'a' && ch <= 'z')
				{
					continue;
				}

				if (ch >= 'A' && ch <= 'Z')
				{
					continue;
				}

				// char.IsDigit also accepts non-ASCII Unicode digits, not just '0' to '9'.
				if (char.IsDigit(ch))
				{
					continue;
				}

				if (ch == '-')
				{
					continue;
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Tests a IP string for whether it is syntactically correct.
		/// Returns IPAddress instance if successful.
		/// Does not test if address is routable or if given address exists on the network!
		/// </summary>
		public static bool IPAddress_TryParse(string s, ref IPAddress result)
		{
			// Unlike ParseIPAddress, result is left untouched on failure.
			if (s == null)
			{
				return false;
			}

			IPAddress newAddress;
			bool success = IPAddress.TryParse(s, out newAddress);
			if (success == false)
			{
				return false;
			}

			result = newAddress;
			return true;
		}

		/// <summary>
		/// Get system configuration for the computer running the computer. This is useful
		/// when debugging connectivity problems. If detailed information is needed then
		/// it might be required to run the Bat this method calls in administrator mode.
		/// </summary>
		/// <returns>String with log information.</returns>
		public static string GetSystemInformation()
		{
			// We first gather standard configuration information in order to capture important information on miss configurations for the given system.
			// To do so we execute the provided .bat file that gathers all sorts of network configuration information and parse the output.
			// NOTE: Particularly aimed at identifying multicast issues.
			Process process = new Process()
			{
				StartInfo =
				{
					CreateNoWindow = true,
					UseShellExecute = false,
					FileName = Constants.ExecutingAssemblyPath + Path.DirectorySeparatorChar + "SystemInfo.bat",
					RedirectStandardOutput = true,
				}
			};
			// Output is read to the end before returning, so this blocks until the batch file
			// closes stdout.
			process.Start();

			var systemInfo = process.StandardOutput.ReadToEnd();
			Log.Info("GetIPConfiguration: {0}", Tools.ReplaceNewLines(systemInfo));

			return systemInfo;
		}

		/// <summary>
		/// Delete 24-bit network route using the route commandline utility.
		/// </summary>
		/// <param name="address">Address</param>
		public static void RouteDelete_24BitNetwork(IPAddress address)
		{
			// We need to run as Administrator in order for 'route add' to work above Windows Vista.
			// This menas starting new process with Verb 'runas'.
			Process p = new Process();
			// Verb is ignored when UseShellExecute is false, so route runs with the caller's
			// rights.
			p.StartInfo.Verb = "runas"; 
			p.StartInfo.CreateNoWindow = true;
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.FileName = "route";

			var bytes = address.GetAddressBytes();
			p.StartInfo.Arguments = String.Format("delete {0}.{1}.{2}.0", bytes[0], bytes[1], bytes[2]);

			// Grab output from the app
			p.StartInfo.RedirectStandardOutput = true;
			p.StartInfo.RedirectStandardError = true;
			p.StartInfo.StandardOutputEncoding = Encoding.ASCII;

			p.Start();

			// Wait for a reasonable time. Operation should be instantaneous.
			p.WaitForExit(5000);

			// ReadToEnd much wait until the app has completed, and be closed
			var error = p.StandardError.ReadToEnd();
			var output = p.StandardOutput.ReadToEnd();

			Log.Info("Deleting IP route: {0} {1} --> {2}", p.StartInfo.FileName, p.StartInfo.Arguments, (output + error));
		}

		/// <summary>
		/// Add 24-bit network route using the route commandline utility.
		/// </summary>
		/// <param name="destination">Destination address</param>
		/// <param name="adapter">Adapter to send all communications through</param>
		public static void RouteAdd_24BitNetwork(IPAddress destination, IPAddress adapter)
		{
			// We need to run as Administrator in order for 'route add' to work above Windows Vista.
			// This menas starting new process with Verb 'runas'.
			Process p = new Process();
			p.StartInfo.Verb = "runas"; 
			p.StartInfo.CreateNoWindow = true;
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.FileName = "route";

			var bytes = destination.GetAddressBytes();
			p.StartInfo.Arguments = String.Format("add {0}.{1}.{2}.0 mask 255.255.255.0 {3}", bytes[0], bytes[1], bytes[2], adapter);

			// Grab output from the app
			p.StartInfo.RedirectStandardOutput = true;
			p.StartInfo.RedirectStandardError = true;
			p.StartInfo.StandardOutputEncoding = Encoding.ASCII;

			p.Start();

			// Wait for a reasonable time. Operation should be instantaneous.
			p.WaitForExit(5000);

			// ReadToEnd much wait until the app has completed, and be closed
			var error = p.StandardError.ReadToEnd();
			var output = p.StandardOutput.ReadToEnd();

			Log.Info("Adding IP route: {0} {1} --> {2}", p.StartInfo.FileName, p.StartInfo.Arguments, (output + error));
		}

		/// <summary>
		/// Get mac address for a given IP. The simulator might have the same IP and different MAC addresses in cases wherein
		/// a simulator has changed wireless networks to an adhoc network, which changes the mac address to a random mac address
		/// to avoid mac address conflict with the wireless bridge (laptop).
		/// </summary>
		/// <param name="ip">IP address</param>
		/// <returns>Mac address as string. If none is detected then it returns null.</returns>
		public static string GetMACAddress(IPAddress ip)
		{
			Process p = new Process();

			p.StartInfo.UseShellExecute = false;
			p.StartInfo.CreateNoWindow = true;
			p.StartInfo.FileName = "arp";
			p.StartInfo.Arguments = "-a " + ip;

			// Grab output from the app
			p.StartInfo.RedirectStandardOutput = true;
			p.StartInfo.RedirectStandardError = true;
			p.StartInfo.StandardOutputEncoding = Encoding.ASCII;

			p.Start();

			// Wait for a reasonable time. Operation should be instantaneous.
			p.WaitForExit(5000);

            // Retrieve standard output data
            var output = p.StandardError.ReadToEnd() + Environment.NewLine + p.StandardOutput.ReadToEnd();

			if (string.IsNullOrEmpty(output))
			{
				return null;
			}

			var lines = output.Split(new [] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			foreach (var line in lines)
			{
				if (line.Contains(ip.ToString()))
				{
					var parts = line.Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
					// Matches an arp row of the form "ip mac type". Requiring parts[0] to equal
					// the ip filters out the "Interface:" header line and longer addresses that
					// only contain the ip as a substring.
					if (parts.Length == 3 && parts[0] == ip.ToString())
					{
						// Dashes are removed, so a value like 00-11-22-33-44-55 becomes
						// 001122334455.
						var result = parts[1].Replace("-", "");
						Log.Info("Found mac address for {0} in arp table: {1}", result, ip);
						return result;
					}
				}
			}

			Log.Info("Did not find mac address for {0} in arp table.", ip);

			// Ok
			return null;
		}

		/// <summary>
		/// Quote a value as a single command line argument.
		/// </summary>
		private static string QuoteArgument(string value)
		{
			if (value == null)
			{
				return "\"\"";
			}

			var sb = new StringBuilder("\"");
			int backslashes = 0;
			foreach (char ch in value)
			{
				if (ch == '\\')
				{
					backslashes++;
					continue;
				}

				if (ch == '"')
				{
					sb.Append('\\', backslashes * 2 + 1);
				}
				else
				{
					sb.Append('\\', backslashes);
				}

				sb.Append(ch);
				backslashes = 0;
			}

			// Trailing backslashes are doubled so the closing quote is not escaped.
			sb.Append('\\', backslashes * 2);
			sb.Append('"');
			return sb.ToString();
		}

		/// <summary>
		/// Set the network configuration for a given interface into DHCP or Static mode.
		/// </summary>
		/// <param name="networkInterface">Network interface which to configure</param>
		/// <param name="dhcp">True for DHCP mode, false for Static mode</param>
		/// <param name="address">Address for static</param>
		/// <param name="mask">Mask for static</param>
		/// <returns>True if successful, false otherwise</returns>
		public static bool SetNetworkConfiguration(NetworkInterface networkInterface, bool dhcp, IPAddress address, IPAddress mask)
		{
			ProcessStartInfo info = new ProcessStartInfo();
			info.FileName = Constants.ExecutingAssemblyPath + Path.DirectorySeparatorChar + "SetAlternateConfiguration.exe";

			if (dhcp)
			{
				// The interface name may contain spaces, so it is quoted as a single argument.
				info.Arguments = String.Format("SetDHCP {0}", QuoteArgument(networkInterface.Name));
			}
			else
			{
				info.Arguments = String.Format("SetStatic {0} {1} {2}", QuoteArgument(networkInterface.Name), address, mask);
			}

			// Pretty print command.
			Log.Info("Executing: {0} {1}", "SetAlternateConfiguration.exe", info.Arguments);

			try
			{
				var process = Process.Start(info);
				// This waits with no timeout for the helper to exit.
				process.WaitForExit();
				var exitCode = process.ExitCode;
				Log.Info("Exit code: " + exitCode);
				return exitCode == 0;
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				Log.Info(ex, "SetNetworkConfiguration. Did the user cancel the UAC prompt?");
			}

			return false;
		}

		/// <summary>
		/// Returns true if any interface that is up has a 169.254.x.x address.
		/// </summary>
		public static bool HasLinkLocalAdapters()
		{
			List<NetworkInterface> networkInterfaces = new List<NetworkInterface>();

			foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (networkInterface.OperationalStatus != OperationalStatus.Up)
				{
					continue;
				}

				var props = networkInterface.GetIPProperties();
				foreach (var address in props.UnicastAddresses)
				{
					if (IsIPv4LinkLocal(address.Address))
					{
						networkInterfaces.Add(networkInterface);
						break;
					}
				}
			}

			// All we need to know is whether there is at least one link-local network interface.
			return networkInterfaces.Count() > 0;
		}
	}
}

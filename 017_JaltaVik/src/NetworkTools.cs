/*
 * Collects IP and network helpers: address and octet parsing, byte-wise comparison and subnet
 * checks, a TCP connect probe with a timeout, and a name check. IsManikinPortOpen uses the probe
 * with a port and timeout taken from app settings. The remaining methods run command-line tools (a
 * SystemInfo.bat script, route, arp), wait for them and read their output, logging what came back;
 * GetMACAddress also parses the arp table to pick out one address.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace JaltaVik
{
    public static class NetworkTools
    {
        /// <summary>
        /// Checks if the first parameter is greater than the second
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns>True if the first parameters is greater than the second, false otherwise</returns>
        public static bool IsFirstLargest(IPAddress first, IPAddress second)
        {
            var firstBytes = first.GetAddressBytes();
            var secondBytes = second.GetAddressBytes();

            var length = firstBytes.Length;

            // A longer byte array, such as a 16-byte IPv6 address against a 4-byte IPv4 one,
            // counts as larger without comparing bytes; a shorter first is compared only over its
            // own length.
            if (length > secondBytes.Length)
                return true;

            for (var i = 0; i < length; i++)
            {
                var result = (int)firstBytes[i] - secondBytes[i];

                if (result == 0)
                    continue;

                if (result > 0)
                    return true;

                break;
            }

            return false;
        }

        public static bool ParseIPAddress(string s, out IPAddress address)
        {
            // The out value is IPAddress.Any on any failure, which IsManikinPortOpen treats as not
            // set.
            address = IPAddress.Any;

            if (string.IsNullOrEmpty(s))
                return false;

            IPAddress value;

            if (!IPAddress.TryParse(s, out value))
                return false;

            address = value;
            return true;
        }

        public static bool ParseIPByte(string str, out byte ip, byte start=0, byte end=255)
        {
            ip = 0;

            byte value;

            if (!byte.TryParse(str, out value))
                return false;

            // Both bounds are inclusive: with start 201 and end 230, "230" passes but "231" fails
            // and leaves ip at 0.
            if (value < start || value > end)
                return false;

            ip = value;
            return true;
        }

        public static bool IsInSameSubnet(IPAddress ip1, IPAddress ip2, IPAddress mask)
        {
            var ip1Bytes = ip1.GetAddressBytes();
            var ip2Bytes = ip2.GetAddressBytes();
            var maskBytes = mask.GetAddressBytes();

            var length = ip1Bytes.Length;

            // Addresses of different families, or a mask of the other length, never count as the
            // same subnet.
            if (length != maskBytes.Length || length != ip2Bytes.Length)
                return false;

            for (var i = length - 1; i >= 0; i--)
            {
                var a1 = ip1Bytes[i] & maskBytes[i];
                var a2 = ip2Bytes[i] & maskBytes[i];

                if (a1 != a2)
                    return false;
            }

            return true;

        }

        public static bool IsPortOpen(IPAddress address, int port, int timeout)
        {
            // Only IPv4 is probed; an IPv6 address returns false at once.
            if (address.AddressFamily != AddressFamily.InterNetwork)
                return false;

            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            try
            {
                // In non-blocking mode Connect usually throws WouldBlock while the handshake runs,
                // and an immediate success returns true.
                socket.Blocking = false;
                socket.Connect(address, port);
                socket.Close();
                return true;
            }
            catch (SocketException ex)
            {
                // Any other socket error, such as a connection refused at once, means the port is
                // closed.
                if (ex.ErrorCode != (int)SocketError.WouldBlock)
                {
                    socket.Close();
                    return false;
                }
                // Poll takes microseconds, so a timeout of 3000 ms becomes 3,000,000.
                // A refused connect also reports writable on some systems (Linux), so the
                // socket's pending error is checked too.
                if (!socket.Poll(timeout * 1000, SelectMode.SelectWrite) ||
                    (int)socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error) != 0)
                {
                    socket.Close();
                    return false;
                }
                socket.Close();
                return true;
            }
        }

        public static bool IsManikinPortOpen(IPAddress address)
        {
            // Dont bother scanning for default ip when not set
            if (address.Equals(IPAddress.Any))
                return false;

            // Defaults are port 9897 and 3000 ms, which IsPortOpen turns into microseconds for
            // Poll.
            int port = Tools.GetAppSettingOrDefault<int>("ManikinUpdateServicePort", 9897);
            int timeout = Tools.GetAppSettingOrDefault<int>("ManikinUpdateServiceConnectionCheckTimeout", 3000);
            bool found = false;

            Log.Info("Checking for manikins on {0}:{1}", address, port);

            found = IsPortOpen(address, port, timeout);

            return found;
        }

        public static bool IsWellFormedName(string name)
        {
            // Accepts 1 to 32 characters of ASCII letters, digits and hyphens; char.IsDigit also
            // lets other Unicode decimal digits through.
            if (name == null || name.Length < 1 || name.Length > 32)
                return false;

            foreach (char c in name)
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || char.IsDigit(c) || c == '-')
                    continue;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike ParseIPAddress, a failed parse leaves result as the caller had it, because it is
        /// passed by ref.
        /// </summary>
        public static bool IPAddress_TryParse(string s, ref IPAddress result)
        {
            if (s == null)
                return false;

            IPAddress parse;

            if (!IPAddress.TryParse(s, out parse))
                return false;

            result = parse;
            return true;
        }

        public static string GetSystemInformation()
        {
            // http://stackoverflow.com/questions/5676001/cant-run-route-command-through-windows-7-using-c-sharp
            Process process = new Process();
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;
            // The script must sit next to the executing assembly; ReadToEnd blocks until the
            // script closes its output.
            process.StartInfo.FileName = Constants.ExecutingAssemblyPath + System.IO.Path.DirectorySeparatorChar + "SystemInfo.bat";
            process.StartInfo.RedirectStandardOutput = true;
            process.Start();
            String consoleOutput = process.StandardOutput.ReadToEnd();

            // Line breaks become £ so the whole output fits on one log line.
            Log.Info("GetIPConfiguration: {0}", Tools.ReplaceNewLines(consoleOutput));

            return consoleOutput;
        }

        public static void RouteDelete_24BitNetwork(IPAddress address)
        {
            // http://stackoverflow.com/questions/5676001/cant-run-route-command-through-windows-7-using-c-sharp
            Process process = new Process();
            
            process.StartInfo.Verb = "runas";
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.FileName = "route";
            byte[] ips = address.GetAddressBytes();
            process.StartInfo.Arguments = string.Format("delete {0}.{1}.{2}.0", ips[0], ips[1], ips[2]);
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.StandardOutputEncoding = Encoding.ASCII;
            process.Start();
            // Waits at most five seconds, then reads both streams whether or not route has exited.
            process.WaitForExit(5000);
            String consoleOutputError = process.StandardError.ReadToEnd();
            String consoleOutput = process.StandardOutput.ReadToEnd();

            Log.Info("Deleting IP route: {0} {1} --> {2}", process.StartInfo.FileName, process.StartInfo.Arguments, consoleOutput + consoleOutputError);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="destination">The destination network - 24bit+ networks</param>
        /// <param name="adapter">IP address of the adapter that want to use for the destination network</param>
        public static void RouteAdd_24BitNetwork(IPAddress destination, IPAddress adapter)
        {
            // http://stackoverflow.com/questions/5676001/cant-run-route-command-through-windows-7-using-c-sharp
            Process process = new Process();

            process.StartInfo.Verb = "runas";
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.FileName = "route";
            byte[] ips = destination.GetAddressBytes();
            process.StartInfo.Arguments = string.Format("add {0}.{1}.{2}.0 mask 255.255.255.0 {3}", ips[0], ips[1], ips[2], adapter);
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.StandardOutputEncoding = Encoding.ASCII;
            process.Start();
            process.WaitForExit(5000);
            String consoleOutputError = process.StandardError.ReadToEnd();
            String consoleOutput = process.StandardOutput.ReadToEnd();

            Log.Info("Adding IP route: {0} {1} --> {2}", process.StartInfo.FileName, process.StartInfo.Arguments, consoleOutput + consoleOutputError);
        }

        public static string GetMACAddress(IPAddress ip)
        {
            //http://stackoverflow.com/questions/28832069/how-to-parse-arp-table-with-regular-expression
            Process process = new Process();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.FileName = "arp";
            process.StartInfo.Arguments = "-a " + ip.ToString();
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.StandardOutputEncoding = Encoding.ASCII;
            process.Start();
            process.WaitForExit(5000);
            // Error text comes first, then a newline, then the table; splitting on newlines below
            // drops the empty lines.
            string result = process.StandardError.ReadToEnd() + Environment.NewLine + process.StandardOutput.ReadToEnd();
           
            // NOTE: If the ip address is not on the current network (from cisco AnyConnect etc.) then no result is returned
            if (string.IsNullOrEmpty(result))
                return null;

            var rows = result.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var row in rows)
            {
                // NOTE: Output format is: Internet Address     Physical Address      Type
                if (row.Contains(ip.ToString()))
                {
                    string[] parts = row.Split(new char[] {'\t', ' '}, StringSplitOptions.RemoveEmptyEntries);
                    // Table rows have three tokens: address, physical address and type; header
                    // lines split into other counts and are skipped.
                    if (parts.Length == 3)
                    {
                        if (parts[0] == ip.ToString())
                        {
                            // A physical address such as 00-1a-2b-3c-4d-5e is returned as
                            // 001a2b3c4d5e.
                            string mac = parts[1].Replace("-", "");
                            Log.Info("Found mac address for {0} in arp table: {1}", ip, mac);
                            return mac;
                        }
                    }
                }
            }

            Log.Info("Did not find mac address for {0} in arp table.", ip);
            return null;
        }
    }
}

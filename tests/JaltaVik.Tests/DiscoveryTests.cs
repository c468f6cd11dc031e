/*
 * Tests simulator discovery against an UpdateService.Server hosted in this process. Each test
 * finds a free port, stores it in Tools.AppSettings, and starts remoting on it. The first test
 * also runs the alive responder on a background thread and calls DiscoveryViewModel's private
 * static FindManikins and ParseNetworkConfiguration through reflection. The second test calls
 * SimMan's private RunScript the same way. server.Abort in finally stops the service even when an
 * assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

namespace JaltaVik.Tests
{
    /// <summary>
    /// Finds the simulator through 006's UpdateService (its alive responder and remoting channel),
    /// hosted in this process; the broadcast goes to 127.0.0.1 through the BroadCastAddress setting.
    /// </summary>
    [Collection("Router")]
    public class DiscoveryTests
    {
        [Fact]
        public void FindsSimulatorThroughItsUpdateService()
        {
            // Port 0 yields a free port, which is released again so startRemoting can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int remotingPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Tools.AppSettings = new NameValueCollection
            {
                { "BroadCastAddress", "127.0.0.1" }, { "BroadCastToPort", "26797" }, { "BroadCastResponsePort", "26798" },
                { "ManikinResponseTimeout", "1500" }, { "ManikinUpdateServicePort", remotingPort.ToString() },
                { "UpdateServicePort", remotingPort.ToString() }
            };
            var server = new UpdateService.Server();
            server.startRemoting(remotingPort);
            // The responder runs on a background thread so it cannot keep the process alive. It is
            // never joined.
            var alive = new Thread(server.RespondToAliveRequests) { IsBackground = true };
            alive.Start();
            try
            {
                // Reflection Invoke writes out and ref results back into this array. Slots 3 and 4
                // start null, and slot 3 is then read as the found names and addresses.
                object[] args = { true, IPAddress.Loopback, IPAddress.Parse("255.0.0.0"), null, null };
                typeof(DiscoveryViewModel).GetMethod("FindManikins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
                var all = (SortedList<string, IPAddress>)args[3];
                // The service is expected to answer with this machine's name. The failure message
                // lists the names actually found.
                Assert.True(all.ContainsKey(System.Environment.MachineName), string.Join(",", all.Keys));
                Assert.True(NetworkTools.IsManikinPortOpen(IPAddress.Loopback));

                // the name, as DiscoveryViewModel.Start reads it from the simulator's network configuration
                string configuration;
                Assert.True(new SimMan(IPAddress.Loopback).GetNetworkConfiguration(out configuration));
                object[] parse = { configuration, null };
                typeof(DiscoveryViewModel).GetMethod("ParseNetworkConfiguration", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, parse);
                // The name parsed from the configuration is expected to equal Dns.GetHostName.
                Assert.Equal(Dns.GetHostName(), parse[1]);
            }
            finally
            {
                server.Abort();
            }
        }

        /// <summary>
        /// A two-line script, encrypted by SimMan as on the wire, runs on the service (through stubs/WindowsCmd's cmd.exe)
        /// </summary>
        [Fact]
        public void RunsAScriptSentBySimMan()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int remotingPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Tools.AppSettings = new NameValueCollection { { "UpdateServicePort", remotingPort.ToString() } };
            // The directory is five levels above the test binary's base directory. Putting it
            // first in PATH makes the service find the cmd there.
            string cmd = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/WindowsCmd/sysnative"));
            // The ':' separator is the PATH form on Unix-like systems, where these tests run under
            // Mono.
            Environment.SetEnvironmentVariable("PATH", cmd + ":" + Environment.GetEnvironmentVariable("PATH"));
            var server = new UpdateService.Server();
            server.startRemoting(remotingPort);
            try
            {
                // The script writes one to standard output and two to standard error. RunScript
                // returns them in args[1] and args[2], and args[2] also serves as the failure
                // message.
                object[] args = { "echo one\necho two 1>&2", null, null };
                Assert.True((bool)typeof(SimMan).GetMethod("RunScript", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new SimMan(IPAddress.Loopback), args), (string)args[2]);
                Assert.Equal("one", ((string)args[1]).Trim());
                Assert.Equal("two", ((string)args[2]).Trim());
            }
            finally
            {
                server.Abort();
            }
        }
    }
}

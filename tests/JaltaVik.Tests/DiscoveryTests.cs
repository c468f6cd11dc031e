using System.Collections.Generic;
using System.Collections.Specialized;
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
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int remotingPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Tools.AppSettings = new NameValueCollection
            {
                { "BroadCastAddress", "127.0.0.1" }, { "BroadCastToPort", "26797" }, { "BroadCastResponsePort", "26798" },
                { "ManikinResponseTimeout", "1500" }, { "ManikinUpdateServicePort", remotingPort.ToString() }
            };
            var server = new UpdateService.Server();
            server.startRemoting(remotingPort);
            var alive = new Thread(server.RespondToAliveRequests) { IsBackground = true };
            alive.Start();
            try
            {
                object[] args = { true, IPAddress.Loopback, IPAddress.Parse("255.0.0.0"), null, null };
                typeof(DiscoveryViewModel).GetMethod("FindManikins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
                var all = (SortedList<string, IPAddress>)args[3];
                Assert.True(all.ContainsKey(System.Environment.MachineName), string.Join(",", all.Keys));
                Assert.True(NetworkTools.IsManikinPortOpen(IPAddress.Loopback));
            }
            finally
            {
                server.Abort();
            }
        }
    }
}

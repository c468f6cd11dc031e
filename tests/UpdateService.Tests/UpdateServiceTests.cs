using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Threading;
using Xunit;

namespace UpdateService.Tests
{
    /// <summary>
    /// The service on free loopback ports, on a machine with .NET 4.8 (its registry version has three parts)
    /// </summary>
    public class DotNet48Fixture : ServiceFixture
    {
        protected override void Seed()
        {
            SetRegistryValue("LocalMachine\\SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", "Version", "4.8.09032");
        }
    }

    public class UpdateServiceTests : IClassFixture<DotNet48Fixture>
    {
        private readonly ServiceFixture fx;

        public UpdateServiceTests(DotNet48Fixture fixture)
        {
            fx = fixture;
            lock (typeof(UpdateServiceTests))
            {
                if (ChannelServices.GetChannel("tcp") == null)
                {
                    ChannelServices.RegisterChannel(new TcpChannel(), false);
                }
            }
        }

        private static bool WaitFor(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Thread.Sleep(200);
            }
            return condition();
        }

        [Fact]
        public void Remoting_AppModule_TransfersStartsAndReportsProgressOfTheInstaller()
        {
            ServerObject so = (ServerObject)Activator.GetObject(typeof(ServerObject), "tcp://127.0.0.1:" + fx.RemotingPort + "/UpdateService");
            string marker = Path.Combine(fx.Dir, "installed.txt");

            Assert.False(so.SetModule("Headboard"));
            Assert.Contains("Headboard", so.getLastError);

            Assert.True(so.SetModule("App.Demo.msi"));
            Assert.True(so.TransferData(Encoding.ASCII.GetBytes("echo demo > \"" + marker + "\"\n")));
            so.SetParameter("filename", "Demo");
            so.SetParameter("info", "<?xml version=\"1.0\"?><PatchProductInfo><PatchName>Demo</PatchName><Version>1.2.0</Version></PatchProductInfo>");
            Assert.Equal("255;0;0", so.StartSOMInstall());
            Assert.True(WaitFor(() => so.GetProgressStatus() == "255", 20));
            so.Disconnect();

            Assert.Equal("demo", File.ReadAllText(marker).Trim());
            Assert.Contains("<PatchName>Demo</PatchName>", File.ReadAllText(Path.Combine(fx.UpdateFolder, "Demo.xml")));
        }

        [Fact]
        public void Remoting_DotNetModule_ReportsAThreePartFrameworkVersion()
        {
            ServerObject so = (ServerObject)Activator.GetObject(typeof(ServerObject), "tcp://127.0.0.1:" + fx.RemotingPort + "/UpdateService");
            Assert.True(so.SetModule("DotNet"));
            Assert.Equal("Server;-;4.8.9032 (Build 0)", so.GetVersion());
            so.Disconnect();
        }

        [Fact]
        public void Remoting_ComputerConfiguration_GoesToSetDnsComputerName()
        {
            ServerObject so = (ServerObject)Activator.GetObject(typeof(ServerObject), "tcp://127.0.0.1:" + fx.RemotingPort + "/UpdateService");
            // kernel32's SetComputerNameEx is not there under Mono, so this machine keeps its name
            Exception ex = Record.Exception(() => so.SetNetworkConfiguration("<?xml version=\"1.0\"?><ComputerConfiguration><ComputerName>SIM1</ComputerName></ComputerConfiguration>"));
            Assert.Contains("SystemInformation.SetDnsComputerName", ex.ToString());
        }

        [Fact]
        public void Discovery_AnswersTheBroadcastWithTheMachineName()
        {
            using (UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Loopback, fx.AliveResponsePort)))
            {
                client.Client.ReceiveTimeout = 5000;
                byte[] request = Encoding.ASCII.GetBytes("ANY_SAPS_UPDATESERVICE?");
                client.Send(request, request.Length, new IPEndPoint(IPAddress.Loopback, fx.AliveRequestPort));
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                Assert.Equal(Environment.MachineName, Encoding.ASCII.GetString(client.Receive(ref from)));
            }
        }

        private static byte[] Frame(byte classId, byte msgId, byte[] data)
        {
            byte[] packet = new DataPacket(1, 0, classId, msgId, data).SerializePacket();
            int length = packet.Length + 4;
            byte[] frame = new byte[length];
            frame[0] = (byte)(length >> 8);
            frame[1] = (byte)length;
            packet.CopyTo(frame, 2);
            frame[length - 2] = (byte)(length >> 8);
            frame[length - 1] = (byte)length;
            return frame;
        }

        [Fact]
        public void ShutdownListener_AnswersEwfStateThenShutsDownOnRequest()
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, fx.ShutdownPort);
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 10000;

                byte[] ewfRequest = Frame(18, 45, new byte[0]);
                stream.Write(ewfRequest, 0, ewfRequest.Length);
                byte[] reply = new byte[64];
                int read = stream.Read(reply, 0, reply.Length);
                string prefix = "SAPSPROTOCOL://";
                Assert.Equal(prefix, Encoding.ASCII.GetString(reply, 0, prefix.Length));
                DataPacket answer = new DataPacket(SubArray(reply, prefix.Length + 2, read - prefix.Length - 4));
                Assert.Equal(18, answer.getClassId);
                Assert.Equal(46, answer.getMsgId);
                Assert.Equal(new byte[] { 0 }, answer.getData);

                byte[] shutdown = Frame(18, 36, new byte[] { (byte)T_SHUTDOWN_SOURCE.SHUTDOWN_SOURCE_TEMPHIGH });
                stream.Write(shutdown, 0, shutdown.Length);
            }
            string called = Path.Combine(fx.Dir, "shutdown.called");
            Assert.True(WaitFor(() => File.Exists(called), 10));
            Assert.Equal("/s /t 10", File.ReadAllText(called).Trim());
        }

        [Fact]
        public void SystemMonitor_AbortWithoutShutdownListener_Returns()
        {
            // listenForShutdown false: the listener thread never started
            new SystemMonitor().Abort();
        }

        private static byte[] SubArray(byte[] data, int start, int length)
        {
            byte[] part = new byte[length];
            Array.Copy(data, start, part, 0, length);
            return part;
        }

        [Fact]
        public void Watchdog_StartsTheServerWhenNoHeartbeatArrives()
        {
            string started = Path.Combine(fx.Dir, "ri_app.started");
            Assert.True(WaitFor(() => File.Exists(started), 15));
        }

        [Fact]
        public void Watchdog_KeepsReadingHeartbeatsAfterAStrayDatagram()
        {
            string started = Path.Combine(fx.Dir, "ri_app.started");
            Assert.True(WaitFor(() => File.Exists(started), 15));
            using (UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                IPEndPoint watchdog = new IPEndPoint(IPAddress.Loopback, fx.HeartbeatPort);
                byte[] stray = Encoding.ASCII.GetBytes("hello");
                byte[] alive = Encoding.ASCII.GetBytes("SAPS Server Alive");
                client.Send(stray, stray.Length, watchdog);
                // a restart comes at most KillTimeoutSeconds + 20 s after the last one when heartbeats go unread
                int starts = 0;
                for (int i = 0; i < 120; i++)
                {
                    client.Send(alive, alive.Length, watchdog);
                    Thread.Sleep(250);
                    if (i == 8)
                    {
                        starts = File.ReadAllLines(started).Length;
                    }
                }
                Assert.Equal(starts, File.ReadAllLines(started).Length);
            }
        }
    }
}

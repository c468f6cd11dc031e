/*
 * Checks both discovery routes against responders that the tests run on their own threads. The
 * first answers the UDP broadcast question on the update service port and expects one SimMan3G
 * family entry. The second answers mDNS PTR queries with full service records and expects one
 * LinkBox device built from them. Each responder is a background thread with a 500 ms receive
 * timeout, so it wakes often enough to check its five second deadline and ends on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Makaretu.Dns;
using Xunit;

namespace ObbeNor.Tests
{
    /// <summary>
    /// Job 1: finding simulators. Traffic stays on loopback (see App.config).
    /// </summary>
    public class DiscoveryTests
    {
        [Fact]
        public void SimMan3GDetectionListsTheSimulatorThatAnswersTheBroadcast()
        {
            // Stand-in for the update service on a SimMan 3G: answers the question with its name.
            using (UdpClient service = new UdpClient(new IPEndPoint(IPAddress.Loopback, 16797)))
            {
                // Receive now blocks for at most 500 ms and then throws SocketException, which the
                // catch swallows so the loop re-checks the deadline.
                service.Client.ReceiveTimeout = 500;
                Thread responder = new Thread(() =>
                {
                    DateTime end = DateTime.UtcNow.AddSeconds(5);
                    while (DateTime.UtcNow < end)
                    {
                        try
                        {
                            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                            string question = Encoding.ASCII.GetString(service.Receive(ref from));
                            // Any other datagram is ignored and the loop waits again.
                            if (question != "ANY_SAPS_UPDATESERVICE?")
                                continue;
                            // The answer goes to the asker's address but on port 16798, not the
                            // port it came from; 7 is the byte length of TestSim.
                            service.Send(Encoding.ASCII.GetBytes("TestSim"), 7, new IPEndPoint(from.Address, 16798));
                        }
                        catch (SocketException)
                        {
                        }
                    }
                }) { IsBackground = true };
                responder.Start();

                List<ManikinInfo> found = new List<ManikinInfo>();
                // Detection runs synchronously and fills the list through ref; its logging
                // callback is ignored here.
                SimMan3G.SimMan3GDetection(ref found, (type, message) => { });

                ManikinInfo sim = Assert.Single(found);
                Assert.Equal("TestSim", sim.Name);
                Assert.Equal(ManikinFamilyType.SimMan3GFamily, sim.Type);
            }
        }

        /// <summary>
        /// Stand-in for devices answering mDNS on loopback: each PTR question for a type it serves gets
        /// PTR, SRV, TXT and A records back.
        /// </summary>
        private static Thread StartResponder(UdpClient socket, DateTime end, params Tuple<string, string, string[]>[] services)
        {
            Thread thread = new Thread(() =>
            {
                while (DateTime.UtcNow < end)
                {
                    try
                    {
                        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        byte[] bytes = socket.Receive(ref from);
                        Message query = new Message();
                        // Parses the datagram with Makaretu.Dns; responses, including this
                        // thread's own answers received back on the group, fail IsQuery and are
                        // skipped.
                        query.Read(bytes, 0, bytes.Length);
                        if (!query.IsQuery)
                            continue;
                        // QR marks the message as a response and AA as authoritative, per the DNS
                        // header flags.
                        Message answer = new Message() { QR = true, AA = true };
                        // A service is answered when any question names its type followed by
                        // .local; every matching service goes into the same message.
                        foreach (var service in services.Where(t => query.Questions.Any(q => q.Name == new DomainName(t.Item1 + ".local"))))
                        {
                            // The whole instance text, spaces and brackets included, is one label,
                            // followed by the labels of the type and local: Ward 3
                            // [00:11:22]._linkbox._tcp.local.
                            DomainName instance = new DomainName(new[] { service.Item2 }.Concat(service.Item1.Split('.')).Concat(new[] { "local" }).ToArray());
                            // The host is the first word of the instance, lowercased, plus
                            // -host.local: Ward 3 [00:11:22] gives ward-host.local.
                            DomainName host = new DomainName(service.Item2.Split(' ')[0].ToLower() + "-host.local");
                            answer.Answers.Add(new PTRRecord() { Name = service.Item1 + ".local", DomainName = instance });
                            // SRV points the instance at the host on port 22, and TXT carries the
                            // key=value strings given for the service.
                            answer.AdditionalRecords.Add(new SRVRecord() { Name = instance, Target = host, Port = 22 });
                            answer.AdditionalRecords.Add(new TXTRecord() { Name = instance, Strings = service.Item3.ToList() });
                            // The A record resolves the host to loopback, which becomes the device
                            // address the test checks.
                            answer.AdditionalRecords.Add(new ARecord() { Name = host, Address = IPAddress.Loopback });
                        }
                        // Queries for no served type get no reply at all.
                        if (answer.Answers.Count > 0)
                        {
                            byte[] reply = answer.ToByteArray();
                            // Sent to the mDNS multicast group and port rather than back to the
                            // asker, as mDNS answers are multicast.
                            socket.Send(reply, reply.Length, new IPEndPoint(IPAddress.Parse("224.0.0.251"), 5353));
                        }
                    }
                    catch (SocketException)
                    {
                    }
                }
            }) { IsBackground = true };
            thread.Start();
            return thread;
        }

        [Fact]
        public void SimPadDetectionBuildsDevicesFromTheMdnsRecords()
        {
            using (UdpClient socket = new UdpClient(AddressFamily.InterNetwork))
            {
                // ReuseAddress lets this socket share port 5353 with the one discovery binds.
                socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                socket.Client.Bind(new IPEndPoint(IPAddress.Any, 5353));
                // Joins the mDNS group on the loopback interface, and the next line sends
                // multicast out through loopback too, so the traffic stays local.
                socket.JoinMulticastGroup(IPAddress.Parse("224.0.0.251"), IPAddress.Loopback);
                socket.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.Loopback.GetAddressBytes());
                socket.Client.ReceiveTimeout = 500;
                StartResponder(socket, DateTime.UtcNow.AddSeconds(5),
                    Tuple.Create("_linkbox._tcp", "Ward 3 [00:11:22]", new[] { "ver=6.1.2", "pf=PT_LINKBOX_PLUS", "manikin=SIMMAN_ALS" }),
                    // An ssh service of a host that is no SimPad is left out.
                    Tuple.Create("_ssh._tcp", "laptop", new string[0]));

                List<ManikinInfo> found = new List<ManikinInfo>();
                SimPadViewModel.SimPadDetection(ref found, (type, message) => { });

                // Single also proves the ssh service of laptop, with no TXT strings, was dropped.
                ManikinInfo info = Assert.Single(found);
                // The bracketed part of the instance name is cut off, leaving Ward 3.
                Assert.Equal("Ward 3", info.Name);
                // The family comes from the _linkbox service; platform, version and manikin type
                // come from the pf, ver and manikin TXT strings.
                Assert.Equal(ManikinFamilyType.LinkBox, info.Type);
                SimPadDevice device = Assert.IsType<SimPadDevice>(info.Source);
                Assert.Equal(SimPadDevice.PlatformType.PT_LINKBOX_PLUS, device.Platform);
                Assert.True(device.IsPlusPlatform);
                Assert.True(device.IsNewVersion);
                Assert.Equal(SimPadManikinType.SIMMAN_ALS, device.ManikinType);
                Assert.Equal(IPAddress.Loopback, device.DeviceAddress);
            }
        }
    }
}

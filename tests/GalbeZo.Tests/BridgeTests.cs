/*
 * Exercises a parameter-sharing TCP protocol between a NetworkServer and NetworkClients in one
 * process. Each test gets a fresh server on a port found by binding a listener to port 0 and then
 * releasing it. Connect builds a client on a ParameterControllerList, can seed one of its
 * controllers before connecting, and waits for the ConnectedToServer event. Because changes cross
 * the network asynchronously, tests read values with ValueOf and poll them with WaitFor. The tests
 * cover ID assignment, initial transfer, relay in both directions, bridge events, duplicate adds,
 * a malformed frame and every parameter type.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GalbeZo;
using Xunit;

namespace GalbeZo.Tests
{
    /// <summary>
    /// A NetworkServer and NetworkClients in this process, talking over 127.0.0.1 on a free port.
    /// </summary>
    public class BridgeTests : IDisposable
    {
        private readonly int port;
        private readonly ParameterControllerList serverList = new ParameterControllerList();
        private readonly NetworkServer server;

        public BridgeTests()
        {
            // Binding to port 0 lets the OS pick a free port. The listener is stopped again before
            // the server binds that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new NetworkServer(serverList, "127.0.0.1", port);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Polls every 20 ms and fails the test through Assert.True once 10 s of wall-clock time
        /// have passed. The failure message names what was awaited.
        /// </summary>
        private static void WaitFor(Func<bool> condition, string what)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }

        private static object ValueOf(ParameterController controller, string name)
        {
            // Checks for the name first, so an absent parameter yields null instead of a lookup.
            // Values come back boxed, which is why callers compare with Equals, e.g.
            // 7.Equals(boxed 7) is true.
            return controller.testIfParameterExists(name) ? controller.getParameterReference(name).getValue() : null;
        }

        /// <summary>
        /// beforeConnect gets the bridge controller for BRIDGE_CLIENT_TYPE and the main value
        /// controller otherwise. Parameters added there therefore exist before the handshake.
        /// </summary>
        private NetworkClient Connect(NetworkClientTypes type, ParameterControllerList list, Action<ParameterController> beforeConnect = null)
        {
            NetworkClient client = new NetworkClient();
            bool connected = false;
            client.ConnectedToServer += (s, e) => connected = true;
            // initialize gets an empty host; the actual address is passed to ConnectToServer
            // below.
            client.initialize("", port, type, list);
            if (beforeConnect != null)
            {
                beforeConnect(type == NetworkClientTypes.BRIDGE_CLIENT_TYPE ? list.getBridgeController(client) : list.getMainValueController(client));
            }
            // The return value and the handshake flag are checked separately. The flag is set by
            // the ConnectedToServer handler.
            Assert.True(client.ConnectToServer("127.0.0.1", port));
            WaitFor(() => connected, "the handshake");
            return client;
        }

        [Fact]
        public void ServerHandsOutIdsSendsAllValuesRelaysChangesAndDropsClosedClients()
        {
            // Speed is added before the client connects, so the value 3 must arrive with the
            // initial transfer.
            server.ValueParamController.Add(new Parameter("Speed", 3));
            ParameterControllerList list = new ParameterControllerList();
            NetworkClient client = Connect(NetworkClientTypes.MASTER_CLIENT_TYPE, list);
            ParameterController values = list.getMainValueController(client);

            // The first client on a fresh server is expected to receive ClientID 1 in its network
            // controller.
            Assert.Equal(1, (int)list.getMainNetworkController(client).getParameterReference("ClientID").getValue());
            Assert.Equal(3, ValueOf(values, "Speed"));

            // A change made on the server is expected to be pushed to the connected client.
            server.ValueParamController.getParameterReference("Speed").setValue(7);
            WaitFor(() => 7.Equals(ValueOf(values, "Speed")), "the relayed change");

            client.CloseConnection();
            // When NumConnectedClients falls to 0, the server has noticed the closed socket and
            // removed the client.
            WaitFor(() => server.NumConnectedClients == 0, "the closed client to leave the list");
        }

        [Fact]
        public void ClientSendsItsParametersAfterHandshakeAndRaisesBridgeEvents()
        {
            ParameterControllerList list = new ParameterControllerList();
            // SimulatorGui is not BRIDGE_CLIENT_TYPE, so Connect seeds Mode into the main value
            // controller. The test later expects getBridgeController to find Mode as well.
            NetworkClient client = Connect(NetworkClientTypes.SimulatorGui, list, c => c.Add(new Parameter("Mode", "auto")));
            string bridged = null;
            bool ready = false;
            // Both handlers are attached after the handshake. They are raised by the server
            // parameters added further down.
            client.BridgeVS2ParameterChanged += (s, e) => bridged = e.name + "=" + e.value;
            client.BridgeReady += (s, e) => ready = true;

            WaitFor(() => "auto".Equals(ValueOf(server.ValueParamController, "Mode")), "the client's own parameter");

            list.getBridgeController(client).getParameterReference("Mode").setValue("manual");
            WaitFor(() => "manual".Equals(ValueOf(server.ValueParamController, "Mode")), "the client's change");

            // A ListType stored under BridgeVS2ParameterFromManikin is expected to raise
            // BridgeVS2ParameterChanged with its entry's name and value, here SoftwareVersion and
            // 4.2. EventBridgeReady is expected to raise BridgeReady.
            ListType fromManikin = new ListType();
            fromManikin["SoftwareVersion"] = "4.2";
            server.ValueParamController.Add(new Parameter("BridgeVS2ParameterFromManikin", fromManikin));
            server.ValueParamController.Add(new Parameter("EventBridgeReady", true));
            WaitFor(() => ready && bridged != null, "the bridge events");
            Assert.Equal("SoftwareVersion=4.2", bridged);
            client.Dispose();
        }

        [Fact]
        public void AddingAKnownNameReturnsTheStoredParameterWhoseChangesReachClients()
        {
            ParameterControllerList list = new ParameterControllerList();
            NetworkClient client = Connect(NetworkClientTypes.MASTER_CLIENT_TYPE, list);
            ParameterController values = list.getMainValueController(client);
            server.ValueParamController.Add(new Parameter("Rate", 60));
            WaitFor(() => 60.Equals(ValueOf(values, "Rate")), "the first value");

            // Add with a name the server already holds is expected to return the stored parameter.
            // So setValue(80) on the returned object changes the server's value, and the change is
            // relayed to the client.
            Parameter again = server.ValueParamController.Add(new Parameter("Rate", 70));
            again.setValue(80);

            Assert.Equal(80, ValueOf(server.ValueParamController, "Rate"));
            WaitFor(() => 80.Equals(ValueOf(values, "Rate")), "the change made through the returned parameter");
            client.Dispose();
        }

        [Fact]
        public void FrameWithA16BitLengthForALargeValueIsReportedAndTheClientDropped()
        {
            string error = null;
            server.CommErrorException += (s, e) => error = e.message;
            // serializeToByteArray fills the array through ref, so it starts empty.
            byte[] payload = new byte[0];
            new Parameter("Big", new string('z', 70000)).serializeToByteArray(ref payload);
            // The frame of a sender that truncates the length to 16 bits, header and tail alike.
            byte[] frame = new byte[5 + payload.Length];
            frame[0] = (byte)NetworkMessageType_t.VALUE_MESSAGE;
            // Only the low 16 bits of the length fit in these two bytes. A payload of 70010 bytes,
            // for example, would be written as 70010 - 65536 = 4474, so the stated length cannot
            // match the data.
            frame[1] = frame[frame.Length - 2] = (byte)(payload.Length >> 8);
            frame[2] = frame[frame.Length - 1] = (byte)payload.Length;
            Array.Copy(payload, 0, frame, 3, payload.Length);

            // A raw TcpClient sends no handshake, so these bytes are the first the server reads
            // from this peer.
            using (TcpClient peer = new TcpClient("127.0.0.1", port))
            {
                WaitFor(() => server.NumConnectedClients == 1, "the peer to be accepted");
                peer.GetStream().Write(frame, 0, frame.Length);
                // The test waits for both the error event and the dropped connection: the mismatch
                // must be reported and the peer closed.
                WaitFor(() => error != null && server.NumConnectedClients == 0, "the length error and the dropped peer");
            }
            // Only the start of the message is fixed, so any text the server appends does not
            // break the test.
            Assert.StartsWith("Message length did not verify", error);
        }

        [Fact]
        public void EveryParameterTypeTravelsFromOneClientToTheOther()
        {
            ParameterControllerList listA = new ParameterControllerList();
            ParameterControllerList listB = new ParameterControllerList();
            // Client a is a master client writing into its main value controller, and b is a
            // bridge client read through its bridge controller. Values must therefore pass through
            // the server to get from one client to the other.
            NetworkClient a = Connect(NetworkClientTypes.MASTER_CLIENT_TYPE, listA);
            NetworkClient b = Connect(NetworkClientTypes.BRIDGE_CLIENT_TYPE, listB);
            ParameterController fromA = listA.getMainValueController(a);
            ParameterController atB = listB.getBridgeController(b);

            ListType list = new ListType();
            list["n"] = 1;
            list["s"] = "x";
            list["b"] = true;
            list["d"] = 0.25;
            fromA.Add(new Parameter("I", -5));
            fromA.Add(new Parameter("S", "text"));
            fromA.Add(new Parameter("B", true));
            fromA.Add(new Parameter("D", 2.5));
            fromA.Add(new Parameter("L", list));
            // E is created as a bool parameter and then set to an EventType value. The receiving
            // side is expected to report it as EVENT_TYPE.
            Parameter fired = new Parameter("E", false);
            fired.setValue(new EventType());
            fromA.Add(fired);
            // A value over 65535 bytes needs the large frame.
            fromA.Add(new Parameter("Big", new string('z', 70000)));

            // Only Big, the last parameter added, is awaited. The others are read right after it,
            // on the expectation that they arrive in the order they were added.
            WaitFor(() => atB.testIfParameterExists("Big"), "the values at the other client");
            Assert.Equal(-5, ValueOf(atB, "I"));
            Assert.Equal("text", ValueOf(atB, "S"));
            Assert.Equal(true, ValueOf(atB, "B"));
            Assert.Equal(2.5, ValueOf(atB, "D"));
            ListType got = (ListType)ValueOf(atB, "L");
            // The list's four entries keep their types over the wire: int, string, bool and
            // double.
            Assert.Equal(new object[] { 1, "x", true, 0.25 }, new[] { got["n"], got["s"], got["b"], got["d"] });
            Assert.Equal(ParameterType_t.EVENT_TYPE, atB.getParameterReference("E").getType());
            Assert.Equal(70000, ((string)ValueOf(atB, "Big")).Length);
            a.Dispose();
            b.Dispose();
        }
    }
}

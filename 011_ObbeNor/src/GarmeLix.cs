/*
 * Owns the network client, parameter controller list and VSParameterManager that carry one bridge
 * connection, and exposes the manager to view models. StartConnect attaches handlers to the
 * client's events, initializes it and connects to the bridge port. BridgeReady then notifies the
 * manager and raises ConnectionEstablished, and each bridge parameter change is passed to the
 * manager as a name/value pair. Disconnect closes the link, tells the manager, raises
 * ConnectionDisconnected and calls Reset. Reset builds a fresh client, list and manager, so
 * StartConnect must run again before events flow.
 */
namespace ObbeNor
{
    using System;
    using GalbeZo;

    internal class GarmeLix
    {
        private const int ListenPort = 7557;
        /// <summary>
        /// Port used both to initialize the client and as the connect target in StartConnect.
        /// </summary>
        private const int BrigdeListenPort = 7558;

        public delegate void ConnectionEstablishedHandler(object sender, EventArgs e);
        public event ConnectionEstablishedHandler ConnectionEstablished;

        public delegate void ConnectionDisconnectedHandler(object sender, EventArgs e);
        public event ConnectionDisconnectedHandler ConnectionDisconnected;

        private string ip;
        private VSParameterManager sink;
        private bool connectedToVS2;
        private NetworkClient vsNetworkClient;
        private ParameterControllerList parameterControllerList;

        /// <summary>
        /// Returns whichever manager is current; Reset replaces it, so a reference taken before a
        /// Disconnect or Reset still points at the old manager.
        /// </summary>
        public VSParameterManager ParameterManager
        {
            get
            {
                return this.sink;
            }
        }

        /// <summary>
        /// The manager is built on the same client and list, so the three are created together, as
        /// Reset also does.
        /// </summary>
        public GarmeLix()
        {
            Log.Info("GarmeLix.ctor()");
            this.parameterControllerList = new ParameterControllerList();
            this.vsNetworkClient = new NetworkClient();
            this.sink = new VSParameterManager(this.vsNetworkClient, this.parameterControllerList);
        }

        public void StartConnect(string ip)
        {
            Log.Info("GarmeLix.StartConnect({0})", ip);
            this.ip = ip;
            // Handlers attach to the client current at call time; after Reset the new client has
            // none until this method runs again, and a second call on the same client attaches
            // each handler twice.
            this.vsNetworkClient.ConnectedToServer += this.vsNetworkClient_ConnectedToServer;
            this.vsNetworkClient.BridgeVS2ParameterChanged += this.vsNetworkClient_BridgeVS2ParameterChanged;
            this.vsNetworkClient.BridgeReady += this.vsNetworkClient_BridgeReady;
            this.vsNetworkClient.CommErrorException += this.vsNetworkClient_CommErrorException;
            vsNetworkClient.initialize("", BrigdeListenPort, NetworkClientTypes.SimulatorGui, this.parameterControllerList, false, 100);
            // The result is only logged; ConnectionEstablished waits for BridgeReady, not for this
            // return value.
            if (this.vsNetworkClient.ConnectToServer(ip, BrigdeListenPort))
            {
                Log.Info("GarmeLix.StartConnect() Success", ip);
            }
            else
            {
                Log.Info("GarmeLix.StartConnect() Fail", ip);
            }
        }

        public void Disconnect()
        {
            Log.Info("GarmeLix.Disconnect()");
            if (this.vsNetworkClient != null)
            {
                vsNetworkClient.CloseConnection();
            }

            this.vsNetworkClient = null;
            // The manager is told before ConnectionDisconnected subscribers run and before Reset
            // swaps it out, so they still see the old manager through ParameterManager.
            this.sink.disconnectedOut();
            if (this.ConnectionDisconnected != null)
            {
                this.ConnectionDisconnected(this, EventArgs.Empty);
            }

            this.Reset();
        }

        /// <summary>
        /// Detaches the old manager's events and rebuilds client, list and manager as a matched
        /// set; the handlers from StartConnect are not re-attached.
        /// </summary>
        public void Reset()
        {
            if (this.vsNetworkClient != null)
            {
                vsNetworkClient.Dispose();
            }

            if (this.sink != null)
            {
                this.sink.DisconnectEvents();
            }

            this.vsNetworkClient = new NetworkClient();
            this.parameterControllerList = new ParameterControllerList();
            this.sink = new VSParameterManager(this.vsNetworkClient, this.parameterControllerList);
        }

        private void vsNetworkClient_BridgeReady(object sender, EventArgs e)
        {
            this.connectedToVS2 = true;
            // The manager is notified first so its connection handling has run before
            // ConnectionEstablished subscribers are called.
            this.sink.connectionEstablishedOut();
            if (this.ConnectionEstablished != null)
            {
                this.ConnectionEstablished(this, EventArgs.Empty);
            }
        }

        private void vsNetworkClient_ConnectedToServer(object sender, EventArgs e)
        {
        }

        private void vsNetworkClient_BridgeVS2ParameterChanged(object sender, NewBridgeParameterEventArgs e)
        {
            // Passes the bridge's name and value strings straight to the current manager.
            this.sink.parameterChangedOutStr(e.name, e.value);
        }

        private void vsNetworkClient_CommErrorException(object sender, CommErrorParameterEventArgs e)
        {
            // Communication errors are only logged; the connection is not closed and no event is
            // raised.
            Log.Info("GarmeLix Exception from interface. " + e.header + ". Msg: " + e.message);
        }
    }
}

/*
 * Client side of the protocol. It connects to a server, starts one receive thread, and keeps two
 * ParameterControllers in step with the server: one for application values and one for handshake
 * parameters. Each controller holds a MessageTypes parameter that handleChanges and
 * SendAllParameters read to tag outgoing frames. In the handshake, a ClientID from the server
 * makes the client send its network parameters, including ClientInformation. AllSendt then makes
 * it send all values, mark itself connected and raise ConnectedToServer. After that, local changes
 * whose LastModifier is this client's id are sent, and received values update the controller and
 * raise the bridge events.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

using System.Threading;

namespace GalbeZo
{
    public class NetworkClient : NetworkBase
    {
        public delegate void ConnectedToServerHandler(object sender, EventArgs e);
        public delegate void BridgeParameterChangedHandler(object sender, NewBridgeParameterEventArgs e);
        public delegate void BridgeVS2ParameterChangedHandler(object sender, NewBridgeParameterEventArgs e);
        public delegate void BridgeVS2ParameterEmptyHandler(object sender, EventArgs e);
        public delegate void BridgeReadyHandler(object sender, EventArgs e);

        public event ConnectedToServerHandler ConnectedToServer;

        public event BridgeParameterChangedHandler BridgeParameterChanged;
        public event BridgeVS2ParameterChangedHandler BridgeVS2ParameterChanged;
        public event BridgeVS2ParameterEmptyHandler BridgeVS2ParameterEmpty;
        public event BridgeReadyHandler BridgeReady;


        TcpClient client;
        ParameterControllerList m_ParameterControllerList;

        private NetworkClientTypes m_MyClientType;

        private ParameterController m_MainParameterController;
        private ParameterController m_NetworkParameterController;


        private Parameter m_MyclientID;
        private Parameter m_ConnectedToServer;
        private Parameter m_ClientInformation;

        /// <summary>
        /// Bridge clients use the list's bridge controller for values; every other type uses the
        /// main value controller. Both overloads always return true.
        /// </summary>
        public bool initialize(string a_HostName, int a_Port, NetworkClientTypes a_ClientType, ParameterControllerList a_ParameterControllerList, bool a_UpdateByTimer = false, int a_UpdateIntervall = 100)
        {
            if (a_ClientType == NetworkClientTypes.BRIDGE_CLIENT_TYPE)
            {
                return initialize(a_HostName, a_Port, a_ClientType, a_ParameterControllerList.getBridgeController(this), a_ParameterControllerList.getMainNetworkController(this), a_UpdateByTimer, a_UpdateIntervall);
            }

            return initialize(a_HostName, a_Port, a_ClientType, a_ParameterControllerList.getMainValueController(this), a_ParameterControllerList.getMainNetworkController(this), a_UpdateByTimer, a_UpdateIntervall);
        }
        public bool initialize(string a_HostName, int a_Port, NetworkClientTypes a_ClientType, ParameterController a_MainValueParameterController, ParameterController a_MainNetworkParameterController, bool a_UpdateByTimer, int a_UpdateIntervall)
        {
            m_MyClientType = a_ClientType;

            m_MainParameterController = a_MainValueParameterController;
            // MessageTypes lives in each controller so handleChanges can tell which message type a
            // change from that controller belongs to.
            m_MainParameterController.Add(new Parameter("MessageTypes", 1));     //Default type value

            m_NetworkParameterController = a_MainNetworkParameterController;
            m_NetworkParameterController.Add(new Parameter("MessageTypes", 0));     //Default type value

            // Must run after both controllers and m_MyClientType are set, because it adds to the
            // network controller and records the type.
            initializeNetworkParameters(a_Port);

            // The handlers are attached last. Add raises ValuesChanged for each new parameter, and
            // handleChanges reads m_ConnectedToServer, which exists only after
            // initializeNetworkParameters.
            a_MainNetworkParameterController.ValuesChanged += new ParameterController.ValuesChangedHandler(handleChanges);
            a_MainValueParameterController.ValuesChanged += new ParameterController.ValuesChangedHandler(handleChanges);

            return true;
        }

        /// <summary>
        /// Add returns the stored instance when a name already exists, so these fields point at the
        /// controller's own parameters. Values that the server later sends are copied into those
        /// same instances.
        /// </summary>
        private void initializeNetworkParameters(int port)
        {
            m_MyclientID = m_NetworkParameterController.Add(new Parameter("ClientID", -1));
            m_ConnectedToServer = m_NetworkParameterController.Add(new Parameter("ConnectedToServer", false));

            // ServerNetworkMessages reads ClientType, HostName and RoleAccepted from this
            // composite to assign the client a role.
            m_ClientInformation = m_NetworkParameterController.Add(new Parameter("ClientInformation", new ListType()));
            m_ClientInformation.setCompositeValue("ClientType", m_MyClientType);
            // HostName is the resolved local machine name; the server compares it to recognise a
            // client reconnecting under a new id.
            m_ClientInformation.setCompositeValue("HostName", Dns.GetHostEntry("localhost").HostName);
            m_ClientInformation.setCompositeValue("Port", port);
            m_ClientInformation.setCompositeValue("RoleAccepted", false);
            m_ClientInformation.commitCompositeValues();

        }

        /// <summary>
        /// Values are applied only while the socket is connected, while network messages are always
        /// applied. Other message types are ignored.
        /// </summary>
        protected override void ParameterReceived(Parameter parameter, NetworkMessageType_t messageType, int clientID)
        {
            switch (messageType)
            {
                case NetworkMessageType_t.VALUE_MESSAGE:
                    if (client != null && client.Connected)
                    {
                        m_MainParameterController.ReceivedParameter(parameter);
                        CheckForMonitoredValueChanges(parameter);
                    }
                    break;
                case NetworkMessageType_t.NETWORK_MESSAGE:
                    m_NetworkParameterController.ReceivedParameter(parameter);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Raises events for three watched names. Each string entry of a bridge composite becomes
        /// one event with its key and value, and non-string entries are skipped. A watched name
        /// whose value is not a composite throws, on the receive thread.
        /// </summary>
        protected void CheckForMonitoredValueChanges(Parameter a_Parameter)
        {
            if (a_Parameter.Name == "BridgeParameterFromManikin")
            {
                if (a_Parameter.getType() != ParameterType_t.LISTVALUE_TYPE)
                {
                    throw new Exception("BridgeParameterFromManikin is not composite type");
                }

                foreach (KeyValuePair<string, object> element in (ListType)a_Parameter.getValue())
                {
                    if (Type.GetTypeCode(element.Value.GetType()) == TypeCode.String)
                    {
                        if (BridgeParameterChanged != null)
                        {
                            BridgeParameterChanged(this, new NewBridgeParameterEventArgs((string)element.Key, (string)element.Value));
                        }
                    }
                }
            }

            if (a_Parameter.Name == "BridgeVS2ParameterFromManikin")
            {
                if (a_Parameter.getType() != ParameterType_t.LISTVALUE_TYPE)
                {
                    throw new Exception("BridgeVS2ParameterFromManikin is not composite type");
                }

                foreach (KeyValuePair<string, object> element in (ListType)a_Parameter.getValue())
                {
                    if (Type.GetTypeCode(element.Value.GetType()) == TypeCode.String)
                    {
                        if (BridgeVS2ParameterChanged != null)
                        {
                            BridgeVS2ParameterChanged(this, new NewBridgeParameterEventArgs((string)element.Key, (string)element.Value));
                        }
                    }
                }

                // Raised after every BridgeVS2ParameterFromManikin update, once all its entries
                // have been reported, whatever the number of entries.
                if (BridgeVS2ParameterEmpty != null)
                {
                    BridgeVS2ParameterEmpty(this, EventArgs.Empty);
                }
            }

            // EventBridgeReady is ignored until the handshake has marked the client connected.
            if (a_Parameter.Name == "EventBridgeReady" && (bool)m_ConnectedToServer.getValue()) 
            {
                if (BridgeReady != null)
                {
                    BridgeReady(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Handles ValuesChanged from both controllers. When connected, parameters still at
        /// LastModifier -1 are claimed with this client's id, those carrying this id are sent, and
        /// network parameters changed by others go to HandleNetworkMessage. When not connected,
        /// only network parameters with LastModifier 0 are handled, which lets the handshake
        /// messages through before AllSendt.
        /// </summary>
        public void handleChanges(object sender, EventArgs e)
        {
            ParameterController par = (ParameterController)sender;
            // The sender's MessageTypes value decides both the frame type and whether network
            // handling applies.
            NetworkMessageType_t msgType = (NetworkMessageType_t)par.getParameterReference("MessageTypes").getValue();

            ConcurrentDictionary<string, Parameter> changedParameterList = par.GetChangedParameterList();
            if ((bool)m_ConnectedToServer.getValue())
            {
                foreach (Parameter element in changedParameterList.Values)
                {
                    if (-1 == element.LastModifier)
                    {
                        element.LastModifier = (int)m_MyclientID.getValue();
                    }

                    if ((int)m_MyclientID.getValue() == element.LastModifier)
                    {
                        SendToServer(element, msgType);
                    }
                    else if ((int)msgType == (int)NetworkMessageType_t.NETWORK_MESSAGE) 
                    {
                        HandleNetworkMessage(element);
                    }
                }
            }
            else if ((int)msgType == (int)NetworkMessageType_t.NETWORK_MESSAGE) 
            {
                foreach (Parameter element in changedParameterList.Values)
                {
                    if (element.LastModifier == 0)
                    {
                        HandleNetworkMessage(element);
                    }
                }
            }
        }

        /// <summary>
        /// AllSendt being true completes the handshake: values are sent first, then the connected
        /// flag is set and the event raised. A ClientID change starts the earlier stage.
        /// </summary>
        private void HandleNetworkMessage(Parameter parameter)
        {
            if (parameter.Name == "AllSendt" && (bool)parameter.getValue())
            {
                SendAllParameters(m_MainParameterController);
                m_ConnectedToServer.setValue(true, false);

                if (ConnectedToServer != null)
                {
                    ConnectedToServer(this, EventArgs.Empty);
                }
            }
            else if(parameter.Name == "ClientID")
            {
                ClientIdChanged((int)parameter.getValue());
            }
        }

        private void ClientIdChanged(int id)
        {
            if(id != -1) //-1 means rejected connection
                SendAllParameters(m_NetworkParameterController);
        }

        /// <summary>
        /// Writes every parameter of the controller in one burst and flushes once at the end.
        /// Parameters still at -1 are first claimed with the current id so the server sees them as
        /// this client's; those at 0 are skipped.
        /// </summary>
        private void SendAllParameters(ParameterController parameterController)
        {
            ConcurrentDictionary<string, Parameter> pars = parameterController.GetAllParameters();
            NetworkMessageType_t msgType = (NetworkMessageType_t)parameterController.getParameterReference("MessageTypes").getValue();
            NetworkStream clientStream = client.GetStream();


            foreach (Parameter element in pars.Values)
            {
                if (-1 == element.LastModifier) // Not changed from default
                {
                    element.LastModifier = (int)m_MyclientID.getValue();
                }
                if (0 != element.LastModifier) // Not set by network
                {
                    SerializeWriteToStream(clientStream, (Parameter)element, msgType);
                }
            }
            clientStream.Flush();
        }

        public void on_MyClientIdChanged()
        {

        }

        /// <summary>
        /// Accepts only a literal IP address. A host name makes TryParse fail, so the method
        /// returns false without connecting. Connect failures are thrown to the caller.
        /// </summary>
        public Boolean ConnectToServer(string ip_addr, int port)
        {
            client = new TcpClient();
            IPAddress tmpAddr;
            if (IPAddress.TryParse(ip_addr, out tmpAddr))
            {
                IPEndPoint serverEndPoint = new IPEndPoint(tmpAddr, port);

                client.ReceiveTimeout = 3000;
                client.Connect(serverEndPoint);
                // 0 means no timeout, so the receive thread's Read blocks until data arrives or
                // the socket closes.
                client.ReceiveTimeout = 0;

                client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                // Keep-alive probes start after 2000 ms of idle time and repeat every 700 ms, so a
                // dead peer eventually fails the blocked Read.
                SetKeepAliveValues(client.Client, true, 2000, 700);
                if (client.Connected)
                {
                    Thread receiveComm = new Thread(new ParameterizedThreadStart((ThreadStart) => HandleReceiveComm(ThreadStart)));
                    // A background thread, so it does not keep the process alive.
                    receiveComm.IsBackground = true;
                    receiveComm.Name = "GarmeLixReceive1";
                    // The single server connection is identified to the receive loop as 0.
                    ClientData a = new ClientData(0, client, this);
                    receiveComm.Start(a);
                    return true;
                }
                return false;
            }

            return false;
        }

        /// <summary>
        /// Closing the socket ends the receive loop through a read error or a zero-byte read, and
        /// the loop then calls onConnectionClosed.
        /// </summary>
        public void CloseConnection()
        {
            client.Close();
        }

        public void SetParameterControllerList(ParameterControllerList list)
        {
            m_ParameterControllerList = list;
        }

        public void SendToServer(Parameter parameter, NetworkMessageType_t messageType)
        {
            SendParameter(client, parameter, messageType);
        }

        /// <summary>
        /// The client has one connection, so clientId is ignored.
        /// </summary>
        public override void DistributeParameter(Parameter parameter, NetworkMessageType_t messageType, int clientId = -1)
        {
            SendParameter(client, parameter, messageType);
        }

        /// <summary>
        /// Role decisions belong to the server, so these throw when called on a client.
        /// </summary>
        public override void onAcceptClient(int clientId)
        {
            throw new NotSupportedException();
        }

        public override void onDenyclient(int clientId)
        {
            throw new NotSupportedException();
        }

        public override void onClientSwapId(int oldId, int newId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Closes the socket only if it is connected; a second call does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called. 
            if (!_disposed)
            {
                if (client != null && client.Client != null && client.Connected)
                    client.Close();

                // Note disposing has been done.
                _disposed = true;
            }
        }
    }
}

/*
 * Accepts TCP clients on a listener thread, gives each the lowest free id from 1 up, and keeps
 * them in a concurrent map keyed by id. Each new client gets its own per-connection parameter
 * controller from serverNetworkMessages and is sent that controller's parameters at once. After
 * onAcceptClient, the client is also sent the shared value controller's parameters. Changes raised
 * by either kind of controller are pushed out through SendUpdatedValuesToClients, which skips the
 * client that made the change. Incoming parameters are routed by message type, and Dispose closes
 * the listener and every connected socket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Collections.Concurrent;

namespace GalbeZo
{
    public class NetworkServer : GalbeZo.NetworkBase
    {
        /// <summary>
        /// Closing its socket in Dispose makes the blocked AcceptTcpClient throw, which ends
        /// ListenForClients.
        /// </summary>
        private TcpListener tcpListener;
        private Thread listenThread;
        private int listenerPort; 
        private IPAddress localListenerAddr;

        public delegate void NewClientAccepted(object sender, EventArgs e);
        /// <summary>
        /// Raised from onAcceptClient before the shared values are sent; handlers receive no client
        /// id.
        /// </summary>
        public event GalbeZo.NetworkServer.NewClientAccepted newClientAccepted;

        protected Int32 numConnectedClients;
        protected ParameterController valueParamController;
        protected ParameterController networkParamController;
        /// <summary>
        /// The listener thread writes this map, and receive and event threads read it.
        /// onConnectionClosed removes entries, which lets findFreeClientId reuse their ids.
        /// </summary>
        protected ConcurrentDictionary<Int32, Connection> activeConnectionList; //List of currently connected clients

        
        /// <summary>
        /// Counts the entries in activeConnectionList rather than reading the numConnectedClients
        /// field.
        /// </summary>
        public Int32 NumConnectedClients
        {
            get { return activeConnectionList.Count; }
        }

        public ParameterController ValueParamController
        {
            get { return valueParamController; }
        }

        /// <summary>
        /// IPAddress.Parse throws FormatException on text that is not an address. The accept thread
        /// is started before the shared value and network controllers are fetched or created from
        /// the list.
        /// </summary>
        public NetworkServer(ParameterControllerList parameterControllerlist, String localIpAddr, int a_listenerPort = 7557)
        {
            activeConnectionList = new ConcurrentDictionary<int, Connection>();
            
            listenerPort = a_listenerPort;
            localListenerAddr = IPAddress.Parse(localIpAddr);
            tcpListener = new TcpListener(localListenerAddr, listenerPort);
            tcpListener.Start(); // listening before the constructor returns; the thread's Start is then a no-op
            
            listenThread = new Thread(new ThreadStart(ListenForClients));; //Create a thread the client will be listening to
            listenThread.IsBackground = true; //If the main threat closes, the thread will close as well
            listenThread.Name = "GarmeLixListen";
            listenThread.Start(); //Start the listen thread

            //Create MessageTypes value
            valueParamController = parameterControllerlist.getMainValueController(this);
            networkParamController = parameterControllerlist.getMainNetworkController(this);
            serverNetworkMessages = new ServerNetworkMessages(networkParamController);
            _disposed = false;
        }

        /// <summary>
        /// Goes over the keys present when enumeration runs. LastModifier is not rewritten here,
        /// unlike in SendParameterToClient.
        /// </summary>
        public void SendParameterToAllClients(Parameter parameter, NetworkMessageType_t messageType)
        {
            foreach (int key in activeConnectionList.Keys)
            {
                Connection client = activeConnectionList[key];
                SendParameter(client.TcpClient, parameter, messageType);
            }
        }


        /// <summary>
        /// Rewrites an unset modifier (-1) to 0 so the client sees the change as the server's.
        /// Throws KeyNotFoundException if clientId is not in activeConnectionList.
        /// </summary>
        public void SendParameterToClient(Parameter parameter, int clientId, NetworkMessageType_t messageType)
        {
            if (-1 == parameter.LastModifier)
            {
                parameter.LastModifier = 0;
            }
            SendParameter(activeConnectionList[clientId].TcpClient, parameter, messageType);
        }

        /// <summary>
        /// Only the disposing path closes sockets, and the flag makes repeated calls do nothing.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (!_disposed)
            {
                // Closing the listener socket first stops new clients from being added while the
                // existing ones are closed.
                if (disposing)
                {
                    // Release the managed resources you added in
                    // this derived class here.

                    //Stop listening
                    tcpListener.Server.Close();

                    //Close connected clients
                    foreach (Connection activeConnection in activeConnectionList.Values)
                    {
                        // Sockets whose remote side already dropped are skipped.
                        if (activeConnection.TcpClient.Connected)
                        {
                            activeConnection.TcpClient.Close();
                        }
                    }
                }

                _disposed = true;
            }
        }


        /// <summary>
        /// NETWORK_MESSAGE goes to the sending client's own controller and VALUE_MESSAGE goes to
        /// the shared one. LARGE_MESSAGE and any other value are dropped.
        /// </summary>
        protected override void ParameterReceived(Parameter a_Parameter, NetworkMessageType_t a_Message_type, int a_clientID)
        {
            switch (a_Message_type)
            {
                case NetworkMessageType_t.NETWORK_MESSAGE:
                    serverNetworkMessages.getParameterController(a_clientID).ReceivedParameter(a_Parameter);
                    break;
                case NetworkMessageType_t.VALUE_MESSAGE:
                    valueParamController.ReceivedParameter(a_Parameter);
                    break;
            }
        }

        private void initParameters()
        {            
        }

        /// <summary>
        /// Reads the controller's MessageTypes parameter to choose the channel. For example, the
        /// shared value controller holds 1, so it sends VALUE_MESSAGE. It writes every parameter,
        /// with unset modifiers rewritten to 0, and flushes once at the end.
        /// </summary>
        private void sendAllParameters(ParameterController parameterController , Connection connection)
        {
            ConcurrentDictionary<string, Parameter> parameters = parameterController.GetAllParameters();
            NetworkMessageType_t messageType = (NetworkMessageType_t)parameterController.getParameterReference("MessageTypes").getValue();

            NetworkStream networkStream = connection.TcpClient.GetStream();
            foreach (Parameter parameter in parameters.Values)
            {
                if (-1 == parameter.LastModifier)
                {
                    parameter.LastModifier = 0;
                }
                    
                SerializeWriteToStream(networkStream, parameter, messageType);
            }
            networkStream.Flush();
        }

        /// <summary>
        /// Linear scan for the smallest unused positive id. With 1, 2 and 4 connected, it returns
        /// 3.
        /// </summary>
        private int findFreeClientId()
        {
            int id = 1; //Clients are labels 1,2,3,...
            while (activeConnectionList.ContainsKey(id))
            {
                id++;
            }
            return id;
        }

        /// <summary>
        /// Runs on listenThread until the listener closes. For each client it picks an id, creates
        /// the connection controller, registers the Connection, hooks change events, starts the
        /// receive thread and sends the connection parameters.
        /// </summary>
        private void ListenForClients()
        {
            try
            {
                //Listen for new clients
                tcpListener.Start();
                while (true)
                {
                    //Create a connection for new client and start handling it in a new thread
                    TcpClient connectedTcpClient = tcpListener.AcceptTcpClient();
                    Thread handleReceiveThread = new Thread(new ParameterizedThreadStart(HandleReceiveComm));
                    handleReceiveThread.IsBackground = true; //If the main threat closes, the thread will close as well
                    handleReceiveThread.Name = "GarmeLixReceive2";

                    // Only this thread picks ids, one accept at a time.
                    Int32 freeClientId = findFreeClientId();
                    //values for the new connection attached to the new client ID
                    ParameterController connectionParameterController = serverNetworkMessages.addNewConnectionParameterController(freeClientId, this);

                    Connection activeConnection = new Connection(freeClientId, connectedTcpClient, connectionParameterController);
                    ClientData clientInfo = new ClientData(freeClientId, connectedTcpClient, this);

                    // handleClientInformationChange and onAcceptClient look the id up in this map.
                    // The entry therefore exists before the receive thread starts.
                    activeConnectionList[freeClientId] = activeConnection; //add client to list

                    //Subscribte to value changed events
                    connectionParameterController.ValuesChanged += this.SendUpdatedValuesToClients;

                    // The shared value controller is subscribed when the first client arrives,
                    // and once only when the count drops back to one.
                    if (1 == activeConnectionList.Count)
                    {
                        valueParamController.ValuesChanged -= this.SendUpdatedValuesToClients;
                        valueParamController.ValuesChanged += this.SendUpdatedValuesToClients;
                    }


                    handleReceiveThread.Start(clientInfo); //Start the thread
                    // Sends on this thread, so the next AcceptTcpClient call waits until this
                    // client's writes finish.
                    sendAllParameters(serverNetworkMessages.getParameterController(freeClientId), activeConnection); //Send all parameters
                    
                }//END while
            }
            catch (SocketException sockex)
            {
                // Any other error code is rethrown as a new SocketException with the same code.
                // Code 10004 ends the loop without an exception.
                if (10004 != sockex.ErrorCode)
                {
                    throw new SocketException(sockex.ErrorCode);
                }
            }
            finally
            {
                // Runs on both exit paths, so the listener is stopped however the loop ends.
                tcpListener.Stop();
            }
        }


        /// <summary>
        /// The sender must be a ParameterController. Its changed list goes out over the channel
        /// named by its MessageTypes parameter. Changes in the shared controller go to every
        /// client, and a connection controller's changes go only to its own client. Nothing is sent
        /// to the client whose id equals the parameter's LastModifier: a value changed by client 2
        /// reaches clients 1 and 3 only.
        /// </summary>
        private void SendUpdatedValuesToClients(object sender, EventArgs e)
        {
            ParameterController paramContr = (ParameterController)sender;
            ConcurrentDictionary<string, Parameter> updatedParameters = paramContr.GetChangedParameterList();
            NetworkMessageType_t messageType = (NetworkMessageType_t)paramContr.getParameterReference("MessageTypes").getValue();

            foreach (Connection connection in activeConnectionList.Values) //All clients
            {
                if (paramContr != valueParamController && paramContr != connection.ParamController)
                {
                    continue; // a client's own connection controller goes to that client only
                }
                Int32 clientID = connection.ClientID;

                foreach (Parameter parameter in updatedParameters.Values) //All parameters updated
                {
                    if (-1 == parameter.LastModifier)
                    {//Makes sure default parameters and parameters with not yet changed a owner is flagged as server parameters.
                        parameter.LastModifier = 0;
                    }

                    // A server change (-1 rewritten to 0) never equals a client id, since ids
                    // start at 1, so it reaches all the clients selected above.
                    if (clientID != parameter.LastModifier)
                    {
                        SendParameterToClient(parameter, clientID, messageType);
                    }
                }
            }
        }


        /// <summary>
        /// A client whose receive loop ended is taken out of the list, so its id can be reused.
        /// </summary>
        protected override void onConnectionClosed(int clientId)
        {
            Connection connection;
            if (activeConnectionList.TryRemove(clientId, out connection))
            {
                connection.TcpClient.Close();
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException if the client is no longer in activeConnectionList.
        /// </summary>
        protected override void handleClientInformationChange(int clientId, Parameter parameter)
        {
            serverNetworkMessages.changedConnectionParameter(activeConnectionList[clientId].ParamController, parameter);
        }

        public override void DistributeParameter(Parameter parameter, NetworkMessageType_t messageType, int clientId = -1)
        {
            if (clientId > 0) //single client 
            {
                SendParameterToClient(parameter, clientId, messageType);
            }
            else
            {
                throw new NotImplementedException();
            }
            
        }

        /// <summary>
        /// Does nothing for an unknown id. Otherwise it raises newClientAccepted, sends all shared
        /// values, then calls setAllSendt for that id.
        /// </summary>
        public override void onAcceptClient(int clientId)
        {
            Connection connection;
            if (activeConnectionList.TryGetValue(clientId, out connection))
            {
                var handler = newClientAccepted;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
                sendAllParameters(valueParamController, connection);
                serverNetworkMessages.setAllSendt(clientId);
            }
        }

        /// <summary>
        /// Only closes the socket; removing the entry from activeConnectionList is left to
        /// onConnectionClosed.
        /// </summary>
        public override void onDenyclient(int clientId)
        {
            Connection connection;
            if (activeConnectionList.TryGetValue(clientId, out connection))
            {
                if (connection.Connected)
                {
                    connection.TcpClient.Close();
                }
            }
        }

        /// <summary>
        /// Throws if oldId is not connected. Otherwise the Connection takes newId and is also
        /// stored under that key.
        /// </summary>
        public override void onClientSwapId(int oldId, int newId)
        {
            Connection connection;
            if (activeConnectionList.TryGetValue(oldId, out connection))
            {
                connection.ClientID = newId;
                activeConnectionList[newId] = connection;
            }
            else
            {
                throw new Exception("OnClient swap ID: Old client id not found");
            }
        }
    }
}

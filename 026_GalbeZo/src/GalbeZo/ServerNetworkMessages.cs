/*
 * Server-side role bookkeeping. One network controller holds a ClientConnected flag and three role
 * slots (master, bridge, debug), each a composite whose ClientID of -1 marks it free. Every
 * connection gets its own ParameterController from addNewConnectionParameterController, kept by
 * id. When a client's ClientInformation changes, changedConnectionParameter picks the slot by
 * ClientType, and clientInformationUpdate accepts, re-accepts or denies the client through the
 * server's onAcceptClient and onDenyclient, then sends the updated ClientInformation back.
 * setAllSendt sets a connection's AllSendt parameter, which the client treats as the end of the
 * handshake.
 */
using System;
using System.Collections.Generic;

namespace GalbeZo
{
    public class ServerNetworkMessages
    {
        private Parameter m_connected;
        private Parameter m_MasterClient;
        private Parameter m_BridgeClient;
        private Parameter m_DebugClient;

        private ParameterController m_NetworkParameterController;
        /// <summary>
        /// Role recorded for each accepted client id.
        /// </summary>
        private Dictionary<int, NetworkClientTypes> m_ClientType;
        private Dictionary<int, ParameterController> m_ParameterControllers;
        /// <summary>
        /// Maps an old connection id to a new one; ClientAccepted clears it.
        /// </summary>
        private Dictionary<int, int> m_Swapping;

        public ServerNetworkMessages(ParameterController networkParamController)
        {
            m_NetworkParameterController = networkParamController;
            m_ClientType = new Dictionary<int, NetworkClientTypes>();
            m_ParameterControllers = new Dictionary<int, ParameterController>();
            m_Swapping = new Dictionary<int, int>();
            initializeNetworkParameters();
        }

        private void initializeNetworkParameters()
        {
            m_connected = m_NetworkParameterController.Add(new Parameter("ClientConnected", false));

            m_MasterClient = m_NetworkParameterController.Add(new Parameter("Masterclient", new ListType()));
            m_MasterClient.setCompositeValue("ClientID", -1);
            m_MasterClient.setCompositeValue("HostName", "");
            m_MasterClient.commitCompositeValues();

            m_BridgeClient = m_NetworkParameterController.Add(new Parameter("BridgeClient", new ListType()));
            m_BridgeClient.setCompositeValue("ClientID", -1);
            m_BridgeClient.setCompositeValue("HostName", "");
            m_BridgeClient.commitCompositeValues();

            m_DebugClient = m_NetworkParameterController.Add(new Parameter("DebugClient", new ListType()));
            m_DebugClient.setCompositeValue("ClientID", -1);
            m_DebugClient.setCompositeValue("HostName", "");
            m_DebugClient.commitCompositeValues();
        }

        /// <summary>
        /// Creates the parameters the client's handshake relies on: its ClientID and an AllSendt
        /// flag that starts false.
        /// </summary>
        public ParameterController addNewConnectionParameterController(int a_ClientID, NetworkServer server)
        {
            ParameterController retPar = new ParameterController(server);
            m_ParameterControllers[a_ClientID] = retPar; // an id freed by a closed connection is reused
            retPar.Add(new Parameter("MessageTypes", 0));
            retPar.Add(new Parameter("ClientID", a_ClientID));
            retPar.Add(new Parameter("AllSendt", false));

            retPar.ValuesChanged += new ParameterController.ValuesChangedHandler(parameterController_ValuesChanged);
            return retPar;
        }

        void parameterController_ValuesChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Acts only on ClientInformation changes whose LastModifier is neither -1 nor 0, and
        /// ignores unknown client types. RoleAccepted edits made during the update are committed
        /// afterwards.
        /// </summary>
        public void changedConnectionParameter(ParameterController parameterController, Parameter parameter)
        {
            if (parameter.LastModifier != -1 && parameter.LastModifier != 0 && string.Compare(parameter.Name, "ClientInformation") == 0)
            {
                parameter.getCompositeValue("ClientType");
                NetworkClientTypes type = (NetworkClientTypes)parameter.getCompositeValue("ClientType");

                switch (type)
                {
                    case NetworkClientTypes.MASTER_CLIENT_TYPE:
                        clientInformationUpdate(parameterController, parameter, m_MasterClient, NetworkClientTypes.MASTER_CLIENT_TYPE);
                        break;
                    case NetworkClientTypes.BRIDGE_CLIENT_TYPE:
                        clientInformationUpdate(parameterController, parameter, m_BridgeClient, NetworkClientTypes.BRIDGE_CLIENT_TYPE);
                        break;
                    case NetworkClientTypes.DEBUG_CLIENT_TYPE:
                        clientInformationUpdate(parameterController, parameter, m_DebugClient, NetworkClientTypes.DEBUG_CLIENT_TYPE);
                        break;
                    default:
                        break;
                }
                if (parameter.CompositeHasChanged)
                {
                    parameter.commitCompositeValues();
                }
            }
        }

        /// <summary>
        /// Does nothing until the client reports a non-empty HostName. If the slot is free, the
        /// client claims it. If the slot holds the same id, a new host name is stored and accepted,
        /// and an unchanged one is re-accepted only when RoleAccepted is false. If the slot holds
        /// the same host name under another id, the old connection is denied and the new one
        /// accepted. Otherwise the client is denied, with RoleAccepted false.
        /// </summary>
        public void clientInformationUpdate(ParameterController parameterController, Parameter parameter, Parameter client, NetworkClientTypes clientType)
        {
            bool sendInformation = true;
            // Are client hostname set yet?
            if (!parameter.getCompositeValue("HostName").ToString().Equals(""))
            { 
                // The connection's id comes from its own controller, not from the reported
                // composite.
                int clientId = (int)parameterController.getParameterReference("ClientID").getValue();
                if (-1 == (int)client.getCompositeValue("ClientID"))
                {
                    //No client Accepted yet    
                    m_ClientType[clientId] = clientType;
                    client.setCompositeValue("ClientID", clientId);
                    client.setCompositeValue("HostName", parameter.getCompositeValue("HostName"));
                    ClientAccepted(parameterController, parameter, client, clientId); 
                }
                else if ((int)client.getCompositeValue("ClientID") == clientId)
                {
                    // Accepted client want to update information
                    if ((string)client.getCompositeValue("HostName") != (string)parameter.getCompositeValue("HostName"))
                    {
                        client.setCompositeValue("HostName", parameter.getCompositeValue("HostName"));
                        ClientAccepted(parameterController, parameter, client, clientId); 
                    }
                    else
                    {
                        // Nothing is new for the client, so the reply and the slot commit are
                        // skipped.
                        sendInformation = false;
                        if (!(bool)parameter.getCompositeValue("RoleAccepted"))
                        {
                            ClientAccepted(parameterController, parameter, client, clientId); 
                        }
                    }
                }   
                else if ((string)client.getCompositeValue("HostName") == (string)parameter.getCompositeValue("HostName"))
                {
                    int clientAcceptedId = (int)client.getCompositeValue("ClientID");
                    // Old client reconnected but could have new ID
                    if (clientAcceptedId != clientId)
                    {
                        m_Swapping[clientAcceptedId] = clientId;
                        //Reject the old connection, the client must reconnect

                        parameterController.NetworkObject.onDenyclient(clientAcceptedId);
                        ClientAccepted(parameterController, parameter, client, clientId);
                    }
                    else
                        sendInformation = false;
                }
                else 
                {
                    // The denied client is still sent its ClientInformation, now with RoleAccepted
                    // false.
                    parameter.setCompositeValue("RoleAccepted", false);
                    //Reject client
                    parameterController.NetworkObject.onDenyclient(clientId);
                }

                if (sendInformation)
                {
                    client.commitCompositeValues();
                    // Replies only to the connection that reported the change.
                    parameterController.NetworkObject.DistributeParameter(parameter, NetworkMessageType_t.NETWORK_MESSAGE, clientId);
                }
            }
        }

        /// <summary>
        /// Marks the role accepted on the client's composite, which the caller commits. It also
        /// sets ClientConnected and lets the server finish accepting the client.
        /// </summary>
        private void ClientAccepted(ParameterController paramController, Parameter parameter, Parameter client, int clientId)
        {
            parameter.setCompositeValue("RoleAccepted", true);
            m_connected.setValue(true, false);
            paramController.NetworkObject.onAcceptClient(clientId);
            m_Swapping.Clear();
        }

        /// <summary>
        /// Throws KeyNotFoundException if no controller exists for clientId.
        /// </summary>
        public void setAllSendt(int clientId)
        {
            m_ParameterControllers[clientId].getParameterReference("AllSendt").setValue(true, true);
        }

        private void swapClientId(int oldId, int newId)
        {
            ParameterController paramController;
            if(m_ParameterControllers.TryGetValue(oldId, out paramController))
            {
                m_ParameterControllers[newId] = paramController;

                NetworkClientTypes temp = m_ClientType[oldId];
                m_ClientType[newId] = temp;
                paramController.NetworkObject.onClientSwapId(oldId, newId);
            }
        }

        public ParameterController getParameterController(int clientID)
        {
            // Throws KeyNotFoundException for an id that has no controller.
            return m_ParameterControllers[clientID];
        }


    }
}

/*
 * Holds one connection's id, socket and ParameterController, plus a state that starts at
 * PRE_CONNECTION. Connected is true only in the CONNECTED state, and every other state counts as
 * not connected. ClientID and ConnectionState can be written, so the owner can move the state
 * forward and renumber the connection. The socket and controller are fixed at construction and
 * cannot be replaced.
 */
using System.Net.Sockets;

namespace GalbeZo
{
    public class Connection
    {
        private int m_id;
        private TcpClient tcpClient;
        private ParameterController parameterController;
        private ConnectionStates connectionState;

        public Connection(int a_id, TcpClient a_client, ParameterController a_controller)
        {
            m_id = a_id;
            tcpClient = a_client;
            parameterController = a_controller;
            connectionState = ConnectionStates.PRE_CONNECTION;
        }

        public bool Connected
        {
            get
            {
                return connectionState == ConnectionStates.CONNECTED;
            }
        }

        public ConnectionStates ConnectionState
        {
            get
            {
                return connectionState;
            }
            set
            {
                connectionState = value;
            }
        }

        public int ClientID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        public TcpClient TcpClient
        {
            get
            {
                return tcpClient;
            }
        }

        public ParameterController ParamController
        {
            get
            {
                return parameterController;
            }
        }

    }
}

using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;

namespace UpdateService
{
    /// <summary>
    /// Hosts the remoting objects (UpdateService, TransferFileToFS) and answers the clients' discovery broadcast
    /// </summary>
    public class Server : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private TcpChannel m_Channel;
        private UdpClient m_AliveListener;
        private volatile bool _ShouldStop;
        private string m_LastError = "";

        public string getLastError
        {
            get { return m_LastError; }
        }

        /// <summary>
        /// Registers the tcp channel on the port and publishes the ServerObject at /UpdateService
        /// and the TransferFileToFS at /TransferFileToFS
        /// </summary>
        /// <param name="port">tcp port of the channel</param>
        public void startRemoting(int port)
        {
            try
            {
                BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;
                IDictionary props = new Hashtable();
                props["port"] = port;
                props["name"] = "UpdateService";
                string bindTo = ConfigurationManager.AppSettings.Get("RemotingBindTo");
                if (!string.IsNullOrEmpty(bindTo))
                {
                    props["bindTo"] = bindTo;
                }
                m_Channel = new TcpChannel(props, null, serverProvider);
                ChannelServices.RegisterChannel(m_Channel, false);

                RemotingConfiguration.RegisterWellKnownServiceType(typeof(ServerObject), "UpdateService", WellKnownObjectMode.Singleton);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(TransferFileToFS), "TransferFileToFS", WellKnownObjectMode.Singleton);
                NotifyPropertyChanged("RemotingStarted");
            }
            catch (Exception ex)
            {
                m_LastError = ex.Message;
                NotifyPropertyChanged("RemotingErrorOccurred");
            }
        }

        /// <summary>
        /// Answers every "ANY_SAPS_UPDATESERVICE?" that arrives on BroadCastToPort with this computer's name,
        /// sent to the asking address on BroadCastResponsePort. Runs until Abort.
        /// </summary>
        public void RespondToAliveRequests()
        {
            int requestPort = int.Parse(ConfigurationManager.AppSettings.Get("BroadCastToPort"));
            int responsePort = int.Parse(ConfigurationManager.AppSettings.Get("BroadCastResponsePort"));
            byte[] name = Encoding.ASCII.GetBytes(Environment.MachineName);

            try
            {
                m_AliveListener = new UdpClient(new IPEndPoint(IPAddress.Any, requestPort));
            }
            catch (Exception ex)
            {
                m_LastError = ex.Message;
                NotifyPropertyChanged("RemotingErrorOccurred");
                return;
            }
            NotifyPropertyChanged("AliveThreadStart");

            while (!_ShouldStop)
            {
                try
                {
                    IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                    byte[] request = m_AliveListener.Receive(ref sender);
                    if (Encoding.ASCII.GetString(request) == "ANY_SAPS_UPDATESERVICE?")
                    {
                        m_AliveListener.Send(name, name.Length, new IPEndPoint(sender.Address, responsePort));
                    }
                }
                catch (Exception ex)
                {
                    // Abort closes the socket, which ends the blocking receive
                    if (!_ShouldStop)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }
        }

        public void Abort()
        {
            _ShouldStop = true;
            ServerObject.abortedOperations = true;
            if (m_AliveListener != null)
            {
                m_AliveListener.Close();
            }
            if (m_Channel != null)
            {
                m_Channel.StopListening(null);
                ChannelServices.UnregisterChannel(m_Channel);
            }
        }
    }
}

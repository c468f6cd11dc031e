/*
 * Discovers manikins on the local networks and keeps a table mapping each answering name to its
 * address. The constructor starts background threads at once. One sends a discovery query every
 * two seconds from each IPv4 address of this machine. One receives replies on the configured
 * response port. When MulticastCompatibilityMode is "true", a third listens for multicast alive
 * messages. Both receivers change the shared dictionary under listLock and raise PropertyChanged
 * with "ManikinListUpdated", callers read a sorted copy through GetList, and EndListener stops the
 * threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.ComponentModel;
using System.Configuration;



namespace ManikinUpdateClient
{
    class GetManikinIPs:INotifyPropertyChanged
    {
        /// <summary>
        /// Keyed by the exact received text, with the sender's address as value. Guarded by
        /// listLock, since two receiver threads and GetList all use it.
        /// </summary>
        private Dictionary<string, IPAddress> ComputerList;
        /// <summary>
        /// volatile so the loops on the worker threads see EndListener's write without taking a
        /// lock.
        /// </summary>
        private volatile bool _ShouldStop = false;
        private Thread m_BroadCastListenerThread;
        private Thread m_BroadcastThread;
        private Thread m_MulticastReceiveThread;
        private object listLock;
        
        private UdpClient udpClient;
        private int m_StartDelay;
        
        
        public GetManikinIPs()
        {
            m_StartDelay = 0;
            Initialize();
        }

        public GetManikinIPs(int startDelay)
        {
            m_StartDelay = startDelay;
            Initialize();
        }

        private void Initialize()
        {
            ComputerList = new Dictionary<string, IPAddress>();
            listLock = new object();
            m_BroadCastListenerThread = new Thread(this.BroadCastResponseListener);
            m_BroadCastListenerThread.Start();
            m_BroadcastThread = new Thread(this.BroadCastSender);
            m_BroadcastThread.Start();

            if(ConfigurationManager.AppSettings.Get("MulticastCompatibilityMode") != null && ConfigurationManager.AppSettings.Get("MulticastCompatibilityMode").Equals("true"))
            {
                m_MulticastReceiveThread = new Thread(this.MulticastListener);
                m_MulticastReceiveThread.Start();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged ;
          

        /// <summary>
        /// Runs on the receiver thread that made the change while it still holds listLock, so
        /// handlers must marshal to the UI thread themselves. A handler calling GetList on that
        /// same thread does not block, because lock is re-entrant.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));               
            }
        }


        private void BroadCastSender()
        {
            Thread.Sleep(m_StartDelay);
            string HostName = Dns.GetHostEntry("localhost").HostName;
            
            LinkedList<BroadCaster> BroadCasterList = new LinkedList<BroadCaster>();
            // This call runs before the first send and again after every round. Addresses that
            // appear later get their own broadcaster, and existing broadcasters are kept until
            // shutdown.
            checkforNewNetworks(ref HostName, ref BroadCasterList);

            while (_ShouldStop == false)
            {
                foreach (BroadCaster i in BroadCasterList)
                {
                    i.Send(Encoding.ASCII.GetBytes("ANY_SAPS_UPDATESERVICE?"));
                }
                checkforNewNetworks(ref HostName, ref BroadCasterList);
                Thread.Sleep(2000);
            }

            foreach (BroadCaster i in BroadCasterList)
            {
                i.Close();
            }
        }

        /// <summary>
        /// The candidate port starts at 16000 and rises by one for each listed broadcaster whose
        /// port is above it at that point of the walk. A new broadcaster takes the candidate plus
        /// one through the assignment in its constructor call. So on an empty list the first
        /// broadcaster gets 16001 and the next 16002.
        /// </summary>
        private void checkforNewNetworks(ref string HostName, ref LinkedList<BroadCaster> list)
        {
            int port = 16000;
            foreach (IPAddress ipaddr in Dns.GetHostAddresses(HostName))
            {
                if (AddressFamily.InterNetwork == ipaddr.AddressFamily)
                {
                    bool BroadcasterFound = false;
                    foreach (BroadCaster i in list)
                    {
                        if (i.getPort > port)
                        {
                            port = port + 1;
                        }
                        if (i.getIP.Equals(ipaddr))
                            BroadcasterFound = true;
                    }

                    if (BroadcasterFound == false)
                    {
                        BroadCaster i = new BroadCaster(ipaddr, port = port + 1);
                        list.AddFirst(i);
                    }

                }

            }

            

        }

        private void MulticastListener()
        {
            //get ip adresses
            IPAddress[] MyIpList = Dns.GetHostAddresses(Dns.GetHostEntry("localhost").HostName);
            
            MulticastReceiver multicastReceiver = new MulticastReceiver();
            foreach (IPAddress NICIP in MyIpList)
            {
                if (NICIP.AddressFamily == AddressFamily.InterNetwork)
                {
                    multicastReceiver.JoinMulticastGroup(NICIP);
                }
            }
            while (_ShouldStop == false)
            {
                
                // Receive blocks until a datagram arrives, so _ShouldStop is checked only between
                // messages.
                byte[] receiveBytes = multicastReceiver.Receive();
                string strManikin = Encoding.ASCII.GetString(receiveBytes);

                    lock (listLock)
                    {
                        
                        // Same add and remove rule as the response listener, but the address comes
                        // from the multicast receiver's last sender.
                        if (strManikin.Contains(":REMOVE"))
                        {
                            int end = strManikin.IndexOf(":REMOVE", 0);

                            if (ComputerList.ContainsKey(strManikin.Substring(0, end)))
                            {
                                    ComputerList.Remove(strManikin.Substring(0, end));
                                    NotifyPropertyChanged("ManikinListUpdated");
                        }
                    }
                    else
                    {
                        if (!ComputerList.ContainsKey(strManikin))
                        {
                            
                            ComputerList.Add(strManikin, multicastReceiver.SendersIP);
                            NotifyPropertyChanged("ManikinListUpdated");
                            
                        }
                    }
                }
                Thread.Sleep(100);
            }
            multicastReceiver.DropMulticastGroup();
        }

        private void BroadCastResponseListener()
        {
            udpClient = new UdpClient(Convert.ToInt32(ConfigurationManager.AppSettings.Get("BroadCastResponsePort")));

            string Manikin = null;
            while (_ShouldStop == false)
            {
                IPEndPoint endP = new IPEndPoint(IPAddress.Any, 0);

                //Receive the Answer
                try
                {
                    byte[] receivedBytes = udpClient.Receive(ref endP);
                    Manikin = Encoding.ASCII.GetString(receivedBytes);
                    lock (listLock)
                    {
                        // A message containing ":REMOVE" deletes the entry named by the text
                        // before the first marker. Any other message adds its whole text as a
                        // name. A repeat of a known name is ignored and keeps the address first
                        // seen.
                        if (Manikin.Contains(":REMOVE"))
                        {
                            int end = Manikin.IndexOf(":REMOVE", 0);

                            if (ComputerList.ContainsKey(Manikin.Substring(0, end)))
                            {
                                ComputerList.Remove(Manikin.Substring(0, end));
                                NotifyPropertyChanged("ManikinListUpdated");
                            }
                        }
                        else
                        {
                            if (!ComputerList.ContainsKey(Manikin))
                            {
                                ComputerList.Add(Manikin, endP.Address);
                                NotifyPropertyChanged("ManikinListUpdated");
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // EndListener closes the socket, which makes Receive throw; the flag check
                    // keeps that expected exception from being printed.
                    if (_ShouldStop == false)
                        Console.WriteLine(e.Message);
                    //current implementation relies on the socket being dropped with an exception
                }
                Thread.Sleep(50);
            }
            udpClient.Close();
        }

        /// <summary>
        /// Copies the table under the lock into a list sorted by name, so callers can enumerate it
        /// while the receivers keep changing the table.
        /// </summary>
        public SortedList<string, IPAddress> GetList
        {
            get
            {
                SortedList<string, IPAddress> returnList;

                lock (listLock)
                {
                    returnList = new SortedList<string, IPAddress>(ComputerList);
                }
                return returnList;
            }
        }

        /// <summary>
        /// The flag is set before the socket is closed so the listener treats the resulting
        /// exception as a stop. The broadcast thread ends after its current two-second round.
        /// </summary>
        public void EndListener()
        {
            _ShouldStop = true;
            udpClient.Close();
        }
    }
}

/*
 * Discovers update-service hosts on the network over UDP. One thread repeatedly broadcasts a query
 * from the given local address. An optional second thread listens on a response port, keeps a
 * name-to-address map of hosts that answered, and raises ManikinListUpdated whenever that map
 * changes. Both threads poll the shared _ShouldStop flag. EndListener sets the flag and closes the
 * socket, and GetList returns a sorted snapshot taken under listLock.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;

namespace ObbeNor
{

	class GetManikinIPs : INotifyPropertyChanged
	{
		// list of found addresses and names
		private Dictionary<string, IPAddress> ComputerList;

		// multi thread structure
		volatile bool _ShouldStop;
		private Thread m_BroadCastListenerThread;
		private Thread m_BroadcastThread;
		/// <summary>
		/// Shared across instances and incremented for each sender, so each BroadCastSender binds
		/// its own local port starting at 16000.
		/// </summary>
		static int port = 16000;
		private object listLock;

		UdpClient udpClient;

		IPAddress addressToSearch;
		bool hasListener;

		public GetManikinIPs(IPAddress addressToSearch, bool hasListener)
		{
			this.hasListener = hasListener;
			Log.Info("GetManikinIps: {0}", addressToSearch);

			// set the address to search for
			this.addressToSearch = addressToSearch;

			Initialize();
		}

		private void Initialize()
		{
			// initialize some members that need to be

			ComputerList = new Dictionary<string, IPAddress>();
			listLock = new object();

			// initialize the threads

			if (hasListener)
			{
				m_BroadCastListenerThread = new Thread(BroadCastResponseListener);
				m_BroadCastListenerThread.Start();
			}

			m_BroadcastThread = new Thread(BroadCastSender);
			m_BroadcastThread.Start();
		}

		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(string info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		// broadcast a request any simman only
		private void BroadCastSender()
		{
			BroadCaster broadCast = null;

			// For example, the first sender in the process binds 16000 and the next binds 16001.
			int localPort = port++;

			try
			{
				// create an instance of the Network class  
				broadCast = new BroadCaster(addressToSearch, localPort);

				while (!_ShouldStop)
				{
					Log.Info("Asking whether {0} has an UpdateService", addressToSearch);

					// The query is sent every 500 ms until stop is requested, so hosts that come
					// up later are still asked.
					broadCast.Send(Encoding.ASCII.GetBytes("ANY_SAPS_UPDATESERVICE?"));

					Thread.Sleep(500);
				}
			}
			catch (Exception ex)
			{
				Log.Info(ex, string.Format("BroadCastSender failed to broadcast to {0}:{1}", addressToSearch, localPort));
			}
			finally
			{
				if (broadCast != null)
				{
					broadCast.Close();
				}
			}
		}

		// listen for broadcast replies from the simulator
		private void BroadCastResponseListener()
		{
			try
			{
				// Listens on BroadCastResponsePort, default 6798, on all local addresses.
				udpClient = new UdpClient(Tools.GetAppSettingOrDefault("BroadCastResponsePort", 6798));

				string hostname = null;

				while (!_ShouldStop)
				{

					IPEndPoint listenAddress = new IPEndPoint(IPAddress.Any, 0);

					try
					{
						// Receive blocks until a datagram arrives and fills listenAddress with the
						// sender; it throws once EndListener closes the socket.
						byte[] rcvBroadcastBytes = udpClient.Receive(ref listenAddress);
						hostname = Encoding.ASCII.GetString(rcvBroadcastBytes);
						Log.Info("Got response from '{0}'", hostname);

						lock (listLock)
						{
							// A reply ending in :REMOVE withdraws a host; for example,
							// SIM01:REMOVE removes the key SIM01, while a plain SIM01 adds it with
							// the sender's address.
							if (!hostname.Contains(":REMOVE"))
							{
								// only add new hostnames to the list. This should ignore duplicates
								// this seems like a better move since the broadcast is received multiple times 
								// ( once for each potential network adapter )
								if (!ComputerList.ContainsKey(hostname))
								{
									ComputerList.Add(hostname, listenAddress.Address);
									NotifyPropertyChanged("ManikinListUpdated");
								}
							}
							else
							{
								// need to remove the listed manikin
								int removeLocation = hostname.IndexOf(":REMOVE", 0);

								if (ComputerList.ContainsKey(hostname.Substring(0, removeLocation)))
								{
									ComputerList.Remove(hostname.Substring(0, removeLocation));
									NotifyPropertyChanged("ManikinListUpdated");
								}
							}
						}
					}
					catch (Exception ex)
					{
						// Errors that occur after stop was requested come from the closed socket
						// and are not logged.
						if (!_ShouldStop)
						{
							Log.Info(ex, "BroadCastResponseListener failed");
						}
					}

					Thread.Sleep(50);
				}
				udpClient.Close();
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Error while listening for responses");
			}
		}

		// return a sorted list
		public SortedList<string, IPAddress> GetList
		{
			get
			{
				SortedList<string, IPAddress> cList;

				// get a sorted copy of the list
				lock (listLock)
				{
					// Copying under the lock gives callers a sorted snapshot that the listener
					// thread cannot change afterwards.
					cList = new SortedList<string, IPAddress>(ComputerList);
				}
				return cList;
			}
		}

		public void EndListener()
		{
			_ShouldStop = true;
			// Closing the socket after setting the flag is what releases a listener blocked in
			// Receive.
			Thread.Sleep(100);
			if (udpClient != null)
			{
				udpClient.Close();
			}
		}
	}
}

/*
 * Keeps one lazily created ClientFacade per process that owns named receive jobs and the transport
 * links feeding them. Links are keyed by local address plus server URI. Bytes arriving on a link
 * come back through ProcessReceivedData or ProcessReceivedLinkBoxData, are deserialized, and go to
 * the matching job's Receive. Server alive announcements arrive on a multicast job and a local
 * broadcast job and are time-stamped into a shared list; multicast ones are also re-sent on the
 * local broadcast port. That list is filtered by age and host to build parallel connection lists
 * for a selected manikin. TcpClient supplies the asynchronous TCP link used for non-UDP URIs.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.Mail;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;


namespace NetDataLib
{
	/// <summary>
	/// Each of the three shared lists is guarded by locking the list object itself;
	/// RemoveAllConnections takes the job list lock before the link list lock.
	/// </summary>
	public sealed class ClientFacade
	{
		/// <summary>
		/// Only a job registered under exactly this name, compared case-sensitively, receives
		/// packets converted from SimPacket data.
		/// </summary>
		private const string JobNameLinkBoxChat = "LinkBoxChat";

		//===================================================================================
		// construction/destruction
		private ClientFacade() 
		{ 
			// Assigned first so that any call to sGet made while this constructor is still running
			// returns this instance instead of building a second one.
			sThis = this;
			// With filter 1, ProcessReceivedData only passes packets whose content type value has
			// bit 0 set; packets without contents data are never filtered.
			SetReceiveContentFilter(1);
			mAliveDataList = new List<AliveData>();
			mDataTransmitJobList = new SortedList<string, DataTransmitJob>();
			mTransportationLinkList = new SortedList<string, ITransportation>();

			// Must run after the lists exist and before the request sender connects, because it
			// sets mRequestAliveLinkUri, which is used further down.
			AddServerAliveJob();

			mRequestAliveSender = new UdpSender();
			// Default size, kept when the MaxUdpPacketSize setting is missing or empty; a
			// non-numeric setting makes int.Parse throw out of the constructor and so out of sGet.
			int udpPacketSize = 65507;
			String udpPacketSizeStr = ConfigurationManager.AppSettings["MaxUdpPacketSize"];
			if (udpPacketSizeStr != null && udpPacketSizeStr != "")
			{
				udpPacketSize = int.Parse(udpPacketSizeStr);
			}
			mRequestAliveSender.SetMaxPacketSize(udpPacketSize);
			mRequestAliveSender.Connect(mRequestAliveLinkUri);

			mLocalBroadcastAliveSender = new UdpSender();
			mLocalBroadcastAliveSender.UseLocalBroadcast = true;
			// The sender targets the broadcast address and the receiver job listens on Any, both
			// on the same configured port.
			mLocalBroadcastAliveSender.Connect(new Uri(GetLocalBroadcastUri(true)));
		}

		//===================================================================================
		// public interface

		public string LinkBoxChannelName = "";

		//===================================================================================
		// private section

		private string GetLocalBroadcastUri(bool sender)
		{
			// A value of -1 means the port has not been read yet, so the setting is parsed once
			// and cached. A missing or non-numeric setting falls back to 15007.
			if (mLocalBroadcastPort < 0)
			{
				string localBroadcastPortString = ConfigurationManager.AppSettings["AliveLocalBroadcastPort"];
				if (!int.TryParse(localBroadcastPortString, out mLocalBroadcastPort))
				{
					mLocalBroadcastPort = 15007;
				}
			}
			IPAddress ipAddress = sender ? IPAddress.Broadcast : System.Net.IPAddress.Any;
			return string.Format("udp://{0}:{1}/", ipAddress, mLocalBroadcastPort);
		}

		private void AddLocalBroadcastAliveJob(DataPacketDelegate aDataPacketDelegate)
		{
			string localBroadcastAliveLinkUri = GetLocalBroadcastUri(false);
			IPAddress localAddress = System.Net.IPAddress.Any;
			// The link is created here with multicast off and directed UDP on. AddReceiveJob then
			// finds the same key and reuses this link, so these flags are the ones that take
			// effect.
			AddTransportationLink(localBroadcastAliveLinkUri, localAddress, TripleBool.False, TripleBool.True);
			AddReceiveJob(localBroadcastAliveLinkUri, LocalBroadcastJobName, aDataPacketDelegate, false, localAddress, NetDataLib.FormatterType.XML);
		}

		public void AddServerAliveJob()
		{
			// Multicast announcements go to ProcessAliveData, which stores and re-sends them.
			// Local broadcast ones go to ProcessAliveDataBasic, which only stores them, so re-sent
			// packets are not sent again.
			AddServerAliveJob(new DataPacketDelegate(ProcessAliveData));
			AddLocalBroadcastAliveJob(new DataPacketDelegate(ProcessAliveDataBasic));
		}

		public void AddServerAliveJob(DataPacketDelegate aDataPacketDelegate) 
		{
			System.Collections.Specialized.NameValueCollection appSettings = ConfigurationManager.AppSettings;
			string AliveReceiverUri = appSettings["AliveLinkUri"];
			if (AliveReceiverUri == null || AliveReceiverUri.Length == 0)
			{
				AliveReceiverUri = "udp://224.168.100.9:15000/";
			}
			AliveReceiverUri = HostNameInfo.ReplaceLocalHostSynonymsWith(AliveReceiverUri, System.Net.IPAddress.Any.ToString(), false);
			
			// if no AliveRequestLinkUri, generate one from AliveLinkUri
			string AliveRequestReceiverUri = appSettings["AliveRequestLinkUri"];
			if (AliveRequestReceiverUri == null || AliveRequestReceiverUri.Length == 0)
			{
				Uri aliveUri = new Uri(AliveReceiverUri);
				AliveRequestReceiverUri = aliveUri.Scheme + "://" + aliveUri.Host + ":" + (aliveUri.Port + 1).ToString() + "/";
				mRequestAliveLinkUri = new Uri(AliveRequestReceiverUri);
			}
			else
			{
				AliveRequestReceiverUri = HostNameInfo.ReplaceLocalHostSynonymsWith(AliveRequestReceiverUri, System.Net.IPAddress.Any.ToString(), false);
				mRequestAliveLinkUri = new Uri(AliveRequestReceiverUri);
			}

			AddReceiveJob(AliveReceiverUri, "ALIVE_" + System.Net.IPAddress.Any.ToString(), aDataPacketDelegate, false, System.Net.IPAddress.Any, NetDataLib.FormatterType.XML);
		}

		/// <summary>
		/// Closes and drops every link that lists the multicast alive URI or the local broadcast
		/// URI. The "ALIVE_" and "REALIVE" jobs stay in the job list.
		/// </summary>
		public void RemoveServerAliveJobs()
		{
			string serverUri = System.Configuration.ConfigurationManager.AppSettings["AliveLinkUri"];
			if (serverUri == null || serverUri.Length == 0)
			{
				serverUri = "udp://224.168.100.9:15000/";
			}
			serverUri = HostNameInfo.ReplaceLocalHostSynonymsWith(serverUri, System.Net.IPAddress.Any.ToString(), false);
			string localBroadcastAliveUri = GetLocalBroadcastUri(false);

			lock (mTransportationLinkList)
			{
				for (int i = 0; i < mTransportationLinkList.Values.Count; ++i)
				{
					ITransportation transport = mTransportationLinkList.Values[i];
					for (int j = 0; j < transport.GetUriList().Length; ++j)
					{
						string uri = transport.GetUriList()[j];
						if (uri == serverUri || uri == localBroadcastAliveUri)
						{
							transport.CloseConnection();
							mTransportationLinkList.RemoveAt(i);
							// Steps back so the link that shifted into slot i after RemoveAt is
							// not skipped.
							--i;
							break;
						}
					}
				}
			}
		}

		public DataTransmitJob AddReceiveJob(string aServerUri, string aJobName, DataPacketDelegate aDataPacketDelegate, bool aReceiveAsynchronously,
			NetDataLib.FormatterType formatterType)
		{
			// Falls back to Any when SetLocalAddress was never called, and stores that fallback in
			// the field.
			if (mLocalAddress == null)
			{
				mLocalAddress = IPAddress.Any;
			}
			return AddReceiveJob(aServerUri, aJobName, aDataPacketDelegate, aReceiveAsynchronously, mLocalAddress, formatterType);
		}

		public DataTransmitJob AddReceiveJob(string aServerUri, string aJobName, DataPacketDelegate aDataPacketDelegate, bool aReceiveAsynchronously, IPAddress aLocalAddress, 
			NetDataLib.FormatterType formatterType, bool isLinkBoxJob = false)
		{
			// The job below is registered even when the link could not be connected and this call
			// returns null.
			AddTransportationLink(aServerUri, aLocalAddress
				, TripleBool.NotUsed, TripleBool.NotUsed, isLinkBoxJob);

			DataTransmitJob job = null;
			lock (mDataTransmitJobList)
			{
				// If a job with this name exists it is returned unchanged; the new delegate,
				// formatter and async flag are ignored.
				if (!mDataTransmitJobList.TryGetValue(aJobName, out job))
				{
					job = new DataTransmitJob(aJobName, null, null, aDataPacketDelegate, formatterType, false, -1, aReceiveAsynchronously);
					mDataTransmitJobList.Add(aJobName, job);
				}
			}
			return job;
		}

		public void RemoveAllConnections()
		{
			lock (mDataTransmitJobList)
			{
				lock (mTransportationLinkList)
				{
					foreach (KeyValuePair<string, ITransportation> connection in mTransportationLinkList)
					{
						try
						{
							// A failing close is reported and the loop goes on, so every link is
							// attempted before both lists are cleared.
							connection.Value.CloseConnection();
						}
						catch (Exception ex)
						{
							ClientWarningManager.get().reportException(ex);
						}
					}
					mTransportationLinkList.Clear();
					mDataTransmitJobList.Clear();
				}
			}			
		}

		/// <summary>
		/// Returns -1 if no job has this name, otherwise removes it and returns 0; the transport
		/// links are left open.
		/// </summary>
		public int DeleteFromReceiveJob(string aJobName)
		{
			lock (mDataTransmitJobList)
			{
				DataTransmitJob job = null;
				if (!mDataTransmitJobList.TryGetValue(aJobName, out job))
				{
					return -1;
				}
				mDataTransmitJobList.Remove(aJobName);
			}
			return 0;
		}

		public DataTransmitJob GetJob(string aJobName)
		{
			DataTransmitJob job;
			// Reads without taking the job list lock; an unknown name gives null.
			if (!mDataTransmitJobList.TryGetValue(aJobName, out job))
			{
				return null;
			}
			return job;
		}

		public ITransportation AddTransportationLink(string aServerUri) 
		{
			if (mLocalAddress == null)
			{
				mLocalAddress = IPAddress.Any;
			}
			return AddTransportationLink(aServerUri, mLocalAddress);
		}

		public ITransportation AddTransportationLink(string aServerUri, IPAddress aLocalAddress)
		{		
			return AddTransportationLink(aServerUri, aLocalAddress
				, TripleBool.NotUsed, TripleBool.NotUsed);
		}

		public ITransportation AddTransportationLink(string aServerUri, IPAddress aLocalAddress
			, TripleBool useMulticastUDP, TripleBool useDirectedUDP, bool useRawUDPRetrieval = false) 
		{
			// A null URI or null local address gives null without touching the link list.
			if (aServerUri == null || 0 > aServerUri.Length || aLocalAddress == null)
			{
				return null;
			}
			ITransportation link = null;
			lock (mTransportationLinkList)
			{
				aServerUri = HostNameInfo.ReplaceLocalHostSynonymsWith(aServerUri, IPAddress.Loopback.ToString(), false);
				string key = aLocalAddress.ToString() + "<->" + aServerUri.ToString();
				if (mTransportationLinkList.TryGetValue(key, out link))
				{
					return link;
				}

				int ret = 0;
				Uri uri = new Uri(aServerUri);
				// The scheme is compared case-insensitively with "UDP"; every other scheme, such
				// as net.tcp, gets a TcpClient.
				if (uri.Scheme.ToString().ToUpper().CompareTo(System.Net.Sockets.ProtocolType.Udp.ToString().ToUpper()) == 0)
				{
					UdpReceiver udpLink;
					// Raw retrieval hands received bytes to ProcessReceivedLinkBoxData, which
					// parses them as SimPacket instead of DataPacket.
					if (useRawUDPRetrieval)
					{
						udpLink = new UdpReceiver(new ByteArrayFromDelegate(ProcessReceivedLinkBoxData));
						udpLink.UseRawUDPRetrieval = true;
					}
					else
					{
						udpLink = new UdpReceiver(new ByteArrayFromDelegate(ProcessReceivedData));
					}

					link = udpLink;	
					ret = udpLink.Connect(uri, aLocalAddress);
				}
				else
				{					
					link = new TcpClient(new ByteArrayFromDelegate(ProcessReceivedData));
					ret = link.Connect(uri, aLocalAddress);
				}
				// A nonzero Connect result leaves the link unstored, so a later call with the same
				// key tries again. TcpClient returns 0 once the connect has started, so its link
				// is stored before the connection is known to succeed.
				if (ret != 0)
				{
					return null;
				}
				mTransportationLinkList.Add(key, link);
			}
			return link;
		}

		/// <summary>
		/// Sums the per-job receive frequencies under the job list lock.
		/// </summary>
		public double GetActualReceiveFrequency() 
		{
			double receiveFreq = 0;
			lock (mDataTransmitJobList)
			{
				foreach (KeyValuePair<string, DataTransmitJob> dataTransmitJobEntry in mDataTransmitJobList)
				{
					receiveFreq += dataTransmitJobEntry.Value.GetActualReceiveFrequency();
				}
			}
			return receiveFreq;
		}

		public int GetNumberOfReceiveJobs()
		{
			return mDataTransmitJobList.Count;
		}

		public List<string> GetServerAliveNamesNoOlderThan(double maxTime)
		{
			List<string> names = new List<string>();
			lock (mAliveDataList)
			{
				foreach (AliveData ad in mAliveDataList)
				{
					// Age is measured in ticks and maxTime in milliseconds; maxTime 5000 allows
					// 5000 × 10,000 = 50,000,000 ticks. A sender appears once per stored
					// announcement, so names can repeat.
					if (DateTime.Now.Ticks - ad.mTime < maxTime * TimeSpan.TicksPerMillisecond)
					{
						names.Add(ad.mSender);
					}
				}
			}
			return names;
		}

		public List<AliveData> GetServerAliveDataNoOlderThan(double maxTime)
		{
			SortedList<string, AliveData> senders = new SortedList<string, AliveData>();
			List<AliveData> aliveData = new List<AliveData>();
			lock (mAliveDataList)
			{
				foreach (AliveData ad in mAliveDataList)
				{
					if (DateTime.Now.Ticks - ad.mTime < maxTime * TimeSpan.TicksPerMillisecond)
					{
						// Keeps only the first entry found per sender. The list is appended in
						// arrival order, so this is the earliest announcement still inside the
						// window.
						if (!senders.ContainsKey(ad.mSender))
						{
							senders[ad.mSender] = ad;
							aliveData.Add(ad);
						}
					}
				}
			}
			return aliveData;
		}

		public List<AliveData> GetServerAliveDataNoOlderThan(double maxTime, string hostName)
		{
			List<AliveData> aliveData = new List<AliveData>();
			lock (mAliveDataList)
			{
				foreach (AliveData ad in mAliveDataList)
				{
					if (DateTime.Now.Ticks - ad.mTime < maxTime * TimeSpan.TicksPerMillisecond)
					{
						// A null host name returns every recent entry. Otherwise the lowercased
						// name is matched as a substring of the sender or the IP, so an empty name
						// also matches all.
						if (hostName == null || ad.mSender.Contains(hostName.ToLower())
							|| ad.mIP.Contains(hostName.ToLower()))
						{
							aliveData.Add(ad);
						}
					}
				}
			}
			return aliveData;
		}

		public void RemoveServerAliveDataForServer(string serverName)
		{
			lock (mAliveDataList)
			{
				for (int i = 0; i < mAliveDataList.Count; ++i)
				{
					// Exact, case-sensitive sender match; the index is stepped back after each
					// removal so adjacent entries are all checked.
					if (mAliveDataList[i].mSender == serverName)
					{
						mAliveDataList.RemoveAt(i);
						--i;
					}
				}
			}
		}

		public List<AliveData> GetServerAliveInfo()
		{
			// Returns the shared list itself, which the alive handlers change under
			// lock(mAliveDataList).
			return mAliveDataList;
		}

		public AliveData GetServerAliveInfoByNameOrIp(string aServerNameOrIp)
		{
			// Local host synonyms are replaced with this machine's alive-data name. Then the first
			// entry whose sender contains the lowercased value, or whose RPC URI contains it
			// case-sensitively, is returned.
			aServerNameOrIp = HostNameInfo.ReplaceLocalHostSynonymsWith(aServerNameOrIp,
			  HostNameInfo.GetBonjourAndAliveDataName(), true);

			lock (mAliveDataList)
			{
				foreach (AliveData it in mAliveDataList)
				{
					if (it.mSender.Contains(aServerNameOrIp.ToLower()))
					{
						return it;
					}
					if (it.mRPC.Contains(aServerNameOrIp))
					{
						return it;
					}
				}
			}
			return null;
		}

		//---------------------------------------
		// singleton connstruction access.
		public static ClientFacade sGet()
		{
			// Creation is not locked; the instance is built on the first call.
			if (sThis == null)
			{
				sThis = new ClientFacade();
			}
			return sThis;
		}
		//===================================================================================

		private long ProcessAliveDataBasic(DataPacket aPacket)
		{
			AliveData ad = DataSerialization.DeserializeAliveData(aPacket);
			// The sender IP was set on the packet by ProcessReceivedPacket before the job's
			// Receive ran.
			ad.mIP = aPacket.mSenderIp;

			lock (mAliveDataList)
			{
				// remove old received results
				for (int i = 0; i < mAliveDataList.Count; ++i)
				{
					AliveData data = mAliveDataList[i];
					// Entries older than mServerAliveObsolescence (5000 ms) are purged only when a
					// new announcement arrives. The query methods therefore filter by age
					// themselves.
					if (DateTime.Now.Ticks - data.mTime > mServerAliveObsolescence * TimeSpan.TicksPerMillisecond)
					{
						mAliveDataList.RemoveAt(i);
						--i;
					}
				}
				// Stamped with the local arrival time, not any time carried in the packet.
				ad.mTime = DateTime.Now.Ticks;
				mAliveDataList.Add(ad);
			}
			return 0;
		}

		private long ProcessAliveData(DataPacket aPacket)
		{
			ProcessAliveDataBasic(aPacket);

			if (aPacket != null && aPacket.mJobData != null)
			{
				// Renamed so receivers on the local broadcast port route it to their "REALIVE"
				// job, and ProcessReceivedPacket keeps the sender IP the packet already carries.
				aPacket.mJobData.mName = LocalBroadcastJobName;
			}

			if (mLocalBroadcastAliveSender != null)
			{
				mLocalBroadcastAliveSender.SendDataPacket(aPacket);
			}
			return 0;
		}

		

		public void ProcessBufferedData(string aJobName)
		{
			DataTransmitJob job = null;
			lock (mDataTransmitJobList)
			{
				// The job is looked up under the lock, but buffered processing runs outside it.
				mDataTransmitJobList.TryGetValue(aJobName, out job);
			}
			if (job != null)
			{
				job.ProcessBufferedData();
			}
		}

		public void ProcessReceivedData(byte[] aData, System.Net.EndPoint aLocalEndPoint, System.Net.EndPoint aRemoteEndPoint)
		{
			DataPacket aPacket = DataSerialization.DeserializePacket(aData);
			if (aPacket == null)
			{
				return;
			}

			// Drops packets whose content type shares no bit with the filter, e.g. filter 1 and
			// type 2 give 1 & 2 = 0.
			if (aPacket.mContentsData != null && (mReceiveContentFilter & (uint)aPacket.mContentsData.mType) == 0)
			{
				return ;
			}

			ProcessReceivedPacket(aPacket, aLocalEndPoint, aRemoteEndPoint);
		}

		public void ProcessReceivedLinkBoxData(byte[] aData, System.Net.EndPoint aLocalEndPoint, System.Net.EndPoint aRemoteEndPoint)
		{
			SimPacket aPacket;
			if (SimPacket.TryDeserialize(aData, out aPacket))
			{
				ProcessReceivedPacket(aPacket, aLocalEndPoint, aRemoteEndPoint);
			}
		}

		private const string LocalBroadcastJobName = "REALIVE";

		public void ProcessReceivedPacket(DataPacket aPacket, EndPoint aLocalEndPoint, EndPoint aRemoteEndPoint)
		{			
			DataTransmitJob job = null;
			string senderIp = "";
			if (aRemoteEndPoint != null && aPacket.mJobData.mName != LocalBroadcastJobName)
			{
				senderIp = aRemoteEndPoint.ToString();
				if (senderIp.IndexOf(":") > 0)
				{
					senderIp = senderIp.Substring(0, senderIp.IndexOf(":"));
				}
				aPacket.mSenderIp = senderIp;
			}
			
			lock (mDataTransmitJobList)
			{
				foreach (KeyValuePair<string, DataTransmitJob> dataTransmitJobEntry in mDataTransmitJobList)
				{
					try
					{
						if (aPacket.mJobData.mName.StartsWith("ALIVE"))
						{
							if (dataTransmitJobEntry.Key.StartsWith("ALIVE"))
							{
								string localIp = aLocalEndPoint.ToString();
								if (localIp.IndexOf(":") > 0)
								{
									localIp = localIp.Substring(0, localIp.IndexOf(":"));
								}
								aPacket.mReceiverIp = localIp;
								aPacket.mJobData.mName += "_" + senderIp;
								job = dataTransmitJobEntry.Value;
								break;
							}
						}
						else
						{
							// compare case insensitive
							if (dataTransmitJobEntry.Key.ToLower() == aPacket.mJobData.mName.ToLower())
							{
								job = dataTransmitJobEntry.Value;
								break;
							}
						}
					}
					catch (Exception ex)
					{
						ClientWarningManager.get().reportException(ex);
					}
				}
			}

			if (job != null)
			{
				// Receive runs after the lock is released, so a job handler can call back into the
				// job list without holding it.
				job.Receive(aPacket);
			}
		}

		/// <summary>
		/// A SimPacket is turned into a DataPacket for the "LinkBoxChat" job. Its payload becomes
		/// Base64 text addressed to LinkBoxChannelName with the OPUS formatter.
		/// </summary>
		public void ProcessReceivedPacket(SimPacket aPacket, EndPoint aLocalEndPoint, EndPoint aRemoteEndPoint)
		{
			DataTransmitJob job = null;
			lock (mDataTransmitJobList)
			{
				foreach (KeyValuePair<string, DataTransmitJob> dataTransmitJobEntry in mDataTransmitJobList)
				{
					try
					{
						
						if (dataTransmitJobEntry.Key == JobNameLinkBoxChat)
						{
							job = dataTransmitJobEntry.Value;
							break;
						}
					}
					catch (Exception ex)
					{
						ClientWarningManager.get().reportException(ex);
					}
				}
			}

			if (job != null)
			{
				DataPacket newPacket = new DataPacket();
				newPacket.mSenderId = "LinkBoxG2";
				// The cast requires the remote endpoint to be an IPEndPoint.
				newPacket.mSenderIp = ((IPEndPoint)aRemoteEndPoint).Address.ToString();
				newPacket.mContentsData = new ContentsData();
				// The packet number is cast to int, so values above int.MaxValue wrap.
				newPacket.mContentsData.mSequenceNumber = (int) aPacket.PacketNumber;
				newPacket.mContentsData.mReceivers = new string[]{this.LinkBoxChannelName};
				newPacket.mContentsData.mFormatterType = NetDataLib.FormatterType.OPUS;
				if (aPacket.mData != null)
				{
					newPacket.mContentsData.mData = System.Convert.ToBase64String(aPacket.mData);
				}
				else
				{
					newPacket.mContentsData.mData = null;
				}

				newPacket.mJobData = new JobData();
				newPacket.mJobData.mTimeOfLastSend = 0;
				newPacket.mJobData.mSendCounter = 0;
				newPacket.mJobData.mName = "Linkbox Channel Job";

				job.Receive(newPacket);
			}
		}

		public void SetLocalAddress(IPAddress aIpAddress)
		{
			mLocalAddress = aIpAddress;
		}

		/// <summary>
		/// Bit mask checked in ProcessReceivedData against each packet's content type.
		/// </summary>
		public void SetReceiveContentFilter(uint aReceiveContentFilter) 
		{
			mReceiveContentFilter = aReceiveContentFilter;
		}

		public void RequestAliveData()
		{
			// Re-registers the alive jobs first; existing jobs and connected links are reused, and
			// links whose earlier connect failed are tried again.
			AddServerAliveJob();
			mRequestAliveSender.ReCreateMultiSockets(); 
			// The same request bytes are sent twice, through SendMessage and through
			// SendLegacyMessage.
			mRequestAliveSender.SendMessage(mRequestAliveMsg);
            mRequestAliveSender.SendLegacyMessage(mRequestAliveMsg);
		}

		/// <summary>
		/// Rebuilds three index-parallel lists: display strings (returned), RPC URIs
		/// (connectionUriList) and data URIs (connectionDataUriList), all read back by index.
		/// </summary>
		public List<string> updateManikinConnectionList(string selectedManikin, IPAddress localIP)
		{
			List<string> connectionStrings = new List<string>();
			connectionUriList.Clear();
			lock (connectionDataUriList) connectionDataUriList.Clear();


			List<string> allTargetsList = new List<string>();
			List<string> UriList = new List<string>();

			List<AliveData> aliveDataList = GetServerAliveDataNoOlderThan(mServerAliveObsolescence, selectedManikin);
			// When nothing recent matches a non-empty selection, an alive request is sent and the
			// calling thread blocks 500 ms before looking again.
			if (aliveDataList.Count == 0 && selectedManikin != "")
			{
				// query for an existing manikin
				ClientFacade.sGet().RequestAliveData();
				System.Threading.Thread.Sleep(500);
				aliveDataList = GetServerAliveDataNoOlderThan(mServerAliveObsolescence, selectedManikin);
			}

			// Selecting this machine's own name puts a loopback service entry at index 0.
			if (selectedManikin.Equals(HostNameInfo.GetBonjourAndAliveDataName(), StringComparison.InvariantCultureIgnoreCase))
			{
				string loopbackConnectionURI = "net.tcp://127.0.0.1:15021/SapsServices/ManikinService/Binary";
				AliveData temp_ad = new AliveData();
				temp_ad.mRPC = loopbackConnectionURI;
				temp_ad.mIP = "127.0.0.1";
				aliveDataList.Insert(0, temp_ad);
			}


			foreach (AliveData aliveData in aliveDataList)
			{
				if (aliveData.mIP.Equals("127.0.0.255"))
				{
					// convert 127.0.0.255 to 127.0.0.1
					aliveData.mIP = "127.0.0.1";
				}
				string rpc = aliveData.mRPC.Replace(IPAddress.Any.ToString(), aliveData.mIP);
				if (!UriList.Contains(rpc))
				{
					UriList.Add(rpc);
					if (!allTargetsList.Contains(rpc))
					{
						allTargetsList.Add(rpc);
					}
				}
				if (aliveData != null)
				{
					if (aliveData.mLink != null)
					{
						foreach (string link in aliveData.mLink)
						{
							if (link != null && link != "")
							{
								string res = link.Replace(IPAddress.Any.ToString(), aliveData.mIP);
								if (!allTargetsList.Contains(res))
								{
									allTargetsList.Add(res);
								}
							}
						}
					}
				}
				if (localIP == null)
				{
					localIP = IPAddress.Any;
				}
			}

			foreach (string UriAddress in UriList)
			{
				// Only RPC URIs containing "sapsservices", ignoring case, produce entries.
				if (UriAddress != null && UriAddress.ToLower().Contains("sapsservices"))
				{
					// extract the host name
					string address = UriAddress;
					if (address.IndexOf(":/") > 0)
					{
						address = address.Substring(address.IndexOf(":/") + 3);
					}
					if (address.IndexOf(":") > 0)
					{
						address = address.Substring(0, address.IndexOf(":"));
					}

					foreach (string comparelink in allTargetsList)
					{

						// extract the host name from the link
						string link = comparelink;
						if (link.IndexOf(":/") > 0)
						{
							link = link.Substring(link.IndexOf(":/") + 3);
						}
						if (link.IndexOf(":") > 0)
						{
							link = link.Substring(0, link.IndexOf(":"));
						}

						// UDP targets are paired with every service URI; other targets only when
						// their host equals the service host.
						if (comparelink.StartsWith("udp") || address == link)
						{
							string linkstrind = "";
							if (UriAddress.Equals(comparelink))
							{
								linkstrind += "[WCF] ";
							}
							else if (comparelink.ToLower().Contains("udp"))
							{
								linkstrind += "[UDP] ";
							}
							else if (comparelink.ToLower().Contains("tcp"))
							{
								linkstrind += "[TCP] ";
							}
							else
							{
								continue;
							}

							linkstrind = linkstrind + " " + UriAddress;
							lock (connectionDataUriList)
							{
								if (linkstrind.ToLower().Contains("wcf"))
								{
									if (!UriAddress.Equals(comparelink))
									{
										continue;
									}
									// A "[WCF]" row, where the target is the RPC URI itself,
									// stores an empty data URI. Other rows store the target and
									// read "[UDP]  uri / target".
									connectionDataUriList.Add("");
								}
								else
								{
									linkstrind = linkstrind + " / " + comparelink;
									connectionDataUriList.Add(comparelink);
								}

							}
							connectionStrings.Add(linkstrind);
							connectionUriList.Add(UriAddress);
						}
					}
				}
			}

			return connectionStrings;
		}

		public int getNumConnectionEntries()
		{
			return connectionUriList.Count;
		}

		public string getConnectionUri(int index)
		{
			// Indexes follow the last updateManikinConnectionList call; an index at or beyond
			// getNumConnectionEntries throws.
			return connectionUriList[index];
		}

		public string getConnectionDataUri(int index)
		{
			lock (connectionDataUriList)
			{
				return connectionDataUriList[index];
			}

		}

		//changed to match specific protocol string
		public string getConnectionDataUri(string aProtocolType)
		{
			lock (connectionDataUriList)
			{
				// Returns the first data URI containing the protocol text, ignoring case; the
				// empty strings of "[WCF]" rows never match a non-empty protocol.
				foreach (string uri in connectionDataUriList)
				{
					if (uri.ToUpper().Contains(aProtocolType.ToUpper()))
					{
						return uri;
					}
				}
			}
			return null;
		}

		public int getConnectionPing(int index)
		{
			return connectionDataPing[index];
		}

		public List<System.Net.NetworkInformation.NetworkInterface> getAvailableLocalNetworks()
		{
			System.Net.NetworkInformation.NetworkInterface[] interfaces
				= System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

			List<System.Net.NetworkInformation.NetworkInterface> localInterfaces
				= new List<System.Net.NetworkInformation.NetworkInterface>();
			foreach (System.Net.NetworkInformation.NetworkInterface ni in interfaces)
			{
				// Keeps only interfaces whose status is Up, whatever their type.
				if (ni.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
				{
					localInterfaces.Add(ni);
				}
			}
			return localInterfaces;
		}

		public string getAvailableLocalIPAsString()
		{
			string ipstring = "";
			List<System.Net.NetworkInformation.NetworkInterface> localInterfaces
				= getAvailableLocalNetworks();
			foreach (System.Net.NetworkInformation.NetworkInterface local in localInterfaces)
			{
				foreach (System.Net.NetworkInformation.UnicastIPAddressInformation ip in local.GetIPProperties().UnicastAddresses)
				{
					if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
					{
						ipstring += ip.Address + ";";
					}
				}
			}
			return ipstring;
		}

		public List<IPAddress> getAvailableLocalIPFromString(string s)
		{
			List<IPAddress> ipaddrs = new List<IPAddress>();
			string[] ips = s.Split(';');
			foreach (string ip in ips)
			{
				try
				{
					// Empty pieces, such as the one after the trailing ';', are skipped;
					// unparsable pieces are reported and skipped.
					if (ip != "")
					{
						IPAddress ipaddr = System.Net.IPAddress.Parse(ip);
						ipaddrs.Add(ipaddr);
					}
				}
				catch (Exception ex)
				{
					ClientWarningManager.get().reportException(ex);
				}
			}
			return ipaddrs;
		}

		public int getBestTarget(string hostManikin, IPAddress localAddress)
		{
			// Refreshes the connection lists, then picks the last entry whose RPC URI contains
			// 127.0.0.1. The result stays 0 when none does, even if the list is empty.
			updateManikinConnectionList(hostManikin, localAddress);
			// UDP loopback is always best
			int bestTargetIndex = 0;
			for (int i = 0; i < getNumConnectionEntries(); i++)
			{
				if (connectionUriList[i].Contains("127.0.0.1"))
				{
					bestTargetIndex = i;
				}
			}

			return bestTargetIndex;
		}

		public double getWanStrength(string InstanceName)
		{
			try
			{
				// Backslashes and single quotes are escaped because the name is placed inside a
				// quoted WQL string.
				string escapedInstanceName = (InstanceName ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
				System.Management.ManagementScope scope = new System.Management.ManagementScope(@"root\wmi");
				System.Management.ObjectQuery objectQuery = new System.Management.ObjectQuery(
					"SELECT * FROM MSNdis_80211_ReceivedSignalStrength Where active=true And InstanceName='" + escapedInstanceName + "'");
				System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, objectQuery);
				foreach (System.Management.ManagementObject queryObj in searcher.Get())
				{
					// Returns the first matching adapter's value. It gives 0 when no active
					// adapter matches and -100 when any step throws.
					return double.Parse(queryObj["Ndis80211ReceivedSignalStrength"].ToString());
				}
				return 0;
			}
			catch (Exception ex)
			{
				return -100;
			}
		}

		public string getSignalStrengthDescription(double strength)
		{
			// Double.Equals treats NaN as equal to NaN, so this check catches NaN where == would
			// not.
			if (strength.Equals(double.NaN))
			{
				return "Unknown connection strength";
			}

			// Each band is open below, e.g. -65 fails > -60 and passes > -70, giving "Ok
			// connection"; the -100 error value gives "Very bad connection".
			if (strength > -50)
			{
				return "Very good connection";
			}
			if (strength > -60)
			{
				return "Good connection";
			}
			if (strength > -70)
			{
				return "Ok connection";
			}
			if (strength > -80)
			{
				return "Bad connection";
			}

			return "Very bad connection";



		}
		//===================================================================================
		// private section

		private byte[] mRequestAliveMsg = new byte[] { 0, 0, 0x26 };

		private static ClientFacade sThis;

		uint mReceiveContentFilter;

		List<string> connectionUriList = new List<string>();
		List<string> connectionDataUriList = new List<string>();
		List<int> connectionDataPing = new List<int>();

		int mLocalBroadcastPort = -1;
		UdpSender mRequestAliveSender;
		Uri mRequestAliveLinkUri;
		UdpSender mLocalBroadcastAliveSender;

		/// <summary>
		/// Milliseconds; used both as the purge age for stored alive data and as the query window
		/// in updateManikinConnectionList.
		/// </summary>
		public const int mServerAliveObsolescence = 5000;
		IPAddress mLocalAddress;
		List<AliveData> mAliveDataList;
		SortedList<string, DataTransmitJob> mDataTransmitJobList;
		SortedList<string, ITransportation> mTransportationLinkList;
	}

	/// <summary>
	/// Internet Control Message Protocol (ICMP) datagram.
	/// </summary>
	public class IcmpPacket
	{
		/// <summary>
		/// ICMP type value.
		/// </summary>
		public byte Type;

		/// <summary>
		/// ICMP subcode value.
		/// </summary>
		public byte SubCode;

		/// <summary>
		/// Evaluated check sum for ICMP packet.
		/// </summary>
		public ushort CheckSum;

		/// <summary>
		/// Application specific identifier.
		/// </summary>
		public ushort Identifier;

		/// <summary>
		/// Application specific sequence number.
		/// </summary>
		public ushort SequenceNumber;

		/// <summary>
		/// ICMP payload data.
		/// </summary>
		public byte[] Data;
	}

	/// <summary>
	/// Connects asynchronously. OnConnect later creates the receiver and marks the link ready, and
	/// until then SendMessage refuses to send.
	/// </summary>
	public class TcpClient : TcpTransportation
	{

		private SocketReceiver mSocketReceiver;

		public TcpClient(ByteArrayFromDelegate aByteArrayFromDelegate) : base(aByteArrayFromDelegate) { }

		public override void OnConnect(IAsyncResult aAsyncResult)
		{
			Socket socket = (Socket)aAsyncResult.AsyncState;

			try
			{
				if (socket.Connected)
				{
					// mSocket is the same socket passed as the BeginConnect state, so the receiver
					// reads from the connected socket.
					mSocketReceiver = new SocketReceiver(mSocket, this, true);
					mIsReadyToReceive = true;
					mIsReadyToSend = true;
				}
				else
				{
					ClientWarningManager.get().reportTrace("Unable to connect to remote server");
				}
			}
			catch (Exception ex)
			{
				ClientWarningManager.get().reportException(ex, 
				  "Unexpected error during connect to server!: " + ex.Message);
			}

		}

		public override int Connect(Uri aUri)
		{
			return Connect(aUri, new IPAddress(0));
		}

		public override int Connect(Uri aUri, IPAddress aLocalEndpoint)
		{
			try
			{
				if (mLinkData == null)
				{
					mLinkData = new LinkData();
				}
				mLinkData.mName = HostNameInfo.GetBonjourAndAliveDataName().ToLower() + " " + aUri.ToString();
				mLinkData.mUriList = new string[1];
				mLinkData.mUriList[0] = aUri.ToString();
				if (mSocket == null)
				{
					mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				}
				CloseSocket();
				// IPAddress.Parse needs a literal IPv4 address; a host name throws, which is
				// reported and gives -1.
				IPEndPoint targetAddress = new IPEndPoint(System.Net.IPAddress.Parse(
                                                            aUri.Host), aUri.Port);
				IPEndPoint localAddress = new IPEndPoint(aLocalEndpoint, 0);
          mSocket.Blocking = false;
          
				AsyncCallback connectCallback = new AsyncCallback(OnConnect);

				// Port 0 lets the system choose the local port on the given address.
				mSocket.Bind(localAddress);
				mSocket.BeginConnect(targetAddress, connectCallback, mSocket);

				ClientWarningManager.get().reportTrace("TCP attempting to connect to: " + aUri.ToString());

				// 0 only means the connect was started; success or failure is known in OnConnect.
				return 0;
			}
			catch (Exception ex)
			{
			    ClientWarningManager.get().reportException(ex, "Client connect failed!: " + ex.Message);
			}
			return -1;
		}

		public override long SendMessage(byte[] aBuffer)
		{
			long ret = 0;
			if (!IsReadyToSend())
			{
				ClientWarningManager.get().reportError("TCP connection not ready");
				// Not ready yet or never connected: an error is reported and 0 is returned.
				return ret;
			}

			try
			{
				// Data is framed by SocketReceiver before sending, so the receiving side can split
				// the byte stream back into messages.
				byte[] sendBuffer = SocketReceiver.BuildPacketFrameFromData(aBuffer);
				if (mSocket.Connected)
				{
				  ret = mSocket.Send(sendBuffer, sendBuffer.Length, SocketFlags.None);
				}
			}
			catch (Exception ex)
			{
				ClientWarningManager.get().reportException(ex, "TCP send message to server failed: " + ex.Message);
                try
                {
                    // After a failed send the socket is shut down and closed; the return value
                    // stays 0.
                    mSocket.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                {
                }
                mSocket.Close();
			}
			return ret;
		}
	}

}

/*
 * Keeps one process-wide set of outgoing data links and named transmit jobs, and publishes an
 * alive payload that describes the advertised links, RPC endpoints and session state. The
 * constructor reads app settings, starts a background send thread and builds the links through
 * ConfigureLinksOnNetworkChanges. On each pass the thread sends every job while holding the
 * job-list lock and then the link-list lock, and sleeps for the shortest interval a job reports.
 * It also rebuilds the alive payload when AliveDataStorage changes and rescans network interfaces
 * roughly every mServerAliveObsolescence milliseconds. Incoming packets reach ProcessReceivedData,
 * which answers alive requests by sending the alive job to the requester or hands the packet to
 * the job with the matching name.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Net;
using System.IO;
using System.Configuration;
using System.Collections.Specialized;
using System.Net.Sockets;
using System.ServiceModel.Description;
using System.Diagnostics;
using System.Collections;
using System.Reflection;
using System.Net.NetworkInformation;
using NetCommonLib;

namespace NetDataLib
{
    /// <summary>
    /// Only one instance is meant to exist: the constructor is private, stores itself in sThis, and
    /// sGet creates it lazily on first use.
    /// </summary>
    public sealed class ServerFacade
    {
        /// <summary>
        /// Receives the requester's IP with any port text cut off, and returns the result of the
        /// alive job's Send, or -1 when the facade is not ready.
        /// </summary>
        public delegate long AliveRequestDelegate(string remoteIp);
        /// <summary>
        /// Set at the end of the constructor to ProcessRequestAliveReceived; ProcessReceivedData
        /// skips the call while this is null, so requests that arrive during construction are
        /// ignored.
        /// </summary>
        public AliveRequestDelegate RequestForAliveReceivedDataDelegate = null;

        /// <summary>
        /// Assigned at the very start of the constructor, so sGet already returns this instance to
        /// calls made on the same thread while construction is still running.
        /// </summary>
        private static ServerFacade sThis = null;

        /// <summary>
        /// Milliseconds of summed sleep time after which the send thread rescans interfaces; with
        /// 200 ms sleeps the counter first exceeds 5000 after 26 passes (26 × 200 = 5200).
        /// </summary>
        public const int mServerAliveObsolescence = 5000;
        private Uri mAliveLinkUri      = null;
        /// <summary>
        /// Where alive requests are listened for; when unset it uses the alive link's scheme and
        /// host with the port plus one, e.g. alive port 15000 gives request port 15001.
        /// </summary>
        private Uri mRequestAliveLinkUri = null;
        /// <summary>
        /// Upper bound in ms for one sleep of the send thread; a job that reports a shorter
        /// positive interval shortens only that pass.
        /// </summary>
        private int mSendOnChangeInterval = 200;

        /// <summary>
        /// Created lazily by PrepareServerAliveLink; ConfigureLinksOnNetworkChanges closes it and
        /// sets it to null when addresses change, so the next prepare binds it again.
        /// </summary>
        private UdpReceiver mUDPAliveRequestReceiver = null;

        /// <summary>
        /// Rebuilt by every PrepareServerAliveLink call against the link for that call's URI. It is
        /// not placed in mDataTransmitJobList, so the send thread does not send it; sends happen in
        /// UpdateAliveData and ProcessRequestAliveReceived.
        /// </summary>
        private DataTransmitJob mServerAliveJob = null;
        private Thread mSendServerDataThread = null;
        /// <summary>
        /// Created once, by the first prepare that finds a usable link; later prepares only
        /// overwrite its fields.
        /// </summary>
        private AliveData mAliveData = null;
        /// <summary>
        /// Filled from DoNotUseIp1, DoNotUseIp2, and so on. GetUnicastIPAddresses matches these
        /// entries exactly, while service-host endpoints are matched by substring.
        /// </summary>
        private List<string> mDoNotUseIpList = null;
        /// <summary>
        /// Deduplicated concrete RPC URIs, cleared and refilled from the service host endpoints on
        /// each link rebuild.
        /// </summary>
        private List<Uri> mRpcServerUriList = null;      // array of entries of type Uri

        /// <summary>
        /// Keyed by job name, and the same key is matched against the job name in received packets.
        /// When both locks are needed, lock this list before mTransportationLinkList, as the send
        /// thread does.
        /// </summary>
        private SortedList<string, DataTransmitJob> mDataTransmitJobList = null;
        private SortedList<string, ITransportation> mTransportationLinkList = null;

        private String mApplicationVersion;

        /// <summary>
        /// The lists must exist before the thread starts because it locks them at once, and the
        /// ignore list must be filled before the first interface scan uses it.
        /// </summary>
        private ServerFacade()
        {
            sThis = this;

            NameValueCollection lAppSettings = ConfigurationManager.AppSettings;
            // Int32.Parse throws on a non-numeric value, and the exception propagates out of the
            // constructor and sGet.
            string lTemp = lAppSettings["SendOnChangeInterval"];
            if (null != lTemp && 0 < lTemp.Length)
            {
                mSendOnChangeInterval = Int32.Parse(lTemp);
            }

            lTemp = lAppSettings["AliveLinkUri"];
            if (null == lTemp || 0 == lTemp.Length)
            {
                lTemp = "udp://224.168.100.9:15000/";
            }

            if (File.Exists("ver.txt"))
            {
                mApplicationVersion = File.ReadAllText("ver.txt");
            }
            else
            {
                mApplicationVersion = "0.0.0.0";
            }

            lTemp = HostNameInfo.ReplaceLocalHostSynonymsWith(lTemp, IPAddress.Any.ToString());
            mAliveLinkUri = new Uri(lTemp);
            alivePort = mAliveLinkUri.Port;

            lTemp = lAppSettings["AliveRequestLinkUri"];
            if (null == lTemp || 0 == lTemp.Length)
            {
                lTemp = mAliveLinkUri.Scheme + "://" + mAliveLinkUri.Host + ":" + (mAliveLinkUri.Port + 1) + "/";
                mRequestAliveLinkUri = new Uri(lTemp);
            }
            else
            {
                lTemp = HostNameInfo.ReplaceLocalHostSynonymsWith(lTemp, IPAddress.Any.ToString());
                mRequestAliveLinkUri = new Uri(lTemp);
            }

            mDoNotUseIpList = new List<string>();

            mRpcServerUriList = new List<Uri>();
            mDataTransmitJobList = new SortedList<string, DataTransmitJob>();
            mTransportationLinkList = new SortedList<string, ITransportation>();
            // Background thread, so it does not keep the process alive; it starts before any link
            // exists and only loops idly until mReadyToSend is set.
            mSendServerDataThread = new Thread(SendServerDataThread);
            mSendServerDataThread.IsBackground = true;
            mSendServerDataThread.Name = "MulticastValuesThread";
            mSendServerDataThread.Start();
            
            // Must run before ConfigureLinksOnNetworkChanges so that ignored addresses are
            // excluded from the first fan-out of wildcard links.
            AddIgnoredIPFromConfigFile();

            // mInterfaceNames starts empty, so this first call builds links as soon as any
            // non-IPv6 address is up.
            ConfigureLinksOnNetworkChanges();

            RequestForAliveReceivedDataDelegate = new AliveRequestDelegate(ProcessRequestAliveReceived);
        }

        static ServerFacade()
        {
        }

        /// <summary>
        /// One try block covers every step, so an exception in one step, such as a null serviceHost
        /// when SetServiceHost was never called, skips the later steps without being reported.
        /// Abort raises ThreadAbortException, which the send thread catches.
        /// </summary>
        public void Close()
        {
            try
            {
                mSendServerDataThread.Abort();
                serviceHost.Close();
                mUDPAliveRequestReceiver.CloseConnection();
                mUDPAliveRequestReceiver = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// AddLinksFromConfigFile reads this host's endpoints, so the host must be set before the
        /// next link rebuild (a forced one or one caused by an interface change) for its RPC URIs
        /// to be published.
        /// </summary>
        public void SetServiceHost(ServiceHost host)
        {
            serviceHost = host;
        }

        public int AddRpcUriAddress(string aUri)
        {
            try
            {
                Uri newUri = new Uri(aUri);
                if ("localhost" != newUri.Host.ToLower() )
                {
                    if (!mRpcServerUriList.Contains(newUri))
                    {
                        mRpcServerUriList.Add(newUri);
                    }
                }
                else
                {
                    mSimplifiedRPC = newUri.AbsoluteUri.Replace("localhost", IPAddress.Any.ToString());
                    foreach (String ipAddress in GetUnicastIPAddresses(true, false))
                    {
                        Uri ipUri = new Uri(newUri.AbsoluteUri.Replace("localhost", ipAddress));
                        if (null != ipUri)
                        {
                            if (!mRpcServerUriList.Contains(ipUri))
                            {
                                mRpcServerUriList.Add(ipUri);
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                ClientWarningManager.get().reportException(e, "Invalid RPC URI found in app.config file!");
                return -1;
            }
            return PrepareServerAliveLink();
        }

        /// <summary>
        /// When a callback is supplied it is used as given, and no link is created. Otherwise a
        /// link is built for aListeningUri and its SendDataPacket becomes the callback, and null is
        /// returned for an empty URI or failed link creation. For an existing job name, only the
        /// callbacks are replaced; the formatter, interval and other arguments are ignored.
        /// </summary>
        public DataTransmitJob AddSendJob(string aJobName, string aListeningUri, DataPacketDelegate aOnSendDataCallbackDelegate, RetrieveContentsDataDelegate aOnSendDataFetchDelegate, FormatterType aFormatterType, bool aSendOnChange, int aSendInterval, bool aReceiveAsynchronously, ServiceData aServiceData, bool IsLinkBoxConnection = false )
        {
            RawDataPacketDelegate lMessageDelegate = null;
            ITransportation lTransportation = null;
            if (null == aOnSendDataCallbackDelegate)
            {
                if (null == aListeningUri || 0 >= aListeningUri.Length)
                {
                    return null;
                }
                lTransportation = AddTransportationLink(aListeningUri, aServiceData);
                if (null == lTransportation)
                {
                    return null;
                }
                aOnSendDataCallbackDelegate = (DataPacketDelegate)lTransportation.SendDataPacket;
                // Only a UDP sender can be marked for this kind of connection; its raw SendMessage
                // is attached to the job alongside the packet callback.
                if( (IsLinkBoxConnection) && (lTransportation is UdpSender))
                {
                    UdpSender sender = (UdpSender)lTransportation;
                    sender.SetIsLinkBoxConnection();
                    lMessageDelegate = (RawDataPacketDelegate)lTransportation.SendMessage;
                }
            }
            DataTransmitJob lDataTransmitJob = null;
            lock (mDataTransmitJobList)
            {
                if (mDataTransmitJobList.TryGetValue(aJobName, out lDataTransmitJob))
                {
                    lDataTransmitJob.RemoveTransportationLink(aOnSendDataCallbackDelegate);
                    lDataTransmitJob.AddTransportationLink(aOnSendDataCallbackDelegate);
                    if( lMessageDelegate != null )
                    {
                        lDataTransmitJob.RemoveTransportationLink(lMessageDelegate);
                        lDataTransmitJob.AddTransportationLink(lMessageDelegate);
                    }
                }
                else
                {
                    lDataTransmitJob = new DataTransmitJob(aJobName, aOnSendDataCallbackDelegate,
                                                           aOnSendDataFetchDelegate, null, aFormatterType,
                                                           aSendOnChange, aSendInterval, aReceiveAsynchronously, lMessageDelegate);
                    mDataTransmitJobList.Add(aJobName, lDataTransmitJob);
                }
                // Runs while holding the job lock and then takes the link lock, which is the same
                // order the send thread uses.
                PrepareServerAliveLink();
            }

            if (null != lDataTransmitJob)
            {
                // When a callback was supplied, lTransportation is null, so this clears any link
                // recorded by an earlier call for the same job.
                lDataTransmitJob.ActualTransportationLink = lTransportation;
            }
            return lDataTransmitJob;
        }

        public ITransportation AddTransportationLink(string aServerUri, ServiceData aServiceData)
        {
            List<string> aIpAddresstList = new List<string>();
            ITransportation lTransportation = null;
            lock (mTransportationLinkList)
            {
                aServerUri = HostNameInfo.ReplaceLocalHostSynonymsWith(aServerUri, IPAddress.Any.ToString());
                aServerUri = HostNameInfo.AutoGeneratePortNumber(aServerUri);
                if (aServerUri.Contains(IPAddress.Any.ToString()))
                {
                    mSimplifiedLinkList.Add(aServerUri);
                    aIpAddresstList = GetUnicastIPAddresses(true, false);
                }
                else
                {
                    aIpAddresstList.Add(new Uri(aServerUri).Host);
                }

                foreach (String ipAddress in aIpAddresstList)
                {
                    Uri newUri = new Uri(aServerUri);
                    newUri = new Uri(aServerUri.Replace(newUri.Host, ipAddress));
                    if (mTransportationLinkList.TryGetValue(newUri.ToString(), out lTransportation))
                    {
                        // For an existing UDP link the sockets are recreated, which is how a
                        // rebuild after an interface change refreshes it; aServiceData is not
                        // added again.
                        if (typeof(UdpSender) == lTransportation.GetType())
                        {
                            ((UdpSender)lTransportation).ReCreateMultiSockets();
                        }
                    }
                    else
                    {
                        // A "tcp" scheme, compared without regard to case, gives a listening
                        // TcpServer whose received data goes to ProcessReceivedData; every other
                        // scheme gives a UdpSender.
                        if (newUri.Scheme.ToUpper().CompareTo(ProtocolType.Tcp.ToString().ToUpper()) == 0)
                        {
                            lTransportation = new TcpServer(ProcessReceivedData);
                        }
                        else
                        {
                            lTransportation = new UdpSender();

                            // "MaxUdpPacketSize" overrides the default size; int.Parse throws on a
                            // non-numeric value.
                            string lTemp = ConfigurationManager.AppSettings["MaxUdpPacketSize"];
                            int maxUdpPacketSize = 65507;
                            if (null != lTemp && "" != lTemp)
                            {
                                maxUdpPacketSize = int.Parse(lTemp);
                            }
                            lTransportation.SetMaxPacketSize(maxUdpPacketSize);
                        }
                        lTransportation.Connect(newUri);
                        lTransportation.AddServiceData(aServiceData);
                        mTransportationLinkList.Add(newUri.ToString(), lTransportation);
                    }
                }
            }
            // Called after the link lock is released; PrepareServerAliveLink takes that lock
            // itself.
            PrepareServerAliveLink();
            return lTransportation as ITransportation;
        }

        /// <summary>
        /// Returns -1 for an unknown name and 0 after removing the job; the job's links stay in
        /// mTransportationLinkList.
        /// </summary>
        public int DeleteFromSendJob(string aJobName)
        {
            lock (mDataTransmitJobList)
            {
                DataTransmitJob lDataTransmitJob = null;
                if (!mDataTransmitJobList.TryGetValue(aJobName, out lDataTransmitJob))
                {
                    return -1;
                }
                mDataTransmitJobList.Remove(aJobName);
                PrepareServerAliveLink();
            }
            return 0;
        }
        public int DeleteFromSendJob(string aJobName, string aListeningUri)
        {
            lock (mDataTransmitJobList)
            {
                DataTransmitJob lDataTransmitJob = null;
                if (!mDataTransmitJobList.TryGetValue(aJobName, out lDataTransmitJob))
                {
                    return -1;
                }
                ITransportation lTransportation = null;
                if (!mTransportationLinkList.TryGetValue(aListeningUri, out lTransportation))
                {
                    return -2;
                }
                DataPacketDelegate lOnSendDataCallbackDelegate = (DataPacketDelegate)lTransportation.SendDataPacket;
                lDataTransmitJob.RemoveTransportationLink(lOnSendDataCallbackDelegate);
            }
            return 0;
        }

        /// <summary>
        /// Sums the per-job send frequencies under the job lock.
        /// </summary>
        public double GetActualSendFrequency() {
            lock (mDataTransmitJobList)
            {
                double actualSendFreq = 0.0;
                foreach (KeyValuePair<string, DataTransmitJob> lDataTransmitJobEntry in mDataTransmitJobList)
                {
                    actualSendFreq += lDataTransmitJobEntry.Value.GetActualSendFrequency(); 
                }
                return actualSendFreq;
            }
        }

        public DataTransmitJob GetSendJob(string aJobName)
        {
            lock (mDataTransmitJobList)
            {
                DataTransmitJob lDataTransmitJob = null;
                if (mDataTransmitJobList.TryGetValue(aJobName, out lDataTransmitJob))
                {
                    return lDataTransmitJob;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the shared object itself, which is null until a prepare has created it.
        /// </summary>
        public AliveData GetServerAliveData()
        {
            return mAliveData;
        }

        /// <summary>
        /// Does nothing until a prepare has produced the alive job. It stores the revision and
        /// sound status, serializes them as BINARY and replaces the job's pending data. The next
        /// prepare serializes as XML again but keeps these two values, because mAliveData persists.
        /// </summary>
        public void UpdateAliveData(string revision,  ChannelStatus[] soundDataList, bool sendUpdate)
        {
            lock (mTransportationLinkList)
            {
                if (null != mAliveData && null != mServerAliveJob)
                {
                    mAliveData.mRev = revision;
                    mAliveData.mSoundStatus = soundDataList;

                    byte[] lSerializeAliveData = DataSerialization.SerializeAliveData(mAliveData, FormatterType.BINARY);
                    ContentsData lContentsData = new ContentsData();
                    lContentsData.mName = "AliveData";
                    lContentsData.mType = ContentsType.ALIVEDATA;
                    lContentsData.mLayoutKind = LayoutKind.OBJECTS;
                    lContentsData.mFormatterType = FormatterType.BINARY;
                    lContentsData.mOrderIsCritical = false;
                    lContentsData.SetBinary(lSerializeAliveData);
                    mServerAliveJob.SetSendData(lContentsData);

                    // Sends only when the caller asks and the facade is ready; otherwise the new
                    // data waits for the next explicit send.
                    if (sendUpdate && mReadyToSend)
                    {
                        mServerAliveJob.Send(true);
                    }
                }
            }
        }

        /// <summary>
        /// Set by outside code; while false, the send thread skips jobs, UpdateAliveData does not
        /// send, and alive requests get -1.
        /// </summary>
        public bool mReadyToSend = false;

        private ServiceHost serviceHost = null;

        /// <summary>
        /// Each of these setters stores its value and then rebuilds the alive payload, so the next
        /// alive send carries the new value.
        /// </summary>
        public void setManikinTypeAsInt(int manikinType)
        {
            manikinTypeAsInt = manikinType;
            PrepareServerAliveLink();
        }
        public void setIsVirtualManikin(bool isVirtualManikin)
        {
            IsVirtualManikin = isVirtualManikin;
            PrepareServerAliveLink();
        }
        public void setConnectBack(bool connectBack)
        {
            ConnectBack = connectBack;
            PrepareServerAliveLink();
        }
        private string LinkBoxId = "";
        public void setLinkBoxId( string id )
        {
            LinkBoxId = id;
            PrepareServerAliveLink();
        }

        /// <summary>
        /// The first call runs the constructor, which starts the send thread, scans interfaces and
        /// builds links, and can throw on malformed settings.
        /// </summary>
        public static ServerFacade sGet()
        {
            if (sThis == null)
            {
                sThis = new ServerFacade();
            }
            return sThis;
        }

        /// <summary>
        /// Prepares the alive payload for the default alive link.
        /// </summary>
        public int PrepareServerAliveLink()
        {
            return PrepareServerAliveLink(mAliveLinkUri);
        }

        /// <summary>
        /// Returns -1 for an empty URL, otherwise 0. For the default alive URI with no link yet it
        /// returns 0 and leaves mServerAliveJob null, so alive sends do nothing until a later call
        /// succeeds. For any other URI it creates a directed UDP link when needed and binds a new
        /// alive job to it. It then refreshes mAliveData and stores the XML payload without sending
        /// it.
        /// </summary>
        public int PrepareServerAliveLink(Uri url)
        {
            // The receiver is built here rather than in the constructor so that it is rebuilt
            // after ConfigureLinksOnNetworkChanges closes it; it listens on every local address.
            if (null == mUDPAliveRequestReceiver)
            {
                mUDPAliveRequestReceiver = new UdpReceiver(ProcessReceivedData);
                mUDPAliveRequestReceiver.Connect(mRequestAliveLinkUri, IPAddress.Any);
            }

            if (null == url || 0 >= url.ToString().Length)
            {
                return -1;
            }

            lock (mTransportationLinkList)
            {
                mServerAliveJob = null;
                ITransportation lTransportation = null;
                if (!mTransportationLinkList.TryGetValue(url.ToString(), out lTransportation))
                {
                    // Uri equality compares the values; a URI that is not the default alive link
                    // is treated as a requester address.
                    if (url == mAliveLinkUri)
                    {
                        return 0;
                    }
                    // The directed link is kept in the list, so later requests from the same IP
                    // reuse it.
                    lTransportation = new UdpSender();
                    ((UdpSender)lTransportation).UseDirectedUDP = true;
                    lTransportation.Connect(url);
                    mTransportationLinkList.Add(url.ToString(), lTransportation);
                }
                LinkData lLinkData = null;
                int numberOfLinks = mTransportationLinkList.Count;
                if (null != mRpcServerUriList && 0 < mRpcServerUriList.Count)
                {
                    ServiceData lServiceData = new ServiceData();
                    lServiceData.mName = "RpcService";
                    lServiceData.mContentsType = ContentsType.RPC;
                    lServiceData.mFormatterTypeList = new FormatterType[1];
                    lServiceData.mFormatterTypeList[0] = FormatterType.SOAP;

                    ServiceData lSimulatorParametersServiceData = new ServiceData();
                    lSimulatorParametersServiceData.mName = "SimulatorParametersService";
                    lSimulatorParametersServiceData.mContentsType = ContentsType.PAR;
                    lSimulatorParametersServiceData.mFormatterTypeList = new FormatterType[1];
                    lSimulatorParametersServiceData.mFormatterTypeList[0] = FormatterType.C1;

                    lLinkData = new LinkData();
                    lLinkData.mName = "RpcService";
                    lLinkData.mUriList = new string[mRpcServerUriList.Count];
                    for (int i = 0; i < mRpcServerUriList.Count; ++i)
                    {
                        lLinkData.mUriList[i] = mRpcServerUriList[i].AbsoluteUri;
                    }
                    lLinkData.mServiceDataList = new ServiceData[2]; 
                    lLinkData.mServiceDataList[0] = lServiceData;
                    lLinkData.mServiceDataList[1] = lSimulatorParametersServiceData;
                    numberOfLinks++;
                }

                string lAliveIdentification = "ALIVE";
                if (null == mServerAliveJob)
                {
                    DataPacketDelegate lOnSendDataCallbackDelegate = (DataPacketDelegate)lTransportation.SendDataPacket;
                    try
                    {
                        mServerAliveJob = new DataTransmitJob(lAliveIdentification, lOnSendDataCallbackDelegate,
                                                               null, null, FormatterType.XML, false, -1, false);
                    }
                    catch (System.TypeInitializationException tie)
                    {
                        ClientWarningManager.get().reportException(tie);
                    }
                }

                // mRev starts as the file version of the assembly that holds AliveData;
                // UpdateAliveData overwrites it later.
                if (null == mAliveData)
                {
                    mAliveData = new AliveData();
                    mAliveData.mSender = HostNameInfo.GetBonjourAndAliveDataName();
                    mAliveData.mRev = FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(mAliveData.GetType()).Location).FileVersion;
                    mAliveData.mTime = DateTime.Now.Ticks;
                    mAliveData.mARev = mApplicationVersion;
                }

                mAliveData.mLink = mSimplifiedLinkList;
                mAliveData.mRPC = mSimplifiedRPC;
                mAliveData.mSession = new Session();
                // Session identities are read again from AliveDataStorage on every prepare.
                mAliveData.mSession.mMaster = AliveDataStorage.get().mMasterClientId;
                mAliveData.mSession.mServer = AliveDataStorage.get().mServerUserId;
                mAliveData.SimMan3GManikinType = (short)manikinTypeAsInt;
                mAliveData.IsVirtualManikin = IsVirtualManikin;
                mAliveData.ConnectBack = ConnectBack;
                mAliveData.LinkBoxId = LinkBoxId;

                // The stamp is UTC ticks stored as text and stays in the payload for 50,000,000
                // ticks (5 s at 10,000,000 ticks per second). For example, a stamp at
                // 1,000,000,000 is cleared once the current time exceeds 1,050,000,000; long.Parse
                // throws if the text is not numeric.
                if (AliveDataStorage.get().mLastPhysicalCheck == "")
                {
                    mAliveData.mSession.mPhysCheck = "";
                }
                else
                {
                    DateTime now  = DateTime.Now.ToUniversalTime();
                    if ( now.Ticks - long.Parse(AliveDataStorage.get().mLastPhysicalCheck) > (10000000 * 5) )     // persists for 5 seconds
                    {
                        AliveDataStorage.get().mLastPhysicalCheck = "";
                        mAliveData.mSession.mPhysCheck = "";
                    }
                    else
                    {
                        mAliveData.mSession.mPhysCheck = AliveDataStorage.get().mLastPhysicalCheck;
                    }
                }

                // The payload is replaced here but not sent; the sends happen in UpdateAliveData
                // and ProcessRequestAliveReceived.
                byte[] lSerializeAliveData = DataSerialization.SerializeAliveData(mAliveData, FormatterType.XML);
                ContentsData lContentsData = new ContentsData();
                lContentsData.mName = "AliveData";
                lContentsData.mType = ContentsType.ALIVEDATA;
                lContentsData.mLayoutKind = LayoutKind.OBJECTS;
                lContentsData.mFormatterType = FormatterType.XML;
                lContentsData.mOrderIsCritical = false;
                lContentsData.SetBinary(lSerializeAliveData);
                mServerAliveJob.SetSendData(lContentsData);
            }
            return 0;
        }

        public void ProcessReceivedData(byte[] aData, System.Net.EndPoint aLocalEndPoint, System.Net.EndPoint aRemoteEndPoint)
        {
            if (aData.Length >= 3)
            {
                if (aData[2] == ((byte)'&'))
                {
                    if (aData[1] == ((byte)0) && aData[0] == ((byte)0))
                    {
                        if (null != RequestForAliveReceivedDataDelegate)
                        {
                            string remoteIp = aRemoteEndPoint.ToString();
                            if (remoteIp.IndexOf(":") >= 0)
                            {
                                remoteIp = remoteIp.Substring(0, remoteIp.IndexOf(":"));
                            }
                            RequestForAliveReceivedDataDelegate(remoteIp);
                        }
                        return;
                    }
                }
            }
            DataPacket lReceivedDataPacket = DataSerialization.DeserializePacket(aData);
            if (null == lReceivedDataPacket)
            {
                return;
            }
            if (lReceivedDataPacket.mSenderId.StartsWith("REQUEST_ALIVE"))
            {
                if (null != RequestForAliveReceivedDataDelegate)
                {
                    string remoteIp = aRemoteEndPoint.ToString();
                    if (remoteIp.IndexOf(":") >= 0)
                    {
                        remoteIp = remoteIp.Substring(0, remoteIp.IndexOf(":"));
                    }
                    RequestForAliveReceivedDataDelegate(remoteIp);
                }
                return;
            }
            DataTransmitJob lDataTransmitJob = null;
            lock (mDataTransmitJobList)
            {
                if (null == lReceivedDataPacket ||
                    !mDataTransmitJobList.TryGetValue(lReceivedDataPacket.mJobData.mName, out lDataTransmitJob))
                {
                    return;
                }
            }
            // Receive runs after the job lock is released, so a slow handler does not stall the
            // send thread.
            lDataTransmitJob.Receive(lReceivedDataPacket);
        }

        /// <summary>
        /// Port of the alive link; replies go to the requester's IP at this port.
        /// </summary>
        private int alivePort = 0;

        /// <summary>
        /// Incremented once per send-thread pass under the job lock; SetPlaybackState waits for it
        /// to change.
        /// </summary>
        int sendCounter = 0;

        /// <summary>
        /// Blocks the caller, polling every 50 ms, until at least one send pass ends after the
        /// call, and then switches playback while holding the job lock, so the switch falls between
        /// passes. This requires the send thread to be running, because otherwise the counter never
        /// changes.
        /// </summary>
        public void SetPlaybackState(bool toPlayBackState)
        {
            int current = sendCounter;
            while (true)
            {
                lock (mDataTransmitJobList)
                {
                    if (current != sendCounter)
                    {
                        SaveRestore.PlaybackManagerRef.sGet().setIsPerformingPlayback(toPlayBackState);
                        break;
                    }
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Rebinds the alive job to the requester's address and sends it at once, holding the link
        /// lock across both steps so another prepare cannot swap the job in between. The job stays
        /// bound to that requester until the next PrepareServerAliveLink call.
        /// </summary>
        public long ProcessRequestAliveReceived(string senderIp)
        {
            lock (mTransportationLinkList)
            {
                // It appears that it is possible that things are uninitialized at this point
                // Why would we allow a request for alive info while uninitialized?
                if (null == mServerAliveJob || !mReadyToSend)
                {
                    return -1;
                }

                Uri aliveLink = new Uri(mAliveLinkUri.Scheme + "://" + senderIp + ":" + alivePort + "/");
                PrepareServerAliveLink(aliveLink);

                return mServerAliveJob.Send(true);
            }
        }

        private List<String> mSimplifiedLinkList = new List<String>();
        private string mSimplifiedRPC = null;
        /// <summary>
        /// Pipe-joined address list from the last accepted scan; compared with each new scan to
        /// detect interface changes.
        /// </summary>
        private string mInterfaceNames = "";

        /// <summary>
        /// The sleep is the smallest of mSendOnChangeInterval and each job's positive returned
        /// interval; e.g. with a setting of 200 and jobs returning 50 and 300, the thread sleeps 50
        /// ms. After each sleep it may refresh the alive payload and, about every 5 s, rescan
        /// interfaces.
        /// </summary>
        private void SendServerDataThread()
        {
            long lSendIntervalInMS = mSendOnChangeInterval;
            try
            {
                long counter = 0;
                while (true)
                {
                    lSendIntervalInMS = mSendOnChangeInterval;
                    lock (mDataTransmitJobList)
                    {
                        lock (mTransportationLinkList)
                        {
                            foreach (KeyValuePair<string, DataTransmitJob> lDataTransmitJobEntry in mDataTransmitJobList)
                            {
                                try
                                {
                                    // Leaving the loop early still ends the pass normally, so
                                    // sendCounter is still incremented.
                                    if (!mReadyToSend) break;
                                    // During playback only jobs named with the ALIVE, PBML or PMS
                                    // prefixes send; every other job has its data cleared instead
                                    // of sent.
                                    if (SaveRestore.PlaybackManagerRef.sGet().isPerformingPlayback())
                                    {
                                        string jobName = lDataTransmitJobEntry.Value.GetJobData().mName;
                                        if ((jobName.StartsWith("ALIVE"))
                                            || (jobName.StartsWith("PBML"))
                                            || (jobName.StartsWith("PMS")))
                                        {
                                            long lCurrentSendInterval = lDataTransmitJobEntry.Value.Send(false);
                                            if (lCurrentSendInterval > 0 && lCurrentSendInterval < lSendIntervalInMS)
                                            {
                                                lSendIntervalInMS = lCurrentSendInterval;
                                            }
                                        }
                                        else
                                        {
                                            lDataTransmitJobEntry.Value.ClearData();
                                        }
                                    }
                                    else
                                    { 
                                        long lCurrentSendInterval = lDataTransmitJobEntry.Value.Send(false);
                                        if (lCurrentSendInterval > 0 && lCurrentSendInterval < lSendIntervalInMS)
                                        {
                                            lSendIntervalInMS = lCurrentSendInterval;
                                        }
                                    }
                                }
                                catch(Exception ex)
                                {
                                    // A failing job is reported and the pass continues with the
                                    // next job.
                                    ClientWarningManager.get().reportException(ex);
                                    continue;
                                }
                            }
                        }
                        sendCounter++;
                    }
                    Thread.Sleep((int)lSendIntervalInMS);

                    // Runs outside both locks; a refresh is triggered when storage is flagged as
                    // updated or when the physical-check stamp is older than 5 s, and
                    // PrepareServerAliveLink then clears that stamp.
                    if( (AliveDataStorage.get().mUpdated == true)
                        || (AliveDataStorage.get().mLastPhysicalCheck!="") && (((DateTime.Now.ToUniversalTime()).Ticks - long.Parse(AliveDataStorage.get().mLastPhysicalCheck)) > (10000000 * 5))     // persists for 5 seconds
                        )
                    {
                        AliveDataStorage.get().mUpdated = false;
                        PrepareServerAliveLink();
                    }

                    // Accumulates the actual sleep times, so the rescan period follows the real
                    // pacing rather than a count of passes.
                    counter += lSendIntervalInMS;
                    if (counter > ServerFacade.mServerAliveObsolescence)
                    {
                        counter = 0;
                        ConfigureLinksOnNetworkChanges();
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// Reads DoNotUseIp1, DoNotUseIp2, and so on, stopping at the first missing or empty key;
        /// if only 1 and 3 are set, only 1 is read.
        /// </summary>
        private void AddIgnoredIPFromConfigFile()
        {
            NameValueCollection lAppSettings = ConfigurationManager.AppSettings;
            int i = 1;
            string lTemp = lAppSettings.Get("DoNotUseIp" + i);
            while (null != lTemp && lTemp.Length > 0)
            {
                mDoNotUseIpList.Add(lTemp);
                lTemp = lAppSettings.Get("DoNotUseIp" + ++i);
            }
        }

        private void AddLinksFromConfigFile()
        {
            mSimplifiedLinkList.Clear();
            NameValueCollection lAppSettings = ConfigurationManager.AppSettings;
            if (null != mAliveLinkUri && 0 < mAliveLinkUri.ToString().Length)
            {
                ServiceData lServiceData = new ServiceData();
                lServiceData.mName = "AliveService";
                lServiceData.mContentsType = ContentsType.ALIVEDATA;
                lServiceData.mFormatterTypeList = new FormatterType[1];
                lServiceData.mFormatterTypeList[0] = FormatterType.XML;
                AddTransportationLink(mAliveLinkUri.ToString(), lServiceData);
            }

            ServiceData lSimulatorParametersServiceData = new ServiceData();
            lSimulatorParametersServiceData.mName = "SimulatorParametersService";
            lSimulatorParametersServiceData.mContentsType = ContentsType.PAR;
            lSimulatorParametersServiceData.mFormatterTypeList = new FormatterType[1];
            lSimulatorParametersServiceData.mFormatterTypeList[0] = FormatterType.C1;

            int i = 1;
            string lTemp = lAppSettings.Get("ParameterLinkUri" + i);
            while (null != lTemp && lTemp.Length > 0)
            {
                AddTransportationLink(lTemp, lSimulatorParametersServiceData);
                lTemp = lAppSettings.Get("ParameterLinkUri" + ++i);
            }

            mRpcServerUriList.Clear();
            if (null != serviceHost)
            {
                foreach (ServiceEndpoint point in serviceHost.Description.Endpoints)
                {
                    bool shouldAdd = true;
                    foreach (string lIgnoreIP in mDoNotUseIpList)
                    {
                        if (point.ListenUri.AbsoluteUri.Contains(lIgnoreIP))
                        {
                            shouldAdd = false;
                            break;
                        }
                    }

                    if (shouldAdd)
                    {
                        AddRpcUriAddress(point.ListenUri.AbsoluteUri);
                    }
                }
            }
        }

        public void ConfigureLinksOnNetworkChanges()
        {
            ConfigureLinksOnNetworkChanges(false);
        }

        public void ConfigureLinksOnNetworkChanges(bool forceUpdate)
        {
            string currentIps = "";
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface nic in interfaces)
            {
                try
                {
                    bool nicIsValid = nic != null && nic.OperationalStatus == OperationalStatus.Up;
                    IPInterfaceProperties ipProps = nicIsValid ? nic.GetIPProperties() : null;
                    int ipsOnNic = ipProps != null ? ipProps.UnicastAddresses.Count : 0;
                    for (int i = 0; i < ipsOnNic; i++)
                    {
                        IPAddress address = ipProps.UnicastAddresses[i].Address;
                        AddressFamily family = address != null ? address.AddressFamily : (AddressFamily)(-1);
                        if (nicIsValid && address != null && family != AddressFamily.InterNetworkV6)
                        {
                            currentIps += nic.GetIPProperties().UnicastAddresses[i].Address.ToString() + "|";
                        }
                    }
                }
                catch (Exception e)
                {
                    ClientWarningManager.get().reportException(e);
                }
            }
            if (currentIps != this.mInterfaceNames || forceUpdate)
            {
                if (null != mUDPAliveRequestReceiver)
                {
                    mUDPAliveRequestReceiver.CloseConnection();
                    mUDPAliveRequestReceiver = null;
                }
                AddLinksFromConfigFile();
                PrepareServerAliveLink();
            }

            // The signature is stored only when every link reports using all interfaces; otherwise
            // the old value is kept and the next scan, about 5 s later, rebuilds again.
            bool usingAllNICs = true;
            lock (mTransportationLinkList)
            {
                foreach (KeyValuePair<string, ITransportation> entry in mTransportationLinkList)
                {
                    if (!entry.Value.IsUsingAllNICs())
                    {
                        usingAllNICs = false;
                        break;
                    }
                }
            }
            if (usingAllNICs)
            {
                this.mInterfaceNames = currentIps;
            }
        }

        /// <summary>
        /// Includes interfaces that are up and report a positive speed, in enumeration order, and
        /// drops exact matches from the ignore list. An empty result means a wildcard link creates
        /// no links.
        /// </summary>
        private List<string> GetUnicastIPAddresses(bool aIncludeIpv4, bool aIncludeIpv6)
        {
            List<string> retVal = new List<string>();
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface nic in interfaces)
            {
                if (nic.OperationalStatus == OperationalStatus.Up && 0 < nic.Speed)
                {
                    foreach (UnicastIPAddressInformation unicast in nic.GetIPProperties().UnicastAddresses)
                    {
                        if ((aIncludeIpv4 && unicast.Address.AddressFamily == AddressFamily.InterNetwork)
                            || (aIncludeIpv6 && unicast.Address.AddressFamily == AddressFamily.InterNetworkV6))
                        {
                            bool shouldAdd = true; 
                            string addressString = unicast.Address.ToString();
                            foreach (string lIgnoreIP in mDoNotUseIpList)
                            {
                                if (addressString.Equals(lIgnoreIP))
                                {
                                    shouldAdd = false;
                                    break;
                                }
                            }
                            if (shouldAdd)
                            {
                                retVal.Add(addressString);
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Set through setManikinTypeAsInt and copied into the alive payload as a short on each
        /// prepare.
        /// </summary>
        private int manikinTypeAsInt;

        private bool IsVirtualManikin;

        private bool ConnectBack;
    }
}

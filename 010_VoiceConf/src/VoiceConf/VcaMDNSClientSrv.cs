/*
 * Publishes this machine's VCA service over mDNS and discovers the VCA services of other machines.
 * VcaServiceItem converts its sender, type, channel list and connect-back list to and from a flat
 * dictionary of TXT records with counted, indexed keys. mDNSForVCA is a lazily created single
 * instance that owns one publisher and, while discovery runs, one discovery service.
 * RefreshLocalService pushes the local item's records to the publisher only when they differ from
 * the last push. Discovery events only raise ServiceListUpdated, so listeners re-read Services.
 * Once disposed, the publish, refresh and discovery calls do nothing.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Timers;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Net.NetworkInformation;
using System.Management;

using NetDataLib;
using MDNSServices;
using VoiceConfTypes;

namespace VoiceConf
{
    /// <summary>
    /// Holds the decoded TXT record content of one VCA service, either the local one or a
    /// discovered one.
    /// </summary>
    public class VcaServiceItem : BaseServiceItem
    {
        private string _vcaType = null;
        private string _sender = null;
        private List<ChannelStatus> _channels = new List<ChannelStatus>();
        private List<string> connectBackTo = new List<string>();
        
        public VcaServiceItem(MDNSServiceItem anItem) : base(anItem)
        {
            // Decodes the discovered item's TXT dictionary through the Records setter, so invalid
            // data leaves these fields at their defaults.
            Records = anItem.TxtDictionary;
        }

        public VcaServiceItem()
        {
        }

        public string VcaType
        {
            get { return _vcaType; }
            set
            {
                if (_vcaType == value) return;
                _vcaType = value;
            }
        }

        public Dictionary<string, string> Records
        {
            get 
            {
                // Builds a new dictionary on each read. For example, channels A (status 1) and B
                // (status 0) plus connect-back id x give textvers=1, src, type, ch_cnt=2, ch0=A,
                // ch0status=1, ch1=B, ch1status=0, cr_cnt=1, cr0=x. The src and type values may be
                // null.
                Dictionary<string, string> dict = new Dictionary<string, string>();
                
                dict["textvers"] = "1";
                dict["src"] = Sender;
                dict["type"] = VcaType;
                dict["ch_cnt"] = _channels.Count.ToString();
                int i = 0;
                foreach (ChannelStatus ch in _channels)
                {
                    dict["ch"+i] = ch.mName;
                    dict["ch"+i+"status"] = ch.mStatus.ToString();
                    i++;
                }
                dict["cr_cnt"] = connectBackTo.Count.ToString();
                i = 0;
                foreach (string ch in connectBackTo)
                {
                    dict["cr" + i] = ch;
                    i++;
                }
                return dict; 
            }
            set
            {
                Dictionary<string, string> dict = value;
                string textver = "0";
                // Rejects data that has no textvers key or whose textvers is "0"; it writes to the
                // console and returns before any field changes.
                if (!dict.TryGetValue("textvers", out textver) || textver == "0")
                {
                    Console.WriteLine("Invalid Bonjour data received");
                    return;
                }

                // TryGetValue sets the out field to null when the key is missing, so an absent src
                // or type clears Sender or VcaType.
                dict.TryGetValue("src", out _sender);
                dict.TryGetValue("type", out _vcaType);
                string recordValue;
                int chCnt = 0;

                _channels.Clear();

                // A missing or unparsable ch_cnt leaves the channel list empty.
                if (dict.TryGetValue("ch_cnt", out recordValue) && int.TryParse(recordValue, out chCnt))
                {
                    for (int i = 0; i < chCnt; i++)
                    {
                        string channelName = null;
                        byte channelStatus;
                        // A channel whose name is missing or whose status doesn't parse as a byte
                        // (0 to 255) is skipped, so Channels can hold fewer entries than ch_cnt.
                        if (dict.TryGetValue("ch" + i, out channelName)
                            && dict.TryGetValue("ch" + i + "status", out recordValue)
                            && byte.TryParse(recordValue, out channelStatus))
                            _channels.Add(new ChannelStatus() { mName = channelName, mStatus = channelStatus });
                    }
                }
                
                int crCnt = 0;
                // Connect-back ids are read the same way, from cr0 up to cr(cr_cnt-1), skipping
                // any missing index.
                if (dict.TryGetValue("cr_cnt", out recordValue) && int.TryParse(recordValue, out crCnt))
                {
                    for (int i = 0; i < crCnt; i++)
                    {
                        string crItem = "";
                        if (dict.TryGetValue("cr"+i, out crItem))
                        {
                            connectBackTo.Add(crItem);
                        }
                    }
                   
                }
            }

        }
        public string Sender
        {
            get { return _sender; }
            set { _sender = value; }
        }
        public ChannelStatus[] Channels
        {
            // Returns a copy, so changing the array doesn't change this item; the setter replaces
            // the whole list, and a null value empties it.
            get { return _channels.ToArray(); }
            set
            {
                _channels.Clear();
                if (value != null)
                    _channels.AddRange(value);
            }
        }
        public List<string> ConnectBackTo
        {
            // Returns the internal list itself, so adds made through it skip the duplicate check
            // that AddConnectBack applies.
            get { return connectBackTo; }
        }
        public void RemoveConnectBack(string id)
        {
            if (connectBackTo.Contains(id))
                connectBackTo.Remove(id);
        }

        public void AddConnectBack(string id)
        {
            if (!connectBackTo.Contains(id))
                connectBackTo.Add(id);
        }
    }

    public class mDNSForVCA : IDisposable
    {
        #region Singleton
        static mDNSForVCA mInstance;
        private mDNSPublisher publisher;
        private IMDNSService discovery;
        private bool isDisposed = false;
        private Dictionary<string, string> lastPublishedRecords;

        /// <summary>
        /// Creates the single instance on the first call; creating it builds the publisher and
        /// reads the local machine name into LocalService.Sender.
        /// </summary>
        public static mDNSForVCA get()
        {
            if (mInstance == null)
                mInstance = new mDNSForVCA();
            return mInstance;
        }
        #endregion
        #region Events
        public event Action<string> TraceAdded;
        private void Trace(string msg)
        {
            if (TraceAdded != null) TraceAdded(msg);
        }
        private object lockObj = new object();
        private object updatedLockObj = new object();
        #endregion
        #region Init and destroy
        private VcaServiceItem _localService = new VcaServiceItem();

        private mDNSForVCA()
        {
            // The publisher announces nothing until Init calls Publish.
            publisher = new mDNSPublisher(mZalrevelDNSTypes._vca, null, 80);

            LocalService.Sender = VoiceManager.sGet().getLocalMachineName();
        }
        
        public void Dispose()
        {
            // StopDiscovery must run before isDisposed is set, because it returns at once on a
            // disposed instance and would leave discovery connected.
            StopDiscovery();
            isDisposed = true;
            publisher.UnPublish();
        }

        public void Init()
        {
            if (isDisposed) return;
            // lockObj serializes publishing with the record updates made in RefreshLocalService.
            lock (lockObj) publisher.Publish();
        }

        public void RefreshLocalService()
        {
            if (isDisposed) return;
            lock (lockObj)
            {
                // The first call always publishes, since no snapshot exists yet. Later calls
                // compare key-value pairs in enumeration order and clear and resend the records
                // only when they differ.
                bool changed = true;
                Dictionary<string, string> allRecords = new Dictionary<string, string>(_localService.Records);
                if (lastPublishedRecords != null)
                    changed = !allRecords.SequenceEqual(lastPublishedRecords);

                if (changed)
                {
                    publisher.ClearRecords();
                    publisher.SetRecords(allRecords);
                    lastPublishedRecords = allRecords;
                }
            }
        }
        #endregion
        #region public properties
        public string Id
        {
            get
            {
                // Returns an empty string when no publisher exists.
                if (publisher == null) return "";
                return publisher.Id;
            }
        }

        public VcaServiceItem LocalService
        {
            get { return _localService; }
        }

        public bool EnableLogging { get; set; }
        #endregion
        #region IDiscovery
        public event Action ServiceListUpdated;

        public bool IsDiscovering
        {
            get { return (discovery != null); }
            private set
            {
                if (isDisposed) return;
                if (IsDiscovering == value) return;

                if (value) StartDiscovery();
                else StopDiscovery();
            }
        }

        public bool StartDiscovery()
        {
            if (isDisposed) return false;
            // Returns false when discovery is already running, so a second call keeps the existing
            // service and its handlers.
            if (discovery != null) return false;

            List<string> types = new List<string>();
            // Forms the service type string by putting a dot before "_tcp" in the enum value's
            // name.
            types.Add(mZalrevelDNSTypes._vca.ToString().Replace("_tcp", "._tcp"));

            discovery = MDNSServiceFactory.CreateService(types);
            // EnableLogging is read only here, so a change to it takes effect at the next start.
            if (EnableLogging) discovery.LogEvent += new Action<string>(s => { ClientWarningManager.get().reportTrace(s); });


            discovery.AddedService += new AddedService(discovery_AddedService);
            discovery.ChangedService += new ChangedService(discovery_ChangedService);
            discovery.RemovedService += new RemovedService(discovery_RemovedService);

            return true;
        }

        public void StopDiscovery()
        {
            if (isDisposed) return;
            if (discovery == null) return;

            // Removing handlers with new delegate instances works because delegates compare equal
            // by target and method.
            discovery.AddedService -= new AddedService(discovery_AddedService);
            discovery.ChangedService -= new ChangedService(discovery_ChangedService);
            discovery.RemovedService -= new RemovedService(discovery_RemovedService);

            discovery.Disconnect();
            // Clearing the field makes IsDiscovering false and lets StartDiscovery create a fresh
            // service.
            discovery = null;
        }

        public Dictionary<string /*id*/, VcaServiceItem> Services
        {
            get
            {
                // Each read builds new wrappers from the current discovery list, keyed by service
                // id, and changes made to them don't reach the publisher. The result is empty when
                // the instance is disposed or discovery isn't running.
                var dictionary = new Dictionary<string, VcaServiceItem>();
                if (isDisposed || (discovery == null)) return dictionary;

                foreach (var x in discovery.ServiceList)
                    dictionary[x.Key] = new VcaServiceItem(x.Value);

                return dictionary;
            }
        }

        /// <summary>
        /// All three discovery callbacks just raise ServiceListUpdated without details, so
        /// listeners must re-read Services to see what changed.
        /// </summary>
        void discovery_RemovedService(object sender, string name)
        {
            if (ServiceListUpdated != null) ServiceListUpdated();
        }

        void discovery_ChangedService(object sender, MDNSServiceArgs args)
        {
            if (ServiceListUpdated != null) ServiceListUpdated();
        }

        void discovery_AddedService(object sender, MDNSServiceArgs args)
        {
            if (ServiceListUpdated != null) ServiceListUpdated();
        }
        
        #endregion
    }
}

/*
 * Runs the main window of a voice conference client. It keeps one ChannelForm per voice channel,
 * stacked as MDI children with a ButtonsForm docked under the last one. VoiceManager reports
 * connection, channel and link-box changes from other threads, and the listen* wrappers marshal
 * each report onto the UI thread. The display lists are then compared against the previous
 * snapshots, and channel windows are opened, closed or relaid out to match. Two named pipes accept
 * commands from outside: setup modes, file playback, volume and shutdown. Discovered mDNS services
 * are debounced by a one-second timer, extended with synthesized manikin and connect-back entries,
 * and handed to VoiceManager. Closing tears everything down in a fixed order and then exits the
 * application.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using MyVoiceConfTest.Properties;
using NetDataLib;
using SapsCommonResources;
using SlimDX.DirectSound;
using VoiceConf;
using VoiceConfTypes;
using ChangeSoundSettings;
using DeviceInformation = SlimDX.DirectSound.DeviceInformation;

namespace MyVoiceConfTest
{
    /// <summary>
    /// MDI container whose layout depends on firstCreatedChannel and lastCreatedChannel. Every
    /// method that opens or closes a ChannelForm must keep those two fields and the ButtonsForm
    /// position in step.
    /// </summary>
    public class VoiceConferenceForm : Form
    {
        /// <summary>
        /// VoiceManager singleton that drives audio, networking and channel bookkeeping.
        /// FormClosing stops it and then sets this field to null.
        /// </summary>
        public VoiceConf.VoiceManager vM;
        /// <summary>
        /// Configuration singleton, used for pipe names, sound quality, registry reads, the local
        /// IP and config-parameter messages.
        /// </summary>
        VoiceConf.ConfigManager CM;
        public DebugForm debugForm;
        public GraphForm graphForm;
        public ConfigurationForm configForm;
        public AddAttendeesForm attendeesForm;
        public AddAttendeesForm manikinAttendeesForm;
        private ButtonsForm btnForm;
        /// <summary>
        /// Topmost channel window. ScrollsEnabled uses its Y position and height, and
        /// refreshChannelPositions resets it on every relayout.
        /// </summary>
        private ChannelForm firstCreatedChannel;
        /// <summary>
        /// Bottom channel window, whose lower edge is where the next channel and the ButtonsForm
        /// go. It is null when no channel is shown, and new windows then start at (0,0).
        /// </summary>
        private ChannelForm lastCreatedChannel;
        /// <summary>
        /// Last scroll state computed by ScrollsEnabled, so the change event fires only when the
        /// state flips.
        /// </summary>
        private bool scrollIsEnabled;
        /// <summary>
        /// Hosts that sent a link-box packet during the current two-second window. Keys compare
        /// case-insensitively and are added at most once, and the check timer clears the dictionary
        /// on every tick.
        /// </summary>
        Dictionary<string, bool> linkBoxPacketReceived = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Second-generation link-box channel. While it is set, Stop, Pause, Start and speak
        /// commands are sent to the link box instead of the local player or other channels.
        /// linkBoxClosing and the SimMan/Virtual setups reset it to null.
        /// </summary>
        private ChannelForm linkBoxChannel;
        /// <summary>
        /// Pipe server for file-playback commands. Both pipe servers feed the same
        /// pipeServer_MessageReceived handler.
        /// </summary>
        private MessagePipe filePipeServer;
        private MessagePipe livePipeServer;
        /// <summary>
        /// Pipe that sent the last successful Start. vM_PlayFinished reports completion back to it.
        /// </summary>
        private MessagePipe playFinishedPipe;

        string audioRoutingChannelName = string.Empty;
        string virtualManikinChannelName = string.Empty;
        /// <summary>
        /// Name of the manikin channel chosen by a setup. When it is non-empty, createChannelWindow
        /// refuses any non-instructor channel with another name.
        /// </summary>
        string iaManikinChannelName = string.Empty;

        /// <summary>
        /// Set by any Setup message that carries a mode. The 30-second timer checks it once to
        /// decide whether to fall back to accepting all clients.
        /// </summary>
        private bool setupReceived = false;
        /// <summary>
        /// Host requested by an IA setup or a manual connection. A MANIKIN channel with this name
        /// (case-insensitive) is switched on and reported online when created.
        /// </summary>
        string HostWantedByIASetup = string.Empty;

        public delegate void ScrollsEnabledChangedHandler();

        public event ScrollsEnabledChangedHandler ScrollsEnabledChanged;
        /// <summary>
        /// Works out whether the stacked channels overflow the client area, and raises
        /// ScrollsEnabledChanged whenever the result differs from the cached value. Reading the
        /// property therefore has a side effect.
        /// </summary>
        public bool ScrollsEnabled
        {
            get
            {
                int btnTop = btnForm.Location.Y;
                if (firstCreatedChannel != null)
                {
                    btnTop = firstCreatedChannel.Location.Y;
                }

                // A negative Y means the top channel (or the buttons form when no channel exists)
                // has scrolled above the client area, so scrolling must already be active.
                if (btnTop < 0)
                {
                    if (scrollIsEnabled == false)
                    {
                        scrollIsEnabled = true;
                        if (ScrollsEnabledChanged != null)
                        {
                            ScrollsEnabledChanged();
                        }
                    }
                    return true;
                }

                // Border and title-bar sizes come from the difference between outer and client
                // size. Example: Width 416 with ClientSize.Width 400 gives sides 8, and Height 600
                // with ClientSize.Height 560 gives a title bar of 600-560-16 = 24.
                int sides = (Width - ClientSize.Width) / 2;
                int titleBarHeight = Height - ClientSize.Height - 2 * sides;

                int channelHeight = 0;
                if (firstCreatedChannel != null)
                    channelHeight = firstCreatedChannel.Height;

                // Counts all MDI children but one as channels of equal height, plus the buttons
                // form. Example: 5 children, channel height 100 and buttons 40 give 440, compared
                // against DisplayRectangle.Height minus 24 minus 8.
                bool newScrollIsEnabled = (MdiChildren.GetLength(0) - 1) * channelHeight + btnForm.Height > DisplayRectangle.Height - titleBarHeight - sides;
                if (scrollIsEnabled != newScrollIsEnabled)
                {
                    scrollIsEnabled = newScrollIsEnabled;
                    if (ScrollsEnabledChanged != null)
                    {
                        ScrollsEnabledChanged();
                    }
                }

                return newScrollIsEnabled;
            }
        }

        /// <summary>
        /// Construction order matters. Helper forms and device handlers come first, then the
        /// VoiceManager delegates, and only then are the network, playback, recording, pipes,
        /// discovery and timers started.
        /// </summary>
        public VoiceConferenceForm()
        {
            // Published before any component or subsystem is created in this constructor.
            VoiceManager.VoiceConfForm = this;
            
            InitializeComponent();

            CM = VoiceConf.ConfigManager.sGet();
            vM = VoiceConf.VoiceManager.sGet();

            // Device-change handlers are registered before the network and audio start, so changes
            // made while starting up are forwarded too.
            vM.getDeviceConfiguration().addInputDeviceChangeHandler(inputDeviceChanged);
            vM.getDeviceConfiguration().addOutputDeviceChangeHandler(outputDeviceChanged);
            vM.getDeviceConfiguration().addAudioRouteOutputDeviceChangeHandler(audioRouteOutputDeviceChanged);
            vM.getDeviceConfiguration().addAudioRouteEnabledChangeHandler(audioRouteEnabledChanged);
            vM.getDeviceConfiguration().addVirtualManikinEnabledChangeHandler(virtualManikinEnabledChanged);

            CM.soundQualityChange += soundQualityChanged;

            //Update stat controls
            ShowStatistics();

            // The buttons form is an MDI child like the channels. With no channel yet,
            // getEmptyChannelLocation puts it at (0,0).
            btnForm = new ButtonsForm(this);
            btnForm.MdiParent = this;
            btnForm.Show();
            btnForm.Location = getEmptyChannelLocation();

            masterSpeaker = vM.masterSpeaker;
            masterMicrophone = vM.Mic;

            // configForm must exist before initVolumes and setSoundQuality, because both write to
            // its controls.
            configForm = new ConfigurationForm(this);
            attendeesForm = new AddAttendeesForm(this);
            manikinAttendeesForm = new AddAttendeesForm(this);

            // Statistics and debug windows appear only when the configuration asks for them. The
            // debug menu entries can also be unlocked at runtime with the Ctrl key sequence.
            if (VoiceConf.ConfigManager.showDebugForm)
            {
                debugForm = new DebugForm(this);
                debugForm.Show();
            }
            debugToolStripMenuItem.Visible = VoiceConf.ConfigManager.enableDebugToolStripMenuItem;
            graphToolStripMenuItem.Visible = VoiceConf.ConfigManager.enableGraphToolStripMenuItem;

            initVolumes();

            // A manikin build gets its own local channel and a manikin title. Otherwise the title
            // is only suffixed with the instructor label.
            if (vM.mIsManikin)
                SetUpAsManikin();
            else
                Text += " - " + Translator.resTranslate("Instructor");

            // The audio-routing channel name is fetched before any enable change can call
            // createAudioRoutingChannel. The channel is also created right away if audio routing
            // is already enabled.
            audioRoutingChannelName = vM.getAudioRoutingChannelName();
            if (vM.getDeviceConfiguration().EnableAudioRoute == true)
                createAudioRoutingChannel();

            virtualManikinChannelName = vM.getVirtualManikinChannelName();

            // VoiceManager calls these delegates from its own threads. Each listen* method checks
            // disposal and Invokes the matching callback below on the UI thread.
            vM.setInstructorConnectionDelegate(new VoiceConfTypes.Delegates.DisplayNewConnectionsCallback(listenForInstructorUpdates));
            vM.setManikinConnectionDelegate(new VoiceConfTypes.Delegates.DisplayNewConnectionsCallback(listenForManikinUpdates));
            vM.setGuiUpdateDelegate(new VoiceConfTypes.Delegates.DisplayNewConnectionsCallback(listenForGuiUpdate));
            vM.setChannelUpdateDelegate(new VoiceConfTypes.Delegates.DisplayNewConnectionsCallback(listenForChannelUpdates));
            vM.setLinkBoxPacketReceivedDelegate(new VoiceConfTypes.Delegates.LinkBoxPacketReceivedCallBack(listenForLinkBoxPackets));
            vM.setReEvaluateBonjourDataDelegate(new VoiceConfTypes.Delegates.ReEvaluateBonjourData(ReEvaluateBonjourData));

            // The GUI callbacks are invoked by the listen* wrappers and also called once directly
            // in VoiceConferenceForm_Shown.
            refreshInstructorListCallback += displayAttendees;
            refreshManikinListCallback += refreshManikinList;
            updateGuiCallback += updateGui;
            updateChannelsCallback += updateChannels;

            // Networking starts only after every delegate and callback is in place.
            vM.startNetwork();
            configForm.setSoundQuality(CM.SoundQualitySetting);
            vM.startPlaying();

            // Global keyboard hook, so hotkeys are also seen while other applications have focus.
            // hotKeyEventHandler filters for this process where needed.
            KeyboardListener.Instance.s_KeyEventHandler += new System.EventHandler(hotKeyEventHandler);

            // Created but not started. ConnectToLinkBox starts it, and each two-second tick
            // evaluates the packets collected since the previous tick.
            checkLinkBoxConnectedTimer = new System.Windows.Forms.Timer();
            checkLinkBoxConnectedTimer.Interval = 2000;
            checkLinkBoxConnectedTimer.Tick += new EventHandler(checkLinkBoxConnectionTimer_Tick);

            // Uses the configured pipe name when one is set, otherwise a fixed default. The
            // boolean argument is the same for both servers.
            filePipeServer = new MessagePipe(CM.FilePipeName != null
                ? @"\\.\pipe\" + CM.FilePipeName
                : @"\\.\pipe\vcaControlPipe", true);
            filePipeServer.MessageReceived += pipeServer_MessageReceived;

            livePipeServer = new MessagePipe(CM.LivePipeName != null
                ? @"\\.\pipe\" + CM.LivePipeName
                : @"\\.\pipe\vcaLivePipe", true);
            livePipeServer.MessageReceived += pipeServer_MessageReceived;

            // Stops both pipes on disposal. FormClosing also stops them, so Stop may run twice.
            Disposed += DisposePipes;

            // Playback completion is forwarded to whichever pipe started the file.
            vM.PlayFinished += vM_PlayFinished;
            vM.startRecording(false, false, true);

            if (CM.startMinimized)
            {
                this.WindowState = FormWindowState.Minimized;
            }

            // Starts clearing the audio conversion folder once the audio subsystem is running.
            VoiceConf.WavHandler.StartClearingAudioConversionFolder();

            // mDNS trace messages are written to the client trace log. ServiceListUpdated triggers
            // a direct re-evaluation of discovered services.
            mDNSForVCA.@get().TraceAdded += new Action<string>(VoiceConferenceForm_TraceAdded);
            mDNSForVCA.@get().EnableLogging = true;
            mDNSForVCA.@get().ServiceListUpdated += new Action(VoiceConferenceForm_ServiceListUpdated);

            // A discovery failure is only traced. The form keeps running, and services then come
            // only from the preferred-IP and connect-back synthesis.
            try
            {
                mDNSForVCA.@get().Init();
                mDNSForVCA.@get().StartDiscovery();
                ClientWarningManager.@get().reportTrace("mDNSForVCA initialized");
            }
            catch (Exception ex)
            {
                ClientWarningManager.@get().reportTrace("mDNSForVCA failed to initialize: " + ex.Message);
            }
            // One-shot 30-second fallback. Its tick stops the timer whether or not a setup has
            // arrived.
            acceptAllClientsTimer = new System.Windows.Forms.Timer();
            acceptAllClientsTimer.Interval = 30000;
            acceptAllClientsTimer.Tick += new EventHandler(acceptAllClientsTimer_Tick);
            acceptAllClientsTimer.Start();

            // Debounce timer on a thread-pool thread. Start on an already running timer does not
            // restart it, so calls to ReEvaluateBonjourData within the second collapse into the
            // single pending evaluation.
            reEvaluateBonjourDataTimer = new System.Timers.Timer();
            reEvaluateBonjourDataTimer.Elapsed += reEvaluateBonjourDataTimer_Elapsed;
            reEvaluateBonjourDataTimer.Interval = 1000;

            // Periodic reconnect check on a thread-pool thread. It only queues a re-evaluation and
            // never connects by itself.
            reConnectTimer = new System.Timers.Timer();
            reConnectTimer.Elapsed += reconnectTimer_Tick;
            reConnectTimer.Interval = 10000; // check every 10 sec
            reConnectTimer.Start();

            vM.AttendeeAlteredEvent += OnAttandeeAltered;
        }

        /// <summary>
        /// Detaches itself after stopping both pipes, so a second Disposed notification has no
        /// effect.
        /// </summary>
        void DisposePipes(object sender, EventArgs e)
        {
            livePipeServer.Stop();
            filePipeServer.Stop();
            this.Disposed -= DisposePipes;
        }

        /// <summary>
        /// Marks the attendee with status 1 and refreshes channel windows synchronously on the UI
        /// thread. Invoke blocks the raising thread until updateChannels returns.
        /// </summary>
        void OnAttandeeAltered(VoiceConfTypes.Attendee att)
        {
            att.setStatus(1);
            this.Invoke(new Action(updateChannels));
        }
        
        /// <summary>
        /// Re-evaluates discovery only while a preferred IP is known and the wanted host is not
        /// among the connected manikins. Once connected, the ticks do nothing.
        /// </summary>
        void reconnectTimer_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (vM.HasPreferredIP() && !vM.getConnectedManikins().Contains(HostWantedByIASetup))
            {
                ReEvaluateBonjourData();
            }
        }

        System.Windows.Forms.Timer acceptAllClientsTimer;
        private System.Timers.Timer reEvaluateBonjourDataTimer;
        private System.Timers.Timer reConnectTimer;

        /// <summary>
        /// Runs once. If no Setup has arrived within 30 seconds, any client is accepted and
        /// discovery is re-evaluated under that policy.
        /// </summary>
        void acceptAllClientsTimer_Tick(object sender, EventArgs e)
        {
            if (!setupReceived)
            {
                ClientWarningManager.@get().reportTrace("No setup received within timeout limit. Now accepting all clients");
                vM.AcceptRandomClients = true;
                ReEvaluateBonjourData();
            }
            acceptAllClientsTimer.Stop();
        }

        /// <summary>
        /// The null check covers calls that arrive before the constructor creates the timer. The
        /// delegate is handed to VoiceManager earlier than that, and such calls are dropped.
        /// </summary>
        void ReEvaluateBonjourData()
        {
            if (reEvaluateBonjourDataTimer != null)
                reEvaluateBonjourDataTimer.Start();
        }

        /// <summary>
        /// Serializes service evaluation between the debounce timer thread and the mDNS
        /// ServiceListUpdated callback.
        /// </summary>
        private object serviceUpdateLock = new object();
        /// <summary>
        /// Stops first so the one-shot debounce can be armed again by the next
        /// ReEvaluateBonjourData call.
        /// </summary>
        void reEvaluateBonjourDataTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            reEvaluateBonjourDataTimer.Stop();
            VoiceConferenceForm_ServiceListUpdated();
        }

        /// <summary>
        /// Feeds every discovered service to VoiceManager, then adds synthesized entries. One is a
        /// manikin for a preferred-IP host that was not discovered; the others are instructors for
        /// each pending connect-back.
        /// </summary>
        void VoiceConferenceForm_ServiceListUpdated()
        {
            lock (serviceUpdateLock)
            {
                bool addManikinService = false;
                foreach (var item in VoiceConf.mDNSForVCA.@get().Services)
                {
                    // Host names compare case-insensitively through ToLower. A match means the
                    // wanted manikin was really discovered, so no synthesized entry is needed.
                    if (item.Value.Sender != null && HostWantedByIASetup != null &&
                        item.Value.Sender.ToLower() == HostWantedByIASetup.ToLower())
                        addManikinService = true;

                    vM.ProcessBonjourData(item.Key, item.Value);
                }

                if (vM.HasPreferredIP() && !addManikinService)
                {
                    // The synthesized manikin carries one unnamed channel in the ON state and an
                    // empty service key, using the IP registered as preferred for the wanted host.
                    VoiceConf.VcaServiceItem manikin = new VoiceConf.VcaServiceItem();
                    manikin.Sender = HostWantedByIASetup;
                    string ip = "";
                    vM.GetPreferredIP(HostWantedByIASetup, out ip);
                    manikin.SenderIp = ip;
                    manikin.VcaType = "Manikin";
                    NetDataLib.ChannelStatus channel = new NetDataLib.ChannelStatus();
                    channel.mName = "";
                    channel.mStatus = ChannelForm.CHANNEL_STATUS_ON;
                    manikin.Channels = new NetDataLib.ChannelStatus[] { channel };

                    ClientWarningManager.@get().reportTrace("Has preferred IP, adding fake bonjour data. Host: " + HostWantedByIASetup + " IP: " + ip);
                    vM.ProcessBonjourData("", manikin);
                }

                // Each connect-back pair is host to IP, and it is presented as an instructor
                // service so VoiceManager connects back to it.
                foreach (var connBack in vM.GetConnectBackList())
                {
                    VoiceConf.VcaServiceItem ib = new VoiceConf.VcaServiceItem();
                    ib.Sender = connBack.Key;
                    ib.SenderIp = connBack.Value;
                    ib.VcaType = "Instructor";
                    ClientWarningManager.@get().reportTrace("Connecting back, adding fake bonjour data. Host: " + ib.Sender + " IP: " + ib.SenderIp);

                    vM.ProcessBonjourData("", ib);
                }
            }
        }

        void VoiceConferenceForm_TraceAdded(string msg)
        {
            ClientWarningManager.@get().reportTrace(msg);
        }

        /// <summary>
        /// Reads the statistics flag from the configuration. A null setting keeps the current
        /// value, which starts as false. Boolean.Parse accepts only true or false in any case, and
        /// each call with true opens a new statistics window.
        /// </summary>
        public void ShowStatistics()
        {
            String sStat = VoiceConf.ConfigManager.ShowStatistics;

            if (sStat != null)
                showStatistics = Boolean.Parse(sStat);

            if (showStatistics)
            {
                StatisticsForm = new statisticsForm(vM);
                StatisticsForm.Show();
            }
        }

        /// <summary>
        /// Switches the window to manikin role. The title suffix is replaced, one MANIKIN channel
        /// named after the local machine is created, and the buttons form is hidden so no extra
        /// channels can be added.
        /// </summary>
        void SetUpAsManikin()
        {
            // Example: with a title of the form "name - suffix", IndexOf finds the hyphen.
            // Substring(0, hyphensAt - 1) also drops the space before it. A title with no hyphen
            // (-1) or one starting with a hyphen (0) is kept whole.
            int hyphensAt = Text.IndexOf("-");
            if (hyphensAt > 0) // Keep original title name, without "- Instructor"
                Text = Text.Substring(0, hyphensAt - 1);
            Text += " - " + Translator.resTranslate("Manikin");

            createChannelWindow(VoiceConf.ChannelType.MANIKIN, VoiceConf.VoiceManager.sGet().localMachineName, null, false, false);
            btnForm.Visible = false;
            btnForm.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer fields. Only items placed in menuStrip1 and its two drop-downs are visible; the
        /// rest are created and given resources but never attached.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem configurationsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem configurationsToolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem menuItemAboutSAPSCommunicationCentre;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem selectDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectManuallyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem debugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem graphToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToLinkBoxMenuItem;

        /// <summary>
        /// Designer-generated layout. Texts and sizes come from the form's resources, the menu
        /// handlers are wired here, and IsMdiContainer lets the channel and buttons forms become
        /// children.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VoiceConferenceForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.optionsToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationsToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.selectDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.graphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.connectManuallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAboutSAPSCommunicationCentre = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToLinkBoxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.White;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem2,
            this.helpToolStripMenuItem3});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // optionsToolStripMenuItem2
            // 
            this.optionsToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configurationsToolStripMenuItem2,
            this.selectDeviceToolStripMenuItem,
            this.debugToolStripMenuItem,
            this.graphToolStripMenuItem,
            this.toolStripSeparator2,
            this.connectManuallyToolStripMenuItem,
            this.connectToLinkBoxMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem2});
            this.optionsToolStripMenuItem2.Name = "optionsToolStripMenuItem2";
            resources.ApplyResources(this.optionsToolStripMenuItem2, "optionsToolStripMenuItem2");
            // 
            // configurationsToolStripMenuItem2
            // 
            this.configurationsToolStripMenuItem2.Name = "configurationsToolStripMenuItem2";
            resources.ApplyResources(this.configurationsToolStripMenuItem2, "configurationsToolStripMenuItem2");
            this.configurationsToolStripMenuItem2.Click += new System.EventHandler(this.configurationsToolStripMenuItem2_Click);
            // 
            // selectDeviceToolStripMenuItem
            // 
            this.selectDeviceToolStripMenuItem.Name = "selectDeviceToolStripMenuItem";
            resources.ApplyResources(this.selectDeviceToolStripMenuItem, "selectDeviceToolStripMenuItem");
            this.selectDeviceToolStripMenuItem.Click += new System.EventHandler(this.selectDeviceToolStripMenuItem_Click);
            // 
            // debugToolStripMenuItem
            // 
            this.debugToolStripMenuItem.Name = "debugToolStripMenuItem";
            resources.ApplyResources(this.debugToolStripMenuItem, "debugToolStripMenuItem");
            this.debugToolStripMenuItem.Click += new System.EventHandler(this.debugToolStripMenuItem_Click);
            // 
            // graphToolStripMenuItem
            // 
            this.graphToolStripMenuItem.Name = "graphToolStripMenuItem";
            resources.ApplyResources(this.graphToolStripMenuItem, "graphToolStripMenuItem");
            this.graphToolStripMenuItem.Click += new System.EventHandler(this.graphToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // connectManuallyToolStripMenuItem
            // 
            this.connectManuallyToolStripMenuItem.Name = "connectManuallyToolStripMenuItem";
            resources.ApplyResources(this.connectManuallyToolStripMenuItem, "connectManuallyToolStripMenuItem");
            this.connectManuallyToolStripMenuItem.Click += new System.EventHandler(this.connectManuallyToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // exitToolStripMenuItem2
            // 
            this.exitToolStripMenuItem2.Name = "exitToolStripMenuItem2";
            resources.ApplyResources(this.exitToolStripMenuItem2, "exitToolStripMenuItem2");
            this.exitToolStripMenuItem2.Click += new System.EventHandler(this.exitToolStripMenuItem2_Click);
            // 
            // helpToolStripMenuItem3
            // 
            this.helpToolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem4,
            this.menuItemAboutSAPSCommunicationCentre});
            this.helpToolStripMenuItem3.Name = "helpToolStripMenuItem3";
            resources.ApplyResources(this.helpToolStripMenuItem3, "helpToolStripMenuItem3");
            // 
            // helpToolStripMenuItem4
            // 
            this.helpToolStripMenuItem4.Name = "helpToolStripMenuItem4";
            resources.ApplyResources(this.helpToolStripMenuItem4, "helpToolStripMenuItem4");
            this.helpToolStripMenuItem4.Click += new System.EventHandler(this.helpToolStripMenuItem4_Click);
            // 
            // menuItemAboutSAPSCommunicationCentre
            // 
            this.menuItemAboutSAPSCommunicationCentre.Name = "menuItemAboutSAPSCommunicationCentre";
            resources.ApplyResources(this.menuItemAboutSAPSCommunicationCentre, "menuItemAboutSAPSCommunicationCentre");
            this.menuItemAboutSAPSCommunicationCentre.Click += new System.EventHandler(this.menuItemAboutSAPSCommunicationCentre_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            resources.ApplyResources(this.fileToolStripMenuItem1, "fileToolStripMenuItem1");
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            // 
            // configurationsToolStripMenuItem
            // 
            this.configurationsToolStripMenuItem.Name = "configurationsToolStripMenuItem";
            resources.ApplyResources(this.configurationsToolStripMenuItem, "configurationsToolStripMenuItem");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            resources.ApplyResources(this.helpToolStripMenuItem1, "helpToolStripMenuItem1");
            // 
            // optionsToolStripMenuItem1
            // 
            this.optionsToolStripMenuItem1.Name = "optionsToolStripMenuItem1";
            resources.ApplyResources(this.optionsToolStripMenuItem1, "optionsToolStripMenuItem1");
            // 
            // configurationsToolStripMenuItem1
            // 
            this.configurationsToolStripMenuItem1.Name = "configurationsToolStripMenuItem1";
            resources.ApplyResources(this.configurationsToolStripMenuItem1, "configurationsToolStripMenuItem1");
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            resources.ApplyResources(this.exitToolStripMenuItem1, "exitToolStripMenuItem1");
            // 
            // helpToolStripMenuItem2
            // 
            this.helpToolStripMenuItem2.Name = "helpToolStripMenuItem2";
            resources.ApplyResources(this.helpToolStripMenuItem2, "helpToolStripMenuItem2");
            // 
            // connectToLinkBoxMenuItem
            // 
            this.connectToLinkBoxMenuItem.Name = "connectToLinkBoxMenuItem";
            resources.ApplyResources(this.connectToLinkBoxMenuItem, "connectToLinkBoxMenuItem");
            this.connectToLinkBoxMenuItem.Click += new System.EventHandler(this.connectToLinkBoxToolStripMenuItem_Click);
            // 
            // VoiceConferenceForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.CausesValidation = false;
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "VoiceConferenceForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VoiceConferenceForm_FormClosing);
            this.Load += new System.EventHandler(this.VoiceConferenceForm_Load);
            this.Shown += new System.EventHandler(this.VoiceConferenceForm_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Completion callback for RequestManualConnection. It records the host as wanted and its
        /// IP as preferred, so the reconnect timer and service evaluation synthesize a manikin
        /// entry until that host connects.
        /// </summary>
        void ManualConnectionCreated(string host, string ip)
        {
            //We can't use ...Device in manual mode, because they run only when the server creates the connection (reverse connect)
            vM.getDeviceConfiguration().EnableAudioRoute = false;
            vM.getDeviceConfiguration().IsVirtualManikin = false;

            HostWantedByIASetup = host;
            vM.AddPreferredIP(host, ip);
            vM.AddWantedClient(host);

            ClientWarningManager.@get().reportTrace("Manual conection created for host '" + host + "' and ip " + ip);
        }

        /// <summary>
        /// Rejects an empty or null host or IP before requesting the connection. The wait notice is
        /// posted with BeginInvoke, so it appears after the menu handler has returned.
        /// </summary>
        void ManualConnect(string host, string ip)
        {
            if (host == null || host.Length == 0 || ip == null || ip.Length == 0)
            {
                MessageBox.Show("The given hostname/IP address is not valid");
                return;
            }

            vM.RequestManualConnection(ip, ManualConnectionCreated);
            ClientWarningManager.@get().reportTrace("Manual connection requested for ip " + ip);

            BeginInvoke(new Action(() => {
                MessageBox.Show("Please wait some seconds before connection occurs");
            }));
        }

        /// <summary>
        /// Pipe messages that arrive before the window is shown are dropped, not queued. After
        /// that, Invoke blocks the pipe thread until the UI thread has handled the message.
        /// </summary>
        void pipeServer_MessageReceived(MessagePipe server, MessagePipe.Client client, PipeMessagePacket message)
        {
            if (!shown)
            {
                return;
            }
            Invoke(new MessagePipe.MessageReceivedHandler(PipeMessageHandler), new object[] { server, client, message });
        }

        /// <summary>
        /// Dispatches one pipe command on the UI thread. server is null when the Setup comes from
        /// the command line, so every reply is guarded.
        /// </summary>
        void PipeMessageHandler(MessagePipe server, MessagePipe.Client client, PipeMessagePacket msg)
        {
            ClientWarningManager.@get().reportTrace("VcaPipeMessage::Receive: " + msg.Id + " mode: " + msg.Mode + " host: " + msg.Host + " ip: " + msg.IP);
            switch (msg.Id)
            {
                case "SetManikinMuted":
                    // Boolean.Parse accepts only true or false, in any letter case.
                    if (String.IsNullOrEmpty(msg.Value) == false)
                    {
                        setMuteManikin(Boolean.Parse(msg.Value));
                        if (server != null)
                            server.SendAck(msg.Id);
                    }
                    else
                    {
                        filePipeServer.SendNack(msg.Id, "Missing value.");
                    }
                    break;
                case "OpenMicToSpeaker":
                    if (String.IsNullOrEmpty(msg.Value) == false)
                    {
                        enableSpeakOnManikinChannel(Boolean.Parse(msg.Value));
                        if (server != null)
                            server.SendAck(msg.Id);
                    }
                    else
                    {
                        filePipeServer.SendNack(msg.Id, "Missing value.");
                    }
                    break;
                // Setup chooses how this instructor reaches the manikin. A message without a mode
                // is ignored with no reply and leaves setupReceived unchanged.
                case "Setup":
                    {
                        string Mode = msg.Mode;
                        string Host = msg.Host;

                        if (String.IsNullOrEmpty(Mode))
                            break;

                        // Set before the mode is checked, so even an unknown mode cancels the
                        // 30-second accept-all fallback.
                        setupReceived = true;

                        // VS2 connects to a second-generation link box at Host after clearing
                        // audio routing, the virtual manikin and all manikin channels. The manikin
                        // state is reported CONNECTED at once and again five seconds later.
                        if (Mode == "VS2")
                        {
                            if (server != null)
                                server.SendAck(msg.Id);

                            if (!String.IsNullOrEmpty(Host))
                            {
                                vM.getDeviceConfiguration().EnableAudioRoute = false;
                                vM.getDeviceConfiguration().IsVirtualManikin = false;
                                removeAllManikinChannels();

                                ConnectToLinkBox(Host);
                                VoiceConf.ConfigManager.sGet().manikinStateChanged(VoiceConf.ConnectionStatus.CONNECTED);

                                configForm.ConnectedToLinkBoxSimulator();

                                // The repeated state report runs on a thread-pool task, so
                                // manikinStateChanged is also called off the UI thread.
                                Task simulateLinkBoxConnected = new Task(() =>
                                {
                                    Thread.Sleep(5000);
                                    VoiceConf.ConfigManager.sGet().manikinStateChanged(VoiceConf.ConnectionStatus.CONNECTED);
                                });
                                simulateLinkBoxConnected.Start();
                            }
                            else
                            {
                                if (server != null)
                                    server.SendError("VCAMissingVS2Host");
                            }
                        }
                        else if (Mode == "IA")
                        {
                            if (server != null)
                                server.SendAck(msg.Id);

                            // Recorded before the channel scan, so a manikin channel created later
                            // with this name is also switched on in createChannelWindow.
                            HostWantedByIASetup = msg.Host;

                            if (msg.IP != null && msg.IP != "")
                            {
                                vM.AddPreferredIP(msg.Host, msg.IP);
                            }

                            vM.AddWantedClient(HostWantedByIASetup);

                            if (!String.IsNullOrEmpty(Host))
                            {
                                vM.getDeviceConfiguration().EnableAudioRoute = false;
                                vM.getDeviceConfiguration().IsVirtualManikin = false;

                                bool ack = false;
                                foreach (Form form in MdiChildren)
                                {
                                    if (form is ChannelForm)
                                    {
                                        ChannelForm channel = (ChannelForm)form;
                                        if (channel.ChannelType == ChannelType.MANIKIN &&
                                            (channel.getChannelName().Equals(Host, StringComparison.OrdinalIgnoreCase) ||
                                             channel.getChannelName().Equals(msg.IP, StringComparison.OrdinalIgnoreCase)))
                                        {
                                            channel.turnOnChannel();
                                            iaManikinChannelName = channel.m_ChannelName;
                                            ack = true;
                                            SendLinkStatus(LinkStatusLink.ManikinChannel, LinkStatusStatus.Online);
                                        }
                                        else
                                        {
                                            ClientWarningManager.@get().reportTrace("IA Setup - Closing channel: " + channel.m_ChannelName);
                                            channel.turnOffChannel();
                                            channel.closeForm();
                                        }
                                    }
                                }
                                // Leaves the switch directly after the channel scan.
                                break;
                            }
                            else
                            {
                                if (server != null)
                                    server.SendError("VCAMissingIAHost");
                            }
                        }
                        else if (Mode == "SOM")
                        {
                            if (server != null)
                                server.SendAck(msg.Id);

                            vM.getDeviceConfiguration().EnableAudioRoute = false;
                            vM.getDeviceConfiguration().IsVirtualManikin = false;
                            // Set to the local machine name before SetUpAsManikin, so the
                            // createChannelWindow gate accepts the local manikin channel.
                            iaManikinChannelName = VoiceConf.VoiceManager.sGet().localMachineName;
                            foreach (Form form in MdiChildren)
                            {
                                //Don't call updateChannels() before this fordeach(...)
                                if (form is ChannelForm)
                                {
                                    ((ChannelForm)form).closeForm();
                                }
                            }
                            VoiceConf.ConfigManager.sGet().IsManikin = true;
                            vM.ChangeToManikin(true);
                            SetUpAsManikin();
                        }
                        else if (Mode == "SimMan")
                        {
                            if (server != null)
                                server.SendAck(msg.Id);

                            linkBoxChannel = null;
                            removeAllManikinChannels();
                            vM.getDeviceConfiguration().IsVirtualManikin = false;
                            vM.getDeviceConfiguration().EnableAudioRoute = true;

                            if (CM.readRegistry("AudioRoutePan") == null)
                            {
                                vM.getDeviceConfiguration().audioRouteDevicePan.PanString = AudioRouteDevicePan.Pan.Right.ToString();
                            }

                            configForm.ConnectedToLinkBoxSimulator();

                            // The sound-effects check may show a modal prompt, so it is posted and
                            // runs after the pipe handler has returned.
                            BeginInvoke(new Action(() =>
                            {
                                AdjustAudioRoutingSpecialEffects();
                            }));
                        }
                        else if (Mode == "Virtual")
                        {
                            if (server != null)
                                server.SendAck(msg.Id);

                            linkBoxChannel = null;
                            vM.getDeviceConfiguration().EnableAudioRoute = false;
                            vM.getDeviceConfiguration().IsVirtualManikin = true;
                        }
                        else
                        {
                            if (server != null)
                                server.SendNack(msg.Id, "VCASetupUnknownMode");
                        }
                    }
                    break;
                // The file must exist before playback. The ack is sent before playing, so a
                // playback error arrives as a separate SendError after the ack.
                case "Start":
                    if (String.IsNullOrEmpty(msg.File))
                    {
                        if (server != null)
                            server.SendNack(msg.Id, "VcaNoFileSpecified");
                    }
                    else if (File.Exists(msg.File))
                    {
                        if (server != null) server.SendAck(msg.Id);
                        PlayWavFile(server, msg);
                    }
                    else
                    {
                        if (server != null) server.SendNack(msg.Id, "VcaFileNotFound");
                    }
                    break;
                // Stop and Pause go to the link-box channel when one exists, otherwise to the
                // local audio player. Both always answer with an ack.
                case "Stop":
                    if (linkBoxChannel != null)
                    {
                        vM.StopFileOnLinkBoxChannel();
                    }
                    else
                    {
                        vM.player.StopAudioPlayer();
                    }
                    if (server != null)
                        server.SendAck(msg.Id);
                    break;
                case "Pause":
                    if (linkBoxChannel != null)
                    {
                        vM.PauseFileOnLinkBoxChannel();
                    }
                    else
                    {
                        vM.player.PauseAudioPlayer();
                    }
                    if (server != null)
                        server.SendAck(msg.Id);
                    break;
                // uint.TryParse fails on null, negative or non-numeric values. A valid number is
                // wrapped as a DIALOGVOLUME config-parameter message and goes through the same CM
                // path as network configuration.
                case "Volume":
                    uint volume = 0;
                    if (uint.TryParse(msg.Value, out volume))
                    {
                        ClientServerCommInfo comm = new ClientServerCommInfo(VoiceConf.CommInfoType.VOLUMEOP_INFO);
                        comm.volumeOpInfo = new VolumeOpInfo();
                        comm.volumeOpInfo.volumeSetting = VoiceConf.VolumeOperations.DIALOGVOLUME;
                        comm.volumeOpInfo.volumeLevel = volume;
                        CM.handleConfigParams(comm);
                        if (server != null)
                            server.SendAck(msg.Id);
                    }
                    else
                    {
                        if (server != null)
                            server.SendNack(msg.Id, "Value not a valid number");
                    }
                    break;
                // Acknowledged before Close, so the reply is sent before the closing sequence
                // stops the pipes.
                case "Shutdown":
                    if (server != null)
                        server.SendAck(msg.Id);
                    Close();
                    break;
                default:
                    if (server != null)
                        server.SendNack(msg.Id, "UnknownCommand");
                    break;
            }
        }

        /// <summary>
        /// Plays a file once, on the link box when it is connected, otherwise through the local
        /// player. The local player uses the audio-route output when audio routing is enabled. The
        /// requesting pipe is remembered only when playback starts.
        /// </summary>
        private void PlayWavFile(MessagePipe server, PipeMessagePacket msg)
        {
            long length = 0;
            if (linkBoxChannel != null)
            {
                if (vM.PlayFileOnceOnLinkBoxChannel(msg.File, out length))
                {
                    playFinishedPipe = server;
                }
                else
                {
                    server.SendError("Could not play file on LinkBox channel.");
                }
            }
            else
            {
                try
                {
                    vM.player.PlayAudioFile(msg.File, vM.getDeviceConfiguration().EnableAudioRoute ? AudioPlayerChannel.AudioRoute : AudioPlayerChannel.Local, out length);
                    playFinishedPipe = server;
                }
                catch (Exception e)
                {
                    server.SendError("Failed playing " + msg.File + " on local device.\n" + e.Message);
                }
            }
        }

        /// <summary>
        /// Sends PlayFinished to the remembered pipe. The field is not cleared, so later
        /// completions are also reported to the same pipe.
        /// </summary>
        void vM_PlayFinished(object sender)
        {
            if (playFinishedPipe != null)
            {
                PipeMessagePacket packet = new PipeMessagePacket();
                packet.Id = "PlayFinished";
                packet.Revision = "0";
                playFinishedPipe.SendMessage(packet);
            }
        }


        /// <summary>
        /// Hands the hosts heard in the last two seconds to the link-box channel. Each entry it
        /// returns becomes an online or offline link status on both pipes. The set is cleared every
        /// tick, so a host counts only if it was heard again within the window.
        /// </summary>
        void checkLinkBoxConnectionTimer_Tick(object sender, EventArgs e)
        {
            if (linkBoxChannel != null)
            {
                Dictionary<string, bool> dict = linkBoxChannel.updateLinkBoxConnectionStatuses(linkBoxPacketReceived);
                // link status broadcast to the pipe
                if (dict.Count > 0)
                {
                    if (filePipeServer != null || livePipeServer != null)
                    {
                        foreach (string attendee in dict.Keys)
                        {
                            SendLinkStatus(LinkStatusLink.ManikinLinkBoxChannel,
                                dict[attendee] ? LinkStatusStatus.Online : LinkStatusStatus.Offline);
                        }
                    }
                }
            }
            linkBoxPacketReceived.Clear();
        }

        private statisticsForm StatisticsForm;
        /// <summary>
        /// Callbacks run on the UI thread by the listen* wrappers. They are assigned in the
        /// constructor and called directly once from Shown.
        /// </summary>
        private VoiceConfTypes.Delegates.GUICallback refreshInstructorListCallback;
        private VoiceConfTypes.Delegates.GUICallback refreshManikinListCallback;
        private VoiceConfTypes.Delegates.GUICallback updateGuiCallback;
        private VoiceConfTypes.Delegates.GUICallback updateChannelsCallback;

        //Keyboard support
        System.Windows.Forms.Keys[] hotkeys = new System.Windows.Forms.Keys[] {
            System.Windows.Forms.Keys.F5, System.Windows.Forms.Keys.F6,
            System.Windows.Forms.Keys.F7, System.Windows.Forms.Keys.F8,
            System.Windows.Forms.Keys.F9, System.Windows.Forms.Keys.F10,
            System.Windows.Forms.Keys.F11, System.Windows.Forms.Keys.F12 };

        /// <summary>
        /// Native call that returns the handle of the window currently in the foreground, used by
        /// ProcessIsFocused.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Ctrl+D, E, B, U, G in order reveals the debug and graph menu entries. debugEnablePos is
        /// the index of the next expected key.
        /// </summary>
        private int[] debugEnableCommand = { (Int32)Keys.D, (Int32)Keys.E, (Int32)Keys.B, (Int32)Keys.U, (Int32)Keys.G };
        private int debugEnablePos = 0;

        /// <summary>
        /// Handles key-down events from the global hook. The Ctrl combinations require Ctrl as the
        /// only modifier. F1 opens help only when this process's window is in the foreground,
        /// because the hook also sees keys typed into other applications.
        /// </summary>
        private void hotKeyEventHandler(object sender, System.EventArgs e)
        {
            UInt16 dumpInfoKey = (UInt16)Keys.F4;
            UInt16 forceDisplayManikinConnectionsKey = (UInt16)Keys.F3;
            UInt16 helpKey = (UInt16)Keys.F1;

            KeyboardListener.UniversalKeyEventArgs ev = (KeyboardListener.UniversalKeyEventArgs)e;

            if (ev.m_Msg == (Int32)KeyboardListener.WindowsMessages.WM_KEYDOWN)
            {
                if (Control.ModifierKeys == Keys.Control)
                {
                    // Any Ctrl key that breaks the sequence resets it without being checked as a
                    // new start. For example, Ctrl+D, Ctrl+D leaves the position at 0. After
                    // completion the position stays at 5, so the next Ctrl key resets it.
                    if (debugEnablePos <= (debugEnableCommand.Length - 1) && ev.m_Key == debugEnableCommand[debugEnablePos])
                    {
                        debugEnablePos++;
                        if (debugEnablePos == debugEnableCommand.Length)
                        {
                            debugToolStripMenuItem.Visible = true;
                            graphToolStripMenuItem.Visible = true;
                        }
                    }
                    else
                    {
                        debugEnablePos = 0;
                    }

                    // Ctrl+F4 dumps connection status and Ctrl+F3 forces manikin connections to
                    // display. Both are checked independently of the debug sequence.
                    if (ev.m_Key == dumpInfoKey)
                        vM.dumpConnectionStatusInfo();

                    if (ev.m_Key == forceDisplayManikinConnectionsKey)
                        vM.forceDisplayManikinConnections();
                }
                else if (ev.m_Key == helpKey)
                {
                    String processName = Process.GetCurrentProcess().ProcessName;

                    if (ProcessIsFocused(processName))
                        ShowHelp();
                }
            }
        }

        /// <summary>
        /// Called from VoiceManager threads. It skips the call while the form is disposing and
        /// swallows the InvalidOperationException Invoke throws when the window handle is gone. The
        /// calling thread waits until the UI work is done.
        /// </summary>
        private void listenForInstructorUpdates()
        {
            if (Disposing || IsDisposed || refreshInstructorListCallback == null)
                return;

            try
            {
                Invoke(refreshInstructorListCallback);
            }
            catch (System.InvalidOperationException) { }
        }

        private void listenForManikinUpdates()
        {
            if (Disposing || IsDisposed || refreshManikinListCallback == null)
                return;

            try
            {
                Invoke(refreshManikinListCallback);
            }
            catch (System.InvalidOperationException) { }
        }

        private void listenForChannelUpdates()
        {
            if (Disposing || IsDisposed || updateChannelsCallback == null)
                return;

            try
            {
                Invoke(updateChannelsCallback);
            }
            catch (System.InvalidOperationException) { }
        }

        private void listenForGuiUpdate()
        {
            if (Disposing || IsDisposed || updateGuiCallback == null)
                return;

            try
            {
                Invoke(updateGuiCallback);
            }
            catch (System.InvalidOperationException) { }

        }

        /// <summary>
        /// Records that a host spoke during the current window. Packets arriving while no link-box
        /// channel exists are ignored.
        /// </summary>
        private void listenForLinkBoxPackets(string host, string ip)
        {
            if (linkBoxChannel != null)
            {
                if (!linkBoxPacketReceived.ContainsKey(host))
                {
                    linkBoxPacketReceived.Add(host, true);
                }
            }
        }

        /// <summary>
        /// Does nothing. It is still registered as the GUI update callback and called from Shown.
        /// </summary>
        private void updateGui()
        {
        }

        /// <summary>
        /// With onlyActiveChannel, only the channel matching VoiceManager's active channel leaves
        /// speak mode. Otherwise every channel form is switched off.
        /// </summary>
        public void turnOffChannelSpeakMode(bool onlyActiveChannel)
        {
            foreach (Form form in MdiChildren)
            {
                if (form is ChannelForm)
                {
                    ChannelForm channel = (ChannelForm)form;
                    if (onlyActiveChannel)
                    {
                        if (channel.getChannelName() == vM.getActiveChannel())
                        {
                            channel.noSpeak();
                            break;
                        }
                    }
                    else
                    {
                        channel.turnOffChannel();
                    }
                }
            }
        }

        /// <summary>
        /// Applies the mute to the first channel whose on/off state is checked, and stops there.
        /// </summary>
        void setMuteManikin(bool muted)
        {
            foreach (Form form in MdiChildren)
            {
                if (form is ChannelForm)
                {
                    ChannelForm channel = (ChannelForm)form;
                    if (channel.m_OnOffChecked == true)
                    {
                        channel.setMuteManikin(muted);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses where speaking is enabled: the link-box channel if present, otherwise the first
        /// switched-on channel connected to the setup manikin, otherwise the first switched-on
        /// channel.
        /// </summary>
        void enableSpeakOnManikinChannel(bool on)
        {
            if (linkBoxChannel != null)
            {
                linkBoxChannel.enableSpeak(on);
            }
            else
            {
                if (!String.IsNullOrEmpty(iaManikinChannelName))
                {
                    foreach (Form form in MdiChildren)
                    {
                        if (form is ChannelForm)
                        {
                            ChannelForm channel = (ChannelForm)form;
                            if (channel.m_OnOffChecked == true && channel.IsConnectedTo(iaManikinChannelName))
                            {
                                channel.enableSpeak(on);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    foreach (Form form in MdiChildren)
                    {
                        if (form is ChannelForm)
                        {
                            ChannelForm channel = (ChannelForm)form;
                            // Just enable first active channel
                            if (channel.m_OnOffChecked == true)
                            {
                                channel.enableSpeak(on);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the attendee list of each channel window from VoiceManager's channel table. For
        /// a channel with no window, it creates one from the first non-local attendee's type and
        /// returns. A call therefore opens at most one new window; for example, with two new
        /// channels the second appears on the next update.
        /// </summary>
        void updateChannels()
        {
            try
            {
                Form[] childCollection = this.MdiChildren;
                // Copied into a case-insensitive dictionary. Two names differing only in case
                // throw here, and the outer handler logs the error.
                Dictionary<string, Dictionary<string, VoiceConfTypes.Attendee>> channels = new Dictionary<string, Dictionary<string, VoiceConfTypes.Attendee>>(vM.getChannels(), StringComparer.OrdinalIgnoreCase);
                foreach (var channel in channels)
                {
                    string cName = channel.Key;

                    bool foundChannel = false;
                    Dictionary<string, VoiceConfTypes.Attendee> attendees = channel.Value;
                    for (int i = 0; i < childCollection.Length; i++)
                    {
                        if (childCollection[i] is ChannelForm)
                        {
                            ChannelForm childForm = (ChannelForm)childCollection[i];
                            try
                            {
                                // This name match is case-sensitive, unlike the dictionary it
                                // iterates.
                                if (childForm.getChannelName() == cName)
                                {
                                    childForm.setAttendeeListView(attendees);
                                    foundChannel = true;
                                }
                            }
                            catch (Exception ex1)
                            {
                                Log.Error(ex1, "updateChannels - inner channel");
                            }
                        }
                    }
                    if (foundChannel == false)
                    {
                        foreach (var item in attendees)
                        {
                            try
                            {
                                VoiceConfTypes.Attendee a = item.Value;
                                string type = a.getType();
                                if (a.getName() == vM.getLocalMachineName())
                                    continue;

                                if (type.Equals("Instructor"))
                                {
                                    if (VoiceConf.ConfigManager.logAudioRouting)
                                    {
                                        ClientWarningManager.@get().reportTrace("updateChannels: createChannelWindow for AttendeeType Instructor with connectedToManikin=false");
                                    }
                                    createChannelWindow(VoiceConf.ChannelType.INSTRUCTOR, channel.Key, attendees, false, true);
                                    return;
                                }
                                else if (type.Equals("Manikin"))
                                {
                                    if (VoiceConf.ConfigManager.logAudioRouting)
                                    {
                                        ClientWarningManager.@get().reportTrace("updateChannels: createChannelWindow for AttendeeType Manikin with connectedToManikin=true");
                                    }
                                    createChannelWindow(VoiceConf.ChannelType.MANIKIN, channel.Key, attendees, true, true);
                                    return;
                                }
                            }
                            catch (Exception ex1)
                            {
                                Log.Error(ex1, "updateChannels - inner attendee");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "updateChannels - outer");
            }
        }

        /// <summary>
        /// Instructor names from the previous refresh. Comparing against it finds which instructors
        /// disconnected.
        /// </summary>
        ArrayList guiInstructorList = new ArrayList();
        /// <summary>
        /// Removes instructors that vanished since the last snapshot from every channel list. In
        /// automatic manikin mode the full list goes to each channel; otherwise the attendee
        /// dialogs refresh. The snapshot is then replaced.
        /// </summary>
        public void displayAttendees()
        {
            ArrayList instructorList = vM.getConnectedInstructors();
            ArrayList disconnectedInstructors = new ArrayList();
            IEnumerator instructorEnum = guiInstructorList.GetEnumerator();
            string attendee = "";
            while (instructorEnum.MoveNext())
            {
                attendee = (string)instructorEnum.Current;
                if (!instructorList.Contains(attendee))
                    disconnectedInstructors.Add(attendee);
            }

            if (disconnectedInstructors.Count > 0)
                removeDisconnectedInstructors(disconnectedInstructors);

            if (vM.mIsManikin == true && VoiceConf.ConfigManager.manualManikinConnect == false)
            {
                Form[] childCollection = this.MdiChildren;

                for (int j = 0; j < childCollection.Length; j++)
                    if (childCollection[j] is ChannelForm)
                        ((ChannelForm)childCollection[j]).setManikinAttendeeListView(instructorList);
            }
            else
            {
                attendeesForm.updateAttendees();
                manikinAttendeesForm.updateManikinAttendees();
            }

            guiInstructorList = instructorList;
        }

        void removeDisconnectedInstructors(ArrayList disconnectedInstructors)
        {
            Form[] childCollection = this.MdiChildren;
            for (int i = 0; i < childCollection.Length; i++)
                if (childCollection[i] is ChannelForm)
                    ((ChannelForm)childCollection[i]).removeDisconnectedListViewAttendees(disconnectedInstructors);
        }

        /// <summary>
        /// Manikin names from the previous refresh, used to detect manikins that left or joined.
        /// </summary>
        ArrayList guiManikinList = new ArrayList();
        /// <summary>
        /// Compares connected manikins with the last snapshot. Departed ones get their channels
        /// closed (and an offline status if they were the setup manikin); new ones get a channel
        /// unless manual connect is configured.
        /// </summary>
        private void refreshManikinList()
        {
            ArrayList manikinList = vM.getConnectedManikins();
            ArrayList disconnectedManikins = new ArrayList();
            IEnumerator manikinsEnum = guiManikinList.GetEnumerator();
            string manikin = "";
            while (manikinsEnum.MoveNext())
            {
                manikin = (string)manikinsEnum.Current;
                if (!manikinList.Contains(manikin))
                {
                    disconnectedManikins.Add(manikin);

                    if (iaManikinChannelName != null && manikin == iaManikinChannelName)
                    {
                        SendLinkStatus(LinkStatusLink.ManikinChannel, LinkStatusStatus.Offline);
                    }
                }
            }

            if (disconnectedManikins.Count > 0)
            {
                removeDisconnectedChannels(disconnectedManikins);
            }

            ArrayList availableAudioRoutingInstructors = vM.getConnectedARInstructors();
            ArrayList notAvailableAudioRoutingInstructors = new ArrayList();
            // Each instructor in the previous snapshot that no longer offers audio routing gets
            // its routing channel, named "<prefix> <instructor>", switched off but not closed.
            foreach (string instructor in guiInstructorList)
            {
                if (!availableAudioRoutingInstructors.Contains(instructor))
                {
                    notAvailableAudioRoutingInstructors.Add(VoiceConf.ConfigManager.audioRoutingChannelNamePrefix
                        + " " + instructor);
                }
            }

            if (notAvailableAudioRoutingInstructors.Count > 0)
            {
                turnOffDisconnectedChannels(notAvailableAudioRoutingInstructors);
            }

            foreach (string connectedManikin in manikinList)
            {
                if (!VoiceConf.ConfigManager.manualManikinConnect && !guiManikinList.Contains(connectedManikin))
                {
                    if (VoiceConf.ConfigManager.logSignalling)
                        ClientWarningManager.@get().reportTrace("refreshManikinList(): do create Manikin channel: " + connectedManikin);
                    createChannelWindow(VoiceConf.ChannelType.MANIKIN, connectedManikin, null, true, false);

                    if (iaManikinChannelName != null && connectedManikin == iaManikinChannelName)
                    {
                        SendLinkStatus(LinkStatusLink.ManikinChannel, LinkStatusStatus.Online);
                    }
                }
                else
                {
                    if (VoiceConf.ConfigManager.logSignalling)
                        ClientWarningManager.@get().reportTrace("refreshManikinList(): do not create Manikin channel: " + connectedManikin);
                }
            }

            guiManikinList = manikinList;
        }

        /// <summary>
        /// Closes every channel form, not only manikin ones. Forms whose names are connected
        /// manikins first go through removeChannel, and VoiceManager then drops its manikin
        /// connections.
        /// </summary>
        public void removeConnectedMainikinChannels()
        {
            ArrayList removeManikins = vM.getConnectedManikins();
            // lock(this) serializes all channel-list mutations in this class that use the same
            // lock.
            lock (this)
            {
                Form[] myForms = this.MdiChildren;
                ChannelForm myChannel = null;
                for (int i = 0; i < myForms.Length; i++)
                {
                    if (myForms[i] is ChannelForm)
                    {
                        myChannel = (ChannelForm)myForms[i];
                        string cName = myChannel.getChannelName();
                        if (removeManikins.Contains(cName))
                        {
                            removeChannel(cName);
                        }
                        ClientWarningManager.@get().reportTrace("removeConnectedMainikinChannels - Closing channel: " + myChannel.m_ChannelName);
                        myChannel.closeForm(); // this will also delete the connection to the linkbox.
                    }
                }
            }
            vM.removeConnectedManikins();
        }

        /// <summary>
        /// Switches off channels whose names are listed and leaves their windows open.
        /// </summary>
        public void turnOffDisconnectedChannels(ArrayList disconnectedManikins)
        {
            lock (this)
            {
                Form[] myForms = this.MdiChildren;
                ChannelForm myChannel = null;
                for (int i = 0; i < myForms.Length; i++)
                {
                    if (myForms[i] is ChannelForm)
                    {
                        myChannel = (ChannelForm)myForms[i];
                        string cName = myChannel.getChannelName();
                        if (disconnectedManikins.Contains(cName))
                        {
                            myChannel.turnOffChannel();
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Switches off, unregisters and closes every listed channel, then restacks the survivors.
        /// The return value is always true.
        /// </summary>
        public bool removeDisconnectedChannels(ArrayList disconnectedManikins)
        {
            lock (this)
            {
                // With four channels plus the buttons form, MdiChildren.Length is 5, so the check
                // matches and undoes the 18-pixel widening from createChannelWindow.
                if ((this.MdiChildren.Length - 1) == 4)
                    //remove width when the scroll is gone if there was 4 previous channels
                    Width -= 18;
                Form[] myForms = this.MdiChildren;
                ChannelForm myChannel = null;
                for (int i = 0; i < myForms.Length; i++)
                {
                    if (myForms[i] is ChannelForm)
                    {
                        myChannel = (ChannelForm)myForms[i];
                        string cName = myChannel.getChannelName();
                        if (disconnectedManikins.Contains(cName))
                        {
                            myChannel.turnOffChannel();
                            vM.removePrivateChannel(cName, myChannel.channelNumber);
                            myChannel.Close();
                        }
                    }
                }
                return refreshChannelPositions(myChannel, "");
            }
        }

        /// <summary>
        /// Removes the first channel whose name matches ignoring case: it is switched off, its
        /// private channel and number are released, and the window closes. With no match, the
        /// layout is still refreshed.
        /// </summary>
        public bool removeChannel(string cName)
        {
            NetDataLib.ClientWarningManager.@get().reportTrace("removeChannel" + cName);
            lock (this)
            {
                if ((this.MdiChildren.Length - 1) == 4)
                    //remove width when the scroll is gone if there was 4 previous channels
                    Width -= 18;
                Form[] myForms = this.MdiChildren;
                ChannelForm myChannel = null;
                for (int i = 0; i < myForms.Length; i++)
                {
                    if (myForms[i] is ChannelForm)
                    {
                        ChannelForm tempChannel = (ChannelForm)myForms[i];
                        if (cName.Equals(tempChannel.getChannelName(), StringComparison.OrdinalIgnoreCase))
                        {
                            myChannel = tempChannel;
                            myChannel.turnOffChannel();
                            vM.removePrivateChannel(myChannel.getChannelName(), myChannel.channelNumber);
                            break;
                        }
                    }
                }
                if (myChannel != null)
                    myChannel.Close();
                return refreshChannelPositions(myChannel, cName);
            }
        }

        /// <summary>
        /// Restacks channel windows from (0,0) in MdiChildren order, each directly under the
        /// previous one. Numbers, hotkeys and labels are reapplied, lastCreatedChannel and the
        /// buttons form are updated, and the chform argument is overwritten before use.
        /// </summary>
        private bool refreshChannelPositions(ChannelForm chform, string channelRemoved)
        {
            Form[] myForms = this.MdiChildren;
            Point chFormPoint = new Point(0, 0);
            this.firstCreatedChannel = null;
            myForms = this.MdiChildren;
            int channelsLeft = 0;
            for (int j = 0; j < myForms.Length; j++)
            {
                if (myForms[j] is ChannelForm)
                {
                    chform = (ChannelForm)myForms[j];
                    if (this.firstCreatedChannel == null) this.firstCreatedChannel = chform;
                    if (chform.m_ChannelName.Equals(channelRemoved, StringComparison.OrdinalIgnoreCase))
                    {
                        chform.Close();
                    }
                    else
                    {
                        chform.Location = chFormPoint;
                        chFormPoint = new Point(chform.Location.X, chform.Location.Y + chform.Size.Height);
                        // After ten channels the number label is hidden. Otherwise the labels
                        // follow channelNumber, not screen position; for example, channelNumber 2
                        // shows number 3, the F7 shortcut and hotkey F7.
                        if (channelsLeft > 9)
                        {
                            chform.channelFormChannelNumberLabel.Visible = false;
                        }
                        else
                        {
                            Int32 i = chform.channelNumber;
                            chform.channelFormChannelNumberLabel.Text = Translator.resTranslate("ChannelNumber") + (i + 1).ToString();
                            Keys key = hotkeys[i];
                            chform.setHotkey((UInt16)key);
                            chform.m_ShortcutLabel.Text = "(F" + (i + 1 + 4) + ")";
                            chform.SetToolTip(chform.channelFormSpeakOnOffButton, Translator.resTranslate("Press") + " CTRL+" + chform.m_ShortcutLabel.Text + " " + Translator.resTranslate("ToggleLock"));
                            chform.channelFormChannelNumberLabel.Visible = true;
                            chform.m_ShortcutLabel.Visible = true;
                        }

                        channelsLeft++;
                    }
                }
            }

            if (channelsLeft == 0)
                lastCreatedChannel = null;
            else
                lastCreatedChannel = chform;

            btnForm.Location = getEmptyChannelLocation();
            return true;
        }

        /// <summary>
        /// Returns the point just under the bottom channel. Example: last channel at (0,200) with
        /// height 100 gives (0,300), and no channel gives (0,0).
        /// </summary>
        public Point getEmptyChannelLocation()
        {
            if (this.lastCreatedChannel != null)
            {
                return new Point(lastCreatedChannel.Location.X, lastCreatedChannel.Location.Y + lastCreatedChannel.Size.Height);
            }
            else
            {
                return new Point(0, 0);
            }
        }

        /// <summary>
        /// Creates, configures and shows one channel window, registers it with VoiceManager, and
        /// places it under the current last channel. It returns false when the setup-manikin gate,
        /// the channel limit or an exception blocks creation.
        /// </summary>
        public bool createChannelWindow(VoiceConf.ChannelType channelType, String channelName, Dictionary<string, VoiceConfTypes.Attendee> attendees, bool connectedToManikin, bool visibleCloseButton)
        {
            // Once a setup has chosen a manikin, only that channel name or instructor channels may
            // be opened.
            if (!String.IsNullOrEmpty(iaManikinChannelName) &&
                iaManikinChannelName != channelName &&
                channelType != ChannelType.INSTRUCTOR)
            {
                ClientWarningManager.@get().reportTrace("Create channel window - not adding channel - return");
                return false;
            }
            try
            {
                // A negative number means every channel slot is taken. The user is told to
                // disconnect a channel first.
                Int32 channelNo = vM.GetFirstAvailableChannelNumber();
                if (channelNo < 0)
                {
                    MessageBox.Show(Translator.resTranslate("Channel") + " " + channelName +
                        " " + Translator.resTranslate("CantCreateDisconnect"),
                        Translator.resTranslate("ChannelLimitReached"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                else
                {
                    lock (this)
                    {
                        ChannelForm newForm = new ChannelForm(this, channelName, channelNo, connectedToManikin, channelType);
                        newForm.MdiParent = this;

                        newForm.channelFormChannelNumberLabel.Text = Translator.resTranslate("ChannelNumber") + " " + (channelNo + 1).ToString();
                        // Example: channelNo 0 shows number 1, shortcut (F5) and hotkey F5,
                        // matching the hotkeys table.
                        Keys key = hotkeys[channelNo];
                        newForm.setHotkey((UInt16)key);
                        newForm.m_ShortcutLabel.Text = "(F" + (channelNo + 5).ToString() + ")";
                        newForm.SetToolTip(newForm.channelFormSpeakOnOffButton, Translator.resTranslate("Press") + " CTRL+" + newForm.m_ShortcutLabel.Text + " " + Translator.resTranslate("ToggleLock"));
                        newForm.channelFormChannelNumberLabel.Visible = true;
                        newForm.m_ShortcutLabel.Visible = true;

                        newForm.channelFormChannelMembersLabel.Text = Translator.resTranslate("MembersOfChannel") + " " + (channelNo + 1).ToString();
                        newForm.m_NameLabel.Text = "\"" + channelName + "\"";

                        newForm.StartPosition = FormStartPosition.Manual;
                        newForm.Location = getEmptyChannelLocation();
                        lastCreatedChannel = newForm;
                        if (firstCreatedChannel == null)
                            firstCreatedChannel = newForm;

                        btnForm.Location = getEmptyChannelLocation();
                        // The 18-pixel widening happens only when the active-channel count reads
                        // exactly 4. removeChannel and removeDisconnectedChannels undo it.
                        if (vM.GetNumberOfActiveChannels() == 4)
                            //adjust width when the scroll is on
                            Width += 18;

                        // Without an attendee list, a local-only list is built and the channel
                        // registered. The local status is 0 for audio-routing and instructor
                        // channels and 1 for the others. A supplied list is used as given.
                        if (attendees == null)
                        {
                            attendees = new Dictionary<string, VoiceConfTypes.Attendee>(StringComparer.OrdinalIgnoreCase);
                            int status = (channelType == ChannelType.AUDIO_ROUTING ||
                                          channelType == ChannelType.INSTRUCTOR) ? 0 : 1;
                            VoiceConfTypes.Attendee localAttendee =
                                new VoiceConfTypes.Attendee(vM.localMachineName, status,
                                    vM.myType, CM.getLocalIpAddress());
                            attendees.Add(vM.localMachineName, localAttendee);
                            if (VoiceConf.ConfigManager.logSignalling)
                            {
                                string msg =
                                    String.Format(
                                        "createChannelWindow ChType: {0} St: {1} Name: {2} NwName: {3}",
                                        channelType.ToString(), status, localAttendee.getName(),
                                        localAttendee.getNetworkName());
                                ClientWarningManager.@get().reportTrace(msg);
                            }
                            vM.addChannel(channelName, attendees);
                        }

                        // The link-box channel becomes linkBoxChannel. It is re-registered as the
                        // current channel and switched on, and a UDP link opens to the last
                        // attendee whose IP differs from the local address. Keep-alives start, and
                        // closing the window clears linkBoxChannel.
                        if (channelType == VoiceConf.ChannelType.LINKBOX)
                        {
                            if (VoiceConf.ConfigManager.logSignalling)
                            {
                                ClientWarningManager.@get().reportTrace(
                                    "createChannelWindow: ChannelType is LinkBox");
                            }
                            linkBoxChannel = newForm;
                            newForm.channelFormChannelLabel.Text = Translator.resTranslate("ManikinChannel");
                            newForm.m_OnOffChecked = false;
                            newForm.channelFormAddAttendeesButton.Visible = false;
                            newForm.BackgroundImage = Properties.Resources.backgroundManikinChannel;
                            newForm.setAttendeeListView(attendees);
                            vM.addChannel(channelName, attendees);
                            vM.setCurrentChannelType(channelType);
                            vM.setChannelData(channelName, 1);
                            newForm.turnOnChannel();

                            String localIp = CM.getLocalIpAddress();
                            VoiceConfTypes.Attendee other = null;

                            foreach (string attendeeKey in attendees.Keys)
                            {
                                VoiceConfTypes.Attendee item = attendees[attendeeKey];
                                if (item.getIP() != localIp)
                                {
                                    other = item;
                                }
                            }

                            if (other != null)
                            {
                                vM.enableLinkBoxUDPConnection(other);
                            }
                            newForm.m_NameLabel.Text = Properties.Resources.LabelWithSimPadLinkBox;
                            vM.StartLinkBoxKeepAlive();
                            newForm.FormClosing += linkBoxClosing;
                        }
                        else if (channelType == VoiceConf.ChannelType.MANIKIN)
                        {
                            if (VoiceConf.ConfigManager.logSignalling)
                            {
                                ClientWarningManager.@get().reportTrace(
                                    "createChannelWindow: ChannelType is MANIKIN");
                            }
                            newForm.channelFormChannelLabel.Text = Translator.resTranslate("ManikinChannel");
                            newForm.m_OnOffChecked = true;
                            if (!vM.mIsManikin)
                            {
                                try
                                {
                                    EventWaitHandle.OpenExisting(channelName).Close();
                                }
                                catch (WaitHandleCannotBeOpenedException)
                                {
                                    newForm.m_OnOffChecked = false;
                                }
                            }
                            newForm.channelFormAddAttendeesButton.Visible = false;
                            newForm.setManikinAttendeeListView(vM.getConnectedInstructors());
                            vM.setChannelData(channelName, newForm.m_OnOffChecked ? 1 : 0);
                            if (newForm.m_OnOffChecked)
                            {
                                newForm.turnOnChannel();
                            }
                            else
                            {
                                newForm.turnOffChannel();
                            }

                            if (vM.mIsManikin && channelType == ChannelType.MANIKIN)
                                newForm.speak();
                        }
                        else if (channelType != VoiceConf.ChannelType.MANIKIN)
                        {
                            if (channelType == VoiceConf.ChannelType.INSTRUCTOR)
                            {
                                if (VoiceConf.ConfigManager.logSignalling)
                                {
                                    ClientWarningManager.@get().reportTrace(
                                        "createChannelWindow: ChannelType is INSTRUCTOR");
                                }
                                newForm.channelFormChannelLabel.Text = Translator.resTranslate("InstructorChannel");
                            }
                            if (channelName.Contains(VoiceConf.ConfigManager.audioRoutingChannelNamePrefix) ||
                                channelType == ChannelType.LINK_BOX_1)
                            {
                                newForm.channelFormChannelLabel.Text = Properties.Resources.LabelRemote + " " + Translator.resTranslate("ManikinChannel");
                                newForm.m_NameLabel.Text = Properties.Resources.LabelWith1stGenLinkBox;
                            }
                            if (channelName.Contains(VoiceConf.ConfigManager.linkBoxG2ChannelNamePrefix) ||
                                channelType == ChannelType.LINK_BOX_2)
                            {
                                newForm.channelFormChannelLabel.Text = "Remote " + Translator.resTranslate("ManikinChannel");
                                newForm.m_NameLabel.Text = "w/2nd gen. linkbox";
                            }
                            if (channelName.Contains(VoiceConf.ConfigManager.virtualChannelNamePrefix) ||
                                channelType == ChannelType.VIRTUAL_REMOTE)
                            {
                                newForm.channelFormChannelLabel.Text = "Remote " + Translator.resTranslate("ManikinChannel");
                                newForm.m_NameLabel.Text = "Virtual Simulator";
                            }

                            if (channelType == ChannelType.AUDIO_ROUTING)
                            {
                                if (VoiceConf.ConfigManager.logSignalling)
                                {
                                    ClientWarningManager.@get().reportTrace(
                                        "createChannelWindow: ChannelType is AUDIO_ROUTING");
                                }
                                if (vM.mIsManikin)
                                {
                                    newForm.channelFormChannelLabel.Text = Translator.resTranslate("ManikinChannel");
                                    newForm.m_NameLabel.Text = Properties.Resources.LabelWith1stGenLinkBox;
                                }
                                else
                                {
                                    newForm.channelFormChannelLabel.Text = Translator.resTranslate("ManikinChannel");
                                    newForm.m_NameLabel.Text = Properties.Resources.LabelWith1stGenLinkBox;
                                }
                            }

                            if (channelType == ChannelType.VIRTUAL)
                            {
                                if (VoiceConf.ConfigManager.logSignalling)
                                {
                                    ClientWarningManager.@get().reportTrace(
                                        "createChannelWindow: ChannelType is VIRTUAL");
                                }
                                newForm.channelFormChannelLabel.Text = Translator.resTranslate("ManikinChannel");
                                newForm.m_NameLabel.Text = "Virtual Simulator";
                            }

                            newForm.m_OnOffChecked = false;
                            newForm.channelFormSpeakOnOffButton.Enabled = true;
                            newForm.channelFormOnOffButtonPictureBox.Image =
                                Properties.Resources.button_ON;
                            newForm.setAttendeeListView(attendees);
                            newForm.turnOnChannel();

                            vM.setChannelData(channelName, 1);
                        }

                        newForm.channelFormCloseChannelButtonPictureBox.Visible = visibleCloseButton;
                        newForm.Show();

                        // A manikin channel named like the wanted host becomes the setup manikin
                        // channel and is reported online on the pipes.
                        if (newForm.ChannelType == VoiceConf.ChannelType.MANIKIN &&
                            newForm.getChannelName().Equals(HostWantedByIASetup, StringComparison.OrdinalIgnoreCase))
                        {
                            newForm.turnOnChannel();
                            iaManikinChannelName = newForm.m_ChannelName;
                            SendLinkStatus(LinkStatusLink.ManikinChannel, LinkStatusStatus.Online);
                        }
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                ClientWarningManager.@get().reportException(ex, "ErrorCreatingChannel");
                MessageBox.Show(Translator.resTranslate("ErrorCreatingChannel"), Translator.resTranslate("CreateChannel"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Clears the link-box reference so later commands fall back to the local player and other
        /// channels.
        /// </summary>
        void linkBoxClosing(object sender, FormClosingEventArgs e)
        {
            linkBoxChannel = null;
        }

        WaveLib.MixerLib.Speaker masterSpeaker;
        WaveLib.MixerLib.MicPhone masterMicrophone;

        /// <summary>
        /// Tick marks are set to a tenth of each slider range (for example 0 to 65535 gives 6553).
        /// Microphone and speaker are unmuted so the sliders show real levels, and the saved
        /// speaker mute is then reapplied.
        /// </summary>
        void initVolumes()
        {
            configForm.InstructorSpeakerVolumeTB.TickFrequency = (configForm.InstructorSpeakerVolumeTB.Maximum - configForm.InstructorSpeakerVolumeTB.Minimum) / 10;
            configForm.InstructorMicVolumeTB.TickFrequency = (configForm.InstructorMicVolumeTB.Maximum - configForm.InstructorMicVolumeTB.Minimum) / 10;

            vM.Mic.UnMuteMic();
            vM.masterSpeaker.UnMuteSpeaker();

            displaySpeakerVolume();
            displayMicVolume();

            if (VoiceConf.ConfigManager.sGet().InstructorSpeakerMutedSetting == true)
            {
                InstructorSpeakerMute(true);
            }
        }

        /// <summary>
        /// Copies the device speaker volume into the slider while unmuted. Failures such as a value
        /// outside the slider range are ignored.
        /// </summary>
        public void displaySpeakerVolume()
        {
            try
            {
                if (!vM.isSpeakerMuted())
                {
                    uint volume = 0;
                    vM.masterSpeaker.GetMasterSpeakerVolume(ref volume);
                    configForm.InstructorSpeakerVolumeTB.Value = (int)volume;
                }
            }
            catch
            {
            }
        }

        public void displayMicVolume()
        {
            try
            {
                if (!vM.Mic.isMicMuted)
                {
                    uint volume = 0;
                    vM.Mic.GetMicVol(ref volume);
                    configForm.InstructorMicVolumeTB.Value = (int)volume;
                }
            }
            catch (Exception)
            {
            }
        }

        bool showStatistics;
        System.Windows.Forms.Timer checkLinkBoxConnectedTimer = null;
        /// <summary>
        /// Slider moves set the master speaker volume directly. The slider minimum keeps the uint
        /// cast non-negative only if that minimum is not below zero.
        /// </summary>
        public void trkSpeakerVolume_Scroll(object sender, EventArgs e)
        {
            vM.masterSpeaker.SetMasterSpeakerVolume((uint)configForm.InstructorSpeakerVolumeTB.Value);
        }

        /// <summary>
        /// Moving the microphone slider also clears a mute and unticks the mute box. Errors are
        /// ignored.
        /// </summary>
        public void trkMicVolume_Scroll(object sender, EventArgs e)
        {
            try
            {
                vM.Mic.SetMicVolume((uint)configForm.InstructorMicVolumeTB.Value);
                if (vM.Mic.isMicMuted)
                {
                    vM.Mic.UnMuteMic();
                    configForm.InstructorMicMuteCheckBox.Checked = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Muting silences all output, zeroes the slider and saves the setting. Unmuting restores
        /// the slider from the device volume before unmuting, and saves that too.
        /// </summary>
        public void InstructorSpeakerMute(bool muted)
        {
            if (muted)
            {
                vM.muteAll();
                configForm.InstructorSpeakerVolumeTB.Value = 0;
                configForm.InstructorSpeakerMuteCheckBox.Checked = true;
                VoiceConf.ConfigManager.sGet().InstructorSpeakerMutedSetting = true;
            }
            else
            {
                uint volume = 0;
                vM.masterSpeaker.GetMasterSpeakerVolume(ref volume);
                configForm.InstructorSpeakerVolumeTB.Value = (int)volume;
                configForm.InstructorSpeakerMuteCheckBox.Checked = false;
                vM.unMuteAll();
                VoiceConf.ConfigManager.sGet().InstructorSpeakerMutedSetting = false;
            }
        }

        /// <summary>
        /// Syncs the microphone with the mute box. Muting zeroes the slider, and unmuting restores
        /// it from the device level read after unmuting.
        /// </summary>
        public void muteMicrophoneCheckBox_CheckedChanged()
        {
            if (configForm.InstructorMicMuteCheckBox.Checked)
            {
                if (!vM.Mic.isMicMuted)
                {
                    vM.Mic.MuteMic();
                    configForm.InstructorMicVolumeTB.Value = 0;
                }
            }
            else
            {
                if (vM.Mic.isMicMuted)
                {
                    uint volume = 0;
                    vM.Mic.UnMuteMic();
                    vM.Mic.GetMicVol(ref volume);
                    configForm.InstructorMicVolumeTB.Value = (int)volume;
                }
            }
        }

        /// <summary>
        /// Guards the closing sequence so it runs only once.
        /// </summary>
        private bool formClosing = false;
        private void VoiceConferenceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Mono's Application.Exit raises FormClosing on the open forms again, this one included.
            if (formClosing)
                return;
            formClosing = true;

            int step = 0;
            ClientWarningManager.@get().reportTrace("VoiceConferenceForm_FormClosing, Step " + step); ++step;

            // Timers are disabled first so no tick starts discovery, reconnects or link checks
            // during teardown. Discovery, pipes, channel forms, statistics and VoiceManager are
            // then stopped in that order, with a numbered trace after each step.
            reConnectTimer.Enabled = false;
            reEvaluateBonjourDataTimer.Enabled = false;
            acceptAllClientsTimer.Enabled = false;
            checkLinkBoxConnectedTimer.Enabled = false;

            ClientWarningManager.@get().reportTrace("VoiceConferenceForm_FormClosing, Step " + step); ++step;

            VoiceConf.mDNSForVCA.@get().StopDiscovery();
            VoiceConf.mDNSForVCA.@get().Dispose();

            ClientWarningManager.@get().reportTrace("VoiceConferenceForm_FormClosing, Step " + step); ++step;

            if (filePipeServer != null)
                filePipeServer.Stop();

            if (livePipeServer != null)
                livePipeServer.Stop();

            ClientWarningManager.@get().reportTrace("VoiceConferenceForm_FormClosing, Step " + step); ++step;

            stopAllChannelForms();

            ClientWarningManager.@get().reportTrace("VoiceConferenceForm_FormClosing, Step " + step); ++step;

            if (StatisticsForm != null)
            {
                StatisticsForm.Stop();
            }
            ClientWarningManager.@get().reportTrace("VoiceConferenceForm_FormClosing, Step " + step); ++step;

            if (vM != null)
            {
                ClientWarningManager.@get().reportTrace("VoiceConferenceForm_FormClosing, Step " + step); ++step;

                vM.Stop();
                vM = null; // shouldn't be any other thread at this point, so lets free any resources
                ClientWarningManager.@get().reportTrace("VoiceConferenceForm_FormClosing, Step " + step); ++step;
            }

            ClientWarningManager.@get().reportTrace("VoiceConferenceForm_FormClosing, Step " + step); ++step;
            System.Windows.Forms.Application.Exit();
            ClientWarningManager.@get().reportTrace("VoiceConferenceForm_FormClosing, Step " + step); ++step;
        }

        /// <summary>
        /// New instructor channel named "machine:N". N is the next free channel number plus one,
        /// which PeekFirstAvailableChannelNumber reads without reserving; for example, machine PC1
        /// with slot 0 free gives "PC1:1".
        /// </summary>
        public void emptyChannelButton_Click(object sender, EventArgs e)
        {
            createChannelWindow(ChannelType.INSTRUCTOR, vM.localMachineName + ":" + (vM.PeekFirstAvailableChannelNumber() + 1), null, false, true);
        }

        /// <summary>
        /// Refreshes both sliders from the devices before showing the configuration window.
        /// </summary>
        private void configurationsToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            displayMicVolume();
            displaySpeakerVolume();
            configForm.Show();
            configForm.Activate();
            configForm.BringToFront();
        }

        private void exitToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Gates pipe commands until the window has been shown.
        /// </summary>
        bool shown = false;
        /// <summary>
        /// Pipe messages are accepted from this point. The four GUI callbacks run once to catch up
        /// on connections made during startup, and then a command-line setup is replayed through
        /// the normal setup handler.
        /// </summary>
        public void VoiceConferenceForm_Shown(object sender, System.EventArgs e)
        {
            shown = true;
            refreshInstructorListCallback();
            refreshManikinListCallback();
            updateGuiCallback();
            updateChannelsCallback();

            if (Environment.CommandLine.Contains("/Setup="))
            {
                // Add setup message from command line to message handler
                String setup = Environment.CommandLine.Substring(Environment.CommandLine.IndexOf("/Setup=") + "/Setup=".Length);
                String mode = setup.Substring(setup.IndexOf("Mode:") + "Mode:".Length);
                mode = mode.Substring(0, mode.IndexOf(";"));
                string host = setup.Substring(setup.IndexOf("Host:") + "Host:".Length);
                PipeMessagePacket msg = new PipeMessagePacket();
                msg.Mode = mode;
                msg.Host = host;
                msg.Id = "Setup";
                Invoke(new MessagePipe.MessageReceivedHandler(PipeMessageHandler), new object[] { null, null, msg });
            }
        }

        /// <summary>
        /// Opens the license page, which sits in a Licenses folder next to the executable, as a
        /// file URL.
        /// </summary>
        private void menuItemAboutSAPSCommunicationCentre_Click(object sender, EventArgs e)
        {
            AboutView.ShowWindow("file://" + Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"Licenses\LegalInfo.html"), null, null);
        }

        /// <summary>
        /// Starts the documentation viewer with a doc= argument that names the help content.
        /// </summary>
        private void ShowHelp()
        {
            string SAPSProductName = "voiceConferenceHelp";
            // The documentation viewer path is read from HKLM; without the key no help is shown.
            RegistryKey dviKey = Registry.LocalMachine.OpenSubKey(@"Software\Zalrevel Medical\Zalrevel DOcumentation Viewer", false);
            object dviValue = dviKey == null ? null : dviKey.GetValue("Path");
            if (dviValue == null)
                return;
            string dviPath = dviValue.ToString();
            string SAPSDocumentationViewerPath = Path.Combine(dviPath, "DocumentationViewer.exe");
            string arguments = "doc=" + SAPSProductName;

            Process.Start(new ProcessStartInfo() { FileName = SAPSDocumentationViewerPath, Arguments = arguments });
        }

        private void helpToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Opens a new device configuration window, bound to VoiceManager's device settings, on
        /// each click.
        /// </summary>
        private void selectDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceConfigurationForm myDeviceForm = new DeviceConfigurationForm(vM.getDeviceConfiguration(), this);
            myDeviceForm.Show();
        }
        
        /// <summary>
        /// Only marshals itself onto the UI thread. It does no work of its own.
        /// </summary>
        public void soundQualityChanged()
        {
            if (InvokeRequired == true)
            {
                Invoke(new ConfigManager.SoundQualityChangedHandler(soundQualityChanged));
            }
        }
        
        /// <summary>
        /// Device-change notifications are re-invoked on the UI thread before being passed on to
        /// VoiceManager. The same applies to the input and audio-route handlers.
        /// </summary>
        public void outputDeviceChanged(AudioDevice dev)
        {
            if (InvokeRequired == true)
            {
                Invoke(new DeviceChangedHandler(outputDeviceChanged), new Object[] { dev });
                return;
            }
            vM.outputDeviceChanged(dev);
        }

        public void inputDeviceChanged(AudioDevice dev)
        {
            if (InvokeRequired == true)
            {
                Invoke(new DeviceChangedHandler(inputDeviceChanged), new Object[] { dev });
                return;
            }
            vM.inputDeviceChanged(dev);
        }

        public void audioRouteOutputDeviceChanged(AudioDevice dev)
        {
            if (InvokeRequired == true)
            {
                Invoke(new DeviceChangedHandler(audioRouteOutputDeviceChanged), new Object[] { dev });
                return;
            }
            vM.audioRouteOutputDeviceChanged(dev);
        }

        /// <summary>
        /// Enabling audio routing closes the existing channels and opens the routing channel,
        /// returning before any diagnostic dumps. Disabling removes the routing channel and dumps
        /// state when audio-routing or signalling logging is on.
        /// </summary>
        public void audioRouteEnabledChanged(bool audioRouteEnabled)
        {
            vM.setSenderIsManikinWithFirstGenLinkbox(audioRouteEnabled);
            if (audioRouteEnabled == true)
            {
                removeConnectedMainikinChannels();
                createAudioRoutingChannel();
                return;
            }
            else
            {
                removeAudioRoutingChannel();
            }
            if (VoiceConf.ConfigManager.logAudioRouting || VoiceConf.ConfigManager.logSignalling)
            {
                vM.DumpInfo();
            }
            if (VoiceConf.ConfigManager.logAudioRouting || VoiceConf.ConfigManager.logSignalling)
            {
                vM.dumpConnectionStatusInfo();
            }
        }

        /// <summary>
        /// Same flow as audioRouteEnabledChanged, but the flag controls the virtual-manikin
        /// channel.
        /// </summary>
        public void virtualManikinEnabledChanged(bool audioRouteEnabled)
        {
            vM.setSenderIsVirtualManikin(audioRouteEnabled);
            if (audioRouteEnabled == true)
            {
                removeConnectedMainikinChannels();
                createVirtualManikinChannel();
                return;
            }
            else
            {
                removeVirtualManikinChannel();
            }
            if (VoiceConf.ConfigManager.logAudioRouting || VoiceConf.ConfigManager.logSignalling)
            {
                vM.DumpInfo();
            }
            if (VoiceConf.ConfigManager.logAudioRouting || VoiceConf.ConfigManager.logSignalling)
            {
                vM.dumpConnectionStatusInfo();
            }
        }

        /// <summary>
        /// Failures are logged rather than shown, on top of createChannelWindow's own error
        /// handling.
        /// </summary>
        public void createAudioRoutingChannel()
        {
            ClientWarningManager.@get().reportTrace("VoiceConferenceForm: Creating Audio Routing channel");
            try
            {
                createChannelWindow(VoiceConf.ChannelType.AUDIO_ROUTING, audioRoutingChannelName, null, false, false);
            }
            catch (Exception ex)
            {
                ClientWarningManager.@get().reportException(ex, "Failed to create channel for Audio Routing.");
            }
        }

        public void removeAudioRoutingChannel()
        {
            ClientWarningManager.@get().reportTrace("VoiceConferenceForm: Removing Audio Routing channel");
            try
            {
                removeChannel(audioRoutingChannelName);
            }
            catch (Exception ex)
            {
                ClientWarningManager.@get().reportException(ex, "Failed to remove channel for Audio Routing.");
            }
        }

        public void createVirtualManikinChannel()
        {
            ClientWarningManager.@get().reportTrace("VoiceConferenceForm: Creating Virtual Manikin channel");
            try
            {
                createChannelWindow(VoiceConf.ChannelType.VIRTUAL, virtualManikinChannelName, null, false, false);
            }
            catch (Exception ex)
            {
                ClientWarningManager.@get().reportException(ex, "Failed to create channel for Audio Routing.");
            }
        }

        public void removeVirtualManikinChannel()
        {
            ClientWarningManager.@get().reportTrace("VoiceConferenceForm: Removing Virtual Manikin channel");
            try
            {
                removeChannel(virtualManikinChannelName);
            }
            catch (Exception ex)
            {
                ClientWarningManager.@get().reportException(ex, "Failed to remove channel for Virtual Manikin.");
            }
        }

        /// <summary>
        /// Stops every channel form while closing, before VoiceManager itself is stopped.
        /// </summary>
        private void stopAllChannelForms()
        {
            Form[] myForms = this.MdiChildren;
            for (int i = 0; i < myForms.Length; i++)
            {
                if (myForms[i] is ChannelForm)
                {
                    ((ChannelForm)myForms[i]).Stop();
                }
            }

        }

        /// <summary>
        /// Reads a build label from the first line of ver.txt. "BuildX rest" gives "BuildX", "v
        /// Build7" gives "v Build7", and a single word or missing file gives N/A. An empty file
        /// fails on the null line, and the exception is caught.
        /// </summary>
        private string GetVersionAndBuildInfoFromFile()
        {
            string fileName = Application.StartupPath + "\\ver.txt";
            if (File.Exists(fileName))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(fileName))
                    {
                        String[] buildStr = sr.ReadLine().Split(' ');
                        if (buildStr.Length > 1)
                        {
                            if (buildStr[0].IndexOf("Build") == 0)
                            {
                                return buildStr[0];
                            }
                            else if (buildStr[1].IndexOf("Build") == 0)
                            {
                                return buildStr[0] + " " + buildStr[1];
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
            return "N/A";
        }

        /// <summary>
        /// The dialog is disposed after use, and only OK starts a manual connection.
        /// </summary>
        private void connectManuallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (ManualConnectDialog dialog = new ManualConnectDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ManualConnect(dialog.ResultHost, dialog.ResultIP);
                }
            }
        }

        /// <summary>
        /// Any open debug window is closed and replaced by a fresh one. The graph menu behaves the
        /// same way.
        /// </summary>
        private void debugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (debugForm != null)
            {
                debugForm.Close();
            }

            debugForm = new DebugForm(this);
            debugForm.Show();
            debugForm.Activate();
            debugForm.BringToFront();
        }

        private void graphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (graphForm != null)
            {
                graphForm.Close();
            }

            graphForm = new GraphForm(this);
            graphForm.Show();
            graphForm.Activate();
            graphForm.BringToFront();
        }

        /// <summary>
        /// Repositions the buttons form once the form loads, in case channels were created during
        /// construction.
        /// </summary>
        private void VoiceConferenceForm_Load(object sender, EventArgs e)
        {
            btnForm.Location = getEmptyChannelLocation();
        }

        /// <summary>
        /// Returns the declaring type and name of the caller, taken from stack frame 1.
        /// </summary>
        public string __Function()
        {
            StackTrace stackTrace = new StackTrace();
            return stackTrace.GetFrame(1).GetMethod().ReflectedType + " " + stackTrace.GetFrame(1).GetMethod().Name;
        }

        private void connectToLinkBoxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LinkBoxConnectDialog linkBoxDialog = new LinkBoxConnectDialog(this);
            linkBoxDialog.ShowDialog(this);
        }

        /// <summary>
        /// Removes the channel of each manikin in the last snapshot. removeChannel does not modify
        /// guiManikinList, so iterating it here is stable.
        /// </summary>
        private void removeAllManikinChannels()
        {
            foreach (string m in guiManikinList)
                removeChannel(m);
        }

        /// <summary>
        /// Joins this instructor to a second-generation link box. The attendee pair is the link box
        /// (disconnected, resolved IP) and the local machine (connected). A channel is created if
        /// none exists, or its attendees are replaced when the address or IP is not listed. The
        /// two-second packet check then starts.
        /// </summary>
        public void ConnectToLinkBox(string linkBoxAddress)
        {
            NetDataLib.ClientFacade.sGet().LinkBoxChannelName = vM.getLinkBox2ndGenChannelName();

            Dictionary<string, VoiceConfTypes.Attendee> attendees = new Dictionary<string, VoiceConfTypes.Attendee>(StringComparer.OrdinalIgnoreCase);
            string ip = ResolveHostName(linkBoxAddress);
            attendees.Add(linkBoxAddress, new VoiceConfTypes.Attendee(linkBoxAddress, (Int32)VoiceConf.MemberStatus.DISCONNECTED, "Manikin", ip));
            attendees.Add(vM.getLocalMachineName(), new VoiceConfTypes.Attendee(vM.getLocalMachineName(), (Int32)VoiceConf.MemberStatus.CONNECTED, "Instructor", VoiceConf.ConfigManager.sGet().getLocalIpAddress()));

            if (linkBoxChannel == null)
            {
                // A previous setup manikin channel is removed, and the link-box name becomes the
                // setup name so the createChannelWindow gate accepts it.
                if (iaManikinChannelName != null)
                {
                    removeChannel(iaManikinChannelName);
                }

                iaManikinChannelName = vM.getLinkBox2ndGenChannelName();
                createChannelWindow(VoiceConf.ChannelType.LINKBOX, vM.getLinkBox2ndGenChannelName(), attendees, false, true);
            }
            else
            {
                // Either the host name or the resolved IP missing from the list triggers the
                // refresh. Every listed attendee and its UDP link is dropped before the new pair
                // is registered.
                if (!linkBoxChannel.listViewContains(linkBoxAddress) || !linkBoxChannel.listViewContains(ip))
                {
                    // remove all existing managerdevices and their entries
                    foreach (ListViewItem attendee in linkBoxChannel.channelFormAttendeesListView.Items)
                    {
                        vM.removeChannelAttendee(vM.getLinkBox2ndGenChannelName(), attendee.SubItems[0].Text);
                        vM.disableLinkBoxUDPConnection(attendee.SubItems[0].Text);
                    }

                    vM.addChannel(vM.getLinkBox2ndGenChannelName(), attendees);
                    vM.setCurrentChannelType(VoiceConf.ChannelType.LINKBOX);

                    linkBoxChannel.setAttendeeListView(attendees);
                    vM.setChannelData(vM.getLinkBox2ndGenChannelName(), 1);
                    linkBoxChannel.turnOnChannel();

                    String localIp = CM.getLocalIpAddress();

                    foreach (string key in attendees.Keys)
                    {
                        VoiceConfTypes.Attendee item = attendees[key];
                        if (item.getIP() != localIp)
                        {
                            vM.enableLinkBoxUDPConnection(item);
                        }
                    }
                }
            }

            if (checkLinkBoxConnectedTimer != null)
            {
                checkLinkBoxConnectedTimer.Start();
            }
            vM.setSenderIsManikinWithSecondGenLinkbox(true);
        }

        /// <summary>
        /// Returns the first IPv4 address for the name. An IPv4 literal maps to itself, and a
        /// lookup failure or an IPv6-only result returns the input unchanged.
        /// </summary>
        internal static String ResolveHostName(string name)
        {
            String resolved = name;
            try
            {
                foreach (IPAddress addr in Dns.GetHostAddresses(name))
                {
                    if (addr.AddressFamily == AddressFamily.InterNetwork)
                    {
                        resolved = addr.ToString();
                        break;
                    }
                }
            }
            catch (Exception) { }
            return resolved;
        }

        /// <summary>
        /// Broadcasts a link status on whichever pipes exist.
        /// </summary>
        private void SendLinkStatus(LinkStatusLink link, LinkStatusStatus status)
        {
            if (filePipeServer != null)
            {
                filePipeServer.SendLinkStatus(link, status);
            }
            if (livePipeServer != null)
            {
                livePipeServer.SendLinkStatus(link, status);
            }
        }


        /// <summary>
        /// Throws for an empty name. Returns true when the main window of any process with that
        /// name is in the foreground, so another instance of the same program also counts.
        /// </summary>
        public bool ProcessIsFocused(string processname)
        {
            if (processname == null || processname.Length == 0)
            {
                throw new ArgumentNullException("processname");
            }

            Process[] processes = Process.GetProcessesByName(processname);
            IntPtr foregroundWindow = GetForegroundWindow();

            foreach (Process process in processes)
            {
                if (process.MainWindowHandle.Equals(foregroundWindow))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Reports a microphone state change on the live pipe only, as "channel=True" or
        /// "channel=False".
        /// </summary>
        public void OnChannelMicOpenChanged(string m_ChannelName, bool open)
        {
            //Send micOpenStatus to pipe;
            if (livePipeServer != null)
            {
                PipeMessagePacket packet = new PipeMessagePacket();
                packet.Id = "MicOpenStatus";
                packet.Revision = "0";
                packet.Value = m_ChannelName + "=" + open;
                livePipeServer.SendMessage(packet);
            }
        }

        /// <summary>
        /// After a SimMan setup, offers to disable sound effects on the audio-route output. The
        /// prompt is skipped once the user has answered No.
        /// </summary>
        public void AdjustAudioRoutingSpecialEffects()
        {
            try
            {
                if (Settings.Default.ShowSoundDeviceIssueMessagebox != true)
                {
                    return;
                }
                DeviceConf deviceConf = VoiceManager.sGet().getDeviceConfiguration();
                DeviceCollection collection = SlimDX.DirectSound.DirectSound.GetDevices();
                System.Collections.Generic.List<string> devicesWithOpenLoopback = new System.Collections.Generic.List<string>();
                if (collection != null && collection.Count > 0)
                {
                    // Builds the device list passed to the effects helper. Each DirectSound driver
                    // GUID is in the default hyphenated form, wrapped in braces, and empty GUIDs
                    // are skipped.
                    foreach (DeviceInformation device in collection)
                    {
                        if (device.DriverGuid != Guid.Empty)
                        {
                            devicesWithOpenLoopback.Add("{" + device.DriverGuid + "}");
                        }
                    }
                }

                if (deviceConf.outputDevice != null && ChangeSoundSettings.Program.HasEffects(deviceConf.audioRouteOutputDevice.Guid(), devicesWithOpenLoopback))
                {
                    // The window is made topmost so the prompt shows above other applications, and
                    // the previous TopMost value is restored afterwards.
                    bool isTopmost = TopMost;

                    BringToFront();
                    TopMost = true;
                    var answer = MessageBox.Show(this, Properties.Resources.SoundEffectsInformation, Properties.Resources.SoundEffectsInformationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (answer == DialogResult.Yes)
                    {
                        var binPath = Path.GetDirectoryName(Application.ExecutablePath);
                        // Yes runs the sound-settings tool elevated with "-disablefx" and the
                        // comma-joined GUIDs, and waits for it before confirming. No saves the
                        // opt-out; Cancel asks again next time.
                        var p = new ProcessStartInfo {Arguments = "-disablefx " + String.Join(",", devicesWithOpenLoopback), FileName = Path.Combine(binPath, "ChangeSoundSettings.exe"), Verb = "runas"};
                        Process.Start(p).WaitForExit();

                        MessageBox.Show(this, Properties.Resources.SoundEffectsInformationDone);
                    }
                    else if (answer == DialogResult.Cancel)
                    {
                        //Nothing
                    }
                    else if (answer == DialogResult.No)
                    {
                        Settings.Default.ShowSoundDeviceIssueMessagebox = false;
                        Settings.Default.Save();
                    }

                    TopMost = isTopmost;
                }
            }
            catch
            {
                //Probably ChangeSoundSettings not registered
            }
        }
    }
}

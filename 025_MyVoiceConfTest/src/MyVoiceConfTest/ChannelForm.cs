/*
 * Shows one voice-conference channel as a borderless child window, with its attendee list, on/off
 * and speak (microphone open) controls, channel and per-attendee volume, and a live level meter.
 * Speak mode can be switched by the speak button, by a hotkey, by enableSpeak, or on
 * manikin-connected channels by a named system-wide EventWaitHandle. A background thread polls
 * that event every 100 ms and posts speak or noSpeak to the GUI thread with BeginInvoke.
 * KeyOrMouseSetSpeak sets a skip flag so the poller ignores the event change that this form caused
 * itself. networkTrivialNameDictionary maps display names to network names and is shared by list
 * rebuilds, renaming, volume lookups and IsConnectedTo. Stop ends the poller and disposes the
 * meter timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using NetDataLib;

using VoiceConf;

using VoiceConfTypes;
using ClientInfo = VoiceConf.ClientInfo;

namespace MyVoiceConfTest
{
    public class ChannelForm : Form
    {
        /// <summary>
        /// Status values passed to setChannelData and updateChannelAttendee when the channel is
        /// turned on or off.
        /// </summary>
        public const int CHANNEL_STATUS_ON = 1;
        public const int CHANNEL_STATUS_OFF = 0;

        /// <summary>
        /// The order must match the order in which the constructor adds icons to m_ImageList. Some
        /// code uses the raw numbers instead: 0 and 1 for instructor offline and online, 2 and 3
        /// for manikin offline and online.
        /// </summary>
        private enum ImageIndex
        {
            INSTRUCTOR_OFFLINE,
            INSTRUCTOR_ONLINE,
            MANIKIN_OFFLINE,
            MANIKIN_ONLINE
        };

        /// <summary>
        /// Static fields, so each icon is loaded from resources once and then shared by every
        /// ChannelForm.
        /// </summary>
        private struct Icons
        {
            public static Icon MANIKIN_ONLINE = Properties.Resources.manikinOnline;
            public static Icon MANIKIN_OFFLINE = Properties.Resources.iconManikinOffline;
            public static Icon INSTRUCTOR_ONLINE = Properties.Resources.instructorOnline;
            public static Icon INSTRUCTOR_OFFLINE = Properties.Resources.instructorOffline;
        };

        /// <summary>
        /// Shared by all ChannelForm instances, so setAttendeeListView rebuilds only one channel's
        /// list at a time.
        /// </summary>
        private static Object staticObjectLock = new Object();
        /// <summary>
        /// Guards speakOnOffEvent between the poller thread, which reads it, and turnOnChannel and
        /// turnOffChannel, which create, close and null it.
        /// </summary>
        private Object objectLock = new Object();

        /// <summary>
        /// Static, so speak and noSpeak run for only one channel at a time across all channel
        /// windows.
        /// </summary>
        private static Object speakLock = new Object();

        private ImageList m_ImageList = new ImageList();

        public string m_ChannelName;
        public int channelNumber;
        /// <summary>
        /// True while the channel is turned on. speak does nothing unless this is set.
        /// </summary>
        public bool m_OnOffChecked;
        private bool m_IsConnectedToManikin;
        /// <summary>
        /// True while this channel's microphone is open. speak and noSpeak check it so that
        /// repeated calls do nothing.
        /// </summary>
        private bool m_IsSpeakMode;
        /// <summary>
        /// Set by the Ctrl+hotkey toggle. noSpeak clears it so the next toggle press opens the
        /// microphone again.
        /// </summary>
        private bool m_HotKeyToggleSpeakPressed;
        /// <summary>
        /// Set while the plain hotkey is held. It keeps key auto-repeat from calling speak again
        /// until the key-up arrives.
        /// </summary>
        private bool m_HotkeyWalkieTalkiePressed;
        public VoiceConferenceForm m_MainForm;
        /// <summary>
        /// Compared against the key code of each keyboard event. closeForm sets it to 0.
        /// </summary>
        private UInt16 m_Hotkey;
        /// <summary>
        /// Null while the channel is off or was never turned on. turnOnChannel opens or creates it,
        /// and turnOffChannel closes it.
        /// </summary>
        public EventWaitHandle speakOnOffEvent;
        private Thread speakOnOffThread;
        /// <summary>
        /// Loop flag for the poller thread. StopUpdate clears it so the loop exits after its
        /// current pass.
        /// </summary>
        private bool speakOnOffThreadRunning;
        /// <summary>
        /// The event state the poller last acted on. A speak or noSpeak is posted only when the
        /// sampled state differs from it.
        /// </summary>
        private bool lastManikinChannelOnOffState;
        /// <summary>
        /// Keys are display (trivial) names and are compared case-insensitively. Values are network
        /// names. turnOnChannel and turnOffChannel index this by the local trivial name, so that
        /// entry must be present when they run, or the lookup throws.
        /// </summary>
        private Dictionary<String, String> networkTrivialNameDictionary;
        /// <summary>
        /// Captured right after InitializeComponent. ChannelForm_SizeChanged snaps back to this
        /// size, so the window cannot be resized.
        /// </summary>
        private Size channelFormOriginalSize;
        /// <summary>
        /// Created in ChannelForm_Load, not here, so Stop checks it for null.
        /// </summary>
        private System.Windows.Forms.Timer volumeMeterTimer;
        /// <summary>
        /// Shown when the channel is turned off and hidden when it is turned on.
        /// </summary>
        public InactiveOverlay inactiveOverlay;
        private ConfigManager CM;
        private bool mIAConnected;
        /// <summary>
        /// Set by KeyOrMouseSetSpeak just before this form sets or resets speakOnOffEvent itself.
        /// The poller consumes it to skip exactly one detected change.
        /// </summary>
        private bool skipNextspeakOnOffEvent;
        private System.ComponentModel.IContainer components;

        public ChannelForm(VoiceConferenceForm form, string name, int channelnumber, 
            bool connectedToManikin,
            ChannelType channelType) 
        {
            InitializeComponent();

            this.ChannelType = channelType;
            m_IsConnectedToManikin = connectedToManikin;
            CM = ConfigManager.sGet();

            networkTrivialNameDictionary = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);
            // Seeds the map with the local user's trivial name, pointing to this machine's name.
            // turnOnChannel and turnOffChannel depend on this entry.
            networkTrivialNameDictionary.Add(VoiceManager.sGet().localTrivialName.ToLower(), VoiceManager.sGet().getLocalMachineName());

            channelFormOriginalSize = this.Size;

            m_ImageList.ColorDepth = ColorDepth.Depth24Bit;
            // Added in ImageIndex order, so the enum values and the raw indices 0 to 3 select the
            // right icons.
            m_ImageList.Images.Add(Icons.INSTRUCTOR_OFFLINE);
            m_ImageList.Images.Add(Icons.INSTRUCTOR_ONLINE);
            m_ImageList.Images.Add(Icons.MANIKIN_OFFLINE);
            m_ImageList.Images.Add(Icons.MANIKIN_ONLINE);

            channelFormAttendeesListView.SmallImageList = m_ImageList;
            channelFormAttendeesListView.LargeImageList = m_ImageList;

            m_MainForm = form;
            
            m_ChannelName = name;
            this.channelNumber = channelnumber;

            // Created before the ALWAYS_OPEN branch, because turnOnChannel hides the overlay.
            this.inactiveOverlay = new InactiveOverlay(this);

            // Always-open channels cannot gain attendees or be closed from their window, and they
            // start turned on. m_IsConnectedToManikin is already set at this point, so
            // turnOnChannel also opens the named event here.
            if (channelType == ChannelType.ALWAYS_OPEN)
            {
                this.channelFormAddAttendeesButton.Visible = false;
                this.channelFormAddManikinButton.Visible = false;
                this.ControlBox = false;
                this.turnOnChannel();
            }
            // Manikin and link-box channel types hide the add-manikin button. They keep the
            // add-attendees button.
            if (channelType == ChannelType.MANIKIN_INTERNODE ||
                channelType == ChannelType.MANIKIN_SPEAKER ||
                channelType == ChannelType.LINKBOX ||
                channelType == ChannelType.MANIKIN_LINK_BOX_G2 ||
                channelType == ChannelType.MANIKIN_VIRTUAL ||
                channelType == ChannelType.MANIKIN_VIRTUAL_AND_REMOTE)
            {
                this.channelFormAddManikinButton.Visible = false;
            }

            if (m_IsConnectedToManikin) {
                // Starts as "off", so if the named event is already signaled when polling begins,
                // the first pass posts speak.
                this.lastManikinChannelOnOffState = false;
                this.speakOnOffThread =
                    new Thread(new ThreadStart(speakOnOffEventUpdateGUIThread));

                // A background thread, so it does not keep the process alive on exit.
                this.speakOnOffThread.IsBackground = true;
                this.speakOnOffThread.Name = "SpeakOnOff";

                this.speakOnOffThread.Start();
            }

            // Every key event from the shared KeyboardListener reaches hotKeyEventHandler. The
            // handler filters by message type and m_Hotkey.
            KeyboardListener.Instance.s_KeyEventHandler +=
                new EventHandler(hotKeyEventHandler);
        }

        /// <summary>
        /// On a LINKBOX channel, clears the second-generation linkbox sender flag while
        /// VoiceManager still exists, then stops the poller and the meter timer.
        /// </summary>
        ~ChannelForm() {
            if (this.ChannelType == ChannelType.LINKBOX)
            {
                if (!VoiceManager.isDisposed())
                {
                    VoiceManager.sGet().setSenderIsManikinWithSecondGenLinkbox(false);
                }
            }
            this.Stop();
        }
        #region Get/set properties
        public bool IAConnected
        {
            get { return mIAConnected; }
            set { mIAConnected = value; }
        }

        /// <summary>
        /// Set only in the constructor. It decides the visible buttons, the link-box behavior, and
        /// the channel type passed to VoiceManager when speaking.
        /// </summary>
        public ChannelType ChannelType { get; private set; }
        #endregion // Get/set properties

        /// <summary>
        /// Poller loop. WaitOne(0, false) samples whether the manual-reset event is signaled
        /// without waiting and without resetting it. Example: another process signals the event, so
        /// wasOn becomes true while the last state is false and no skip is pending. The loop posts
        /// speak to the GUI thread and records true. When it is later reset, noSpeak is posted.
        /// </summary>
        private void speakOnOffEventUpdateGUIThread()
        {
            this.speakOnOffThreadRunning = true;

            // Starts from the last acted-on state. While speakOnOffEvent is null, gotValue stays
            // false and nothing is posted.
            bool wasOn = this.lastManikinChannelOnOffState;

            while (this.speakOnOffThreadRunning)
            {
                bool gotValue = false;
                // Under objectLock because turnOffChannel may close and null the event between the
                // null check and WaitOne.
                lock (this.objectLock)
                {
                    if (this.speakOnOffEvent != null)
                    {
                        gotValue = true;
                        wasOn =
                            this.speakOnOffEvent.WaitOne(0, false);
                    }
                }

                lock (this.m_MainForm)       // This one avoids a deadlock
                {
                    // BeginInvoke needs a live window handle, so calls are posted only after
                    // creation and before disposal. A missed change is not retried.
                    bool okToDoBeginInvoke =
                        !this.IsDisposed && !this.Disposing && this.Created;

                    // When stopped, this continue skips the sleep, and the loop condition then
                    // ends the thread.
                    if (!this.speakOnOffThreadRunning)
                        continue;

                    if (gotValue && wasOn != this.lastManikinChannelOnOffState)
                    {
                        // This change came from KeyOrMouseSetSpeak in this form, which has already
                        // called speak or noSpeak. Recording the state without posting avoids
                        // doing it twice. The continue also skips the sleep, so the next sample
                        // follows at once.
                        if (this.skipNextspeakOnOffEvent)
                        {
                            this.lastManikinChannelOnOffState = wasOn;

                            this.skipNextspeakOnOffEvent = false;
                            continue;
                        }

                        if (wasOn)
                        {
                            if (okToDoBeginInvoke)
                                this.BeginInvoke(
                                    new MethodInvoker(this.speak));
                        }
                        else
                        {
                            if (okToDoBeginInvoke)
                                this.BeginInvoke(
                                    new MethodInvoker(this.noSpeak));
                        }
                        this.lastManikinChannelOnOffState = wasOn;
                    }
                }
                Thread.Sleep(100);
            }
        }

        ///<summary>
        ///<para>volumeMeterTimer_Tick is called when the volume meter timer elapses. It has to be run on the GUI thread (for it to work).</para>
        ///<param name="sender">The object that raised the event. In this instance, the timer.</param>
        ///<param name="e">The event parameters.</param>
        ///</summary>
        private void volumeMeterTimer_Tick(object sender,
                EventArgs e) {
            try {
                if (!VoiceManager.isDisposed()) {
                    VoiceManager voiceManager = VoiceManager.sGet();
                    if (voiceManager != null) {
                        // Reads the current level for this channel by name. It is clamped so the
                        // meter never gets a value above its Maximum of 100.
                        int vol = (int)voiceManager.volumeMeter.GetVolume(m_ChannelName);
                        if (vol > this.channelFormVolumeMeter.Maximum) {
                            vol = this.channelFormVolumeMeter.Maximum;
                        }
                        this.channelFormVolumeMeter.Value = vol;
                    }
                }
                else {
                    // Once VoiceManager is gone there is nothing to measure, so the timer and the
                    // poller are shut down.
                    Stop();
                }
            }
            catch (Exception) {

            }
        }

        /// <summary>
        /// Ends the poller first, then the meter timer. The timer is null if Load never ran.
        /// </summary>
        public void Stop() {
            StopUpdate();
            if (this.volumeMeterTimer != null) {
                this.volumeMeterTimer.Stop();
                this.volumeMeterTimer.Dispose();
            }
        }

        /// <summary>
        /// Only acts while the poller is marked running. It waits up to 3000 ms for the loop to see
        /// the cleared flag and finish. If it does not, the timeout is reported, the thread is
        /// aborted, and any exception from Abort is reported.
        /// </summary>
        public void StopUpdate() {
            if (this.speakOnOffThreadRunning) {
                this.speakOnOffThreadRunning = false;
                if (this.speakOnOffThread != null &&
                    !this.speakOnOffThread.Join(3000)) {
                    ClientWarningManager.get().reportError("ChannelForm.StopUpdate aborted speakonoff thread");
                    try {
                        this.speakOnOffThread.Abort();
                    } catch (Exception ex) {
                        ClientWarningManager.get().reportException(ex, "ChannelForm.StopUpdate exception: ");
                    }
                }
            }
        }

        public void SetToolTip(Control ctl, string caption) {
            this.m_ToolTip.SetToolTip(ctl, caption);
        }

        /// <summary>
        /// Stores the key code matched in hotKeyEventHandler. closeForm passes 0.
        /// </summary>
        public void setHotkey(UInt16 hk) {
            m_Hotkey = hk;
        }

        /// <summary>
        /// Handles two hotkey modes. Ctrl plus the hotkey on key-down toggles: the first press
        /// turns the channel on and opens the microphone, the next press closes it. The hotkey
        /// alone works as push-to-talk: key-down opens and key-up closes. Only Ctrl by itself
        /// counts, since Ctrl with another modifier fails the equality test and falls to the plain
        /// branch. Key-up only ends push-to-talk, so releasing after a toggle leaves the microphone
        /// open.
        /// </summary>
        private void hotKeyEventHandler(Object sender, EventArgs e) {
            KeyboardListener.UniversalKeyEventArgs universalArgs = (KeyboardListener.UniversalKeyEventArgs)e;
            if (universalArgs.m_Msg == (int)KeyboardListener.WindowsMessages.WM_KEYDOWN) {
                if (Control.ModifierKeys == Keys.Control) {
                    if (universalArgs.m_Key == m_Hotkey) {
                        if (m_HotKeyToggleSpeakPressed) {
                            m_HotKeyToggleSpeakPressed = false;
                            KeyOrMouseSetSpeak(false);
                        }
                        else {
                            m_HotKeyToggleSpeakPressed = true;
                            this.turnOnChannel();
                            KeyOrMouseSetSpeak(true);
                        }
                    }
                }
                else if (universalArgs.m_Key == m_Hotkey) {
                    // Key auto-repeat sends more key-downs while the key is held. The flag lets
                    // only the first one act.
                    if (!m_HotkeyWalkieTalkiePressed) {
                        m_HotkeyWalkieTalkiePressed = true;
                        this.turnOnChannel();
                        KeyOrMouseSetSpeak(true);
                    }
                }
            }
            if (universalArgs.m_Msg == (int)KeyboardListener.WindowsMessages.WM_KEYUP) {
                if (universalArgs.m_Key == m_Hotkey) {
                    if (m_HotkeyWalkieTalkiePressed) {
                        m_HotkeyWalkieTalkiePressed = false;
                        KeyOrMouseSetSpeak(false);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the skip flag before speak or noSpeak, because they Set or Reset speakOnOffEvent.
        /// Without the flag, the poller would see that change as coming from elsewhere and post the
        /// same action again.
        /// </summary>
        private void KeyOrMouseSetSpeak(bool enable) {
            this.skipNextspeakOnOffEvent = true;
            if (enable) {
                speak();
            }
            else {
                noSpeak();
            }
        }

        public String getChannelName()
        {
            return m_ChannelName;
        }

        /// <summary>
        /// Toggles the microphone according to the current speak mode.
        /// </summary>
        private void speakPictureBox_Click(object sender,
                                           EventArgs e) {
            if (m_IsSpeakMode) {
                KeyOrMouseSetSpeak(false);
            }
            else {
                KeyOrMouseSetSpeak(true);
            }
        }


        /// <summary>
        /// Acts only when the requested state differs from the current one, so calling it with the
        /// present state does nothing.
        /// </summary>
        public void enableSpeak(bool on) {
            if (m_IsSpeakMode && !on) {
                KeyOrMouseSetSpeak(false);
            }
            else if (!m_IsSpeakMode && on) {
                KeyOrMouseSetSpeak(true);
            }
        }

        /// <summary>
        /// Sets each manikin attendee on this channel to volume 0 or full volume 1, then refreshes
        /// the percentage column.
        /// </summary>
        public void setMuteManikin(bool mute) {
            VoiceManager voice = VoiceManager.sGet();
            foreach (Attendee attendee in voice.getManikinAttendeeList(m_ChannelName)) {
                voice.SetAttendeeVolume(attendee.getName(), mute ? 0.0f : 1.0f);
            }
            AttendeeVolumeUpdated();
        }


        //turn off recording (speak)
        public void noSpeak() {
            lock (ChannelForm.speakLock) {
                VoiceManager manager = m_MainForm.vM;
                if (manager == null || VoiceManager.isDisposed()) {
                    return;
                }
                if (m_IsSpeakMode) {
                    // Stops recording, then unchecks the instructor speaker mute box on the config
                    // form and unmutes everyone, so playback resumes after talking.
                    manager.stopRecording(true, false, false);
                    this.m_MainForm.configForm.InstructorSpeakerMuteCheckBox.Checked = false;
                    manager.unMuteAll();
                    channelFormSpeakOnOffButton.BackColor = SystemColors.Control;
                    this.BackColor = Color.FromKnownColor(KnownColor.WindowFrame);
                    m_IsSpeakMode = false;
                    // Both hotkey flags are cleared, so a later hotkey press of either kind starts
                    // a fresh speak.
                    m_HotKeyToggleSpeakPressed = false;
                    m_HotkeyWalkieTalkiePressed = false;
                    // The global speak event and, on manikin channels, the named channel event are
                    // reset so that waiters see the microphone closed. turnOffChannel calls this
                    // method before closing the named event, so the handle is still open here.
                    VoiceManager.sGet().speakEvent.Reset();
                    if (m_IsConnectedToManikin) {
                        this.speakOnOffEvent.Reset();
                    }

                    if (this.m_MainForm != null) {
                        this.m_MainForm.OnChannelMicOpenChanged(m_ChannelName, false);
                    }
                }
            }
        }

        //Speak
        public void speak() {
            lock (ChannelForm.speakLock) {
                VoiceManager manager = m_MainForm.vM;
                if (manager == null || VoiceManager.isDisposed()) {
                    return;
                }
                if (!m_IsSpeakMode && m_OnOffChecked) {
                    String oldActiveChannel = manager.getActiveChannel();
                    // A different, non-empty active channel is switched out of speak mode first,
                    // so that only one channel records at a time.
                    if (oldActiveChannel != "" && oldActiveChannel != null && oldActiveChannel != m_ChannelName) {
                        m_MainForm.turnOffChannelSpeakMode(true);
                    }
                    manager.setActiveChannel(m_ChannelName);
                    manager.setCurrentChannelType(this.ChannelType);
                    // Keeps the current wav and remote recording flags from RecordingStatus, and
                    // changes only the microphone part.
                    manager.startRecording(true, manager.RecordingStatus.IsRecordingFromWav, manager.RecordingStatus.IsRecordingFromRemote);
                    channelFormSpeakOnOffButton.BackColor = HighlightColor;
                    channelFormAddAttendeesButton.BackColor = SystemColors.Control;
                    this.BackColor = HighlightColor;
                    m_IsSpeakMode = true;
                    // Signals the global speak event and, on manikin channels, the named channel
                    // event. Both are manual-reset, so they stay signaled until noSpeak resets
                    // them.
                    VoiceManager.sGet().speakEvent.Set();
                    if (m_IsConnectedToManikin) {
                        this.speakOnOffEvent.Set();
                    }

                    if (this.m_MainForm != null) {
                        this.m_MainForm.OnChannelMicOpenChanged(m_ChannelName, true);
                    }
                }
            }
        }

        private void addAttendeesbutton_Click(object sender, EventArgs e) {
            updateAttendeesList();
            m_MainForm.attendeesForm.Show();
        }

        /// <summary>
        /// Fills the shared attendees form with live instructors, with this form as its callee.
        /// Names already in networkTrivialNameDictionary are left out, which includes the local
        /// user.
        /// </summary>
        public void updateAttendeesList() {
            Dictionary<String, ClientInfo> list = VoiceManager.sGet().getAliveInstructors();

            m_MainForm.attendeesForm.m_Callee = this;
            m_MainForm.attendeesForm.displayAttendees(list);
            m_MainForm.attendeesForm.excludeFromList(networkTrivialNameDictionary);
        }

        private void channelFormAddManikinButton_Click(object sender, EventArgs e) {
            updateManikinAttendeesList();
        }

        /// <summary>
        /// Merges three live-host lists into one case-insensitive dictionary. Each key gets a
        /// marker suffix for its kind, so one host can appear once as first-gen linkbox, once as
        /// virtual, and once as second-gen linkbox. With manual connect, live manikins are added
        /// without a suffix. A duplicate key makes Add throw, and then the error is reported and
        /// the form is not shown.
        /// </summary>
        public void updateManikinAttendeesList() {
            Dictionary<String, ClientInfo> list, virtualList, linkboxList;

            list = VoiceManager.sGet().getAliveARInstructors();
            virtualList = VoiceManager.sGet().getAliveVirtualManikinInstructors();
            linkboxList = VoiceManager.sGet().getAliveRemoteLinkBoxInstructors();

            Dictionary<String, ClientInfo> listCanHaveMultipleUniqueGetHosts = new Dictionary<string, ClientInfo>(StringComparer.OrdinalIgnoreCase);
            try
            {
                foreach (KeyValuePair<String, ClientInfo> pair in list)
                {
                    listCanHaveMultipleUniqueGetHosts.Add(pair.Key + ConfigManager.manikinChWithFirstGenLinkboxString, pair.Value);
                }

                foreach (KeyValuePair<String, ClientInfo> pair in virtualList)
                {
                    listCanHaveMultipleUniqueGetHosts.Add(pair.Key + ConfigManager.manikinChWithVirtualString, pair.Value);
                }

                foreach (KeyValuePair<String, ClientInfo> pair in linkboxList)
                {
                    listCanHaveMultipleUniqueGetHosts.Add(pair.Key + ConfigManager.manikinChWithSecondGenLinkboxString, pair.Value);
                }

                if (ConfigManager.manualManikinConnect)
                {
                    foreach (KeyValuePair<String, ClientInfo> pair in VoiceManager.sGet().getAliveManikins())
                    {
                        listCanHaveMultipleUniqueGetHosts.Add(pair.Key, pair.Value);
                    }
                }

                m_MainForm.manikinAttendeesForm.m_Callee = this;
                m_MainForm.manikinAttendeesForm.displayAttendees(listCanHaveMultipleUniqueGetHosts);
                m_MainForm.manikinAttendeesForm.excludeFromList(networkTrivialNameDictionary);
                m_MainForm.manikinAttendeesForm.Show();
            }catch(Exception ex)
            {
                ClientWarningManager.get().reportException(ex, "addAttendeesbutton_Click Error: ");
            }
        }


        /// <summary>
        /// For the first selected item that carries a kind marker, the marker is stripped and a new
        /// channel window of the matching type is created. The method then returns, so later
        /// selections are ignored. Example: an item "lab01" plus the first-gen marker yields a
        /// MANIKIN_SPEAKER channel named audioRoutingChannelNamePrefix + " lab01". The text is
        /// lowercased first. Other items are added here as attendees, and a connection is then
        /// requested.
        /// </summary>
        public void addAttendeeListView(ListView.SelectedListViewItemCollection attendees) {
            bool exists = false;
            foreach (ListViewItem selected in attendees) {
                if (selected.SubItems[0].Text.ToLower().Contains(ConfigManager.manikinChWithFirstGenLinkboxString.ToLower())) {
                    string s = ConfigManager.audioRoutingChannelNamePrefix + " " + selected.SubItems[0].Text.ToLower().Replace(ConfigManager.manikinChWithFirstGenLinkboxString.ToLower(), String.Empty);
                    m_MainForm.createChannelWindow(ChannelType.MANIKIN_SPEAKER, s, null, true, true);
                    return;
                }
                if (selected.SubItems[0].Text.ToLower().Contains(ConfigManager.manikinChWithSecondGenLinkboxString.ToLower())) {
                    string s = ConfigManager.linkBoxG2ChannelNamePrefix + " " + selected.SubItems[0].Text.ToLower().Replace(ConfigManager.manikinChWithSecondGenLinkboxString.ToLower(), String.Empty);
                    m_MainForm.createChannelWindow(ChannelType.MANIKIN_LINK_BOX_G2, s, null, true, true);
                    return;
                }
                if (selected.SubItems[0].Text.ToLower().Contains(ConfigManager.manikinChWithVirtualString.ToLower())) {
                    string s = ConfigManager.virtualChannelNamePrefix + " " + selected.SubItems[0].Text.ToLower().Replace(ConfigManager.manikinChWithVirtualString.ToLower(), String.Empty);
                    m_MainForm.createChannelWindow(ChannelType.MANIKIN_VIRTUAL_AND_REMOTE, s, null, true, true);
                    return;
                }
                // Only with manual connect, a plain manikin row opens its own ALWAYS_OPEN channel
                // named after the item.
                if (ConfigManager.manualManikinConnect && selected.SubItems[1].Text == "Manikin") {
                    m_MainForm.createChannelWindow(ChannelType.ALWAYS_OPEN, selected.Text, null, true, true);
                    return;
                }
                exists = false;
                foreach (ListViewItem listitem in channelFormAttendeesListView.Items) {
                    String netName;
                    string trivialName = "";

                    // Maps each existing row's tag through the dictionary and compares the result
                    // to the selected name to decide whether the attendee is already listed.
                    netName = (String)listitem.SubItems[0].Tag;
                    if (netName != null) {
                        networkTrivialNameDictionary.TryGetValue(netName.ToLower(), out trivialName);
                    }

                    if (trivialName == selected.Text) {
                        exists = true;
                        break;
                    }
                }
                if (!exists) {
                    // Type is "Manikin" when the second column holds that text or its localized
                    // resource string. Otherwise it is "Instructor".
                    string myType = "Manikin";
                    if (selected.SubItems[1].Text != "Manikin" && selected.SubItems[1].Text != Properties.Resources.Manikin) {
                        myType = "Instructor";
                    }
                    String[] strArr = new String[] { selected.Text, ""};
                    // The new row starts with the instructor-offline icon. The attendee is
                    // registered with status OFF, and the selected row's third column is passed
                    // along.
                    this.AddAttendeeListViewEntry(new ListViewItem(strArr, (int)ImageIndex.INSTRUCTOR_OFFLINE));
                    m_MainForm.vM.updateChannelAttendee(m_ChannelName, selected.Text, CHANNEL_STATUS_OFF, myType, selected.SubItems[2].Text, "ChannelForm.addAttendeeListView");
                    if (!networkTrivialNameDictionary.ContainsKey(selected.Text.ToLower())) {
                        networkTrivialNameDictionary.Add(selected.Text.ToLower(), selected.Text.ToLower());
                    }
                    dumpTrivialNames();
                }
                // Runs for every non-marker selection, even when the attendee was already listed.
                m_MainForm.vM.establishChannelConnection(m_ChannelName, selected.Text);
            }
        }


        /// <summary>
        /// Rebuilds the list from attendeeList under the static lock and a lock on the passed
        /// dictionary. Each key is first replaced by its mAlteredAttendees value if it has one. The
        /// local machine is shown as the local trivial name. Manikin and linkbox types get icon 3
        /// or 2, others 1 or 0, depending on isOnline. Example: key "PC7", an online instructor,
        /// gives row "PC7" with icon 1 and adds "pc7"→"pc7" to the map.
        /// </summary>
        public void setAttendeeListView(Dictionary<String, Attendee> attendeeList) {

            lock (ChannelForm.staticObjectLock) {
                lock (attendeeList) {
                    channelFormAttendeesListView.Items.Clear();
                    foreach (KeyValuePair<String, Attendee> kvPair in attendeeList) {
                        Attendee attendee = kvPair.Value;
                        int imageIndex;
                        String[] strArr = new String[2];
                        String s = kvPair.Key;
                        if (VoiceManager.sGet().mAlteredAttendees.ContainsKey(s)) {
                            s = VoiceManager.sGet().mAlteredAttendees[s];
                        }

                        if (s == VoiceManager.sGet().localMachineName) {
                            strArr[0] = VoiceManager.sGet().localTrivialName;
                        }
                        else {
                            strArr[0] = s;
                        }
                        strArr[1] = "";
                        if (attendee.getType().Equals("Manikin") || attendee.getType().Equals(ConfigManager.manikinChWithFirstGenLinkboxString) || attendee.getType().Equals(ConfigManager.manikinChWithSecondGenLinkboxString)) {
                            imageIndex = attendee.isOnline() ? 3 : 2;
                        }
                        else {
                            imageIndex = attendee.isOnline() ? 1 : 0;
                        }
                        AddAttendeeListViewEntry(new ListViewItem(strArr, imageIndex));
                        if (!networkTrivialNameDictionary.ContainsValue(s.ToLower())) {
                            networkTrivialNameDictionary[s.ToLower()] = s.ToLower();
                        }
                    }
                    // Entries whose network name is neither the local machine name nor a key of
                    // attendeeList are collected, then removed in a second loop, because a
                    // Dictionary cannot be changed while it is enumerated.
                    List<String> toRemove = new List<string>();
                    foreach (KeyValuePair<String, String> pair in networkTrivialNameDictionary) {
                        if (pair.Value != VoiceManager.sGet().localMachineName.ToLower() && !attendeeList.ContainsKey(pair.Value.ToLower())) {
                            toRemove.Add(pair.Key);
                        }
                    }

                    foreach (String s in toRemove) {
                        if (networkTrivialNameDictionary.ContainsKey(s)) {
                            networkTrivialNameDictionary.Remove(s);
                        }
                    }
                }
            }
            // Runs after both locks are released.
            updateShouldSendWhenNotSpeaking();
        }

        /// <summary>
        /// Clears the list, then adds the channel name with the manikin-online icon and then each
        /// connected client with the instructor-online icon. Names already listed are skipped,
        /// compared case-insensitively.
        /// </summary>
        public void setManikinAttendeeListView(ArrayList connectedClients) {
            String[] strArr = new String[2];
            channelFormAttendeesListView.Items.Clear();
            if (!listViewContains(m_ChannelName)) {
                strArr[0] = m_ChannelName;
                this.AddAttendeeListViewEntry(new ListViewItem(strArr, 3));
            }
            foreach (String s in connectedClients) {
                if (!listViewContains(s)) {
                    strArr[0] = s;
                    this.AddAttendeeListViewEntry(new ListViewItem(strArr, 1));
                }
            }
        }

        /// <summary>
        /// Every row goes through this method, so the local user's row is always shown in bold.
        /// </summary>
        private void AddAttendeeListViewEntry(ListViewItem item) {
            if (item.Text.Equals(VoiceManager.sGet().localTrivialName, StringComparison.OrdinalIgnoreCase)) {
                Font boldFont = new Font(item.Font, FontStyle.Bold);
                item.Font = boldFont;
            }
            channelFormAttendeesListView.Items.Add(item);
        }

        /// <summary>
        /// Turns sending-while-silent on for a LINKBOX channel with more than two rows. Nothing
        /// here ever turns it off.
        /// </summary>
        public void updateShouldSendWhenNotSpeaking() {
            if (this.ChannelType == ChannelType.LINKBOX && channelFormAttendeesListView.Items.Count > 2) {
                m_MainForm.vM.setShouldSendWhenNotSpeaking(true);
            }
        }

        /// <summary>
        /// Case-insensitive match on the first column.
        /// </summary>
        public bool listViewContains(String attendee) {
            foreach (object o in channelFormAttendeesListView.Items) {
                if (((ListViewItem)o).SubItems[0].Text.Equals(attendee, StringComparison.OrdinalIgnoreCase)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Matching rows are gathered first and removed afterwards, because the Items collection
        /// cannot be changed while foreach runs over it. Each name is also removed from the channel
        /// in VoiceManager and from the name map by its lowercased key.
        /// </summary>
        public void removeDisconnectedListViewAttendees(ArrayList disconnectedAttendees) {
            ArrayList itemsToRemove = new ArrayList();
            foreach (string s in disconnectedAttendees) {
                foreach (ListViewItem item in channelFormAttendeesListView.Items) {
                    if (item.SubItems[0].Text.Equals(s, StringComparison.OrdinalIgnoreCase)) {
                        itemsToRemove.Add(item);
                    }
                }
                m_MainForm.vM.removeChannelAttendee(m_ChannelName, s);
                networkTrivialNameDictionary.Remove(s.ToLower());
            }
            foreach (ListViewItem removeMe in itemsToRemove) {
                channelFormAttendeesListView.Items.Remove(removeMe);
            }
        }


        public void onOffpictureBox_Click(object sender, EventArgs e) {
            if (m_OnOffChecked) {
                turnOffChannel();
            }
            else {
                turnOnChannel();
            }
        }

        /// <summary>
        /// The order matters here. noSpeak runs while the channel is still marked as on and before
        /// the named event is closed. The local row then gets the offline icon (2 for manikin, 0
        /// for instructor), and the overlay covers the window.
        /// </summary>
        public void turnOffChannel() {
            VoiceManager voice = m_MainForm.vM;
            if (voice == null || VoiceManager.isDisposed()) {
                return;
            }
            m_OnOffChecked = false;
            channelFormOnOffButtonPictureBox.Image = Properties.Resources.button_OFF;
            noSpeak();
            channelFormSpeakOnOffButton.Enabled = false;
            voice.setChannelData(m_ChannelName, ChannelForm.CHANNEL_STATUS_OFF);
            String netName = networkTrivialNameDictionary[voice.localTrivialName.ToLower()];
            voice.updateChannelAttendee(m_ChannelName, netName, ChannelForm.CHANNEL_STATUS_OFF, voice.myType, CM.getLocalIpAddress(), "ChannelForm.turnOffChannel()");

            foreach (ListViewItem item in channelFormAttendeesListView.Items) {
                if (item.Text.Equals(voice.localTrivialName, StringComparison.OrdinalIgnoreCase)) {
                    item.ImageIndex = (voice.mIsManikin) ? 2 : 0;
                }
            }
            this.Opacity = 1;

            if (this.inactiveOverlay != null) {
                this.inactiveOverlay.Show();
            }

            // With the event nulled, the poller reads nothing until turnOnChannel opens a fresh
            // handle.
            if (m_IsConnectedToManikin) {
                lock (objectLock) {
                    if (this.speakOnOffEvent != null) {
                        this.speakOnOffEvent.Close();    // Kind of closing, using a named event
                        this.speakOnOffEvent = null;        // Not very clean, but simple...
                    }
                }
            }
        }

        /// <summary>
        /// The channel name is appended, so each channel has its own named event. Any process that
        /// opens the same name shares the signal.
        /// </summary>
        private const String ON_OFF_PREFIX = "INSTRUCTORVOICEAPPLICATION_SPEAK_ON_OFF_EVENT_";
        /// <summary>
        /// The state change, the VoiceManager updates and the icon change happen only when the
        /// channel was off. Hiding the overlay and opening the event run on every call, so repeat
        /// calls from the hotkey paths are harmless.
        /// </summary>
        public void turnOnChannel() {
            VoiceManager voice = m_MainForm.vM;
            if (voice == null || VoiceManager.isDisposed()) {
                return;
            }
            if (!m_OnOffChecked) {
                m_OnOffChecked = true;

                channelFormSpeakOnOffButton.Enabled = true;
                channelFormOnOffButtonPictureBox.Image = Properties.Resources.button_ON;
                String netName = networkTrivialNameDictionary[voice.localTrivialName.ToLower()];
                voice.updateChannelAttendee(m_ChannelName, netName, ChannelForm.CHANNEL_STATUS_ON, voice.myType, CM.getLocalIpAddress(), "ChannelForm.turnOnChannel()");
                voice.setChannelData(m_ChannelName, ChannelForm.CHANNEL_STATUS_ON);
                foreach (ListViewItem item in channelFormAttendeesListView.Items) {
                    if (item.Text.Equals(voice.localTrivialName, StringComparison.OrdinalIgnoreCase)) {
                        item.ImageIndex = (voice.mIsManikin) ? 3 : 1;
                    }
                }
            }
            if (this.inactiveOverlay != null) {
                this.inactiveOverlay.Hide();
            }

            if (m_IsConnectedToManikin) {
                lock(this.objectLock)
                {
                    if (this.speakOnOffEvent == null) {
                        try {
                            // Joins an event someone else already created under this name. If none
                            // exists, it creates one that is manual-reset and starts unsignaled.
                            // Manual reset keeps the state until it is reset, which lets the
                            // poller's WaitOne(0) read it without clearing it.
                            this.speakOnOffEvent =
                                EventWaitHandle.OpenExisting(
                                    ON_OFF_PREFIX + m_ChannelName);
                        }
                        catch (System.Threading.WaitHandleCannotBeOpenedException) {
                            this.speakOnOffEvent =
                                new EventWaitHandle(
                                    false, EventResetMode.ManualReset,
                                    ON_OFF_PREFIX + m_ChannelName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only on LINKBOX channels. For each manikin row, the display name is mapped to a network
        /// name, and the status is taken from statuses, or false if the name is missing. Rows whose
        /// icon changes are returned. Example: row "Box A" maps to "boxa", statuses holds {"boxa":
        /// true}, and the icon is 2, so it becomes 3 and changes is {"boxa": true}. Other channel
        /// types get an empty result.
        /// </summary>
        public Dictionary<String, bool> updateLinkBoxConnectionStatuses(Dictionary<String, bool> statuses) {
            Dictionary<String, bool> changes = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            if (this.ChannelType == ChannelType.LINKBOX)
            {
                lock (channelFormAttendeesListView.Items)
                {
                    foreach (ListViewItem item in channelFormAttendeesListView.Items)
                    {
                        if (item.ImageIndex == (int)ImageIndex.MANIKIN_ONLINE ||
                            item.ImageIndex == (int)ImageIndex.MANIKIN_OFFLINE)
                        {
                            string name = item.Text;
                            if (networkTrivialNameDictionary.ContainsKey(name))
                            {
                                name = networkTrivialNameDictionary[name];
                            }
                            bool status = statuses.ContainsKey(name);
                            if (status)
                            {
                                status = statuses[name];
                            }
                            int newImageIndex = status ? (int)ImageIndex.MANIKIN_ONLINE :
                                (int)ImageIndex.MANIKIN_OFFLINE;
                            if (item.ImageIndex != newImageIndex)
                            {
                                item.ImageIndex = newImageIndex;
                                changes.Add(name, status);
                            }
                        }
                    }
                }
            }
            return changes;
        }


        /// <summary>
        /// Returns the location of the main form's MDI child ChannelForm whose channel name equals
        /// this one, or (0,0) if there is none.
        /// </summary>
        private Point GetChannelPosition() {
            Point position = new Point(0, 0);

            Form[] list = m_MainForm.MdiChildren;
            for (int i = 0; i < list.Length; i++) {
                if (list[i] is ChannelForm) {
                    ChannelForm child = (ChannelForm)list[i];
                    String activeChannel = m_MainForm.vM.getActiveChannel();

                    if (m_ChannelName == child.m_ChannelName) {
                        return child.Location;
                    }
                }
            }
            return position;
        }

        /// <summary>
        /// Deselects the local user's row whenever it is selected, so list actions never target
        /// yourself.
        /// </summary>
        private void m_AttendeesListView_SelectedIndexChanged(object sender, EventArgs e) {
            foreach (ListViewItem item in channelFormAttendeesListView.SelectedItems) {
                if (item.Text.Equals(m_MainForm.vM.localTrivialName, StringComparison.OrdinalIgnoreCase)) {
                    item.Selected = false;
                }
            }
        }

        private void closePictureBox_Click(object sender, EventArgs e) {
            if (MessageBox.Show(Translator.resTranslate("DisconnectWanted") + " " +
                    m_ChannelName + " " + Translator.resTranslate("ChannelAsk"), 
                    Translator.resTranslate("CloseChannel"), MessageBoxButtons.OKCancel, 
                    MessageBoxIcon.Question) == DialogResult.OK) {
                closeForm();
            }
        }

        /// <summary>
        /// Removes the channel through the main form and frees its channel number. Setting the
        /// hotkey to 0 stops this form from answering the previous key.
        /// </summary>
        public void closeForm()
        {
            m_MainForm.removeChannel(m_ChannelName);
            VoiceManager.sGet().ReleaseChannelNumber(this.channelNumber);
            this.setHotkey(0);
        }

        private void ChannelForm_SizeChanged(object sender, EventArgs e) {
            if (Size != channelFormOriginalSize) {
                Size = channelFormOriginalSize;
            }
        }

        /// <summary>
        /// Maps the slider's 0–100 range to a gain of 0.0–1.0. For example, 75 gives 0.75 and the
        /// tooltip "75%". Attendee percentages are then refreshed, because they are scaled by this
        /// slider.
        /// </summary>
        private void volumeSlider_ValueChanged(object sender, EventArgs e) {
            VoiceManager.sGet().SetChannelVolume(m_ChannelName, (float)(channelFormVolumeTrackBar.Value / 100f));

            this.m_ToolTip.SetToolTip(channelFormVolumeTrackBar, channelFormVolumeTrackBar.Value.ToString() + "%");
            AttendeeVolumeUpdated();
        }

        /// <summary>
        /// On right-click, clicks on empty space and on the local user's row are ignored. The
        /// display name is mapped to a network name, and a VolumeSliderForm opens at the click
        /// point converted to screen coordinates. AttendeeVolumeUpdated is passed as its callback,
        /// so the column refreshes after a change.
        /// </summary>
        private void m_AttendeesListView_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                VoiceManager vm = VoiceManager.sGet();
                ListViewItem item = channelFormAttendeesListView.GetItemAt(e.Location.X, e.Location.Y);
                if (item == null) {
                    return;
                }

                String name = item.Text;
                if (name == vm.localTrivialName) {
                    return;
                }
                String trivial = name;

                if (networkTrivialNameDictionary.ContainsKey(name)) {
                    name = networkTrivialNameDictionary[name];
                }

                VolumeSliderForm volume = new VolumeSliderForm(name, trivial, new Action(this.AttendeeVolumeUpdated));

                Point position = new Point();
                position.X = e.Location.X;
                position.Y = e.Location.Y;
                volume.Location = channelFormAttendeesListView.PointToScreen(position);

                volume.Popup(this);
            }
        }

        /// <summary>
        /// Shows each remote attendee's effective volume, which is their gain times the channel
        /// slider. Example: a gain of 0.5 and a slider at 80 give "40%". A gain of 1.0 with the
        /// slider at 100 gives 100, shown as blank. An error on one row is ignored, and the other
        /// rows are still updated.
        /// </summary>
        protected void AttendeeVolumeUpdated() {
            VoiceManager vm = VoiceManager.sGet();
            foreach (ListViewItem item in channelFormAttendeesListView.Items) {
                try {
                    string name = item.Text;
                    if (name != vm.localTrivialName) {
                        if (networkTrivialNameDictionary.ContainsKey(name)) {
                            name = networkTrivialNameDictionary[name];
                        }
                        int vol = (int)((double)(vm.GetAttendeeVolume(name)) * channelFormVolumeTrackBar.Value);
                        while (item.SubItems.Count < 1) {
                            item.SubItems.Add("");
                        }
                        if (vol == 100) {
                            item.SubItems[1].Text = "";
                        }
                        else {
                            item.SubItems[1].Text = string.Format("{0}%", vol);
                        }
                    }
                }
                catch {
                }
            }
        }

        private void nameLabel_MouseClick(object sender, MouseEventArgs e) {

        }

        /// <summary>
        /// Double-clicking a remote attendee opens a rename dialog filled in with the current text.
        /// The local user's row and empty space are ignored.
        /// </summary>
        private void m_AttendeesListView_MouseDoubleClick(object sender, MouseEventArgs e) {
            ListViewItem item = ((ListView)sender).FocusedItem;
            if (item == null) {
                return;
            }
            if (item.Text == VoiceManager.sGet().localTrivialName) {
                return;
            }
            ChangeAttendeeName nameChange = new ChangeAttendeeName();
            nameChange.changeAttendeeNameFormNewAttendeeNameTextBox.Text = item.Text;
            String oldName = item.Text;

            // The network name is looked up before renaming, while the old text is still the key.
            String netName = item.Text;
            if (networkTrivialNameDictionary.ContainsKey(item.Text)) {
                netName = networkTrivialNameDictionary[item.Text];
            }
            // On OK the display text becomes the key for the old network name, so later lookups by
            // the new text still find the attendee. An existing key with the new text is replaced.
            if (nameChange.ShowDialog() == DialogResult.OK) {
                item.Text = nameChange.changeAttendeeNameFormNewAttendeeNameTextBox.Text;
                if (networkTrivialNameDictionary.ContainsKey(oldName)) {
                    networkTrivialNameDictionary.Remove(oldName);
                }
                networkTrivialNameDictionary[item.Text] = netName;
            }
        }

        /// <summary>
        /// A Windows Forms timer, so Tick runs on the GUI thread that the meter update needs. The
        /// 20 ms interval gives about 50 meter updates a second.
        /// </summary>
        private void ChannelForm_Load(object sender, EventArgs e) {
            volumeMeterTimer = new System.Windows.Forms.Timer();
            volumeMeterTimer.Tick += volumeMeterTimer_Tick;
            volumeMeterTimer.Interval = 20;               // ms
            volumeMeterTimer.Start();
        }

        private void dumpTrivialNames() {
            foreach (KeyValuePair<String, String> pair in networkTrivialNameDictionary) {
            }
        }

        /// <summary>
        /// First checks whether name equals any network name in the map, ignoring case. If not, it
        /// resolves each network name through DNS and compares name with the text form of each
        /// address, which is an exact match. A DNS failure is reported and counts as no addresses
        /// for that entry.
        /// </summary>
        internal bool IsConnectedTo(string name) {
            foreach (string network in networkTrivialNameDictionary.Keys) {
                if (name.Equals(networkTrivialNameDictionary[network], StringComparison.OrdinalIgnoreCase)) {
                    return true;
                }
            }
            foreach (string network in networkTrivialNameDictionary.Keys) {
                IPAddress[] list = new IPAddress[0];
                try {
                    list = Dns.GetHostAddresses(networkTrivialNameDictionary[network]);
                }
                catch (SocketException e) {
                    ClientWarningManager.get().reportException(e);
                }
                foreach (IPAddress ip in list) {
                    if (name == ip.ToString()) {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// The overlay is hidden after base disposal, so it does not stay on screen once the
        /// channel window is gone.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (this.inactiveOverlay != null) {
                this.inactiveOverlay.Hide();
            }
        }

        /// <summary>
        /// Builds the designer layout. Localized resources set text and positions. The volume
        /// slider runs 0–100 and starts at 100, and the level meter runs vertically from 0 to 100.
        /// The form is borderless, with no control box or icon.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChannelForm));
            this.channelFormChannelMembersLabel = new System.Windows.Forms.Label();
            this.channelFormChannelLabel = new System.Windows.Forms.Label();
            this.channelFormAddAttendeesButton = new System.Windows.Forms.Button();
            this.m_ShortcutLabel = new System.Windows.Forms.Label();
            this.channelFormVolumeTrackBar = new System.Windows.Forms.TrackBar();
            this.m_NameLabel = new System.Windows.Forms.Label();
            this.channelFormOnOffButtonPictureBox = new System.Windows.Forms.PictureBox();
            this.channelFormCloseChannelButtonPictureBox = new System.Windows.Forms.PictureBox();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_NameEdit = new System.Windows.Forms.TextBox();
            this.channelFormAddManikinButton = new System.Windows.Forms.Button();
            this.channelFormVolumePictureBox = new System.Windows.Forms.PictureBox();
            this.channelFormHeadsetPictureBox = new System.Windows.Forms.PictureBox();
            this.channelFormMicrophonePictureBox = new System.Windows.Forms.PictureBox();
            this.channelFormBackgroundPanel = new System.Windows.Forms.Panel();
            this.channelFormSpeakOnOffButton = new System.Windows.Forms.Button();
            this.channelFormChannelNumberLabel = new System.Windows.Forms.Label();
            this.channelFormVolumeMeter = new ElteNo.customProgressBar();
            this.channelFormAttendeesListView = new MyVoiceConfTest.ListViewDoubleBuffered();
            this.m_ColumnChannelName = new System.Windows.Forms.ColumnHeader();
            this.volumeColumn = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.channelFormVolumeTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelFormOnOffButtonPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelFormCloseChannelButtonPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelFormVolumePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelFormHeadsetPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelFormMicrophonePictureBox)).BeginInit();
            this.channelFormBackgroundPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // channelFormChannelMembersLabel
            // 
            resources.ApplyResources(this.channelFormChannelMembersLabel, "channelFormChannelMembersLabel");
            this.channelFormChannelMembersLabel.BackColor = System.Drawing.Color.Transparent;
            this.channelFormChannelMembersLabel.ForeColor = System.Drawing.Color.Black;
            this.channelFormChannelMembersLabel.Name = "channelFormChannelMembersLabel";
            // 
            // channelFormChannelLabel
            // 
            resources.ApplyResources(this.channelFormChannelLabel, "channelFormChannelLabel");
            this.channelFormChannelLabel.BackColor = System.Drawing.Color.Transparent;
            this.channelFormChannelLabel.ForeColor = System.Drawing.Color.Black;
            this.channelFormChannelLabel.Name = "channelFormChannelLabel";
            // 
            // channelFormAddAttendeesButton
            // 
            resources.ApplyResources(this.channelFormAddAttendeesButton, "channelFormAddAttendeesButton");
            this.channelFormAddAttendeesButton.Name = "channelFormAddAttendeesButton";
            this.m_ToolTip.SetToolTip(this.channelFormAddAttendeesButton, resources.GetString("channelFormAddAttendeesButton.ToolTip"));
            this.channelFormAddAttendeesButton.UseVisualStyleBackColor = true;
            this.channelFormAddAttendeesButton.Click += new System.EventHandler(this.addAttendeesbutton_Click);
            // 
            // m_ShortcutLabel
            // 
            this.m_ShortcutLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_ShortcutLabel, "m_ShortcutLabel");
            this.m_ShortcutLabel.ForeColor = System.Drawing.Color.Black;
            this.m_ShortcutLabel.Name = "m_ShortcutLabel";
            // 
            // channelFormVolumeTrackBar
            // 
            resources.ApplyResources(this.channelFormVolumeTrackBar, "channelFormVolumeTrackBar");
            this.channelFormVolumeTrackBar.BackColor = System.Drawing.Color.White;
            this.channelFormVolumeTrackBar.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.channelFormVolumeTrackBar.Maximum = 100;
            this.channelFormVolumeTrackBar.Name = "channelFormVolumeTrackBar";
            this.channelFormVolumeTrackBar.TickFrequency = 0;
            this.channelFormVolumeTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.channelFormVolumeTrackBar.Value = 100;
            this.channelFormVolumeTrackBar.ValueChanged += new System.EventHandler(this.volumeSlider_ValueChanged);
            // 
            // m_NameLabel
            // 
            this.m_NameLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_NameLabel.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.m_NameLabel, "m_NameLabel");
            this.m_NameLabel.ForeColor = System.Drawing.Color.Black;
            this.m_NameLabel.Name = "m_NameLabel";
            this.m_ToolTip.SetToolTip(this.m_NameLabel, resources.GetString("m_NameLabel.ToolTip"));
            this.m_NameLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.nameLabel_MouseClick);
            // 
            // channelFormOnOffButtonPictureBox
            // 
            this.channelFormOnOffButtonPictureBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.channelFormOnOffButtonPictureBox, "channelFormOnOffButtonPictureBox");
            this.channelFormOnOffButtonPictureBox.Name = "channelFormOnOffButtonPictureBox";
            this.channelFormOnOffButtonPictureBox.TabStop = false;
            this.channelFormOnOffButtonPictureBox.Click += new System.EventHandler(this.onOffpictureBox_Click);
            // 
            // channelFormCloseChannelButtonPictureBox
            // 
            resources.ApplyResources(this.channelFormCloseChannelButtonPictureBox, "channelFormCloseChannelButtonPictureBox");
            this.channelFormCloseChannelButtonPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.channelFormCloseChannelButtonPictureBox.Name = "channelFormCloseChannelButtonPictureBox";
            this.channelFormCloseChannelButtonPictureBox.TabStop = false;
            this.channelFormCloseChannelButtonPictureBox.Click += new System.EventHandler(this.closePictureBox_Click);
            // 
            // m_NameEdit
            // 
            this.m_NameEdit.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.m_NameEdit, "m_NameEdit");
            this.m_NameEdit.Name = "m_NameEdit";
            this.m_ToolTip.SetToolTip(this.m_NameEdit, resources.GetString("m_NameEdit.ToolTip"));
            // 
            // channelFormAddManikinButton
            // 
            resources.ApplyResources(this.channelFormAddManikinButton, "channelFormAddManikinButton");
            this.channelFormAddManikinButton.Name = "channelFormAddManikinButton";
            this.m_ToolTip.SetToolTip(this.channelFormAddManikinButton, resources.GetString("channelFormAddManikinButton.ToolTip"));
            this.channelFormAddManikinButton.UseVisualStyleBackColor = true;
            this.channelFormAddManikinButton.Click += new System.EventHandler(this.channelFormAddManikinButton_Click);
            // 
            // channelFormVolumePictureBox
            // 
            this.channelFormVolumePictureBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.channelFormVolumePictureBox, "channelFormVolumePictureBox");
            this.channelFormVolumePictureBox.Name = "channelFormVolumePictureBox";
            this.channelFormVolumePictureBox.TabStop = false;
            // 
            // channelFormHeadsetPictureBox
            // 
            this.channelFormHeadsetPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.channelFormHeadsetPictureBox.BackgroundImage = global::MyVoiceConfTest.Properties.Resources.icon_headset;
            resources.ApplyResources(this.channelFormHeadsetPictureBox, "channelFormHeadsetPictureBox");
            this.channelFormHeadsetPictureBox.Name = "channelFormHeadsetPictureBox";
            this.channelFormHeadsetPictureBox.TabStop = false;
            // 
            // channelFormMicrophonePictureBox
            // 
            this.channelFormMicrophonePictureBox.BackgroundImage = global::MyVoiceConfTest.Properties.Resources.icon_mic;
            resources.ApplyResources(this.channelFormMicrophonePictureBox, "channelFormMicrophonePictureBox");
            this.channelFormMicrophonePictureBox.Name = "channelFormMicrophonePictureBox";
            this.channelFormMicrophonePictureBox.TabStop = false;
            // 
            // channelFormBackgroundPanel
            // 
            this.channelFormBackgroundPanel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.channelFormBackgroundPanel, "channelFormBackgroundPanel");
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormSpeakOnOffButton);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormAddManikinButton);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormChannelNumberLabel);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormVolumeMeter);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormMicrophonePictureBox);
            this.channelFormBackgroundPanel.Controls.Add(this.m_NameEdit);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormChannelMembersLabel);
            this.channelFormBackgroundPanel.Controls.Add(this.m_ShortcutLabel);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormAddAttendeesButton);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormAttendeesListView);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormHeadsetPictureBox);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormChannelLabel);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormVolumeTrackBar);
            this.channelFormBackgroundPanel.Controls.Add(this.m_NameLabel);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormVolumePictureBox);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormOnOffButtonPictureBox);
            this.channelFormBackgroundPanel.Controls.Add(this.channelFormCloseChannelButtonPictureBox);
            this.channelFormBackgroundPanel.Name = "channelFormBackgroundPanel";
            // 
            // channelFormSpeakOnOffButton
            // 
            this.channelFormSpeakOnOffButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.channelFormSpeakOnOffButton, "channelFormSpeakOnOffButton");
            this.channelFormSpeakOnOffButton.ForeColor = System.Drawing.Color.Black;
            this.channelFormSpeakOnOffButton.Name = "channelFormSpeakOnOffButton";
            this.channelFormSpeakOnOffButton.UseVisualStyleBackColor = false;
            this.channelFormSpeakOnOffButton.Click += new System.EventHandler(this.speakPictureBox_Click);
            // 
            // channelFormChannelNumberLabel
            // 
            resources.ApplyResources(this.channelFormChannelNumberLabel, "channelFormChannelNumberLabel");
            this.channelFormChannelNumberLabel.BackColor = System.Drawing.Color.Transparent;
            this.channelFormChannelNumberLabel.ForeColor = System.Drawing.Color.Black;
            this.channelFormChannelNumberLabel.Name = "channelFormChannelNumberLabel";
            // 
            // channelFormVolumeMeter
            // 
            this.channelFormVolumeMeter.BackColor = System.Drawing.Color.Black;
            this.channelFormVolumeMeter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.channelFormVolumeMeter.Enable = true;
            resources.ApplyResources(this.channelFormVolumeMeter, "channelFormVolumeMeter");
            this.channelFormVolumeMeter.Maximum = 100;
            this.channelFormVolumeMeter.Minimum = 0;
            this.channelFormVolumeMeter.Name = "channelFormVolumeMeter";
            this.channelFormVolumeMeter.Orientation = ElteNo.customProgressBar.OrientationEnum.Vertical;
            this.channelFormVolumeMeter.progressBarLowerColor = System.Drawing.Color.Green;
            this.channelFormVolumeMeter.progressBarUpperColor = System.Drawing.Color.Lime;
            this.channelFormVolumeMeter.Value = 0;
            // 
            // channelFormAttendeesListView
            // 
            this.channelFormAttendeesListView.AutoArrange = false;
            this.channelFormAttendeesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColumnChannelName,
            this.volumeColumn});
            resources.ApplyResources(this.channelFormAttendeesListView, "channelFormAttendeesListView");
            this.channelFormAttendeesListView.ForeColor = System.Drawing.Color.Black;
            this.channelFormAttendeesListView.FullRowSelect = true;
            this.channelFormAttendeesListView.Name = "channelFormAttendeesListView";
            this.channelFormAttendeesListView.UseCompatibleStateImageBehavior = false;
            this.channelFormAttendeesListView.View = System.Windows.Forms.View.Details;
            this.channelFormAttendeesListView.SelectedIndexChanged += new System.EventHandler(this.m_AttendeesListView_SelectedIndexChanged);
            this.channelFormAttendeesListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_AttendeesListView_MouseClick);
            this.channelFormAttendeesListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_AttendeesListView_MouseDoubleClick);
            // 
            // m_ColumnChannelName
            // 
            resources.ApplyResources(this.m_ColumnChannelName, "m_ColumnChannelName");
            // 
            // volumeColumn
            // 
            resources.ApplyResources(this.volumeColumn, "volumeColumn");
            // 
            // ChannelForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.channelFormBackgroundPanel);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChannelForm";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.ChannelForm_Load);
            this.SizeChanged += new System.EventHandler(this.ChannelForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.channelFormVolumeTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelFormOnOffButtonPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelFormCloseChannelButtonPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelFormVolumePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelFormHeadsetPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelFormMicrophonePictureBox)).EndInit();
            this.channelFormBackgroundPanel.ResumeLayout(false);
            this.channelFormBackgroundPanel.PerformLayout();
            this.ResumeLayout(false);

        }



        /// <summary>
        /// Background for the form and the speak button while the microphone is open. noSpeak
        /// restores the normal colors.
        /// </summary>
        private static Color HighlightColor = Color.LimeGreen;
        protected internal System.Windows.Forms.Label channelFormChannelMembersLabel;
        public System.Windows.Forms.Button channelFormAddAttendeesButton;
        public ListViewDoubleBuffered channelFormAttendeesListView;
        private System.Windows.Forms.ColumnHeader m_ColumnChannelName;
        public System.Windows.Forms.Label channelFormChannelLabel;
        public System.Windows.Forms.Label m_ShortcutLabel;
        /// <summary>
        /// Its 0–100 value is the channel gain used by volumeSlider_ValueChanged and the multiplier
        /// in AttendeeVolumeUpdated.
        /// </summary>
        private System.Windows.Forms.TrackBar channelFormVolumeTrackBar;
        public System.Windows.Forms.Label m_NameLabel;
        public System.Windows.Forms.PictureBox channelFormOnOffButtonPictureBox;
        public System.Windows.Forms.PictureBox channelFormCloseChannelButtonPictureBox;
        private System.Windows.Forms.ToolTip m_ToolTip;
        private System.Windows.Forms.TextBox m_NameEdit;
        private System.Windows.Forms.PictureBox channelFormVolumePictureBox;
        private System.Windows.Forms.PictureBox channelFormHeadsetPictureBox;
        private System.Windows.Forms.PictureBox channelFormMicrophonePictureBox;
        protected internal System.Windows.Forms.Panel channelFormBackgroundPanel;
        /// <summary>
        /// Set on each tick of volumeMeterTimer from the channel's current level, clamped to 100.
        /// </summary>
        private ElteNo.customProgressBar channelFormVolumeMeter;
        public System.Windows.Forms.Label channelFormChannelNumberLabel;
        public System.Windows.Forms.Button channelFormAddManikinButton;
        public System.Windows.Forms.Button channelFormSpeakOnOffButton;
    	private System.Windows.Forms.ColumnHeader volumeColumn;
    }
}

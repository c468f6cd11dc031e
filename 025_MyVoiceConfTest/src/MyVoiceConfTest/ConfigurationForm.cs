/*
 * Keeps one settings window in step, in both directions, with the ConfigManager returned by sGet.
 * When the user changes the manikin or sound-quality controls, the new values are written into CM
 * and sent as config updates. Instructor volume and mute controls are passed on to the main form
 * instead. Values reported through the delegates registered in the constructor can arrive on any
 * thread; they are moved to the GUI thread and shown with updatingControls set, so showing a value
 * never sends it again. A close by the user hides the form rather than disposing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VoiceConf;

namespace MyVoiceConfTest
{
    /// <summary>
    /// The settings window: the local speaker and microphone volumes, the sound quality, and the
    /// settings sent to the manikin (two-way communication, echo cancelling, noise reduction and
    /// the manikin's speaker and microphone volumes). Closing it only hides it.
    /// </summary>
    public class ConfigurationForm : Form
    {
        private VoiceConferenceForm m_MainForm;
        private ConfigManager CM;
        // Set while the controls are filled from code, so their change events send nothing.
        private bool updatingControls;

        public TrackBar InstructorSpeakerVolumeTB;
        public TrackBar InstructorMicVolumeTB;
        public CheckBox InstructorSpeakerMuteCheckBox;
        public CheckBox InstructorMicMuteCheckBox;
        private GroupBox instructorGroupBox;
        private Label instructorSpeakerLabel;
        private Label instructorMicLabel;
        private CheckBox highSoundQualityCheckBox;
        private GroupBox manikinGroupBox;
        private CheckBox twoWayCommunicationCheckBox;
        private CheckBox echoCancellingCheckBox;
        private CheckBox noiseReductionCheckBox;
        private Label manikinSpeakerLabel;
        private Label manikinMicLabel;
        private TrackBar ManikinSpeakerVolumeTB;
        private TrackBar ManikinMicVolumeTB;
        private Button closeButton;

        public ConfigurationForm(VoiceConferenceForm form)
        {
            m_MainForm = form;
            CM = ConfigManager.sGet();
            InitializeComponent();

            // Filling the controls raises their CheckedChanged handlers; the flag makes those
            // handlers return before they write to CM or send anything.
            updatingControls = true;
            twoWayCommunicationCheckBox.Checked = CM.TwoWayCommunicationEnabled;
            echoCancellingCheckBox.Checked = CM.EchoCancellingEnabled;
            noiseReductionCheckBox.Checked = CM.ManikinNoiseReductionSetting;
            // TrackBar.Value throws when it is set outside Minimum..Maximum, so a stored volume
            // outside the slider range is clamped first.
            ManikinSpeakerVolumeTB.Value = ClampVolume(ManikinSpeakerVolumeTB, CM.ManikinSpeakerVolume);
            ManikinMicVolumeTB.Value = ClampVolume(ManikinMicVolumeTB, CM.ManikinMicVolume);
            updatingControls = false;

            // The manikin station shows no manikin settings of its own.
            manikinGroupBox.Enabled = !CM.IsManikin;

            // The callbacks are registered only after the controls exist and are filled, because
            // each callback writes into them. Two-way communication and echo cancelling share the
            // ChangeEchoCancellerState delegate type, which takes one bool.
            CM.setTwoWayCommunicationSettingChangeDelegate(new ConfigManager.ChangeEchoCancellerState(twoWayCommunicationChanged));
            CM.setEchoCancellingStateChangeDelegate(new ConfigManager.ChangeEchoCancellerState(echoCancellingChanged));
            CM.setVolumeLevelChangeDelegate(new ConfigManager.ChangeVolumeLevel(volumeLevelChanged));
            CM.setManikinNoiseReductionChangeDelegate(new ConfigManager.ChangeManikinNoiseReduction(noiseReductionChanged));
        }

        /// <summary>
        /// Builds two groups: the instructor group, whose controls go to the main form, and the
        /// manikin group, whose controls go to CM. All four sliders span ConfigManager.minVolume to
        /// maxVolume. The manikin sliders get about ten tick intervals, found by integer division
        /// of that range.
        /// </summary>
        private void InitializeComponent()
        {
            this.instructorGroupBox = new GroupBox();
            this.instructorSpeakerLabel = new Label();
            this.InstructorSpeakerVolumeTB = new TrackBar();
            this.InstructorSpeakerMuteCheckBox = new CheckBox();
            this.instructorMicLabel = new Label();
            this.InstructorMicVolumeTB = new TrackBar();
            this.InstructorMicMuteCheckBox = new CheckBox();
            this.highSoundQualityCheckBox = new CheckBox();
            this.manikinGroupBox = new GroupBox();
            this.twoWayCommunicationCheckBox = new CheckBox();
            this.echoCancellingCheckBox = new CheckBox();
            this.noiseReductionCheckBox = new CheckBox();
            this.manikinSpeakerLabel = new Label();
            this.ManikinSpeakerVolumeTB = new TrackBar();
            this.manikinMicLabel = new Label();
            this.ManikinMicVolumeTB = new TrackBar();
            this.closeButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.InstructorSpeakerVolumeTB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InstructorMicVolumeTB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ManikinSpeakerVolumeTB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ManikinMicVolumeTB)).BeginInit();
            this.instructorGroupBox.SuspendLayout();
            this.manikinGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // instructorGroupBox
            // 
            this.instructorGroupBox.Controls.Add(this.instructorSpeakerLabel);
            this.instructorGroupBox.Controls.Add(this.InstructorSpeakerVolumeTB);
            this.instructorGroupBox.Controls.Add(this.InstructorSpeakerMuteCheckBox);
            this.instructorGroupBox.Controls.Add(this.instructorMicLabel);
            this.instructorGroupBox.Controls.Add(this.InstructorMicVolumeTB);
            this.instructorGroupBox.Controls.Add(this.InstructorMicMuteCheckBox);
            this.instructorGroupBox.Controls.Add(this.highSoundQualityCheckBox);
            this.instructorGroupBox.Location = new Point(8, 8);
            this.instructorGroupBox.Name = "instructorGroupBox";
            this.instructorGroupBox.Size = new Size(330, 170);
            this.instructorGroupBox.Text = Translator.resTranslate("Instructor");
            // 
            // instructorSpeakerLabel
            // 
            this.instructorSpeakerLabel.Location = new Point(10, 22);
            this.instructorSpeakerLabel.Name = "instructorSpeakerLabel";
            this.instructorSpeakerLabel.Size = new Size(220, 16);
            this.instructorSpeakerLabel.Text = Translator.resTranslate("SpeakerVolume");
            // 
            // InstructorSpeakerVolumeTB
            // 
            this.InstructorSpeakerVolumeTB.Location = new Point(10, 40);
            this.InstructorSpeakerVolumeTB.Maximum = ConfigManager.maxVolume;
            this.InstructorSpeakerVolumeTB.Minimum = ConfigManager.minVolume;
            this.InstructorSpeakerVolumeTB.Name = "InstructorSpeakerVolumeTB";
            this.InstructorSpeakerVolumeTB.Size = new Size(220, 30);
            this.InstructorSpeakerVolumeTB.Scroll += new EventHandler(this.InstructorSpeakerVolumeTB_Scroll);
            // 
            // InstructorSpeakerMuteCheckBox
            // 
            this.InstructorSpeakerMuteCheckBox.Location = new Point(240, 40);
            this.InstructorSpeakerMuteCheckBox.Name = "InstructorSpeakerMuteCheckBox";
            this.InstructorSpeakerMuteCheckBox.Size = new Size(80, 24);
            this.InstructorSpeakerMuteCheckBox.Text = Translator.resTranslate("Mute");
            this.InstructorSpeakerMuteCheckBox.Click += new EventHandler(this.InstructorSpeakerMuteCheckBox_Click);
            // 
            // instructorMicLabel
            // 
            this.instructorMicLabel.Location = new Point(10, 76);
            this.instructorMicLabel.Name = "instructorMicLabel";
            this.instructorMicLabel.Size = new Size(220, 16);
            this.instructorMicLabel.Text = Translator.resTranslate("MicrophoneVolume");
            // 
            // InstructorMicVolumeTB
            // 
            this.InstructorMicVolumeTB.Location = new Point(10, 94);
            this.InstructorMicVolumeTB.Maximum = ConfigManager.maxVolume;
            this.InstructorMicVolumeTB.Minimum = ConfigManager.minVolume;
            this.InstructorMicVolumeTB.Name = "InstructorMicVolumeTB";
            this.InstructorMicVolumeTB.Size = new Size(220, 30);
            this.InstructorMicVolumeTB.Scroll += new EventHandler(this.InstructorMicVolumeTB_Scroll);
            // 
            // InstructorMicMuteCheckBox
            // 
            this.InstructorMicMuteCheckBox.Location = new Point(240, 94);
            this.InstructorMicMuteCheckBox.Name = "InstructorMicMuteCheckBox";
            this.InstructorMicMuteCheckBox.Size = new Size(80, 24);
            this.InstructorMicMuteCheckBox.Text = Translator.resTranslate("Mute");
            this.InstructorMicMuteCheckBox.CheckedChanged += new EventHandler(this.InstructorMicMuteCheckBox_CheckedChanged);
            // 
            // highSoundQualityCheckBox
            // 
            this.highSoundQualityCheckBox.Location = new Point(10, 136);
            this.highSoundQualityCheckBox.Name = "highSoundQualityCheckBox";
            this.highSoundQualityCheckBox.Size = new Size(300, 24);
            this.highSoundQualityCheckBox.Text = Translator.resTranslate("HighSoundQuality");
            this.highSoundQualityCheckBox.CheckedChanged += new EventHandler(this.highSoundQualityCheckBox_CheckedChanged);
            // 
            // manikinGroupBox
            // 
            this.manikinGroupBox.Controls.Add(this.twoWayCommunicationCheckBox);
            this.manikinGroupBox.Controls.Add(this.echoCancellingCheckBox);
            this.manikinGroupBox.Controls.Add(this.noiseReductionCheckBox);
            this.manikinGroupBox.Controls.Add(this.manikinSpeakerLabel);
            this.manikinGroupBox.Controls.Add(this.ManikinSpeakerVolumeTB);
            this.manikinGroupBox.Controls.Add(this.manikinMicLabel);
            this.manikinGroupBox.Controls.Add(this.ManikinMicVolumeTB);
            this.manikinGroupBox.Location = new Point(8, 186);
            this.manikinGroupBox.Name = "manikinGroupBox";
            this.manikinGroupBox.Size = new Size(330, 222);
            this.manikinGroupBox.Text = Translator.resTranslate("Manikin");
            // 
            // twoWayCommunicationCheckBox
            // 
            this.twoWayCommunicationCheckBox.Location = new Point(10, 20);
            this.twoWayCommunicationCheckBox.Name = "twoWayCommunicationCheckBox";
            this.twoWayCommunicationCheckBox.Size = new Size(300, 24);
            this.twoWayCommunicationCheckBox.Text = Translator.resTranslate("TwoWayCommunication");
            this.twoWayCommunicationCheckBox.CheckedChanged += new EventHandler(this.twoWayCommunicationCheckBox_CheckedChanged);
            // 
            // echoCancellingCheckBox
            // 
            this.echoCancellingCheckBox.Location = new Point(10, 46);
            this.echoCancellingCheckBox.Name = "echoCancellingCheckBox";
            this.echoCancellingCheckBox.Size = new Size(300, 24);
            this.echoCancellingCheckBox.Text = Translator.resTranslate("EchoCancelling");
            this.echoCancellingCheckBox.CheckedChanged += new EventHandler(this.echoCancellingCheckBox_CheckedChanged);
            // 
            // noiseReductionCheckBox
            // 
            this.noiseReductionCheckBox.Location = new Point(10, 72);
            this.noiseReductionCheckBox.Name = "noiseReductionCheckBox";
            this.noiseReductionCheckBox.Size = new Size(300, 24);
            this.noiseReductionCheckBox.Text = Translator.resTranslate("NoiseReduction");
            this.noiseReductionCheckBox.CheckedChanged += new EventHandler(this.noiseReductionCheckBox_CheckedChanged);
            // 
            // manikinSpeakerLabel
            // 
            this.manikinSpeakerLabel.Location = new Point(10, 104);
            this.manikinSpeakerLabel.Name = "manikinSpeakerLabel";
            this.manikinSpeakerLabel.Size = new Size(300, 16);
            this.manikinSpeakerLabel.Text = Translator.resTranslate("SpeakerVolume");
            // 
            // ManikinSpeakerVolumeTB
            // 
            this.ManikinSpeakerVolumeTB.Location = new Point(10, 122);
            this.ManikinSpeakerVolumeTB.Maximum = ConfigManager.maxVolume;
            this.ManikinSpeakerVolumeTB.Minimum = ConfigManager.minVolume;
            this.ManikinSpeakerVolumeTB.Name = "ManikinSpeakerVolumeTB";
            this.ManikinSpeakerVolumeTB.Size = new Size(300, 30);
            this.ManikinSpeakerVolumeTB.TickFrequency = (ConfigManager.maxVolume - ConfigManager.minVolume) / 10;
            this.ManikinSpeakerVolumeTB.Scroll += new EventHandler(this.ManikinSpeakerVolumeTB_Scroll);
            // 
            // manikinMicLabel
            // 
            this.manikinMicLabel.Location = new Point(10, 158);
            this.manikinMicLabel.Name = "manikinMicLabel";
            this.manikinMicLabel.Size = new Size(300, 16);
            this.manikinMicLabel.Text = Translator.resTranslate("MicrophoneVolume");
            // 
            // ManikinMicVolumeTB
            // 
            this.ManikinMicVolumeTB.Location = new Point(10, 176);
            this.ManikinMicVolumeTB.Maximum = ConfigManager.maxVolume;
            this.ManikinMicVolumeTB.Minimum = ConfigManager.minVolume;
            this.ManikinMicVolumeTB.Name = "ManikinMicVolumeTB";
            this.ManikinMicVolumeTB.Size = new Size(300, 30);
            this.ManikinMicVolumeTB.TickFrequency = (ConfigManager.maxVolume - ConfigManager.minVolume) / 10;
            this.ManikinMicVolumeTB.Scroll += new EventHandler(this.ManikinMicVolumeTB_Scroll);
            // 
            // closeButton
            // 
            this.closeButton.Location = new Point(263, 416);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(75, 24);
            this.closeButton.Text = Translator.resTranslate("Close");
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            // 
            // ConfigurationForm
            // 
            this.ClientSize = new Size(346, 448);
            this.Controls.Add(this.instructorGroupBox);
            this.Controls.Add(this.manikinGroupBox);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Translator.resTranslate("Configuration");
            this.FormClosing += new FormClosingEventHandler(this.ConfigurationForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.InstructorSpeakerVolumeTB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InstructorMicVolumeTB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ManikinSpeakerVolumeTB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ManikinMicVolumeTB)).EndInit();
            this.instructorGroupBox.ResumeLayout(false);
            this.manikinGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Because the bounds are int and the volume is uint, Math.Min and Math.Max work in long,
        /// so a very large volume cannot wrap to a negative number. For example, with a range of 0
        /// to 100, a volume of 250 gives 100.
        /// </summary>
        private static int ClampVolume(TrackBar trackBar, uint volume)
        {
            return (int)Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, volume));
        }

        /// <summary>
        /// Runs the action on the GUI thread; settings and volumes may arrive on network threads.
        /// </summary>
        private void OnGuiThread(Action action)
        {
            // InvokeRequired is true when this runs off the thread that created the handle.
            // BeginInvoke then queues the action and returns at once, so callers do not wait for
            // the control to change.
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Shows the sound quality in use, SoundQuality.HIGH or SoundQuality.NORMAL.
        /// </summary>
        public void setSoundQuality(string quality)
        {
            // The flag keeps the CheckedChanged handler from sending the shown quality straight
            // back. Any string other than SoundQuality.HIGH shows as unchecked.
            updatingControls = true;
            highSoundQualityCheckBox.Checked = quality == SoundQuality.HIGH;
            updatingControls = false;
        }

        /// <summary>
        /// A link box simulator has no voice application of its own, so there is no manikin to
        /// send the manikin settings to.
        /// </summary>
        public void ConnectedToLinkBoxSimulator()
        {
            manikinGroupBox.Enabled = false;
        }

        private void InstructorSpeakerVolumeTB_Scroll(object sender, EventArgs e)
        {
            m_MainForm.trkSpeakerVolume_Scroll(sender, e);
        }

        private void InstructorMicVolumeTB_Scroll(object sender, EventArgs e)
        {
            m_MainForm.trkMicVolume_Scroll(sender, e);
        }

        private void InstructorSpeakerMuteCheckBox_Click(object sender, EventArgs e)
        {
            // Checked is read in Click, after the box has toggled, so the new mute state is the
            // one passed on.
            m_MainForm.InstructorSpeakerMute(InstructorSpeakerMuteCheckBox.Checked);
        }

        private void InstructorMicMuteCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_MainForm.muteMicrophoneCheckBox_CheckedChanged();
        }

        private void highSoundQualityCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (updatingControls)
                return;
            // The setting is stored in CM before sendSoundQualityConfigUpdate is called, because
            // that call takes no value of its own.
            CM.SoundQualitySetting = highSoundQualityCheckBox.Checked ? SoundQuality.HIGH : SoundQuality.NORMAL;
            CM.sendSoundQualityConfigUpdate();
        }

        private void twoWayCommunicationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (updatingControls)
                return;
            CM.TwoWayCommunicationEnabled = twoWayCommunicationCheckBox.Checked;
            CM.sendConfigUpdate(twoWayCommunicationCheckBox.Checked
                ? EchoCancellerOperation.ENABLE_TWO_WAY_COMMUNICATION
                : EchoCancellerOperation.DISABLE_TWO_WAY_COMMUNICATION);
        }

        private void echoCancellingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (updatingControls)
                return;
            CM.EchoCancellingEnabled = echoCancellingCheckBox.Checked;
            CM.sendConfigUpdate(echoCancellingCheckBox.Checked
                ? EchoCancellerOperation.ECHO_CANCELLING_ENABLE
                : EchoCancellerOperation.ECHO_CANCELLING_DISABLE);
        }

        private void noiseReductionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (updatingControls)
                return;
            CM.ManikinNoiseReductionSetting = noiseReductionCheckBox.Checked;
            // Noise reduction is sent as a VolumeOperations value, with 1 for on and 0 for off.
            CM.sendConfigUpdate(VolumeOperations.manikinNoiseReduction, (uint)(noiseReductionCheckBox.Checked ? 1 : 0));
        }

        /// <summary>
        /// TrackBar.Scroll is raised only by mouse or keyboard moves, not by setting Value in code.
        /// These handlers therefore need no updatingControls check, even when the manikin reports
        /// its volumes.
        /// </summary>
        private void ManikinSpeakerVolumeTB_Scroll(object sender, EventArgs e)
        {
            CM.ManikinSpeakerVolume = (uint)ManikinSpeakerVolumeTB.Value;
            CM.sendConfigUpdate(VolumeOperations.manikinSpeakerVolumeAdjust, CM.ManikinSpeakerVolume);
        }

        private void ManikinMicVolumeTB_Scroll(object sender, EventArgs e)
        {
            CM.ManikinMicVolume = (uint)ManikinMicVolumeTB.Value;
            CM.sendConfigUpdate(VolumeOperations.manikinMicVolumeAdjust, CM.ManikinMicVolume);
        }

        /// <summary>
        /// This runs on whatever thread CM reports from. The flag is set inside the GUI-thread
        /// action, so the CheckedChanged it causes sends nothing back.
        /// </summary>
        private void twoWayCommunicationChanged(bool enabled)
        {
            OnGuiThread(() =>
            {
                updatingControls = true;
                twoWayCommunicationCheckBox.Checked = enabled;
                updatingControls = false;
            });
        }

        private void echoCancellingChanged(bool enabled)
        {
            OnGuiThread(() =>
            {
                updatingControls = true;
                echoCancellingCheckBox.Checked = enabled;
                updatingControls = false;
            });
        }

        private void noiseReductionChanged()
        {
            OnGuiThread(() =>
            {
                updatingControls = true;
                // No value is passed to this callback, so the current setting is read from CM at
                // the moment the action runs.
                noiseReductionCheckBox.Checked = CM.ManikinNoiseReductionSetting;
                updatingControls = false;
            });
        }

        /// <summary>
        /// The manikin reports its current volumes; they are shown on the manikin sliders.
        /// </summary>
        private void volumeLevelChanged(VolumeOperations op, uint volume)
        {
            OnGuiThread(() =>
            {
                // Operations other than the two current-volume reports are ignored. Reported
                // volumes are clamped because Value throws outside the slider range.
                if (op == VolumeOperations.manikinCurrentSpeakerVolume)
                {
                    ManikinSpeakerVolumeTB.Value = ClampVolume(ManikinSpeakerVolumeTB, volume);
                }
                else if (op == VolumeOperations.manikinCurrentMicVolume)
                {
                    ManikinMicVolumeTB.Value = ClampVolume(ManikinMicVolumeTB, volume);
                }
            });
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // The form is hidden rather than closed, so the same instance and its CM callbacks
            // stay in use.
            Hide();
        }

        private void ConfigurationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The main window keeps this form for its whole life.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only a close by the user becomes a hide; closes for other reasons, such as the
                // application exiting, go ahead.
                e.Cancel = true;
                Hide();
            }
        }
    }
}

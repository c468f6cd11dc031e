using System;
using System.Drawing;
using System.Windows.Forms;
using VoiceConf;

namespace MyVoiceConfTest
{
    /// <summary>
    /// A small popup with a slider for the volume of one attendee, 0 to 100 % of its sound. It
    /// closes when it loses the focus. The change is applied at once and reported through the
    /// callback, so the channel window can show the new percentage.
    /// </summary>
    public class VolumeSliderForm : Form
    {
        private readonly string m_Attendee;
        private readonly Action m_Updated;
        private TrackBar volumeSliderFormTrackBar;
        private Label volumeSliderFormLabel;

        /// <param name="attendee">The network name the volume is stored under.</param>
        /// <param name="trivialName">The name shown.</param>
        /// <param name="updated">Called after each change; may be null.</param>
        public VolumeSliderForm(string attendee, string trivialName, Action updated)
        {
            m_Attendee = attendee;
            m_Updated = updated;
            InitializeComponent();
            volumeSliderFormLabel.Text = trivialName;
            volumeSliderFormTrackBar.Value = Math.Max(0, Math.Min(100, (int)Math.Round(VoiceManager.sGet().GetAttendeeVolume(m_Attendee) * 100)));
            volumeSliderFormTrackBar.ValueChanged += new EventHandler(this.volumeSliderFormTrackBar_ValueChanged);
        }

        private void InitializeComponent()
        {
            this.volumeSliderFormLabel = new Label();
            this.volumeSliderFormTrackBar = new TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.volumeSliderFormTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // volumeSliderFormLabel
            // 
            this.volumeSliderFormLabel.Location = new Point(4, 4);
            this.volumeSliderFormLabel.Name = "volumeSliderFormLabel";
            this.volumeSliderFormLabel.Size = new Size(172, 16);
            // 
            // volumeSliderFormTrackBar
            // 
            this.volumeSliderFormTrackBar.Location = new Point(4, 22);
            this.volumeSliderFormTrackBar.Maximum = 100;
            this.volumeSliderFormTrackBar.Name = "volumeSliderFormTrackBar";
            this.volumeSliderFormTrackBar.Size = new Size(172, 30);
            this.volumeSliderFormTrackBar.TickFrequency = 10;
            // 
            // VolumeSliderForm
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(180, 56);
            this.Controls.Add(this.volumeSliderFormLabel);
            this.Controls.Add(this.volumeSliderFormTrackBar);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VolumeSliderForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Deactivate += new EventHandler(this.VolumeSliderForm_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.volumeSliderFormTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Shows the popup at its Location, owned by the given window.
        /// </summary>
        public void Popup(IWin32Window owner)
        {
            Show(owner);
            Activate();
        }

        private void volumeSliderFormTrackBar_ValueChanged(object sender, EventArgs e)
        {
            VoiceManager.sGet().SetAttendeeVolume(m_Attendee, volumeSliderFormTrackBar.Value / 100f);
            if (m_Updated != null)
            {
                m_Updated();
            }
        }

        private void VolumeSliderForm_Deactivate(object sender, EventArgs e)
        {
            Close();
        }
    }
}

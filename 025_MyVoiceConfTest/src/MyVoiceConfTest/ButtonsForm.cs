/*
 * A borderless strip that has no taskbar entry and holds one button. A click on that button is
 * only passed on to the VoiceConferenceForm given to the constructor, which does the work. Its
 * StartPosition is Manual, so the strip appears wherever its Location is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyVoiceConfTest
{
    /// <summary>
    /// The strip the main window keeps below the last channel window. Its button opens a new
    /// instructor channel.
    /// </summary>
    public class ButtonsForm : Form
    {
        private VoiceConferenceForm m_MainForm;
        private Button emptyChannelButton;

        public ButtonsForm(VoiceConferenceForm form)
        {
            m_MainForm = form;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.emptyChannelButton = new Button();
            this.SuspendLayout();
            // 
            // emptyChannelButton
            // 
            this.emptyChannelButton.Location = new Point(8, 6);
            this.emptyChannelButton.Name = "emptyChannelButton";
            this.emptyChannelButton.Size = new Size(160, 26);
            this.emptyChannelButton.Text = Translator.resTranslate("NewChannel");
            this.emptyChannelButton.UseVisualStyleBackColor = true;
            this.emptyChannelButton.Click += new EventHandler(this.emptyChannelButton_Click);
            // 
            // ButtonsForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(420, 38);
            this.ControlBox = false;
            this.Controls.Add(this.emptyChannelButton);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ButtonsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.ResumeLayout(false);
        }

        private void emptyChannelButton_Click(object sender, EventArgs e)
        {
            m_MainForm.emptyChannelButton_Click(sender, e);
        }
    }
}

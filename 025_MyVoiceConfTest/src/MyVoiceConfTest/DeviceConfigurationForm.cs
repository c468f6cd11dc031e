/*
 * Shows the device lists and pans held by the given DeviceConf and writes each user choice
 * straight back into it. There is no apply step, so closing only ends the dialog. FillControls
 * loads everything once under updatingControls, because selecting items in code raises the same
 * change events as the user's choices. The audio route device and pan boxes are enabled only while
 * the audio route box is checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VoiceConf;

namespace MyVoiceConfTest
{
    /// <summary>
    /// Chooses the sound devices: output device and its pan, input device, whether a newly
    /// connected device is taken at once, and the audio route (1st gen. link box) output device
    /// and pan. Every choice is applied to the DeviceConf at once; DeviceConf stores it.
    /// </summary>
    public class DeviceConfigurationForm : Form
    {
        private readonly DeviceConf m_DeviceConf;
        private readonly VoiceConferenceForm m_MainForm;
        private bool updatingControls;

        private Label outputDeviceLabel;
        private ComboBox outputDeviceComboBox;
        private ComboBox outputPanComboBox;
        private Label inputDeviceLabel;
        private ComboBox inputDeviceComboBox;
        private CheckBox useNewDeviceCheckBox;
        private CheckBox enableAudioRouteCheckBox;
        private ComboBox audioRouteDeviceComboBox;
        private ComboBox audioRoutePanComboBox;
        private Button closeButton;

        public DeviceConfigurationForm(DeviceConf deviceConf, VoiceConferenceForm form)
        {
            m_DeviceConf = deviceConf;
            m_MainForm = form;
            InitializeComponent();
            // FillControls runs after InitializeComponent because it fills the controls created
            // there. The lists are read only here, so they are not refreshed while the form is
            // open.
            FillControls();
        }

        private void InitializeComponent()
        {
            this.outputDeviceLabel = new Label();
            this.outputDeviceComboBox = new ComboBox();
            this.outputPanComboBox = new ComboBox();
            this.inputDeviceLabel = new Label();
            this.inputDeviceComboBox = new ComboBox();
            this.useNewDeviceCheckBox = new CheckBox();
            this.enableAudioRouteCheckBox = new CheckBox();
            this.audioRouteDeviceComboBox = new ComboBox();
            this.audioRoutePanComboBox = new ComboBox();
            this.closeButton = new Button();
            this.SuspendLayout();
            // 
            // outputDeviceLabel
            // 
            this.outputDeviceLabel.Location = new Point(12, 12);
            this.outputDeviceLabel.Name = "outputDeviceLabel";
            this.outputDeviceLabel.Size = new Size(360, 16);
            this.outputDeviceLabel.Text = Translator.resTranslate("OutputDevice");
            // 
            // outputDeviceComboBox
            // 
            this.outputDeviceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.outputDeviceComboBox.Location = new Point(12, 30);
            this.outputDeviceComboBox.Name = "outputDeviceComboBox";
            this.outputDeviceComboBox.Size = new Size(260, 21);
            this.outputDeviceComboBox.SelectedIndexChanged += new EventHandler(this.outputDeviceComboBox_SelectedIndexChanged);
            // 
            // outputPanComboBox
            // 
            this.outputPanComboBox.DisplayMember = "Text";
            this.outputPanComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.outputPanComboBox.Location = new Point(280, 30);
            this.outputPanComboBox.Name = "outputPanComboBox";
            this.outputPanComboBox.Size = new Size(92, 21);
            this.outputPanComboBox.SelectedIndexChanged += new EventHandler(this.outputPanComboBox_SelectedIndexChanged);
            // 
            // inputDeviceLabel
            // 
            this.inputDeviceLabel.Location = new Point(12, 62);
            this.inputDeviceLabel.Name = "inputDeviceLabel";
            this.inputDeviceLabel.Size = new Size(360, 16);
            this.inputDeviceLabel.Text = Translator.resTranslate("InputDevice");
            // 
            // inputDeviceComboBox
            // 
            this.inputDeviceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.inputDeviceComboBox.Location = new Point(12, 80);
            this.inputDeviceComboBox.Name = "inputDeviceComboBox";
            this.inputDeviceComboBox.Size = new Size(260, 21);
            this.inputDeviceComboBox.SelectedIndexChanged += new EventHandler(this.inputDeviceComboBox_SelectedIndexChanged);
            // 
            // useNewDeviceCheckBox
            // 
            this.useNewDeviceCheckBox.Location = new Point(12, 110);
            this.useNewDeviceCheckBox.Name = "useNewDeviceCheckBox";
            this.useNewDeviceCheckBox.Size = new Size(360, 24);
            this.useNewDeviceCheckBox.Text = Translator.resTranslate("UseNewDeviceAutomatically");
            this.useNewDeviceCheckBox.CheckedChanged += new EventHandler(this.useNewDeviceCheckBox_CheckedChanged);
            // 
            // enableAudioRouteCheckBox
            // 
            this.enableAudioRouteCheckBox.Location = new Point(12, 144);
            this.enableAudioRouteCheckBox.Name = "enableAudioRouteCheckBox";
            this.enableAudioRouteCheckBox.Size = new Size(360, 24);
            this.enableAudioRouteCheckBox.Text = Translator.resTranslate("EnableAudioRoute");
            this.enableAudioRouteCheckBox.CheckedChanged += new EventHandler(this.enableAudioRouteCheckBox_CheckedChanged);
            // 
            // audioRouteDeviceComboBox
            // 
            this.audioRouteDeviceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.audioRouteDeviceComboBox.Location = new Point(12, 172);
            this.audioRouteDeviceComboBox.Name = "audioRouteDeviceComboBox";
            this.audioRouteDeviceComboBox.Size = new Size(260, 21);
            this.audioRouteDeviceComboBox.SelectedIndexChanged += new EventHandler(this.audioRouteDeviceComboBox_SelectedIndexChanged);
            // 
            // audioRoutePanComboBox
            // 
            this.audioRoutePanComboBox.DisplayMember = "Text";
            this.audioRoutePanComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.audioRoutePanComboBox.Location = new Point(280, 172);
            this.audioRoutePanComboBox.Name = "audioRoutePanComboBox";
            this.audioRoutePanComboBox.Size = new Size(92, 21);
            this.audioRoutePanComboBox.SelectedIndexChanged += new EventHandler(this.audioRoutePanComboBox_SelectedIndexChanged);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = DialogResult.OK;
            this.closeButton.Location = new Point(297, 208);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(75, 24);
            this.closeButton.Text = Translator.resTranslate("Close");
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            // 
            // DeviceConfigurationForm
            // 
            this.AcceptButton = this.closeButton;
            this.ClientSize = new Size(384, 242);
            this.Controls.Add(this.outputDeviceLabel);
            this.Controls.Add(this.outputDeviceComboBox);
            this.Controls.Add(this.outputPanComboBox);
            this.Controls.Add(this.inputDeviceLabel);
            this.Controls.Add(this.inputDeviceComboBox);
            this.Controls.Add(this.useNewDeviceCheckBox);
            this.Controls.Add(this.enableAudioRouteCheckBox);
            this.Controls.Add(this.audioRouteDeviceComboBox);
            this.Controls.Add(this.audioRoutePanComboBox);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceConfigurationForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Translator.resTranslate("SelectDevice");
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clears the box, then adds every item and selects the one equal to selected. If none
        /// matches, the box has no selection; if several match, the last one stays selected.
        /// </summary>
        private static void Fill<T>(ComboBox box, List<T> items, T selected)
        {
            box.Items.Clear();
            foreach (T item in items)
            {
                box.Items.Add(item);
                // Devices compare by driver GUID.
                if (item.Equals(selected))
                {
                    box.SelectedItem = item;
                }
            }
        }

        private static void FillPan(ComboBox box, DevicePan pan)
        {
            box.Items.Clear();
            foreach (DevicePan.PanItem item in pan.getPanEnumData())
            {
                box.Items.Add(item);
                // A pan item is matched by comparing its Value string with the text of
                // DirectSoundPanValue.
                if (item.Value == pan.DirectSoundPanValue.ToString())
                {
                    box.SelectedItem = item;
                }
            }
        }

        private void FillControls()
        {
            updatingControls = true;
            Fill(outputDeviceComboBox, m_DeviceConf.getAvailableOutputDevices(), m_DeviceConf.outputDevice);
            Fill(inputDeviceComboBox, m_DeviceConf.getAvailableInputDevices(), m_DeviceConf.inputDevice);
            Fill(audioRouteDeviceComboBox, m_DeviceConf.getAvailableAudioRouteOutputDevices(), m_DeviceConf.audioRouteOutputDevice);
            FillPan(outputPanComboBox, m_DeviceConf.outputDevicePan);
            FillPan(audioRoutePanComboBox, m_DeviceConf.audioRouteDevicePan);
            useNewDeviceCheckBox.Checked = m_DeviceConf.useNewDeviceAutomatically;
            enableAudioRouteCheckBox.Checked = m_DeviceConf.EnableAudioRoute;
            // Set here as well because CheckedChanged fires only on a change, so an audio route
            // that is already off raises no event to disable these boxes.
            audioRouteDeviceComboBox.Enabled = enableAudioRouteCheckBox.Checked;
            audioRoutePanComboBox.Enabled = enableAudioRouteCheckBox.Checked;
            updatingControls = false;
        }

        private void outputDeviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected. The casts hold because each box was
            // filled from its own typed list.
            if (!updatingControls && outputDeviceComboBox.SelectedItem != null)
                m_DeviceConf.outputDevice = (AudioOutputDevice)outputDeviceComboBox.SelectedItem;
        }

        private void inputDeviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!updatingControls && inputDeviceComboBox.SelectedItem != null)
                m_DeviceConf.inputDevice = (AudioInputDevice)inputDeviceComboBox.SelectedItem;
        }

        private void audioRouteDeviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!updatingControls && audioRouteDeviceComboBox.SelectedItem != null)
                m_DeviceConf.audioRouteOutputDevice = (AudioRouteOutputDevice)audioRouteDeviceComboBox.SelectedItem;
        }

        private void outputPanComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!updatingControls && outputPanComboBox.SelectedItem != null)
                m_DeviceConf.outputDevicePan.PanString = ((DevicePan.PanItem)outputPanComboBox.SelectedItem).Value;
        }

        private void audioRoutePanComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!updatingControls && audioRoutePanComboBox.SelectedItem != null)
                m_DeviceConf.audioRouteDevicePan.PanString = ((DevicePan.PanItem)audioRoutePanComboBox.SelectedItem).Value;
        }

        private void useNewDeviceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!updatingControls)
                m_DeviceConf.useNewDeviceAutomatically = useNewDeviceCheckBox.Checked;
        }

        private void enableAudioRouteCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The boxes follow the check box even while the form is being filled; only the write
            // to DeviceConf waits until updatingControls is cleared.
            audioRouteDeviceComboBox.Enabled = enableAudioRouteCheckBox.Checked;
            audioRoutePanComboBox.Enabled = enableAudioRouteCheckBox.Checked;
            if (!updatingControls)
                m_DeviceConf.EnableAudioRoute = enableAudioRouteCheckBox.Checked;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // There is nothing to save here, because every choice was written to DeviceConf when
            // it was made.
            Close();
        }
    }
}

/*
 * Shows a modal dialog whose combo box is filled from the remembered address list, with the newest
 * one preselected. On OK it stores the trimmed entry in ResultHost and its resolved form in
 * ResultIP. It then writes the list back with the entry moved to the front. Callers read the two
 * properties after ShowDialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VoiceConf;

namespace MyVoiceConfTest
{
    /// <summary>
    /// Asks for the host name or IP address of another station. The list offers the addresses
    /// used before (ConfigManager.ManualConnectAddresses, separated by ';', newest first).
    /// </summary>
    public class ManualConnectDialog : Form
    {
        /// <summary>
        /// Caps the stored list at the entry plus up to nine older distinct addresses.
        /// </summary>
        private const int MAX_REMEMBERED_ADDRESSES = 10;

        private Label manualConnectDialogLabel;
        private ComboBox manualConnectDialogAddressComboBox;
        private Button manualConnectDialogOkButton;
        private Button manualConnectDialogCancelButton;

        /// <summary>
        /// The text entered, as host name, after OK.
        /// </summary>
        public string ResultHost { get; private set; }

        /// <summary>
        /// The IPv4 address of ResultHost after OK; the text itself when it does not resolve.
        /// </summary>
        public string ResultIP { get; private set; }

        public ManualConnectDialog()
        {
            InitializeComponent();
            // RemoveEmptyEntries drops the blanks left by doubled or trailing ';', so an empty
            // setting gives an empty list.
            foreach (string address in ConfigManager.sGet().ManualConnectAddresses.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                manualConnectDialogAddressComboBox.Items.Add(address);
            }
            if (manualConnectDialogAddressComboBox.Items.Count > 0)
            {
                // Selecting the first item puts the newest address into the editable text, so
                // pressing OK alone reconnects to it.
                manualConnectDialogAddressComboBox.SelectedIndex = 0;
            }
        }

        private void InitializeComponent()
        {
            this.manualConnectDialogLabel = new Label();
            this.manualConnectDialogAddressComboBox = new ComboBox();
            this.manualConnectDialogOkButton = new Button();
            this.manualConnectDialogCancelButton = new Button();
            this.SuspendLayout();
            // 
            // manualConnectDialogLabel
            // 
            this.manualConnectDialogLabel.AutoSize = true;
            this.manualConnectDialogLabel.Location = new Point(12, 12);
            this.manualConnectDialogLabel.Name = "manualConnectDialogLabel";
            this.manualConnectDialogLabel.Text = Translator.resTranslate("HostNameOrIP");
            // 
            // manualConnectDialogAddressComboBox
            // 
            this.manualConnectDialogAddressComboBox.Location = new Point(12, 34);
            this.manualConnectDialogAddressComboBox.Name = "manualConnectDialogAddressComboBox";
            this.manualConnectDialogAddressComboBox.Size = new Size(260, 21);
            // 
            // manualConnectDialogOkButton
            // 
            this.manualConnectDialogOkButton.Location = new Point(116, 68);
            this.manualConnectDialogOkButton.Name = "manualConnectDialogOkButton";
            this.manualConnectDialogOkButton.Size = new Size(75, 24);
            this.manualConnectDialogOkButton.Text = "OK";
            this.manualConnectDialogOkButton.Click += new EventHandler(this.manualConnectDialogOkButton_Click);
            // 
            // manualConnectDialogCancelButton
            // 
            this.manualConnectDialogCancelButton.DialogResult = DialogResult.Cancel;
            this.manualConnectDialogCancelButton.Location = new Point(197, 68);
            this.manualConnectDialogCancelButton.Name = "manualConnectDialogCancelButton";
            this.manualConnectDialogCancelButton.Size = new Size(75, 24);
            this.manualConnectDialogCancelButton.Text = Translator.resTranslate("Cancel");
            // 
            // ManualConnectDialog
            // 
            this.AcceptButton = this.manualConnectDialogOkButton;
            this.CancelButton = this.manualConnectDialogCancelButton;
            this.ClientSize = new Size(284, 102);
            this.Controls.Add(this.manualConnectDialogLabel);
            this.Controls.Add(this.manualConnectDialogAddressComboBox);
            this.Controls.Add(this.manualConnectDialogOkButton);
            this.Controls.Add(this.manualConnectDialogCancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManualConnectDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Translator.resTranslate("ConnectManually");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The IP address of the text in the box, as ResultIP gives it after OK; "" for an empty box.
        /// </summary>
        public string getCurrentIPAddress()
        {
            string address = manualConnectDialogAddressComboBox.Text.Trim();
            if (address.Length == 0)
            {
                return "";
            }
            return VoiceConferenceForm.ResolveHostName(address);
        }

        private void manualConnectDialogOkButton_Click(object sender, EventArgs e)
        {
            string address = manualConnectDialogAddressComboBox.Text.Trim();
            // Both results are set even for an empty entry, which leaves them both empty; the
            // stored list is then left unchanged.
            ResultHost = address;
            ResultIP = getCurrentIPAddress();

            if (address.Length > 0)
            {
                List<string> addresses = new List<string>();
                addresses.Add(address);
                foreach (object item in manualConnectDialogAddressComboBox.Items)
                {
                    // Rebuilds the list with the entry first. For example, entry b with items
                    // a;b;c gives b;a;c, because the old b is skipped as a duplicate; the
                    // comparison is case-sensitive.
                    if (!addresses.Contains((string)item) && addresses.Count < MAX_REMEMBERED_ADDRESSES)
                    {
                        addresses.Add((string)item);
                    }
                }
                ConfigManager.sGet().ManualConnectAddresses = String.Join(";", addresses.ToArray());
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

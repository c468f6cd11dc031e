/*
 * Builds a fixed-size modal dialog. Its Connect button passes the trimmed address to the main
 * form's ConnectToLinkBox and closes with OK, while Cancel or Escape closes it with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyVoiceConfTest
{
    /// <summary>
    /// Asks for the host name or IP address of a 2nd generation link box and connects the main
    /// window to it (the link box channel).
    /// </summary>
    public class LinkBoxConnectDialog : Form
    {
        private readonly VoiceConferenceForm m_MainForm;
        private Label linkBoxConnectDialogLabel;
        private TextBox linkBoxConnectDialogAddressTextBox;
        private Button linkBoxConnectDialogConnectButton;
        private Button linkBoxConnectDialogCancelButton;

        public LinkBoxConnectDialog(VoiceConferenceForm form)
        {
            m_MainForm = form;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.linkBoxConnectDialogLabel = new Label();
            this.linkBoxConnectDialogAddressTextBox = new TextBox();
            this.linkBoxConnectDialogConnectButton = new Button();
            this.linkBoxConnectDialogCancelButton = new Button();
            this.SuspendLayout();
            // 
            // linkBoxConnectDialogLabel
            // 
            this.linkBoxConnectDialogLabel.AutoSize = true;
            this.linkBoxConnectDialogLabel.Location = new Point(12, 12);
            this.linkBoxConnectDialogLabel.Name = "linkBoxConnectDialogLabel";
            this.linkBoxConnectDialogLabel.Text = Translator.resTranslate("LinkBoxAddress");
            // 
            // linkBoxConnectDialogAddressTextBox
            // 
            this.linkBoxConnectDialogAddressTextBox.Location = new Point(12, 34);
            this.linkBoxConnectDialogAddressTextBox.Name = "linkBoxConnectDialogAddressTextBox";
            this.linkBoxConnectDialogAddressTextBox.Size = new Size(260, 20);
            // 
            // linkBoxConnectDialogConnectButton
            // 
            this.linkBoxConnectDialogConnectButton.Location = new Point(116, 66);
            this.linkBoxConnectDialogConnectButton.Name = "linkBoxConnectDialogConnectButton";
            this.linkBoxConnectDialogConnectButton.Size = new Size(75, 24);
            this.linkBoxConnectDialogConnectButton.Text = Translator.resTranslate("Connect");
            this.linkBoxConnectDialogConnectButton.Click += new EventHandler(this.linkBoxConnectDialogConnectButton_Click);
            // 
            // linkBoxConnectDialogCancelButton
            // 
            this.linkBoxConnectDialogCancelButton.DialogResult = DialogResult.Cancel;
            this.linkBoxConnectDialogCancelButton.Location = new Point(197, 66);
            this.linkBoxConnectDialogCancelButton.Name = "linkBoxConnectDialogCancelButton";
            this.linkBoxConnectDialogCancelButton.Size = new Size(75, 24);
            this.linkBoxConnectDialogCancelButton.Text = Translator.resTranslate("Cancel");
            // 
            // LinkBoxConnectDialog
            // 
            this.AcceptButton = this.linkBoxConnectDialogConnectButton;
            this.CancelButton = this.linkBoxConnectDialogCancelButton;
            this.ClientSize = new Size(284, 100);
            this.Controls.Add(this.linkBoxConnectDialogLabel);
            this.Controls.Add(this.linkBoxConnectDialogAddressTextBox);
            this.Controls.Add(this.linkBoxConnectDialogConnectButton);
            this.Controls.Add(this.linkBoxConnectDialogCancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LinkBoxConnectDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Translator.resTranslate("ConnectToLinkBox");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void linkBoxConnectDialogConnectButton_Click(object sender, EventArgs e)
        {
            // Surrounding spaces are dropped, so an entry of only blanks counts as empty and the
            // dialog stays open after the warning.
            string address = linkBoxConnectDialogAddressTextBox.Text.Trim();
            if (address.Length == 0)
            {
                MessageBox.Show(this, "The given hostname/IP address is not valid");
                return;
            }
            // The connection is started before the dialog closes, and the result is OK however
            // ConnectToLinkBox fares, unless it throws.
            m_MainForm.ConnectToLinkBox(address);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

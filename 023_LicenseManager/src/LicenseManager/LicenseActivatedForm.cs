/*
 * Shows a small fixed dialog with the activation message and an OK button on the shared dark
 * background; both OK and the Enter key close it with DialogResult.OK.
 */
#region

using System.Drawing;
using System.Windows.Forms;
using LicenseManager.Properties;
using SapsCommonResources;

#endregion

namespace LicenseManager
{
    /// <summary>
    /// Tells the user that the key was accepted and activated.
    /// </summary>
    public class LicenseActivatedForm : Form
    {
        private Label message;
        private Button okButton;

        public LicenseActivatedForm()
        {
            InitializeComponent();
            BackColor = CommonStyles.SAPSBlack;
        }

        private void InitializeComponent()
        {
            this.message = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            this.message.ForeColor = Color.WhiteSmoke;
            this.message.Location = new Point(12, 16);
            this.message.Size = new Size(336, 40);
            this.message.Text = Resources.LicenseActivated;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(268, 64);
            this.okButton.Size = new Size(80, 26);
            this.okButton.Text = "OK";
            this.okButton.BackColor = SystemColors.Control;
            this.okButton.ForeColor = SystemColors.ControlText;
            this.okButton.UseVisualStyleBackColor = true;
            this.AcceptButton = this.okButton;
            this.ClientSize = new Size(360, 102);
            this.Controls.Add(this.message);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.ProgramName;
            this.ResumeLayout(false);
        }
    }
}

/*
 * A small fixed dialog that InitializeComponent builds with a key box, a red error line and three
 * buttons. Enter triggers the online path through AcceptButton, and Cancel closes the dialog
 * without a handler. Both activation paths first pass the key through AddKey. The manual path then
 * opens a nested modal dialog, and an OK result there also closes this one.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using LicenseManager.Properties;
using NetLicenses;
using SapsCommonResources;

#endregion

namespace LicenseManager
{
    /// <summary>
    /// Asks for a licence key and hands it to the licence store. Activate adds the key (the licence
    /// engine activates it); Manual activation adds it and then exchanges codes by hand in
    /// ManualActivationForm. DialogResult becomes OK only when the key was taken.
    /// </summary>
    public class EnterLicenseKey : Form
    {
        private readonly Licenses licenses;

        private Label instructions;
        private TextBox keyInput;
        private Label errorMessage;
        private Button activateButton;
        private Button manualButton;
        private Button cancelButton;

        public EnterLicenseKey(Licenses licenses)
        {
            this.licenses = licenses;
            InitializeComponent();
            BackColor = CommonStyles.SAPSBlack;
        }

        /// <summary>
        /// Adds the key; on refusal the store's reason is shown and false returned.
        /// </summary>
        private bool AddKey()
        {
            // Spaces left over from pasting are trimmed. On success the error line is cleared so
            // that an earlier message does not linger.
            string key = keyInput.Text.Trim();
            ReturnCode code = licenses.addKey(key, "User");
            if (code != ReturnCode.Ok)
            {
                errorMessage.Text = Licenses.returnCodeToString(code);
                return false;
            }
            errorMessage.Text = "";
            return true;
        }

        private void activateButton_Click(object sender, EventArgs e)
        {
            if (AddKey())
                DialogResult = DialogResult.OK;
        }

        private void manualButton_Click(object sender, EventArgs e)
        {
            if (!AddKey())
                return;
            // The key is read and trimmed again, giving the text that was just added. Any result
            // other than OK from the nested dialog leaves this one open for another try.
            using (var manualActivationForm = new ManualActivationForm(licenses, licenses.generateActivationCode(keyInput.Text.Trim())))
            {
                if (manualActivationForm.ShowDialog(this) == DialogResult.OK)
                    DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.instructions = new Label();
            this.keyInput = new TextBox();
            this.errorMessage = new Label();
            this.activateButton = new Button();
            this.manualButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // instructions
            // 
            this.instructions.ForeColor = Color.WhiteSmoke;
            this.instructions.Location = new Point(12, 14);
            this.instructions.Name = "instructions";
            this.instructions.Size = new Size(396, 20);
            this.instructions.Text = Resources.EnterLicenseKeyInstructions;
            // 
            // keyInput
            // 
            this.keyInput.Location = new Point(12, 38);
            this.keyInput.Name = "keyInput";
            this.keyInput.Size = new Size(396, 20);
            this.keyInput.TabIndex = 0;
            // 
            // errorMessage
            // 
            this.errorMessage.ForeColor = Color.Red;
            this.errorMessage.Location = new Point(12, 66);
            this.errorMessage.Name = "errorMessage";
            this.errorMessage.Size = new Size(396, 20);
            // 
            // activateButton
            // 
            this.activateButton.Location = new Point(12, 96);
            this.activateButton.Name = "activateButton";
            this.activateButton.Size = new Size(100, 26);
            this.activateButton.TabIndex = 1;
            this.activateButton.Text = Resources.ActivateOnline;
            this.activateButton.BackColor = SystemColors.Control;
            this.activateButton.ForeColor = SystemColors.ControlText;
            this.activateButton.UseVisualStyleBackColor = true;
            this.activateButton.Click += new EventHandler(this.activateButton_Click);
            // 
            // manualButton
            // 
            this.manualButton.Location = new Point(120, 96);
            this.manualButton.Name = "manualButton";
            this.manualButton.Size = new Size(150, 26);
            this.manualButton.TabIndex = 2;
            this.manualButton.Text = Resources.ActivateManually;
            this.manualButton.BackColor = SystemColors.Control;
            this.manualButton.ForeColor = SystemColors.ControlText;
            this.manualButton.UseVisualStyleBackColor = true;
            this.manualButton.Click += new EventHandler(this.manualButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(328, 96);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(80, 26);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = Resources.Cancel;
            this.cancelButton.BackColor = SystemColors.Control;
            this.cancelButton.ForeColor = SystemColors.ControlText;
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // EnterLicenseKey
            // 
            this.AcceptButton = this.activateButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(420, 134);
            this.Controls.Add(this.instructions);
            this.Controls.Add(this.keyInput);
            this.Controls.Add(this.errorMessage);
            this.Controls.Add(this.activateButton);
            this.Controls.Add(this.manualButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterLicenseKey";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.EnterLicenseKey;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

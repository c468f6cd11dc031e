/*
 * A dialog for activating by hand. It shows a supplied code read-only, takes the digits the user
 * types and passes them to licenses.activate with the "Manual" source. A successful activation
 * sets DialogResult to OK, which closes the modal dialog. A failure keeps it open with a red
 * message.
 */
#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LicenseManager.Properties;
using NetLicenses;
using SapsCommonResources;

#endregion

namespace LicenseManager
{
    public class ManualActivationForm : Form
    {
        private readonly Licenses licenses;

        private IContainer components;
        private Label digitInstructions;
        private Label webInstructions;
        private TextBox digitInput;
        private Button cancelButton;
        private Button activateButton;
        private Label errorMessage;
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private LinkLabel linkLabel1;
        private Label label4;
        private TextBox activationCode;
        private Label label3;
        private PictureBox helpPictureBox;

        /// <summary>
        /// Receives the code to display. The error label is blanked so the dialog starts without a
        /// message, and the background colours override the designer's grey.
        /// </summary>
        public ManualActivationForm(Licenses licenses, string code)
        {
            InitializeComponent();
            activationCode.Text = code;
            errorMessage.Text = "";
            this.licenses = licenses;

            BackColor = CommonStyles.SAPSBlack;
            webInstructions.BackColor = CommonStyles.SAPSBlack;
            digitInstructions.BackColor = CommonStyles.SAPSBlack;
            errorMessage.BackColor = CommonStyles.SAPSBlack;
        }

        private void activateButton_Click(object sender, EventArgs e)
        {
            string code = digitInput.Text;
            // Input that does not start with "2" is rejected here, without calling activate.
            if (!code.StartsWith("2"))
            {
                errorMessage.Text = Resources.WrongCodeTryAgain;
                return;
            }
            // A false result from activate leaves the dialog open with the unknown-format message.
            if (licenses.activate(code, "Manual"))
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                errorMessage.Text = Resources.UnknownCodeFormat;
            }
        }

        private void digitInstructions_Click(object sender, EventArgs e)
        {
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link label's own text is handed to the shell, so that text must be something the
            // system can open.
            Process.Start((sender as LinkLabel).Text);
        }

        private void helpPictureBox_Click(object sender, EventArgs e)
        {
            Help.ShowHelp("licenseManagerHelp", "ManualActivation");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ManualActivationForm));
            this.digitInstructions = new Label();
            this.webInstructions = new Label();
            this.digitInput = new TextBox();
            this.cancelButton = new Button();
            this.activateButton = new Button();
            this.errorMessage = new Label();
            this.label2 = new Label();
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.label4 = new Label();
            this.activationCode = new TextBox();
            this.label3 = new Label();
            this.linkLabel1 = new LinkLabel();
            this.helpPictureBox = new PictureBox();
            ((ISupportInitialize) (this.pictureBox1)).BeginInit();
            ((ISupportInitialize) (this.helpPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // digitInstructions
            // 
            this.digitInstructions.ForeColor = Color.WhiteSmoke;
            resources.ApplyResources(this.digitInstructions, "digitInstructions");
            this.digitInstructions.Name = "digitInstructions";
            this.digitInstructions.Click += new EventHandler(this.digitInstructions_Click);
            // 
            // webInstructions
            // 
            this.webInstructions.ForeColor = Color.WhiteSmoke;
            resources.ApplyResources(this.webInstructions, "webInstructions");
            this.webInstructions.Name = "webInstructions";
            // 
            // digitInput
            // 
            resources.ApplyResources(this.digitInput, "digitInput");
            this.digitInput.Name = "digitInput";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // activateButton
            // 
            resources.ApplyResources(this.activateButton, "activateButton");
            this.activateButton.Name = "activateButton";
            this.activateButton.UseVisualStyleBackColor = true;
            this.activateButton.Click += new EventHandler(this.activateButton_Click);
            // 
            // errorMessage
            // 
            this.errorMessage.ForeColor = Color.Red;
            resources.ApplyResources(this.errorMessage, "errorMessage");
            this.errorMessage.Name = "errorMessage";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = Color.WhiteSmoke;
            this.label2.Name = "label2";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = Resources.zalrevelfooter;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = Color.White;
            this.label1.ForeColor = Color.Black;
            this.label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = Color.WhiteSmoke;
            this.label4.Name = "label4";
            // 
            // activationCode
            // 
            resources.ApplyResources(this.activationCode, "activationCode");
            this.activationCode.Name = "activationCode";
            this.activationCode.ReadOnly = true;
            this.activationCode.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = Color.WhiteSmoke;
            this.label3.Name = "label3";
            // 
            // linkLabel1
            // 
            this.linkLabel1.ActiveLinkColor = Color.WhiteSmoke;
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.DisabledLinkColor = Color.WhiteSmoke;
            this.linkLabel1.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.linkLabel1.LinkColor = Color.WhiteSmoke;
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // helpPictureBox
            // 
            this.helpPictureBox.BackColor = Color.Transparent;
            this.helpPictureBox.Image = Resources.Help;
            resources.ApplyResources(this.helpPictureBox, "helpPictureBox");
            this.helpPictureBox.Name = "helpPictureBox";
            this.helpPictureBox.TabStop = false;
            this.helpPictureBox.Click += new EventHandler(this.helpPictureBox_Click);
            // 
            // ManualActivationForm
            // 
            this.AcceptButton = this.activateButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(51, 51, 51);
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.helpPictureBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.activationCode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.digitInput);
            this.Controls.Add(this.errorMessage);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.digitInstructions);
            this.Controls.Add(this.webInstructions);
            this.Controls.Add(this.activateButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManualActivationForm";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            ((ISupportInitialize) (this.pictureBox1)).EndInit();
            ((ISupportInitialize) (this.helpPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

namespace ElteNo
{
    partial class SwfHelpDialog
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwfHelpDialog));
            this.btnClose = new System.Windows.Forms.Button();
            this.lnkFlash = new System.Windows.Forms.LinkLabel();
            this.lblFileError = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lnkFlash
            // 
            resources.ApplyResources(this.lnkFlash, "lnkFlash");
            this.lnkFlash.Name = "lnkFlash";
            this.lnkFlash.TabStop = true;
            this.lnkFlash.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkFlash_LinkClicked);
            // 
            // lblFileError
            // 
            resources.ApplyResources(this.lblFileError, "lblFileError");
            this.lblFileError.Name = "lblFileError";
            // 
            // SwfHelpDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.lblFileError);
            this.Controls.Add(this.lnkFlash);
            this.Controls.Add(this.btnClose);
            this.Name = "SwfHelpDialog";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.LinkLabel lnkFlash;
        private System.Windows.Forms.Label lblFileError;
    }
}

namespace ElteNo
{
    partial class SwfPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwfPanel));
            this.axSwf = new AxShockwaveFlashObjects.AxShockwaveFlash();
            ((System.ComponentModel.ISupportInitialize)(this.axSwf)).BeginInit();
            this.SuspendLayout();
            // 
            // axSwf
            // 
            this.axSwf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axSwf.Enabled = true;
            this.axSwf.Location = new System.Drawing.Point(0, 0);
            this.axSwf.Name = "axSwf";
            this.axSwf.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axSwf.OcxState")));
            this.axSwf.Size = new System.Drawing.Size(329, 251);
            this.axSwf.TabIndex = 0;
            // 
            // SwfPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axSwf);
            this.Name = "SwfPanel";
            this.Size = new System.Drawing.Size(329, 251);
            ((System.ComponentModel.ISupportInitialize)(this.axSwf)).EndInit();
            this.ResumeLayout(false);
        }

        private AxShockwaveFlashObjects.AxShockwaveFlash axSwf;
    }
}

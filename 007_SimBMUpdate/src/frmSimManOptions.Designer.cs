namespace SimBMUpdate
{
	partial class frmSimManOptions
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox fraAirway;
		private System.Windows.Forms.RadioButton optAirway0;
		private System.Windows.Forms.RadioButton optAirway1;
		private System.Windows.Forms.GroupBox fraChestdrain;
		private System.Windows.Forms.RadioButton optChestdrain;
		private System.Windows.Forms.RadioButton optNoChestdrain;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.fraAirway = new System.Windows.Forms.GroupBox();
			this.optAirway0 = new System.Windows.Forms.RadioButton();
			this.optAirway1 = new System.Windows.Forms.RadioButton();
			this.fraChestdrain = new System.Windows.Forms.GroupBox();
			this.optChestdrain = new System.Windows.Forms.RadioButton();
			this.optNoChestdrain = new System.Windows.Forms.RadioButton();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.fraAirway.SuspendLayout();
			this.fraChestdrain.SuspendLayout();
			this.SuspendLayout();
			//
			//fraAirway
			//
			this.fraAirway.Controls.Add(this.optAirway0);
			this.fraAirway.Controls.Add(this.optAirway1);
			this.fraAirway.Location = new System.Drawing.Point(12, 12);
			this.fraAirway.Size = new System.Drawing.Size(260, 72);
			this.fraAirway.Text = "Airway";
			this.optAirway0.Location = new System.Drawing.Point(12, 20);
			this.optAirway0.Size = new System.Drawing.Size(240, 20);
			this.optAirway0.Text = "Airway type 1 (old)";
			this.optAirway1.Location = new System.Drawing.Point(12, 44);
			this.optAirway1.Size = new System.Drawing.Size(240, 20);
			this.optAirway1.Text = "Airway type 2 (new)";
			//
			//fraChestdrain
			//
			this.fraChestdrain.Controls.Add(this.optChestdrain);
			this.fraChestdrain.Controls.Add(this.optNoChestdrain);
			this.fraChestdrain.Location = new System.Drawing.Point(12, 92);
			this.fraChestdrain.Size = new System.Drawing.Size(260, 72);
			this.fraChestdrain.Text = "Chest drain";
			this.optChestdrain.Location = new System.Drawing.Point(12, 20);
			this.optChestdrain.Size = new System.Drawing.Size(240, 20);
			this.optChestdrain.Text = "With chest drain";
			this.optNoChestdrain.Location = new System.Drawing.Point(12, 44);
			this.optNoChestdrain.Size = new System.Drawing.Size(240, 20);
			this.optNoChestdrain.Text = "Without chest drain";
			//
			//cmdOK
			//
			this.cmdOK.Location = new System.Drawing.Point(116, 176);
			this.cmdOK.Size = new System.Drawing.Size(75, 25);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			//
			//cmdCancel
			//
			this.cmdCancel.Location = new System.Drawing.Point(197, 176);
			this.cmdCancel.Size = new System.Drawing.Size(75, 25);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			//
			//frmSimManOptions
			//
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(284, 213);
			this.Controls.Add(this.fraAirway);
			this.Controls.Add(this.fraChestdrain);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.cmdCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSimManOptions";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SimMan options";
			this.Load += new System.EventHandler(this.frmSimManOptions_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSimManOptions_FormClosed);
			this.fraAirway.ResumeLayout(false);
			this.fraChestdrain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}

using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace SimBMUpdate
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	internal partial class frmMain : System.Windows.Forms.Form
	{
		
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null) {
				components.Dispose();
			}
			{
				base.Dispose(Disposing);
			}
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		
		private System.Windows.Forms.Button _cmdAdvancedOptions;

		public virtual System.Windows.Forms.Button cmdAdvancedOptions {
			get { return _cmdAdvancedOptions; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				System.EventHandler value_CheckedChanged = cmdAdvancedOptions_Click;
				if (_cmdAdvancedOptions is object) {
					_cmdAdvancedOptions.Click -= value_CheckedChanged;
				}
				_cmdAdvancedOptions = value;
				if (_cmdAdvancedOptions is object) {
					_cmdAdvancedOptions.Click += value_CheckedChanged;
				}
			}
		}

		private System.Windows.Forms.Panel _Picture1;

		public virtual System.Windows.Forms.Panel Picture1 {
			get { return _Picture1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_Picture1 = value;
			}
		}

		private System.Windows.Forms.CheckBox _chkForceUpdate;

		public virtual System.Windows.Forms.CheckBox chkForceUpdate {
			get { return _chkForceUpdate; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				System.EventHandler value_CheckedChanged = chkForceUpdate_CheckStateChanged;
				if (_chkForceUpdate is object) {
					_chkForceUpdate.CheckStateChanged -= value_CheckedChanged;
				}
				_chkForceUpdate = value;
				if (_chkForceUpdate is object) {
					_chkForceUpdate.CheckStateChanged += value_CheckedChanged;
				}
			}
		}

		private System.Windows.Forms.GroupBox _Frame1;

		public virtual System.Windows.Forms.GroupBox Frame1 {
			get { return _Frame1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_Frame1 = value;
			}
		}
		
		private System.Windows.Forms.Button _cmdDummy;

		public virtual System.Windows.Forms.Button cmdDummy {
			get { return _cmdDummy; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_cmdDummy = value;
			}
		}

		private System.Windows.Forms.Timer _tmrKeepAlive;

		public virtual System.Windows.Forms.Timer tmrKeepAlive {
			get { return _tmrKeepAlive; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_tmrKeepAlive = value;
			}
		}

		private System.Windows.Forms.Button _cmdUpdateAll;

		public virtual System.Windows.Forms.Button cmdUpdateAll {
			get { return _cmdUpdateAll; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				System.EventHandler value_CheckedChanged = cmdUpdateAll_Click;
				if (_cmdUpdateAll is object) {
					_cmdUpdateAll.Click -= value_CheckedChanged;
				}
				_cmdUpdateAll = value;
				if (_cmdUpdateAll is object) {
					_cmdUpdateAll.Click += value_CheckedChanged;
				}
			}
		}
		
		private System.Windows.Forms.Timer _tmrGetDevice;

		public virtual System.Windows.Forms.Timer tmrGetDevice {
			get { return _tmrGetDevice; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				System.EventHandler value_Tick = tmrGetDevice_Tick;
				if (_tmrGetDevice is object) {
					_tmrGetDevice.Tick -= value_Tick;
				}
				_tmrGetDevice = value;
				if (_tmrGetDevice is object) {
					_tmrGetDevice.Tick += value_Tick;
				}
			}
		}
		
		private System.Windows.Forms.ProgressBar _prbProgress;

		public virtual System.Windows.Forms.ProgressBar prbProgress {
			get { return _prbProgress; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_prbProgress = value;
			}
		}

		private System.Windows.Forms.GroupBox _fraUpdPrg;

		public virtual System.Windows.Forms.GroupBox fraUpdPrg {
			get { return _fraUpdPrg; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_fraUpdPrg = value;
			}
		}
		
		private System.Windows.Forms.PictureBox _pctConnDevice;

		public virtual System.Windows.Forms.PictureBox pctConnDevice {
			get { return _pctConnDevice; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_pctConnDevice = value;
			}
		}

		private System.Windows.Forms.GroupBox _fraConnection;

		public virtual System.Windows.Forms.GroupBox fraConnection {
			get { return _fraConnection; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_fraConnection = value;
			}
		}
		
		private System.Windows.Forms.ListBox _lstMsgs;

		public virtual System.Windows.Forms.ListBox lstMsgs {
			get { return _lstMsgs; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_lstMsgs = value;
			}
		}

		private System.Windows.Forms.GroupBox _fraStatus;

		public virtual System.Windows.Forms.GroupBox fraStatus {
			get { return _fraStatus; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				_fraStatus = value;
			}
		}
		
		private System.Windows.Forms.Button _cmdQuit;

		public virtual System.Windows.Forms.Button cmdQuit {
			get { return _cmdQuit; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				System.EventHandler value_Click = cmdQuit_Click;
				if (_cmdQuit is object) {
					_cmdQuit.Click -= value_Click;
				}
				_cmdQuit = value;
				if (_cmdQuit is object) {
					_cmdQuit.Click += value_Click;
				}
			}
		}
		
		private System.Windows.Forms.Button _cmdHelp;

		public virtual System.Windows.Forms.Button cmdHelp {
			get { return _cmdHelp; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				System.EventHandler value_Click = cmdHelp_Click;
				if (_cmdHelp is object) {
					_cmdHelp.Click -= value_Click;
				}
				_cmdHelp = value;
				if (_cmdHelp is object) {
					_cmdHelp.Click += value_Click;
				}
			}
		}
		
		private System.Windows.Forms.Button _cmdStart;

		public virtual System.Windows.Forms.Button cmdStart {
			get { return _cmdStart; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				System.Windows.Forms.PaintEventHandler value_Paint = cmdStart_Paint;
				System.EventHandler value_Enter = cmdStart_Enter;
				System.EventHandler value_Click = cmdStart_Click;
				if (_cmdStart is object) {
					_cmdStart.Paint -= value_Paint;
					_cmdStart.Enter -= value_Enter;
					_cmdStart.Click -= value_Click;
				}
				_cmdStart = value;
				if (_cmdStart is object) {
					_cmdStart.Paint += value_Paint;
					_cmdStart.Enter += value_Enter;
					_cmdStart.Click += value_Click;
				}
			}
		}

		public globals_Renamed.T_DEVICES activeManikin = 0;
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(components);
			this.cmdAdvancedOptions = new System.Windows.Forms.Button();
			this.Picture1 = new System.Windows.Forms.Panel();
			this.chkForceUpdate = new System.Windows.Forms.CheckBox();
			this.Frame1 = new System.Windows.Forms.GroupBox();
			this.cmdDummy = new System.Windows.Forms.Button();
			this.tmrKeepAlive = new System.Windows.Forms.Timer(this.components);
			this.cmdUpdateAll = new System.Windows.Forms.Button();
			this.tmrGetDevice = new System.Windows.Forms.Timer(this.components);
			this.fraUpdPrg = new System.Windows.Forms.GroupBox();
			this.prbProgress = new System.Windows.Forms.ProgressBar();
			this.fraConnection = new System.Windows.Forms.GroupBox();
			this.pctConnDevice = new System.Windows.Forms.PictureBox();
			this.fraStatus = new System.Windows.Forms.GroupBox();
			this.lstMsgs = new System.Windows.Forms.ListBox();
			this.cmdQuit = new System.Windows.Forms.Button();
			this.cmdHelp = new System.Windows.Forms.Button();
			this.cmdStart = new System.Windows.Forms.Button();
			Frame1.SuspendLayout();
			Picture1.SuspendLayout();
			fraUpdPrg.SuspendLayout();
			fraConnection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pctConnDevice).BeginInit();
			fraStatus.SuspendLayout();
			this.SuspendLayout();
			//
			//cmdAdvancedOptions
			//
			this.cmdAdvancedOptions.BackColor = System.Drawing.SystemColors.Control;
			this.cmdAdvancedOptions.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdAdvancedOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdAdvancedOptions.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdAdvancedOptions.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdAdvancedOptions.Location = new System.Drawing.Point(0, 0);
			this.cmdAdvancedOptions.Name = "cmdAdvancedOptions";
			this.cmdAdvancedOptions.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdAdvancedOptions.Size = new System.Drawing.Size(105, 25);
			this.cmdAdvancedOptions.TabIndex = 4;
			this.cmdAdvancedOptions.Text = "SimMan options...";
			this.ToolTip1.SetToolTip(this.cmdAdvancedOptions, "Set airway and chestdrain options");
			this.cmdAdvancedOptions.UseVisualStyleBackColor = false;
			this.cmdAdvancedOptions.Visible = false;
			//
			//chkForceUpdate
			//
			this.chkForceUpdate.BackColor = System.Drawing.SystemColors.Control;
			this.chkForceUpdate.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkForceUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkForceUpdate.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.chkForceUpdate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkForceUpdate.Location = new System.Drawing.Point(8, 32);
			this.chkForceUpdate.Name = "chkForceUpdate";
			this.chkForceUpdate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkForceUpdate.Size = new System.Drawing.Size(121, 17);
			this.chkForceUpdate.TabIndex = 3;
			this.chkForceUpdate.Text = "Force update";
			this.ToolTip1.SetToolTip(this.chkForceUpdate, "Update all SW independent of versions");
			this.chkForceUpdate.UseVisualStyleBackColor = false;
			//
			//cmdUpdateAll
			//
			this.cmdUpdateAll.BackColor = System.Drawing.SystemColors.Control;
			this.cmdUpdateAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdUpdateAll.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdUpdateAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdUpdateAll.Location = new System.Drawing.Point(120, 360);
			this.cmdUpdateAll.Name = "cmdUpdateAll";
			this.cmdUpdateAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdUpdateAll.Size = new System.Drawing.Size(73, 25);
			this.cmdUpdateAll.TabIndex = 11;
			this.cmdUpdateAll.TabStop = false;
			this.cmdUpdateAll.Text = "Update All";
			this.ToolTip1.SetToolTip(this.cmdUpdateAll, "Update all SW versions independent of existing versions");
			this.cmdUpdateAll.UseVisualStyleBackColor = false;
			this.cmdUpdateAll.Visible = false;
			//
			//Frame1
			//
			this.Frame1.BackColor = System.Drawing.SystemColors.Control;
			this.Frame1.Controls.Add(this.Picture1);
			this.Frame1.Controls.Add(this.chkForceUpdate);
			this.Frame1.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame1.Location = new System.Drawing.Point(24, 264);
			this.Frame1.Name = "Frame1";
			this.Frame1.Padding = new System.Windows.Forms.Padding(0);
			this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame1.Size = new System.Drawing.Size(345, 57);
			this.Frame1.TabIndex = 13;
			this.Frame1.TabStop = false;
			this.Frame1.Text = "Advanced options";
			//
			//Picture1
			//
			this.Picture1.BackColor = System.Drawing.SystemColors.Control;
			this.Picture1.Controls.Add(this.cmdAdvancedOptions);
			this.Picture1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Picture1.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.Picture1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Picture1.Location = new System.Drawing.Point(112, 24);
			this.Picture1.Name = "Picture1";
			this.Picture1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Picture1.Size = new System.Drawing.Size(113, 25);
			this.Picture1.TabIndex = 14;
			this.Picture1.TabStop = true;
			//
			//cmdDummy
			//
			this.cmdDummy.BackColor = System.Drawing.SystemColors.Control;
			this.cmdDummy.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdDummy.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdDummy.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdDummy.Location = new System.Drawing.Point(264, 368);
			this.cmdDummy.Name = "cmdDummy";
			this.cmdDummy.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdDummy.Size = new System.Drawing.Size(33, 13);
			this.cmdDummy.TabIndex = 12;
			this.cmdDummy.TabStop = false;
			this.cmdDummy.Text = "Command1";
			this.cmdDummy.UseVisualStyleBackColor = false;
			//
			//tmrKeepAlive
			//
			this.tmrKeepAlive.Interval = 500;
			//
			//tmrGetDevice
			//
			this.tmrGetDevice.Interval = 2000;
			//
			//fraUpdPrg
			//
			this.fraUpdPrg.BackColor = System.Drawing.SystemColors.Control;
			this.fraUpdPrg.Controls.Add(this.prbProgress);
			this.fraUpdPrg.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.fraUpdPrg.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraUpdPrg.Location = new System.Drawing.Point(24, 24);
			this.fraUpdPrg.Name = "fraUpdPrg";
			this.fraUpdPrg.Padding = new System.Windows.Forms.Padding(0);
			this.fraUpdPrg.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraUpdPrg.Size = new System.Drawing.Size(345, 41);
			this.fraUpdPrg.TabIndex = 8;
			this.fraUpdPrg.TabStop = false;
			this.fraUpdPrg.Text = "Update progress";
			//
			//prbProgress
			//
			this.prbProgress.Location = new System.Drawing.Point(8, 16);
			this.prbProgress.Name = "prbProgress";
			this.prbProgress.Size = new System.Drawing.Size(329, 17);
			this.prbProgress.TabIndex = 9;
			//
			//fraConnection
			//
			this.fraConnection.BackColor = System.Drawing.SystemColors.Control;
			this.fraConnection.Controls.Add(this.pctConnDevice);
			this.fraConnection.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.fraConnection.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraConnection.Location = new System.Drawing.Point(392, 24);
			this.fraConnection.Name = "fraConnection";
			this.fraConnection.Padding = new System.Windows.Forms.Padding(0);
			this.fraConnection.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraConnection.Size = new System.Drawing.Size(76, 113);
			this.fraConnection.TabIndex = 7;
			this.fraConnection.TabStop = false;
			this.fraConnection.Text = "Connection";
			//
			//pctConnDevice
			//
			this.pctConnDevice.BackColor = System.Drawing.SystemColors.Control;
			this.pctConnDevice.Cursor = System.Windows.Forms.Cursors.Default;
			this.pctConnDevice.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.pctConnDevice.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pctConnDevice.Location = new System.Drawing.Point(8, 16);
			this.pctConnDevice.Name = "pctConnDevice";
			this.pctConnDevice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.pctConnDevice.Size = new System.Drawing.Size(60, 89);
			this.pctConnDevice.TabIndex = 10;
			this.pctConnDevice.TabStop = false;
			//
			//fraStatus
			//
			this.fraStatus.BackColor = System.Drawing.SystemColors.Control;
			this.fraStatus.Controls.Add(this.lstMsgs);
			this.fraStatus.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.fraStatus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraStatus.Location = new System.Drawing.Point(24, 72);
			this.fraStatus.Name = "fraStatus";
			this.fraStatus.Padding = new System.Windows.Forms.Padding(0);
			this.fraStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraStatus.Size = new System.Drawing.Size(345, 185);
			this.fraStatus.TabIndex = 5;
			this.fraStatus.TabStop = false;
			this.fraStatus.Text = "Status";
			//
			//lstMsgs
			//
			this.lstMsgs.BackColor = System.Drawing.SystemColors.Window;
			this.lstMsgs.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstMsgs.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.lstMsgs.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstMsgs.ItemHeight = 14;
			this.lstMsgs.Location = new System.Drawing.Point(8, 16);
			this.lstMsgs.Name = "lstMsgs";
			this.lstMsgs.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstMsgs.Size = new System.Drawing.Size(329, 158);
			this.lstMsgs.TabIndex = 6;
			//
			//cmdQuit
			//
			this.cmdQuit.BackColor = System.Drawing.SystemColors.Control;
			this.cmdQuit.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdQuit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdQuit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdQuit.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdQuit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdQuit.Location = new System.Drawing.Point(392, 288);
			this.cmdQuit.Name = "cmdQuit";
			this.cmdQuit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdQuit.Size = new System.Drawing.Size(76, 33);
			this.cmdQuit.TabIndex = 2;
			this.cmdQuit.Text = "Abort";
			this.cmdQuit.UseVisualStyleBackColor = false;
			//
			//cmdHelp
			//
			this.cmdHelp.BackColor = System.Drawing.SystemColors.Control;
			this.cmdHelp.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdHelp.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdHelp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdHelp.Location = new System.Drawing.Point(392, 224);
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdHelp.Size = new System.Drawing.Size(76, 33);
			this.cmdHelp.TabIndex = 1;
			this.cmdHelp.Text = "Help";
			this.cmdHelp.UseVisualStyleBackColor = false;
			//
			//cmdStart
			//
			this.cmdStart.BackColor = System.Drawing.SystemColors.Control;
			this.cmdStart.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdStart.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdStart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdStart.Location = new System.Drawing.Point(392, 160);
			this.cmdStart.Name = "cmdStart";
			this.cmdStart.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdStart.Size = new System.Drawing.Size(76, 33);
			this.cmdStart.TabIndex = 0;
			this.cmdStart.Text = "Start update";
			this.cmdStart.UseVisualStyleBackColor = false;
			//
			//frmMain
			//
			this.AcceptButton = this.cmdStart;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 14.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.cmdQuit;
			this.ClientSize = new System.Drawing.Size(495, 340);
			this.Controls.Add(this.Frame1);
			this.Controls.Add(this.cmdDummy);
			this.Controls.Add(this.cmdUpdateAll);
			this.Controls.Add(this.fraUpdPrg);
			this.Controls.Add(this.fraConnection);
			this.Controls.Add(this.fraStatus);
			this.Controls.Add(this.cmdQuit);
			this.Controls.Add(this.cmdHelp);
			this.Controls.Add(this.cmdStart);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(3, 29);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMain";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text = "SimMan/SimBaby Manikin Update";
			Frame1.ResumeLayout(false);
			Picture1.ResumeLayout(false);
			fraUpdPrg.ResumeLayout(false);
			fraConnection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)pctConnDevice).EndInit();
			fraStatus.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}

using ManikinUpdateClient.Properties;

namespace ManikinUpdateClient
{
    partial class StatusForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusForm));
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.UpdateBtn = new System.Windows.Forms.Button();
            this.ProgressTransfer = new System.Windows.Forms.ProgressBar();
            this.TotalProgress = new System.Windows.Forms.ProgressBar();
            this.ModuleProgressLabel = new System.Windows.Forms.Label();
            this.TotalProgressLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.VersionGrid = new System.Windows.Forms.DataGridView();
            this.Component = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CurrVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UpdVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UpdateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridTitle = new System.Windows.Forms.Label();
            this.Cancel = new System.Windows.Forms.Button();
            this.forceCheckBox = new System.Windows.Forms.CheckBox();
            this.somImageVersionLabel = new System.Windows.Forms.Label();
            this.somImageVersionText = new System.Windows.Forms.Label();
            this.helpPictureBox = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.manikinLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.manikinPowerLabel = new System.Windows.Forms.Label();
            this.legacyTitleLabel = new System.Windows.Forms.Label();
            this.legacyVersionLabel = new System.Windows.Forms.Label();
            this.startLegacyVersionButton = new System.Windows.Forms.Button();
            this.startSimSWVersion = new System.Windows.Forms.Button();
            this.uninstallLegacyButton = new System.Windows.Forms.Button();
            this.rescanButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.VersionGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.helpPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // UpdateBtn
            // 
            resources.ApplyResources(this.UpdateBtn, "UpdateBtn");
            this.UpdateBtn.Name = "UpdateBtn";
            this.UpdateBtn.UseVisualStyleBackColor = true;
            this.UpdateBtn.Click += new System.EventHandler(this.UpdateBtn_Click);
            // 
            // ProgressTransfer
            // 
            resources.ApplyResources(this.ProgressTransfer, "ProgressTransfer");
            this.ProgressTransfer.Name = "ProgressTransfer";
            // 
            // TotalProgress
            // 
            resources.ApplyResources(this.TotalProgress, "TotalProgress");
            this.TotalProgress.Name = "TotalProgress";
            // 
            // ModuleProgressLabel
            // 
            resources.ApplyResources(this.ModuleProgressLabel, "ModuleProgressLabel");
            this.ModuleProgressLabel.BackColor = System.Drawing.Color.Transparent;
            this.ModuleProgressLabel.Name = "ModuleProgressLabel";
            // 
            // TotalProgressLabel
            // 
            resources.ApplyResources(this.TotalProgressLabel, "TotalProgressLabel");
            this.TotalProgressLabel.BackColor = System.Drawing.Color.Transparent;
            this.TotalProgressLabel.Name = "TotalProgressLabel";
            // 
            // versionLabel
            // 
            resources.ApplyResources(this.versionLabel, "versionLabel");
            this.versionLabel.BackColor = System.Drawing.Color.Transparent;
            this.versionLabel.Name = "versionLabel";
            // 
            // VersionGrid
            // 
            this.VersionGrid.AllowUserToAddRows = false;
            this.VersionGrid.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.VersionGrid, "VersionGrid");
            this.VersionGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.VersionGrid.BackgroundColor = System.Drawing.Color.White;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.Color.Gainsboro;
            headerCellStyle.Font = new System.Drawing.Font("Arial Black", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.VersionGrid.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.VersionGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.VersionGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Component,
            this.CurrVersion,
            this.UpdVersion,
            this.UpdateColumn});
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.VersionGrid.DefaultCellStyle = defaultCellStyle;
            this.VersionGrid.EnableHeadersVisualStyles = false;
            this.VersionGrid.GridColor = System.Drawing.Color.White;
            this.VersionGrid.Name = "VersionGrid";
            this.VersionGrid.ReadOnly = true;
            this.VersionGrid.RowHeadersVisible = false;
            this.VersionGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.VersionGrid.TabStop = false;
            // 
            // Component
            // 
            this.Component.FillWeight = 99.49239F;
            resources.ApplyResources(this.Component, "Component");
            this.Component.Name = "Component";
            this.Component.ReadOnly = true;
            // 
            // CurrVersion
            // 
            this.CurrVersion.FillWeight = 99.49239F;
            resources.ApplyResources(this.CurrVersion, "CurrVersion");
            this.CurrVersion.Name = "CurrVersion";
            this.CurrVersion.ReadOnly = true;
            // 
            // UpdVersion
            // 
            this.UpdVersion.FillWeight = 99.49239F;
            resources.ApplyResources(this.UpdVersion, "UpdVersion");
            this.UpdVersion.Name = "UpdVersion";
            this.UpdVersion.ReadOnly = true;
            // 
            // UpdateColumn
            // 
            this.UpdateColumn.FillWeight = 45F;
            resources.ApplyResources(this.UpdateColumn, "UpdateColumn");
            this.UpdateColumn.Name = "UpdateColumn";
            this.UpdateColumn.ReadOnly = true;
            // 
            // GridTitle
            // 
            resources.ApplyResources(this.GridTitle, "GridTitle");
            this.GridTitle.BackColor = System.Drawing.Color.Transparent;
            this.GridTitle.Name = "GridTitle";
            // 
            // Cancel
            // 
            resources.ApplyResources(this.Cancel, "Cancel");
            this.Cancel.Name = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // forceCheckBox
            // 
            resources.ApplyResources(this.forceCheckBox, "forceCheckBox");
            this.forceCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.forceCheckBox.Name = "forceCheckBox";
            this.forceCheckBox.UseVisualStyleBackColor = false;
            this.forceCheckBox.CheckedChanged += new System.EventHandler(this.forceCheckBox_CheckedChanged);
            // 
            // somImageVersionLabel
            // 
            resources.ApplyResources(this.somImageVersionLabel, "somImageVersionLabel");
            this.somImageVersionLabel.BackColor = System.Drawing.Color.Transparent;
            this.somImageVersionLabel.Name = "somImageVersionLabel";
            // 
            // somImageVersionText
            // 
            resources.ApplyResources(this.somImageVersionText, "somImageVersionText");
            this.somImageVersionText.BackColor = System.Drawing.Color.Transparent;
            this.somImageVersionText.Name = "somImageVersionText";
            // 
            // helpPictureBox
            // 
            resources.ApplyResources(this.helpPictureBox, "helpPictureBox");
            this.helpPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.helpPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpPictureBox.Image = Resources.Help;
            this.helpPictureBox.Name = "helpPictureBox";
            this.helpPictureBox.TabStop = false;
            this.helpPictureBox.Click += new System.EventHandler(this.helpPictureBox_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // manikinLabel
            // 
            resources.ApplyResources(this.manikinLabel, "manikinLabel");
            this.manikinLabel.Name = "manikinLabel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // manikinPowerLabel
            // 
            resources.ApplyResources(this.manikinPowerLabel, "manikinPowerLabel");
            this.manikinPowerLabel.BackColor = System.Drawing.Color.Transparent;
            this.manikinPowerLabel.Name = "manikinPowerLabel";
            // 
            // legacyTitleLabel
            // 
            resources.ApplyResources(this.legacyTitleLabel, "legacyTitleLabel");
            this.legacyTitleLabel.Name = "legacyTitleLabel";
            // 
            // legacyVersionLabel
            // 
            resources.ApplyResources(this.legacyVersionLabel, "legacyVersionLabel");
            this.legacyVersionLabel.BackColor = System.Drawing.Color.Transparent;
            this.legacyVersionLabel.Name = "legacyVersionLabel";
            // 
            // startLegacyVersionButton
            // 
            resources.ApplyResources(this.startLegacyVersionButton, "startLegacyVersionButton");
            this.startLegacyVersionButton.Name = "startLegacyVersionButton";
            this.startLegacyVersionButton.UseVisualStyleBackColor = true;
            this.startLegacyVersionButton.Click += new System.EventHandler(this.startLegacyVersionButton_Click);
            // 
            // startSimSWVersion
            // 
            resources.ApplyResources(this.startSimSWVersion, "startSimSWVersion");
            this.startSimSWVersion.Name = "startSimSWVersion";
            this.startSimSWVersion.UseVisualStyleBackColor = true;
            this.startSimSWVersion.Click += new System.EventHandler(this.startSimSWVersion_Click);
            // 
            // uninstallLegacyButton
            // 
            resources.ApplyResources(this.uninstallLegacyButton, "uninstallLegacyButton");
            this.uninstallLegacyButton.Name = "uninstallLegacyButton";
            this.uninstallLegacyButton.UseVisualStyleBackColor = true;
            this.uninstallLegacyButton.Click += new System.EventHandler(this.uninstallLegacyButton_Click);
            // 
            // rescanButton
            // 
            resources.ApplyResources(this.rescanButton, "rescanButton");
            this.rescanButton.Name = "rescanButton";
            this.rescanButton.UseVisualStyleBackColor = true;
            this.rescanButton.Click += new System.EventHandler(this.rescanButton_Click);
            // 
            // StatusForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.rescanButton);
            this.Controls.Add(this.manikinPowerLabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.uninstallLegacyButton);
            this.Controls.Add(this.startSimSWVersion);
            this.Controls.Add(this.startLegacyVersionButton);
            this.Controls.Add(this.legacyVersionLabel);
            this.Controls.Add(this.legacyTitleLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.manikinLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.helpPictureBox);
            this.Controls.Add(this.somImageVersionText);
            this.Controls.Add(this.somImageVersionLabel);
            this.Controls.Add(this.forceCheckBox);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.GridTitle);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.TotalProgressLabel);
            this.Controls.Add(this.ModuleProgressLabel);
            this.Controls.Add(this.TotalProgress);
            this.Controls.Add(this.ProgressTransfer);
            this.Controls.Add(this.UpdateBtn);
            this.Controls.Add(this.VersionGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatusForm";
            this.Load += new System.EventHandler(this.StatusForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.StatusForm_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.VersionGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.helpPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button UpdateBtn;
        private System.Windows.Forms.ProgressBar ProgressTransfer;
        private System.Windows.Forms.ProgressBar TotalProgress;
        private System.Windows.Forms.Label ModuleProgressLabel;
        private System.Windows.Forms.Label TotalProgressLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.DataGridView VersionGrid;
        private System.Windows.Forms.Label GridTitle;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn Component;
        private System.Windows.Forms.DataGridViewTextBoxColumn CurrVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn UpdVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn UpdateColumn;
        private System.Windows.Forms.CheckBox forceCheckBox;
        private System.Windows.Forms.Label somImageVersionLabel;
        private System.Windows.Forms.Label somImageVersionText;
        private System.Windows.Forms.PictureBox helpPictureBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label manikinLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label manikinPowerLabel;
        private System.Windows.Forms.Label legacyTitleLabel;
        private System.Windows.Forms.Label legacyVersionLabel;
        private System.Windows.Forms.Button startLegacyVersionButton;
        private System.Windows.Forms.Button startSimSWVersion;
        private System.Windows.Forms.Button uninstallLegacyButton;
        private System.Windows.Forms.Button rescanButton;
    }
}

using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Updater
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.titleTitelLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.currTitleLabel = new System.Windows.Forms.Label();
            this.currLabel = new System.Windows.Forms.Label();
            this.newVerTitleLabel = new System.Windows.Forms.Label();
            this.newVersionLabel = new System.Windows.Forms.Label();
            this.downloadButton = new System.Windows.Forms.Button();
            this.infoLabel = new System.Windows.Forms.Label();
            this.ignoreButton = new System.Windows.Forms.Button();
            this.loadingPanel = new System.Windows.Forms.Panel();
            this.loadingLabel = new System.Windows.Forms.Label();
            this.checkForUpdatePanel = new System.Windows.Forms.PictureBox();
            this.newVersionSizeLabel = new System.Windows.Forms.Label();
            this.newVersionSize = new System.Windows.Forms.Label();
            this.progressTextLabel = new System.Windows.Forms.Label();
            this.progressText = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.rememberChoice = new System.Windows.Forms.CheckBox();
            this.releaseNotesBox = new System.Windows.Forms.RichTextBox();
            this.loadingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkForUpdatePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBar1.Location = new System.Drawing.Point(0, 372);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(564, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // titleTitelLabel
            // 
            this.titleTitelLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.titleTitelLabel.AutoSize = true;
            this.titleTitelLabel.Location = new System.Drawing.Point(3, 302);
            this.titleTitelLabel.Name = "titleTitelLabel";
            this.titleTitelLabel.Size = new System.Drawing.Size(143, 13);
            this.titleTitelLabel.TabIndex = 1;
            this.titleTitelLabel.Text = "Program update to download";
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new System.Drawing.Point(168, 302);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(35, 13);
            this.titleLabel.TabIndex = 2;
            this.titleLabel.Text = "<title>";
            // 
            // currTitleLabel
            // 
            this.currTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.currTitleLabel.AutoSize = true;
            this.currTitleLabel.Location = new System.Drawing.Point(3, 315);
            this.currTitleLabel.Name = "currTitleLabel";
            this.currTitleLabel.Size = new System.Drawing.Size(78, 13);
            this.currTitleLabel.TabIndex = 3;
            this.currTitleLabel.Text = "Current version";
            // 
            // currLabel
            // 
            this.currLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.currLabel.AutoSize = true;
            this.currLabel.Location = new System.Drawing.Point(168, 315);
            this.currLabel.Name = "currLabel";
            this.currLabel.Size = new System.Drawing.Size(52, 13);
            this.currLabel.TabIndex = 4;
            this.currLabel.Text = "<1.0.0.0>";
            // 
            // newVerTitleLabel
            // 
            this.newVerTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.newVerTitleLabel.AutoSize = true;
            this.newVerTitleLabel.Location = new System.Drawing.Point(3, 328);
            this.newVerTitleLabel.Name = "newVerTitleLabel";
            this.newVerTitleLabel.Size = new System.Drawing.Size(66, 13);
            this.newVerTitleLabel.TabIndex = 5;
            this.newVerTitleLabel.Text = "New version";
            // 
            // newVersionLabel
            // 
            this.newVersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.newVersionLabel.AutoSize = true;
            this.newVersionLabel.Location = new System.Drawing.Point(168, 328);
            this.newVersionLabel.Name = "newVersionLabel";
            this.newVersionLabel.Size = new System.Drawing.Size(52, 13);
            this.newVersionLabel.TabIndex = 6;
            this.newVersionLabel.Text = "<1.0.0.0>";
            // 
            // downloadButton
            // 
            this.downloadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.downloadButton.Location = new System.Drawing.Point(381, 328);
            this.downloadButton.Name = "downloadButton";
            this.downloadButton.Size = new System.Drawing.Size(179, 23);
            this.downloadButton.TabIndex = 7;
            this.downloadButton.Text = "Download and install";
            this.downloadButton.UseVisualStyleBackColor = true;
            this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
            // 
            // infoLabel
            // 
            this.infoLabel.AutoSize = true;
            this.infoLabel.BackColor = System.Drawing.Color.White;
            this.infoLabel.Location = new System.Drawing.Point(3, 7);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(533, 13);
            this.infoLabel.TabIndex = 8;
            this.infoLabel.Text = "A new version is available. To install the new version, close all open programs " +
                "and press \"Download and Install\"";
            // 
            // ignoreButton
            // 
            this.ignoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ignoreButton.Location = new System.Drawing.Point(381, 302);
            this.ignoreButton.Name = "ignoreButton";
            this.ignoreButton.Size = new System.Drawing.Size(179, 23);
            this.ignoreButton.TabIndex = 9;
            this.ignoreButton.Text = "Ignore update";
            this.ignoreButton.UseVisualStyleBackColor = true;
            this.ignoreButton.Click += new System.EventHandler(this.ignoreButton_Click);
            // 
            // loadingPanel
            // 
            this.loadingPanel.Controls.Add(this.loadingLabel);
            this.loadingPanel.Controls.Add(this.checkForUpdatePanel);
            this.loadingPanel.Location = new System.Drawing.Point(242, 12);
            this.loadingPanel.Name = "loadingPanel";
            this.loadingPanel.Size = new System.Drawing.Size(137, 58);
            this.loadingPanel.TabIndex = 10;
            // 
            // loadingLabel
            // 
            this.loadingLabel.AutoSize = true;
            this.loadingLabel.BackColor = System.Drawing.Color.White;
            this.loadingLabel.Location = new System.Drawing.Point(9, 7);
            this.loadingLabel.Name = "loadingLabel";
            this.loadingLabel.Size = new System.Drawing.Size(117, 13);
            this.loadingLabel.TabIndex = 0;
            this.loadingLabel.Text = "Checking for updates...";
            // 
            // checkForUpdatePanel
            // 
            this.checkForUpdatePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkForUpdatePanel.Image = ((System.Drawing.Image)(resources.GetObject("checkForUpdatePanel.Image")));
            this.checkForUpdatePanel.Location = new System.Drawing.Point(0, 0);
            this.checkForUpdatePanel.Name = "checkForUpdatePanel";
            this.checkForUpdatePanel.Size = new System.Drawing.Size(137, 29);
            this.checkForUpdatePanel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.checkForUpdatePanel.TabIndex = 16;
            this.checkForUpdatePanel.TabStop = false;
            // 
            // newVersionSizeLabel
            // 
            this.newVersionSizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.newVersionSizeLabel.AutoSize = true;
            this.newVersionSizeLabel.Location = new System.Drawing.Point(3, 342);
            this.newVersionSizeLabel.Name = "newVersionSizeLabel";
            this.newVersionSizeLabel.Size = new System.Drawing.Size(99, 13);
            this.newVersionSizeLabel.TabIndex = 11;
            this.newVersionSizeLabel.Text = "Size of new version";
            this.newVersionSizeLabel.Visible = false;
            // 
            // newVersionSize
            // 
            this.newVersionSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.newVersionSize.AutoSize = true;
            this.newVersionSize.Location = new System.Drawing.Point(168, 342);
            this.newVersionSize.Name = "newVersionSize";
            this.newVersionSize.Size = new System.Drawing.Size(53, 13);
            this.newVersionSize.TabIndex = 12;
            this.newVersionSize.Text = "Unknown";
            this.newVersionSize.Visible = false;
            // 
            // progressTextLabel
            // 
            this.progressTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressTextLabel.AutoSize = true;
            this.progressTextLabel.Location = new System.Drawing.Point(3, 356);
            this.progressTextLabel.Name = "progressTextLabel";
            this.progressTextLabel.Size = new System.Drawing.Size(98, 13);
            this.progressTextLabel.TabIndex = 13;
            this.progressTextLabel.Text = "Download progress";
            this.progressTextLabel.Visible = false;
            // 
            // progressText
            // 
            this.progressText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressText.AutoSize = true;
            this.progressText.Location = new System.Drawing.Point(168, 355);
            this.progressText.Name = "progressText";
            this.progressText.Size = new System.Drawing.Size(53, 13);
            this.progressText.TabIndex = 14;
            this.progressText.Text = "Unknown";
            this.progressText.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, -1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(564, 300);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 15;
            this.pictureBox1.TabStop = false;
            // 
            // rememberChoice
            // 
            this.rememberChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rememberChoice.AutoSize = true;
            this.rememberChoice.Checked = true;
            this.rememberChoice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rememberChoice.Location = new System.Drawing.Point(381, 354);
            this.rememberChoice.Name = "rememberChoice";
            this.rememberChoice.Size = new System.Drawing.Size(182, 17);
            this.rememberChoice.TabIndex = 16;
            this.rememberChoice.Text = "Remember choice for this update";
            this.rememberChoice.UseVisualStyleBackColor = true;
            // 
            // releaseNotesBox
            // 
            this.releaseNotesBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.releaseNotesBox.Location = new System.Drawing.Point(12, 23);
            this.releaseNotesBox.Name = "releaseNotesBox";
            this.releaseNotesBox.Size = new System.Drawing.Size(540, 263);
            this.releaseNotesBox.TabIndex = 17;
            this.releaseNotesBox.Text = "";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 395);
            this.Controls.Add(this.releaseNotesBox);
            this.Controls.Add(this.rememberChoice);
            this.Controls.Add(this.progressText);
            this.Controls.Add(this.progressTextLabel);
            this.Controls.Add(this.newVersionSize);
            this.Controls.Add(this.newVersionSizeLabel);
            this.Controls.Add(this.loadingPanel);
            this.Controls.Add(this.ignoreButton);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.downloadButton);
            this.Controls.Add(this.newVersionLabel);
            this.Controls.Add(this.newVerTitleLabel);
            this.Controls.Add(this.currLabel);
            this.Controls.Add(this.currTitleLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titleTitelLabel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update downloader";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.loadingPanel.ResumeLayout(false);
            this.loadingPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkForUpdatePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label titleTitelLabel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label currTitleLabel;
        private System.Windows.Forms.Label currLabel;
        private System.Windows.Forms.Label newVerTitleLabel;
        private System.Windows.Forms.Label newVersionLabel;
        private System.Windows.Forms.Button downloadButton;

        private System.Windows.Forms.Label infoLabel;
        private Button ignoreButton;
        private Panel loadingPanel;
        private Label loadingLabel;
        private Label newVersionSizeLabel;
        private Label newVersionSize;
        private Label progressTextLabel;
        private Label progressText;
        private DateTime lastProgress=DateTime.Now;
        private DateTime firstProgress=DateTime.Now;
        private long lastProgressVal=0;
        private long totChange = 0;
        private double totTime=0;
        private PictureBox pictureBox1;
        private PictureBox checkForUpdatePanel;
        private UpdaterHelper.UpdaterManager updaterManager;
        private UpdaterHelper.Updater bestUpdater;
        private CheckBox rememberChoice;
        RichTextBox releaseNotesBox;
        int baseHeight;
        int releaseNotesHeight;

        public Version Version;
    }
}

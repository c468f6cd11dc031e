namespace MyVoiceConfTest
{
    partial class GraphForm
    {
        private void InitializeComponent()
        {
            this.zedGraphCtrlJitter = new ZedGraph.ZedGraphControl();
            this.zedGraphCtrlBuffer = new ZedGraph.ZedGraphControl();
            this.zedGraphCtrlEvents = new ZedGraph.ZedGraphControl();
            this.txtValueGraphsAutoScrollInt = new System.Windows.Forms.TextBox();
            this.lblGraphsAutoScrollInt = new System.Windows.Forms.Label();
            this.checkBoxPauseGraph = new System.Windows.Forms.CheckBox();
            this.lblMinX = new System.Windows.Forms.Label();
            this.txtValMinX_All = new System.Windows.Forms.TextBox();
            this.lblMaxX = new System.Windows.Forms.Label();
            this.txtValMaxX_All = new System.Windows.Forms.TextBox();
            this.lblMaxY = new System.Windows.Forms.Label();
            this.txtValMaxY_Jitter = new System.Windows.Forms.TextBox();
            this.lblMinY = new System.Windows.Forms.Label();
            this.txtValMinY_Jitter = new System.Windows.Forms.TextBox();
            this.btnUpdateXY = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtValMaxY_Buffer = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtValMinY_Buffer = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtValMaxY_Events = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtValMinY_Events = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // zedGraphCtrlJitter
            // 
            this.zedGraphCtrlJitter.AutoScroll = true;
            this.zedGraphCtrlJitter.AutoScrollMinSize = new System.Drawing.Size(0, 60);
            this.zedGraphCtrlJitter.Location = new System.Drawing.Point(23, 13);
            this.zedGraphCtrlJitter.Name = "zedGraphCtrlJitter";
            this.zedGraphCtrlJitter.ScrollGrace = 0D;
            this.zedGraphCtrlJitter.ScrollMaxX = 0D;
            this.zedGraphCtrlJitter.ScrollMaxY = 0D;
            this.zedGraphCtrlJitter.ScrollMaxY2 = 0D;
            this.zedGraphCtrlJitter.ScrollMinX = 0D;
            this.zedGraphCtrlJitter.ScrollMinY = 0D;
            this.zedGraphCtrlJitter.ScrollMinY2 = 0D;
            this.zedGraphCtrlJitter.Size = new System.Drawing.Size(1028, 255);
            this.zedGraphCtrlJitter.TabIndex = 0;
            // 
            // zedGraphCtrlBuffer
            // 
            this.zedGraphCtrlBuffer.Location = new System.Drawing.Point(23, 274);
            this.zedGraphCtrlBuffer.Name = "zedGraphCtrlBuffer";
            this.zedGraphCtrlBuffer.ScrollGrace = 0D;
            this.zedGraphCtrlBuffer.ScrollMaxX = 0D;
            this.zedGraphCtrlBuffer.ScrollMaxY = 0D;
            this.zedGraphCtrlBuffer.ScrollMaxY2 = 0D;
            this.zedGraphCtrlBuffer.ScrollMinX = 0D;
            this.zedGraphCtrlBuffer.ScrollMinY = 0D;
            this.zedGraphCtrlBuffer.ScrollMinY2 = 0D;
            this.zedGraphCtrlBuffer.Size = new System.Drawing.Size(1028, 255);
            this.zedGraphCtrlBuffer.TabIndex = 1;
            // 
            // zedGraphCtrlEvents
            // 
            this.zedGraphCtrlEvents.Location = new System.Drawing.Point(23, 535);
            this.zedGraphCtrlEvents.Name = "zedGraphCtrlEvents";
            this.zedGraphCtrlEvents.ScrollGrace = 0D;
            this.zedGraphCtrlEvents.ScrollMaxX = 0D;
            this.zedGraphCtrlEvents.ScrollMaxY = 0D;
            this.zedGraphCtrlEvents.ScrollMaxY2 = 0D;
            this.zedGraphCtrlEvents.ScrollMinX = 0D;
            this.zedGraphCtrlEvents.ScrollMinY = 0D;
            this.zedGraphCtrlEvents.ScrollMinY2 = 0D;
            this.zedGraphCtrlEvents.Size = new System.Drawing.Size(1028, 255);
            this.zedGraphCtrlEvents.TabIndex = 2;
            // 
            // txtValueGraphsAutoScrollInt
            // 
            this.txtValueGraphsAutoScrollInt.Location = new System.Drawing.Point(1173, 22);
            this.txtValueGraphsAutoScrollInt.Name = "txtValueGraphsAutoScrollInt";
            this.txtValueGraphsAutoScrollInt.Size = new System.Drawing.Size(77, 20);
            this.txtValueGraphsAutoScrollInt.TabIndex = 3;
            this.txtValueGraphsAutoScrollInt.Text = "not set";
            this.txtValueGraphsAutoScrollInt.TextChanged += new System.EventHandler(this.txtValueGraphsAutoScrollInt_TextChanged);
            // 
            // lblGraphsAutoScrollInt
            // 
            this.lblGraphsAutoScrollInt.AutoSize = true;
            this.lblGraphsAutoScrollInt.Location = new System.Drawing.Point(1071, 25);
            this.lblGraphsAutoScrollInt.Name = "lblGraphsAutoScrollInt";
            this.lblGraphsAutoScrollInt.Size = new System.Drawing.Size(96, 13);
            this.lblGraphsAutoScrollInt.TabIndex = 4;
            this.lblGraphsAutoScrollInt.Text = "Auto Scroll Interval";
            // 
            // checkBoxPauseGraph
            // 
            this.checkBoxPauseGraph.AutoSize = true;
            this.checkBoxPauseGraph.Location = new System.Drawing.Point(1074, 48);
            this.checkBoxPauseGraph.Name = "checkBoxPauseGraph";
            this.checkBoxPauseGraph.Size = new System.Drawing.Size(104, 17);
            this.checkBoxPauseGraph.TabIndex = 5;
            this.checkBoxPauseGraph.Text = "Pause all graphs";
            this.checkBoxPauseGraph.UseVisualStyleBackColor = true;
            this.checkBoxPauseGraph.CheckedChanged += new System.EventHandler(this.checkBoxPauseGraph_CheckedChanged);
            // 
            // lblMinX
            // 
            this.lblMinX.AutoSize = true;
            this.lblMinX.Location = new System.Drawing.Point(1071, 76);
            this.lblMinX.Name = "lblMinX";
            this.lblMinX.Size = new System.Drawing.Size(83, 13);
            this.lblMinX.TabIndex = 7;
            this.lblMinX.Text = "Min X All graphs";
            // 
            // txtValMinX_All
            // 
            this.txtValMinX_All.Location = new System.Drawing.Point(1173, 73);
            this.txtValMinX_All.Name = "txtValMinX_All";
            this.txtValMinX_All.Size = new System.Drawing.Size(77, 20);
            this.txtValMinX_All.TabIndex = 6;
            this.txtValMinX_All.Text = "0";
            // 
            // lblMaxX
            // 
            this.lblMaxX.AutoSize = true;
            this.lblMaxX.Location = new System.Drawing.Point(1071, 103);
            this.lblMaxX.Name = "lblMaxX";
            this.lblMaxX.Size = new System.Drawing.Size(86, 13);
            this.lblMaxX.TabIndex = 9;
            this.lblMaxX.Text = "Max X All graphs";
            // 
            // txtValMaxX_All
            // 
            this.txtValMaxX_All.Location = new System.Drawing.Point(1173, 100);
            this.txtValMaxX_All.Name = "txtValMaxX_All";
            this.txtValMaxX_All.Size = new System.Drawing.Size(77, 20);
            this.txtValMaxX_All.TabIndex = 8;
            this.txtValMaxX_All.Text = "0";
            // 
            // lblMaxY
            // 
            this.lblMaxY.AutoSize = true;
            this.lblMaxY.Location = new System.Drawing.Point(1071, 214);
            this.lblMaxY.Name = "lblMaxY";
            this.lblMaxY.Size = new System.Drawing.Size(37, 13);
            this.lblMaxY.TabIndex = 13;
            this.lblMaxY.Text = "Max Y";
            // 
            // txtValMaxY_Jitter
            // 
            this.txtValMaxY_Jitter.Location = new System.Drawing.Point(1173, 211);
            this.txtValMaxY_Jitter.Name = "txtValMaxY_Jitter";
            this.txtValMaxY_Jitter.Size = new System.Drawing.Size(77, 20);
            this.txtValMaxY_Jitter.TabIndex = 12;
            this.txtValMaxY_Jitter.Text = "0";
            // 
            // lblMinY
            // 
            this.lblMinY.AutoSize = true;
            this.lblMinY.Location = new System.Drawing.Point(1071, 188);
            this.lblMinY.Name = "lblMinY";
            this.lblMinY.Size = new System.Drawing.Size(34, 13);
            this.lblMinY.TabIndex = 11;
            this.lblMinY.Text = "Min Y";
            // 
            // txtValMinY_Jitter
            // 
            this.txtValMinY_Jitter.Location = new System.Drawing.Point(1173, 185);
            this.txtValMinY_Jitter.Name = "txtValMinY_Jitter";
            this.txtValMinY_Jitter.Size = new System.Drawing.Size(77, 20);
            this.txtValMinY_Jitter.TabIndex = 10;
            this.txtValMinY_Jitter.Text = "0";
            // 
            // btnUpdateXY
            // 
            this.btnUpdateXY.Location = new System.Drawing.Point(1072, 128);
            this.btnUpdateXY.Name = "btnUpdateXY";
            this.btnUpdateXY.Size = new System.Drawing.Size(75, 23);
            this.btnUpdateXY.TabIndex = 14;
            this.btnUpdateXY.Text = "Update XY";
            this.btnUpdateXY.UseVisualStyleBackColor = true;
            this.btnUpdateXY.Click += new System.EventHandler(this.btnUpdateXY_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1069, 477);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Max Y";
            // 
            // txtValMaxY_Buffer
            // 
            this.txtValMaxY_Buffer.Location = new System.Drawing.Point(1171, 474);
            this.txtValMaxY_Buffer.Name = "txtValMaxY_Buffer";
            this.txtValMaxY_Buffer.Size = new System.Drawing.Size(77, 20);
            this.txtValMaxY_Buffer.TabIndex = 17;
            this.txtValMaxY_Buffer.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1069, 451);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Min Y";
            // 
            // txtValMinY_Buffer
            // 
            this.txtValMinY_Buffer.Location = new System.Drawing.Point(1171, 448);
            this.txtValMinY_Buffer.Name = "txtValMinY_Buffer";
            this.txtValMinY_Buffer.Size = new System.Drawing.Size(77, 20);
            this.txtValMinY_Buffer.TabIndex = 15;
            this.txtValMinY_Buffer.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1071, 734);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "Max Y";
            // 
            // txtValMaxY_Events
            // 
            this.txtValMaxY_Events.Location = new System.Drawing.Point(1173, 731);
            this.txtValMaxY_Events.Name = "txtValMaxY_Events";
            this.txtValMaxY_Events.Size = new System.Drawing.Size(77, 20);
            this.txtValMaxY_Events.TabIndex = 21;
            this.txtValMaxY_Events.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1071, 708);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 13);
            this.label4.TabIndex = 20;
            this.label4.Text = "Min Y";
            // 
            // txtValMinY_Events
            // 
            this.txtValMinY_Events.Location = new System.Drawing.Point(1173, 705);
            this.txtValMinY_Events.Name = "txtValMinY_Events";
            this.txtValMinY_Events.Size = new System.Drawing.Size(77, 20);
            this.txtValMinY_Events.TabIndex = 19;
            this.txtValMinY_Events.Text = "0";
            // 
            // GraphForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1296, 803);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtValMaxY_Events);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtValMinY_Events);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtValMaxY_Buffer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtValMinY_Buffer);
            this.Controls.Add(this.btnUpdateXY);
            this.Controls.Add(this.lblMaxY);
            this.Controls.Add(this.txtValMaxY_Jitter);
            this.Controls.Add(this.lblMinY);
            this.Controls.Add(this.txtValMinY_Jitter);
            this.Controls.Add(this.lblMaxX);
            this.Controls.Add(this.txtValMaxX_All);
            this.Controls.Add(this.lblMinX);
            this.Controls.Add(this.txtValMinX_All);
            this.Controls.Add(this.checkBoxPauseGraph);
            this.Controls.Add(this.lblGraphsAutoScrollInt);
            this.Controls.Add(this.txtValueGraphsAutoScrollInt);
            this.Controls.Add(this.zedGraphCtrlEvents);
            this.Controls.Add(this.zedGraphCtrlBuffer);
            this.Controls.Add(this.zedGraphCtrlJitter);
            this.Location = new System.Drawing.Point(1000, 550);
            this.Name = "GraphForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Debug Graph";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZedGraph.ZedGraphControl zedGraphCtrlJitter;
        private ZedGraph.ZedGraphControl zedGraphCtrlBuffer;
        private ZedGraph.ZedGraphControl zedGraphCtrlEvents;
        private System.Windows.Forms.TextBox txtValueGraphsAutoScrollInt;
        private System.Windows.Forms.Label lblGraphsAutoScrollInt;
        private System.Windows.Forms.Label lblMinX;
        private System.Windows.Forms.TextBox txtValMinX_All;
        private System.Windows.Forms.Label lblMaxX;
        private System.Windows.Forms.TextBox txtValMaxX_All;
        private System.Windows.Forms.Label lblMaxY;
        private System.Windows.Forms.TextBox txtValMaxY_Jitter;
        private System.Windows.Forms.Label lblMinY;
        private System.Windows.Forms.TextBox txtValMinY_Jitter;
        private System.Windows.Forms.Button btnUpdateXY;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtValMaxY_Buffer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtValMinY_Buffer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtValMaxY_Events;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtValMinY_Events;
        private System.Windows.Forms.CheckBox checkBoxPauseGraph;
    }
}

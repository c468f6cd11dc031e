/*
 * A window that polls a VoiceManager once a second and shows its recording and playback counters.
 * Each timer tick calls UpdateCounters, which reads one snapshot of statistics and uses three
 * stored timestamps to decide which groups of labels to refresh. Recorded-frame, driver and
 * data-received totals refresh once a minute, and the audio levels every couple of seconds; after
 * each of these refreshes the manager's counters are reset. Playback totals and a per-sender grid
 * refresh on almost every tick, and the grid is rebuilt from scratch each time. Closing through
 * the button or Stop halts the timer first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using VoiceConf;

namespace MyVoiceConfTest {
	/// <summary>
	/// Summary description for statisticsForm.
	/// </summary>
	public class statisticsForm : System.Windows.Forms.Form {
		VoiceManager voiceManager;
		/// <summary>
		/// Time of the last once-a-minute refresh; it also drives the seconds-to-update countdown.
		/// </summary>
		DateTime RecPlayFrameCounterUpdateTime;
		DateTime PlayUpdateTime;
		DateTime recStatTime;
		private System.Windows.Forms.GroupBox AudioStatsGroupBox;
		private System.Windows.Forms.Label RecordedFramesLabel;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.Label PlaybackFramesLabel;
		private System.Windows.Forms.Label UnderrunsLabel;
		private System.Windows.Forms.Label SilenceFramesLabel;
		private System.Windows.Forms.Label RecordedFramesCounter;
		private System.Windows.Forms.Timer UpdateTimer1;
		private System.Windows.Forms.Label PlaybackFramesCounter;
		private System.Windows.Forms.Label PlaySilenceCounter;
		private System.Windows.Forms.Label PlayUnderrunsCounter;
		private System.Windows.Forms.Label PlaybackDriverCounter;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button Reset;
		private Label SecsLabel;
		private Label ToUpdateLabel;
		private Label SecsToUpdate;
		private Label NinetyNinePeekLevel;
		private Label NinetyNinePeekLabel;
		private Label NinetyFivePeekLevel;
		private Label ninetyfivepeeklabel;
		private Label AverageAudioLevel;
		private Label averageaudiolevellabel;
		private Label DataReceivedText;
		private Label label8;
		private Label PlayLengthErrorText;
		private Label label6;
		private Label PlayExceptionCountText;
		private Label label4;
		private Label UnknownIdText;
		private Label label7;
		private Label UnknownIdWasThisText;
		private Label label11;
		private DataGridView dgw;
		private Label FadeSoundCounter;
		private Label label3;
		private Label label1;
		private Label PlayLastFrameAgainCounter;
		private Label label5;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// All three timestamps start at construction, so the first once-a-minute refresh comes
		/// about 60 s after the form is created.
		/// </summary>
		public statisticsForm(VoiceManager voiceMng) {
			InitializeComponent();
			voiceManager = voiceMng;
			RecPlayFrameCounterUpdateTime = DateTime.Now;
			PlayUpdateTime = DateTime.Now;
			recStatTime = DateTime.Now;
		}
	
		private void UpdateTimer1_Tick(object sender, EventArgs e) {
			UpdateCounters();
		}
		
		private void UpdateCounters() {
			// The static disposed check runs before the instance null check, so a tick after the
			// manager is torn down does nothing.
			if (VoiceManager.isDisposed()) return;
			if (voiceManager == null) return;

			TimeSpan RecPlayFrameCounterUpdateDiff = DateTime.Now - RecPlayFrameCounterUpdateTime;
			TimeSpan PlayUpdateDiff = DateTime.Now - PlayUpdateTime;
			TimeSpan recStatDiff = DateTime.Now - recStatTime;
			PlayStatisticsInfo playStat = new PlayStatisticsInfo();
			RecordingStatisticsInfo recordStat = new RecordingStatisticsInfo();
			// One snapshot per tick, so every group refreshed on this tick shows figures from the
			// same moment.
			playStat = voiceManager.getPlayStats();
			recordStat = voiceManager.getRecordingStats();

			// Seconds is the 0–59 component, not the total: after 15.4 s this shows 45, and it
			// counts down until the minute branch below resets the timestamp.
			int i = 60 - RecPlayFrameCounterUpdateDiff.Seconds;
			SecsToUpdate.Text = i.ToString();

			// Minutes > 0 means at least 60 s have passed. The values are shown before the
			// manager's counters are reset, so each figure covers the last minute.
			if (RecPlayFrameCounterUpdateDiff.Minutes > 0) {
				RecPlayFrameCounterUpdateTime = DateTime.Now;

				RecordedFramesCounter.Text = recordStat.recordedFrames.ToString();
				PlaybackDriverCounter.Text = playStat.plackbackDriverCount.ToString();
				DataReceivedText.Text = playStat.dataReceived.ToString();

				voiceManager.resetRecordedFramesCounter();
				voiceManager.resetPlaybackDriverCounter();
				voiceManager.resetDataReceivedCounter();
			}

			// With a 1000 ms timer this is usually true; a tick that arrives after only 0.99 s has
			// a Seconds value of 0 and skips this refresh.
			if (PlayUpdateDiff.Seconds > 0) {
				PlaySilenceCounter.Text = playStat.silenceFrames.ToString();

				PlayUpdateTime = DateTime.Now;
				PlayExceptionCountText.Text = playStat.writeDataToPlayBuffer_Exception_Counter.ToString();
				PlayLengthErrorText.Text = playStat.writeDataToPlayBuffer_Length_Error.ToString();

				PlaybackFramesCounter.Text = playStat.playedFrames.ToString();
				PlayUnderrunsCounter.Text = playStat.underruns.ToString();
				PlaySilenceCounter.Text = playStat.silenceFrames.ToString();
				PlayLastFrameAgainCounter.Text = playStat.playLastFrameAgain.ToString();	
				FadeSoundCounter.Text = playStat.fadeSound.ToString();
				UnknownIdText.Text = playStat.unknownId.ToString();
				UnknownIdWasThisText.Text = playStat.uknownIdWasThis;

				// The first column holds the row captions, so sender k lands in column k + 1.
				DataTable dt = new DataTable();
				dt.Columns.Add("Sender ID");
				List<string> uniqSenderId = voiceManager.player.getSenderIdList();
				for (int k = 0; k < uniqSenderId.Count; k++) {
					// Each sender ID is padded or cut to exactly 12 characters. For example, "ab"
					// becomes "ab" plus ten spaces, and a 16-character ID keeps its first 12. Two
					// IDs sharing their first 12 characters give the same column name, so spaces
					// are appended until the name is unique.
					string colName = string.Format("{0,-12}", (uniqSenderId[k] + "            ").Substring(0, 12));
					while (dt.Columns.Contains(colName)) colName += " ";
					dt.Columns.Add(colName);
				}
				// The row indices noted here are what the loop below writes by number. Inserting a
				// row shifts every later index, including the highlighted rows 11, 16 and 17.
				dt.Rows.Add(new object[] { "Packet ID" });//0
				dt.Rows.Add(new object[] { "Played Frames" });//1
				dt.Rows.Add(new object[] { "Overruns" });//2
				dt.Rows.Add(new object[] { "Underruns" });//3
				dt.Rows.Add(new object[] { "Fade sound" });//4
				dt.Rows.Add(new object[] { "Silence" });//5
				dt.Rows.Add(new object[] { "Repeat" });//6
				dt.Rows.Add(new object[] { "JB length write" });//7
				dt.Rows.Add(new object[] { "JB length read" });//8
				dt.Rows.Add(new object[] { "Avg JB length" });//9
				dt.Rows.Add(new object[] { "Min JB length last interval" });//10
				dt.Rows.Add(new object[] { "Max JB length last interval" });//11
				dt.Rows.Add(new object[] { "Prefetch size" });//12
				dt.Rows.Add(new object[] { "Last calc prefetch size" });//13
				dt.Rows.Add(new object[] { "Avg jitter" });//14
				dt.Rows.Add(new object[] { "Last jitter" });//15
				dt.Rows.Add(new object[] { "Max jitter last interval" });
				dt.Rows.Add(new object[] { "Prefetch started" });
				dt.Rows.Add(new object[] { "Shrink JB started" });
				dt.Rows.Add(new object[] { "Frames deleted on shrink" });
				dt.Rows.Add(new object[] { "Avg frames per sec" });
				dt.Rows.Add(new object[] { "Frames per sec" });
				dt.Rows.Add(new object[] { "Packet loss" });
				dt.Rows.Add(new object[] { "Skipped packets" });
				dt.Rows.Add(new object[] { "Repeated packets" });
				dgw.DataSource = dt;
				// These styles can only be set after DataSource binds the table. They mark the
				// captions of rows 11 "Max JB length last interval", 16 "Max jitter last interval"
				// and 17 "Prefetch started".
				dgw[0, 11].Style.BackColor = Color.Bisque;
				dgw[0, 16].Style.BackColor = Color.Bisque;
				dgw[0, 17].Style.BackColor = Color.Bisque;

				// This list is matched to the sender-ID columns by position. It must have no more
				// entries than there were IDs, or column k + 1 does not exist.
				List<PlayStatisticsInfo> playStatList = voiceManager.player.getPlayStatList();
				for (int k = 0; k < playStatList.Count; k++) {
					PlayStatisticsInfo playStatInfo = playStatList[k];
					dt.Rows[0][k + 1] = playStatInfo.packetId.ToString();
					dt.Rows[1][k + 1] = playStatInfo.playedFrames.ToString();
					dt.Rows[2][k + 1] = playStatInfo.overruns.ToString();
					dt.Rows[3][k + 1] = playStatInfo.underruns.ToString();
					dt.Rows[4][k + 1] = playStatInfo.fadeSound.ToString();
					dt.Rows[5][k + 1] = playStatInfo.silenceFrames.ToString();
					dt.Rows[6][k + 1] = playStatInfo.playLastFrameAgain.ToString();
					dt.Rows[7][k + 1] = playStatInfo.queueLengthWrite.ToString();
					dt.Rows[8][k + 1] = playStatInfo.queueLengthRead.ToString();
					// "0.000" gives three decimals, for example 2.5 becomes "2.500".
					dt.Rows[9][k + 1] = string.Format("{0:0.000}", playStatInfo.avgJbLen);
					dt.Rows[10][k + 1] = playStatInfo.minJbLenLastInt.ToString();
					dt.Rows[11][k + 1] = playStatInfo.maxJbLenLastInt.ToString();
					dt.Rows[12][k + 1] = playStatInfo.prefetchSize.ToString();
					dt.Rows[13][k + 1] = playStatInfo.lastCalcPrefetch.ToString();
					dt.Rows[14][k + 1] = string.Format("{0:0.000}", playStatInfo.jitter);
					dt.Rows[15][k + 1] = string.Format("{0:0.000}", playStatInfo.lastJitter);
					dt.Rows[16][k + 1] = string.Format("{0:0.000}", playStatInfo.maxJitterLastInt);
					dt.Rows[17][k + 1] = playStatInfo.prefetchStarted.ToString();
					dt.Rows[18][k + 1] = playStatInfo.shrinkJbStarted.ToString();
					dt.Rows[19][k + 1] = playStatInfo.shrinkFrameDeleted.ToString();
					dt.Rows[20][k + 1] = string.Format("{0:0.000}", playStatInfo.avgFramesPerSec);
					dt.Rows[21][k + 1] = string.Format("{0:0.000}", playStatInfo.newFramesPerSec);
					dt.Rows[22][k + 1] = playStatInfo.packetLoss.ToString();
					dt.Rows[23][k + 1] = playStatInfo.skippedPackage.ToString();
					dt.Rows[24][k + 1] = playStatInfo.packageRepeated.ToString();
					dgw[k + 1, 11].Style.BackColor = Color.Bisque;
					dgw[k + 1, 16].Style.BackColor = Color.Bisque;
					dgw[k + 1, 17].Style.BackColor = Color.Bisque;
				}
			}
			// Seconds > 1 needs at least 2 whole seconds, so with 1 s ticks the levels refresh
			// about every other tick. Resetting afterwards makes each reading cover only the last
			// interval.
			if (recStatDiff.Seconds > 1) {
				AverageAudioLevel.Text = recordStat.averageLevel.ToString() + " %";
				// The "0" format rounds to a whole number, so 94.6 is shown as "95 %".
				NinetyFivePeekLevel.Text = recordStat.ninetyFivePeekPercent.ToString("0") + " %";
				NinetyNinePeekLevel.Text = recordStat.ninetyNinePeekPercent.ToString("0") + " %";
				recStatTime = System.DateTime.Now;
				voiceManager.resetRecordFrameStat();
			}
		}

		/// <summary>
		/// The timer is stopped before Close so no tick touches the manager while the form is
		/// closing.
		/// </summary>
		private void closeButton_Click(object sender, System.EventArgs e) {
			UpdateTimer1.Stop();
			Close();
		}
		
		public void Stop() {
			UpdateTimer1.Stop();
			Close();
		}

		/// <summary>
		/// Only these three labels are zeroed at once. Others keep their old text until the next
		/// refresh reads the reset counters.
		/// </summary>
		private void Reset_Click(object sender, System.EventArgs e) {
			voiceManager.resetPlaybackCounters();
			PlaybackFramesCounter.Text = "0";
			PlayUnderrunsCounter.Text = "0";
			PlaySilenceCounter.Text = "0";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The timer was created with components as its container, so disposing components also
			// disposes the timer.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the controls and applies their layout and text from resources. The timer is
		/// enabled here with a 1000 ms interval, and the grid is read-only and can only be changed
		/// from code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(statisticsForm));
			this.AudioStatsGroupBox = new System.Windows.Forms.GroupBox();
			this.dgw = new System.Windows.Forms.DataGridView();
			this.UnknownIdWasThisText = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.UnknownIdText = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.DataReceivedText = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.PlayLengthErrorText = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.PlayExceptionCountText = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.NinetyNinePeekLevel = new System.Windows.Forms.Label();
			this.NinetyNinePeekLabel = new System.Windows.Forms.Label();
			this.NinetyFivePeekLevel = new System.Windows.Forms.Label();
			this.ninetyfivepeeklabel = new System.Windows.Forms.Label();
			this.AverageAudioLevel = new System.Windows.Forms.Label();
			this.averageaudiolevellabel = new System.Windows.Forms.Label();
			this.SecsToUpdate = new System.Windows.Forms.Label();
			this.ToUpdateLabel = new System.Windows.Forms.Label();
			this.SecsLabel = new System.Windows.Forms.Label();
			this.PlaybackDriverCounter = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.FadeSoundCounter = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.PlayLastFrameAgainCounter = new System.Windows.Forms.Label();
			this.PlaySilenceCounter = new System.Windows.Forms.Label();
			this.PlayUnderrunsCounter = new System.Windows.Forms.Label();
			this.PlaybackFramesCounter = new System.Windows.Forms.Label();
			this.RecordedFramesCounter = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.SilenceFramesLabel = new System.Windows.Forms.Label();
			this.UnderrunsLabel = new System.Windows.Forms.Label();
			this.PlaybackFramesLabel = new System.Windows.Forms.Label();
			this.RecordedFramesLabel = new System.Windows.Forms.Label();
			this.closeButton = new System.Windows.Forms.Button();
			this.UpdateTimer1 = new System.Windows.Forms.Timer(this.components);
			this.Reset = new System.Windows.Forms.Button();
			this.AudioStatsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgw)).BeginInit();
			this.SuspendLayout();
			// 
			// AudioStatsGroupBox
			// 
			this.AudioStatsGroupBox.BackColor = System.Drawing.Color.Transparent;
			this.AudioStatsGroupBox.Controls.Add(this.dgw);
			this.AudioStatsGroupBox.Controls.Add(this.UnknownIdWasThisText);
			this.AudioStatsGroupBox.Controls.Add(this.label11);
			this.AudioStatsGroupBox.Controls.Add(this.UnknownIdText);
			this.AudioStatsGroupBox.Controls.Add(this.label7);
			this.AudioStatsGroupBox.Controls.Add(this.DataReceivedText);
			this.AudioStatsGroupBox.Controls.Add(this.label8);
			this.AudioStatsGroupBox.Controls.Add(this.PlayLengthErrorText);
			this.AudioStatsGroupBox.Controls.Add(this.label6);
			this.AudioStatsGroupBox.Controls.Add(this.PlayExceptionCountText);
			this.AudioStatsGroupBox.Controls.Add(this.label4);
			this.AudioStatsGroupBox.Controls.Add(this.NinetyNinePeekLevel);
			this.AudioStatsGroupBox.Controls.Add(this.NinetyNinePeekLabel);
			this.AudioStatsGroupBox.Controls.Add(this.NinetyFivePeekLevel);
			this.AudioStatsGroupBox.Controls.Add(this.ninetyfivepeeklabel);
			this.AudioStatsGroupBox.Controls.Add(this.AverageAudioLevel);
			this.AudioStatsGroupBox.Controls.Add(this.averageaudiolevellabel);
			this.AudioStatsGroupBox.Controls.Add(this.SecsToUpdate);
			this.AudioStatsGroupBox.Controls.Add(this.ToUpdateLabel);
			this.AudioStatsGroupBox.Controls.Add(this.SecsLabel);
			this.AudioStatsGroupBox.Controls.Add(this.PlaybackDriverCounter);
			this.AudioStatsGroupBox.Controls.Add(this.label2);
			this.AudioStatsGroupBox.Controls.Add(this.FadeSoundCounter);
			this.AudioStatsGroupBox.Controls.Add(this.label3);
			this.AudioStatsGroupBox.Controls.Add(this.PlayLastFrameAgainCounter);
			this.AudioStatsGroupBox.Controls.Add(this.PlaySilenceCounter);
			this.AudioStatsGroupBox.Controls.Add(this.PlayUnderrunsCounter);
			this.AudioStatsGroupBox.Controls.Add(this.PlaybackFramesCounter);
			this.AudioStatsGroupBox.Controls.Add(this.RecordedFramesCounter);
			this.AudioStatsGroupBox.Controls.Add(this.label1);
			this.AudioStatsGroupBox.Controls.Add(this.label5);
			this.AudioStatsGroupBox.Controls.Add(this.SilenceFramesLabel);
			this.AudioStatsGroupBox.Controls.Add(this.UnderrunsLabel);
			this.AudioStatsGroupBox.Controls.Add(this.PlaybackFramesLabel);
			this.AudioStatsGroupBox.Controls.Add(this.RecordedFramesLabel);
			resources.ApplyResources(this.AudioStatsGroupBox, "AudioStatsGroupBox");
			this.AudioStatsGroupBox.Name = "AudioStatsGroupBox";
			this.AudioStatsGroupBox.TabStop = false;
			// 
			// dgw
			// 
			this.dgw.AllowUserToAddRows = false;
			this.dgw.AllowUserToDeleteRows = false;
			this.dgw.AllowUserToResizeColumns = false;
			this.dgw.AllowUserToResizeRows = false;
			this.dgw.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dgw.BackgroundColor = System.Drawing.Color.White;
			this.dgw.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgw.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			resources.ApplyResources(this.dgw, "dgw");
			this.dgw.MultiSelect = false;
			this.dgw.Name = "dgw";
			this.dgw.ReadOnly = true;
			this.dgw.RowHeadersVisible = false;
			this.dgw.ShowEditingIcon = false;
			// 
			// UnknownIdWasThisText
			// 
			resources.ApplyResources(this.UnknownIdWasThisText, "UnknownIdWasThisText");
			this.UnknownIdWasThisText.Name = "UnknownIdWasThisText";
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// UnknownIdText
			// 
			resources.ApplyResources(this.UnknownIdText, "UnknownIdText");
			this.UnknownIdText.Name = "UnknownIdText";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// DataReceivedText
			// 
			resources.ApplyResources(this.DataReceivedText, "DataReceivedText");
			this.DataReceivedText.Name = "DataReceivedText";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// PlayLengthErrorText
			// 
			resources.ApplyResources(this.PlayLengthErrorText, "PlayLengthErrorText");
			this.PlayLengthErrorText.Name = "PlayLengthErrorText";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// PlayExceptionCountText
			// 
			resources.ApplyResources(this.PlayExceptionCountText, "PlayExceptionCountText");
			this.PlayExceptionCountText.Name = "PlayExceptionCountText";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// NinetyNinePeekLevel
			// 
			resources.ApplyResources(this.NinetyNinePeekLevel, "NinetyNinePeekLevel");
			this.NinetyNinePeekLevel.Name = "NinetyNinePeekLevel";
			// 
			// NinetyNinePeekLabel
			// 
			resources.ApplyResources(this.NinetyNinePeekLabel, "NinetyNinePeekLabel");
			this.NinetyNinePeekLabel.Name = "NinetyNinePeekLabel";
			// 
			// NinetyFivePeekLevel
			// 
			resources.ApplyResources(this.NinetyFivePeekLevel, "NinetyFivePeekLevel");
			this.NinetyFivePeekLevel.Name = "NinetyFivePeekLevel";
			// 
			// ninetyfivepeeklabel
			// 
			resources.ApplyResources(this.ninetyfivepeeklabel, "ninetyfivepeeklabel");
			this.ninetyfivepeeklabel.Name = "ninetyfivepeeklabel";
			// 
			// AverageAudioLevel
			// 
			resources.ApplyResources(this.AverageAudioLevel, "AverageAudioLevel");
			this.AverageAudioLevel.Name = "AverageAudioLevel";
			// 
			// averageaudiolevellabel
			// 
			resources.ApplyResources(this.averageaudiolevellabel, "averageaudiolevellabel");
			this.averageaudiolevellabel.Name = "averageaudiolevellabel";
			// 
			// SecsToUpdate
			// 
			resources.ApplyResources(this.SecsToUpdate, "SecsToUpdate");
			this.SecsToUpdate.Name = "SecsToUpdate";
			// 
			// ToUpdateLabel
			// 
			resources.ApplyResources(this.ToUpdateLabel, "ToUpdateLabel");
			this.ToUpdateLabel.Name = "ToUpdateLabel";
			// 
			// SecsLabel
			// 
			resources.ApplyResources(this.SecsLabel, "SecsLabel");
			this.SecsLabel.Name = "SecsLabel";
			// 
			// PlaybackDriverCounter
			// 
			resources.ApplyResources(this.PlaybackDriverCounter, "PlaybackDriverCounter");
			this.PlaybackDriverCounter.Name = "PlaybackDriverCounter";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// FadeSoundCounter
			// 
			resources.ApplyResources(this.FadeSoundCounter, "FadeSoundCounter");
			this.FadeSoundCounter.Name = "FadeSoundCounter";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// PlayLastFrameAgainCounter
			// 
			resources.ApplyResources(this.PlayLastFrameAgainCounter, "PlayLastFrameAgainCounter");
			this.PlayLastFrameAgainCounter.Name = "PlayLastFrameAgainCounter";
			// 
			// PlaySilenceCounter
			// 
			resources.ApplyResources(this.PlaySilenceCounter, "PlaySilenceCounter");
			this.PlaySilenceCounter.Name = "PlaySilenceCounter";
			// 
			// PlayUnderrunsCounter
			// 
			resources.ApplyResources(this.PlayUnderrunsCounter, "PlayUnderrunsCounter");
			this.PlayUnderrunsCounter.Name = "PlayUnderrunsCounter";
			// 
			// PlaybackFramesCounter
			// 
			resources.ApplyResources(this.PlaybackFramesCounter, "PlaybackFramesCounter");
			this.PlaybackFramesCounter.Name = "PlaybackFramesCounter";
			// 
			// RecordedFramesCounter
			// 
			resources.ApplyResources(this.RecordedFramesCounter, "RecordedFramesCounter");
			this.RecordedFramesCounter.Name = "RecordedFramesCounter";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// SilenceFramesLabel
			// 
			resources.ApplyResources(this.SilenceFramesLabel, "SilenceFramesLabel");
			this.SilenceFramesLabel.Name = "SilenceFramesLabel";
			// 
			// UnderrunsLabel
			// 
			resources.ApplyResources(this.UnderrunsLabel, "UnderrunsLabel");
			this.UnderrunsLabel.Name = "UnderrunsLabel";
			// 
			// PlaybackFramesLabel
			// 
			resources.ApplyResources(this.PlaybackFramesLabel, "PlaybackFramesLabel");
			this.PlaybackFramesLabel.Name = "PlaybackFramesLabel";
			// 
			// RecordedFramesLabel
			// 
			resources.ApplyResources(this.RecordedFramesLabel, "RecordedFramesLabel");
			this.RecordedFramesLabel.Name = "RecordedFramesLabel";
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.closeButton, "closeButton");
			this.closeButton.Name = "closeButton";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// UpdateTimer1
			// 
			this.UpdateTimer1.Enabled = true;
			this.UpdateTimer1.Interval = 1000;
			this.UpdateTimer1.Tick += new System.EventHandler(this.UpdateTimer1_Tick);
			// 
			// Reset
			// 
			resources.ApplyResources(this.Reset, "Reset");
			this.Reset.Name = "Reset";
			this.Reset.UseVisualStyleBackColor = true;
			this.Reset.Click += new System.EventHandler(this.Reset_Click);
			// 
			// statisticsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.closeButton;
			this.ControlBox = false;
			this.Controls.Add(this.Reset);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.AudioStatsGroupBox);
			this.Name = "statisticsForm";
			this.AudioStatsGroupBox.ResumeLayout(false);
			this.AudioStatsGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgw)).EndInit();
			this.ResumeLayout(false);

		}
	}
}

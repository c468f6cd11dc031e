namespace MyVoiceConfTest
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    using NetDataLib;

    using VoiceConf;

    public class DebugForm : Form
    {
        public static bool debugLogTxRecordSound;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button debugFormCloseButton;
        private CheckBox dynJbPrefetchFromEmptyBufCheckBox;
        private CheckBox logTxRecSoundSpeexFramesCheckBox;
        private CheckBox logTxSendRawSpeexFramesCheckBox;
        private CheckBox logRxProcessChatSpeexFramesCheckBox;
        private CheckBox logRxOnWriteBufFramesCheckBox;
        private CheckBox logRxPlayChunkCheckBox;
        private CheckBox logRxDynPrefetchJitterCheckBox;
        private CheckBox logRxAddDataCheckBox;
        private CheckBox logRxAddDataLockCheckBox;
        private CheckBox logRxAddDataToBufCheckBox;
        private CheckBox logRxGetDataFromBuffCheckBox;
        private CheckBox logRxWriteDataToPlayBufferCheckBox;
        private CheckBox jbPrefetchCheckBox;
        private NumericUpDown jbPrefetchSizeNumericUpDown;
        private Label label1;
        private TextBox debugFormTextBox;
        private Button debugFormTestButton;
        private Label label4;
        private NumericUpDown jBufMaxSizeNumericUpDown;
        private CheckBox allTxLogsCheckBox;
        private CheckBox allRxLogsCheckBox;
        private Button logTextButton;
        private CheckBox logTxSendMessageCheckBox;
        private Label label5;
        private Label label6;
        private Label label7;
        private NumericUpDown recSeqNosListMaxSizeNumericUpDown;
        private CheckBox logTxFetchAudioFramesCheckBox;
        private VoiceConferenceForm mainForm;
        private VoiceConf.ConfigManager CM;
        private NumericUpDown fetchAudioTimerIntervalNumericUpDown;
        private Label label8;
        private Label label9;
        private NumericUpDown fetchAudioTimerResolutionNumericUpDown;
        private CheckBox fetchOneAudioFramePerIntervalCheckBox;
        private CheckBox useFetchAudioTimerCheckBox;
        private Label label10;
        private Label label11;
        private CheckBox logRxWriteDataToPlayBufferWithFrameCheckBox;
        private CheckBox logTxFetchAudioFramesWithFrameCheckBox;
        private CheckBox logStartRecordingCheckBox;
        private CheckBox logPrefetchStartStopCheckBox;
        private CheckBox logRxPlaySilenceCheckBox;
        private CheckBox defaultRxLogsCheckBox;
        private CheckBox defaultTxLogsCheckBox;
        private CheckBox shrinkToPrefetchDelOldestCheckBox;
        private NumericUpDown shrinkToPrefetchDelOldestIntervalNumericUpDown;
        private Label label12;
        private CheckBox shrinkToPrefetchDelSilenceCheckBox;
        private NumericUpDown shrinkToPrefetchStartBorderNumericUpDown;
        private Label label14;
        private NumericUpDown pcmSilenceLevelNumericUpDown;
        private Label label16;
        private CheckBox calcAvgPcmSampleValueCheckBox;
        private CheckBox reorderCompressedFramesCheckBox;
        private Label label15;
        private NumericUpDown maxDynJbPrefetchSizeNumericUpDown;
        private Label label2;
        private CheckBox wavTxFromFileCheckBox;
        private CheckBox wavRxRecordCheckBox;
        private Button wavSaveRxRecToFileButton;
        private NumericUpDown dynPrefetchUpIntNumericUpDown;
        private NumericUpDown dynPrefetchDownIntNumericUpDown;
        private NumericUpDown dynPrefetchUpNosNumericUpDown;
        private Label label3;
        private Label label13;
        private Label label17;
        private CheckBox jbParamsFromSoundQualityCheckBox;
        private Label label18;
        private NumericUpDown calcJitterFactorNumericUpDown;
        private CheckBox dynJbPrefetchFromJitterCheckBox;
        private CheckBox dynJbPrefetchFromJitterUseLastCheckBox;
        private CheckBox shrinkDynPrefetchCheckBox;
        private Label label19;
        private NumericUpDown avgJbLenFactorNumericUpDown;
        private Label label20;
        private NumericUpDown calcAvgFramesPerSecFactorNumericUpDown;
        private CheckBox logJbContentCheckBox;
        private CheckBox logRxStatisticsCheckBox;
        private CheckBox compensateLostFramesCheckBox;
        private Label label21;
        private NumericUpDown compensateByRepeatNosNnumericUpDown;
        private Label label22;
        private CheckBox logAudioRoutingCheckBox;
        private CheckBox copyLastAudioRoutingCheckBox;
        private Label label23;
        private CheckBox EnableTraceLogCheckBox;
        private Button ShowStatisticsButton;
        private CheckBox LogSignallingCheckBox;
        private Button LogDelayMetricsBbutton;

        public DebugForm(VoiceConferenceForm form)
        {
            mainForm = form;
            InitializeComponent();

            this.CM = VoiceConf.ConfigManager.sGet();
            this.updateDebugConfigParams();
        }
        private void DebugForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void debugFormCloseButton_Click(object sender, EventArgs e)
        {
            Hide();
        }
        private void updateDebugConfigParams()
        {
            reorderCompressedFramesCheckBox.Checked = VoiceConf.ConfigManager.reorderCompressedFrames;
            logStartRecordingCheckBox.Checked = VoiceConf.ConfigManager.logStartRecording;
            logRxStatisticsCheckBox.Checked = VoiceConf.ConfigManager.logRxStatistics;
            logTxRecSoundSpeexFramesCheckBox.Checked = VoiceConf.ConfigManager.logTxRecSoundSpeexFrames;
            logTxSendRawSpeexFramesCheckBox.Checked = NetDataLib.DataTransmitJob.logTxSendRawSpeexFrames;
            logTxSendMessageCheckBox.Checked = VoiceConf.ConfigManager.logTxSendMessage;
            logTxFetchAudioFramesCheckBox.Checked = VoiceConf.ConfigManager.logTxFetchAudiFrames;
            logTxFetchAudioFramesWithFrameCheckBox.Checked = VoiceConf.ConfigManager.logTxFetchAudiFramesWithFrame;
            logRxProcessChatSpeexFramesCheckBox.Checked = VoiceConf.ConfigManager.logRxProcChatSpeexFrames;
            logRxOnWriteBufFramesCheckBox.Checked = VoiceConf.ConfigManager.logRxOnWriteBufFrames;
            logRxAddDataToBufCheckBox.Checked = VoiceConf.ConfigManager.logRxAddDataToBuf;
            logRxPlayChunkCheckBox.Checked = VoiceConf.ConfigManager.logRxPlayChunk;
            logRxDynPrefetchJitterCheckBox.Checked = VoiceConf.ConfigManager.logRxDynPrefetchJitter;
            logRxAddDataCheckBox.Checked = VoiceConf.ConfigManager.logRxAddDataToBufOk;
            logRxAddDataLockCheckBox.Checked = VoiceConf.ConfigManager.logRxAddDataLock;
            logRxGetDataFromBuffCheckBox.Checked = VoiceConf.ConfigManager.logRxGetDataFromBuff;
            logRxWriteDataToPlayBufferCheckBox.Checked = VoiceConf.ConfigManager.logRxWriteDataToPlayBuffer;
            logRxWriteDataToPlayBufferWithFrameCheckBox.Checked = VoiceConf.ConfigManager.logRxWriteDataToPlayBufferWithFrame;
            logPrefetchStartStopCheckBox.Checked = VoiceConf.ConfigManager.logPrefetchStartStop;
            logRxPlaySilenceCheckBox.Checked = VoiceConf.ConfigManager.logRxPlaySilence;
            logJbContentCheckBox.Checked = VoiceConf.ConfigManager.logJbContent;

            logAudioRoutingCheckBox.Checked = VoiceConf.ConfigManager.logAudioRouting;
            copyLastAudioRoutingCheckBox.Checked = VoiceConf.ConfigManager.copyLastAudioRouting;

            jbPrefetchCheckBox.Checked = VoiceConf.ConfigManager.jbPrefetch;
            jbPrefetchSizeNumericUpDown.Value = VoiceConf.ConfigManager.jbPrefetchSize;
            jBufMaxSizeNumericUpDown.Value = VoiceConf.ConfigManager.jBufMaxSize;
            recSeqNosListMaxSizeNumericUpDown.Value = VoiceConf.ConfigManager.recSeqNosListMaxSize;
            dynJbPrefetchFromEmptyBufCheckBox.Checked = VoiceConf.ConfigManager.dynJbPrefetchFromEmptyBuf;
            maxDynJbPrefetchSizeNumericUpDown.Value = VoiceConf.ConfigManager.maxDynJbPrefetchSize;
            dynPrefetchUpNosNumericUpDown.Value = VoiceConf.ConfigManager.dynPrefetchUpNos;
            dynPrefetchUpIntNumericUpDown.Value = (decimal)VoiceConf.ConfigManager.dynPrefetchUpInt * 1000 * VoiceConf.ConfigManager.BufferSize / (VoiceConf.ConfigManager.SampleRate * 2);
            dynPrefetchDownIntNumericUpDown.Value = (decimal)VoiceConf.ConfigManager.dynPrefetchDownInt * VoiceConf.ConfigManager.BufferSize / (VoiceConf.ConfigManager.SampleRate * 2);
            calcJitterFactorNumericUpDown.Value = VoiceConf.ConfigManager.calcJitterFactor;
            dynJbPrefetchFromJitterCheckBox.Checked = VoiceConf.ConfigManager.dynJbPrefetchFromJitter;
            dynJbPrefetchFromJitterUseLastCheckBox.Checked = VoiceConf.ConfigManager.dynJbPrefetchFromJitterUseLast;

            useFetchAudioTimerCheckBox.Checked = VoiceConf.ConfigManager.useFetchAudioTimer;
            fetchOneAudioFramePerIntervalCheckBox.Checked = VoiceConf.ConfigManager.fetchOneAudioFramePerInterval;
            this.fetchAudioTimerIntervalNumericUpDown.Value = VoiceConf.ConfigManager.fetchAudioTimerDelay;
            this.fetchAudioTimerResolutionNumericUpDown.Value = VoiceConf.ConfigManager.fetchAudioTimerResolution;
            shrinkToPrefetchDelSilenceCheckBox.Checked = VoiceConf.ConfigManager.shrinkToPrefetchDelSilence;
            shrinkToPrefetchStartBorderNumericUpDown.Value = VoiceConf.ConfigManager.shrinkToPrefetchStartBorder;
            pcmSilenceLevelNumericUpDown.Value = VoiceConf.ConfigManager.pcmSilenceLevel;
            calcAvgPcmSampleValueCheckBox.Checked = VoiceConf.ConfigManager.calcAvgPcmSampleValue;

            wavTxFromFileCheckBox.Checked = VoiceConf.ConfigManager.wavTxFromFile;
            wavRxRecordCheckBox.Checked = VoiceConf.ConfigManager.wavRxRecord;
            shrinkDynPrefetchCheckBox.Checked = VoiceConf.ConfigManager.shrinkDynPrefetch;
            avgJbLenFactorNumericUpDown.Value = VoiceConf.ConfigManager.avgJbLenFactor;
            calcAvgFramesPerSecFactorNumericUpDown.Value = VoiceConf.ConfigManager.calcAvgFramesPerSecFactor;
            compensateLostFramesCheckBox.Checked = VoiceConf.ConfigManager.compensateLostFrames;
            compensateByRepeatNosNnumericUpDown.Value = VoiceConf.ConfigManager.compensateByRepeatNos;
            EnableTraceLogCheckBox.Checked = VoiceConf.ConfigManager.LogTrace;

            if (VoiceConf.ConfigManager.shrinkToPrefetchDelSilence)
            {
                shrinkToPrefetchDelOldestCheckBox.Checked = false;
            }
            else
            {
                shrinkToPrefetchDelOldestCheckBox.Checked = VoiceConf.ConfigManager.shrinkToPrefetchDelOldest;
            }

            this.shrinkToPrefetchDelOldestIntervalNumericUpDown.Value = VoiceConf.ConfigManager.shrinkToPrefetchDelOldestInterval;
            if (shrinkToPrefetchDelSilenceCheckBox.Checked)
            {
                shrinkToPrefetchStartBorderNumericUpDown.Enabled = true;
                pcmSilenceLevelNumericUpDown.Enabled = true;
                calcAvgPcmSampleValueCheckBox.Enabled = true;
            }
            else
            {
                pcmSilenceLevelNumericUpDown.Enabled = false;
                calcAvgPcmSampleValueCheckBox.Enabled = false;
            }

            if (shrinkToPrefetchDelOldestCheckBox.Checked)
            {
                shrinkToPrefetchDelOldestIntervalNumericUpDown.Enabled = true;
                shrinkToPrefetchStartBorderNumericUpDown.Enabled = true;
            }
            else
            {
                shrinkToPrefetchDelOldestIntervalNumericUpDown.Enabled = false;
            }

            if ((shrinkToPrefetchDelSilenceCheckBox.Checked == false) && (shrinkToPrefetchDelOldestCheckBox.Checked == false))
            {
                shrinkToPrefetchStartBorderNumericUpDown.Enabled = false;
            }

            ClientWarningManager.@get().reportTrace("########## ConfigManager.reorderCompressedFrames=" + VoiceConf.ConfigManager.reorderCompressedFrames);
            ClientWarningManager.@get().reportTrace("########## ConfigManager.jBufMaxSize=" + VoiceConf.ConfigManager.jBufMaxSize);
            ClientWarningManager.@get().reportTrace("########## ConfigManager.recSeqNosListMaxSize=" + VoiceConf.ConfigManager.recSeqNosListMaxSize);
            ClientWarningManager.@get().reportTrace("########## ConfigManager.useFetchAudioTimer=" + VoiceConf.ConfigManager.useFetchAudioTimer);
            ClientWarningManager.@get().reportTrace("########## ConfigManager.fetchAudioTimerDelay=" + VoiceConf.ConfigManager.fetchAudioTimerDelay +
                " ConfigManager.fetchAudioTimerResolution = " + VoiceConf.ConfigManager.fetchAudioTimerResolution +
                " ConfigManager.fetchOneAudioFramePerInterval=" + VoiceConf.ConfigManager.fetchOneAudioFramePerInterval);

            this.logShrinkToPrefetchConfigParams();

            this.logPrefetchConfigParams();

            ClientWarningManager.@get().reportTrace("########## ConfigManager.compensateLostFrames=" + VoiceConf.ConfigManager.compensateLostFrames +
                " ConfigManager.compensateByRepeatNos=" + VoiceConf.ConfigManager.compensateByRepeatNos);
        }
        private void jbPrefetchCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.jbPrefetch = jbPrefetchCheckBox.Checked;
            this.logPrefetchConfigParams();
        }
        private void jbPrefetchSizeNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.jbPrefetchSize = (int)jbPrefetchSizeNumericUpDown.Value;
            this.logPrefetchConfigParams();
        }
        private void jBufMaxSizeNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.jBufMaxSize = (int)jBufMaxSizeNumericUpDown.Value;
            VoiceConf.ConfigManager.shrinkToPrefetchBorder = (VoiceConf.ConfigManager.jBufMaxSize * VoiceConf.ConfigManager.shrinkToPrefetchStartBorder) / 100;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.jBufMaxSize=" + VoiceConf.ConfigManager.jBufMaxSize + " ConfigManager.shrinkToPrefetchBorder=" + VoiceConf.ConfigManager.shrinkToPrefetchBorder);
        }
        private void recSeqNosListMaxSizeNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.recSeqNosListMaxSize = (int)recSeqNosListMaxSizeNumericUpDown.Value;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.recSeqNosListMaxSize=" + VoiceConf.ConfigManager.recSeqNosListMaxSize);
        }
        private void debugFormTestButton_Click(object sender, EventArgs e)
        {
            this.debugFormTextBox.Text = "TEST";
            String logFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Temp\\SimMan3G\\Client\\Logs");
            logFilePath = Path.Combine(logFilePath, @"VoiceConferenceApplicationLog-" + System.DateTime.Today.ToShortDateString() + "-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".txt");
            debugFormTextBox.Text = logFilePath;
        }

        private void logTxRecSoundSpeexFramesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logTxRecSoundSpeexFrames = logTxRecSoundSpeexFramesCheckBox.Checked;
        }
        private void logTxSendRawSpeexFrameCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            NetDataLib.DataTransmitJob.logTxSendRawSpeexFrames = logTxSendRawSpeexFramesCheckBox.Checked;
        }
        private void logRxProcessChatSpeexFramesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logRxProcChatSpeexFrames = logRxProcessChatSpeexFramesCheckBox.Checked;
        }
        private void logRxOnWriteBufFramesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logRxOnWriteBufFrames = logRxOnWriteBufFramesCheckBox.Checked;
        }
        private void logRxAddDataToBufCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logRxAddDataToBuf = logRxAddDataToBufCheckBox.Checked;
        }
        private void logRxPlayChunkCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logRxPlayChunk = logRxPlayChunkCheckBox.Checked;
        }
        private void logRxDynPrefetchJitterCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logRxDynPrefetchJitter = logRxDynPrefetchJitterCheckBox.Checked;
        }
        private void logRxAddDataCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logRxAddDataToBufOk = logRxAddDataCheckBox.Checked;
        }
        private void logRxAddDataLockCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logRxAddDataLock = logRxAddDataLockCheckBox.Checked;
        }
        private void logRxGetDataFromBuffCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logRxGetDataFromBuff = logRxGetDataFromBuffCheckBox.Checked;
        }
        private void logRxPlaySilenceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logRxPlaySilence = logRxPlaySilenceCheckBox.Checked;
        }
        private void logRxWriteDataToPlayBufferCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logRxWriteDataToPlayBuffer = logRxWriteDataToPlayBufferCheckBox.Checked;
        }

        private void logTxSendMessageCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logTxSendMessage = logTxSendMessageCheckBox.Checked;
        }

        private void logRxStatisticsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logRxStatistics = logRxStatisticsCheckBox.Checked;
        }

        private void logRxWriteDataToPlayBufferWithFrameCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logRxWriteDataToPlayBufferWithFrame = logRxWriteDataToPlayBufferWithFrameCheckBox.Checked;
        }

        private void logTxFetchAudioFramesWithFrameCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logTxFetchAudiFramesWithFrame = logTxFetchAudioFramesWithFrameCheckBox.Checked;
        }

        private void logStartRecordingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logStartRecording = logStartRecordingCheckBox.Checked;
        }

        private void logPrefetchStartStopCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logPrefetchStartStop = logPrefetchStartStopCheckBox.Checked;
        }

        private void logTextButton_Click(object sender, EventArgs e)
        {
            ClientWarningManager.@get().reportTrace("########## " + debugFormTextBox.Text);
        }

        private void logTxFetchAudioFramesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logTxFetchAudiFrames = logTxFetchAudioFramesCheckBox.Checked;
        }

        private void logJbContentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logJbContent = logJbContentCheckBox.Checked;
        }

        private void allTxLogsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (allTxLogsCheckBox.Checked)
            {
                defaultTxLogsCheckBox.Checked = false;

                logStartRecordingCheckBox.Checked = true;
                logTxRecSoundSpeexFramesCheckBox.Checked = true;
                logTxSendRawSpeexFramesCheckBox.Checked = true;
                logTxSendMessageCheckBox.Checked = true;
                logTxFetchAudioFramesCheckBox.Checked = true;
                logTxFetchAudioFramesWithFrameCheckBox.Checked = false;
            }
            else
            {
                logStartRecordingCheckBox.Checked = false;
                logTxRecSoundSpeexFramesCheckBox.Checked = false;
                logTxSendRawSpeexFramesCheckBox.Checked = false;
                logTxSendMessageCheckBox.Checked = false;
                logTxFetchAudioFramesCheckBox.Checked = false;
                logTxFetchAudioFramesWithFrameCheckBox.Checked = false;
            }
        }

        private void defaultTxLogsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (defaultTxLogsCheckBox.Checked)
            {
                allTxLogsCheckBox.Checked = false;

                logStartRecordingCheckBox.Checked = true;
                logTxRecSoundSpeexFramesCheckBox.Checked = false;
                logTxSendRawSpeexFramesCheckBox.Checked = false;
                logTxSendMessageCheckBox.Checked = true;
                logTxFetchAudioFramesCheckBox.Checked = true;
                logTxFetchAudioFramesWithFrameCheckBox.Checked = false;
            }
            else
            {
                logStartRecordingCheckBox.Checked = false;
                logTxRecSoundSpeexFramesCheckBox.Checked = false;
                logTxSendRawSpeexFramesCheckBox.Checked = false;
                logTxSendMessageCheckBox.Checked = false;
                logTxFetchAudioFramesCheckBox.Checked = false;
                logTxFetchAudioFramesWithFrameCheckBox.Checked = false;
            }
        }

        private void allRxLogsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (allRxLogsCheckBox.Checked)
            {
                defaultRxLogsCheckBox.Checked = false;

                logRxProcessChatSpeexFramesCheckBox.Checked = true;
                logRxOnWriteBufFramesCheckBox.Checked = true;
                logRxAddDataToBufCheckBox.Checked = true;
                logRxGetDataFromBuffCheckBox.Checked = true;
                logRxWriteDataToPlayBufferCheckBox.Checked = true;
                logRxPlayChunkCheckBox.Checked = true;
                logRxDynPrefetchJitterCheckBox.Checked = true;
                logRxAddDataCheckBox.Checked = true;
                logRxAddDataLockCheckBox.Checked = true;
                logRxWriteDataToPlayBufferWithFrameCheckBox.Checked = false;
                logPrefetchStartStopCheckBox.Checked = true;
                logRxPlaySilenceCheckBox.Checked = true;
                logRxStatisticsCheckBox.Checked = true;
                logJbContentCheckBox.Checked = true;
            }
            else
            {
                logRxProcessChatSpeexFramesCheckBox.Checked = false;
                logRxOnWriteBufFramesCheckBox.Checked = false;
                logRxAddDataToBufCheckBox.Checked = false;
                logRxPlayChunkCheckBox.Checked = false;
                logRxDynPrefetchJitterCheckBox.Checked = false;
                logRxAddDataCheckBox.Checked = false;
                logRxAddDataLockCheckBox.Checked = false;
                logRxGetDataFromBuffCheckBox.Checked = false;
                logRxWriteDataToPlayBufferCheckBox.Checked = false;
                logRxWriteDataToPlayBufferWithFrameCheckBox.Checked = false;
                logPrefetchStartStopCheckBox.Checked = false;
                logRxPlaySilenceCheckBox.Checked = false;
                logRxStatisticsCheckBox.Checked = false;
                logJbContentCheckBox.Checked = false;
            }
        }

        private void defaultRxLogsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (defaultRxLogsCheckBox.Checked)
            {
                allRxLogsCheckBox.Checked = false;

                logRxProcessChatSpeexFramesCheckBox.Checked = true;
                logRxOnWriteBufFramesCheckBox.Checked = true;
                logRxAddDataToBufCheckBox.Checked = true;
                logRxGetDataFromBuffCheckBox.Checked = true;
                logRxWriteDataToPlayBufferCheckBox.Checked = false;
                logRxPlayChunkCheckBox.Checked = false;
                logRxDynPrefetchJitterCheckBox.Checked = false;
                logRxAddDataCheckBox.Checked = true;
                logRxAddDataLockCheckBox.Checked = false;
                logRxWriteDataToPlayBufferWithFrameCheckBox.Checked = false;
                logPrefetchStartStopCheckBox.Checked = true;
                logRxPlaySilenceCheckBox.Checked = false;
                logRxStatisticsCheckBox.Checked = true;
                logJbContentCheckBox.Checked = false;
            }
            else
            {
                logRxProcessChatSpeexFramesCheckBox.Checked = false;
                logRxOnWriteBufFramesCheckBox.Checked = false;
                logRxAddDataToBufCheckBox.Checked = false;
                logRxPlayChunkCheckBox.Checked = false;
                logRxDynPrefetchJitterCheckBox.Checked = false;
                logRxAddDataCheckBox.Checked = false;
                logRxAddDataLockCheckBox.Checked = false;
                logRxGetDataFromBuffCheckBox.Checked = false;
                logRxWriteDataToPlayBufferCheckBox.Checked = false;
                logRxWriteDataToPlayBufferWithFrameCheckBox.Checked = false;
                logPrefetchStartStopCheckBox.Checked = false;
                logRxPlaySilenceCheckBox.Checked = false;
                logRxStatisticsCheckBox.Checked = false;
                logJbContentCheckBox.Checked = false;
            }
        }

        private void fetchAudioTimerIntervalNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.fetchAudioTimerDelay = (int)fetchAudioTimerIntervalNumericUpDown.Value;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.fetchAudioTimerDelay=" + VoiceConf.ConfigManager.fetchAudioTimerDelay +
                " ConfigManager.fetchAudioTimerResolution = " + VoiceConf.ConfigManager.fetchAudioTimerResolution +
                " ConfigManager.fetchOneAudioFramePerInterval=" + VoiceConf.ConfigManager.fetchOneAudioFramePerInterval);
        }

        private void fetchAudioTimerResolutionNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.fetchAudioTimerResolution = (int)fetchAudioTimerResolutionNumericUpDown.Value;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.fetchAudioTimerDelay=" + VoiceConf.ConfigManager.fetchAudioTimerDelay +
                " ConfigManager.fetchAudioTimerResolution = " + VoiceConf.ConfigManager.fetchAudioTimerResolution +
                " ConfigManager.fetchOneAudioFramePerInterval=" + VoiceConf.ConfigManager.fetchOneAudioFramePerInterval);
        }

        private void fetchOneAudioFramePerIntervalCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.fetchOneAudioFramePerInterval = fetchOneAudioFramePerIntervalCheckBox.Checked;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.fetchAudioTimerDelay=" + VoiceConf.ConfigManager.fetchAudioTimerDelay +
                " ConfigManager.fetchAudioTimerResolution = " + VoiceConf.ConfigManager.fetchAudioTimerResolution +
                " ConfigManager.fetchOneAudioFramePerInterval=" + VoiceConf.ConfigManager.fetchOneAudioFramePerInterval);
        }

        private void useFetchAudioTimerCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.useFetchAudioTimer = useFetchAudioTimerCheckBox.Checked;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.useFetchAudioTimer=" + VoiceConf.ConfigManager.useFetchAudioTimer.ToString());
        }

        private void DebugForm_Activated(object sender, EventArgs e)
        {
            this.updateDebugConfigParams();
        }

        private void shrinkToPrefetchDelOldestCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.shrinkToPrefetchDelOldest = shrinkToPrefetchDelOldestCheckBox.Checked;
            if (shrinkToPrefetchDelOldestCheckBox.Checked)
            {
                shrinkToPrefetchDelSilenceCheckBox.Checked = false;

                shrinkToPrefetchDelOldestIntervalNumericUpDown.Enabled = true;
                shrinkToPrefetchStartBorderNumericUpDown.Enabled = true;
            }
            else
            {
                shrinkToPrefetchDelOldestIntervalNumericUpDown.Enabled = false;
            }

            if ((shrinkToPrefetchDelSilenceCheckBox.Checked == false) && (shrinkToPrefetchDelOldestCheckBox.Checked == false))
            {
                shrinkToPrefetchStartBorderNumericUpDown.Enabled = false;
            }

            this.logShrinkToPrefetchConfigParams();
        }

        private void shrinkToPrefetchDelOldestIntervalNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.shrinkToPrefetchDelOldestInterval = (int)shrinkToPrefetchDelOldestIntervalNumericUpDown.Value;
            this.logShrinkToPrefetchConfigParams();
        }

        private void shrinkToPrefetchDelSilenceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.shrinkToPrefetchDelSilence = shrinkToPrefetchDelSilenceCheckBox.Checked;
            if (shrinkToPrefetchDelSilenceCheckBox.Checked)
            {
                shrinkToPrefetchDelOldestCheckBox.Checked = false;

                shrinkToPrefetchStartBorderNumericUpDown.Enabled = true;
                pcmSilenceLevelNumericUpDown.Enabled = true;
                calcAvgPcmSampleValueCheckBox.Enabled = true;
            }
            else
            {
                pcmSilenceLevelNumericUpDown.Enabled = false;
                calcAvgPcmSampleValueCheckBox.Enabled = false;
            }

            if ((shrinkToPrefetchDelSilenceCheckBox.Checked == false) && (shrinkToPrefetchDelOldestCheckBox.Checked == false))
            {
                shrinkToPrefetchStartBorderNumericUpDown.Enabled = false;
            }

            this.logShrinkToPrefetchConfigParams();
        }

        private void shrinkToPrefetchStartBorderNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.shrinkToPrefetchStartBorder = (int)shrinkToPrefetchStartBorderNumericUpDown.Value;
            VoiceConf.ConfigManager.shrinkToPrefetchBorder = (VoiceConf.ConfigManager.jBufMaxSize * VoiceConf.ConfigManager.shrinkToPrefetchStartBorder) / 100;
            this.logShrinkToPrefetchConfigParams();
        }

        private void pcmSilenceLevelNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.pcmSilenceLevel = (int)pcmSilenceLevelNumericUpDown.Value;
            VoiceConf.ConfigManager.shrinkToPrefetchBorder = (VoiceConf.ConfigManager.jBufMaxSize * VoiceConf.ConfigManager.shrinkToPrefetchStartBorder) / 100;
            this.logShrinkToPrefetchConfigParams();
        }

        private void calcAvgPcmSampleValueCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.calcAvgPcmSampleValue = calcAvgPcmSampleValueCheckBox.Checked;
            this.logShrinkToPrefetchConfigParams();
        }

        private void reorderCompressedFramesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.reorderCompressedFrames = reorderCompressedFramesCheckBox.Checked;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.reorderCompressedFrames=" + VoiceConf.ConfigManager.reorderCompressedFrames);
        }

        private void wavTxFromFileCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.wavTxFromFile = wavTxFromFileCheckBox.Checked;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.wavTxFromFile=" + VoiceConf.ConfigManager.wavTxFromFile);
        }

        private void wavRxRecordCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.wavRxRecord = wavRxRecordCheckBox.Checked;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.wavRxRecord=" + VoiceConf.ConfigManager.wavRxRecord);
        }

        private void wavSaveRxRecToFileButton_Click(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.wavSaveRxRecToFile = true;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.wavSaveRxRecToFile=" + VoiceConf.ConfigManager.wavSaveRxRecToFile);
        }

        private void dynJbPrefetchFromEmptyBufCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.dynJbPrefetchFromEmptyBuf = dynJbPrefetchFromEmptyBufCheckBox.Checked;
            if (VoiceConf.ConfigManager.dynJbPrefetchFromEmptyBuf)
            {
                dynJbPrefetchFromJitterCheckBox.Checked = false;
            }
            this.logPrefetchConfigParams();
        }

        private void dynJbPrefetchFromJitterCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.dynJbPrefetchFromJitter = dynJbPrefetchFromJitterCheckBox.Checked;
            if (VoiceConf.ConfigManager.dynJbPrefetchFromJitter)
            {
                dynJbPrefetchFromEmptyBufCheckBox.Checked = false;
            }
            this.logPrefetchConfigParams();
        }

        private void dynJbPrefetchFromJitterUseLastCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.dynJbPrefetchFromJitterUseLast = dynJbPrefetchFromJitterUseLastCheckBox.Checked;
            this.logPrefetchConfigParams();
        }

        private void maxDynJbPrefetchSizeNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.maxDynJbPrefetchSize = (int)maxDynJbPrefetchSizeNumericUpDown.Value;
            this.logPrefetchConfigParams();
        }

        private void dynPrefetchUpNosNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.dynPrefetchUpNos = (int)dynPrefetchUpNosNumericUpDown.Value;
            this.logPrefetchConfigParams();
        }

        private void dynPrefetchUpIntNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.dynPrefetchUpInt = (int)dynPrefetchUpIntNumericUpDown.Value * VoiceConf.ConfigManager.SampleRate * 2 / (1000 * VoiceConf.ConfigManager.BufferSize);
            this.logPrefetchConfigParams();
        }

        private void dynPrefetchDownIntNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.dynPrefetchDownInt = (int)dynPrefetchDownIntNumericUpDown.Value * VoiceConf.ConfigManager.SampleRate * 2 / (VoiceConf.ConfigManager.BufferSize);
            this.logPrefetchConfigParams();
        }

        private void calcJitterFactorNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.calcJitterFactor = (int)calcJitterFactorNumericUpDown.Value;
            this.logPrefetchConfigParams();
        }

        private void shrinkDynPrefetchCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.shrinkDynPrefetch = shrinkDynPrefetchCheckBox.Checked;
            this.logShrinkToPrefetchConfigParams();
        }

        private void avgJbLenFactorNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.avgJbLenFactor = (int)avgJbLenFactorNumericUpDown.Value;
            this.logShrinkToPrefetchConfigParams();
        }

        private void calcAvgFramesPerSecFactorNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.calcAvgFramesPerSecFactor = (int)calcAvgFramesPerSecFactorNumericUpDown.Value;
        }

        private void compensateLostFramesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.compensateLostFrames = compensateLostFramesCheckBox.Checked;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.compensateLostFrames=" + VoiceConf.ConfigManager.compensateLostFrames);
        }

        private void compensateByRepeatNosNnumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.compensateByRepeatNos = (int)compensateByRepeatNosNnumericUpDown.Value;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.compensateByRepeatNos=" + VoiceConf.ConfigManager.compensateByRepeatNos);
        }

        private void logAudioRoutingcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.logAudioRouting = logAudioRoutingCheckBox.Checked;
        }

        private void copyLastAudioRoutingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.copyLastAudioRouting = copyLastAudioRoutingCheckBox.Checked;
        }

        private void logPrefetchConfigParams()
        {
            ClientWarningManager.@get().reportTrace(
                "########## PREFETCH ConfigManager." +
                " jbPrefetch=" + VoiceConf.ConfigManager.jbPrefetch +
                " jbPrefetchSize=" + VoiceConf.ConfigManager.jbPrefetchSize +
                " jBufMaxSize=" + VoiceConf.ConfigManager.jBufMaxSize +
                " calcJitterFactor=" + VoiceConf.ConfigManager.calcJitterFactor +
                " DYN_PREFETCH dynJbPrefetchFromEmptyBuf=" + VoiceConf.ConfigManager.dynJbPrefetchFromEmptyBuf +
                " dynJbPrefetchFromJitter " + VoiceConf.ConfigManager.dynJbPrefetchFromJitter +
                " dynJbPrefetchFromJitterUseLast " + VoiceConf.ConfigManager.dynJbPrefetchFromJitterUseLast +
                " maxDynJbPrefetchSize=" + VoiceConf.ConfigManager.maxDynJbPrefetchSize +
                " dynPrefetchUpNos=" + VoiceConf.ConfigManager.dynPrefetchUpNos +
                " dynPrefetchUpInt=" + VoiceConf.ConfigManager.dynPrefetchUpInt + " (" + (int)dynPrefetchUpIntNumericUpDown.Value + " ms)" +
                " dynPrefetchDownInt=" + VoiceConf.ConfigManager.dynPrefetchDownInt + " (" + (int)dynPrefetchDownIntNumericUpDown.Value + " sec)"
                );
        }

        private void logShrinkToPrefetchConfigParams()
        {
            ClientWarningManager.@get().reportTrace(
                "########## SHRINK_TO_PREFETCH ConfigManager." +
                " shrinkToPrefetchDelOldest=" + VoiceConf.ConfigManager.shrinkToPrefetchDelOldest +
                " shrinkToPrefetchDelSilence=" + VoiceConf.ConfigManager.shrinkToPrefetchDelSilence +
                " shrinkToPrefetchStartBorder=" + VoiceConf.ConfigManager.shrinkToPrefetchStartBorder + "%" +
                " shrinkToPrefetchBorder=" + VoiceConf.ConfigManager.shrinkToPrefetchBorder +
                " shrinkToPrefetchDelOldestInterval=" + VoiceConf.ConfigManager.shrinkToPrefetchDelOldestInterval +
                " calcAvgPcmSampleValue=" + VoiceConf.ConfigManager.calcAvgPcmSampleValue +
                " pcmSilenceLevel=" + VoiceConf.ConfigManager.pcmSilenceLevel +
                " jBufMaxSize=" + VoiceConf.ConfigManager.jBufMaxSize +
                " jbPrefetchSize=" + VoiceConf.ConfigManager.jbPrefetchSize +
                " shrinkDynPrefetch=" + VoiceConf.ConfigManager.shrinkDynPrefetch +
                " avgJbLenFactor=" + VoiceConf.ConfigManager.avgJbLenFactor
                );
        }

        private void jbParamsFromSoundQualityCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            VoiceConf.ConfigManager.jbParamsFromSoundQuality = jbParamsFromSoundQualityCheckBox.Checked;
            ClientWarningManager.@get().reportTrace("########## ConfigManager.jbParamsFromSoundQuality=" + VoiceConf.ConfigManager.jbParamsFromSoundQuality);
            if (jbParamsFromSoundQualityCheckBox.Checked == true)
            {
                reorderCompressedFramesCheckBox.Enabled = false;
                jBufMaxSizeNumericUpDown.Enabled = false;
                jbPrefetchSizeNumericUpDown.Enabled = false;
                shrinkToPrefetchDelSilenceCheckBox.Enabled = false;
                shrinkToPrefetchDelOldestCheckBox.Enabled = false;
                dynJbPrefetchFromEmptyBufCheckBox.Enabled = false;
                dynJbPrefetchFromJitterCheckBox.Enabled = false;
            }
            else
            {
                reorderCompressedFramesCheckBox.Enabled = true;
                jBufMaxSizeNumericUpDown.Enabled = true;
                jbPrefetchSizeNumericUpDown.Enabled = true;
                shrinkToPrefetchDelSilenceCheckBox.Enabled = true;
                shrinkToPrefetchDelOldestCheckBox.Enabled = true;
                dynJbPrefetchFromEmptyBufCheckBox.Enabled = true;
                dynJbPrefetchFromJitterCheckBox.Enabled = true;
            }
        }

        private void EnableTraceLogCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ConfigManager.LogTrace = this.EnableTraceLogCheckBox.Checked;
        }

        private void ShowStatisticsButton_Click(object sender, EventArgs e)
        {
            ConfigManager.ShowStatistics = "true";
            this.mainForm.ShowStatistics();
        }

        private void LogSignallingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ConfigManager.logSignalling = LogSignallingCheckBox.Checked;
        }

        private void LogDelayMetricsBbutton_Click(object sender, EventArgs e)
        {
            VoiceManager.sGet().wantsDelayMetrics = true;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.debugFormCloseButton = new Button();
            this.dynJbPrefetchFromEmptyBufCheckBox = new CheckBox();
            this.logTxRecSoundSpeexFramesCheckBox = new CheckBox();
            this.logTxSendRawSpeexFramesCheckBox = new CheckBox();
            this.logRxProcessChatSpeexFramesCheckBox = new CheckBox();
            this.logRxOnWriteBufFramesCheckBox = new CheckBox();
            this.logRxPlayChunkCheckBox = new CheckBox();
            this.logRxDynPrefetchJitterCheckBox = new CheckBox();
            this.logRxAddDataCheckBox = new CheckBox();
            this.logRxAddDataLockCheckBox = new CheckBox();
            this.logRxAddDataToBufCheckBox = new CheckBox();
            this.logRxGetDataFromBuffCheckBox = new CheckBox();
            this.logRxWriteDataToPlayBufferCheckBox = new CheckBox();
            this.jbPrefetchCheckBox = new CheckBox();
            this.jbPrefetchSizeNumericUpDown = new NumericUpDown();
            this.label1 = new Label();
            this.debugFormTextBox = new TextBox();
            this.debugFormTestButton = new Button();
            this.label4 = new Label();
            this.jBufMaxSizeNumericUpDown = new NumericUpDown();
            this.allTxLogsCheckBox = new CheckBox();
            this.allRxLogsCheckBox = new CheckBox();
            this.logTextButton = new Button();
            this.logTxSendMessageCheckBox = new CheckBox();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.recSeqNosListMaxSizeNumericUpDown = new NumericUpDown();
            this.logTxFetchAudioFramesCheckBox = new CheckBox();
            this.fetchAudioTimerIntervalNumericUpDown = new NumericUpDown();
            this.label8 = new Label();
            this.label9 = new Label();
            this.fetchAudioTimerResolutionNumericUpDown = new NumericUpDown();
            this.fetchOneAudioFramePerIntervalCheckBox = new CheckBox();
            this.useFetchAudioTimerCheckBox = new CheckBox();
            this.label10 = new Label();
            this.label11 = new Label();
            this.logRxWriteDataToPlayBufferWithFrameCheckBox = new CheckBox();
            this.logTxFetchAudioFramesWithFrameCheckBox = new CheckBox();
            this.logStartRecordingCheckBox = new CheckBox();
            this.logPrefetchStartStopCheckBox = new CheckBox();
            this.logRxPlaySilenceCheckBox = new CheckBox();
            this.defaultRxLogsCheckBox = new CheckBox();
            this.defaultTxLogsCheckBox = new CheckBox();
            this.shrinkToPrefetchDelOldestCheckBox = new CheckBox();
            this.shrinkToPrefetchDelOldestIntervalNumericUpDown = new NumericUpDown();
            this.label12 = new Label();
            this.shrinkToPrefetchDelSilenceCheckBox = new CheckBox();
            this.shrinkToPrefetchStartBorderNumericUpDown = new NumericUpDown();
            this.label14 = new Label();
            this.pcmSilenceLevelNumericUpDown = new NumericUpDown();
            this.label16 = new Label();
            this.calcAvgPcmSampleValueCheckBox = new CheckBox();
            this.reorderCompressedFramesCheckBox = new CheckBox();
            this.label15 = new Label();
            this.maxDynJbPrefetchSizeNumericUpDown = new NumericUpDown();
            this.label2 = new Label();
            this.wavTxFromFileCheckBox = new CheckBox();
            this.wavRxRecordCheckBox = new CheckBox();
            this.wavSaveRxRecToFileButton = new Button();
            this.dynPrefetchUpIntNumericUpDown = new NumericUpDown();
            this.dynPrefetchDownIntNumericUpDown = new NumericUpDown();
            this.dynPrefetchUpNosNumericUpDown = new NumericUpDown();
            this.label3 = new Label();
            this.label13 = new Label();
            this.label17 = new Label();
            this.jbParamsFromSoundQualityCheckBox = new CheckBox();
            this.label18 = new Label();
            this.calcJitterFactorNumericUpDown = new NumericUpDown();
            this.dynJbPrefetchFromJitterCheckBox = new CheckBox();
            this.dynJbPrefetchFromJitterUseLastCheckBox = new CheckBox();
            this.shrinkDynPrefetchCheckBox = new CheckBox();
            this.label19 = new Label();
            this.avgJbLenFactorNumericUpDown = new NumericUpDown();
            this.label20 = new Label();
            this.calcAvgFramesPerSecFactorNumericUpDown = new NumericUpDown();
            this.logJbContentCheckBox = new CheckBox();
            this.logRxStatisticsCheckBox = new CheckBox();
            this.compensateLostFramesCheckBox = new CheckBox();
            this.label21 = new Label();
            this.compensateByRepeatNosNnumericUpDown = new NumericUpDown();
            this.label22 = new Label();
            this.logAudioRoutingCheckBox = new CheckBox();
            this.copyLastAudioRoutingCheckBox = new CheckBox();
            this.label23 = new Label();
            this.EnableTraceLogCheckBox = new CheckBox();
            this.ShowStatisticsButton = new Button();
            this.LogSignallingCheckBox = new CheckBox();
            this.LogDelayMetricsBbutton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.jbPrefetchSizeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jBufMaxSizeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recSeqNosListMaxSizeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fetchAudioTimerIntervalNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fetchAudioTimerResolutionNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shrinkToPrefetchDelOldestIntervalNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shrinkToPrefetchStartBorderNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcmSilenceLevelNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDynJbPrefetchSizeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dynPrefetchUpIntNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dynPrefetchDownIntNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dynPrefetchUpNosNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcJitterFactorNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.avgJbLenFactorNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcAvgFramesPerSecFactorNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compensateByRepeatNosNnumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // debugFormCloseButton
            // 
            this.debugFormCloseButton.Location = new System.Drawing.Point(338, 753);
            this.debugFormCloseButton.Name = "debugFormCloseButton";
            this.debugFormCloseButton.Size = new System.Drawing.Size(75, 30);
            this.debugFormCloseButton.TabIndex = 0;
            this.debugFormCloseButton.Text = "Close";
            this.debugFormCloseButton.UseVisualStyleBackColor = true;
            this.debugFormCloseButton.Click += new System.EventHandler(this.debugFormCloseButton_Click);
            // 
            // dynJbPrefetchFromEmptyBufCheckBox
            // 
            this.dynJbPrefetchFromEmptyBufCheckBox.AutoSize = true;
            this.dynJbPrefetchFromEmptyBufCheckBox.Checked = true;
            this.dynJbPrefetchFromEmptyBufCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.dynJbPrefetchFromEmptyBufCheckBox.Enabled = false;
            this.dynJbPrefetchFromEmptyBufCheckBox.Location = new System.Drawing.Point(5, 125);
            this.dynJbPrefetchFromEmptyBufCheckBox.Name = "dynJbPrefetchFromEmptyBufCheckBox";
            this.dynJbPrefetchFromEmptyBufCheckBox.Size = new System.Drawing.Size(162, 17);
            this.dynJbPrefetchFromEmptyBufCheckBox.TabIndex = 2;
            this.dynJbPrefetchFromEmptyBufCheckBox.Text = "dynJbPrefetchFromEmptyBuf";
            this.dynJbPrefetchFromEmptyBufCheckBox.UseVisualStyleBackColor = true;
            this.dynJbPrefetchFromEmptyBufCheckBox.CheckedChanged += new System.EventHandler(this.dynJbPrefetchFromEmptyBufCheckBox_CheckedChanged);
            // 
            // logTxRecSoundSpeexFramesCheckBox
            // 
            this.logTxRecSoundSpeexFramesCheckBox.AutoSize = true;
            this.logTxRecSoundSpeexFramesCheckBox.Location = new System.Drawing.Point(5, 605);
            this.logTxRecSoundSpeexFramesCheckBox.Name = "logTxRecSoundSpeexFramesCheckBox";
            this.logTxRecSoundSpeexFramesCheckBox.Size = new System.Drawing.Size(196, 17);
            this.logTxRecSoundSpeexFramesCheckBox.TabIndex = 3;
            this.logTxRecSoundSpeexFramesCheckBox.Text = "TX2 - logTxRecSoundSpeexFrames";
            this.logTxRecSoundSpeexFramesCheckBox.UseVisualStyleBackColor = true;
            this.logTxRecSoundSpeexFramesCheckBox.CheckedChanged += new System.EventHandler(this.logTxRecSoundSpeexFramesCheckBox_CheckedChanged);
            // 
            // logTxSendRawSpeexFramesCheckBox
            // 
            this.logTxSendRawSpeexFramesCheckBox.AutoSize = true;
            this.logTxSendRawSpeexFramesCheckBox.Location = new System.Drawing.Point(5, 639);
            this.logTxSendRawSpeexFramesCheckBox.Name = "logTxSendRawSpeexFramesCheckBox";
            this.logTxSendRawSpeexFramesCheckBox.Size = new System.Drawing.Size(192, 17);
            this.logTxSendRawSpeexFramesCheckBox.TabIndex = 4;
            this.logTxSendRawSpeexFramesCheckBox.Text = "TX4 - logTxSendRawSpeexFrames";
            this.logTxSendRawSpeexFramesCheckBox.UseVisualStyleBackColor = true;
            this.logTxSendRawSpeexFramesCheckBox.CheckedChanged += new System.EventHandler(this.logTxSendRawSpeexFrameCheckBox_CheckedChanged);
            // 
            // logRxProcessChatSpeexFramesCheckBox
            // 
            this.logRxProcessChatSpeexFramesCheckBox.AutoSize = true;
            this.logRxProcessChatSpeexFramesCheckBox.Location = new System.Drawing.Point(5, 439);
            this.logRxProcessChatSpeexFramesCheckBox.Name = "logRxProcessChatSpeexFramesCheckBox";
            this.logRxProcessChatSpeexFramesCheckBox.Size = new System.Drawing.Size(207, 17);
            this.logRxProcessChatSpeexFramesCheckBox.TabIndex = 4;
            this.logRxProcessChatSpeexFramesCheckBox.Text = "RX1 - logRxProcessChatSpeexFrames";
            this.logRxProcessChatSpeexFramesCheckBox.UseVisualStyleBackColor = true;
            this.logRxProcessChatSpeexFramesCheckBox.CheckedChanged += new System.EventHandler(this.logRxProcessChatSpeexFramesCheckBox_CheckedChanged);
            // 
            // logRxOnWriteBufFramesCheckBox
            // 
            this.logRxOnWriteBufFramesCheckBox.AutoSize = true;
            this.logRxOnWriteBufFramesCheckBox.Location = new System.Drawing.Point(5, 456);
            this.logRxOnWriteBufFramesCheckBox.Name = "logRxOnWriteBufFramesCheckBox";
            this.logRxOnWriteBufFramesCheckBox.Size = new System.Drawing.Size(172, 17);
            this.logRxOnWriteBufFramesCheckBox.TabIndex = 4;
            this.logRxOnWriteBufFramesCheckBox.Text = "RX2 - logRxOnWriteBufFrames";
            this.logRxOnWriteBufFramesCheckBox.UseVisualStyleBackColor = true;
            this.logRxOnWriteBufFramesCheckBox.CheckedChanged += new System.EventHandler(this.logRxOnWriteBufFramesCheckBox_CheckedChanged);
            // 
            // logRxPlayChunkCheckBox
            // 
            this.logRxPlayChunkCheckBox.AutoSize = true;
            this.logRxPlayChunkCheckBox.Location = new System.Drawing.Point(231, 507);
            this.logRxPlayChunkCheckBox.Name = "logRxPlayChunkCheckBox";
            this.logRxPlayChunkCheckBox.Size = new System.Drawing.Size(134, 17);
            this.logRxPlayChunkCheckBox.TabIndex = 4;
            this.logRxPlayChunkCheckBox.Text = "RX7 - logRxPlayChunk";
            this.logRxPlayChunkCheckBox.UseVisualStyleBackColor = true;
            this.logRxPlayChunkCheckBox.CheckedChanged += new System.EventHandler(this.logRxPlayChunkCheckBox_CheckedChanged);
            // 
            // logRxDynPrefetchJitterCheckBox
            // 
            this.logRxDynPrefetchJitterCheckBox.AutoSize = true;
            this.logRxDynPrefetchJitterCheckBox.Location = new System.Drawing.Point(231, 524);
            this.logRxDynPrefetchJitterCheckBox.Name = "logRxDynPrefetchJitterCheckBox";
            this.logRxDynPrefetchJitterCheckBox.Size = new System.Drawing.Size(164, 17);
            this.logRxDynPrefetchJitterCheckBox.TabIndex = 4;
            this.logRxDynPrefetchJitterCheckBox.Text = "RX9 - logRxDynPrefetchJitter";
            this.logRxDynPrefetchJitterCheckBox.UseVisualStyleBackColor = true;
            this.logRxDynPrefetchJitterCheckBox.CheckedChanged += new System.EventHandler(this.logRxDynPrefetchJitterCheckBox_CheckedChanged);
            // 
            // logRxAddDataCheckBox
            // 
            this.logRxAddDataCheckBox.AutoSize = true;
            this.logRxAddDataCheckBox.Location = new System.Drawing.Point(231, 473);
            this.logRxAddDataCheckBox.Name = "logRxAddDataCheckBox";
            this.logRxAddDataCheckBox.Size = new System.Drawing.Size(174, 17);
            this.logRxAddDataCheckBox.TabIndex = 4;
            this.logRxAddDataCheckBox.Text = "RX44 - logRxAddDataToBufOk";
            this.logRxAddDataCheckBox.UseVisualStyleBackColor = true;
            this.logRxAddDataCheckBox.CheckedChanged += new System.EventHandler(this.logRxAddDataCheckBox_CheckedChanged);
            // 
            // logRxAddDataLockCheckBox
            // 
            this.logRxAddDataLockCheckBox.AutoSize = true;
            this.logRxAddDataLockCheckBox.Location = new System.Drawing.Point(231, 490);
            this.logRxAddDataLockCheckBox.Name = "logRxAddDataLockCheckBox";
            this.logRxAddDataLockCheckBox.Size = new System.Drawing.Size(149, 17);
            this.logRxAddDataLockCheckBox.TabIndex = 4;
            this.logRxAddDataLockCheckBox.Text = "RX3 - logRxAddDataLock";
            this.logRxAddDataLockCheckBox.UseVisualStyleBackColor = true;
            this.logRxAddDataLockCheckBox.CheckedChanged += new System.EventHandler(this.logRxAddDataLockCheckBox_CheckedChanged);
            // 
            // logRxAddDataToBufCheckBox
            // 
            this.logRxAddDataToBufCheckBox.AutoSize = true;
            this.logRxAddDataToBufCheckBox.Location = new System.Drawing.Point(5, 473);
            this.logRxAddDataToBufCheckBox.Name = "logRxAddDataToBufCheckBox";
            this.logRxAddDataToBufCheckBox.Size = new System.Drawing.Size(154, 17);
            this.logRxAddDataToBufCheckBox.TabIndex = 4;
            this.logRxAddDataToBufCheckBox.Text = "RX4 - logRxAddDataToBuf";
            this.logRxAddDataToBufCheckBox.UseVisualStyleBackColor = true;
            this.logRxAddDataToBufCheckBox.CheckedChanged += new System.EventHandler(this.logRxAddDataToBufCheckBox_CheckedChanged);
            // 
            // logRxGetDataFromBuffCheckBox
            // 
            this.logRxGetDataFromBuffCheckBox.AutoSize = true;
            this.logRxGetDataFromBuffCheckBox.Location = new System.Drawing.Point(5, 490);
            this.logRxGetDataFromBuffCheckBox.Name = "logRxGetDataFromBuffCheckBox";
            this.logRxGetDataFromBuffCheckBox.Size = new System.Drawing.Size(165, 17);
            this.logRxGetDataFromBuffCheckBox.TabIndex = 5;
            this.logRxGetDataFromBuffCheckBox.Text = "RX6 - logRxGetDataFromBuff";
            this.logRxGetDataFromBuffCheckBox.UseVisualStyleBackColor = true;
            this.logRxGetDataFromBuffCheckBox.CheckedChanged += new System.EventHandler(this.logRxGetDataFromBuffCheckBox_CheckedChanged);
            // 
            // logRxWriteDataToPlayBufferCheckBox
            // 
            this.logRxWriteDataToPlayBufferCheckBox.AutoSize = true;
            this.logRxWriteDataToPlayBufferCheckBox.Location = new System.Drawing.Point(5, 507);
            this.logRxWriteDataToPlayBufferCheckBox.Name = "logRxWriteDataToPlayBufferCheckBox";
            this.logRxWriteDataToPlayBufferCheckBox.Size = new System.Drawing.Size(192, 17);
            this.logRxWriteDataToPlayBufferCheckBox.TabIndex = 6;
            this.logRxWriteDataToPlayBufferCheckBox.Text = "RX8 - logRxWriteDataToPlayBuffer";
            this.logRxWriteDataToPlayBufferCheckBox.UseVisualStyleBackColor = true;
            this.logRxWriteDataToPlayBufferCheckBox.CheckedChanged += new System.EventHandler(this.logRxWriteDataToPlayBufferCheckBox_CheckedChanged);
            // 
            // jbPrefetchCheckBox
            // 
            this.jbPrefetchCheckBox.AutoSize = true;
            this.jbPrefetchCheckBox.Checked = true;
            this.jbPrefetchCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.jbPrefetchCheckBox.Location = new System.Drawing.Point(5, 85);
            this.jbPrefetchCheckBox.Name = "jbPrefetchCheckBox";
            this.jbPrefetchCheckBox.Size = new System.Drawing.Size(74, 17);
            this.jbPrefetchCheckBox.TabIndex = 7;
            this.jbPrefetchCheckBox.Text = "jbPrefetch";
            this.jbPrefetchCheckBox.UseVisualStyleBackColor = true;
            this.jbPrefetchCheckBox.CheckedChanged += new System.EventHandler(this.jbPrefetchCheckBox_CheckedChanged);
            // 
            // jbPrefetchSizeNumericUpDown
            // 
            this.jbPrefetchSizeNumericUpDown.Location = new System.Drawing.Point(250, 85);
            this.jbPrefetchSizeNumericUpDown.Name = "jbPrefetchSizeNumericUpDown";
            this.jbPrefetchSizeNumericUpDown.Size = new System.Drawing.Size(50, 20);
            this.jbPrefetchSizeNumericUpDown.TabIndex = 8;
            this.jbPrefetchSizeNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.jbPrefetchSizeNumericUpDown.ValueChanged += new System.EventHandler(this.jbPrefetchSizeNumericUpDown_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(131, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "defaultJbPrefetchSize:";
            // 
            // debugFormTextBox
            // 
            this.debugFormTextBox.Location = new System.Drawing.Point(5, 707);
            this.debugFormTextBox.Multiline = true;
            this.debugFormTextBox.Name = "debugFormTextBox";
            this.debugFormTextBox.Size = new System.Drawing.Size(322, 76);
            this.debugFormTextBox.TabIndex = 13;
            // 
            // debugFormTestButton
            // 
            this.debugFormTestButton.Location = new System.Drawing.Point(338, 676);
            this.debugFormTestButton.Name = "debugFormTestButton";
            this.debugFormTestButton.Size = new System.Drawing.Size(75, 23);
            this.debugFormTestButton.TabIndex = 14;
            this.debugFormTestButton.Text = "Test";
            this.debugFormTestButton.UseVisualStyleBackColor = true;
            this.debugFormTestButton.Click += new System.EventHandler(this.debugFormTestButton_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(168, 53);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "JBuf max Size:";
            // 
            // jBufMaxSizeNumericUpDown
            // 
            this.jBufMaxSizeNumericUpDown.Location = new System.Drawing.Point(250, 51);
            this.jBufMaxSizeNumericUpDown.Name = "jBufMaxSizeNumericUpDown";
            this.jBufMaxSizeNumericUpDown.Size = new System.Drawing.Size(50, 20);
            this.jBufMaxSizeNumericUpDown.TabIndex = 16;
            this.jBufMaxSizeNumericUpDown.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.jBufMaxSizeNumericUpDown.ValueChanged += new System.EventHandler(this.jBufMaxSizeNumericUpDown_ValueChanged);
            // 
            // allTxLogsCheckBox
            // 
            this.allTxLogsCheckBox.AutoSize = true;
            this.allTxLogsCheckBox.Location = new System.Drawing.Point(60, 571);
            this.allTxLogsCheckBox.Name = "allTxLogsCheckBox";
            this.allTxLogsCheckBox.Size = new System.Drawing.Size(76, 17);
            this.allTxLogsCheckBox.TabIndex = 18;
            this.allTxLogsCheckBox.Text = "All TX logs";
            this.allTxLogsCheckBox.UseVisualStyleBackColor = true;
            this.allTxLogsCheckBox.CheckedChanged += new System.EventHandler(this.allTxLogsCheckBox_CheckedChanged);
            // 
            // allRxLogsCheckBox
            // 
            this.allRxLogsCheckBox.AutoSize = true;
            this.allRxLogsCheckBox.Location = new System.Drawing.Point(60, 422);
            this.allRxLogsCheckBox.Name = "allRxLogsCheckBox";
            this.allRxLogsCheckBox.Size = new System.Drawing.Size(77, 17);
            this.allRxLogsCheckBox.TabIndex = 18;
            this.allRxLogsCheckBox.Text = "All RX logs";
            this.allRxLogsCheckBox.UseVisualStyleBackColor = true;
            this.allRxLogsCheckBox.CheckedChanged += new System.EventHandler(this.allRxLogsCheckBox_CheckedChanged);
            // 
            // logTextButton
            // 
            this.logTextButton.Location = new System.Drawing.Point(338, 717);
            this.logTextButton.Name = "logTextButton";
            this.logTextButton.Size = new System.Drawing.Size(75, 29);
            this.logTextButton.TabIndex = 19;
            this.logTextButton.Text = "Log text";
            this.logTextButton.UseVisualStyleBackColor = true;
            this.logTextButton.Click += new System.EventHandler(this.logTextButton_Click);
            // 
            // logTxSendMessageCheckBox
            // 
            this.logTxSendMessageCheckBox.AutoSize = true;
            this.logTxSendMessageCheckBox.Location = new System.Drawing.Point(5, 622);
            this.logTxSendMessageCheckBox.Name = "logTxSendMessageCheckBox";
            this.logTxSendMessageCheckBox.Size = new System.Drawing.Size(137, 17);
            this.logTxSendMessageCheckBox.TabIndex = 20;
            this.logTxSendMessageCheckBox.Text = "TX3 - logSendMessage";
            this.logTxSendMessageCheckBox.UseVisualStyleBackColor = true;
            this.logTxSendMessageCheckBox.CheckedChanged += new System.EventHandler(this.logTxSendMessageCheckBox_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(2, 423);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(25, 13);
            this.label5.TabIndex = 21;
            this.label5.Text = "RX:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(332, 53);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(119, 13);
            this.label6.TabIndex = 22;
            this.label6.Text = "recSeqNosListMaxSize:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(2, 572);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(24, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = "TX:";
            // 
            // recSeqNosListMaxSizeNumericUpDown
            // 
            this.recSeqNosListMaxSizeNumericUpDown.Location = new System.Drawing.Point(457, 51);
            this.recSeqNosListMaxSizeNumericUpDown.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.recSeqNosListMaxSizeNumericUpDown.Name = "recSeqNosListMaxSizeNumericUpDown";
            this.recSeqNosListMaxSizeNumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.recSeqNosListMaxSizeNumericUpDown.TabIndex = 24;
            this.recSeqNosListMaxSizeNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.recSeqNosListMaxSizeNumericUpDown.ValueChanged += new System.EventHandler(this.recSeqNosListMaxSizeNumericUpDown_ValueChanged);
            // 
            // logTxFetchAudioFramesCheckBox
            // 
            this.logTxFetchAudioFramesCheckBox.AutoSize = true;
            this.logTxFetchAudioFramesCheckBox.Location = new System.Drawing.Point(5, 588);
            this.logTxFetchAudioFramesCheckBox.Name = "logTxFetchAudioFramesCheckBox";
            this.logTxFetchAudioFramesCheckBox.Size = new System.Drawing.Size(169, 17);
            this.logTxFetchAudioFramesCheckBox.TabIndex = 25;
            this.logTxFetchAudioFramesCheckBox.Text = "TX1 - logTxFetchAudioFrames";
            this.logTxFetchAudioFramesCheckBox.UseVisualStyleBackColor = true;
            this.logTxFetchAudioFramesCheckBox.CheckedChanged += new System.EventHandler(this.logTxFetchAudioFramesCheckBox_CheckedChanged);
            // 
            // fetchAudioTimerIntervalNumericUpDown
            // 
            this.fetchAudioTimerIntervalNumericUpDown.Location = new System.Drawing.Point(139, 370);
            this.fetchAudioTimerIntervalNumericUpDown.Name = "fetchAudioTimerIntervalNumericUpDown";
            this.fetchAudioTimerIntervalNumericUpDown.Size = new System.Drawing.Size(40, 20);
            this.fetchAudioTimerIntervalNumericUpDown.TabIndex = 26;
            this.fetchAudioTimerIntervalNumericUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.fetchAudioTimerIntervalNumericUpDown.ValueChanged += new System.EventHandler(this.fetchAudioTimerIntervalNumericUpDown_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(5, 372);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(126, 13);
            this.label8.TabIndex = 27;
            this.label8.Text = "Fetch audio - Timer delay";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(185, 372);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(81, 13);
            this.label9.TabIndex = 27;
            this.label9.Text = "Timer resolution";
            // 
            // fetchAudioTimerResolutionNumericUpDown
            // 
            this.fetchAudioTimerResolutionNumericUpDown.Location = new System.Drawing.Point(270, 370);
            this.fetchAudioTimerResolutionNumericUpDown.Name = "fetchAudioTimerResolutionNumericUpDown";
            this.fetchAudioTimerResolutionNumericUpDown.Size = new System.Drawing.Size(40, 20);
            this.fetchAudioTimerResolutionNumericUpDown.TabIndex = 26;
            this.fetchAudioTimerResolutionNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.fetchAudioTimerResolutionNumericUpDown.ValueChanged += new System.EventHandler(this.fetchAudioTimerResolutionNumericUpDown_ValueChanged);
            // 
            // fetchOneAudioFramePerIntervalCheckBox
            // 
            this.fetchOneAudioFramePerIntervalCheckBox.AutoSize = true;
            this.fetchOneAudioFramePerIntervalCheckBox.Checked = true;
            this.fetchOneAudioFramePerIntervalCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.fetchOneAudioFramePerIntervalCheckBox.Location = new System.Drawing.Point(5, 390);
            this.fetchOneAudioFramePerIntervalCheckBox.Name = "fetchOneAudioFramePerIntervalCheckBox";
            this.fetchOneAudioFramePerIntervalCheckBox.Size = new System.Drawing.Size(218, 17);
            this.fetchOneAudioFramePerIntervalCheckBox.TabIndex = 28;
            this.fetchOneAudioFramePerIntervalCheckBox.Text = "Fetch only one audio frame each interval";
            this.fetchOneAudioFramePerIntervalCheckBox.UseVisualStyleBackColor = true;
            this.fetchOneAudioFramePerIntervalCheckBox.CheckedChanged += new System.EventHandler(this.fetchOneAudioFramePerIntervalCheckBox_CheckedChanged);
            // 
            // useFetchAudioTimerCheckBox
            // 
            this.useFetchAudioTimerCheckBox.AutoSize = true;
            this.useFetchAudioTimerCheckBox.Checked = true;
            this.useFetchAudioTimerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.useFetchAudioTimerCheckBox.Location = new System.Drawing.Point(5, 353);
            this.useFetchAudioTimerCheckBox.Name = "useFetchAudioTimerCheckBox";
            this.useFetchAudioTimerCheckBox.Size = new System.Drawing.Size(346, 17);
            this.useFetchAudioTimerCheckBox.TabIndex = 29;
            this.useFetchAudioTimerCheckBox.Text = "Use fetch audio timer (use sleep if false) - Requires new SPEAK (F5)";
            this.useFetchAudioTimerCheckBox.UseVisualStyleBackColor = true;
            this.useFetchAudioTimerCheckBox.CheckedChanged += new System.EventHandler(this.useFetchAudioTimerCheckBox_CheckedChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(2, 337);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(24, 13);
            this.label10.TabIndex = 21;
            this.label10.Text = "TX:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(2, 9);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(78, 13);
            this.label11.TabIndex = 21;
            this.label11.Text = "RX JitterBuffer:";
            // 
            // logRxWriteDataToPlayBufferWithFrameCheckBox
            // 
            this.logRxWriteDataToPlayBufferWithFrameCheckBox.AutoSize = true;
            this.logRxWriteDataToPlayBufferWithFrameCheckBox.Location = new System.Drawing.Point(5, 524);
            this.logRxWriteDataToPlayBufferWithFrameCheckBox.Name = "logRxWriteDataToPlayBufferWithFrameCheckBox";
            this.logRxWriteDataToPlayBufferWithFrameCheckBox.Size = new System.Drawing.Size(183, 17);
            this.logRxWriteDataToPlayBufferWithFrameCheckBox.TabIndex = 30;
            this.logRxWriteDataToPlayBufferWithFrameCheckBox.Text = "RX - log PCM and SPEEX frames";
            this.logRxWriteDataToPlayBufferWithFrameCheckBox.UseVisualStyleBackColor = true;
            this.logRxWriteDataToPlayBufferWithFrameCheckBox.CheckedChanged += new System.EventHandler(this.logRxWriteDataToPlayBufferWithFrameCheckBox_CheckedChanged);
            // 
            // logTxFetchAudioFramesWithFrameCheckBox
            // 
            this.logTxFetchAudioFramesWithFrameCheckBox.AutoSize = true;
            this.logTxFetchAudioFramesWithFrameCheckBox.Location = new System.Drawing.Point(5, 673);
            this.logTxFetchAudioFramesWithFrameCheckBox.Name = "logTxFetchAudioFramesWithFrameCheckBox";
            this.logTxFetchAudioFramesWithFrameCheckBox.Size = new System.Drawing.Size(182, 17);
            this.logTxFetchAudioFramesWithFrameCheckBox.TabIndex = 31;
            this.logTxFetchAudioFramesWithFrameCheckBox.Text = "TX - log PCM and SPEEX frames";
            this.logTxFetchAudioFramesWithFrameCheckBox.UseVisualStyleBackColor = true;
            this.logTxFetchAudioFramesWithFrameCheckBox.CheckedChanged += new System.EventHandler(this.logTxFetchAudioFramesWithFrameCheckBox_CheckedChanged);
            // 
            // logStartRecordingCheckBox
            // 
            this.logStartRecordingCheckBox.AutoSize = true;
            this.logStartRecordingCheckBox.Location = new System.Drawing.Point(5, 656);
            this.logStartRecordingCheckBox.Name = "logStartRecordingCheckBox";
            this.logStartRecordingCheckBox.Size = new System.Drawing.Size(134, 17);
            this.logStartRecordingCheckBox.TabIndex = 32;
            this.logStartRecordingCheckBox.Text = "TX - logStartRecording";
            this.logStartRecordingCheckBox.UseVisualStyleBackColor = true;
            this.logStartRecordingCheckBox.CheckedChanged += new System.EventHandler(this.logStartRecordingCheckBox_CheckedChanged);
            // 
            // logPrefetchStartStopCheckBox
            // 
            this.logPrefetchStartStopCheckBox.AutoSize = true;
            this.logPrefetchStartStopCheckBox.Location = new System.Drawing.Point(231, 439);
            this.logPrefetchStartStopCheckBox.Name = "logPrefetchStartStopCheckBox";
            this.logPrefetchStartStopCheckBox.Size = new System.Drawing.Size(154, 17);
            this.logPrefetchStartStopCheckBox.TabIndex = 33;
            this.logPrefetchStartStopCheckBox.Text = "RX7 - logPrefetchStartStop";
            this.logPrefetchStartStopCheckBox.UseVisualStyleBackColor = true;
            this.logPrefetchStartStopCheckBox.CheckedChanged += new System.EventHandler(this.logPrefetchStartStopCheckBox_CheckedChanged);
            // 
            // logRxPlaySilenceCheckBox
            // 
            this.logRxPlaySilenceCheckBox.AutoSize = true;
            this.logRxPlaySilenceCheckBox.Location = new System.Drawing.Point(231, 456);
            this.logRxPlaySilenceCheckBox.Name = "logRxPlaySilenceCheckBox";
            this.logRxPlaySilenceCheckBox.Size = new System.Drawing.Size(187, 17);
            this.logRxPlaySilenceCheckBox.TabIndex = 34;
            this.logRxPlaySilenceCheckBox.Text = "RX7 - logRxPlaySilence/bufEmpty";
            this.logRxPlaySilenceCheckBox.UseVisualStyleBackColor = true;
            this.logRxPlaySilenceCheckBox.CheckedChanged += new System.EventHandler(this.logRxPlaySilenceCheckBox_CheckedChanged);
            // 
            // defaultRxLogsCheckBox
            // 
            this.defaultRxLogsCheckBox.AutoSize = true;
            this.defaultRxLogsCheckBox.Location = new System.Drawing.Point(144, 422);
            this.defaultRxLogsCheckBox.Name = "defaultRxLogsCheckBox";
            this.defaultRxLogsCheckBox.Size = new System.Drawing.Size(100, 17);
            this.defaultRxLogsCheckBox.TabIndex = 35;
            this.defaultRxLogsCheckBox.Text = "Default RX logs";
            this.defaultRxLogsCheckBox.UseVisualStyleBackColor = true;
            this.defaultRxLogsCheckBox.CheckedChanged += new System.EventHandler(this.defaultRxLogsCheckBox_CheckedChanged);
            // 
            // defaultTxLogsCheckBox
            // 
            this.defaultTxLogsCheckBox.AutoSize = true;
            this.defaultTxLogsCheckBox.Location = new System.Drawing.Point(144, 568);
            this.defaultTxLogsCheckBox.Name = "defaultTxLogsCheckBox";
            this.defaultTxLogsCheckBox.Size = new System.Drawing.Size(99, 17);
            this.defaultTxLogsCheckBox.TabIndex = 35;
            this.defaultTxLogsCheckBox.Text = "Default TX logs";
            this.defaultTxLogsCheckBox.UseVisualStyleBackColor = true;
            this.defaultTxLogsCheckBox.CheckedChanged += new System.EventHandler(this.defaultTxLogsCheckBox_CheckedChanged);
            // 
            // shrinkToPrefetchDelOldestCheckBox
            // 
            this.shrinkToPrefetchDelOldestCheckBox.AutoSize = true;
            this.shrinkToPrefetchDelOldestCheckBox.Location = new System.Drawing.Point(5, 200);
            this.shrinkToPrefetchDelOldestCheckBox.Name = "shrinkToPrefetchDelOldestCheckBox";
            this.shrinkToPrefetchDelOldestCheckBox.Size = new System.Drawing.Size(212, 17);
            this.shrinkToPrefetchDelOldestCheckBox.TabIndex = 36;
            this.shrinkToPrefetchDelOldestCheckBox.Text = "shrinkToPrefetch - DeleteOldest   every";
            this.shrinkToPrefetchDelOldestCheckBox.UseVisualStyleBackColor = true;
            this.shrinkToPrefetchDelOldestCheckBox.CheckedChanged += new System.EventHandler(this.shrinkToPrefetchDelOldestCheckBox_CheckedChanged);
            // 
            // shrinkToPrefetchDelOldestIntervalNumericUpDown
            // 
            this.shrinkToPrefetchDelOldestIntervalNumericUpDown.Location = new System.Drawing.Point(220, 199);
            this.shrinkToPrefetchDelOldestIntervalNumericUpDown.Name = "shrinkToPrefetchDelOldestIntervalNumericUpDown";
            this.shrinkToPrefetchDelOldestIntervalNumericUpDown.Size = new System.Drawing.Size(41, 20);
            this.shrinkToPrefetchDelOldestIntervalNumericUpDown.TabIndex = 37;
            this.shrinkToPrefetchDelOldestIntervalNumericUpDown.ValueChanged += new System.EventHandler(this.shrinkToPrefetchDelOldestIntervalNumericUpDown_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(266, 201);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(38, 13);
            this.label12.TabIndex = 38;
            this.label12.Text = "frames";
            // 
            // shrinkToPrefetchDelSilenceCheckBox
            // 
            this.shrinkToPrefetchDelSilenceCheckBox.AutoSize = true;
            this.shrinkToPrefetchDelSilenceCheckBox.Location = new System.Drawing.Point(5, 220);
            this.shrinkToPrefetchDelSilenceCheckBox.Name = "shrinkToPrefetchDelSilenceCheckBox";
            this.shrinkToPrefetchDelSilenceCheckBox.Size = new System.Drawing.Size(196, 17);
            this.shrinkToPrefetchDelSilenceCheckBox.TabIndex = 39;
            this.shrinkToPrefetchDelSilenceCheckBox.Text = "shrinkToPrefetch - DeleteOnSilence";
            this.shrinkToPrefetchDelSilenceCheckBox.UseVisualStyleBackColor = true;
            this.shrinkToPrefetchDelSilenceCheckBox.CheckedChanged += new System.EventHandler(this.shrinkToPrefetchDelSilenceCheckBox_CheckedChanged);
            // 
            // shrinkToPrefetchStartBorderNumericUpDown
            // 
            this.shrinkToPrefetchStartBorderNumericUpDown.Location = new System.Drawing.Point(250, 239);
            this.shrinkToPrefetchStartBorderNumericUpDown.Name = "shrinkToPrefetchStartBorderNumericUpDown";
            this.shrinkToPrefetchStartBorderNumericUpDown.Size = new System.Drawing.Size(42, 20);
            this.shrinkToPrefetchStartBorderNumericUpDown.TabIndex = 40;
            this.shrinkToPrefetchStartBorderNumericUpDown.ValueChanged += new System.EventHandler(this.shrinkToPrefetchStartBorderNumericUpDown_ValueChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(298, 241);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(85, 13);
            this.label14.TabIndex = 38;
            this.label14.Text = "% of max JB size";
            // 
            // pcmSilenceLevelNumericUpDown
            // 
            this.pcmSilenceLevelNumericUpDown.Location = new System.Drawing.Point(309, 219);
            this.pcmSilenceLevelNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.pcmSilenceLevelNumericUpDown.Name = "pcmSilenceLevelNumericUpDown";
            this.pcmSilenceLevelNumericUpDown.Size = new System.Drawing.Size(40, 20);
            this.pcmSilenceLevelNumericUpDown.TabIndex = 41;
            this.pcmSilenceLevelNumericUpDown.ValueChanged += new System.EventHandler(this.pcmSilenceLevelNumericUpDown_ValueChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(213, 221);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(91, 13);
            this.label16.TabIndex = 38;
            this.label16.Text = "PCM silence level";
            // 
            // calcAvgPcmSampleValueCheckBox
            // 
            this.calcAvgPcmSampleValueCheckBox.AutoSize = true;
            this.calcAvgPcmSampleValueCheckBox.Location = new System.Drawing.Point(364, 220);
            this.calcAvgPcmSampleValueCheckBox.Name = "calcAvgPcmSampleValueCheckBox";
            this.calcAvgPcmSampleValueCheckBox.Size = new System.Drawing.Size(94, 17);
            this.calcAvgPcmSampleValueCheckBox.TabIndex = 42;
            this.calcAvgPcmSampleValueCheckBox.Text = "avg (else max)";
            this.calcAvgPcmSampleValueCheckBox.UseVisualStyleBackColor = true;
            this.calcAvgPcmSampleValueCheckBox.CheckedChanged += new System.EventHandler(this.calcAvgPcmSampleValueCheckBox_CheckedChanged);
            // 
            // reorderCompressedFramesCheckBox
            // 
            this.reorderCompressedFramesCheckBox.AutoSize = true;
            this.reorderCompressedFramesCheckBox.Checked = true;
            this.reorderCompressedFramesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.reorderCompressedFramesCheckBox.Location = new System.Drawing.Point(5, 52);
            this.reorderCompressedFramesCheckBox.Name = "reorderCompressedFramesCheckBox";
            this.reorderCompressedFramesCheckBox.Size = new System.Drawing.Size(151, 17);
            this.reorderCompressedFramesCheckBox.TabIndex = 43;
            this.reorderCompressedFramesCheckBox.Text = "reorderCompressedFrames";
            this.reorderCompressedFramesCheckBox.UseVisualStyleBackColor = true;
            this.reorderCompressedFramesCheckBox.CheckedChanged += new System.EventHandler(this.reorderCompressedFramesCheckBox_CheckedChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(107, 241);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(137, 13);
            this.label15.TabIndex = 45;
            this.label15.Text = "shrinkToPrefetch starting at";
            // 
            // maxDynJbPrefetchSizeNumericUpDown
            // 
            this.maxDynJbPrefetchSizeNumericUpDown.Location = new System.Drawing.Point(250, 142);
            this.maxDynJbPrefetchSizeNumericUpDown.Name = "maxDynJbPrefetchSizeNumericUpDown";
            this.maxDynJbPrefetchSizeNumericUpDown.Size = new System.Drawing.Size(50, 20);
            this.maxDynJbPrefetchSizeNumericUpDown.TabIndex = 46;
            this.maxDynJbPrefetchSizeNumericUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.maxDynJbPrefetchSizeNumericUpDown.ValueChanged += new System.EventHandler(this.maxDynJbPrefetchSizeNumericUpDown_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(125, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(119, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "maxDynJbPrefetchSize:";
            // 
            // wavTxFromFileCheckBox
            // 
            this.wavTxFromFileCheckBox.AutoSize = true;
            this.wavTxFromFileCheckBox.Location = new System.Drawing.Point(338, 588);
            this.wavTxFromFileCheckBox.Name = "wavTxFromFileCheckBox";
            this.wavTxFromFileCheckBox.Size = new System.Drawing.Size(97, 17);
            this.wavTxFromFileCheckBox.TabIndex = 47;
            this.wavTxFromFileCheckBox.Text = "wavTxFromFile";
            this.wavTxFromFileCheckBox.UseVisualStyleBackColor = true;
            this.wavTxFromFileCheckBox.CheckedChanged += new System.EventHandler(this.wavTxFromFileCheckBox_CheckedChanged);
            // 
            // wavRxRecordCheckBox
            // 
            this.wavRxRecordCheckBox.AutoSize = true;
            this.wavRxRecordCheckBox.Location = new System.Drawing.Point(338, 612);
            this.wavRxRecordCheckBox.Name = "wavRxRecordCheckBox";
            this.wavRxRecordCheckBox.Size = new System.Drawing.Size(94, 17);
            this.wavRxRecordCheckBox.TabIndex = 47;
            this.wavRxRecordCheckBox.Text = "wavRxRecord";
            this.wavRxRecordCheckBox.UseVisualStyleBackColor = true;
            this.wavRxRecordCheckBox.CheckedChanged += new System.EventHandler(this.wavRxRecordCheckBox_CheckedChanged);
            // 
            // wavSaveRxRecToFileButton
            // 
            this.wavSaveRxRecToFileButton.Location = new System.Drawing.Point(338, 635);
            this.wavSaveRxRecToFileButton.Name = "wavSaveRxRecToFileButton";
            this.wavSaveRxRecToFileButton.Size = new System.Drawing.Size(123, 23);
            this.wavSaveRxRecToFileButton.TabIndex = 48;
            this.wavSaveRxRecToFileButton.Text = "wavSaveRxRecToFile";
            this.wavSaveRxRecToFileButton.UseVisualStyleBackColor = true;
            this.wavSaveRxRecToFileButton.Click += new System.EventHandler(this.wavSaveRxRecToFileButton_Click);
            // 
            // dynPrefetchUpIntNumericUpDown
            // 
            this.dynPrefetchUpIntNumericUpDown.Location = new System.Drawing.Point(250, 162);
            this.dynPrefetchUpIntNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.dynPrefetchUpIntNumericUpDown.Name = "dynPrefetchUpIntNumericUpDown";
            this.dynPrefetchUpIntNumericUpDown.Size = new System.Drawing.Size(50, 20);
            this.dynPrefetchUpIntNumericUpDown.TabIndex = 49;
            this.dynPrefetchUpIntNumericUpDown.ValueChanged += new System.EventHandler(this.dynPrefetchUpIntNumericUpDown_ValueChanged);
            // 
            // dynPrefetchDownIntNumericUpDown
            // 
            this.dynPrefetchDownIntNumericUpDown.Location = new System.Drawing.Point(457, 162);
            this.dynPrefetchDownIntNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.dynPrefetchDownIntNumericUpDown.Name = "dynPrefetchDownIntNumericUpDown";
            this.dynPrefetchDownIntNumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.dynPrefetchDownIntNumericUpDown.TabIndex = 49;
            this.dynPrefetchDownIntNumericUpDown.ValueChanged += new System.EventHandler(this.dynPrefetchDownIntNumericUpDown_ValueChanged);
            // 
            // dynPrefetchUpNosNumericUpDown
            // 
            this.dynPrefetchUpNosNumericUpDown.Location = new System.Drawing.Point(457, 142);
            this.dynPrefetchUpNosNumericUpDown.Name = "dynPrefetchUpNosNumericUpDown";
            this.dynPrefetchUpNosNumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.dynPrefetchUpNosNumericUpDown.TabIndex = 49;
            this.dynPrefetchUpNosNumericUpDown.ValueChanged += new System.EventHandler(this.dynPrefetchUpNosNumericUpDown_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(333, 144);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "dynPrefetchUpCounter:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(118, 164);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(130, 13);
            this.label13.TabIndex = 9;
            this.label13.Text = "dynPrefetchUpDelay (ms):";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(306, 164);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(148, 13);
            this.label17.TabIndex = 9;
            this.label17.Text = "dynPrefetchDownDelay (sec):";
            // 
            // jbParamsFromSoundQualityCheckBox
            // 
            this.jbParamsFromSoundQualityCheckBox.AutoSize = true;
            this.jbParamsFromSoundQualityCheckBox.Location = new System.Drawing.Point(5, 29);
            this.jbParamsFromSoundQualityCheckBox.Name = "jbParamsFromSoundQualityCheckBox";
            this.jbParamsFromSoundQualityCheckBox.Size = new System.Drawing.Size(191, 17);
            this.jbParamsFromSoundQualityCheckBox.TabIndex = 50;
            this.jbParamsFromSoundQualityCheckBox.Text = "Use sound quality to set JB params";
            this.jbParamsFromSoundQualityCheckBox.UseVisualStyleBackColor = true;
            this.jbParamsFromSoundQualityCheckBox.CheckedChanged += new System.EventHandler(this.jbParamsFromSoundQualityCheckBox_CheckedChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(369, 109);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(82, 13);
            this.label18.TabIndex = 9;
            this.label18.Text = "calcJitterFactor:";
            // 
            // calcJitterFactorNumericUpDown
            // 
            this.calcJitterFactorNumericUpDown.Location = new System.Drawing.Point(457, 107);
            this.calcJitterFactorNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.calcJitterFactorNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.calcJitterFactorNumericUpDown.Name = "calcJitterFactorNumericUpDown";
            this.calcJitterFactorNumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.calcJitterFactorNumericUpDown.TabIndex = 49;
            this.calcJitterFactorNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.calcJitterFactorNumericUpDown.ValueChanged += new System.EventHandler(this.calcJitterFactorNumericUpDown_ValueChanged);
            // 
            // dynJbPrefetchFromJitterCheckBox
            // 
            this.dynJbPrefetchFromJitterCheckBox.AutoSize = true;
            this.dynJbPrefetchFromJitterCheckBox.Checked = true;
            this.dynJbPrefetchFromJitterCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.dynJbPrefetchFromJitterCheckBox.Location = new System.Drawing.Point(5, 108);
            this.dynJbPrefetchFromJitterCheckBox.Name = "dynJbPrefetchFromJitterCheckBox";
            this.dynJbPrefetchFromJitterCheckBox.Size = new System.Drawing.Size(139, 17);
            this.dynJbPrefetchFromJitterCheckBox.TabIndex = 2;
            this.dynJbPrefetchFromJitterCheckBox.Text = "dynJbPrefetchFromJitter";
            this.dynJbPrefetchFromJitterCheckBox.UseVisualStyleBackColor = true;
            this.dynJbPrefetchFromJitterCheckBox.CheckedChanged += new System.EventHandler(this.dynJbPrefetchFromJitterCheckBox_CheckedChanged);
            // 
            // dynJbPrefetchFromJitterUseLastCheckBox
            // 
            this.dynJbPrefetchFromJitterUseLastCheckBox.AutoSize = true;
            this.dynJbPrefetchFromJitterUseLastCheckBox.Checked = true;
            this.dynJbPrefetchFromJitterUseLastCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.dynJbPrefetchFromJitterUseLastCheckBox.Location = new System.Drawing.Point(162, 108);
            this.dynJbPrefetchFromJitterUseLastCheckBox.Name = "dynJbPrefetchFromJitterUseLastCheckBox";
            this.dynJbPrefetchFromJitterUseLastCheckBox.Size = new System.Drawing.Size(204, 17);
            this.dynJbPrefetchFromJitterUseLastCheckBox.TabIndex = 2;
            this.dynJbPrefetchFromJitterUseLastCheckBox.Text = "use last jitter value (else use avg jitter)";
            this.dynJbPrefetchFromJitterUseLastCheckBox.UseVisualStyleBackColor = true;
            this.dynJbPrefetchFromJitterUseLastCheckBox.CheckedChanged += new System.EventHandler(this.dynJbPrefetchFromJitterUseLastCheckBox_CheckedChanged);
            // 
            // shrinkDynPrefetchCheckBox
            // 
            this.shrinkDynPrefetchCheckBox.AutoSize = true;
            this.shrinkDynPrefetchCheckBox.Location = new System.Drawing.Point(5, 260);
            this.shrinkDynPrefetchCheckBox.Name = "shrinkDynPrefetchCheckBox";
            this.shrinkDynPrefetchCheckBox.Size = new System.Drawing.Size(182, 17);
            this.shrinkDynPrefetchCheckBox.TabIndex = 36;
            this.shrinkDynPrefetchCheckBox.Text = "shrinkToPrefetch for dynPrefetch";
            this.shrinkDynPrefetchCheckBox.UseVisualStyleBackColor = true;
            this.shrinkDynPrefetchCheckBox.CheckedChanged += new System.EventHandler(this.shrinkDynPrefetchCheckBox_CheckedChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(331, 261);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(123, 13);
            this.label19.TabIndex = 9;
            this.label19.Text = "calcAvgJbLengthFactor:";
            // 
            // avgJbLenFactorNumericUpDown
            // 
            this.avgJbLenFactorNumericUpDown.Location = new System.Drawing.Point(457, 259);
            this.avgJbLenFactorNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.avgJbLenFactorNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.avgJbLenFactorNumericUpDown.Name = "avgJbLenFactorNumericUpDown";
            this.avgJbLenFactorNumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.avgJbLenFactorNumericUpDown.TabIndex = 49;
            this.avgJbLenFactorNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.avgJbLenFactorNumericUpDown.ValueChanged += new System.EventHandler(this.avgJbLenFactorNumericUpDown_ValueChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(306, 284);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(148, 13);
            this.label20.TabIndex = 9;
            this.label20.Text = "calcAvgFramesPerSecFactor:";
            // 
            // calcAvgFramesPerSecFactorNumericUpDown
            // 
            this.calcAvgFramesPerSecFactorNumericUpDown.Location = new System.Drawing.Point(457, 282);
            this.calcAvgFramesPerSecFactorNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.calcAvgFramesPerSecFactorNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.calcAvgFramesPerSecFactorNumericUpDown.Name = "calcAvgFramesPerSecFactorNumericUpDown";
            this.calcAvgFramesPerSecFactorNumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.calcAvgFramesPerSecFactorNumericUpDown.TabIndex = 49;
            this.calcAvgFramesPerSecFactorNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.calcAvgFramesPerSecFactorNumericUpDown.ValueChanged += new System.EventHandler(this.calcAvgFramesPerSecFactorNumericUpDown_ValueChanged);
            // 
            // logJbContentCheckBox
            // 
            this.logJbContentCheckBox.AutoSize = true;
            this.logJbContentCheckBox.Location = new System.Drawing.Point(250, 422);
            this.logJbContentCheckBox.Name = "logJbContentCheckBox";
            this.logJbContentCheckBox.Size = new System.Drawing.Size(88, 17);
            this.logJbContentCheckBox.TabIndex = 51;
            this.logJbContentCheckBox.Text = "logJbContent";
            this.logJbContentCheckBox.UseVisualStyleBackColor = true;
            this.logJbContentCheckBox.CheckedChanged += new System.EventHandler(this.logJbContentCheckBox_CheckedChanged);
            // 
            // logRxStatisticsCheckBox
            // 
            this.logRxStatisticsCheckBox.AutoSize = true;
            this.logRxStatisticsCheckBox.Location = new System.Drawing.Point(4, 541);
            this.logRxStatisticsCheckBox.Name = "logRxStatisticsCheckBox";
            this.logRxStatisticsCheckBox.Size = new System.Drawing.Size(127, 17);
            this.logRxStatisticsCheckBox.TabIndex = 30;
            this.logRxStatisticsCheckBox.Text = "RX - log RX Statistics";
            this.logRxStatisticsCheckBox.UseVisualStyleBackColor = true;
            this.logRxStatisticsCheckBox.CheckedChanged += new System.EventHandler(this.logRxStatisticsCheckBox_CheckedChanged);
            // 
            // compensateLostFramesCheckBox
            // 
            this.compensateLostFramesCheckBox.AutoSize = true;
            this.compensateLostFramesCheckBox.Location = new System.Drawing.Point(5, 308);
            this.compensateLostFramesCheckBox.Name = "compensateLostFramesCheckBox";
            this.compensateLostFramesCheckBox.Size = new System.Drawing.Size(138, 17);
            this.compensateLostFramesCheckBox.TabIndex = 52;
            this.compensateLostFramesCheckBox.Text = "compensateLostFrames";
            this.compensateLostFramesCheckBox.UseVisualStyleBackColor = true;
            this.compensateLostFramesCheckBox.CheckedChanged += new System.EventHandler(this.compensateLostFramesCheckBox_CheckedChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(145, 308);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(78, 13);
            this.label21.TabIndex = 53;
            this.label21.Text = "by repeat up to";
            // 
            // compensateByRepeatNosNnumericUpDown
            // 
            this.compensateByRepeatNosNnumericUpDown.Location = new System.Drawing.Point(229, 307);
            this.compensateByRepeatNosNnumericUpDown.Name = "compensateByRepeatNosNnumericUpDown";
            this.compensateByRepeatNosNnumericUpDown.Size = new System.Drawing.Size(37, 20);
            this.compensateByRepeatNosNnumericUpDown.TabIndex = 54;
            this.compensateByRepeatNosNnumericUpDown.ValueChanged += new System.EventHandler(this.compensateByRepeatNosNnumericUpDown_ValueChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(272, 309);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(115, 13);
            this.label22.TabIndex = 53;
            this.label22.Text = "frames, then by silence";
            // 
            // logAudioRoutingCheckBox
            // 
            this.logAudioRoutingCheckBox.AutoSize = true;
            this.logAudioRoutingCheckBox.Location = new System.Drawing.Point(378, 380);
            this.logAudioRoutingCheckBox.Name = "logAudioRoutingCheckBox";
            this.logAudioRoutingCheckBox.Size = new System.Drawing.Size(104, 17);
            this.logAudioRoutingCheckBox.TabIndex = 55;
            this.logAudioRoutingCheckBox.Text = "logAudioRouting";
            this.logAudioRoutingCheckBox.UseVisualStyleBackColor = true;
            this.logAudioRoutingCheckBox.CheckedChanged += new System.EventHandler(this.logAudioRoutingcheckBox_CheckedChanged);
            // 
            // copyLastAudioRoutingCheckBox
            // 
            this.copyLastAudioRoutingCheckBox.AutoSize = true;
            this.copyLastAudioRoutingCheckBox.Location = new System.Drawing.Point(378, 357);
            this.copyLastAudioRoutingCheckBox.Name = "copyLastAudioRoutingCheckBox";
            this.copyLastAudioRoutingCheckBox.Size = new System.Drawing.Size(133, 17);
            this.copyLastAudioRoutingCheckBox.TabIndex = 56;
            this.copyLastAudioRoutingCheckBox.Text = "copyLastAudioRouting";
            this.copyLastAudioRoutingCheckBox.UseVisualStyleBackColor = true;
            this.copyLastAudioRoutingCheckBox.CheckedChanged += new System.EventHandler(this.copyLastAudioRoutingCheckBox_CheckedChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(375, 337);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(77, 13);
            this.label23.TabIndex = 57;
            this.label23.Text = "Audio Routing:";
            // 
            // EnableTraceLogCheckBox
            // 
            this.EnableTraceLogCheckBox.AutoSize = true;
            this.EnableTraceLogCheckBox.Location = new System.Drawing.Point(457, 680);
            this.EnableTraceLogCheckBox.Name = "EnableTraceLogCheckBox";
            this.EnableTraceLogCheckBox.Size = new System.Drawing.Size(127, 17);
            this.EnableTraceLogCheckBox.TabIndex = 58;
            this.EnableTraceLogCheckBox.Text = "Enable Trace logging";
            this.EnableTraceLogCheckBox.UseVisualStyleBackColor = true;
            this.EnableTraceLogCheckBox.CheckedChanged += new System.EventHandler(this.EnableTraceLogCheckBox_CheckedChanged);
            // 
            // ShowStatisticsButton
            // 
            this.ShowStatisticsButton.Location = new System.Drawing.Point(457, 753);
            this.ShowStatisticsButton.Name = "ShowStatisticsButton";
            this.ShowStatisticsButton.Size = new System.Drawing.Size(104, 23);
            this.ShowStatisticsButton.TabIndex = 59;
            this.ShowStatisticsButton.Text = "Show statistics";
            this.ShowStatisticsButton.UseVisualStyleBackColor = true;
            this.ShowStatisticsButton.Click += new System.EventHandler(this.ShowStatisticsButton_Click);
            // 
            // LogSignallingCheckBox
            // 
            this.LogSignallingCheckBox.AutoSize = true;
            this.LogSignallingCheckBox.Location = new System.Drawing.Point(457, 705);
            this.LogSignallingCheckBox.Name = "LogSignallingCheckBox";
            this.LogSignallingCheckBox.Size = new System.Drawing.Size(92, 17);
            this.LogSignallingCheckBox.TabIndex = 60;
            this.LogSignallingCheckBox.Text = "Log Signalling";
            this.LogSignallingCheckBox.UseVisualStyleBackColor = true;
            this.LogSignallingCheckBox.CheckedChanged += new System.EventHandler(this.LogSignallingCheckBox_CheckedChanged);
            // 
            // LogDelayMetricsBbutton
            // 
            this.LogDelayMetricsBbutton.Location = new System.Drawing.Point(457, 727);
            this.LogDelayMetricsBbutton.Name = "LogDelayMetricsBbutton";
            this.LogDelayMetricsBbutton.Size = new System.Drawing.Size(104, 23);
            this.LogDelayMetricsBbutton.TabIndex = 61;
            this.LogDelayMetricsBbutton.Text = "Log delay metrics";
            this.LogDelayMetricsBbutton.UseVisualStyleBackColor = true;
            this.LogDelayMetricsBbutton.Click += new System.EventHandler(this.LogDelayMetricsBbutton_Click);
            // 
            // DebugForm
            // 
            this.AcceptButton = this.debugFormCloseButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(581, 791);
            this.Controls.Add(this.LogDelayMetricsBbutton);
            this.Controls.Add(this.LogSignallingCheckBox);
            this.Controls.Add(this.ShowStatisticsButton);
            this.Controls.Add(this.EnableTraceLogCheckBox);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.copyLastAudioRoutingCheckBox);
            this.Controls.Add(this.logAudioRoutingCheckBox);
            this.Controls.Add(this.compensateByRepeatNosNnumericUpDown);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.compensateLostFramesCheckBox);
            this.Controls.Add(this.logJbContentCheckBox);
            this.Controls.Add(this.jbParamsFromSoundQualityCheckBox);
            this.Controls.Add(this.dynPrefetchUpNosNumericUpDown);
            this.Controls.Add(this.dynPrefetchDownIntNumericUpDown);
            this.Controls.Add(this.calcAvgFramesPerSecFactorNumericUpDown);
            this.Controls.Add(this.avgJbLenFactorNumericUpDown);
            this.Controls.Add(this.calcJitterFactorNumericUpDown);
            this.Controls.Add(this.dynPrefetchUpIntNumericUpDown);
            this.Controls.Add(this.wavSaveRxRecToFileButton);
            this.Controls.Add(this.wavRxRecordCheckBox);
            this.Controls.Add(this.wavTxFromFileCheckBox);
            this.Controls.Add(this.maxDynJbPrefetchSizeNumericUpDown);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.reorderCompressedFramesCheckBox);
            this.Controls.Add(this.calcAvgPcmSampleValueCheckBox);
            this.Controls.Add(this.pcmSilenceLevelNumericUpDown);
            this.Controls.Add(this.shrinkToPrefetchStartBorderNumericUpDown);
            this.Controls.Add(this.shrinkToPrefetchDelSilenceCheckBox);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.shrinkToPrefetchDelOldestIntervalNumericUpDown);
            this.Controls.Add(this.shrinkDynPrefetchCheckBox);
            this.Controls.Add(this.shrinkToPrefetchDelOldestCheckBox);
            this.Controls.Add(this.defaultTxLogsCheckBox);
            this.Controls.Add(this.defaultRxLogsCheckBox);
            this.Controls.Add(this.logRxPlaySilenceCheckBox);
            this.Controls.Add(this.logPrefetchStartStopCheckBox);
            this.Controls.Add(this.logStartRecordingCheckBox);
            this.Controls.Add(this.logTxFetchAudioFramesWithFrameCheckBox);
            this.Controls.Add(this.logRxStatisticsCheckBox);
            this.Controls.Add(this.logRxWriteDataToPlayBufferWithFrameCheckBox);
            this.Controls.Add(this.useFetchAudioTimerCheckBox);
            this.Controls.Add(this.fetchOneAudioFramePerIntervalCheckBox);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.fetchAudioTimerResolutionNumericUpDown);
            this.Controls.Add(this.fetchAudioTimerIntervalNumericUpDown);
            this.Controls.Add(this.logTxFetchAudioFramesCheckBox);
            this.Controls.Add(this.recSeqNosListMaxSizeNumericUpDown);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.logTxSendMessageCheckBox);
            this.Controls.Add(this.logTextButton);
            this.Controls.Add(this.allRxLogsCheckBox);
            this.Controls.Add(this.allTxLogsCheckBox);
            this.Controls.Add(this.jBufMaxSizeNumericUpDown);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.debugFormTestButton);
            this.Controls.Add(this.debugFormTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.jbPrefetchSizeNumericUpDown);
            this.Controls.Add(this.jbPrefetchCheckBox);
            this.Controls.Add(this.logRxWriteDataToPlayBufferCheckBox);
            this.Controls.Add(this.logRxGetDataFromBuffCheckBox);
            this.Controls.Add(this.logRxAddDataLockCheckBox);
            this.Controls.Add(this.logRxAddDataCheckBox);
            this.Controls.Add(this.logRxDynPrefetchJitterCheckBox);
            this.Controls.Add(this.logRxPlayChunkCheckBox);
            this.Controls.Add(this.logRxAddDataToBufCheckBox);
            this.Controls.Add(this.logRxOnWriteBufFramesCheckBox);
            this.Controls.Add(this.logRxProcessChatSpeexFramesCheckBox);
            this.Controls.Add(this.logTxSendRawSpeexFramesCheckBox);
            this.Controls.Add(this.logTxRecSoundSpeexFramesCheckBox);
            this.Controls.Add(this.dynJbPrefetchFromJitterUseLastCheckBox);
            this.Controls.Add(this.dynJbPrefetchFromJitterCheckBox);
            this.Controls.Add(this.dynJbPrefetchFromEmptyBufCheckBox);
            this.Controls.Add(this.debugFormCloseButton);
            this.Location = new System.Drawing.Point(1000, 50);
            this.Name = "DebugForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Debug";
            this.Activated += new System.EventHandler(this.DebugForm_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.jbPrefetchSizeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jBufMaxSizeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recSeqNosListMaxSizeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fetchAudioTimerIntervalNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fetchAudioTimerResolutionNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shrinkToPrefetchDelOldestIntervalNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shrinkToPrefetchStartBorderNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcmSilenceLevelNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDynJbPrefetchSizeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dynPrefetchUpIntNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dynPrefetchDownIntNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dynPrefetchUpNosNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcJitterFactorNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.avgJbLenFactorNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcAvgFramesPerSecFactorNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compensateByRepeatNosNnumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

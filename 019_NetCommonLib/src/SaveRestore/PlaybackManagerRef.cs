/*
 * Records selected client and server operations as timed event lines in an XML log file for later
 * playback. storeEvent filters each operation through isReplayableOperation and writes an event
 * line stamped with the current mTime, starting a fresh log if no file is open. startRecording,
 * stopRecording and resumeRecording create, close and reopen that file. Nothing is written until
 * setIsCapableOfRecording(true) has been called. A static one-slot semaphore, shared by all
 * instances, backs doLock, doUnlock and waitForUnlock.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.XPath;
using System.Collections;

namespace SaveRestore
{
	public partial class PlaybackManagerRef {

		public delegate void PlaybackEventReceiverDelegate(String aOperation, String aMessage);

		public enum PlaybackSource { RPC, MANIKIN };

		/// <summary>
		/// File name only; the constructor combines it with the temp path.
		/// </summary>
		public static String PLAYBACK_LOGNAME = "playback.xml";
		public static Boolean bUseDebug = false;
		public static Boolean bUseLocking = true;

		public String mFileName;
		private FileStream mFileStream = null;
		private StreamWriter mStreamWriter;

		private static PlaybackManagerRef sThis = null;
		private static System.Threading.Semaphore mLock = null;
		/// <summary>
		/// Set by doLock and cleared by doUnlock whether or not the wait or the release succeeded,
		/// so isLocked reflects those calls rather than the semaphore's count.
		/// </summary>
		private static Boolean mLocked = false;

		private ArrayList mEventHandlerList = new ArrayList();

		/// <summary>
		/// Creates the shared instance on the first call. The constructor is public, so other
		/// instances can exist, and they share the static semaphore.
		/// </summary>
		public static PlaybackManagerRef sGet()
		{
			if (sThis == null)
			{
				sThis = new PlaybackManagerRef();
			}

			return sThis;
		}

		/// <summary>
		/// Written into each event's time attribute; only setTime changes it.
		/// </summary>
		private int mTime = 0;

		private bool mIsPerformingPlayback = false;
		/// <summary>
		/// False by default, which makes startRecording, resumeRecording and storeEvent do nothing
		/// until setIsCapableOfRecording(true).
		/// </summary>
		private bool mIsCapableToRecord = false;

		/// <summary>
		/// While true, storeEvent drops events. stopRecording sets it, and startRecording and
		/// resumeRecording clear it.
		/// </summary>
		private bool mIsPausedRecording = false;

		public PlaybackManagerRef() {
			// The log lives under fixed subfolders of the user's temp directory, ending in
			// PLAYBACK_LOGNAME.
			mFileName = Path.Combine(Path.GetTempPath(), "SimSW\\127.0.0.1\\Server\\CurrentSession\\" + PLAYBACK_LOGNAME);

			// The semaphore is static, so only the first instance creates it. Its initial and
			// maximum count are both 1, which means one holder at a time.
			if(mLock == null)
			{
				mLock = new System.Threading.Semaphore(1,1);
			}
		}

		public void doLock()
		{
			mLocked = true;
			// Waits at most 10 seconds. The result is not checked, so the method also returns
			// after a timeout.
			mLock.WaitOne(10000, false);
		}

		public void doUnlock()
		{
			try
			{
				// Release throws SemaphoreFullException when the count is already at its maximum
				// of 1, for example when doUnlock is called twice. The handler only writes a debug
				// line, and mLocked is cleared either way.
				mLock.Release();
			}
			catch(Exception ex)
			{
				System.Diagnostics.Debug.WriteLine("SEMAPHORE RELEASED TOO MANY TIMES");
			}
			mLocked = false;
		}

		public Boolean isLocked()
		{
			return mLocked;
		}

		public void waitForUnlock()
		{
			// Waits up to one second for the slot and hands it straight back. This only delays the
			// caller until a doLock holder calls doUnlock or the wait ends.
			mLock.WaitOne(1000, false);
			mLock.Release();
		}

		public void resumeRecording()
		{
			if(mIsCapableToRecord)
			{
				if(mFileStream == null)
				{
					mFileStream = new FileStream(mFileName, FileMode.OpenOrCreate);
					// Steps back over the closing </log> that stopRecording wrote, so the next
					// event overwrites it and the file can be appended to. On a file shorter than
					// 6 bytes the target lies before the start, and FileStream rejects that with
					// an IOException.
					mFileStream.Seek(-6, SeekOrigin.End);
					mStreamWriter = new StreamWriter(mFileStream);
				}
				else
				{
					// A stream that is still open has not been closed by stopRecording, so it only
					// needs moving to its end.
					mFileStream.Seek(0, SeekOrigin.End);
				}
				mIsPausedRecording = false;
			}
		}

		/// <summary>
		/// Begins a new log, replacing an earlier one; stopRecording closes it with the 6-byte tail
		/// that resumeRecording steps back over.
		/// </summary>
		public void startRecording()
		{
			if(mIsCapableToRecord)
			{
				if(mStreamWriter != null)
				{
					// The previous writer and its stream are closed first, because FileMode.Create
					// on the same path would conflict with an open write handle; Create then
					// truncates the file.
					mStreamWriter.Close();
				}
				// Creates any missing folders in the chain and does nothing if they already exist.
				Directory.CreateDirectory(Path.GetDirectoryName(mFileName));
				mFileStream = new FileStream(mFileName, FileMode.Create);
				mStreamWriter = new StreamWriter(mFileStream);
				// Only the opening tag is written here; events follow one per line, and
				// stopRecording adds the closing tag.
				mStreamWriter.WriteLine("<log>");
				mStreamWriter.Flush();
				mIsPausedRecording = false;
			}
		}

		public void stopRecording()
		{
			if(mFileStream != null)
			{
				// No newline follows the tag, so the file ends in exactly those bytes.
				mStreamWriter.Write("</log>");
				mStreamWriter.Close();
				mStreamWriter = null;
				mFileStream = null;
				// Marking the recording as paused keeps storeEvent from calling startRecording,
				// which would truncate the finished log on the next event.
				mIsPausedRecording = true;
			}
		}

		public void storeEvent(PlaybackSource aSource, String aOperation, String aMessage) {

			// Calls isReplayableOperation on the shared instance rather than this; that method
			// reads no instance state, so the result is the same.
			if(mIsCapableToRecord && sGet().isReplayableOperation(aOperation, aMessage))
			{

				if(!mIsPausedRecording)
				{
					// Example: mTime 12, source RPC, operation Event-2-2 and message <x/> give
					// <event time='12' source='RPC' operation='Event-2-2'><x/></event>. The
					// message is inserted as is, so it must already be well-formed XML for the log
					// to parse.
					String lStringForFile = String.Format(
						"<event time='{0}' source='{1}' operation='{2}'>{3}</event>",
						mTime,
						aSource.ToString(),
						aOperation,
						aMessage);
					// If no file is open and recording is not paused, the first event starts a
					// fresh log, replacing any file at mFileName.
					if(mFileStream == null)
						startRecording();

					mStreamWriter.WriteLine(lStringForFile);
					// Each line is flushed so the file on disk is current after every event.
					mStreamWriter.Flush();
				}
			
			}

		}

		public void setTime(int s){
			mTime = s;
		}

		public int getTime(){
			return mTime;
		}

		public Boolean isPerformingPlayback() {
			return mIsPerformingPlayback;
		}

		public Boolean isReplayableOperation(String aOperation, String aData) {
			
			// An Event- operation is replayable only if it matches an entry exactly. For example,
			// Event-2-2 is recorded and Event-2-3 is not.
			if (aOperation.StartsWith("Event-")) {
				String[] lOperationsEventAllowed = {
					"Event-2-2","Event-2-24","Event-2-25",
					"Event-4-5","Event-4-6","Event-4-7",
					"Event-5-10",
					"Event-9-2-103", "Event-9-2-104", "Event-9-2-105", "Event-9-2-106",
					"Event-10-2",
					"Event-15-3",
					"Event-16-3","Event-16-22","Event-16-34",
					"Event-17-12",
					"Event-19-1","Event-19-6",
					"Event-20-3",
					"Event-21-5",
					"Event-131-1", "Event-131-2", "Event-131-3", "Event-131-4",
					"Event-131-5", "Event-131-6", "Event-131-12", "Event-131-13",
					"Event-131-14", "Event-131-15", "Event-131-16", "Event-131-17", "Event-131-18",
				};
	
				foreach(String lCurrent in lOperationsEventAllowed) {
					if (lCurrent.Equals(aOperation)) {
						return true;
					}
				}
				return false;
			}else if(
				aOperation == "SetException" ||
				aOperation == "RPC" ||
				aOperation == "AddSubscription" ||
				aOperation == "IsServerConnectionOk" ||
				aOperation == "AddParameterToSubscription" ||
				aOperation == "RemoveSubscription" ||
				aOperation == "GetParameterValue" ||
				aOperation == "GetNewLockId" ||
				aOperation == "GetServerAliveData" ||
				aOperation == "ResendJob" ||
				aOperation == "ResendParameterValue" ||
				aOperation == "easyGetInt" ||
				aOperation == "easyGetDouble" ||
				aOperation == "easyGetGString" ||
				aOperation == "easyGetBool" ||
				aOperation == "getProfileDefaultDouble" ||
				aOperation == "restartDebrief" ||
				aOperation == "startScenario" ||
				aOperation == "getMedia" ||
				aOperation == "getMediaDelayed" ||
				aOperation == "getPatients" ||
				aOperation == "getModelControlVariables" ||
				aOperation == "startPatient" ||
				aOperation == "getSimulationID" ||
				aOperation == "getDrugAdminInfo" ||
				aOperation == "getActiveInfusions" ||
				aOperation == "getActiveNebulizers" ||
				aOperation == "getActiveDermals" ||
				aOperation == "getProbableEvents" ||
				aOperation == "getEventInfos" ||
				aOperation == "getAllKnownEventInfos" ||
				aOperation == "getElapsedScenarioTime" ||
				aOperation == "getTrendLength" ||
				aOperation == "getTrendPlayedLength" ||
				aOperation == "isTrendRunning" ||
				aOperation == "getLabReport" ||
				aOperation == "getSavedSessionSummaryInfo" ||
				aOperation == "getRunningTrends" ||
				aOperation == "getRunningHandlers" ||
				aOperation == "getAuscultationPresets" ||
				aOperation == "getExecutionMode" ||
				aOperation == "isBleedingSession" ||
				aOperation == "registerClientInfo" ||
				aOperation == "removeClient" ||
				aOperation == "getRegisteredClientInfos" ||
				aOperation == "GetParameterListEntries" ||
				aOperation == "GetParameterListUpdates" ||
				aOperation == "GetCompressedParameterListUpdates" ||
				aOperation == "getEventsViewAsXML" ||
				aOperation == "getFilesInDirectory" ||
				aOperation == "syncECGDataStructs" ||
				aOperation == "GetUserDefinedVariables" ||
				aOperation == "GetUserDefinedVariableChoices" ||
				aOperation == "GetUserDefinedVariableValue" ||
				aOperation == "SetUserDefinedVariableSubscription" ||
				aOperation == "GetCompressedParameterListUpdates" ||
				aOperation == "GetParameterListUpdates" ||
				aOperation == "GetServerTime" ||
				aOperation == "BaseboardRead" ||
				aOperation == "BaseboardGetState" ||
				aOperation == "getMonitorLayoutNames" ||
				aOperation == "UpdateMDNSDiscovery"  ||
				aOperation == "GetBestIP" ||
				aOperation == "SetDebriefingSystem" || 
				aOperation == "SetDebriefingSystemVer2"
			)
			{
					// Operations named in this list are never recorded, whatever their data.
					return false;
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("SAPS_dialogMonitorPulseValue"))
			{
				// SetParameterValue is filtered by content: a message that contains any of these
				// names as a substring is not recorded. Every other SetParameterValue call, and
				// any operation not matched above, reaches the final else and is recorded.
				return false;
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("PMM HeartRate"))
			{
				return false;
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("PMM VentResp rate"))
			{
				return false;
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("SAPS_setAlarmStatusMess"))
			{
				return false;
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("returnCurveSpeed"))
			{
				return false;
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("Start Simulation"))
			{
				return false;
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("Pause Simulation"))
			{
				return false;
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("Started By IA"))
			{
				return false;
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("SAPS_masterLocalTime"))
			{
				return false;
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("Go to Debriefing"))
			{
				return false;	
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("SAPS_debriefClientId"))
			{
				return false;	
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("Zalrevel.Response.Ecg.PacingRate_bpm"))
			{
				return false;	
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("Zalrevel.Response.Ecg.Pulse_bpm"))
			{
				return false;	
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("Zalrevel.Response.PerfusionStop"))
			{
				return false;	
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("Zalrevel.Response.Respiration.awRR_BreathsPerMinute"))
			{
				return false;	
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("Zalrevel.Response.Scenario.Stop"))
			{
				return false;	
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("Zalrevel.Response.CTG.FHR.Rate"))
			{
				return false;	
			}
			else if(aOperation == "SetParameterValue" && aData.Contains("Zalrevel.Response.CTG.UA.Pressure"))
			{
				return false;	
			}
			else
				return true;
			
		}

		/// <summary>
		/// Stored only; isPerformingPlayback is the one reader shown.
		/// </summary>
		public void setIsPerformingPlayback(Boolean performing) {
			this.mIsPerformingPlayback = performing;
		}

		public void setIsCapableOfRecording(Boolean capable) {
			this.mIsCapableToRecord = capable;
		}
	}
}

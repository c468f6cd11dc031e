/*
 * Runs a polled, two-phase sync against the server. Start queues a single download of the device's
 * whitelist, and the caller then calls Tick repeatedly; Tick returns SyncInProgress until a phase
 * finishes. When the whitelist arrives, Tick parses and validates it through Whitelist and asks
 * the caller's callbacks about updates and missing files. It then saves the whitelist and hidden
 * data, raises OnWhitelistUpdated, and replaces the queue with an acknowledgement plus scenario
 * and material downloads. The syncQueue field and the isDownloadingWhitelist flag carry the state
 * between calls, and after Abort, Tick reports ConnectionFailed until Start runs again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Simbox.Client
{ 
    /// <summary>
    /// No locking is used; Start, Tick and Abort all read and replace the same instance fields.
    /// </summary>
    internal sealed class Sync
    {
        /// <summary>
        /// Signature used to pass per-file completion from the second-phase queue on to listeners
        /// of this class.
        /// </summary>
        public delegate void FileDownloaded(object sender, FileDownloadEventArg e);
        public delegate void WhitelistUpdated(object sender, WhitelistSyncArgs e);
        /// <summary>
        /// Raised at most once per sync, after the whitelist has been committed and before scenario
        /// downloads are queued, and only when a handler is attached.
        /// </summary>
        public event WhitelistUpdated OnWhitelistUpdated;
        /// <summary>
        /// Re-raised with this Sync as sender; the handler on the queue is attached only in
        /// StartDownloadScenarios, so the whitelist download itself is never forwarded.
        /// </summary>
        public event FileDownloaded OnFileDownloaded;
        /// <summary>
        /// Called by CheckForUpdates whenever newer revisions exist; Start stores it without a null
        /// check, so it must be set whenever updates can occur.
        /// </summary>
        SimboxManager.SyncUpdateCallback updateCallback;
        /// <summary>
        /// Optional; when null, missing files are downloaded without asking.
        /// </summary>
        SimboxManager.SyncUpdateCallback downloadCallback;
        /// <summary>
        /// Null means no sync is running; Tick and Abort both test this.
        /// </summary>
        private FileDownloaderQueue syncQueue = null;
        /// <summary>
        /// Selects which phase Tick is in: true from Start until the second-phase queue has been
        /// created.
        /// </summary>
        private bool isDownloadingWhitelist = false;
        /// <summary>
        /// Task count of the second phase, including the acknowledgement, used as the progress
        /// denominator.
        /// </summary>
        private int numberOfFilesDownloading = 0;

        /// <summary>
        /// The callbacks are stored first, so a restart uses the new ones. An existing queue is
        /// aborted before the new whitelist queue replaces it. The whitelist URL is the configured
        /// base with the device id appended.
        /// </summary>
        public void Start(SimboxManager.SyncUpdateCallback updateCallback, SimboxManager.SyncUpdateCallback downloadCallback = null)
        {
            this.updateCallback = updateCallback;
            this.downloadCallback = downloadCallback;
            if (syncQueue != null)
            {
                Abort();
            }
            isDownloadingWhitelist = true;
            List<FileDownloaderQueue.DownloadTaskQueue> queue = new List<FileDownloaderQueue.DownloadTaskQueue>();
            FileDownloaderQueue.DownloadTaskQueue whitelistTask = new FileDownloaderQueue.DownloadTaskQueue();
            whitelistTask.task.url = Config.WhiteListUrl + Config.Get(null).DeviceId();
            // The empty name is replaced by "Whitelist" in LogDownloadError while this phase is
            // active.
            whitelistTask.taskName = "";
            queue.Add(whitelistTask);
            syncQueue = new FileDownloaderQueue(queue);
        }
        /// <summary>
        /// One polling step. Outputs are reset first, so on every early return progress is 0,
        /// currentFile is empty and failedScenarios is an empty list; only the final call of the
        /// second phase fills failedScenarios.
        /// </summary>
        public Result Tick(out int progress, out string currentFile, out List<string> failedScenarios)
        {
            progress = 0;
            currentFile = "";
            failedScenarios = new List<string>();
            if (syncQueue == null)
            {
                Log.WriteLine("Sync.Tick() was called when no sync was in progress.");
                return Result.ConnectionFailed;
            }

            int progress0;
            string current;
            // A false return from GetProgress is treated as still running.
            bool notYetDone = !syncQueue.GetProgress(out progress0, out current);
        
            if (isDownloadingWhitelist)
            {
                // waiting for whitelist trying to download
                if (notYetDone)
                {
                    progress = 0;
                    currentFile = "";
                }
                else
                {
                    // result available
                    var result = syncQueue.GetResults();
                    // Exactly one result is expected, since the whitelist queue holds a single
                    // task.
                    if (result.Count != 1)
                    {
                        Log.WriteLine("No sync result was available after downloading the whitelist.");
                        Abort();
                        return Result.CorruptedData;
                    }
                    if (result[0].result == FileDownloader.Result.Succeeded)
                    {
                        Whitelist whitelist;
                        // Any non-Ok result from parsing or validation ends the sync with that
                        // same code.
                        Result r = ProcessWhitelist(result[0].content, out whitelist);
                        if (r != Result.Ok)
                        {
                            LogWhitelistError(r);
                            Abort();
                            return r;
                        }
                        // Starts with every scenario and patient case lacking a file on disk;
                        // CheckForUpdates may append outdated ones to this list.
                        List<Scenario> scenariosToDownload = whitelist.GetListOfScenariosMissingOnDisk();
                        if (!CheckForUpdates(whitelist, ref scenariosToDownload))
                        {
                            Abort();
                            return Result.Aborted;
                        }
                        // The download callback is skipped when nothing is missing or no callback
                        // was given.
                        if ((scenariosToDownload != null) && (scenariosToDownload.Count > 0) && (downloadCallback != null))
                        {
                            List<String> filenames = new List<string>();
                            foreach (Scenario scenario in scenariosToDownload)
                            {
                                filenames.Add(scenario.scenarioFilename);
                            }
                            if (downloadCallback(filenames) == SyncAnswer.Cancel)
                            {
                                Abort();
                                return Result.Aborted;
                            }
                        }
                        // Filled by CommitWhitelist and later placed first in the download queue.
                        FileDownloaderQueue.DownloadTaskQueue ackTask = new FileDownloaderQueue.DownloadTaskQueue();
                        // Saving happens before any scenario download, so the whitelist and hidden
                        // timestamp on disk are already updated even if later downloads fail.
                        r = CommitWhitelist(whitelist, ref ackTask);
                        if (r != Result.Ok)
                        {
                            LogWhitelistError(r);
                            Abort();
                            return r;
                        }
                        if (OnWhitelistUpdated != null)
                        {
                            // The event's lists are built only when a handler is attached.
                            WhitelistSyncArgs whitelistSyncArgs = UpdateScenarioLists(ref whitelist, ref scenariosToDownload);
                            OnWhitelistUpdated(this, whitelistSyncArgs);
                        }
                        // The flag is cleared after the new queue exists, so the next Tick
                        // measures progress of the scenario downloads.
                        StartDownloadScenarios(scenariosToDownload, ackTask);
                        isDownloadingWhitelist = false;
                    }
                    else
                    {
                        // Download failure: the status code and any response body are logged, the
                        // sync is aborted, and the body text decides the result.
                        LogDownloadError(result[0]);
                        if (result[0].ex != null)
                        {
                            Log.WriteException(result[0].ex);
                        }
                        string err = "Server returned (" + ((int)result[0].statusCode).ToString() + ") ";
                        if (result[0].content != null)
                        {
                            Encoding encoding = Encoding.UTF8;
                            err += encoding.GetString(result[0].content);
                        }
                        Log.WriteLine(err);
                        Abort();

                        // check from what type of server error we got
                        if ( result[0].statusCode == HttpStatusCode.BadRequest)
                        {
                            // Only a 400 response is inspected. err still holds the "Server
                            // returned (400) " prefix plus the body, and matching is
                            // case-insensitive, so a body containing "Unknown Device" gives
                            // UnknownDevice.
                            if (err.ToLower().Contains("unknown device"))
                            {
                                return Result.UnknownDevice;
                            }
                            if (err.ToLower().Contains("unsupported version"))
                            {
                                return Result.UnsupportedVersion;
                            }
                        }
                        // Every other failure, including other status codes, is reported as
                        // NoConnection.
                        return Result.NoConnection;
                    }
                }
            }
            else
            {
                if (notYetDone)
                {
                    // The +1 in numerator and denominator keeps progress above zero once downloads
                    // start. For example, with 3 queued tasks and GetProgress reporting 1,
                    // progress = 100 * 2 / 4 = 50.
                    progress = (int)(100.0 * (progress0 + 1.0) / (numberOfFilesDownloading + 1));
                    currentFile = current;
                }
                else
                {
                    // Second phase finished. Each failed task is reported by its task name, so the
                    // list can also hold "Acknowledgement" or a material filename, and the sync
                    // still ends with Ok.
                    progress = 100;
                    currentFile = "";
                    var result = syncQueue.GetResults();
                    foreach (FileDownloaderQueue.DownloadResult r in result)
                    {
                        if (r.result != FileDownloader.Result.Succeeded)
                        {
                            failedScenarios.Add(r.task.taskName);
                            LogDownloadError(r);
                        }
                    }
                    // Clearing the queue marks the sync as over; a further Tick logs and returns
                    // ConnectionFailed.
                    syncQueue = null;
                    return Result.Ok;
                }
            }
            // Reached while a phase is still running, and also right after the switch to the
            // second phase.
            return Result.SyncInProgress;
        }
        /// <summary>
        /// Builds the event data. Ordinary scenarios found on disk, followed by patient cases found
        /// on disk, form the downloaded list, and the pending downloads form the new list. A list
        /// stays null rather than empty when it has no entries.
        /// </summary>
        private WhitelistSyncArgs UpdateScenarioLists(ref Whitelist whitelist, ref List<Scenario> scenariosToDownload)
        {
            List<BasicScenarioInfo> downloadedScenarios = null;
            List<BasicScenarioInfo> newScenarios = null;

            List<Scenario> downloaded = whitelist.GetListOfScenariosFoundOnDiskAsScenarioList();
            if (downloaded.Count > 0)
            {
                downloadedScenarios = new List<BasicScenarioInfo>();
                foreach (var scenario in downloaded)
                {
                    downloadedScenarios.Add(ToBasicScenarioInfo(scenario, false));
                }
            }
            List<Scenario> cases = whitelist.GetListOfPatientCasesFoundOnDiskAsScenarioList();
            if (cases.Count > 0)
            {
                if (downloadedScenarios == null)
                {
                    downloadedScenarios = new List<BasicScenarioInfo>();
                }
                foreach (var scenario in cases)
                {
                    downloadedScenarios.Add(ToBasicScenarioInfo(scenario, true));
                }
            }
            if (scenariosToDownload.Count > 0)
            {
                newScenarios = new List<BasicScenarioInfo>();
                foreach (var scenario in scenariosToDownload)
                {
                    newScenarios.Add(ToBasicScenarioInfo(scenario, false));
                }          
            }
            return new WhitelistSyncArgs(downloadedScenarios, newScenarios);
        }

        /// <summary>
        /// Copies the shared fields, then fills name and file fields from either the patient case
        /// info or the scenario info. The display name joins name, guid and the zip's extension:
        /// name "Intro", guid "g1" and zip "a.zip" give "Intro.g1.zip", while a null zip name gives
        /// "Intro.g1".
        /// </summary>
        private BasicScenarioInfo ToBasicScenarioInfo(Scenario v, bool isPatientCase)
        {
            BasicScenarioInfo scenarioInfo = new BasicScenarioInfo();
            scenarioInfo.isPatientCase = isPatientCase;
            scenarioInfo.guid = v.guid;
            scenarioInfo.group = v.group;
            scenarioInfo.licenseId = v.licenseId;
            scenarioInfo.revision = v.revision;
            scenarioInfo.sku = v.sku;

            if (scenarioInfo.isPatientCase)
            {
                PatientCaseInfo i = v.GetPatientCaseInfo();
                scenarioInfo.patientcaseId = i.id;
                scenarioInfo.scenarioName = i.name + "." + i.guid + Path.GetExtension(v.scenarioZipname == null ? "" : v.scenarioZipname);
                scenarioInfo.scenarioZipName = v.scenarioZipname;
                scenarioInfo.scenarioFilenameOnDisk = i.scenarioFilenameOnDisk;
                scenarioInfo.practice = i.practice;
                scenarioInfo.expired = i.expired;
                scenarioInfo.expireInfo = i.expireInfo;
                // Patient cases never carry material.
                scenarioInfo.hasMaterial = false;
            }
            else
            {
                ScenarioInfo i = v.GetScenarioInfo();
                scenarioInfo.scenarioName = i.name + "." + i.guid + Path.GetExtension(v.scenarioZipname == null ? "" : v.scenarioZipname);
                scenarioInfo.scenarioZipName = v.scenarioZipname;
                scenarioInfo.scenarioFilenameOnDisk = i.scenarioFilenameOnDisk;
                // Built the same way from the material filename without its extension, the
                // scenario guid and the material zip's extension.
                scenarioInfo.materialName = (Path.GetFileNameWithoutExtension(v.materialFilename) + "." + v.guid + Path.GetExtension(v.materialZipname == null ? "" : v.materialZipname));
                scenarioInfo.materialZipName = v.materialZipname;
                // Depends only on the material zip name being non-empty.
                scenarioInfo.hasMaterial = !String.IsNullOrEmpty(scenarioInfo.materialZipName);
                scenarioInfo.materialFilenameOnDisk = i.materialFilenameOnDisk;
                scenarioInfo.practice = i.practice;
                scenarioInfo.expired = i.expired;
                scenarioInfo.expireInfo = i.expireInfo;
            }
            return scenarioInfo;
        }
        /// <summary>
        /// Does nothing when idle. Otherwise it aborts the queue and clears it, so later Ticks
        /// return ConnectionFailed. isDownloadingWhitelist is left as it is; Start resets it.
        /// </summary>
        public void Abort()
        {
            if (syncQueue == null)
            {
                return;
            }
            syncQueue.Abort();
            syncQueue = null;
        }
        /// <summary>
        /// Runs in a fixed order: parse, validate device id and timestamps, locate files, then read
        /// header revisions, which FindScenariosToUpdate compares against. Known Return exceptions
        /// map to the matching Result. Anything else, such as a non-numeric timestamp in the XML,
        /// gives Unknown.
        /// </summary>
        private Result ProcessWhitelist(byte[] content, out Whitelist whitelist)
        {
            whitelist = null;
            try
            {
                whitelist = new Whitelist();
                whitelist.LoadFromStream(new MemoryStream(content));
                whitelist.ValidateNewWhitelist(); // check device id and times
                whitelist.FindFilesOnDisk();
                whitelist.LoadScenarioHeaderInfo();
            }
            catch (Return.WhitelistNotFound)
            {
                return Result.WhiteListNotFound;
            }
            catch (Return.CorruptedData)
            {
                return Result.CorruptedData;
            }
            catch (Return.DeviceIDError)
            {
                return Result.DeviceIDError;
            }
            catch (Return.ValidationError)
            {
                return Result.ValidationError;
            }
            catch(Return.ExpiredError)
            {
                return Result.ExpiredError;
            }
            catch (Return.ClockError)
            {
                return Result.ClockError;
            }
            catch
            {
                return Result.Unknown;
            }
            return Result.Ok;
        }
        /// <summary>
        /// Returns false only when the user cancels. Only scenarios already complete on disk with a
        /// newer whitelist revision are offered, by file name without folder. Ok appends them to
        /// the download list, while Skip or any other answer keeps the old files.
        /// </summary>
        private bool CheckForUpdates(Whitelist whitelist, ref List<Scenario> scenariosToDownload)
        {
            List<Scenario> scenariosToUpdate = whitelist.FindScenariosToUpdate();
            if (scenariosToUpdate.Count > 0)
            {
                List<string> filenames = new List<string>();
                foreach (Scenario scenario in scenariosToUpdate)
                {
                    filenames.Add(Path.GetFileName(scenario.scenarioFilename));
                }
                SyncAnswer answer = updateCallback(filenames);
                switch (answer)
                {
                    case SyncAnswer.Cancel:
                        return false;

                    case SyncAnswer.Ok:
                        foreach (Scenario scenario in scenariosToUpdate)
                        {
                            scenariosToDownload.Add(scenario);
                        }
                        break;

                    case SyncAnswer.Skip:
                        break;
                }
            }
            return true;
        }
        /// <summary>
        /// Order matters. The whitelist file is written first, then the acknowledgement is built
        /// from the same scenarios, then the hidden timestamp is saved, which ValidateNewWhitelist
        /// uses on the next sync to reject older whitelists. A failure stops the remaining steps.
        /// </summary>
        private Result CommitWhitelist(Whitelist whitelist, ref FileDownloaderQueue.DownloadTaskQueue ackTask)
        {
            try
            {
                whitelist.Save();
                whitelist.MakeAcknowledgement(ref ackTask);
                whitelist.SaveHiddenData();
            }
            catch (Return.AccessDenied)
            {
                return Result.AccessDenied;
            }
            catch (Return.NoConnection)
            {
                return Result.NoConnection;
            }
            catch
            {
                return Result.Unknown;
            }
            return Result.Ok;
        }
        /// <summary>
        /// Builds the second-phase queue: the acknowledgement first, then for each scenario its
        /// file and, when it names one, its material file. Local paths come from Config, built from
        /// the filename and guid.
        /// </summary>
        private void StartDownloadScenarios(List<Scenario> scenariosToDownload, FileDownloaderQueue.DownloadTaskQueue ackTask)
        {
            List<FileDownloaderQueue.DownloadTaskQueue> queue = new List<FileDownloaderQueue.DownloadTaskQueue>();
            queue.Add(ackTask);
            if (scenariosToDownload != null)
            {
                foreach (Scenario scenario in scenariosToDownload)
                {
                    string filename = Config.Get(null).CreateScenarioFilename(scenario.scenarioFilename, scenario.guid);
                    FileDownloaderQueue.DownloadTaskQueue scenarioTask = new FileDownloaderQueue.DownloadTaskQueue();
                    scenarioTask.task.url = scenario.scenarioUrl;
                    // The task name is the whitelist's filename, which is what Tick reports on
                    // failure.
                    scenarioTask.taskName = scenario.scenarioFilename;
                    scenarioTask.fileName = filename;
                    queue.Add(scenarioTask);
                    if (scenario.materialFilename != "")
                    {
                        string filename2 = Config.Get(null).CreateMaterialFilename(scenario.materialFilename, scenario.guid);
                        FileDownloaderQueue.DownloadTaskQueue materialTask = new FileDownloaderQueue.DownloadTaskQueue();
                        materialTask.task.url = scenario.materialUrl;
                        materialTask.taskName = scenario.materialFilename;
                        materialTask.fileName = filename2;
                        queue.Add(materialTask);
                    }
                }
            }
            // For example, two scenarios, one of them with material, give 1 + 2 + 1 = 4 tasks.
            numberOfFilesDownloading = queue.Count;
            syncQueue = new FileDownloaderQueue(queue);
            syncQueue.OnFileDownloaded += syncQueue_OnFileDownloaded;
        }

        void syncQueue_OnFileDownloaded(object sender, FileDownloadEventArg e)
        {
            if (OnFileDownloaded != null)
            {
                OnFileDownloaded(this, e);
            }
        }

        /// <summary>
        /// While the whitelist phase is active, the name logged is "Whitelist", since that task has
        /// an empty name.
        /// </summary>
        private void LogDownloadError(FileDownloaderQueue.DownloadResult result)
        {
            Log.WriteLine("DownloadResult.result returned: " + result.result);
            Log.WriteLine("DownloadResult.name: " + (isDownloadingWhitelist ? "Whitelist" : result.task.taskName));
            if (result.ex != null)
            {
                Log.WriteLine("DownloadResult.ex:");
                Log.WriteException(result.ex);
            }
        }
        private void LogWhitelistError(Result result)
        {
            Log.WriteLine("WhitelistError: " + result.ToString());
        }
    }
}

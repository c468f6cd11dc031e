/*
 * Writes a per-process diagnostic log to a text file under the temp folder and keeps that folder's
 * size in check. The constructor picks the application role from config flags, works out the log
 * folder and file name, prunes old logs, places a shortcut to the log folder in a base folder, and
 * writes a start entry. Callers hand entries to AddData, which queues them under a lock. A single
 * thread-pool worker at a time drains the queue through WriteData, WriteMessage and
 * EnsureWriteText. Every few messages, before a write, the size of this role's log files is
 * checked and the oldest file may be deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Configuration;
using System.Runtime.InteropServices;
using IWshRuntimeLibrary;
using System.Text;
using Microsoft.Win32;
using NetCommonLib;

namespace NetDataLib
{
    class ClientWarningWriter
    {
        /// <summary>
        /// Win32 call used by GetShortName; it returns 0 on failure, which makes GetShortName fall
        /// back to the long name.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "GetShortPathName")]
        private static extern int GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string pathName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder shortName, uint cbShortName);

        [DllImport("kernel32.dll", EntryPoint = "OutputDebugString")]
        private static extern void OutputDebugString(string lpOutputString);

        /// <summary>
        /// One queued entry: the entry itself plus the Stopwatch ticks elapsed since the log file
        /// was created.
        /// </summary>
        class WriteableData
        {
            public WriteableData(long timeStamp, ExceptionData data)
            {
                TimeStamp = timeStamp;
                Data = data;
            }

            public long TimeStamp;
            public ExceptionData Data;
        }
        private const string SIMSW_FOLDER_NAME = "Zalrevel Simulation";

        /// <summary>
        /// Counts down once per written entry; a size check runs when it reaches 0 or below. It
        /// starts at 0, so the first entry is always checked, and it is reset to 1000 only after a
        /// size check that led to DeleteOldestFile.
        /// </summary>
        private int messagesToSizeCheck;
        /// <summary>
        /// Stopwatch ticks taken in the constructor; AddData subtracts it from each entry's
        /// timestamp.
        /// </summary>
        private long logFileCreateTime;

        /// <summary>
        /// Pending entries; guarded by locking the queue itself, both in AddData and in Worker.
        /// </summary>
        Queue<WriteableData> theQueue = new Queue<WriteableData>();
        /// <summary>
        /// True while a worker is queued or draining; it makes AddData start at most one worker.
        /// </summary>
        bool workerRunning;
        string fileName = "";
        string pathName = "Logs";
        /// <summary>
        /// Limit in bytes on the total size of this role's log files, compared against
        /// GetDirectorySize.
        /// </summary>
        int maxSize = 10000000;
        int writeCount = 0; // Debug exception thrown from File.AppendAllText. Add some troubleshoot output to trace this for future errors...
        public string ApplicationDescription { get; private set; }
        /// <summary>
        /// Serializes file appends in EnsureWriteText.
        /// </summary>
        object writeLock = new object();
        public ClientWarningWriter()
        {
            string applicationDescription = "";
            string folderName = "";
            string instructorMonitorString = ConfigurationManager.AppSettings["enableInstructorMonitor"];
            string pupilMonitorString = ConfigurationManager.AppSettings["enablePupilMonitor"];
            string voiceConferenceString = ConfigurationManager.AppSettings["IsVoiceConferenceApplication"];
            string serverString = ConfigurationManager.AppSettings["IsServerApplication"];

            // TryParse sets maxSize to 0 on failure, so the default must be assigned again when
            // the setting is missing or not a number.
            if (!int.TryParse(ConfigurationManager.AppSettings["logMaxSize"], out maxSize))
            {
                maxSize = 10000000;
            }

            // The first flag equal to exactly "true" wins, in this order; for example, with both
            // the instructor and server flags set, the role is "IA" with folder "Client".
            if (instructorMonitorString == "true")
            {
                folderName = "Client";
                applicationDescription = "IA";
            }
            else if (pupilMonitorString == "true")
            {
                folderName = "Client";
                applicationDescription = "PM";
            }
            else if (voiceConferenceString == "true")
            {
                folderName = "Client";
                applicationDescription = "VC";
            }
            else if (serverString == "true")
            {
                folderName = "Server";
                applicationDescription = "SE";
            }
            else
            {
                folderName = "Client";
                applicationDescription = "Unknown";
            }

            ApplicationDescription = applicationDescription;

            // The result looks like <temp>\<product folder>\ClientLogs or ...\ServerLogs.
            pathName = Path.Combine(Path.GetTempPath(), SIMSW_FOLDER_NAME, folderName + "Logs");
            if (Path.DirectorySeparatorChar != '/')
                pathName = pathName.Replace("/", "");

            DateTime dt = DateTime.Now;
            // A name such as "IA_" plus date and time; its first six characters are the prefix
            // that GetDirectorySize and DeleteOldestFile use to find this role's files.
            fileName = applicationDescription + "_" + dt.ToString("yyyy-MM-dd_HHmmss");

            // Besides pruning, this call creates the log folder when it is missing, which must
            // happen before WriteInitialEntry appends, because File.AppendAllText does not create
            // folders.
            if (GetDirectorySize() > maxSize)
            {
                DeleteOldestFile();
            }

            string baseFolder = TryGetBaseFolder();

            string shortCutFolderPath = baseFolder + System.IO.Path.DirectorySeparatorChar + folderName;
            string shortcutPath = $"Click here to open {folderName} logs";

            string shortcutPath2 = shortCutFolderPath + Path.DirectorySeparatorChar + shortcutPath + ".lnk";

            // The shortcut's folder is created only when the shortcut file is absent;
            // UpdateFolderShortCut then creates or repoints it.
            if (!File.Exists(shortcutPath2))
            {
                System.IO.Directory.CreateDirectory(shortCutFolderPath);
            }


            UpdateFolderShortCut(shortcutPath2, pathName, shortcutPath);
            // Set before the first entry is written, so queued entries measure their elapsed time
            // from this moment.
            logFileCreateTime = Stopwatch.GetTimestamp();
            WriteInitialEntry();
        }

        public string GetFilePath()
        {
            return Path.Combine(pathName, fileName + ".txt");
        }
        
        /// <summary>
        /// Starts from a default folder under the user profile. It then reads the location of an
        /// XML settings file from the registry, falling back to a fixed file under the common
        /// application data folder. The text after the "Base" file-location marker is searched for
        /// the first &lt;Path&gt; element. Any failure, such as an unreadable file or a missing
        /// marker that makes Substring throw, keeps the default.
        /// </summary>
        public static string TryGetBaseFolder()
        {
            string docsFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string baseFolder = $"{docsFolder}{Path.DirectorySeparatorChar}{SIMSW_FOLDER_NAME}";
            try
            {
                string filePath = null;
                try
                {
                    filePath = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Zalrevel Medical\\SimSW", "FilePathSettings", null) as string;
                }
                catch
                {
                }

                if (filePath == null || !File.Exists(filePath))
                {
                    var commonDataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    var companyFolderName = "Zalrevel Medical";
                    var productFolderName = "SimSW";
                    var companyFolder = Path.Combine(commonDataFolder, companyFolderName);
                    var productFolder = Path.Combine(companyFolder, productFolderName);
                    filePath = Path.Combine(productFolder, "FileLocations.xml");
                }

                string content = File.ReadAllText(filePath);

                int baseIndex = content.IndexOf("<FileLocation>Base</FileLocation>");
                content = content.Substring(baseIndex);
                int pathNameIndex = content.IndexOf("<Path>") + "<Path>".Length;
                int pathEndIndex = content.IndexOf("</Path>");
                content = content.Substring(pathNameIndex, pathEndIndex - pathNameIndex);
                // A path written as "{MyDocuments}Sub" becomes the documents folder, a separator,
                // then "Sub"; braces holding a name that is not a SpecialFolder are kept as they
                // are.
                if (content.IndexOf('{') == 0)
                {
                    int endIndex = content.IndexOf('}');
                    if (Enum.TryParse(content.Substring(1, endIndex - 1), out Environment.SpecialFolder specialFolder))
                    {
                        content = $"{Environment.GetFolderPath(specialFolder)}{System.IO.Path.DirectorySeparatorChar}{content.Substring(endIndex + 1)}";
                    }
                }
                baseFolder = System.IO.Path.GetFullPath(content);
            }
            catch
            {
            }

            return baseFolder;
        }

        /// <summary>
        /// Both paths are first turned into short names. WshShell.CreateShortcut loads an existing
        /// .lnk or starts a new one. It is saved only when the file is new or its target contains
        /// "explorer", so a shortcut already pointing elsewhere is left alone. Failures inside the
        /// try are ignored.
        /// </summary>
        public void UpdateFolderShortCut(string source, string folder, string description)
        {
            source = GetShortName(source);
            folder = GetShortName(folder);

            IWshRuntimeLibrary.WshShellClass shell = new IWshRuntimeLibrary.WshShellClass();

            IWshRuntimeLibrary.IWshShortcut newSC = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(source);

            try
            {
                if (!File.Exists(source) || newSC.TargetPath.Contains("explorer"))
                {

                    newSC.TargetPath = folder;
                    newSC.Description = description;
                    newSC.Save();
                }
            }
            catch (Exception)
            {

            }
        }

        private string GetShortName(string longName)
        {
            // Short (8.3) names exist only on Windows; elsewhere the long name is used as it is.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return longName;
            // Only the directory part is shortened, since GetShortPathName fails for paths that do
            // not exist yet, such as a .lnk about to be created. The file name is then added back
            // unchanged.
            string shortPath = Path.GetDirectoryName(longName);
            StringBuilder lpszShortPath = new StringBuilder(300);
            long length = GetShortPathName(shortPath, lpszShortPath, 300u);
            if (length != 0L)
            {
                return Path.Combine(lpszShortPath.ToString(), Path.GetFileName(longName));
            }

            return longName;
        }

        /// <summary>
        /// The timestamp is taken before the lock, so time spent waiting for it is not counted.
        /// Only the caller that turns workerRunning from false to true queues a worker; later
        /// callers just enqueue.
        /// </summary>
        public void AddData(ExceptionData aData)
        {
            long ts = Stopwatch.GetTimestamp();
            bool startWorker = false;
            lock (theQueue)
            {
                theQueue.Enqueue(new WriteableData(ts - logFileCreateTime, aData));
                if (!workerRunning)
                {
                    workerRunning = true;
                    startWorker = true;
                }
            }

            if (startWorker)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(Worker));
            }
        }
        /// <summary>
        /// OutputDebugString is a kernel32 call and is used only on Windows NT; Trace output is
        /// written on every platform.
        /// </summary>
        public static void DebugOutput(string text)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                OutputDebugString(text);
            System.Diagnostics.Trace.WriteLine(text);
        }

        /// <summary>
        /// Tries up to 10 appends, holding writeLock only for each attempt. The sleep comes after
        /// every failed try, including the last: 2×10 ms plus 8×100 ms, 820 ms in all. After that
        /// it throws, so the exception reaches WriteMessage's caller.
        /// </summary>
        private void EnsureWriteText(String path, String text)
        {
            writeCount++;
            // A local copy keeps the number in the messages stable while other calls change
            // writeCount.
            int callCount = writeCount;
            bool wasExceptionThrown = false;


            for (int ii = 0; ii < 10; ii++)
            {
                lock (writeLock)
                {
                    try
                    {
                        File.AppendAllText(path, text);
                        if (wasExceptionThrown)
                        {
                            DebugOutput("ClientWarningWriter. Succeeded writing to file after error (Function call number=" + callCount + ")");
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        wasExceptionThrown = true;
                        DebugOutput("ClientWarningWriter. Could not write to file, trying again (Function call number=" + callCount + ") " + ex.Message);
                    }
                }
                Thread.Sleep(ii < 2 ? 10 : 100); // Wait 10ms the first two times and then 100
            }
            string errorString = "ClientWarningWriter. Failed writing to file (Function call number=" + callCount + ")";
            DebugOutput(errorString);
            throw new Exception(errorString); // Get a crash-log in this situation
        }
        /// <summary>
        /// Writes a multi-line header of process and machine details straight to the file,
        /// bypassing the queue. It relies on pathName, fileName and ApplicationDescription, which
        /// are already set.
        /// </summary>
        private void WriteInitialEntry()
        {
            List<string> lines = new List<string>();
            lines.Add("\nLog start time: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            lines.Add("Process ID: " + Process.GetCurrentProcess().Id);
            lines.Add("Microsoft.NET Version: " + Environment.Version);
            lines.Add("MachineName: " + HostNameInfo.GetActualComputerName());
            lines.Add("ProcessorCount: " + Environment.ProcessorCount);
            lines.Add("OSVersion: " + Environment.OSVersion);
            lines.Add("Is64BitOperatingSystem: " + Environment.Is64BitOperatingSystem);
            lines.Add("Is64BitProcess: " + Environment.Is64BitProcess);
            lines.Add("WorkingSet: " + Environment.WorkingSet);
            lines.Add("CommandLine: " + Environment.CommandLine);
            lines.Add("UserName: " + Environment.UserName);
            lines.Add("UserDomainName: " + Environment.UserDomainName);
            string start = String.Join(System.Environment.NewLine, lines.ToArray());
            WriteMessage("Start", DateTime.Now, ApplicationDescription, start, null);
        }
        /// <summary>
        /// Empty fields become "&lt;null&gt;" and the text gets one leading space. For example,
        /// type "Start", 09:05:03.042, source "IA", text "x" gives "[09:05:03.042 Start IA] x". A
        /// stack, when given, follows on its own lines.
        /// </summary>
        private void WriteMessage(string type, DateTime time, string source, string text, string stack)
        {
            
            if (String.IsNullOrEmpty(type))
            {
                type = "<null>";
            }

            if (String.IsNullOrEmpty(text))
            {
                text = "<null>";
            }

            if (String.IsNullOrEmpty(source))
            {
                source = "<null>";
            }

            if (!text.StartsWith(" "))
            {
                text = " " + text;
            }

            string textline = $"[{time.ToString("HH:mm:ss.fff")} {type} {(source)}]{text}";
            if (!String.IsNullOrEmpty(stack))
            {
                textline += System.Environment.NewLine + "Stack: " + System.Environment.NewLine + stack;
            }

            string newtext = textline + System.Environment.NewLine;


            string fullPath = Path.Combine(pathName, fileName + ".txt");

            this.EnsureWriteText(fullPath, newtext);
        }

        private void WriteData(WriteableData aData)
        {
            messagesToSizeCheck--;

            try
            {
                // Failures while measuring or deleting are swallowed, so the entry is still
                // written.
                if (messagesToSizeCheck <= 0 && GetDirectorySize() > maxSize)
                {
                    DeleteOldestFile();
                    messagesToSizeCheck = 1000;
                }
            }
            catch (Exception)
            {
            }

            string prio = ClientWarningManager.GetPrioString(aData.Data);
            DateTime time = aData.Data.mDateTime;
            string text = ClientWarningManager.GetWarningString(aData.Data);
            string source = ClientWarningManager.GetSourceString(aData.Data);
            string stack = null;
            // Stack traces are written only for BugHigh, BugMedium and Exception entries.
            switch (aData.Data.mPriority)
            {
                case ExceptionData.prio_enum.BugHigh:
                case ExceptionData.prio_enum.BugMedium:
                case ExceptionData.prio_enum.Exception:
                    stack = ClientWarningManager.GetStackString(aData.Data);
                    break;
            }


            WriteMessage(prio, time, source, text, stack);

        }
        /// <summary>
        /// Runs on a thread-pool thread. Each entry is dequeued under the lock but written outside
        /// it, so AddData is not blocked by file I/O.
        /// </summary>
        private void Worker(object stateInfo)
        {
            WriteableData data;
            bool isData = true;
            workerRunning = true;
            while (isData)
            {
                lock (theQueue)
                {
                    data = null;
                    if (theQueue.Count > 0)
                    {
                        data = theQueue.Dequeue();
                    }
                    else
                    {
                        workerRunning = false;
                    }
                    // isData is computed inside the lock after the dequeue. The loop stops once
                    // the queue is found empty, and workerRunning is cleared under the same lock.
                    isData = (data != null);
                }

                if (data != null)
                {
                    WriteData(data);
                }
            }
        }
        /// <summary>
        /// Sums the byte lengths of only the files matching the current file name's six-character
        /// prefix, and creates the log folder when it is missing.
        /// </summary>
        private long GetDirectorySize()
        {
            long directorySize = 0;

            DirectoryInfo directoryInfo = new DirectoryInfo(pathName);
            if (!directoryInfo.Exists)
            {
                directoryInfo = Directory.CreateDirectory(pathName);
            }

            // With a two-letter role, the prefix is the role, the underscore and the first three
            // digits of the year.
            FileInfo[] files = directoryInfo.GetFiles(fileName.Substring(0, 6) + "*");
            foreach (FileInfo file in files)
            {
                directorySize = directorySize + file.Length;
            }


            return directorySize;
        }

        /// <summary>
        /// Picks the matching file with the earliest CreationTime and deletes it. It does nothing
        /// when the folder is missing or when two or fewer matching files exist. An IOException
        /// from a file in use is ignored.
        /// </summary>
        private void DeleteOldestFile()
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(pathName);

            if (!directoryInfo.Exists)
            {
                return;
            }

            FileInfo oldestFileInfo = null;
            FileInfo[] files = directoryInfo.GetFiles(fileName.Substring(0, 6) + "*");
            if (files.Length <= 2)//Do not delete the of two newest files!
            {
                return;
            }
            foreach (FileInfo file in files)
            {
                if (oldestFileInfo == null)
                {
                    oldestFileInfo = file;
                }
                else
                {
                    if (file.CreationTime < oldestFileInfo.CreationTime)
                    {
                        oldestFileInfo = file;
                    }
                }

            }

            if (oldestFileInfo != null)
            {
                if (!oldestFileInfo.Name.Equals(fileName))
                {
                    try
                    {
                        oldestFileInfo.Delete();
                    }
                    catch (IOException)
                    {
                        //ignore exception that file is in use
                    }
                }
            }
        }
    }
}

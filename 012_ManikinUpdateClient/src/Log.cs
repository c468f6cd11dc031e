/*
 * Appends timestamped lines to a per-run text file in a Logs folder under the roaming
 * application-data directory, and mirrors each line to Trace. The first write creates the folder,
 * prunes old log files, fixes the file name from the start time and writes a header block. Every
 * write runs under one lock and opens, appends to and closes the file, so lines from several
 * threads never interleave. The Info, Warning and Error overloads format their arguments and
 * funnel into the same writer. Error also sets a flag that stays set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace ManikinUpdateClient
{
    public static class Log
    {
        /// <summary>
        /// Stays null until the first message that passes the level filter. It also serves as the
        /// flag that Initialize has run.
        /// </summary>
        static string path = null;

        private const string InstallationProgramName = "SimMan 3G Configuration Tool";
        private const string FileSearchPattern = "Log-*.txt";
        private const string TimeFormat = @"{0:yyyyMMdd-HHmmss}";
        private const string FileFormat = @"Log-{0:yyyyMMdd-HHmmss}.txt";
        private const string LogDirectoryName = @"Logs";
        /// <summary>
        /// Pruning keeps the newest 100 existing logs before the new file is named, so up to 101
        /// files can exist afterwards.
        /// </summary>
        private const int MaxCount = 100;

        /// <summary>
        /// Lower values are more severe. WriteRaw drops any message whose level is numerically
        /// above the configured level.
        /// </summary>
        enum LogLevel
        {
            Error,
            Warning,
            Info
        }

        /// <summary>
        /// Set to what you need to see in the output!
        /// </summary>
        static LogLevel level = LogLevel.Info;
        /// <summary>
        /// Started inside Initialize, so the millisecond prefix counts from the first logged
        /// message.
        /// </summary>
        static Stopwatch watch = new Stopwatch();
        static DateTime startTime;
        static object lockObject = new object();

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        static extern void OutputDebugString(string lpOutputString);

        static Log()
        {
        }

        public static string FilePath
        {
            get
            {
                return path;
            }
        }

        static bool Initialize()
        {
            // Initialize is only reached under lockObject, so exactly one caller sees path null
            // and gets true, which makes it write the header.
            if (path != null)
                //every other thread than the one intializing the log will come here sooner or later, so don't waste time
                return false;

            watch.Start();
            startTime = DateTime.Now;

            string directory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + System.IO.Path.DirectorySeparatorChar + InstallationProgramName + System.IO.Path.DirectorySeparatorChar + LogDirectoryName;
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            List< string> files = new List<string>(Directory.GetFiles(directory, FileSearchPattern));
            // The yyyyMMdd-HHmmss names sort lexically in time order, so the oldest files come
            // first. With 103 files, GetRange(0, 3) deletes the three oldest.
            files.Sort();
            if (files.Count > MaxCount)
            {
                foreach (string file in files.GetRange(0, files.Count - MaxCount))
                {
                    File.Delete(file);
                }
            }
            // The name carries the start time to the second. Two runs that start in the same
            // second share one file, and the second run appends to it.
            path = directory + System.IO.Path.DirectorySeparatorChar + string.Format(FileFormat, startTime);

            return true;
        }

        static void WriteRawLine(StreamWriter writer, LogLevel level, string message)
        {
            // A line reads like "[1523 Warning] text": stopwatch milliseconds, then the level
            // name, then the message.
            string text = string.Format("[{0} {1}] {2}", watch.ElapsedMilliseconds, level.ToString(), message);
            Trace.WriteLine(text);
            writer.WriteLine(text);
        }

        static void WriteRaw(LogLevel requestedLevel, string message)
        {
            // The filter runs before the lock, so suppressed messages cost no locking or file
            // access. With level at Info, everything passes.
            if (requestedLevel > level)
                return;

            lock (lockObject)
            {
                bool writeHeader = Initialize();
                // Append mode plus disposal on every call means no file handle is held between
                // messages and nothing stays buffered.
                using (StreamWriter writer = new StreamWriter(path, true))
                {
                    if (writeHeader)
                    {
                        WriteRawLine(writer, LogLevel.Info, "Log started");
                        WriteRawLine(writer, LogLevel.Info, "Date:" + string.Format(TimeFormat, startTime));
                        WriteRawLine(writer, LogLevel.Info, "File:" + path);
                        WriteRawLine(writer, LogLevel.Info, "Value enclosed in square brackets is milliseconds since program start and log level");
                    }
                    WriteRawLine(writer, requestedLevel, message);
                    writer.Flush();
                }
            }
        }

        static string GetExceptionText(Exception ex, string message)
        {
            return message + ": " + ex.ToString();
        }

        /// <summary>
        /// The single-string overloads skip string.Format, so literal braces in the message are
        /// written as they are.
        /// </summary>
        public static void Info(string format) { WriteRaw(LogLevel.Info, format); }
        /// <summary>
        /// Formatting happens before the level check, and a format string that does not match its
        /// arguments throws FormatException to the caller.
        /// </summary>
        public static void Info(string format, object arg0) { Info(string.Format(format, arg0)); }
        public static void Info(string format, object arg0, object arg1) { Info(string.Format(format, arg0, arg1)); }
        public static void Info(string format, object arg0, object arg1, object arg2) { Info(string.Format(format, arg0, arg1, arg2)); }
        public static void Info(string format, object arg0, object arg1, object arg2, object arg3) { Info(string.Format(format, arg0, arg1, arg2, arg3)); }
        public static void Info(string format, params object[] args) { Info(string.Format(format, args)); }
        public static void Info(Exception ex, string message) { Info(GetExceptionText(ex, message)); }

        public static void Warning(string format) { WriteRaw(LogLevel.Warning, format); }
        public static void Warning(string format, object arg0) { Warning(string.Format(format, arg0)); }
        public static void Warning(string format, object arg0, object arg1) { Warning(string.Format(format, arg0, arg1)); }
        public static void Warning(string format, object arg0, object arg1, object arg2) { Warning(string.Format(format, arg0, arg1, arg2)); }
        public static void Warning(string format, object arg0, object arg1, object arg2, object arg3) { Warning(string.Format(format, arg0, arg1, arg2, arg3)); }
        public static void Warning(string format, params object[] args) { Warning(string.Format(format, args)); }
        public static void Warning(Exception ex, string message) { Warning(GetExceptionText(ex, message)); }

        /// <summary>
        /// Set by every Error call and never cleared inside this class. Callers may read or reset
        /// it.
        /// </summary>
        public static bool IsError { get; set; }

        public static void Error(string format) {
            IsError = true;
            WriteRaw(LogLevel.Error, format);
        }

        public static void Error(string format, object arg0) { Error(string.Format(format, arg0)); }
        public static void Error(string format, object arg0, object arg1) { Error(string.Format(format, arg0, arg1)); }
        public static void Error(string format, object arg0, object arg1, object arg2) { Error(string.Format(format, arg0, arg1, arg2)); }
        public static void Error(string format, object arg0, object arg1, object arg2, object arg3) { Error(string.Format(format, arg0, arg1, arg2, arg3)); }
        public static void Error(string format, params object[] args) { Error(string.Format(format, args)); }
        /// <summary>
        /// The exception's full ToString text, including type, message and stack trace, follows the
        /// caller's message and a colon.
        /// </summary>
        public static void Error(Exception ex, string message) { Error(GetExceptionText(ex, message)); }
    }
}

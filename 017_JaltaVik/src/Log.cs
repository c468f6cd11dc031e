/*
 * Appends one line per message to a log file for the current run under the user's application-data
 * folder, and echoes each line to the debugger. The first write creates the folder, trims old
 * logs, names the file after the start time and writes a header; every write, the first included,
 * runs under one lock and reopens the file in append mode. Messages are filtered by level, errors
 * also raise the IsError flag, and a failed write is reported in a message box.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;

namespace JaltaVik
{
    public static class Log
    {
        /// <summary>
        /// Null until the first write; Initialize uses it as its done-once flag.
        /// </summary>
        private static string path = null;
        public static string FilePath
        {
            get { return path; }
        }

        private const string FileSearchPattern = "Log-*.txt";
        private const string TimeFormat = "{0:yyyyMMdd-HHmmss}";
        private const string FileFormat = "Log-{0:yyyyMMdd-HHmmss}.txt";
        private const string LogDirectoryName = "Logs";
        private const int MaxCount = 100;

        [DllImport("kernel32.dll")]
        static extern void OutputDebugString(string lpOutputString);

        private enum LogLevel
        {
            Error = 0,
            Warning = 1,
            Info = 2
        }

        /// <summary>
        /// Lower numbers are more severe; WriteRaw drops a message whose level number is above
        /// this, so at Info all three levels are written.
        /// </summary>
        private static LogLevel level = LogLevel.Info;
        private static Stopwatch watch = new Stopwatch();
        private static DateTime startTime;
        private static object lockObject = new object();
        private static bool isError = false;

        /// <summary>
        /// Returns true only on the call that sets path, which tells WriteRaw to write the header;
        /// it is called only inside WriteRaw's lock.
        /// </summary>
        static private bool Initialize()
        {
            if (path != null)
                return false;

            //write log start line
            watch.Start();
            // startTime also names the file, to the second, so two runs started in the same second
            // share one file and append to it.
            startTime = DateTime.Now;

            string logFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + "Zalrevel Network Configuration" + Path.DirectorySeparatorChar + LogDirectoryName;

            if (!Directory.Exists(logFolder))
                Directory.CreateDirectory(logFolder);

            //Delete files if to many
            List<string> files = new List<string>(Directory.GetFiles(logFolder, FileSearchPattern));
            // Names embed yyyyMMdd-HHmmss, so sorting puts the oldest first; with 103 files
            // GetRange(0, 3) deletes the three oldest. The new file does not exist yet, so up to
            // 101 may remain once this run writes.
            files.Sort();
            if (files.Count > MaxCount)
            {
                foreach (string file in files.GetRange(0, files.Count - MaxCount))
                {
                    File.Delete(file);
                }
            }

            //Generate a filename
            path = logFolder + Path.DirectorySeparatorChar + string.Format(FileFormat, startTime);

            return true;
        }

        static private void WriteRawLine(StreamWriter writer, LogLevel level, string message)
        {
            // A line looks like [1532 Warning] message, where 1532 is milliseconds since the
            // stopwatch started in Initialize on the first write.
            string text = string.Format("[{0} {1}] {2}", watch.ElapsedMilliseconds, level.ToString(), message);
            // OutputDebugString is a Windows API, so other platforms use Debug.WriteLine instead.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                OutputDebugString(text);
            else
                Debug.WriteLine(text);

            writer.WriteLine(text);
        }

        static private void WriteRaw(LogLevel requestedLevel, string message)
        {
            if (requestedLevel > level)
                return;

            try
            {
                lock (lockObject)
                {
                    bool justInitialized = Initialize();

                    // The file is opened and closed for each message, with append set so earlier
                    // lines are kept.
                    using (StreamWriter writer = new StreamWriter(path, true))
                    {
                        if (justInitialized)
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
            catch (Exception e)
            {
                // Any failure, including one in Initialize before path is set, ends up here
                // instead of reaching the caller.
                ShowError(string.Format("Failed to write to log at location '{0}' with exception: '{1}'", path, e.Message));
            }
        }

        // Kept apart so that WPF is loaded only when a dialog is shown.
        [MethodImpl(MethodImplOptions.NoInlining)]
        static private void ShowError(string text)
        {
            MessageBox.Show(text);
        }

        static private string GetExceptionText(Exception ex, string message)
        {
            // Appends the exception's ToString, which includes its type, message and stack trace,
            // after the caller's text.
            return message + ": " + ex.ToString();
        }

        public static void Info(string format)
        {
            WriteRaw(LogLevel.Info, format);
        }

        public static void Info(string format, object arg0)
        {
            // The Info overloads format first and funnel into Info(string), which hands the text
            // to WriteRaw unformatted, so braces in the final text are not read as placeholders
            // again.
            Info(string.Format(format, arg0));
        }

        public static void Info(string format, object arg0, object arg1)
        {
            Info(string.Format(format, arg0, arg1));
        }

        public static void Info(string format, object arg0, object arg1, object arg2)
        {
            Info(string.Format(format, arg0, arg1, arg2));
        }

        public static void Info(string format, object arg0, object arg1, object arg2, object arg3)
        {
            Info(string.Format(format, arg0, arg1, arg2, arg3));
        }

        public static void Info(string format, params object[] args)
        {
            Info(string.Format(format, args));
        }

        public static void Info(Exception ex, string message)
        {
            Info(GetExceptionText(ex, message));
        }

        public static void Warning(string format)
        {
            WriteRaw(LogLevel.Warning, format);
        }

        public static void Warning(string format, object arg0)
        {
            Warning(string.Format(format, arg0));
        }

        public static void Warning(string format, object arg0, object arg1)
        {
            Warning(string.Format(format, arg0, arg1));
        }

        public static void Warning(string format, object arg0, object arg1, object arg2)
        {
            Warning(string.Format(format, arg0, arg1, arg2));
        }
        
        public static void Warning(string format, object arg0, object arg1, object arg2, object arg3)
        {
            Warning(string.Format(format, arg0, arg1, arg2, arg3));
        }

        public static void Warning(string format, params object[] args)
        {
            Warning(string.Format(format, args));
        }

        public static void Warning(Exception ex, string message)
        {
            Warning(GetExceptionText(ex, message));
        }

        /// <summary>
        /// Is set if an error is logged
        /// </summary>
        public static bool IsError
        {
            get { return isError; }
            set { isError = value; }
        }

        public static void Error(string format)
        {
            // The flag is set before writing, so it is raised even if the log write then fails; it
            // stays set until a caller clears it.
            IsError = true;
            WriteRaw(LogLevel.Error, format);
        }

        public static void Error(string format, object arg0)
        {
            Error(string.Format(format, arg0));
        }

        public static void Error(string format, object arg0, object arg1)
        {
            Error(string.Format(format, arg0, arg1));
        }

        public static void Error(string format, object arg0, object arg1, object arg2)
        {
            Error(string.Format(format, arg0, arg1, arg2));
        }

        public static void Error(string format, object arg0, object arg1, object arg2, object arg3)
        {
            Error(string.Format(format, arg0, arg1, arg2, arg3));
        }

        public static void Error(string format, params object[] args)
        {
            Error(string.Format(format, args));
        }

        public static void Error(Exception ex, string message)
        {
            Error(GetExceptionText(ex, message));
        }
    }
}

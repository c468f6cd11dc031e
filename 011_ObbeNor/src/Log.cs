/*
 * Appends timestamped lines to one log file per run and echoes each line to the debugger output.
 * The first write creates the folder, prunes old files and fixes the file name. Every later write
 * reopens that file in append mode under a lock, so calls from several threads don't interleave.
 * Each line is prefixed with the milliseconds since the first write and the level; Error calls
 * also set a sticky IsError flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace ObbeNor
{
    /// <summary>
    /// Writes to a file in the user's AppData ObbeNor\Logs folder. One file per run is named from
    /// the start time, and only the newest 100 are kept.
    /// </summary>
    public static class Log
    {
        private const String FileSearchPattern = "Log-*.txt";
        private const String TimeFormat = "{0:yyyyMMdd-HHmmss}";
        /// <summary>
        /// The timestamp fields run from year down to second at fixed width, so sorting the file
        /// names as strings puts the oldest first, which is what the pruning relies on.
        /// </summary>
        private const String FileFormat = "Log-{0:yyyyMMdd-HHmmss}.txt";
        private const String LogDirectoryName = "Logs";

        /// <summary>
        /// Pruning runs before this run's file exists. With 103 files, the 3 oldest are deleted,
        /// leaving 100, and the new file makes 101.
        /// </summary>
        private const int MaxCount = 100;

        private enum LogLevel
        {
            Error,
            Warning,
            Info
        }

        [DllImport("kernel32.dll")]
        private static extern void OutputDebugString(string lpOutputString);

        private static String path = null;

        public static string FilePath
        {
            get
            {
                return path;
            }
        }

        /// <summary>
        /// WriteRaw drops any message whose level is above this one. With Error 0, Warning 1 and
        /// Info 2, the Info setting lets everything through, while Warning would drop only Info.
        /// </summary>
        private static LogLevel level = LogLevel.Info;
        private static Stopwatch watch = new Stopwatch();
        private static DateTime startTime;

        private static object lockObject = new object();
        private static bool isError = false;

        /// <summary>
        /// Returns true only on the call that sets path, which tells WriteRaw to write the header.
        /// path is assigned last, so if creating the folder or deleting files throws, it stays null
        /// and the next write tries again.
        /// </summary>
        private static bool Initialize()
        {
            if (path != null)
            {
                return false;
            }

            watch.Start();
            startTime = DateTime.Now;

            String folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + "ObbeNor" + Path.DirectorySeparatorChar + LogDirectoryName;

            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            List<String> list = new List<String>(Directory.GetFiles(folder, FileSearchPattern));
            list.Sort();

            if (list.Count > MaxCount)
            {
                foreach (String delete in list.GetRange(0, list.Count - MaxCount))
                {
                    File.Delete(delete);
                }
            }

            path = folder + Path.DirectorySeparatorChar + String.Format(FileFormat, startTime);

            return true;
        }


        private static void WriteRawLine(StreamWriter writer, LogLevel level, String message)
        {
            String output = String.Format("[{0} {1}] {2}", watch.ElapsedMilliseconds, level.ToString(), message);
            // On Windows NT the line goes to the debugger through OutputDebugString; elsewhere it
            // goes through Debugger.Log, with a newline added.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                OutputDebugString(output);
            else
                Debugger.Log(0, null, output + Environment.NewLine);
            writer.WriteLine(output);
        }

        /// <summary>
        /// Any failure inside, including a null path after a failed Initialize, shows a WinForms
        /// message box, and this happens again on every failed write. Exceptions are not passed on
        /// to the caller.
        /// </summary>
        private static void WriteRaw(LogLevel requestedLevel, String message)
        {
            if (requestedLevel > level)
            {
                return;
            }

            try
            {
                lock (lockObject)
                {
                    // Must run inside the lock, so that only one thread sees true and writes the
                    // header lines.
                    bool first  = Initialize();

                    using (StreamWriter writer = new StreamWriter(path, true))
                    {
                        if (first)
                        {
                            WriteRawLine(writer, LogLevel.Info, "Log started");
                            WriteRawLine(writer, LogLevel.Info, "Date:" + String.Format(TimeFormat, startTime));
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
                // This box blocks the thread that called Log until the user closes it.
                System.Windows.Forms.MessageBox.Show(String.Format("Failed to write to log at location '{0}' with exception: '{1}'", path, e.Message));
            }

        }

        /// <summary>
        /// Exception.ToString includes the type, the message and the stack trace, so exception
        /// entries span several lines.
        /// </summary>
        private static String GetExceptionText(Exception ex, String message)
        {
            return message + ": " + ex.ToString();
        }

        /// <summary>
        /// The string is logged as is and never formatted, so braces in it are safe here.
        /// </summary>
        public static void Info(String format)
        {
            WriteRaw(LogLevel.Info, format);
        }

        /// <summary>
        /// These overloads run String.Format before WriteRaw; a malformed format string throws
        /// FormatException in the caller, outside WriteRaw's catch.
        /// </summary>
        public static void Info(String format, Object arg0)
        {
            Info(String.Format(format, arg0));
        }

        public static void Info(String format, Object arg0, Object arg1)
        {
            Info(String.Format(format, arg0, arg1));
        }

        public static void Info(String format, Object arg0, Object arg1, Object arg2)
        {
            Info(String.Format(format, arg0, arg1, arg2));
        }

        public static void Info(String format, Object arg0, Object arg1, Object arg2, Object arg3)
        {
            Info(String.Format(format, arg0, arg1, arg2, arg3));
        }

        public static void Info(String format, params Object[] args)
        {
            Info(String.Format(format, args));
        }

        public static void Info(Exception ex, String message)
        {
            Info(GetExceptionText(ex, message));
        }


        public static void Warning(String format)
        {
            WriteRaw(LogLevel.Warning, format);
        }

        public static void Warning(String format, Object arg0)
        {
            Warning(String.Format(format, arg0));
        }

        public static void Warning(String format, Object arg0, Object arg1)
        {
            Warning(String.Format(format, arg0, arg1));
        }

        public static void Warning(String format, Object arg0, Object arg1, Object arg2)
        {
            Warning(String.Format(format, arg0, arg1, arg2));
        }

        public static void Warning(String format, Object arg0, Object arg1, Object arg2, Object arg3)
        {
            Warning(String.Format(format, arg0, arg1, arg2, arg3));
        }

        public static void Warning(String format, params Object[] args)
        {
            Warning(String.Format(format, args));
        }

        public static void Warning(Exception ex, String message)
        {
            Warning(GetExceptionText(ex, message));
        }

        /// <summary>
        /// Set by every Error call and never cleared by this class; callers can read it or reset
        /// it.
        /// </summary>
        public static bool IsError
        {
            get { return isError; }
            set { isError = value; }
        }

        /// <summary>
        /// The flag is set before the level check, though Error, being the lowest level, always
        /// passes that check.
        /// </summary>
        public static void Error(String format)
        {
            IsError = true;

            WriteRaw(LogLevel.Error, format);
        }

        public static void Error(String format, Object arg0)
        {
            Error(String.Format(format, arg0));
        }

        public static void Error(String format, Object arg0, Object arg1)
        {
            Error(String.Format(format, arg0, arg1));
        }

        public static void Error(String format, Object arg0, Object arg1, Object arg2)
        {
            Error(String.Format(format, arg0, arg1, arg2));
        }

        public static void Error(String format, Object arg0, Object arg1, Object arg2, Object arg3)
        {
            Error(String.Format(format, arg0, arg1, arg2, arg3));
        }

        public static void Error(String format, params Object[] args)
        {
            Error(String.Format(format, args));

        }

        public static void Error(Exception ex, String message)
        {
            Error(GetExceptionText(ex, message));
        }
    }
}

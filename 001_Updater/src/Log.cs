/*
 * Writes timestamped log lines to the debugger output and appends them to a log file in the user's
 * temp folder. Info and Error both go through Write, which formats one line per call, serialises
 * the file access with a lock and swallows any file error, so logging never throws into the
 * caller.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Updater
{
    /// <summary>
    /// Appends to Updater.log in %TEMP%\Zalrevel Medical\Updater
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Shared by all threads, so lines appended by concurrent callers don't interleave.
        /// </summary>
        static object lockObject = new object();

        public static string FilePath
        {
            get
            {
                return Path.Combine(Path.GetTempPath(), "Zalrevel Medical", "Updater", "Updater.log");
            }
        }

        public static void Info(string message)
        {
            Write("Info", message);
        }

        public static void Error(Exception ex, string message)
        {
            Write("Error", message + ": " + ex.ToString());
        }

        static void Write(string level, string message)
        {
            string text = string.Format("[{0:yyyy-MM-dd HH:mm:ss} {1}] {2}", DateTime.Now, level, message);
            Debug.WriteLine(text);
            try
            {
                lock (lockObject)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    File.AppendAllText(FilePath, text + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

/*
 * General helpers used across the program: typed reads of app settings, single-group regex
 * extraction, enum parsing and listing, reading a whole file into bytes, finding and killing other
 * instances of this process, and flattening line breaks for the log. Most of them report the
 * common failures, such as a missing setting, a failed match or a missing file, through a null, a
 * default or a false return.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Reflection;

namespace JaltaVik
{
    public static class Tools
    {
        /// <summary>
        /// Every setting lookup below reads from this collection.
        /// </summary>
        public static NameValueCollection AppSettings = ConfigurationManager.AppSettings;

        public static T GetAppSettingOrDefault<T>(string settingName, T defaultValue)
        {
            object value = AppSettings[settingName];
            // A value that does not convert throws instead of falling back to the default: "300"
            // read as a byte raises OverflowException, and "abc" as an int raises FormatException.
            if (value != null)
                return (T)Convert.ChangeType(value, typeof(T));
            return defaultValue;
        }

        public static T GetAppSetting<T>(string settingName)
        {
            object value = AppSettings[settingName];
            if (value != null)
                return (T)Convert.ChangeType(value, typeof(T));
            // A missing setting gives default(T): 0 for numbers, false for bool, null for strings.
            return default(T);
        }

        public static string GetRegex(string page, string pattern)
        {
            // With pattern id=(\d+) and page text id=42 this returns "42".
            var regex = Regex.Match(page, pattern);

            // Gives the first capture group only when the pattern has exactly one group. A failed
            // match gives null, which the page parsers report as an error.
            if (regex.Success && regex.Groups.Count == 2)
                return regex.Groups[1].Value;

            return null;
        }

        public static bool Enum_TryParse<T>(string s, ref T result) where T : struct, IConvertible
        {
            T value;

            // Enum.TryParse also accepts numbers, so for Band "5004" parses to an unnamed value
            // that IsDefined then rejects, while "5003" gives Band_5G_A. On either failure result
            // is left unchanged.
            if (!Enum.TryParse(s, out value))
                return false;

            if (Enum.IsDefined(typeof(T), value) == false)
                return false;

            result = value;
            return true;
        }

        public static List<Enum> GetNames(Type enumType)
        {
            var returnList = new List<Enum>();
            // An enum's public static fields are exactly its named members; each name is parsed
            // back into its value.
            FieldInfo[] fieldInfoArray = enumType.GetFields(BindingFlags.Public | BindingFlags.Static);

            foreach (FieldInfo fieldInfo in fieldInfoArray)
            {
                returnList.Add((Enum)Enum.Parse(enumType, fieldInfo.Name, true));
            }

            return returnList;
        }

        public static List<T> GetNames<T>()
        {
            var enumType = typeof(T);

            var returnList = new List<T>();
            FieldInfo[] fieldInfoArray = enumType.GetFields(BindingFlags.Public | BindingFlags.Static);

            foreach (FieldInfo fieldInfo in fieldInfoArray)
            {
                returnList.Add((T)Enum.Parse(enumType, fieldInfo.Name, true));
            }

            return returnList;
        }

        public static bool ReadFile(string path, out byte[] data)
        {
            data = null;

            try
            {
                MemoryStream content = new MemoryStream();

                // A missing file returns false with data null; any read error does the same
                // through the catch.
                if (!File.Exists(path))
                    return false;

                using(FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // The file is copied in 4096-byte chunks until Read returns 0.
                    byte[] bytes = new byte[4096];
                    int count = stream.Read(bytes, 0, bytes.Length);
                    while (count > 0)
                    {
                        content.Write(bytes, 0, count);
                        count = stream.Read(bytes, 0, bytes.Length);
                    }
                }

                data = content.ToArray();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static bool IsRunning(string processName)
        {
            var processes = Process.GetProcessesByName(processName);

            if (processes == null || processes.Length == 0)
                return false;

            return true;
        }

        public static bool IsAlreadyRunning(out List<int> pids)
        {
            // Returns the ids of every process with this process's name except this one, and true
            // if there is at least one.
            pids = new List<int>();

            Process currentProcess = Process.GetCurrentProcess();
            if (currentProcess == null)
            {
                Log.Info("Unable to get current process");
                return false;
            }

            Log.Info("Current process id: {0}", currentProcess.Id);
            Log.Info("Current process name: {0}", currentProcess.ProcessName);

            // IF this code is called from the installer then an old instance of the ManikinConfUtil could be running
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
            foreach (var process in processes)
            {
                Log.Info("Checking process id: {0}", process.Id);
                if (currentProcess.Id == process.Id)
                    continue;

                Log.Info("Old process is still running: {0}", process.Id);
                pids.Add(process.Id);
            }

            return pids.Count > 0;
        }

        public static bool KillProcesses(List<int> pids)
        {
            bool failed = false;

            foreach (var pid in pids)
            {
                Log.Info("KillProcesses: {0}", pid);

                // Exceptions from looking up or killing a process are not caught here and reach
                // the caller.
                var process = Process.GetProcessById(pid);
                if (process == null)
                {
                    Log.Info("Unable to get the process to kill");
                    return true;
                }

                process.Kill();
                // A process that has not exited within 10 seconds marks the whole call as failed,
                // but the loop moves on to the remaining ids.
                if (!process.WaitForExit(10000))
                {
                    Log.Info("Failed to kill process {0}", process.Id);
                    failed = true;
                    continue;
                }

                Log.Info("Killed process: {0}", process.Id);
            }

            return !failed;
        }

        /// <summary>
        /// Each line break is replaced by this character so multi-line output stays on one log
        /// line.
        /// </summary>
        static private readonly string NewLine = "£";
        public static string ReplaceNewLines(String result)
        {
            // Null becomes an empty string. \r\n is replaced first so a Windows line ending
            // becomes one £, not two: a\r\nb\nc gives a£b£c.
            if (result == null) return "";

            // We need to replace the new lines in the result, to be able to put it in the log file
            return result.Replace("\r\n", NewLine).Replace("\n", NewLine).Replace("\r", NewLine);
        }
    }
}

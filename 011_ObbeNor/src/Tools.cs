using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Net.Sockets;
using System.Reflection;
using System.Windows;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.IO;
using System.Windows.Threading;
using System.Collections;
using System.Threading;

namespace ObbeNor
{
    /// <summary>
    /// Collection of general tools
    /// </summary>
    public static class Tools
    {
        #region types

        public class LambdaComparer<T> : IEqualityComparer<T>
        {
            private readonly Func<T, T, bool> lambdaComparer;
            private readonly Func<T, int> lambdaHash;

            /// <summary>
            /// Every hash is 0, so a hash set or Distinct falls back to calling Equals on every
            /// pair, which is correct but slows down for large sets.
            /// </summary>
            public LambdaComparer(Func<T, T, bool> lambdaComparer) :
                this(lambdaComparer, o => 0)
            {
            }

            public LambdaComparer(Func<T, T, bool> lambdaComparer, Func<T, int> lambdaHash)
            {
                if (lambdaComparer == null)
                    throw new ArgumentNullException("lambdaComparer");
                if (lambdaHash == null)
                    throw new ArgumentNullException("lambdaHash");

                this.lambdaComparer = lambdaComparer;
                this.lambdaHash = lambdaHash;
            }

            public bool Equals(T x, T y)
            {
                return lambdaComparer(x, y);
            }

            public int GetHashCode(T obj)
            {
                return lambdaHash(obj);
            }
        }
        #endregion

        #region global variables (mostly for doing regex replace on text)
        /// <summary>
        /// The configuration of the application
        /// </summary>
        public static NameValueCollection AppSettings = ConfigurationManager.AppSettings;
        #endregion

        #region local variables
        /// <summary>
        /// The placeholder character that ReplaceNewLines puts in place of each line break.
        /// </summary>
        private const string NewLine = "£";
        #endregion

        /// <summary>
        /// Get the description of an enum
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetDescription(this Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            if(null == fi)
            {
                // An integer value with no named member falls back to "TypeName_number", e.g.
                // value 99 of Foo gives "Foo_99".
                return value.GetType().Name + "_" + Convert.ChangeType(value, typeof(int));
            }
            var attribute = Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) as DescriptionAttribute;
            // The text passes through Localization.Translate whether it comes from a Description
            // attribute or the member name.
            return Localization.Translate(attribute == null ? value.ToString() : attribute.Description);
        }

        /// <summary>
        /// Get the setting if it exists and use defaultValue if it is missing. Set type by default value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="settingName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T GetAppSettingOrDefault<T>(string settingName, T defaultValue)
        {
            object result = AppSettings[settingName];
            if (result != null)
            {
                // The conversion uses the current culture and throws when the text cannot be
                // converted to T; only a missing key returns the default.
                return (T)Convert.ChangeType(result, typeof(T));
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Get a setting and type convert it to the requested type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="settingName"></param>
        /// <returns></returns>
        public static T GetAppSetting<T>(string settingName)
        {
            object result = AppSettings[settingName];
            if (result != null)
            {
                return (T)Convert.ChangeType(result, typeof(T));
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Get the value of a group in a regex match, if they key only have a single group
        /// </summary>
        /// <param name="page"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static string GetRegex(string page, string pattern)
        {
            Match match = Regex.Match(page, pattern);
            // The pattern must have exactly one capture group; with more groups, or with no match,
            // the result is null.
            if (match.Groups.Count == 2)
            {
                return match.Groups[1].Value;
            }
            else
            {
                return null;
            }
        }

        public static List<Enum> GetNames(Type enumType)
        {
            var list = new List<Enum>();
            FieldInfo[] info = enumType.GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo item in info)
            {
                 // This lists the enum's fields in declaration order, so aliases that share one
                 // value each produce an entry.
                 list.Add((Enum)Enum.Parse(enumType, item.Name, true));
            }
            return list;
        }

        public static List<T> GetNames<T>()
        {
            Type enumType = typeof(T);
            var list = new List<T>();
            FieldInfo[] info = enumType.GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo item in info)
            {
                list.Add((T)Enum.Parse(enumType, item.Name, true));
            }
            return list;
        }

        /// <summary>
        /// Try to read a file from the disk till its complete
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool ReadFile(string path, out byte[] data)
        {
            data = null;
            try
            {
                MemoryStream memStream = new MemoryStream();
                // A missing file returns false, the same as a read error, so callers cannot tell
                // the two cases apart.
                if (!File.Exists(path))
                {
                    // Failed to open the file
                    return false;
                }

                using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    byte[] dataRead = new byte[4096];
                    int readBytes = fileStream.Read(dataRead, 0, dataRead.Length);
                    // Reads in 4096-byte chunks until Read returns 0, so the data holds everything
                    // present when the end is reached.
                    while (readBytes > 0)
                    {
                        memStream.Write(dataRead, 0, readBytes);
                        readBytes = fileStream.Read(dataRead, 0, dataRead.Length);
                    }
                }

                data = memStream.ToArray();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if any program in the list is running and output a list over all running programs
        /// </summary>
        /// <param name="checkProcessNames"></param>
        /// <param name="runningProcesses"></param>
        /// <returns></returns>
        public static bool IsRunning(List<string> checkProcessNames, out List<Process> runningProcesses)
        {
            var processes = Process.GetProcesses();
            runningProcesses = new List<Process>();

            foreach (var p in processes)
            {
                // Names are compared exactly and case-sensitively, without the ".exe" extension,
                // as ProcessName gives them.
                if (checkProcessNames.Contains(p.ProcessName))
                {
                    runningProcesses.Add(p);
                }
            }

            return runningProcesses.Count > 0;
        }

        /// <summary>
        /// Check if the current program is running and return a list of other PIDs on the program
        /// </summary>
        /// <param name="pids"></param>
        /// <returns></returns>
        public static bool IsAlreadyRunning(out List<int> pids)
        {
            pids = new List<int>();
            var current = Process.GetCurrentProcess();
            if (current == null)
            {
                // Unable to check self
                Log.Info("Unable to get current process");
                return false;
            }

            Log.Info("Current process id: {0}", current.Id);
            Log.Info("Current process name: {0}", current.ProcessName);
            // Every process with the same image name counts, including copies started from other
            // folders.
            foreach (var process in Process.GetProcessesByName(current.ProcessName))
            {
                Log.Info("Checking process id: {0}", process.Id);
                if (current.Id != process.Id)
                {
                    Log.Info("Old process is still running: {0}", process.Id);
                    pids.Add(process.Id);
                }
            }

            return pids.Count > 0;
        }

        /// <summary>
        /// Kill the processes with these PIDs
        /// </summary>
        /// <param name="pids"></param>
        /// <returns></returns>
        public static bool KillProcesses(List<int> pids)
        {
            bool result = false;
            foreach (var pid in pids)
            {
                Log.Info("KillProcesses: {0}", pid);
                // GetProcessById throws when the pid no longer exists, so the null branch does not
                // catch a process that has already gone.
                var oldProcess = Process.GetProcessById(pid);
                if (oldProcess == null)
                {
                    // Process is not found, so return as we are done
                    Log.Info("Unable to get the process to kill");
                    return true;
                }

                oldProcess.Kill();
                // Waits up to 10 seconds for each process; any timeout makes the method return
                // false, but the rest are still killed.
                if (!oldProcess.WaitForExit(10000))
                {
                    Log.Info("Failed to kill process {0}", oldProcess.Id);
                    result = true;
                }
                else
                {
                    Log.Info("Killed process: {0}", oldProcess.Id);
                }
            }

            return !result;
        }

        /// <summary>
        /// Replace all newlines into a special string that can be replaced back into newlines again
        /// Since the VSP smartcontrol window discard newlines from the text
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static string ReplaceNewLines(string result)
        {
            if (result == null) return "";
            // "\r\n" must be replaced before the single characters, otherwise each Windows line
            // break would become two markers.
            return result.Replace("\r\n", NewLine).Replace("\n", NewLine).Replace("\r", NewLine);
        }

        public static MessageBoxResult ShowMessageBox(string msg, string title, MessageBoxButton buttons, MessageBoxImage icon)
        {
            // On the UI thread the box is shown directly; Dispatcher.Invoke from the same thread
            // would not need the wait below.
            if (Application.Current.Dispatcher.CheckAccess())
            {
                Window owner = null;
                if ((Application.Current != null) && (Application.Current.MainWindow != null))
                {
                    owner = Application.Current.MainWindow;
                }
                return MessageBox.Show(owner, msg, title, buttons, icon, MessageBoxResult.OK);
            }

            AutoResetEvent trigger = new AutoResetEvent(false);
            MessageBoxResult res = MessageBoxResult.OK;

            // Invoke blocks until the delegate finishes, so res is already set when it returns and
            // the event wait follows after that.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate()
            {
                Window owner2 = null;
                if ((Application.Current != null) && (Application.Current.MainWindow != null))
                {
                    owner2 = Application.Current.MainWindow;
                }
                res = MessageBox.Show(owner2, msg, title, buttons, icon, MessageBoxResult.OK);
                trigger.Set();
            });
            trigger.WaitOne();
            return res;
        }
    }
}

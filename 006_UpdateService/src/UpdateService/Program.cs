/*
 * Applies a culture from a lang= argument, then does one of two things. If the registry holds a
 * pending RebootAndCommit value, it requests a restart and exits. Otherwise it starts Service1,
 * either as a Windows service or, with -cl, in-process from the console. UpdateRunning is
 * process-wide state: installation code sets it during an install, and the system monitor reads it
 * to pause restarting the processes it watches. Any exception that escapes startup is written to
 * Exception.txt rather than rethrown.
 */
using System;
using System.Threading;
using System.IO;
using System.ServiceProcess;
using System.Management;
using System.Runtime.Remoting;
using System.Diagnostics;


using Microsoft.Win32;

namespace UpdateService
{
    static class Program
    {
        private static bool UpdateInProgress = false;

        /// <summary>
        /// Shared across threads: StartInstall sets it true, Disconnect sets it false, and
        /// SystemMonitor.AliveMessageReceiver polls it once a second and restarts nothing while it
        /// is true.
        /// </summary>
        public static bool UpdateRunning
        {
            get { return UpdateInProgress; }
            set { UpdateInProgress = value; }
        }

        /// <summary>
        /// Sets the ewf-commit flag if "RebootAndCommit" was "true". 
        /// </summary>
        private static bool CheckRebootAndCommitFlag()
        {
            // CreateSubKey opens the key and creates it if it is absent, so the value lookup below
            // also works on a first run.
            RegistryKey regKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Zalrevel Medical\\SimMan3G");
            
            // all valid registrykeys
            if (regKey != null)
            {
                string[] keys = regKey.GetValueNames();

                // loop all valid registry keys
                foreach (string valName in keys)
                {

                    // if the key "RebootAndCommit" was found AND it was set to true
                    if (valName.Equals("RebootAndCommit") && regKey.GetValue(valName).Equals(1))
                    {
                        NetworkConfig.ConfigManager.PlayDings(1);

                        // Chooses between EwfWrapper.setCommitFlag and enableEWF depending on
                        // AreEwfActive; both branches are followed by the same restart request.
                        if (EwfWrapper.AreEwfActive)
                        {
                            EwfWrapper.setCommitFlag();
                        }
                        else
                        {
                            EwfWrapper.enableEWF();
                        }

                        // The value is deleted after the restart is requested, so the next start
                        // of the process takes the normal service path instead of repeating this
                        // reboot.
                        ServerObject.RunShutdown("/r /t 30");


                        // remove the registrykey when system has finished loading
                        regKey.DeleteValue(valName);

                        // return true if there was a "RebootAndCommit"
                        return true;
                    }
                }
            }

            // there was no "RebootAndCommit"
            return false;
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                // The culture is set first so everything created afterwards on this thread,
                // including the service object, uses it.
                setCultureInfoFromStartArgs(args);
                
                // on exit, return if the computer should restart
                if (CheckRebootAndCommitFlag())
                    return;

                bool commandLineMode = false;
                Service1 UpdateService = new Service1();

                // -cl may appear anywhere among the arguments; other arguments, such as lang=, are
                // ignored here.
                foreach (string arg in args)
                {
                    if ("-cl" == arg)
                    { 
                        commandLineMode = true;
                    }
                }
                if(false == commandLineMode)
                {
                    // In service mode this call blocks inside the service control dispatcher until
                    // the service stops.
                    System.ServiceProcess.ServiceBase.Run(new System.ServiceProcess.ServiceBase[] {UpdateService});
                }
                else
                {
                    // Console mode runs the same OnStart path with null arguments. The infinite
                    // sleep keeps Main from returning, since nothing else here waits on the worker
                    // threads.
                    UpdateService.OnStartCommandLine();
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            catch (Exception ex)
            {
                // The relative path resolves against the process's current directory, and the file
                // is overwritten on each failure.
                using (StreamWriter sw = new StreamWriter("Exception.txt"))
                {
                    sw.Write(ex.Message);
                    sw.WriteLine();
                    sw.Write(ex.StackTrace);
                    sw.WriteLine();
                }
            }
        }

        /// <summary>
        /// With throwOnMissingSubKey false, a missing subkey is a silent no-op; otherwise
        /// RegistryKey.DeleteSubKeyTree raises its usual error for a missing key.
        /// </summary>
        public static void DeleteSubKeyTree(RegistryKey key, string subkey, bool throwOnMissingSubKey)
        {
            if (!throwOnMissingSubKey && (key.OpenSubKey(subkey) == null))
            {
                return;
            }
            key.DeleteSubKeyTree(subkey);
        }

        /// <summary>
        /// Takes the first argument that starts with lang=, matching the prefix case-insensitively
        /// but keeping the value as typed. It applies that value to both the UI and formatting
        /// culture; for example, lang=us becomes en and lang=zh becomes zh-CN. With no lang=
        /// argument, or an invalid culture name, only the UI culture is set, to the current
        /// culture. Returns the mapped name even when it was rejected, or empty when none was
        /// given.
        /// </summary>
        public static string setCultureInfoFromStartArgs( string[] args )
        {
            string languageToBeUsed = "";
            foreach (string arg in args)
            {
                if (arg.ToLower().StartsWith("lang="))
                {
                    languageToBeUsed = arg.Substring(5); // after =
                    break;
                }
            }
            try
            {
                if (languageToBeUsed.Length > 0)
                {
                    if (languageToBeUsed == "us")
                    {
                        languageToBeUsed = "en";
                    }
                    if (languageToBeUsed == "zh")
                    {
                        languageToBeUsed = "zh-CN";
                    }

                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(languageToBeUsed);
                    Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
                }
                else
                {
                    Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
                }
            }
            catch (Exception)
            {
                // a way to fail gracefully 
                Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
            }

            return languageToBeUsed;
        }
    }
}

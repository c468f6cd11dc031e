/*
 * Handles a framework installer sent to this service, as a singleton. saveInstallerTodisk writes
 * the bytes to DotNet_install.exe in the temp folder, and startInstall then runs
 * DotNetChainInstallerManaged.Launch on a thread-pool thread. Before and after the launch,
 * doStartInstall deletes any top-level folder on the temp drive's root that holds
 * netfx_Core_x86.msi, and afterwards it removes the installer file. Callers poll
 * GetProgressStatus, which reads the installer's static progress value, and can read the log file
 * named in the configuration.
 */
using System;
using System.Text;
using System.IO;
using System.Configuration;
using System.Threading;
using DotNetChainInstaller;

namespace UpdateService
{
    public sealed class ControlDotNetInstaller
    {
        private static readonly ControlDotNetInstaller instance = new ControlDotNetInstaller();
        private ControlDotNetInstaller()
        {
            // GetTempPath ends with a directory separator, so the file name can be appended
            // directly.
            StringBuilder path = new StringBuilder();
            path.Append(Path.GetTempPath().ToString());
            path.Append("DotNet_install.exe");
            m_InstallerPath = path.ToString();
        }

        public static ControlDotNetInstaller Instance
        {
            get
            {
                return instance;
            }
        }

        string m_InstallerPath;

        DotNetChainInstallerManaged chainInstaller = new DotNetChainInstallerManaged();


        public string getLog()
        {
            // Reads the whole log named by the PathToInstallLog app setting in 2048-byte chunks
            // and decodes it as ASCII, so any non-ASCII byte becomes '?'; a missing file throws.
            using (FileStream logFile = new FileStream(ConfigurationManager.AppSettings.Get("PathToInstallLog"), FileMode.Open))
            {
                byte[] bytes = new byte[2048];
                StringBuilder stringBuff = new StringBuilder();
                int readBytes = 0;
                while ((readBytes = logFile.Read(bytes, 0, bytes.Length)) != 0)
                {
                    stringBuff.Append(Encoding.ASCII.GetString(bytes, 0, readBytes));
                }
                return stringBuff.ToString();
            }
        }

        /// <summary>
        /// Overwrites any earlier installer at the same path; it always returns true, and failures
        /// surface as exceptions.
        /// </summary>
        public bool saveInstallerTodisk(byte[] data)
        {
            // create a new file and write the data
            FileStream installerFile = new FileStream(m_InstallerPath, FileMode.Create);
            installerFile.Write(data, 0, data.Length);
            installerFile.Close();
            return true;
        }


        public string startInstall()
        {
            // Returns after a fixed 2-second wait without knowing how the install went, giving
            // "255;0;0" in the same low;high;position form that ControlNSIS.startInstall returns.
            ThreadPool.QueueUserWorkItem(doStartInstall);

            // wait for installation process in order to let windows spawn the window
            Thread.Sleep(2000);

            // now update is running for sure
            StringBuilder sb = new StringBuilder();
            sb.Append((byte)(byte.MaxValue));
            sb.Append(";");
            sb.Append((byte)(0));
            sb.Append(";");
            sb.Append((byte)(0));
            return sb.ToString();
        }

        void doStartInstall(object o)
        {
            // startinstall will delete the subfolders in the install path, thereby deleting m_InstallerPath
            // therefore first remove previous install folders, then install, and then afterwards remove all install folders
            string[] dirs = Directory.GetDirectories(Path.GetPathRoot(Path.GetTempPath()));
            // Deletion errors are ignored here so that a locked old folder does not stop the
            // install.
            foreach (string dirName in dirs)
            {
                if (File.Exists(Path.Combine(dirName, "netfx_Core_x86.msi")))
                {
                    // found previous install folder; remove it
                    try
                    {
                        Directory.Delete(dirName, true);
                    }
                    catch { }
                }
            }

            // Launch runs between the two clean-ups, so folders it leaves behind are removed by
            // the second pass.
            chainInstaller.Launch(m_InstallerPath);

            // clean up install root folders in temp catalog
            // do finally because it may be locked when uninstalling
            try
            {
                // The second pass sits inside one try, so the first folder that cannot be deleted
                // ends the pass.
                dirs = Directory.GetDirectories(Path.GetPathRoot(Path.GetTempPath()));
                foreach (string dirName in dirs)
                {
                    if (File.Exists(Path.Combine(dirName, "netfx_Core_x86.msi")))
                    {
                        // found previous install folder; remove it
                        Directory.Delete(dirName, true);
                    }
                }
            }
            catch { }

            // and remove installer exe
            try
            {
                if (File.Exists(m_InstallerPath))
                {
                    File.Delete(m_InstallerPath);
                }
            }
            catch { }
        }

        /// <summary>
        /// A negative progress value means the install failed and becomes an exception for the
        /// caller; otherwise the value is returned as text.
        /// </summary>
        public string GetProgressStatus()
        {
            if (DotNetChainInstallerManaged.progress < 0)
            {
                // something sad happened. report point of failure back to connecting client
                throw new Exception("Installation failed. See logs in manikin temporary folder for more information");
            }
            return DotNetChainInstallerManaged.progress.ToString();
        }

        /// <summary>
        /// testing purpose only. please do not use it
        /// </summary>
        internal string startInstall(string path)
        {
            // The new path replaces m_InstallerPath for all later calls on the singleton, not just
            // this one.
            m_InstallerPath = path;
            return startInstall();
        }
    }
}

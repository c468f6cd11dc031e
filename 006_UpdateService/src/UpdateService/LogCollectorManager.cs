/*
 * Collects diagnostic reports onto a newly attached drive. When a disk arrives, it runs
 * report\incidentReporter.vbs from the entry assembly's folder through cscript.exe, waits up to 60
 * seconds, and copies every file from a zipped-report folder under the temp path into logReports
 * on that drive. It returns 2 only when the script was found and the copy finished, and 0
 * otherwise, since every error is swallowed.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using NetworkConfig;

namespace UpdateService
{
    public class LogCollectorManager : IConfigItem
    {
        /// <summary>
        /// Returning false means this item takes no part in start-up.
        /// </summary>
        public bool StartUpCheck()
        {
            // no need for this configitem to startup
            return false;
        }

        public int DiskArrived(string DrivePath)
        {
            // used incidentReporter.vbs in snaphot restore to avoid elevation prompt
            int initialDiskUsage = 0;
            try
            {
                // DrivePath is joined without a separator, so it must end with one, as in "E:\"
                // giving "E:\logReports".
                string RootReportPath = DrivePath + "logReports";

                // make sure destination folder exist
                if (!Directory.Exists(RootReportPath))
                    Directory.CreateDirectory(RootReportPath);

                // get incidentReport to run
                String directoryPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                // If the script is missing, nothing is run or copied and 0 is returned.
                string incidentReporterPath = directoryPath + "\\report\\incidentReporter.vbs";
                if (File.Exists(incidentReporterPath))
                {
                    // reporter found. lets spawn w8t (i realize this is not optimal)
                    Process p = Process.Start("cscript.exe", "\"" + incidentReporterPath + "\" /S=manikin /Z /R");
                    // waith for process to be finished (but max 60 seconds)

                    p.WaitForExit(60000);

                    // copy zipped files to the root of usb-drive
                    string[] files = System.IO.Directory.GetFiles(System.IO.Path.GetTempPath() + @"\Laerdal Report Zipped");
                    // The copy runs even if the script is still going after 60 seconds, and it
                    // overwrites files of the same name on the drive.
                    foreach (string f in files)
                    {
                        File.Copy(f, RootReportPath + @"\" + System.IO.Path.GetFileName(f), true);
                    }

                    // Reached only after every file has been copied; an exception during the copy
                    // leaves the result at 0.
                    initialDiskUsage = 2;
                }
            }
            catch { }
            return initialDiskUsage;
        }
    }
}

/*
 * Starts a separate license manager executable, passing it a product code chosen from which
 * executables sit near the working directory. Main picks the code. OpenLicenseManagerApplication
 * then finds the install folder through getLicenseManagerDirectory, falls back to a backup
 * executable beside the launcher, and starts the process without waiting.
 */
using System;
using Microsoft.Win32;
using System.Security.Principal;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace LicenseManagerLauncher
{
    class Program
    {
        public static string getLicenseManagerDirectory()
        {
            // from the registry
            try
            {
                // A missing key returns null here; a missing "Path" value makes ToString throw,
                // and the catch below turns that into null too.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\Zalrevel Medical\Zalrevel License Manager");

                if (rk != null)
                    return rk.GetValue("Path").ToString();
            }
            catch (Exception)
            {
            }

            return null;
        }

        public static void OpenLicenseManagerApplication(bool waitForExit, bool mergeOnly, string product)
        {
            string licManDir = getLicenseManagerDirectory();
            string appPath = "";

            // Both a registry miss and a folder that no longer exists lead to the launcher's own
            // directory.
            if (licManDir == null || !Directory.Exists(licManDir))
            {
                licManDir = Path.GetDirectoryName(Application.ExecutablePath);
                appPath = Path.Combine(licManDir, "LicenseManager_backup.exe");
            }
            else
            {
                appPath = Path.Combine(licManDir, "LicenseManager.exe");
            }

            if (!File.Exists(appPath))
            {
                MessageBox.Show("Unable to start program '" + appPath + "'");
                return;
            }

            try
            {
                Process p = new Process();
                p.StartInfo.FileName = appPath;
                p.StartInfo.Arguments = "product=" + product + " lang= ";
                p.EnableRaisingEvents = true;
                p.Exited += LicenseManagerApplication_Exited;

                // This replaces the product and lang arguments instead of appending to them.
                if (mergeOnly)
                    p.StartInfo.Arguments = "-mergeonly";

                p.Start();

                // Main passes false, so the launcher returns right after Start while the child
                // keeps running.
                if (waitForExit)
                    p.WaitForExit();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void LicenseManagerApplication_Exited(object sender, EventArgs e)
        {
        }

        static void Main(string[] args)
        {
          string product = "";
          // These relative paths resolve against the working directory, and the first match wins;
          // if none match, the arguments become "product= lang= ".
          if (File.Exists(@".\ResusciAnneWirelessSkillReporter.exe"))
          {
            product = "rawsr";
          }
          else if (File.Exists(@"..\..\InstructorApplication\InstructorApplication.exe"))
          {
            product = "saps";
          }
          else if (File.Exists(@"InstructorApplication.exe"))
          {
            product = "UIA";
          }

          OpenLicenseManagerApplication(false, false, product);
        }
    }
}

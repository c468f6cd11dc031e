/*
 * Starts a Windows Forms tool for choosing a manikin and running an update against it, after
 * several checks that can each end start-up early. Main first hands focus to an already running
 * copy. It then asks an external license program whether one of two packages is present. It offers
 * to clear a network alternate configuration, which relaunches the program elevated, and it
 * rejects unknown arguments. Only then does it set the thread culture, show a timed splash form
 * and run a selection form, followed by a status form if a manikin was chosen. The static form
 * fields hold the instances that Main creates in that order.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;
using UnifiedTools;
using ManikinUpdateClient.Properties;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Management;
using ICSharpCode.SharpZipLib.Zip;

using System.Reflection;



#endregion

namespace ManikinUpdateClient
{
    static class Program
    {
        /// <summary>
        /// Assigned only in Main: splash before the selection form runs, and pleaseWait only when a
        /// manikin name came back.
        /// </summary>
        public static Splash splash;
        public static SelectManikin manikin;
        public static PleaseWait pleaseWait;
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// The Win32 ShowWindow command that restores a minimized or maximized window to its normal
        /// size.
        /// </summary>
        private const int SW_RESTORE = 9;
        /// <summary>
        /// Matches processes by name, after removing a ".vshost" suffix so that a debugger-hosted
        /// run matches the plain executable name; for example "ManikinUpdateClient.vshost" becomes
        /// "ManikinUpdateClient". It restores and focuses the first other process with that name
        /// and returns true, or returns false if there is none.
        /// </summary>
        private static bool CheckIfApplicationAlreadyRunning()
        {
            Process thisProc = Process.GetCurrentProcess();
            string thisProcessName = thisProc.ProcessName;
            if (thisProcessName.EndsWith(".vshost"))
            {
                thisProcessName = thisProcessName.Substring(0, thisProcessName.Length - ".vshost".Length);
            }
            foreach (Process randomProc in Process.GetProcesses())
            {
                if (randomProc.ProcessName.Equals(thisProcessName))
                {
                    if (!randomProc.Id.Equals(thisProc.Id))
                    {
                        IntPtr mainWindowHandle = randomProc.MainWindowHandle;
                        // Restores the window before focusing it, so that a minimized window is
                        // brought back to view rather than only activated.
                        ShowWindowAsync(mainWindowHandle, SW_RESTORE);
                        SetForegroundWindow(mainWindowHandle);
                        return true;
                    }
                }
            }
            return false;
        }


        [STAThread]
        static void Main(string[] args)
        {
            // Runs before any dialog, so a second launch only brings the first copy forward and
            // exits.
            if (CheckIfApplicationAlreadyRunning())
                return;

            InstallationProductInfo installationInfo = InstallationManager.Instance.GetInstallation(InstallationManager.InstallationEnum.INSTRUCTOR_FEEDBACK);
            bool has3gLicence = false;
            // The version must be strictly greater than 5.4.0.2310, so exactly "5.4.0.2310", or a
            // missing installation, leaves has3gLicence false and ends at the message below.
            if (installationInfo.Installed && new Version(installationInfo.Version) > new Version(5, 4, 0, 2310))
            {
                //check for a 3G license
                string licenseManagerLocation = Path.Combine(installationInfo.InstallPath, "LicenseManager.exe");
                Process lmProc = Process.Start(new ProcessStartInfo(licenseManagerLocation, "-hasPackage LLEAP"));
                lmProc.WaitForExit();

                // Exit code 0 means the package is present; the |= makes either of the two
                // packages enough.
                has3gLicence |= lmProc.ExitCode == 0;

                lmProc = Process.Start(new ProcessStartInfo(licenseManagerLocation, "-hasPackage LLEAPReserved"));
                lmProc.WaitForExit();

                has3gLicence |= lmProc.ExitCode == 0;
            }
            if (!has3gLicence)
            {
                MessageBox.Show(ManikinUpdateClient.Properties.Resources.Error_NoLLEAPLicenseSoNoUpgrade3G);
                return;
            }

            // Only a RequireElevated result prompts the user. After OK this process relaunches
            // itself elevated and returns; after Cancel, or for any other result, start-up
            // continues.
            NetworkTools.ClearAlternateResult clearResult = NetworkTools.ClearAlternate();
            if (clearResult == NetworkTools.ClearAlternateResult.RequireElevated)
            {
                string message = "One of your network adapters has an alternate configuration set to 192.168.169.*. This was most likely created by a SimMan 3G installation, and should be removed. Do you want to remove the alternate configuration?";
                Log.Info(message);
                if (MessageBox.Show(message, "Remove alternate configuration?", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    Log.Info("User clicked OK, restarting elevated");
                    string path = Assembly.GetExecutingAssembly().Location;
                    Log.Info("RunElevated path: " + path);
                    NetworkTools.RunElevated(path);
                    Log.Info("Returning from main function");
                    return;
                }
            }

            // Parse args
            DetectLegacyFix detectFix = null;
            bool allowForce = false;
            bool error = false;
            bool legacyEnabled = false;
            // lang= is handled by setCultureInfoFromStartArgs, and the test here is
            // case-sensitive. Arguments starting with /manikin pass without being read in this
            // loop, and any other unknown argument sets error.
            foreach (string t in args)
            {
                if (t.StartsWith("lang="))
                    continue;

                if (t == "/allowforce")
                    allowForce = true;
                else if (t == "/legacy")
                    detectFix = new DetectLegacyFix();
                else if (t == "/legacyEnabled")
                    legacyEnabled = true;
                else if (!t.StartsWith("/manikin"))
                    error = true;
            }

            if (error)
            {
                MessageBox.Show("Usage: ManikinUpdateClient.exe [/allowforce] [/legacy] [/legacyEnabled] [/manikin=MANIKINNAME]", "Error");
                return;
            }

            string selectedLanguage = InstallationManager.Instance.GetInstallation(InstallationManager.InstallationEnum.InstructorApplication).GetProductRegistryEntry(Path.Combine("Languages", "Instructor Application"), "Selected");
            string selectedLanguageFromArgs = setCultureInfoFromStartArgs(args, selectedLanguage);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Resources.Culture is set after the thread culture is chosen, so forms read their
            // strings in that language; the message boxes shown earlier use the culture in effect
            // at launch.
            Resources.Culture = Thread.CurrentThread.CurrentUICulture;

            // 4000 ms is the splash duration that WaitWhileShowingSplash measures from
            // construction; Show returns at once, without waiting.
            splash = new Splash(4000);
            splash.Show();

            // The legacy fix stays applied through both forms and is removed after they close,
            // even when no manikin is chosen.
            if (detectFix != null)
                detectFix.Apply();

            manikin = new SelectManikin();
            Application.Run(manikin);

            // A null name means the selection form closed without a choice, so no status form
            // runs.
            if (manikin.getName != null)
            {
                pleaseWait = new PleaseWait();
                pleaseWait.ShowWindow();
                Application.Run(new StatusForm(manikin.getName, manikin.GetIP, allowForce, legacyEnabled));
            }

            if (detectFix != null)
                detectFix.Remove();

          
            Help.CloseHelp();
        }

        // Kolla argument från start. Ex -lang=sv   -lang=en ....
        public static String setCultureInfoFromStartArgs(string[] args, String registryLanguage)
        {
            // The first argument starting with lang=, case-insensitive, wins: "lang=us" gives
            // "us", which is mapped to "en". With no such argument the registry value is used, and
            // null becomes "". The name is returned even if the culture could not be created.
            String sArg = "";
            foreach (string curArg in args)
            {
                if (curArg.ToLower().StartsWith("lang="))
                {
                    sArg = curArg.Substring(5);
                    break;
                }
            }
            try
            {
                if (sArg.Length <= 0)
                {
                    sArg = registryLanguage;
                    if (sArg == null)
                    {
                        sArg = "";
                    }
                }

                if (sArg != "")
                {
                    // Alla moduler använder inte sv-SE  eller en-US 
                    if (sArg == "us")
                        sArg = "en";
                        
                    if(sArg == "zh")
                        sArg = "zh-CN";

                    // An unknown culture name throws here, before either culture is changed, and
                    // falls into the catch.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(sArg);
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(sArg);
                }
            }
            catch (Exception)
            {
                // Leaves CurrentCulture unchanged and sets the UI culture to match it.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
            }

            return sArg;
        }

    }

    /// <summary>
    /// Class Splash
    /// </summary>
    public class Splash : Form
    {
        /// <summary>
        /// startTime and ShowFor_ms together define the display window that WaitWhileShowingSplash
        /// measures.
        /// </summary>
        private DateTime startTime = new DateTime();

        private IContainer components;
        int ShowFor_ms;

        /// <summary>
        /// Volatile, so each pass of the polling loop reads a fresh value.
        /// </summary>
        private volatile bool CloseRequested = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="milliseconds"></param>
        public Splash(int milliseconds)
        {
            this.startTime = DateTime.Now;
            this.ShowFor_ms = milliseconds;

            InitializeComponent();
        }

        public void WaitWhileShowingSplash()
        {
            // Polls every 200 ms until the elapsed time reaches ShowFor_ms or a close is
            // requested. A 4000 ms splash waited on 1000 ms after construction blocks the calling
            // thread for about 3000 ms, possibly up to 200 ms more, and the form cannot repaint on
            // that thread meanwhile.
            while ((TimeSpan.Compare((DateTime.Now - this.startTime), new TimeSpan(0, 0, 0, 0, this.ShowFor_ms)) == -1) && !CloseRequested)
            {
                Thread.Sleep(200);
            }

            Close();
        }

        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Splash));
            this.SuspendLayout();
            // 
            // Splash
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Resources.Splash;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion
    }
}

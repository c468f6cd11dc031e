/*
 * Exercises the licence manager against a device that holds no licence. One fixture gives the test
 * device a hardware id and initialises Licenses once, and every test in the class shares that
 * instance. Form tests open the real windows, reach their private controls and click handlers
 * through reflection, and read back labels and grid rows. Process tests run the launcher and the
 * manager under mono and check what they start or how they exit. The fixture's Dispose deletes the
 * device's data folders afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LicenseManager;
using NetLicenses;
using Simbox.Client;
using Xunit;

namespace LicenseManager.Tests
{
    /// <summary>
    /// Gives the test device a hardware id (as the repair tool does) and starts Licenses on it once.
    /// </summary>
    public class LicensesFixture : IDisposable
    {
        /// <summary>
        /// Licensing and Licenses.init both get this device name, so both work on the same device.
        /// </summary>
        const string Device = "LicenseManagerTest";
        static readonly string CommonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        public readonly Licenses Licenses;

        public LicensesFixture()
        {
            // The repair runs before init, so Licenses starts on a device that already has a
            // hardware id. A failed repair fails creation of the fixture, and with it every test
            // in the class.
            Assert.True(new Licensing(Device).repairHardwareId());
            // Licenses.get() only returns the instance after this init. The callback passed to
            // init does nothing.
            Licenses.init(Device, 1.0, s => { });
            Licenses = Licenses.get();
        }

        public void Dispose()
        {
            // Removes the two data folders recursively. Each is checked first because
            // Directory.Delete throws on a folder that does not exist.
            foreach (var d in new[] { Path.Combine(CommonData, "Zalrevel Medical", Device), Path.Combine(CommonData, "Install Tech", "tseTreganaMesneciL") })
                if (Directory.Exists(d))
                    Directory.Delete(d, true);
        }
    }

    public class LicenseManagerTests : IClassFixture<LicensesFixture>
    {
        readonly Licenses licenses;
        static readonly string Here = Path.GetDirectoryName(typeof(LicenseManagerTests).Assembly.Location);

        public LicenseManagerTests(LicensesFixture fx)
        {
            licenses = fx.Licenses;
        }

        /// <summary>
        /// Reads a private instance field by name from the object's runtime type. Only fields
        /// declared on that type are found. A wrong name makes GetField return null, so the
        /// GetValue call throws NullReferenceException.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Click(object form, string handler)
        {
            // Invokes a private event handler directly with a null sender and EventArgs.Empty, so
            // the handler runs even if its button is hidden or disabled.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        static Process Mono(string exe, string args, string workDir)
        {
            // The exe path is quoted so a folder with spaces survives, while args are appended as
            // given. The caller must dispose the returned Process.
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false, WorkingDirectory = workDir };
            return Process.Start(info);
        }

        [Fact]
        public void LauncherStartsTheBackupLicenseManagerWithProductAndLanguage()
        {
            // bin/<configuration>/net48 of the launcher, beside which the backup copy is laid.
            var parts = Here.Split(Path.DirectorySeparatorChar);
            // Here ends in its configuration and framework folders, for example bin/Debug/net48.
            // parts[Length - 2] and parts[Length - 1] are then "Debug" and "net48", so the
            // launcher is looked up under its own bin/Debug/net48.
            var launcherDir = Path.GetFullPath(Path.Combine(Here, "../../../../../023_LicenseManager/LicenseManagerLauncher/bin", parts[parts.Length - 2], parts[parts.Length - 1]));
            var work = Path.Combine(Path.GetTempPath(), "LicenseManagerTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            // An empty InstructorApplication.exe sits in the launcher's working folder. The test
            // expects the launcher then to start the backup manager with product=UIA.
            File.WriteAllText(Path.Combine(work, "InstructorApplication.exe"), "");
            try
            {
                // The launcher must exit within 60 s. The manager it started keeps running and is
                // found afterwards by scanning the process list.
                using (var launcher = Mono(Path.Combine(launcherDir, "LicenseManagerLauncher.exe"), "", work))
                    Assert.True(launcher.WaitForExit(60000));
                int pid = 0;
                string cmdline = null;
                var until = DateTime.UtcNow.AddSeconds(30);
                // Scans every 200 ms for up to 30 s and stops after the first scan that finds a
                // matching process.
                while (pid == 0 && DateTime.UtcNow < until)
                {
                    Thread.Sleep(200);
                    // Only the numeric entries under /proc are processes. The command line of each
                    // one is read from its cmdline file.
                    foreach (var dir in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
                    {
                        // A process can exit between the listing and the read, which then throws
                        // IOException and is skipped.
                        try
                        {
                            // cmdline separates arguments with NUL bytes. Replacing them with
                            // spaces lets Contains match the executable path and the product
                            // argument.
                            var c = File.ReadAllText(Path.Combine(dir, "cmdline")).Replace('\0', ' ');
                            if (c.Contains(Path.Combine(launcherDir, "LicenseManager_backup.exe")) && c.Contains("product=UIA"))
                            {
                                pid = int.Parse(Path.GetFileName(dir));
                                cmdline = c;
                            }
                        }
                        catch (IOException) { }
                    }
                }
                Assert.NotEqual(0, pid);
                // Only the presence of the lang= argument is checked, not its value.
                Assert.Contains("lang=", cmdline);
                using (var p = Process.GetProcessById(pid))
                {
                    // The manager was started by the launcher, not by the test, so it is killed
                    // here rather than left running.
                    p.Kill();
                    p.WaitForExit(10000);
                }
            }
            finally
            {
                // Removes the temporary working folder even when an assertion above has failed.
                Directory.Delete(work, true);
            }
        }

        [Fact]
        public void ListShowsNoLicenceOnlyTheCatalogAsNotActive()
        {
            // No licence is activated on this device, so the default list is empty and the label
            // reports that the computer is not licensed.
            using (var form = new LicenseManagerForm(licenses))
            {
                form.Show();
                // Lets the shown form process its pending messages before its controls are read.
                Application.DoEvents();
                var grid = Field<DataGridView>(form, "licenseDataGridView");
                Assert.Equal(0, grid.Rows.Count);
                Assert.Equal(licenses.getMachineId().ToString(), Field<Label>(form, "machineIdLabel").Text);
                Assert.Equal("This computer is not licensed to run a manikin.", Field<Label>(form, "licenseLabel").Text);

                // With the filter off, the whole catalog is listed (more than 20 rows), and the
                // third column of every row must read "Not active".
                Field<CheckBox>(form, "showOnlyActivatedLicenses").Checked = false;
                Assert.True(grid.Rows.Count > 20);
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("Not active", r.Cells[2].Value));
                form.Close();
            }
        }

        [Fact]
        public void KeyAndManualActivationAreRefused()
        {
            using (var enter = new EnterLicenseKey(licenses))
            {
                enter.Show();
                // A key in the expected shape but not a valid one must give the form's error text.
                // DialogResult.None shows that the dialog neither accepted nor closed.
                Field<TextBox>(enter, "keyInput").Text = "ABCD-EFGH-IJKL-MNOP";
                Click(enter, "activateButton_Click");
                Assert.Equal("broken key", Field<Label>(enter, "errorMessage").Text);
                Assert.Equal(DialogResult.None, enter.DialogResult);
            }
            // The manual form is built from an activation code generated for "ABCD". Two different
            // wrong entries must give two different error texts, and the dialog stays open.
            using (var manual = new ManualActivationForm(licenses, licenses.generateActivationCode("ABCD")))
            {
                manual.Show();
                Field<TextBox>(manual, "digitInput").Text = "1234";
                Click(manual, "activateButton_Click");
                Assert.Equal("Wrong code, please try again.", Field<Label>(manual, "errorMessage").Text);
                Field<TextBox>(manual, "digitInput").Text = "2345";
                Click(manual, "activateButton_Click");
                Assert.Equal("Unknown code format.", Field<Label>(manual, "errorMessage").Text);
                Assert.Equal(DialogResult.None, manual.DialogResult);
            }
        }

        [Fact]
        public void HasPackageAnswersNotLicensed()
        {
            // Runs the manager as a command-line query. Exit code 1 answers that the known package
            // LLEAP is not licensed. Exit code 2 is expected for an unknown package name or a
            // missing one.
            var exe = Path.Combine(Here, "LicenseManager.exe");
            using (var p = Mono(exe, "-hasPackage LLEAP", Here))
            {
                Assert.True(p.WaitForExit(60000));
                Assert.Equal(1, p.ExitCode);
            }
            foreach (var args in new[] { "-hasPackage NoSuchPackage", "-hasPackage" })
                using (var p = Mono(exe, args, Here))
                {
                    Assert.True(p.WaitForExit(60000));
                    Assert.Equal(2, p.ExitCode);
                }
        }

        [Fact]
        public void HelpIsTheFileBesideTheProgram()
        {
            // FindHelpFile maps a help name to its .html file. The test checks that the file
            // contains the ManualActivation anchor and that an unknown name gives null.
            var file = Help.FindHelpFile("licenseManagerHelp");
            Assert.EndsWith("licenseManagerHelp.html", file);
            Assert.Contains("id=\"ManualActivation\"", File.ReadAllText(file));
            Assert.Null(Help.FindHelpFile("noSuchHelp"));
        }
    }
}

/*
 * Runs the manikin update client's windows and executable against an update service that a shared
 * fixture starts on loopback. The fixture seeds the registry values the service reports, which
 * come back as version rows such as 6.3.1 (Build 250). Each test gets a fresh working folder, with
 * an imagefiles subfolder, as its current directory and resets the static fields StatusForm relies
 * on. It then opens a window, waits for it by pumping messages, and reads private controls through
 * Ui.Field. Tests in the manikin collection share one service and run one after another.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ManikinUpdateClient.Tests
{
    /// <summary>
    /// 006's UpdateService as the manikin, on the ports in this project's App.config
    /// </summary>
    public class ManikinFixture : UpdateService.Tests.ServiceFixture
    {
        /// <summary>
        /// These three ports match the client's App.config, so the client reaches this service
        /// unchanged.
        /// </summary>
        public ManikinFixture() : base(39897, 36797, 36798)
        {
        }

        protected override void Seed()
        {
            SetRegistryValue("LocalMachine\\SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", "Install", "1");
            SetRegistryValue("LocalMachine\\Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\SimSW SAPS SOM install", "DisplayVersion", "6.3.1.250");
            SetRegistryValue("LocalMachine\\SOFTWARE\\Zalrevel Medical\\SimMan3G", "FileSystemVersion", "2.1.0.5");
        }
    }

    /// <summary>
    /// xUnit creates one ManikinFixture for every class in this collection and runs their tests
    /// serially, so only one service holds the ports at a time.
    /// </summary>
    [CollectionDefinition("manikin")]
    public class ManikinCollection : ICollectionFixture<ManikinFixture>
    {
    }

    /// <summary>
    /// The program's jobs against the started service. The window behind the licence gate is created directly,
    /// with the "please wait" window Program.Main creates before it.
    /// </summary>
    [Collection("manikin")]
    public class ManikinUpdateClientTests : IDisposable
    {
        private readonly ManikinFixture fx;
        private readonly string workDir;
        private readonly string oldDir;

        public ManikinUpdateClientTests(ManikinFixture fixture)
        {
            fx = fixture;
            // Clearing Ui.Messages makes the message counts and searches below see only this
            // test's messages.
            Ui.Messages.Clear();
            // the program reads its images from imagefiles/ in the current folder
            oldDir = Environment.CurrentDirectory;
            workDir = Path.Combine(fx.Dir, "client-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(workDir, "imagefiles"));
            Environment.CurrentDirectory = workDir;
            // Program.Main creates the please-wait window before StatusForm. Main is not run here,
            // so a new PleaseWait is stored in Program.pleaseWait through reflection.
            typeof(StatusForm).Assembly.GetType("ManikinUpdateClient.Program").GetField("pleaseWait").SetValue(null, new PleaseWait());
            // the program opens one status window per run; a closed one leaves this set
            typeof(StatusForm).GetField("m_closingForm", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        }

        public void Dispose()
        {
            // Restores the current folder that the constructor changed.
            Environment.CurrentDirectory = oldDir;
        }

        private static string[][] Rows(StatusForm form)
        {
            DataGridView grid = Ui.Field<DataGridView>(form, "VersionGrid");
            // Cells whose value is not a string read as null.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value as string).ToArray()).ToArray();
        }

        private static StatusForm ShowStatusForm(bool allowForce, bool legacyEnabled = false)
        {
            StatusForm form = new StatusForm(Environment.MachineName, IPAddress.Loopback, allowForce, legacyEnabled);
            form.Show();
            // Pumps messages until the update button is enabled, and fails if that does not happen
            // within the limit passed.
            Assert.True(Ui.PumpUntil(() => Ui.Field<Button>(form, "UpdateBtn").Enabled, 60));
            return form;
        }

        [Fact]
        public void Start_WithoutLicenceShowsTheMessageAndFindsNoManikin()
        {
            string dir = Path.Combine(fx.Dir, "gate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // CodeBase gives the client's bin folder. Every file there is copied so the client
            // runs as its own process from a fresh folder.
            string binDir = Path.GetDirectoryName(new Uri(typeof(StatusForm).Assembly.CodeBase).LocalPath);
            foreach (string file in Directory.GetFiles(binDir))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            using (UdpClient discovery = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // The config's port 36797 is replaced with the ephemeral port this socket is bound
                // to, so any discovery datagram the client sends arrives here.
                File.WriteAllText(Path.Combine(dir, "ManikinUpdateClient.exe.config"),
                    File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("\"36797\"", "\"" + ((IPEndPoint)discovery.Client.LocalEndPoint).Port + "\""));
                ProcessStartInfo psi = new ProcessStartInfo("mono", "ManikinUpdateClient.exe");
                psi.WorkingDirectory = dir;
                psi.UseShellExecute = false;
                // HOME and MONO_REGISTRY_PATH point into the fresh folder, giving the child a home
                // and a mono registry of its own, apart from the test user's.
                psi.EnvironmentVariables["HOME"] = dir;
                psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
                using (Process client = Process.Start(psi))
                {
                    discovery.Client.ReceiveTimeout = 8000;
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    // No datagram may arrive within the 8 s receive timeout: without a licence,
                    // the client must not search for manikins.
                    Assert.Throws<SocketException>(() => discovery.Receive(ref from));
                    // still up: the refusal waits for its OK
                    Assert.False(client.HasExited);
                    // The client is still waiting for its message to be confirmed, so it is
                    // killed.
                    client.Kill();
                }
            }
        }

        [Fact]
        public void SelectManikin_ListsTheManikinThatAnswersTheBroadcast()
        {
            using (SelectManikin select = new SelectManikin())
            {
                select.Show();
                ListBox list = Ui.Field<ListBox>(select, "manikinList");
                // The fixture's service answers the broadcast. The list must fill within the limit
                // before OK is clicked, and the selection must be this machine on loopback.
                Assert.True(Ui.PumpUntil(() => list.Items.Count > 0, 15));
                Ui.Field<Button>(select, "okButton").PerformClick();
                Assert.Equal(Environment.MachineName, select.getName);
                Assert.Equal(IPAddress.Loopback, select.GetIP);
            }
        }

        [Fact]
        public void StatusForm_ListsTheVersionsAndClosingAbortsTheUpdate()
        {
            // An image file in imagefiles/ supplies the available version that the SOM row sets
            // beside the installed 6.3.1 (Build 250).
            File.WriteAllText(Path.Combine(workDir, "imagefiles", "SAP0600060302_300.exe"), "image");
            StatusForm form = ShowStatusForm(false, true);
            Assert.Contains(new[] { "SOM software", "6.3.1 (Build 250)", "6.3.2 (Build 300)", "Yes" }, Rows(form));
            // no legacy server on the manikin: its version reads "0.0.0.0" and no legacy control shows
            Assert.True(Ui.PumpUntil(() => Ui.Field<Label>(form, "legacyVersionLabel").Text == "0.0.0.0", 30));
            Assert.False(Ui.Field<Button>(form, "startLegacyVersionButton").Visible || Ui.Field<Button>(form, "uninstallLegacyButton").Visible);

            SAPSUpdate update = Ui.Field<SAPSUpdate>(form, "updateSAPS");
            form.Close();
            // Closing the form must set _ShutDown on its SAPSUpdate, which is read through the
            // reference taken before Close.
            Assert.True(Ui.Field<bool>(update, "_ShutDown"));
        }

        [Fact]
        public void Update_InstallsTheApplicationImageAndRebootsTheManikin()
        {
            string apps = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Zalrevel Medical", "ApplicationUpdates");
            Directory.CreateDirectory(apps);
            string name = "MucTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string installed = Path.Combine(fx.Dir, name + ".installed");
            try
            {
                // The descriptor points at a registry value that does not exist, so the row reads
                // "Unable to read" as installed and offers 2.0.0.
                File.WriteAllText(Path.Combine(apps, name + ".xml"), "<?xml version=\"1.0\"?><PatchProductInfo><PatchName>" + name + "</PatchName><Version>2.0.0</Version>"
                    + "<InstalledVersionRegistryLocation>HKEY_CURRENT_USER\\Software\\" + name + "\\Version</InstalledVersionRegistryLocation></PatchProductInfo>");
                // the "installer": the service's installer stand-in runs it with /bin/sh
                File.WriteAllText(Path.Combine(apps, name + ".msi"), "echo done > \"" + installed + "\"\n");

                StatusForm form = ShowStatusForm(false);
                Assert.Contains(new[] { name, "Unable to read", "2.0.0", "Yes" }, Rows(form));
                Ui.Field<Button>(form, "UpdateBtn").PerformClick();
                // The form disposes itself once the update has run. Up to 120 is allowed for that.
                Assert.True(Ui.PumpUntil(() => form.IsDisposed, 120));
            }
            finally
            {
                // The descriptor and the script are removed from the machine-wide folder even when
                // the update fails.
                File.Delete(Path.Combine(apps, name + ".xml"));
                File.Delete(Path.Combine(apps, name + ".msi"));
            }

            Assert.True(File.Exists(installed));
            // The installer script must have written its marker, and the arguments recorded in
            // shutdown.called must be /r /t 0.
            Assert.Equal("/r /t 0", File.ReadAllText(Path.Combine(fx.Dir, "shutdown.called")).Trim());
            // the product description sent along is stored by the service as it was written (no trailing NULs)
            string info = File.ReadAllText(Path.Combine(fx.UpdateFolder, name + ".xml"));
            Assert.EndsWith("</PatchProductInfo>", info);
            // The report text is read from the internal Resources class through reflection, so the
            // check follows its wording. A shown message must end with it.
            string reportEnd = (string)typeof(StatusForm).Assembly.GetType("ManikinUpdateClient.Properties.Resources")
                .GetProperty("UpdateReportMessage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            Assert.Contains(Ui.Messages, m => m.EndsWith(reportEnd));
        }

        [Fact]
        public void ForceAndRescan_ShowTheForceChoiceAndReadTheVersionsAgain()
        {
            StatusForm form = ShowStatusForm(true);
            CheckBox force = Ui.Field<CheckBox>(form, "forceCheckBox");
            // With allowForce true, the force box must be visible and enabled, and checking it
            // must reach SAPSUpdate.forceUpdates.
            Assert.True(force.Visible && force.Enabled);
            force.Checked = true;
            Assert.True(Ui.Field<SAPSUpdate>(form, "updateSAPS").forceUpdates);

            // each version query ends with the power check's message
            int messages = Ui.Messages.Count;
            Assert.Contains(Rows(form), r => r[0] == "File system" && r[1] == "2.1.0 (Build 5)");
            Ui.Field<Button>(form, "rescanButton").PerformClick();
            // The rescan counts as finished once a new message appears, because every version
            // query ends with the power check's message.
            Assert.True(Ui.PumpUntil(() => Ui.Messages.Count > messages, 60));
            Assert.Contains(Rows(form), r => r[0] == "SOM software");
            Assert.Contains(Rows(form), r => r[0] == "File system" && r[1] == "2.1.0 (Build 5)");
            // After the rescan, SAPSUpdate must report UpdateFirmwareFromRealVersions.
            Assert.True(Ui.Field<SAPSUpdate>(form, "updateSAPS").UpdateFirmwareFromRealVersions);
            form.Close();
        }

        [Fact]
        public void RescanDuringAQuery_WaitsForItAndTheLegacyCheckAfterClosingEndsQuietly()
        {
            StatusForm form = ShowStatusForm(false);
            int messages = Ui.Messages.Count;
            Button rescan = Ui.Field<Button>(form, "rescanButton");
            rescan.PerformClick();
            // The thread of the first query, read right after the click so the timer below can
            // abort it.
            Thread running = Ui.Field<Thread>(form, "thread");
            // the query's last message box waits for its OK while the window waits for the query; a query
            // still running after 90 s is stopped, so the case ends
            bool stopped = false;
            DateTime end = DateTime.Now.AddSeconds(90);
            // Every 500 ms the timer closes open message boxes, which the queries wait on. After
            // 90 s it aborts a query that is still alive and records that it did.
            using (new System.Threading.Timer(o =>
                {
                    Ui.CloseMessageBoxes();
                    if (DateTime.Now > end && running.IsAlive)
                    {
                        stopped = true;
                        running.Abort();
                    }
                }, null, 500, 500))
            {
                // The second click blocks while the first query is running, and runs its own query
                // once that one ends.
                rescan.PerformClick();
            }
            Assert.False(stopped);
            // Two new messages, one per query, show that both queries ran to their end.
            Assert.True(Ui.PumpUntil(() => Ui.Messages.Count >= messages + 2, 60));
            Assert.Contains(Rows(form), r => r[0] == "File system" && r[1] == "2.1.0 (Build 5)");
            form.Close();

            // as after a legacy uninstall, which closes the window and then queues the check
            System.Reflection.MethodInfo check = typeof(StatusForm).GetMethod("CheckForLegacyVersion", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // CheckForLegacyVersion runs on a worker thread against the closed form. Wait rethrows
            // any exception inside an AggregateException, so the test requires the check to end
            // without one.
            System.Threading.Tasks.Task.Run(() => check.Invoke(form, new object[] { null })).Wait();
        }
    }
}

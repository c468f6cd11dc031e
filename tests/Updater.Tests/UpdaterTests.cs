using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using UpdaterHelper;
using Xunit;

namespace Updater.Tests
{
    // One class: the procedure jobs share stored.procedure.xml, so nothing here runs in parallel.
    public class UpdaterTests : IDisposable
    {
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        static readonly string Stubs = Path.GetFullPath(Path.Combine(Bin, "../../../../../stubs"));
        static readonly string StoredProcedure = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "Northwind Training", "ProductInstallation", "stored.procedure.xml");

        readonly string dir = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N"));
        readonly string title = "UpdTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
        string RegMain { get { return "Software\\Zalrevel Medical\\" + title; } }
        Process site;
        string siteLog;

        public UpdaterTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "app"));
            Directory.CreateDirectory(Path.Combine(dir, "site"));
            Directory.CreateDirectory(Path.Combine(dir, "tmp"));
            foreach (string f in new[] { "Updater.exe", "UpdaterHelper.dll", "UnifiedTools_CS.dll" })
                File.Copy(Path.Combine(Bin, f), Path.Combine(dir, "app", f));
            File.Delete(StoredProcedure);
        }

        public void Dispose()
        {
            if (site != null && !site.HasExited)
                site.Kill();
            Registry.LocalMachine.DeleteSubKeyTree(RegMain, false);
            Registry.CurrentUser.DeleteSubKeyTree("Software\\Zalrevel Medical\\Updater\\" + title, false);
            File.Delete(StoredProcedure);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        // The update site: a static file server on loopback serving version.txt, Setup.exe and notes.txt
        void StartSite(string version, string urlPrefix = "")
        {
            string s = Path.Combine(dir, "site");
            File.WriteAllText(Path.Combine(s, "version.txt"), version + "\n");
            File.WriteAllText(Path.Combine(s, "notes.txt"), "What is new");
            File.Copy(Path.Combine(Bin, "UpdateSetupStandIn.exe"), Path.Combine(s, "Setup.exe"));
            File.AppendAllText(Path.Combine(s, "Setup.exe"), "\nSETUP:" + RegMain + "|" + version + "\n");

            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            siteLog = Path.Combine(dir, "site.log");
            var psi = new ProcessStartInfo("/bin/sh", "-c \"exec python3 -m http.server " + port + " --bind 127.0.0.1 --directory '" + s + "' 2>'" + siteLog + "'\"");
            psi.UseShellExecute = false;
            site = Process.Start(psi);
            string url = "http://127.0.0.1:" + port + "/";
            File.WriteAllText(Path.Combine(dir, "app", "Updater.txt"),
                "title=" + title + "\n" + urlPrefix + "versionUrl=" + url + "version.txt\n" + urlPrefix + "downloadUrl=" + url + "Setup.exe\ninfoURL=" + url + "notes.txt\nregMain=" + RegMain + "\n");
            for (int i = 0; i < 50; i++)
            {
                try { new WebClient().DownloadString(url + "notes.txt"); return; }
                catch (WebException) { Thread.Sleep(100); }
            }
        }

        void SetInstalledVersion(string version)
        {
            using (var k = Registry.LocalMachine.CreateSubKey(RegMain))
                k.SetValue("Version", version);
        }

        string InstalledVersion()
        {
            using (var k = Registry.LocalMachine.OpenSubKey(RegMain))
                return k == null ? null : k.GetValue("Version") as string;
        }

        Process RunUpdater(params string[] args)
        {
            var psi = new ProcessStartInfo("mono", "Updater.exe " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            psi.WorkingDirectory = Path.Combine(dir, "app");
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["TMPDIR"] = Path.Combine(dir, "tmp");
            psi.EnvironmentVariables["windir"] = Path.Combine(Stubs, "WindowsCmd");
            psi.EnvironmentVariables["PATH"] = Path.Combine(Stubs, "WindowsShutdown") + ":" + Environment.GetEnvironmentVariable("PATH");
            return Process.Start(psi);
        }

        [Fact]
        public void CheckForUpdates_OffersNewerVersionFromSite_AndNothingWhenCurrent()
        {
            StartSite("2.1.0.0");
            SetInstalledVersion("2.0.0.0");

            var offer = new UpdaterManager(Path.Combine(dir, "app")).CheckForUpdates(false);

            Assert.Equal(new Version(2, 1, 0, 0), offer.AvailableVersion);
            Assert.Equal(new Version(2, 0, 0, 0), offer.CurrentVersion);
            Assert.Equal(new FileInfo(Path.Combine(dir, "site", "Setup.exe")).Length, offer.AvailableVersionSize);
            Assert.Equal("What is new", offer.Info);

            SetInstalledVersion("2.1.0.0");
            Assert.Null(new UpdaterManager(Path.Combine(dir, "app")).CheckForUpdates(false));
        }

        [Fact]
        public void RememberedYes_DownloadsRunsSetupAndRestartsUpdater()
        {
            StartSite("2.0.0.0");
            SetInstalledVersion("1.0.0.0");
            new UpdaterManager(Path.Combine(dir, "app")).SetUpdateChoice(UpdaterManager.UpdateChoiceEnum.YesPlease, "2.0.0.0");
            File.AppendAllText(Path.Combine(dir, "app", "Updater.txt"), "launch=/bin/sh\n");
            File.WriteAllText(Path.Combine(dir, "app", "launch.txt"), "-c \"echo started >> ../product.log\"");

            RunUpdater().WaitForExit(60000);

            // installUpdate.exe runs the setup, then starts the installed Updater again, which asks the site once more
            var until = DateTime.Now.AddSeconds(60);
            while (DateTime.Now < until && (InstalledVersion() != "2.0.0.0" ||
                File.ReadAllLines(siteLog).Count(l => l.Contains("GET /version.txt")) < 2))
                Thread.Sleep(200);
            Thread.Sleep(3000);
            Assert.Equal("2.0.0.0", InstalledVersion());
            // Two starts (before and after the install): the product started and the site asked once each
            Assert.Equal(2, File.ReadAllLines(Path.Combine(dir, "product.log")).Length);
            Assert.Equal(2, File.ReadAllLines(siteLog).Count(l => l.Contains("GET /version.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "tmp", "Zalrevel Medical", "Updater", "installUpdate.exe")));
            Assert.Contains("Installed 2.0.0.0", File.ReadAllText(Path.Combine(dir, "tmp", "Zalrevel Medical", "Updater", "setup.log")));
        }

        [Fact]
        public void RememberedNo_ForFullVersion_NewerFullVersionIsOfferedAgain()
        {
            StartSite("3.4.0.0", "big");
            SetInstalledVersion("3.3.0.0");
            new UpdaterManager(Path.Combine(dir, "app")).SetUpdateChoice(UpdaterManager.UpdateChoiceEnum.No, "3.4.0.0");

            Assert.True(RunUpdater().WaitForExit(60000));

            // 3.5.0.0 is not the version "No" was given for: the prompt stays open
            File.WriteAllText(Path.Combine(dir, "site", "version.txt"), "3.5.0.0\n");
            var p = RunUpdater();
            var until = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < until && File.ReadAllLines(siteLog).Count(l => l.Contains("GET /version.txt")) < 2)
                Thread.Sleep(200);
            bool exited = p.WaitForExit(5000);
            if (!exited)
                p.Kill();
            Assert.False(exited);
        }

        string WriteProcedure(string name, string steps)
        {
            string file = Path.Combine(dir, name);
            File.WriteAllText(file, "<?xml version=\"1.0\"?><InstallationProcedure><InstallingProduct>Demo</InstallingProduct><Title>Demo</Title>" +
                "<FolderPath>" + dir + "</FolderPath><Steps>" + steps + "</Steps></InstallationProcedure>");
            return file;
        }

        static string Step(string title, string exe, string args, string extra = "")
        {
            return "<InstallationStep><Title>" + title + "</Title><Executable>" + exe + "</Executable><Arguments>" + args +
                "</Arguments><ProgressWeight>1</ProgressWeight>" + extra + "</InstallationStep>";
        }

        [Fact]
        public void Procedure_RunsStepsWithConditions_AndReportsFailingStep()
        {
            string proc = WriteProcedure("proc.xml",
                Step("First", "echo", "$Product &gt;&gt; {PATH}/out.txt") +
                Step("Skipped", "echo", "no &gt;&gt; {PATH}/out.txt", "<Condition><Action>Product</Action><Value>Demo</Value><Operator>NOT_EQUAL</Operator></Condition>") +
                Step("Scripted", "echo", "yes &gt;&gt; {PATH}/out.txt", "<Condition><Script>echo ok</Script><Value>ok</Value><Operator>EQUAL</Operator></Condition>") +
                Step("SetReg", "echo", "x", "<Action>LSH_SetReg:HKEY_CURRENT_USER\\Software\\Zalrevel Medical\\Updater\\" + title + "\\Step:done</Action>") +
                Step("Fails", "exit", "7") +
                Step("Never", "echo", "never &gt;&gt; {PATH}/out.txt"));

            var p = RunUpdater("/runinstallationprocedure=" + proc, "isdetached");
            Assert.True(p.WaitForExit(60000));

            Assert.Equal(new[] { "Demo", "yes" }, File.ReadAllLines(Path.Combine(dir, "out.txt")));
            Assert.Equal("7", File.ReadAllText(Path.Combine(dir, "tmp", "installproc.ret.txt")));
            Assert.Contains("While calling Fails", File.ReadAllText(Path.Combine(dir, "tmp", "installproc.error.txt")));
            using (var k = Registry.CurrentUser.OpenSubKey("Software\\Zalrevel Medical\\Updater\\" + title))
                Assert.Equal("done", k.GetValue("Step"));
        }

        [Fact]
        public void Procedure_RebootAction_StoresRestAndResumesOnNextStart()
        {
            string proc = WriteProcedure("proc.xml",
                Step("Before", "echo", "before &gt;&gt; {PATH}/out.txt") +
                Step("Reboot", "echo", "x", "<Action>LSH_Reboot</Action>") +
                Step("After", "echo", "after &gt;&gt; {PATH}/out.txt"));

            Assert.True(RunUpdater("/runinstallationprocedure=" + proc, "isdetached").WaitForExit(60000));
            Assert.Contains("-r -t 0", File.ReadAllText(Path.Combine(dir, "tmp", "reboot.log")));
            Assert.Contains("<Title>After</Title>", File.ReadAllText(StoredProcedure));

            Assert.True(RunUpdater("/runinstallationprocedure=" + proc, "isdetached").WaitForExit(60000));
            Assert.Equal(new[] { "before", "after" }, File.ReadAllLines(Path.Combine(dir, "out.txt")));
            Assert.False(File.Exists(StoredProcedure));
            Assert.Equal("0", File.ReadAllText(Path.Combine(dir, "tmp", "installproc.ret.txt")));
        }

        [Fact]
        public void Procedure_ResumedRestFails_NextProcedureRunsItsOwnSteps()
        {
            string proc = WriteProcedure("proc.xml",
                Step("Reboot", "echo", "x", "<Action>LSH_Reboot</Action>") +
                Step("Fails", "exit", "7"));
            Assert.True(RunUpdater("/runinstallationprocedure=" + proc, "isdetached").WaitForExit(60000));
            Assert.True(RunUpdater("/runinstallationprocedure=" + proc, "isdetached").WaitForExit(60000));
            Assert.Equal("7", File.ReadAllText(Path.Combine(dir, "tmp", "installproc.ret.txt")));

            string other = WriteProcedure("other.xml", Step("Other", "echo", "other &gt;&gt; {PATH}/out.txt"));
            Assert.True(RunUpdater("/runinstallationprocedure=" + other, "isdetached").WaitForExit(60000));
            Assert.Equal(new[] { "other" }, File.ReadAllLines(Path.Combine(dir, "out.txt")));
        }
    }
}

/*
 * Drives the SimPad menu and its pages against the shared SimPadStandIn fixture, which answers ssh
 * and scp on loopback, while a NetworkServer on loopback carries the parameters. The menu test
 * walks one path. The device version is read over ssh, and the menu connects to the server. It is
 * then told EventBridgeReady and asks for the About watch list. Each menu command is mapped to its
 * page by StateMachine.GetNextStep, and a firmware repair request travels back through the server.
 * The other tests run private page methods through Invoke and then check the files the device
 * folder holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using GalbeZo;
using Xunit;

namespace ObbeNor.Tests
{
    /// <summary>
    /// Job 3: the device menu and the jobs behind it, against the SimPad stand-in (ssh/scp) and a GalbeZo
    /// server as the parameter bridge.
    /// </summary>
    [Collection("SimPad device")]
    public class DeviceMenuTests
    {
        /// <summary>
        /// Shared across every test of the collection, so all of them use one sshd and one device
        /// folder; files a test leaves under Root stay visible to later tests.
        /// </summary>
        private readonly SimPadStandIn device;

        /// <summary>
        /// xUnit supplies the collection fixture here; this class never builds or disposes it.
        /// </summary>
        public DeviceMenuTests(SimPadStandIn device)
        {
            this.device = device;
        }

        /// <summary>
        /// Finds a private instance method by name and runs it, dropping any return value; an
        /// unknown name makes GetMethod return null and the call throw NullReferenceException, and
        /// an overloaded name throws AmbiguousMatchException.
        /// </summary>
        private static void Invoke(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        [Fact]
        public void MenuReadsTheDeviceVersionConnectsTheBridgeAndLeadsToTheChosenPage()
        {
            // The bridge on the device offers the watch list, and reports itself ready once the menu is connected.
            NetworkServer bridge = new NetworkServer(new ParameterControllerList(), "127.0.0.1", 7558);
            // The watch list starts empty, so the prefix poll further down only passes once the
            // menu has written it.
            bridge.ValueParamController.Add(new Parameter("BridgeVS2ParameterWatches", ""));
            bridge.ValueParamController.Add(new Parameter("BridgeVS2ParameterToManikin", new ListType()));
            try
            {
                SimPadViewModel menu = new SimPadViewModel(device.Device());
                menu.Start(CancellationToken.None);

                // 6.2.1 is the text the fixture writes to opt/simpad/etc/system-version, so this
                // checks that Start read it over ssh and parsed it into a Version.
                Assert.Equal(new Version(6, 2, 1), menu.DeviceVersion);
                // Polls every 20 ms for up to 10 seconds; the assertion inside the loop fails the
                // test once the deadline passes instead of letting it hang.
                DateTime end = DateTime.UtcNow.AddSeconds(10);
                while (bridge.NumConnectedClients == 0)
                {
                    Assert.True(DateTime.UtcNow < end, "the menu did not connect the bridge");
                    Thread.Sleep(20);
                }
                Thread.Sleep(300);
                // EventBridgeReady is added only after a client is connected, and the watch list
                // request polled for next follows it.
                bridge.ValueParamController.Add(new Parameter("EventBridgeReady", true));
                end = DateTime.UtcNow.AddSeconds(10);
                // Only the prefix is checked, so the menu may append further names to the comma
                // separated watch list.
                while (!((string)bridge.ValueParamController.getParameterReference("BridgeVS2ParameterWatches").getValue()).StartsWith("LinkBoxName,BUSerial,SimulatorSerial"))
                {
                    Assert.True(DateTime.UtcNow < end, "the bridge was not asked to watch the About parameters");
                    Thread.Sleep(20);
                }

                // Each entry pairs a getter for a menu command with the page type GetNextStep must
                // return after that command runs.
                var choices = new Dictionary<Func<SimPadViewModel, System.Windows.Input.ICommand>, Type>()
                {
                    { m => m.UpgradeCommand, typeof(SimPadUpgradeChoiceViewModel) },
                    { m => m.GetLogFileCommand, typeof(SimPadGetUpdateLogFileViewModel) },
                    { m => m.GetTechnicalLogFileCommand, typeof(SimPadGetTechnicalLogFileViewModel) },
                    { m => m.SetZalrevelSerialNumberCommand, typeof(SimPadSetZalrevelSerialNumberViewModel) },
                    { m => m.StartCanConfiguratorCommand, typeof(SimPadStartCanConfiguratorViewModel) },
                    { m => m.AboutLinkBoxCommand, typeof(SimPadAboutViewModel) },
                };
                foreach (var choice in choices)
                {
                    // The command records the choice on the menu and GetNextStep reads it, so the
                    // command must run first; the history holds only the menu each time.
                    choice.Key(menu).Execute(null);
                    WizardStep next = StateMachine.GetNextStep(menu, new Stack<WizardStep>(new WizardStep[] { menu }));
                    Assert.IsType(choice.Value, next);
                }

                // Firmware repair: the device lists the firmware it holds, the user picks SimMom and starts.
                ListType fromManikin = new ListType();
                // Two entries separated by a semicolon; the first has SW=2.1.0, the version the
                // repair page must report, and its Manikin value is the one expected in the
                // request.
                fromManikin["ManikinUpdateInfos"] = "Manikin=22,SW=2.1.0;Manikin=20,SW=1.0";
                bridge.ValueParamController.Add(new Parameter("BridgeVS2ParameterFromManikin", fromManikin));
                // Reuses the deadline set before the watch list poll; it is not renewed, so the
                // remaining waits share what is left of those 10 seconds.
                while (menu.GarmeLix.ParameterManager[VSParameterEnum.ManikinUpdateInfos] == null)
                {
                    Assert.True(DateTime.UtcNow < end, "the firmware list did not arrive");
                    Thread.Sleep(20);
                }
                menu.ForceUpgradeSimulatorCommand.Execute(null);
                SimPadForceUpgradeSimViewModel repair = Assert.IsType<SimPadForceUpgradeSimViewModel>(StateMachine.GetNextStep(menu, new Stack<WizardStep>(new WizardStep[] { menu })));
                // 2.1.0 comes from the SW field of the first listed entry, parsed into a three
                // part Version.
                Assert.Equal(new Version(2, 1, 0), repair.SimMomSwVersion);
                // Holding the reference taken before the selection checks that this same command
                // instance becomes executable once a simulator is chosen.
                System.Windows.Input.ICommand start = repair.StartForceUpgradeSimulatorCommand; // bound by the view first
                repair.SelectSimulatorCommand.Execute("SimMom");
                Assert.True(start.CanExecute(null));
                start.Execute(null);
                Parameter toManikin = bridge.ValueParamController.getParameterReference("BridgeVS2ParameterToManikin");
                // The request is written into the ToManikin list on the server; the loop waits
                // until its ManikinUpdate key shows up.
                while (!((ListType)toManikin.getValue()).ContainsKey("ManikinUpdate"))
                {
                    Assert.True(DateTime.UtcNow < end, "the repair request did not reach the bridge");
                    Thread.Sleep(20);
                }
                // The Manikin value matches the entry listed with SW=2.1.0, and the update type is
                // FORCE.
                Assert.Equal("Manikin=22,UpdateType=FORCE", ((ListType)toManikin.getValue())["ManikinUpdate"]);
                menu.Stop(StopMethod.Close);
            }
            finally
            {
                // Runs even when an assertion fails, so port 7558 is released for later tests.
                bridge.Dispose();
            }
        }

        [Fact]
        public void UpgradeOverLanCopiesTheFileAndRunsTheInstallerOnTheDevice()
        {
            // The file sits in the fixture's Dir but outside the device Root, so only the copy can
            // put it on the device.
            string file = Path.Combine(device.Dir, "SimPadLinkBox_plus_6.3.0.spu");
            // 100000 bytes cycling through 0 to 255, so the checksum covers more than one block of
            // content.
            File.WriteAllBytes(file, Enumerable.Range(0, 100000).Select(i => (byte)i).ToArray());
            // Lowercase hex without dashes, the form the installer log line carries.
            string md5 = BitConverter.ToString(MD5.Create().ComputeHash(File.ReadAllBytes(file))).Replace("-", "").ToLower();
            // Target version 6.3.0, device version 6.2.1, then the local file to send.
            SimPadUpgradeViewModel upgrade = new SimPadUpgradeViewModel(device.Device(), new Version(6, 3, 0), new Version(6, 2, 1), file);

            // CopyByLAN is private and runs to completion here: it copies the file over scp and
            // then starts the installer over ssh.
            Invoke(upgrade, "CopyByLAN");

            // Whatever the local name, the copy lands as simpad-plus-upgrade.spu, and the
            // installer logs that name with the file's checksum.
            Assert.Contains("install simpad-plus-upgrade.spu " + md5, File.ReadAllText(Path.Combine(device.Root, "var/log/vs2-install.log")));
            // The uploaded file is removed from the home folder once installed.
            Assert.False(File.Exists(Path.Combine(device.Root, "home/simpad/simpad-plus-upgrade.spu")));
            Assert.StartsWith("Please wait while updating", upgrade.Message);

            // Without a file to send, the copy fails and the installer is not started.
            SimPadUpgradeViewModel missing = new SimPadUpgradeViewModel(device.Device(), new Version(6, 3, 0), new Version(6, 2, 1), file + ".gone");
            // A path that does not exist makes the copy fail before anything runs on the device.
            Invoke(missing, "CopyByLAN");
            Assert.StartsWith("Copying upgrade file to SimPad has failed", missing.Message);
        }

        [Fact]
        public void TechnicalLogIsGeneratedOnTheDeviceAndFetchedAndTheSerialIsWritten()
        {
            File.WriteAllText(Path.Combine(device.Root, "serial-check"), "");
            string folder = Path.Combine(device.Dir, "logs");
            Directory.CreateDirectory(folder);
            SimPadGetTechnicalLogFileViewModel log = new SimPadGetTechnicalLogFileViewModel(device.Device());
            // GenerateLogFile must run before Download, since Download fetches what generation
            // left on the device.
            Invoke(log, "GenerateLogFile");
            Invoke(log, "Download", folder);
            // spu-sysinfo.dat carries the system version the fixture wrote, so the fetched file
            // was produced from the device folder.
            Assert.Contains("system-version: 6.2.1", File.ReadAllText(Path.Combine(folder, "spu-sysinfo.dat")));

            // The serial holds a space and an apostrophe, checking that the value arrives
            // unchanged through the remote command.
            SimPadSetZalrevelSerialNumberViewModel serial = new SimPadSetZalrevelSerialNumberViewModel(device.Device()) { SerialNumber = "ZM 42'x" };
            serial.SetSerialNumberCommand.Execute(null);
            // The serial is written with a trailing newline into nvram/LM_MANIKIN_SERIAL.
            Assert.Equal("ZM 42'x\n", File.ReadAllText(Path.Combine(device.Root, "nvram/LM_MANIKIN_SERIAL")));
            // Setting the serial also schedules a reboot one second later through systemd-run.
            Assert.Contains("systemd-run --on-active=1 reboot", File.ReadAllText(Path.Combine(device.Root, "var/log/systemd.log")));
            Assert.True(serial.IsReadyForNext);
        }

        [Fact]
        public void SerialComesFromTheUpdateFileNameAndIsEmptyWithoutOne()
        {
            // Neither nvram nor vs2-vpd holds the serial: the name of the update file in /data gives it.
            SimPadUploader uploader = new SimPadUploader(SimPadDevice.PlatformType.PT_SIMPAD_PLUS, "127.0.0.1", TimeSpan.FromMinutes(1));
            string file = Path.Combine(device.Root, "data", "SimPad_Update_ZM4711.dat");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "");
            // The serial is the part of the file name between SimPad_Update_ and .dat:
            // SimPad_Update_ZM4711.dat gives ZM4711.
            Assert.Equal("ZM4711", uploader.GetSerial(SimPadDevice.PlatformType.PT_SIMPAD_PLUS));

            // Without one the serial is empty, so the update log page falls back to the serial from discovery.
            File.Delete(file);
            Assert.Equal("", uploader.GetSerial(SimPadDevice.PlatformType.PT_SIMPAD_PLUS));
        }
    }
}

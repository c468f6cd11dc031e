/*
 * Exercises wizard pages that need no device. Page transitions are checked through
 * StateMachine.GetNextStep. The upgrade choice page runs against an HttpListener on loopback that
 * serves the update list and a firmware size. The lookup of an upgrade file installed beside the
 * program is tested while the shared updates folder is absent, and the About text is read from
 * assembly attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace ObbeNor.Tests
{
    /// <summary>
    /// Jobs 2-4 that need no device: the help pages, the firmware download offer and About.
    /// </summary>
    public class WizardTests
    {
        /// <summary>
        /// Builds a history with a DiscoveryViewModel beneath the step, then asks which page
        /// follows the step.
        /// </summary>
        private static WizardStep Next(WizardStep step)
        {
            return StateMachine.GetNextStep(step, new Stack<WizardStep>(new[] { (WizardStep)new DiscoveryViewModel(), step }));
        }

        [Fact]
        public void HelpPagesAndAFoundSimMan3GLeadToTheirNextPages()
        {
            HelpFindSimulatorsViewModel help = new HelpFindSimulatorsViewModel(null);
            help.SelectedHelpType = HelpFindSimulatorsViewModel.HelpFindSimulatorType.SimMan3G;
            // The chosen help type alone decides the next page: SimMan3G leads to
            // HelpFind3GViewModel, Linkbox to HelpFindLinkboxViewModel.
            Assert.IsType<HelpFind3GViewModel>(Next(help));
            help.SelectedHelpType = HelpFindSimulatorsViewModel.HelpFindSimulatorType.Linkbox;
            Assert.IsType<HelpFindLinkboxViewModel>(Next(help));
            Assert.IsType<DiscoveryViewModel>(Next(new HelpFindLinkboxViewModel()));

            DiscoveryViewModel discovery = new DiscoveryViewModel();
            discovery.ManikinInfo = new ManikinInfo("TestSim", ManikinFamilyType.SimMan3GFamily, IPAddress.Loopback, "127.0.0.1", true);
            // With a SimMan3G family simulator selected, discovery leads to the 3G help page,
            // which carries the same ManikinInfo.
            HelpFind3GViewModel page = Assert.IsType<HelpFind3GViewModel>(StateMachine.GetNextStep(discovery, new Stack<WizardStep>(new WizardStep[] { discovery })));
            Assert.Equal("TestSim", page.ManikinInfo.Name);
        }

        [Fact]
        public void UpgradeChoiceOffersTheNewerFirmwareListedOnTheUpdateSite()
        {
            // Stand-in for the update site on loopback: updates.json and the firmware's size.
            HttpListener site = new HttpListener();
            site.Prefixes.Add("http://127.0.0.1:18089/");
            site.Start();
            Thread server = new Thread(() =>
            {
                // Serves exactly two requests, the update list and one for the firmware, then the
                // thread ends.
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext context = site.GetContext();
                    // The plus entry's version 6.3-2 is expected below as 6.3.2, and the classic
                    // entry does not apply to a Plus device; any other path is taken as the
                    // firmware and gets 1234 zero bytes.
                    byte[] body = context.Request.Url.AbsolutePath.EndsWith("updates.json")
                        ? Encoding.UTF8.GetBytes("{\"updates\":[{\"simpadtype\":\"classic\",\"version\":\"7.0\",\"url\":\"http://127.0.0.1:18089/c.vs2\"},"
                            + "{\"simpadtype\":\"plus\",\"version\":\"6.3-2\",\"info\":\"\",\"url\":\"http://127.0.0.1:18089/plus.spu\",\"md5\":\"\"}]}")
                        : new byte[1234];
                    // The length is set for every method, so a HEAD request learns the size
                    // without a body.
                    context.Response.ContentLength64 = body.Length;
                    if (context.Request.HttpMethod != "HEAD")
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true };
            server.Start();
            try
            {
                MDNSServices.MDNSServiceItem item = new MDNSServices.MDNSServiceItem("Bed 7._simpad._ssh._tcp.local", "simpadplus-bed7.local", 22);
                item.SetTxt(new[] { "pf=PT_SIMPAD_PLUS" });
                item.Addresses.Add(new MDNSServices.MDNSServiceItemLocation(IPAddress.Loopback, 1));
                SimPadUpgradeChoiceViewModel choice = new SimPadUpgradeChoiceViewModel(new SimPadViewModel(new SimPadDevice(item, ManikinFamilyType.SimPad)));
                // The device's 6.2.1 is older than the listed 6.3.2, so a download must be
                // offered.
                choice.DeviceVersion = new Version(6, 2, 1);

                // Start runs the update check to completion before the assertions below.
                choice.Start(CancellationToken.None);

                Assert.True(choice.IsInitialized);
                Assert.True(choice.CanDownload);
                Assert.Equal(new Version(6, 3, 2), choice.DownloadVersion);
                Assert.False(choice.CanUpgrade);
            }
            finally
            {
                site.Close();
            }
        }

        [Fact]
        public void InstalledUpgradeFileIsFoundWithoutTheSharedUpdatesFolder()
        {
            // The upgrade file installed beside the program; nothing was downloaded yet, so
            // <CommonApplicationData>/Zalrevel Medical/SFNW/Updates does not exist.
            string file = Path.Combine(Constants.ExecutingAssemblyPath, Constants.SimUpdateUpgradeFileName(SimPadDevice.PlatformType.PT_SIMPAD_PLUS));
            string versionFile = Path.Combine(Constants.ExecutingAssemblyPath, Constants.SimUpdateUpgradeVersionFileName(SimPadDevice.PlatformType.PT_SIMPAD_PLUS));
            File.WriteAllText(file, "");
            // The version file holds 6.4.0 with a trailing newline, which must be trimmed before
            // it parses as a Version.
            File.WriteAllText(versionFile, "6.4.0\n");
            try
            {
                Version version;
                string upgradeFile;
                // Succeeds from the two files beside the program alone, reading the version from
                // the version file.
                Assert.True(SimPadUSBViewModel.InstallerSimPadVersion(SimPadDevice.PlatformType.PT_SIMPAD_PLUS, true, out version, out upgradeFile));
                Assert.Equal(new Version(6, 4, 0), version);
            }
            finally
            {
                File.Delete(file);
                // Both files are removed even on failure, so no other test finds them beside the
                // program.
                File.Delete(versionFile);
            }
        }

        [Fact]
        public void AboutDescribesTheProgramFromItsAssemblyAttributes()
        {
            string text = AboutViewModel.GetFullDescription();
            Assert.Contains("Program Copyright: Copyright", text);
            Assert.Contains("Program Description: Finds SimPad", text);
        }
    }
}

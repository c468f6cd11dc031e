using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using RouterWRN500StandIn;
using Xunit;

namespace JaltaVik.Tests
{
    /// <summary>
    /// Walks the wizard's steps as StateMachine joins them, headless (no WPF under Mono), against
    /// the router stand-in on 127.0.0.1:80.
    /// </summary>
    [Collection("Router")]
    public class WizardTests : IDisposable
    {
        readonly RouterStandIn stand;
        /// <summary>
        /// Every step returned by Next is pushed here, and the whole stack is passed to GetNextStep
        /// on each call.
        /// </summary>
        readonly Stack<WizardStep> steps = new Stack<WizardStep>();

        public WizardTests()
        {
            // Only RouterPassword is set. The router address reaches the code through
            // FirstViewModel.RouterIPAddress and FindRouter's arguments.
            Tools.AppSettings = new NameValueCollection { { "RouterPassword", "pw" } };
            stand = new RouterStandIn(IPAddress.Loopback, 80) { Password = "pw" };
            stand.Start();
        }

        public void Dispose()
        {
            stand.Dispose();
        }

        WizardStep Next(WizardStep step)
        {
            WizardStep next = StateMachine.GetNextStep(step, steps);
            steps.Push(next);
            return next;
        }

        /// <summary>
        /// First step in manual mode, then the router part of DiscoveryViewModel.Start (its
        /// system information batch file and dialogs are Windows-only).
        /// </summary>
        DiscoveryViewModel Discover()
        {
            var first = (FirstViewModel)Next(null);
            first.DetectionMode = DetectionModeEnum.Manual;
            first.RouterIPAddress = "127.0.0.1";
            var discovery = (DiscoveryViewModel)Next(first);

            object[] args = { CancellationToken.None, null, null, null, null, false, "127.0.0.1", false };
            Assert.True((bool)typeof(DiscoveryViewModel).GetMethod("FindRouter", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args));
            // These writes make discovery.Router and discovery.RouterData return the router that
            // was found.
            Set(discovery, "router", args[2]);
            Set(discovery, "routerData", args[3]);
            Set(discovery, "isRouterFound", true);
            Set(discovery, "requireConfigurationReset", !(bool)args[4]);
            // Every page is read once, so RouterData holds stand's current values before the next
            // step is chosen. Read failures are not checked here.
            foreach (var page in discovery.RouterData.RouterPages)
            {
                string description;
                discovery.Router.GetRouterPage(page, out description);
            }
            return discovery;
        }

        static void Set(object o, string field, object value)
        {
            // GetField returns null for an unknown name, so a renamed private field throws
            // NullReferenceException here.
            o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
        }

        /// <summary>
        /// Runs a step's job; the router restart wait is cut short once it starts.
        /// </summary>
        static void Run(WizardStepWithMessage step)
        {
            var cts = new CancellationTokenSource();
            // The handler cancels once Details mentions waiting or Message begins with Restarting
            // router, so the test does not sit through the real restart delay. Because && binds
            // tighter than ||, each null check guards only its own test.
            step.PropertyChanged += (o, e) =>
            {
                if (step.Details != null && step.Details.Contains("Waiting on the") || step.Message != null && step.Message.StartsWith("Restarting router,"))
                    cts.Cancel();
            };
            // The asserts after Run rely on Start having finished its work by the time it returns.
            step.Start(cts.Token);
        }

        [Fact]
        public void DetectsRouterAndOffersSetupChoices()
        {
            var discovery = Discover();
            // With stand's defaults no reset is required, and CheckConfiguration accepts the data.
            Assert.False(discovery.RequireConfigurationReset);
            Assert.True(ConfigurationApplyViewModel.CheckConfiguration(discovery.RouterData));

            var choices = Assert.IsType<SetupChoicesViewModel>(Next(discovery));
            // With stand's default values, the choices step is in access point mode, needs no
            // network setup, and finds the firmware up to date.
            Assert.True(choices.IsAPMode);
            Assert.False(choices.RequireConfigureNetwork);
            Assert.False(choices.IsFirmwareOutOfDate);
        }

        [Fact]
        public void RouterThatNeedsRestartIsRestarted()
        {
            // With a restart pending on stand, the wizard is expected to restart the router once
            // and then land on ErrorViewModel.
            stand.PendingRestart = true;
            var discovery = Discover();
            Assert.IsType<ErrorViewModel>(Next(discovery));
            Assert.Equal(1, stand.Restarts);
        }

        [Fact]
        public void ConfiguresAccessPointMode()
        {
            var choices = (SetupChoicesViewModel)Next(Discover());
            // The command selects network setup, so the steps that follow in access point mode are
            // name, basic, internet and apply.
            choices.ConfigureNetworkCommand.Execute(null);
            var name = Assert.IsType<ManikinNameViewModel>(Next(choices));
            name.Name = "Ward-7";
            var basic = Assert.IsType<APBasicViewModel>(Next(name));
            basic.Passphrase = "secret-pass";
            var internet = Assert.IsType<APInternetViewModel>(Next(basic));
            internet.SegmentIP = "169";
            var apply = Assert.IsType<APApplyViewModel>(Next(internet));

            Run(apply);
            Assert.Equal("Ward-7", stand.SSID);
            Assert.Equal("secret-pass", stand.Psk);
            Assert.Equal("192.168.169.254", stand.LanIP);
            Assert.Equal(2, stand.Dhcp);
            // Posts keeps the order of the requests, so TakeWhile below looks only at posts made
            // before the first wireless setup form.
            Assert.Equal(1, stand.Restarts);
            // The configuration was backed up before the changes.
            Assert.Contains(stand.Posts.TakeWhile(p => p.Key != "/goform/formWlanSetup"), p => p.Key == "/goform/formSaveConfig");
        }

        [Fact]
        public void NextWaitsForValidInput()
        {
            // Automatic detection needs no address, so a bad manual one no longer blocks Next.
            var first = new FirstViewModel();
            first.DetectionMode = DetectionModeEnum.Manual;
            first.RouterIPAddress = "router";
            // The manual address router is not an IP address, so Next stays disabled. Choosing
            // Auto enables it and empties ValidationMessage.
            Assert.False(first.IsReadyForNext);
            first.DetectionMode = DetectionModeEnum.Auto;
            Assert.True(first.IsReadyForNext);
            Assert.Equal("", first.ValidationMessage);

            // The router's stored passphrase (empty here) is checked when the step starts.
            var choices = (SetupChoicesViewModel)Next(Discover());
            choices.ConfigureNetworkCommand.Execute(null);
            var name = Assert.IsType<ManikinNameViewModel>(Next(choices));
            name.Name = "Ward-7";
            var basic = Assert.IsType<APBasicViewModel>(Next(name));
            basic.Start(CancellationToken.None);
            Assert.False(basic.IsReadyForNext);

            // Unselecting the network leaves no site for the next step.
            var network = new ClientNetworkViewModel(null, null);
            network.Site = Site.CreateDefaultNetwork("Ward 9");
            network.Site = null;
            Assert.False(network.IsReadyForNext);
        }

        [Fact]
        public void ClientModeJoinsTheChosenNetwork()
        {
            // With these stand settings the wizard takes the client path, so network setup leads
            // to the band step.
            stand.RouterMode = 1;
            stand.Dhcp = 0;
            stand.LanGateway = "192.168.169.254";
            var discovery = Discover();
            var choices = (SetupChoicesViewModel)Next(discovery);
            Assert.False(choices.RequireConfigureNetwork);
            choices.ConfigureNetworkCommand.Execute(null);
            var band = Assert.IsType<ClientBandViewModel>(Next(choices));
            // stand's default band support is read as CableAndBand5G.
            Assert.Equal(NetworkSupportEnum.CableAndBand5G, band.NetworkSupport);
            var network = Assert.IsType<ClientNetworkViewModel>(Next(band));
            // HiddenNetwork names a network that is not in the survey, and the security step
            // defaults to WPA2 for it.
            network.HiddenNetwork = "Ward 9";
            var security = Assert.IsType<ClientSecurityViewModel>(Next(network));
            Assert.Equal(EncryptionEnum.WPA2, security.Encryption);

            // Validation: WPA + WPA2 needs a key, hex keys of either case, no curly quote.
            security.Encryption = EncryptionEnum.WPAMixed;
            Assert.False(security.Validate());
            security.WpaPassphrase = "abc\u201ddefgh";
            Assert.False(security.Validate());
            security.WpaFormat = WpaFormatEnum.Hex64Characters;
            // 64 hex digits mixing lower-case a and upper-case F pass in Hex64Characters format.
            security.WpaPassphrase = new string('a', 32) + new string('F', 32);
            Assert.True(security.Validate());

            // ClientApplyViewModel.Start ends in a WPF message box (not under Mono): its name apply, made as it makes it.
            var apply = Assert.IsType<ClientApplyViewModel>(Next(security));
            // The private ssid field is read and sent through ApplyBasic, keeping the band support
            // the data already holds.
            string ssid = (string)typeof(ClientApplyViewModel).GetField("ssid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(apply);
            var data = discovery.RouterData;
            Assert.True(data.ApplyBasic(CancellationToken.None, discovery.Router, data.CreateBasicApplyData(data.BandSupport, false, ssid, false, 0, true)));
            Assert.Equal("Ward 9", stand.SSID);
        }

        [Fact]
        public void ClientBandChangeReadsBack()
        {
            stand.RouterMode = 1;
            // BandSupport 1 with Band 10 is the starting state, and choosing CableAndBand5G must
            // change what the router reports.
            stand.BandSupport = 1;
            stand.Band = 10;
            var discovery = Discover();
            var choices = (SetupChoicesViewModel)Next(discovery);
            choices.ConfigureNetworkCommand.Execute(null);
            var band = Assert.IsType<ClientBandViewModel>(Next(choices));
            band.NetworkSupport = NetworkSupportEnum.CableAndBand5G;
            // Run cancels the step during its restart wait, so the test reads the pages again
            // itself.
            Run(Assert.IsType<ClientBandApplyViewModel>(Next(band)));

            // The step's refresh after the router's restart wait.
            foreach (var page in discovery.RouterData.RouterPages)
            {
                string description;
                Assert.True(discovery.Router.GetRouterPage(page, out description), description);
            }
            Assert.Equal(BandSupportEnum.Band5G, discovery.RouterData.BandSupport);
        }

        [Fact]
        public void ResetRestoresFactorySettings()
        {
            stand.SSID = "Changed";
            stand.LanIP = "192.168.169.254";
            var choices = (SetupChoicesViewModel)Next(Discover());
            // The choice as the user confirms it (its confirmation box is WPF).
            choices.ForceNextObject = SetupChoicesEnum.ResetConfiguration;
            // Starting with the forced choice makes Next return the configuration apply step for a
            // reset.
            choices.Start(CancellationToken.None);
            Run(Assert.IsType<ConfigurationApplyViewModel>(Next(choices)));
            // The reset brings the SSID and LAN address back to Simulator3G and 192.168.170.254.
            Assert.Equal("Simulator3G", stand.SSID);
            Assert.Equal("192.168.170.254", stand.LanIP);
        }

        [Fact]
        public void SavesAndRestoresConfiguration()
        {
            var discovery = Discover();
            string file = Path.Combine(Path.GetTempPath(), "jaltavik-test-backup.dat");
            // The save step writes the router's configuration to file, and IsReadyForNext shows
            // that it finished.
            var save = new ConfigurationSaveViewModel(discovery.Router, file);
            save.Start(CancellationToken.None);
            Assert.True(save.IsReadyForNext);

            stand.SSID = "Changed";
            // Given the file, the apply step is expected to restore the saved SSID and restart the
            // router once.
            var restore = new ConfigurationApplyViewModel(discovery.Router, discovery.RouterData, file);
            Run(restore);
            Assert.Equal("Simulator3G", stand.SSID);
            Assert.Equal(1, stand.Restarts);
            File.Delete(file);
        }

        [Fact]
        public void AboutTextsAndBackupNames()
        {
            Assert.Contains("Copyright", AboutViewModel.GetFullDescription());
            Assert.Equal("Router is found.", Localization.Translate("Router is found."));
            // TranslateEnum returns the display text for the value, here the passphrase format
            // with its length range.
            Assert.Equal("Passphrase - (8-63 characters)", Localization.TranslateEnum(WpaFormatEnum.Passphrase));

            var data = RouterWRN500.RouterWRN500Factory.CreateRouterData();
            string name = Path.GetFileName(RouterSettings.NewRouterSettingsFileName(data));
            // The backup name is WRN500 and the router mode, then eight digits and six digits,
            // ending in .dat.
            Assert.Matches(@"^WRN500-RouterMode-\d{8}-\d{6}\.dat$", name);
        }
    }
}

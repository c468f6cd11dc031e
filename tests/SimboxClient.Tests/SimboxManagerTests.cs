/*
 * Tests the scenario and licensing client against a device id that a shared class fixture makes
 * once for the test product. No whitelist is ever written, so every call gated by one is expected
 * to refuse. MakeScenario writes encrypted scenario archives into the fixture's temp folder
 * through SaveScenarioDirect. The tests read back their headers, comments and scripts, check how
 * files are classified, and run a store sync against a local portal server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Simbox.Client;
using Simbox.Scenario;
using SimStorePortalStandIn;
using Xunit;

namespace SimboxClient.Tests
{
    /// <summary>
    /// Gives the test product a device id the way the repair tool does (Licensing.repairHardwareId)
    /// and removes its files afterwards. No whitelist is made for it.
    /// </summary>
    public class DeviceFixture : IDisposable
    {
        /// <summary>
        /// The product name under which the id is made; the expected DeviceId prefix is built from
        /// it.
        /// </summary>
        public const string Product = "SimboxClientTest";
        public readonly string Temp = Path.Combine(Path.GetTempPath(), "SimboxClientTests-" + Guid.NewGuid().ToString("N"));
        static readonly string CommonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        /// <summary>
        /// Used only to find the folder that Remove deletes.
        /// </summary>
        public static readonly string Sid = Path.Combine(CommonData, "Zalrevel Medical", Product, Product + ".sid");
        /// <summary>
        /// The file whose bytes the tamper test flips and then restores; Remove also clears its
        /// folder.
        /// </summary>
        public static readonly string Dis = Path.Combine(CommonData, "Install Tech", "tseTtneilCxobmiS", "tseTtneilCxobmiS.dis");

        public DeviceFixture()
        {
            // Clearing first means the id comes from this run's repair, not from files left on the
            // machine.
            Remove();
            Directory.CreateDirectory(Temp);
            SimboxManager.RegisterLogWriteCallback(s => { });
            Assert.True(new Licensing(Product).repairHardwareId());
            // The version 2.3 becomes part of the id, so DeviceId starts with the product name
            // followed by _2.3_.
            SimboxManager.InitDeviceId(Product, 2.3);
        }

        void Remove()
        {
            foreach (var d in new[] { Path.GetDirectoryName(Sid), Path.GetDirectoryName(Dis) })
                if (Directory.Exists(d))
                    Directory.Delete(d, true);
        }

        public void Dispose()
        {
            Remove();
            Directory.Delete(Temp, true);
        }
    }

    /// <summary>
    /// xUnit builds one DeviceFixture for all tests in this class and disposes it after the last
    /// one, so the tests share the id and the temp folder.
    /// </summary>
    public class SimboxManagerTests : IClassFixture<DeviceFixture>
    {
        readonly DeviceFixture fx;

        public SimboxManagerTests(DeviceFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>
        /// Saves a scenario under Temp with a new guid and the comment "made by &lt;name&gt;", and
        /// returns the path. The guid is handed out because decrypting the script needs it. The
        /// save leaves a ZipOutputStream open, which must be closed to finish the archive.
        /// </summary>
        string MakeScenario(string name, string script, bool tweakable, out Guid guid)
        {
            var header = new ScenarioHeader { guid = Guid.NewGuid(), tweakable = tweakable, comment = "made by " + name };
            guid = header.guid;
            var file = Path.Combine(fx.Temp, name);
            ZipOutputStream stream;
            Assert.Equal(Result.Ok, SimboxManager.SaveScenarioDirect(header, script, file, out stream));
            stream.Close();
            return file;
        }

        [Fact]
        public void DeviceIdComesFromThisMachineAndBreaksWhenItsFileIsTampered()
        {
            Assert.True(SimboxManager.HasDeviceId(DeviceFixture.Product));
            Assert.False(SimboxManager.HasDeviceId("SimboxClientTestNoId"));
            Assert.StartsWith(DeviceFixture.Product + "_2.3_", SimboxManager.DeviceId());

            // The list then holds two ids: a generated four-hex-digit one first, and then the one
            // passed in.
            SimboxManager.CreateExternalLicensingHardwareId(new List<string> { "AB12" });
            var ids = SimboxManager.GetExternalLicensingHardwareIds();
            Assert.Equal(2, ids.Count);
            Assert.Matches("^[0-9A-F]{4}$", ids[0]);
            Assert.Equal("AB12", ids[1]);

            // Flipping the lowest bit of byte 20 of the .dis file is enough to make HasDeviceId
            // fail. The original bytes are written back in finally so later tests still find a
            // valid id.
            var saved = File.ReadAllBytes(DeviceFixture.Dis);
            var bad = (byte[])saved.Clone();
            bad[20] ^= 1;
            File.WriteAllBytes(DeviceFixture.Dis, bad);
            try
            {
                Assert.False(SimboxManager.HasDeviceId(DeviceFixture.Product));
            }
            finally
            {
                File.WriteAllBytes(DeviceFixture.Dis, saved);
            }
            Assert.True(SimboxManager.HasDeviceId(DeviceFixture.Product));
        }

        /// <summary>
        /// Starts a sync that answers Ok to every file list, then polls SyncTick every 50 ms until
        /// the result leaves SyncInProgress or 30 s pass. SyncAbort always runs; on timeout,
        /// SyncInProgress itself is returned.
        /// </summary>
        static Result RunSync()
        {
            SimboxManager.SyncStart(files => SyncAnswer.Ok);
            int progress;
            string current;
            List<string> failed;
            Result r;
            var until = DateTime.UtcNow.AddSeconds(30);
            do
            {
                Thread.Sleep(50);
                r = SimboxManager.SyncTick(out progress, out current, out failed);
            } while (r == Result.SyncInProgress && DateTime.UtcNow < until);
            SimboxManager.SyncAbort();
            return r;
        }

        [Fact]
        public void StoreSyncIsRefusedForThisDevice()
        {
            // The portal listens on a fixed loopback port, which must be free while this test
            // runs.
            using (var portal = new PortalServer("http://127.0.0.1:47815/"))
            {
                portal.Start();
                Assert.Equal(Result.UnknownDevice, RunSync());
                // Exactly one request reached the portal, and the device key it carried is this
                // machine's DeviceId.
                Assert.Equal(1, portal.RequestCount);
                Assert.Equal(SimboxManager.DeviceId(), portal.LastDeviceKey);
            }
            // The refused sync records no last-synced value, so it stays empty.
            Assert.Equal("", SimboxManager.GetLastSynced());
            // Nobody listening: the connection error is reported as NoConnection.
            Assert.Equal(Result.NoConnection, RunSync());
        }

        [Fact]
        public void LicenceChecksRefuseWithoutWhitelist()
        {
            var plain = Path.Combine(fx.Temp, "plain.sce");
            // A plain text file with a code-generator line is reported as not a store file, rather
            // than as unlicensed.
            File.WriteAllText(plain, "# Code generator: 4.0-SimMan");
            Assert.Equal(Result.NotSimStore, SimboxManager.CheckLicense(plain));

            Guid guid;
            var file = MakeScenario("licensed.scb", "set hr 80", false, out guid);
            // No SimBaby id: refused, and the host keeps running; with a SimSW id the SimSW whitelist is asked too.
            Assert.Equal(SimboxManager.HasDeviceId("SimSW") ? Result.WhiteListNotFound : Result.NoLicense, SimboxManager.CheckLicense(file));

            string folder = "";
            // Unzip and load both stop at the missing whitelist and leave their outputs empty: the
            // folder stays "", the zip is null and the script is "".
            Assert.Equal(Result.WhiteListNotFound, SimboxManager.UnzipScenario(file, ref folder));
            Assert.Equal("", folder);
            object cookie;
            string script;
            ZipFile zip;
            Assert.Equal(Result.WhiteListNotFound, SimboxManager.LoadScenarioDirect(file, false, out cookie, out script, out zip));
            Assert.Null(zip);
            Assert.Equal("", script);
            // Without a whitelist, an empty patient-case path is refused and no scenarios are
            // listed.
            Assert.False(SimboxManager.CheckPatientCaseLicense(""));
            Assert.Empty(SimboxManager.GetScenarios());
        }

        [Fact]
        public void ScenarioFilesAreClassifiedAndTheirHeadersRead()
        {
            Guid guid;
            var file = MakeScenario("case.sct", "x", false, out guid);
            // A file written by SaveScenarioDirect counts as a store scenario.
            Assert.True(SimboxManager.IsSimStoreScenario(file));
            Assert.Equal("SimNewB", SimboxManager.GetProductName(file));
            ScenarioInfo info;
            // The header's guid comes back as its string form, and practice is false when the
            // header did not set it.
            Assert.Equal(Result.Ok, SimboxManager.LoadHeaderDirect(file, out info));
            Assert.Equal(guid.ToString(), info.guid);
            Assert.False(info.practice);

            Guid caseGuid;
            // An empty script still gives a readable patient case whose guid matches the header.
            var patientCase = MakeScenario("ward.patientcase", "", false, out caseGuid);
            PatientCaseInfo caseInfo;
            Assert.True(SimboxManager.LoadPatientCaseInfoFromFile(patientCase, out caseInfo));
            Assert.Equal(caseGuid.ToString(), caseInfo.guid);

            // A zip without the header entry is no SimStore file; a header that fails its check is corrupt.
            var other = Path.Combine(fx.Temp, "other.sce");
            // This archive holds only scenario.tcl, so it has no header entry.
            using (var z = new ZipOutputStream(File.Create(other)))
            {
                z.PutNextEntry(new ZipEntry("scenario.tcl"));
                z.Write(new byte[] { 65 }, 0, 1);
            }
            Assert.False(SimboxManager.IsSimStoreScenario(other));
            var bad = Path.Combine(fx.Temp, "bad.sce");
            // The header entry is present and written with the zip password, but its 80 zero bytes
            // fail the header check, so the result is CorruptedData rather than "not a store
            // file".
            using (var z = new ZipOutputStream(File.Create(bad)))
            {
                z.Password = Simbox.Util.GetZipPassword();
                z.PutNextEntry(new ZipEntry("simstore.xml.cy8"));
                z.Write(new byte[80], 0, 80);
            }
            Assert.Equal(Result.CorruptedData, SimboxManager.LoadHeaderDirect(bad, out info));
        }

        [Fact]
        public void SavedScenarioOpensBehindTheCheck()
        {
            Guid guid;
            var file = MakeScenario("saved.sce", "set hr 80\nset spo2 97", false, out guid);
            string comment;
            // The comment is read back without needing the guid.
            Assert.Equal(Result.Ok, SimboxManager.LoadCommentDirect(file, out comment));
            Assert.Equal("made by saved.sce", comment);
            // Only the guid the scenario was saved with decrypts its script; any other guid throws
            // CorruptedData.
            Assert.Equal("set hr 80\nset spo2 97", SimboxManager.DecryptScenarioScriptDirect(file, guid));
            Assert.Throws<Simbox.Client.Return.CorruptedData>(() => SimboxManager.DecryptScenarioScriptDirect(file, Guid.NewGuid()));
            // .scx scripts are UTF-8: a character that straddles two reads must come back whole.
            var xml = new string('a', 252) + "<t>\u00e9</t>";
            // The 252 'a' characters plus "<t>" fill 255 bytes, so the two UTF-8 bytes of é sit at
            // offsets 255 and 256, across a 256-byte boundary.
            Guid scxGuid;
            var scx = MakeScenario("saved.scx", xml, false, out scxGuid);
            Assert.Equal(xml, SimboxManager.DecryptScenarioScriptDirect(scx, scxGuid));

            // The steps UnzipScenario takes once the whitelist lets the scenario through.
            string folder = "";
            // UnzipToTempFolder fills folder with a new temp path. LoadScenario reads the script
            // bytes from it, which decode as Windows-1252, and RemoveScenario deletes the folder
            // again.
            Simbox.Client.Util.UnzipToTempFolder(file, ref folder);
            byte[] script;
            Assert.Equal(Result.Ok, SimboxManager.LoadScenario(folder, out script));
            Assert.Equal("set hr 80\nset spo2 97", System.Text.Encoding.GetEncoding(1252).GetString(script));
            Assert.Equal(Result.Ok, SimboxManager.RemoveScenario(folder));
            Assert.False(Directory.Exists(folder));

            object cookie;
            string text;
            ZipFile zip;
            // When called with true, the load of a scenario saved with tweakable false reports
            // IsLocked.
            Assert.Equal(Result.IsLocked, SimboxManager.LoadScenarioDirect(file, true, out cookie, out text, out zip));
            // An import archive must carry its whitelist.
            Assert.Equal(Result.WhiteListNotFound, SimboxManager.ImportScenarios(file, Path.Combine(fx.Temp, "import")));
        }
    }
}

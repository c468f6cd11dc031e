/*
 * Tests the Licenses singleton on a test device with no valid licence. It checks that keys and
 * activations are refused, that the built-in catalogue names its products, payloads and packages,
 * and that the installer's registry queue is merged and cleared. LicensesFixture runs once for all
 * tests. It saves the store file, gives the device a hardware id, initializes Licenses, and puts
 * the store file back when disposed. Each test reuses that instance, so tests that write the store
 * or the registry clean up after themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using NetLicenses;
using Simbox.Client;
using Xunit;

namespace NetLicenses.Tests
{
    /// <summary>
    /// Gives the test device a hardware id (as the repair tool does) and starts Licenses on it once;
    /// the licence store file is put back afterwards.
    /// </summary>
    public class LicensesFixture : IDisposable
    {
        public const string Device = "NetLicensesTest";
        /// <summary>
        /// Both the store file and the folders removed in Dispose live under the shared application
        /// data folder.
        /// </summary>
        static readonly string CommonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        public static readonly string StoreFile = Path.Combine(CommonData, "Zalrevel Medical", "SimSW", "payloads.txt");
        readonly byte[] savedStore;
        public readonly Licenses Licenses;

        public LicensesFixture()
        {
            // Keeps a copy of the store file so that Dispose can restore it, or null if there was
            // none.
            savedStore = File.Exists(StoreFile) ? File.ReadAllBytes(StoreFile) : null;
            Assert.True(new Licensing(Device).repairHardwareId());
            // init has to come before get; the empty callback drops any messages it is given.
            Licenses.init(Device, 1.0, s => { });
            Licenses = Licenses.get();
        }

        public void Dispose()
        {
            // An existing store is written back byte for byte, and one the tests created is
            // deleted.
            if (savedStore != null)
                File.WriteAllBytes(StoreFile, savedStore);
            else if (File.Exists(StoreFile))
                File.Delete(StoreFile);
            // Removes the device folders left behind by the repair and the init above.
            foreach (var d in new[] { Path.Combine(CommonData, "Zalrevel Medical", Device), Path.Combine(CommonData, "Install Tech", "tseTsesneciLteN") })
                if (Directory.Exists(d))
                    Directory.Delete(d, true);
        }
    }

    public class LicensesTests : IClassFixture<LicensesFixture>
    {
        readonly Licenses licenses;

        public LicensesTests(LicensesFixture fx)
        {
            licenses = fx.Licenses;
        }

        [Fact]
        public void ListsNoLicenceAndUsesTheDevicesMachineId()
        {
            // load may fail only when no store file exists.
            Assert.True(licenses.load() || !File.Exists(LicensesFixture.StoreFile));
            Assert.Empty(licenses.allPackages());
            Assert.Empty(licenses.acquirablePackages());
            Assert.False(licenses.isActivated(Package.LLEAP));
            Assert.Equal("", licenses.getFormattedLicenseString());
            // The machine id is the device's first external hardware id read as hex, so "1A2B"
            // would become 0x1A2B = 6699.
            Assert.Equal(Convert.ToUInt16(SimboxManager.GetExternalLicensingHardwareIds()[0], 16), licenses.getMachineId());
            Assert.Equal(4, licenses.LicensedInstallationInformationList.Count);
        }

        [Fact]
        public void KeysAndActivationsAreRefusedAndNothingIsStored()
        {
            // A made-up key is refused as SignatureBad, and that code's text is "broken key".
            Assert.Equal(ReturnCode.SignatureBad, licenses.addKey("ABCD-EFGH-IJKL-MNOP", "User"));
            Assert.Equal("broken key", Licenses.returnCodeToString(ReturnCode.SignatureBad));
            Assert.Equal("", licenses.generateActivationCode("ABCD-EFGH-IJKL-MNOP"));
            Assert.False(licenses.activate("2123456789", "Manual"));
            // Storing with nothing accepted succeeds and leaves the store file empty.
            Assert.True(licenses.store());
            Assert.Equal("", File.ReadAllText(LicensesFixture.StoreFile));

            // A key line written by hand still loads without error, but it adds no package.
            File.WriteAllText(LicensesFixture.StoreFile, "ABCD-EFGH-IJKL-MNOP,User\n");
            Assert.True(licenses.load());
            Assert.Empty(licenses.allPackages());
        }

        [Fact]
        public void CatalogNamesProductsPayloadsAndPackages()
        {
            var payloads = licenses.getPayloadsInProduct("saps");
            Assert.Contains(PayloadMacro.SimMan3G, payloads);
            Assert.Contains(PayloadMacro.Verbose, payloads);
            Assert.Contains(Package.GUI, licenses.getPackagesInPayload("saps", PayloadMacro.SimMan3G));
            // A product that does not contain the payload lists no packages for it.
            Assert.Empty(licenses.getPackagesInPayload("rawsr", PayloadMacro.SimMan3G));
            Assert.Empty(licenses.getPayloadsInProduct("nothing"));
            // The reserved payload maps to its own product name; any other payload passes the
            // given name "x" through.
            Assert.Equal("LLEAP", licenses.getProductFromInfo("x", PayloadMacro.LLEAPReserved));
            Assert.Equal("x", licenses.getProductFromInfo("x", PayloadMacro.PatientMonitor));
            Assert.Equal("LLEAP (LLEAP)", licenses.packageToString(PayloadMacro.LLEAP, Package.LLEAP));
            Assert.Equal("SimMan 3G Standard", licenses.packageToString(PayloadMacro.SimMan3G, Package.SimMan3Standard));
            Assert.Equal("Trauma Patient Cases", licenses.getPackageNameFromFileName("trauma1.sce"));
            // A value outside the enum gives "Unknown package" instead of throwing.
            Assert.Equal("Unknown package", licenses.packageToString((Package)(-1)));
        }

        [Fact]
        public void InstallerQueueIsMergedThroughTheStoreAndCleared()
        {
            const string key = "SOFTWARE\\Zalrevel Medical\\SimSW";
            // Records whether the key existed before, so the finally block can remove either only
            // the two values or the whole key.
            bool existed = Registry.LocalMachine.OpenSubKey(key) != null;
            // Writing under HKEY_LOCAL_MACHINE needs administrator rights.
            using (var rk = Registry.LocalMachine.CreateSubKey(key))
            {
                // The queue mixes a four-field entry, an empty entry and a malformed one, and the
                // remove list mixes a number with a non-number.
                rk.SetValue("NEW_PACKAGES", "KEY1-AAAA,AB-CD,2999,User;;bad,entry");
                rk.SetValue("REMOVE_PACKAGES", "263;x");
            }
            try
            {
                // A merge is needed while the queue values are present.
                Assert.True(licenses.needNewPackagesMerge());
                Assert.True(licenses.newPackagesMerge());
                // The merge clears the queue, so it is no longer needed. No package is added,
                // since the queued key is not valid.
                Assert.False(licenses.needNewPackagesMerge());
                Assert.Empty(licenses.allPackages());
            }
            finally
            {
                if (existed)
                {
                    using (var rk = Registry.LocalMachine.OpenSubKey(key, true))
                    {
                        rk.DeleteValue("NEW_PACKAGES", false);
                        rk.DeleteValue("REMOVE_PACKAGES", false);
                    }
                }
                else
                    Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
        }
    }
}

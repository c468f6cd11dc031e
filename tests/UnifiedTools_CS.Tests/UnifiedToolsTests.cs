/*
 * Tests the installer tools against the machine registry, a temp folder and a local HTTP listener.
 * SeedConnectionService writes the uninstall entry that makes the product count as installed. The
 * installation manager reads the version and folder from that entry, and it keeps patch records
 * under the product's main key, per installed version. Dispose deletes both keys and the folder,
 * so a seeded product does not carry over into the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using UnifiedTools;
using UnifiedTools_CS;
using Xunit;

namespace UnifiedTools_CS.Tests
{
    public class UnifiedToolsTests : IDisposable
    {
        /// <summary>
        /// Under HKEY_LOCAL_MACHINE, the uninstall entry the manager reads to find the product.
        /// </summary>
        const string UninstallKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Zalrevel Connection Service";
        /// <summary>
        /// The product's main key; patch records go under Patches\&lt;version&gt; below it.
        /// </summary>
        const string MainKey = "Software\\Zalrevel Medical\\Zalrevel Connection Service";
        readonly string dir = Path.Combine(Path.GetTempPath(), "ut-" + Guid.NewGuid().ToString("N"));

        public UnifiedToolsTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The false argument skips the error for a key that a test never wrote.
            Registry.LocalMachine.DeleteSubKeyTree(UninstallKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(MainKey, false);
            Directory.Delete(dir, true);
        }

        void SeedConnectionService(string version)
        {
            using (var k = Registry.LocalMachine.CreateSubKey(UninstallKey))
            {
                k.SetValue("DisplayVersion", version);
                // The path is written in quotes; the manager must strip them and keep only the
                // folder, which the test compares to dir.
                k.SetValue("UninstallString", "\"" + Path.Combine(dir, "uninstall.exe") + "\"");
            }
        }

        [Fact]
        public void ProductDiscovery_ReadsVersionAndFolderFromRegistry()
        {
            // Before seeding, the product reports as not installed.
            Assert.False(new InstallationManager().GetInstallation(InstallationManager.InstallationEnum.ConnectionService).Installed);

            SeedConnectionService("6.2.0.1");
            // The product can also be looked up by a lower-case name string.
            var product = new InstallationManager().GetInstallation("connectionservice");

            Assert.True(product.Installed);
            Assert.Equal("6.2.0.1", product.Version);
            Assert.Equal(dir, product.InstallPath);
            // The None entry counts as installed without any registry data.
            Assert.True(new InstallationManager().GetInstallation(InstallationManager.InstallationEnum.None).Installed);
        }

        [Fact]
        public void AutoUpdate_UrlsFromUpdaterTxt_ForReleaseBetaAndDev()
        {
            // Updater.txt holds key=value lines: the version and download URLs, the title that
            // becomes ProductName, and the main registry key.
            File.WriteAllLines(Path.Combine(dir, "Updater.txt"), new[] {
                "versionUrl=http://127.0.0.1/software/release/Updates/Prod_version.txt",
                "downloadUrl=http://127.0.0.1/software/release/Updates/Prod.exe",
                "title=Prod", "regMain=" + MainKey });
            var product = new UpdaterBasedInstallationProductInfo(null, null, null, null, null, null, null, dir);

            Assert.True(product.InitializeAutoUpdate());
            Assert.Equal("Prod", product.ProductName);
            // For Release, the download URL is the configured one with a ?rnd= query added.
            Assert.StartsWith("http://127.0.0.1/software/release/Updates/Prod.exe?rnd=",
                product.GetUpdateDownloadURL(false, InstallationProductInfo.AutoUpdateLocationEnum.Release));
            // Beta swaps the release folder for dev, and a third argument such as X/ is inserted
            // before the file name.
            Assert.StartsWith("http://127.0.0.1/software/dev/Updates/Prod_version.txt?rnd=",
                product.GetUpdateVersionURL(false, InstallationProductInfo.AutoUpdateLocationEnum.Beta));
            Assert.StartsWith("http://127.0.0.1/software/dev/Updates/X/Prod.exe?",
                product.GetUpdateDownloadURL(false, InstallationProductInfo.AutoUpdateLocationEnum.Beta, "X/"));

            // A Dev token is an encrypted "folder:suffix" pair. The folder replaces Updates under
            // devsoftware/dev, and the suffix goes after the product name, so Prod.exe becomes
            // Prod_b.exe and Prod_version.txt becomes Prod_b_version.txt.
            string token = InstallationProductInfo.Encrypt("UpdatesAcme:_b");
            Assert.StartsWith("http://127.0.0.1/devsoftware/dev/UpdatesAcme/Prod_b.exe?",
                product.GetUpdateDownloadURL(false, InstallationProductInfo.AutoUpdateLocationEnum.Dev, token));
            Assert.StartsWith("http://127.0.0.1/devsoftware/dev/UpdatesAcme/Prod_b_version.txt?",
                product.GetUpdateVersionURL(false, InstallationProductInfo.AutoUpdateLocationEnum.Dev, token));
            // A token whose folder part lacks the Updates prefix gives null.
            Assert.Null(product.GetUpdateDownloadURL(false, InstallationProductInfo.AutoUpdateLocationEnum.Dev,
                InstallationProductInfo.Encrypt("Acme:_b")));
        }

        [Fact]
        public void PatchBookkeeping_AddBlockRemove()
        {
            SeedConnectionService("6.2.0.1");
            var manager = new InstallationManager();
            var product = InstallationManager.InstallationEnum.ConnectionService;
            var vca = PatchProductInfo.PatchEnum.VCA;

            // GetPatches lists patches by their enum name.
            manager.SetPatchAdded(product, vca);
            Assert.Equal(new List<string> { "VCA" }, manager.GetPatches(product));

            manager.SetPatchBlocked(product, PatchProductInfo.PatchEnum.ELO_1_0, new List<PatchProductInfo.PatchEnum> { vca }, true);
            Assert.True(manager.IsPatchBlocked(product, vca));
            Assert.Equal("--1", Registry.GetValue("HKEY_LOCAL_MACHINE\\" + MainKey + "\\Patches\\6.2.0.1\\1", "Block", null));
            // The same call with false lifts the block.
            manager.SetPatchBlocked(product, PatchProductInfo.PatchEnum.ELO_1_0, new List<PatchProductInfo.PatchEnum> { vca }, false);
            Assert.False(manager.IsPatchBlocked(product, vca));

            manager.SetPatchRemoved(product, vca);
            Assert.Empty(manager.GetPatches(product));
        }

        [Fact]
        public void EncryptDecrypt_RoundTrip()
        {
            // The secret mixes non-ASCII letters with a fresh guid, so each run encrypts a
            // different text and every character must survive the round trip.
            string secret = "Updates:äß-" + Guid.NewGuid();
            string cipher = InstallationProductInfo.Encrypt(secret);

            Assert.DoesNotContain("Updates", cipher);
            Assert.Equal(secret, InstallationProductInfo.Decrypt(cipher));
        }

        [Fact]
        public void PatchIsValid_ChecksDownloadOnLocalServer()
        {
            // Binding port 0 lets the OS pick a free port, which is read and then released for the
            // HTTP listener to take.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string root = "http://127.0.0.1:" + port + "/";

            var listener = new HttpListener();
            listener.Prefixes.Add(root);
            listener.Start();
            // The server answers two requests and then ends: /patch.exe gets 200 with a 64-byte
            // body, and any other path gets 404 with no body. Closing the listener makes a waiting
            // GetContext throw, and the thread catches that and ends.
            var server = new Thread(() =>
            {
                try
                {
                    for (int i = 0; i < 2; i++)
                    {
                        var ctx = listener.GetContext();
                        byte[] body = new byte[ctx.Request.Url.AbsolutePath == "/patch.exe" ? 64 : 0];
                        ctx.Response.StatusCode = body.Length > 0 ? 200 : 404;
                        ctx.Response.ContentLength64 = body.Length;
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        ctx.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
            }) { IsBackground = true };
            server.Start();
            try
            {
                // The download check accepts the 200 answer and refuses the 404.
                Assert.True(new PatchProductInfo("p", root + "patch.exe", null, null, PatchProductInfo.PatchEnum.MU).IsValid());
                Assert.False(new PatchProductInfo("p", root + "missing.exe", null, null, PatchProductInfo.PatchEnum.MU).IsValid());
                // A new product is refused before any download check; a missing required product refuses too.
                Assert.False(new PatchProductInfo("p", root + "patch.exe", null, null, PatchProductInfo.PatchEnum.NewProduct).IsValid());
                // No product is seeded in this test, so the required product version is not
                // installed.
                var required = new List<SpecificProductVersion> { new SpecificProductVersion(InstallationManager.InstallationEnum.ConnectionService, "6.0", null, null, null) };
                Assert.False(new PatchProductInfo("p", root + "patch.exe", required, null, PatchProductInfo.PatchEnum.MU).IsValid());
            }
            finally
            {
                listener.Close();
            }
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MDNSServices;
using Xunit;

namespace ObbeNor.Tests
{
    /// <summary>
    /// Starts the SimPad device stand-in of stubs/SimPadDeviceStandIn: Debian's sshd on 127.0.0.1:22 that
    /// takes ObbeNor's embedded test keys and runs each command against a folder playing the device.
    /// </summary>
    public sealed class SimPadStandIn : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps the folders of separate runs apart.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "obbenor-simpad-" + Guid.NewGuid().ToString("N"));
        private readonly Process sshd;

        public string Root { get { return Path.Combine(Dir, "root"); } }

        public SimPadStandIn()
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until one holds stubs/SimPadDeviceStandIn;
            // that folder is then used as the base for all repository paths.
            while (!Directory.Exists(Path.Combine(repo, "stubs", "SimPadDeviceStandIn")))
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            // createDir makes Dir first, so cp creates standin as a copy of SimPadDeviceStandIn
            // rather than nesting it inside an existing folder.
            Run("cp", "-r " + Path.Combine(repo, "stubs", "SimPadDeviceStandIn") + " " + Path.Combine(Dir, "standin"), true);
            Run("chmod", "-R a+x " + Path.Combine(Dir, "standin"));
            Directory.CreateDirectory(Path.Combine(Root, "opt/simpad/etc"));
            Directory.CreateDirectory(Path.Combine(Root, "home/simpad"));
            Directory.CreateDirectory(Path.Combine(Root, "tmp"));
            // 6.2.1 is the version the device tests expect to read back from the device.
            File.WriteAllText(Path.Combine(Root, "opt/simpad/etc/system-version"), "6.2.1\n");
            // -N with an empty argument gives the host key no passphrase, so sshd can load it
            // unattended.
            Run("ssh-keygen", "-q -t ed25519 -N \"\" -f " + Path.Combine(Dir, "host_key"));
            string keys = Path.Combine(repo, "011_ObbeNor", "src", "SimPad");
            // Both service public keys are joined into one authorized_keys file.
            File.WriteAllText(Path.Combine(Dir, "authorized_keys"), File.ReadAllText(Path.Combine(keys, "simpad_plus_service.rsa.pub")) + File.ReadAllText(Path.Combine(keys, "simpad_service.rsa.pub")));
            // @DIR@ and @STANDIN@ in the template are replaced with the temporary folder and the
            // copied scripts.
            File.WriteAllText(Path.Combine(Dir, "sshd_config"), File.ReadAllText(Path.Combine(Dir, "standin", "sshd_config.template")).Replace("@DIR@", Dir).Replace("@STANDIN@", Path.Combine(Dir, "standin")));
            // OpenSSH sshd refuses to start without its privilege separation folder /run/sshd.
            Directory.CreateDirectory("/run/sshd");
            // -D keeps sshd in the foreground, so the started process is sshd itself and Dispose
            // can kill it; -E sends its log to sshd.log.
            sshd = Process.Start(new ProcessStartInfo("/usr/sbin/sshd", "-D -f " + Path.Combine(Dir, "sshd_config") + " -E " + Path.Combine(Dir, "sshd.log")) { UseShellExecute = false });
            DateTime end = DateTime.UtcNow.AddSeconds(10);
            while (true)
            {
                try
                {
                    using (TcpClient probe = new TcpClient())
                    {
                        // A successful connect means sshd listens; the probe is closed at once.
                        probe.Connect(IPAddress.Loopback, 22);
                        break;
                    }
                }
                catch (SocketException)
                {
                    // Fails with the contents of sshd.log once 10 seconds have passed or sshd has
                    // exited.
                    Assert.True(DateTime.UtcNow < end && !sshd.HasExited, "sshd of the SimPad stand-in did not start: " + (File.Exists(Path.Combine(Dir, "sshd.log")) ? File.ReadAllText(Path.Combine(Dir, "sshd.log")) : ""));
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Runs a program to the end and fails the fixture on any nonzero exit code.
        /// </summary>
        private void Run(string program, string arguments, bool createDir = false)
        {
            if (createDir)
                Directory.CreateDirectory(Dir);
            using (Process p = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }

        /// <summary>
        /// A SimPad Plus on 127.0.0.1 as discovery would have built it from its mDNS records
        /// </summary>
        public SimPadDevice Device()
        {
            // Instance name, host name and port 22 as mDNS would report them; TXT gives version
            // 6.2.1 and the Plus platform.
            MDNSServiceItem item = new MDNSServiceItem("Bed 7._simpad._ssh._tcp.local", "simpadplus-bed7.local", 22);
            item.SetTxt(new[] { "ver=6.2.1", "pf=PT_SIMPAD_PLUS" });
            item.Addresses.Add(new MDNSServiceItemLocation(IPAddress.Loopback, 1));
            return new SimPadDevice(item, ManikinFamilyType.SimPad);
        }

        public void Dispose()
        {
            if (!sshd.HasExited)
                sshd.Kill();
            // Waits up to five seconds so the process has ended before its folder is deleted.
            sshd.WaitForExit(5000);
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// Test classes in this collection share one SimPadStandIn and, as an xUnit collection, run one
    /// after another, which the fixed port 22 requires.
    /// </summary>
    [CollectionDefinition("SimPad device")]
    public class SimPadDeviceCollection : ICollectionFixture<SimPadStandIn>
    {
    }
}

/*
 * Runs the update service as a separate process for tests. The constructor copies the build into a
 * fresh temp folder, picks ports, and writes the service config and two shell scripts. It then
 * calls Seed, starts the service and blocks until the remoting port accepts a connection. The
 * environment points the service's home, temp, Mono registry and config folders into that same
 * folder, so tests find what the service writes through Dir, RegistryDir and UpdateFolder. Dispose
 * stops the process and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UpdateService.Tests
{
    /// <summary>
    /// Starts "mono UpdateService.exe -cl" from a copy of the build in a temp folder, with its own config
    /// (free loopback ports, scripts in place of shutdown and the watched server), and stops it at the end.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public readonly string Dir;
        public readonly int RemotingPort, AliveRequestPort, AliveResponsePort, ShutdownPort, HeartbeatPort;
        private readonly Process service;

        /// <summary>
        /// Takes free ports for all three.
        /// </summary>
        public ServiceFixture() : this(0, 0, 0)
        {
        }

        /// <param name="remotingPort">0 takes a free port, as do the discovery ports</param>
        protected ServiceFixture(int remotingPort, int aliveRequestPort, int aliveResponsePort)
        {
            Dir = Path.Combine(Path.GetTempPath(), "updateservice-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            // The build folder is where the assembly holding ServerObject lives; every file in it
            // is copied, so the service runs from Dir.
            string binDir = Path.GetDirectoryName(new Uri(typeof(ServerObject).Assembly.CodeBase).LocalPath);
            foreach (string file in Directory.GetFiles(binDir))
            {
                File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));
            }
            // A nonzero argument is used as given; otherwise a free port is taken.
            RemotingPort = remotingPort != 0 ? remotingPort : FreeTcpPort();
            ShutdownPort = FreeTcpPort();
            AliveRequestPort = aliveRequestPort != 0 ? aliveRequestPort : FreeUdpPort();
            AliveResponsePort = aliveResponsePort != 0 ? aliveResponsePort : FreeUdpPort();
            HeartbeatPort = FreeUdpPort();
            // Each script leaves a file a test can check: shutdown.sh writes its arguments to
            // shutdown.called, and ri_app.sh appends one line to ri_app.started per start.
            string shutdownScript = Script("shutdown.sh", "echo \"$@\" > \"" + Path.Combine(Dir, "shutdown.called") + "\"");
            string serverScript = Script("ri_app.sh", "date >> \"" + Path.Combine(Dir, "ri_app.started") + "\"");
            // The settings bind remoting to loopback, send discovery to the chosen ports, point
            // the shutdown command and both server paths at the scripts, and turn off the config
            // manager and voice-conference monitoring.
            File.WriteAllText(Path.Combine(Dir, "UpdateService.exe.config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                Key("RemotingTCPChannelPort", RemotingPort) + Key("RemotingBindTo", "127.0.0.1") +
                Key("BroadCastToPort", AliveRequestPort) + Key("BroadCastResponsePort", AliveResponsePort) +
                Key("BaseboardIP", "127.0.0.1") + Key("BaseboardPort", FreeTcpPort()) +
                Key("listenForShutdown", "true") + Key("ShutdownListenerPort", ShutdownPort) +
                Key("monitorSAPSServer", "true") + Key("monitorVoiceConfApp", "false") + Key("ServerHeartbeatPort", HeartbeatPort) +
                Key("KillTimeoutSeconds", 2) + Key("PathToServerExe", serverScript) + Key("PathToOldServerExe", serverScript) +
                Key("useConfigManager", "false") + Key("ShutdownCommand", shutdownScript) +
                "</appSettings></configuration>");

            // Seed runs from this constructor, before a derived class's constructor body, so an
            // override can rely only on field initialisers and on what this constructor has set.
            // It finishes before the service starts and reads the registry and files.
            Seed();

            // timeout bounds the service's life should this test run end without Dispose
            ProcessStartInfo psi = new ProcessStartInfo("timeout", "600 mono UpdateService.exe -cl");
            psi.WorkingDirectory = Dir;
            psi.UseShellExecute = false;
            // HOME, TMPDIR and XDG_CONFIG_HOME all point into Dir; UpdateFolder lies under the
            // config folder.
            psi.EnvironmentVariables["HOME"] = Dir;
            psi.EnvironmentVariables["TMPDIR"] = Dir + "/";
            // Mono's registry emulation reads and writes RegistryDir, which is where
            // SetRegistryValue writes.
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = RegistryDir;
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Dir, "config");
            service = Process.Start(psi);

            // Polls the remoting port every 200 ms for up to 30 s. The first accepted connection
            // returns from the constructor; a timeout throws.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < end)
            {
                try
                {
                    using (TcpClient probe = new TcpClient())
                    {
                        probe.Connect(IPAddress.Loopback, RemotingPort);
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            throw new Exception("UpdateService did not start");
        }

        /// <summary>
        /// The service's registry (Mono keeps each key as a folder with a values.xml)
        /// </summary>
        public string RegistryDir
        {
            get { return Path.Combine(Dir, "registry"); }
        }

        /// <summary>
        /// Writes what the service finds at its start (registry values, files)
        /// </summary>
        protected virtual void Seed()
        {
        }

        /// <summary>
        /// Writes one string value. The key starts with the hive folder: LocalMachine\Software\Foo
        /// goes to RegistryDir/LocalMachine/software/foo/values.xml. The file is replaced on each
        /// call, so a key keeps only the last value written to it.
        /// </summary>
        protected void SetRegistryValue(string key, string name, string value)
        {
            // the hive folder keeps its case ("LocalMachine"), the keys below it are lower case
            int hive = key.IndexOf('\\');
            string folder = Path.Combine(RegistryDir, key.Substring(0, hive), key.Substring(hive + 1).ToLowerInvariant().Replace('\\', '/'));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "values.xml"), "<values><value name=\"" + name + "\" type=\"string\">" + value + "</value></values>");
        }

        public string UpdateFolder
        {
            get { return Path.Combine(Dir, "config", "Zalrevel Medical", "ApplicationUpdates"); }
        }

        private string Script(string name, string body)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            // The script is made executable before its path goes into the config.
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return path;
        }

        /// <summary>
        /// Builds one appSettings add element; value goes in through its ToString, so ports appear
        /// as decimal numbers.
        /// </summary>
        private static string Key(string key, object value)
        {
            return "<add key=\"" + key + "\" value=\"" + value + "\" />";
        }

        /// <summary>
        /// Binding port 0 on loopback gets a free port from the OS; the listener is stopped so the
        /// service can bind that port.
        /// </summary>
        private static int FreeTcpPort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static int FreeUdpPort()
        {
            // Disposing the UDP socket on return releases the port.
            using (UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                return ((IPEndPoint)u.Client.LocalEndPoint).Port;
            }
        }

        public void Dispose()
        {
            try
            {
                // Only a running service is signalled; errors here and in the delete are ignored
                // so cleanup always finishes.
                if (!service.HasExited)
                {
                    // SIGTERM, which timeout hands on to the service
                    Process.Start("kill", service.Id.ToString()).WaitForExit();
                    service.WaitForExit(5000);
                }
            }
            catch
            {
            }
            try
            {
                Directory.Delete(Dir, true);
            }
            catch
            {
            }
        }
    }
}

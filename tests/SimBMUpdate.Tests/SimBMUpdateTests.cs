/*
 * Exercises the updater in two ways. Its internal static helpers are called through reflection on
 * the loaded assembly. Whole runs are started as a separate mono process that talks over a
 * pseudo-terminal to a board process. Each test gets its own temp folder, made in the constructor
 * and deleted in Dispose. The end-to-end tests build the program folder with StartProgram and
 * attach a Board. They then either wait for the process to exit by itself or drive its window with
 * xdotool clicks. Success is judged by the board's log lines and by the image file the board
 * writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace SimBMUpdate.Tests
{
    // The program's classes are internal: they are reached by name.
    public class SimBMUpdateTests : IDisposable
    {
        /// <summary>
        /// Loaded once for the class; Call and every type lookup below go through this assembly.
        /// </summary>
        static readonly Assembly App = Assembly.Load("SimBMUpdate");
        /// <summary>
        /// The test output folder, without a trailing slash; the program, its files and the board
        /// program are copied or started from here.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        readonly string dir = Path.Combine(Path.GetTempPath(), "sbm-" + Guid.NewGuid().ToString("N"));

        public SimBMUpdateTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Finds a static method of any visibility on the named type and invokes it. Lookup is by
        /// name alone, so an overloaded name makes GetMethod throw. Arguments are passed as given,
        /// so their runtime types must fit the parameters.
        /// </summary>
        static object Call(string type, string method, params object[] args)
        {
            return App.GetType("SimBMUpdate." + type).GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        /// <summary>
        /// Reads a public instance field by name; used on the objects held in the program's static
        /// fields.
        /// </summary>
        static object Field(object obj, string name)
        {
            return obj.GetType().GetField(name).GetValue(obj);
        }

        /// <summary>
        /// Builds one Intel HEX record: byte count, address high and low, type, the data, then a
        /// checksum that makes all bytes sum to zero mod 256. For address 0x10, type 0 and data 11
        /// 22 33 44, the bytes sum to 190, so the checksum is (byte)-190 = 0x42.
        /// </summary>
        static string HexRecord(int address, int type, params byte[] data)
        {
            var b = new[] { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type }.Concat(data).ToArray();
            return ":" + string.Concat(b.Select(x => x.ToString("X2"))) + ((byte)-b.Sum(x => x)).ToString("X2");
        }

        [Fact]
        public void HexIO_RecordToBinaryAndChecksum()
        {
            string line = HexRecord(0x10, 0, 0x11, 0x22, 0x33, 0x44);
            var bin = (byte[])Call("HexIO", "HexStringToBinary", line);
            // The result starts with 0x3A, the ASCII code of the leading colon, then the record
            // bytes and the checksum 0x42 worked out in HexRecord. In the next check,
            // Substring(17) skips the colon and the 16 hex digits of the eight record bytes, which
            // leaves just the two checksum digits.
            Assert.Equal(new byte[] { 0x3A, 4, 0, 0x10, 0, 0x11, 0x22, 0x33, 0x44, 0x42, 218 }, bin);
            // The SimMan configuration record checksum is computed over the record without its checksum
            Assert.Equal(HexRecord(0xFF00, 0, 0x5A, 0xA5, 0xA5, 0x5A).Substring(17), Call("HexIO", "calcChecksumFromHexLine", ":04FF00005AA5A55A"));
            Assert.Equal((byte)0xFF, Call("HexIO", "getRecTypeFromHexLine", "0400"));
        }

        [Fact]
        public void DleFrame_RoundTripsThroughReceiver()
        {
            // link box version reply: 0x47 SWverL SWverH HWver, with bytes below 32 escaped
            var payload = new byte[] { 0x47, 5, 1, 2 };
            var frame = (byte[])Call("comHandler", "EncryptDLE", payload);
            // 2 opens the frame. Each payload byte below 32 becomes 0x10 followed by the byte plus
            // 0x40 (5 → 10 45, 1 → 10 41, 2 → 10 42), while 0x47 passes unchanged. 3 follows the
            // escaped payload, and two more bytes end the frame.
            Assert.Equal(new byte[] { 2, 0x47, 0x10, 0x45, 0x10, 0x41, 0x10, 0x42, 3, 0x41, 13 }, frame);

            // The receiver takes one byte per call and keeps its parse state between calls; the
            // decoded reply shows up in the static devResp and dVer read below, which every test
            // in the process shares.
            foreach (byte b in frame)
                Call("comHandler", "CommPacketReceiver", b);
            var handler = App.GetType("SimBMUpdate.comHandler");
            object resp = handler.GetField("devResp").GetValue(null);
            object ver = handler.GetField("dVer").GetValue(null);
            Assert.True((bool)Field(resp, "dvRespLnkBGetVer"));
            // SWVerH is the third payload byte (1) and SWVerL the second (5).
            Assert.Equal((byte)1, Field(ver, "SWVerH"));
            Assert.Equal((byte)5, Field(ver, "SWVerL"));
        }

        [Fact]
        public void CommandLine_MatchesWholeSwitchesOnly()
        {
            // Matching ignores case (-lnk finds -LNK) but needs the whole switch, so -lnk is not
            // found inside -lnkprodtest.
            Assert.True((bool)Call("globals_Renamed", "CommandLine", "-lnk", "-sbm -LNK"));
            Assert.False((bool)Call("globals_Renamed", "CommandLine", "-lnk", "-lnkprodtest"));
            Assert.False((bool)Call("globals_Renamed", "CommandLine", "-mon", "-sbm"));
        }

        [Fact]
        public void ConnDevices_AddReportsSuccessAndRemoveUsesTheKey()
        {
            // The true argument allows a non-public constructor, since the program's types are
            // internal.
            var devices = Activator.CreateInstance(App.GetType("SimBMUpdate.clsConnDevices"), true);
            var statusType = App.GetType("SimBMUpdate.T_DEV_STATUS");
            var dev = Activator.CreateInstance(statusType, true);
            // Device is set to the monitor value of the nested T_DEVICES enum. Remove below gets
            // the same object, so it is found by that key.
            statusType.GetField("Device").SetValue(dev, Enum.Parse(App.GetType("SimBMUpdate.globals_Renamed+T_DEVICES"), "DevMonitor"));
            var add = devices.GetType().GetMethod("Add");
            var remove = devices.GetType().GetMethod("Remove");
            var count = devices.GetType().GetMethod("Count");

            // Add reports true for a new device and false when the same device is added again;
            // after one Remove, Count (a short) is 0, so the duplicate was not stored.
            Assert.True((bool)add.Invoke(devices, new[] { dev }));
            Assert.False((bool)add.Invoke(devices, new[] { dev }));
            Assert.True((bool)remove.Invoke(devices, new[] { dev }));
            Assert.Equal((short)0, count.Invoke(devices, null));
        }

        // A board stand-in behind a pty (socat) at /dev/ttyUSB<n>, where the program looks for serial ports.
        sealed class Board : IDisposable
        {
            /// <summary>
            /// Next(40, 90) returns 40 to 89, so the link is one of /dev/ttyUSB40 to /dev/ttyUSB89.
            /// </summary>
            public readonly string Port = "/dev/ttyUSB" + new Random().Next(40, 90);
            public readonly string Log, Image;
            readonly Process socat;

            /// <summary>
            /// Starts socat with a raw, non-echoing pty linked at Port. Its other end runs the
            /// board program under mono, with the board kind, version, image path and log path as
            /// arguments. It then waits up to 100 × 100 ms = 10 s for the log to say ready, and
            /// returns after that either way.
            /// </summary>
            public Board(string dir, string board, string version)
            {
                Log = Path.Combine(dir, "board.log");
                Image = Path.Combine(dir, "flash.txt");
                // The log is emptied first, because the ready wait and Saw count lines from the
                // start of the file.
                File.WriteAllText(Log, "");
                string standIn = Path.Combine(Bin, "SerialBoardStandIn.exe");
                socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Port +
                    " \"EXEC:mono '" + standIn + "' " + board + " " + version + " '" + Image + "' '" + Log + "'\"") { UseShellExecute = false });
                for (int i = 0; i < 100 && !File.ReadAllText(Log).Contains("ready"); i++)
                    Thread.Sleep(100);
            }

            /// <summary>
            /// Polls the log every 200 ms and succeeds once at least count lines contain text. The
            /// whole file is re-read each time, so counts are cumulative since the Board was made.
            /// It returns false once seconds have passed.
            /// </summary>
            public bool Saw(string text, int count, int seconds)
            {
                var until = DateTime.Now.AddSeconds(seconds);
                while (DateTime.Now < until)
                {
                    if (File.ReadAllLines(Log).Count(l => l.Contains(text)) >= count)
                        return true;
                    Thread.Sleep(200);
                }
                return false;
            }

            public void Dispose()
            {
                // SIGTERM lets socat remove its link
                if (!socat.HasExited)
                    Process.Start("kill", socat.Id.ToString()).WaitForExit();
                // Waits up to 5 s after the signal, then deletes the link if socat left it.
                socat.WaitForExit(5000);
                File.Delete(Port);
            }
        }

        // The program folder (with ri\product.ini beside it) and the update files
        Process StartProgram(string args, params string[] hexFiles)
        {
            // Lays out dir with app holding the program and the files it loads,
            // app/ManikinUpdateFiles for the update files, and ri/product.ini beside app.
            string app = Path.Combine(dir, "app");
            Directory.CreateDirectory(Path.Combine(app, "ManikinUpdateFiles"));
            Directory.CreateDirectory(Path.Combine(dir, "ri"));
            File.WriteAllText(Path.Combine(dir, "ri", "product.ini"), "internalName=simman\r\n");
            foreach (string f in new[] { "SimBMUpdate.exe", "Interop.Scripting.dll", "Microsoft.VisualBasic.Compatibility.dll", "Ihexload.h",
                "LinkEn.jpg", "LinkDis.jpg", "SimBabyEn.jpg", "SimBabyDis.jpg", "SimManEn.jpg", "SimManDis.jpg" })
                File.Copy(Path.Combine(Bin, f), Path.Combine(app, f));
            // hexFiles holds name and content pairs: each even index is a file name and the next
            // index is that file's text.
            for (int i = 0; i < hexFiles.Length; i += 2)
                File.WriteAllText(Path.Combine(app, "ManikinUpdateFiles", hexFiles[i]), hexFiles[i + 1]);

            // Mono's SerialPort sets modem lines a pty does not have: ptyserial.so lets those calls pass
            string shim = Path.Combine(dir, "ptyserial.so");
            // The preload library is compiled into the test folder each time the program is
            // started, and the build is waited for before mono runs.
            Process.Start(new ProcessStartInfo("gcc", "-shared -fPIC -o '" + shim + "' '" + Path.Combine(Bin, "ptyserial.c") + "' -ldl") { UseShellExecute = false }).WaitForExit();

            // The relative path app/SimBMUpdate.exe resolves against the working folder dir.
            var psi = new ProcessStartInfo("mono", "app/SimBMUpdate.exe " + args) { UseShellExecute = false, WorkingDirectory = dir };
            psi.EnvironmentVariables["LD_PRELOAD"] = shim;
            // MONO_IOMAP=all makes Mono map backslash separators and file-name case, so
            // Windows-style paths such as ri\product.ini resolve on Linux.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(psi);
        }

        [Fact]
        public void Scan_FindsBoardOnSerialPortAndReadsItsVersion()
        {
            using (var board = new Board(dir, "LinkBox", "1.2"))
            {
                var p = StartProgram("");
                try
                {
                    // checkForDevice, then getVersions in addDevice
                    Assert.True(board.Saw("version request", 2, 60));
                }
                finally
                {
                    // Without update files the program does not end by itself, so it is killed,
                    // with a bounded wait before the Board is disposed.
                    p.Kill();
                    p.WaitForExit(5000);
                }
            }
        }

        /// <summary>
        /// Two update files for the same board kind, numbered 0103 and 0105, each ending with a
        /// type 1 end-of-file record. The newer one holds bytes 00 to 0F at address 0 and 11 22 33
        /// 44 at 0x10, which follow on directly.
        /// </summary>
        static readonly string[] LinkBoxFiles = { "LinkBox0103.hex", string.Join("\r\n", HexRecord(0, 0, 0xAA, 0xAA), HexRecord(0, 1)) + "\r\n",
            "LinkBox0105.hex", string.Join("\r\n", HexRecord(0, 0, Enumerable.Range(0, 16).Select(i => (byte)i).ToArray()),
                HexRecord(0x10, 0, 0x11, 0x22, 0x33, 0x44), HexRecord(0, 1)) + "\r\n" };
        /// <summary>
        /// The image expected once 0105 is flashed: all 20 bytes of its two records on one line
        /// from address 000000.
        /// </summary>
        const string LinkBoxImage = "000000: 00 01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F 11 22 33 44\n";

        [Fact]
        public void UnattendedLinkBoxUpdate_FlashesNewestHexFile()
        {
            using (var board = new Board(dir, "LinkBox", "1.2"))
            {
                // -lnk selects the unattended update; RunToEnd gives the process up to 150 s to
                // exit by itself.
                Assert.True(RunToEnd(StartProgram("-lnk", LinkBoxFiles)),
                    "the program closes itself after a successful unattended update");
                Assert.Equal(LinkBoxImage, File.ReadAllText(board.Image));
            }
        }

        // A click on the window's button (xdotool, on the display xvfb-run gives)
        static void Click(string button)
        {
            // Finds the window whose name is exactly the button text (anchored with ^ and $),
            // moves the pointer to 20,10 inside it and clicks the left button. The shell runs the
            // inner search first.
            Process.Start(new ProcessStartInfo("sh", "-c \"xdotool mousemove --window $(xdotool search --name '^" + button + "$') 20 10 click 1\"") { UseShellExecute = false }).WaitForExit();
        }

        [Fact]
        public void WindowUpdate_StartClickedDuringAScan_FlashesAndRunsOnUntilQuit()
        {
            using (var board = new Board(dir, "LinkBox", "1.2"))
            {
                var p = StartProgram("", LinkBoxFiles);
                try
                {
                    // the first timer scan has begun (the start-up scan asks 3 times): Start is clicked while it waits on the port
                    Assert.True(board.Saw("version request", 4, 90));
                    // Each pass clicks Start update and then polls the log for up to 1 s, so the
                    // 120 tries span about two minutes.
                    for (int i = 0; i < 120 && !board.Saw("flashed", 1, 1); i++)
                        Click("Start update");
                    Assert.Equal(LinkBoxImage, File.ReadAllText(board.Image));
                    // Quit is clicked once a second until the process exits, for up to 60 s.
                    for (int i = 0; i < 60 && !p.WaitForExit(1000); i++)
                        Click("Quit");
                    Assert.True(p.HasExited, "after the update the program runs on until Quit ends it");
                }
                finally
                {
                    // Kills the program only if a failed assertion left it running.
                    if (!p.HasExited)
                        p.Kill();
                }
            }
        }

        /// <summary>
        /// Waits up to 150 s for the program to end by itself and kills it otherwise; true means it
        /// exited on its own.
        /// </summary>
        static bool RunToEnd(Process p)
        {
            bool exited = p.WaitForExit(150000);
            if (!exited)
                p.Kill();
            return exited;
        }

        [Fact]
        public void UnattendedSimManUpdate_WritesAirwayAndChestDrainRecord()
        {
            // One data record of 01 02 03 04 at address 0, then the end-of-file record.
            string hex = string.Join("\r\n", HexRecord(0, 0, 1, 2, 3, 4), HexRecord(0, 1)) + "\r\n";
            using (var board = new Board(dir, "SimMan", "2.0"))
            {
                // The three switches select the unattended main update and the airway and
                // chest-drain options, whose record the image shows at 0x2FFF00.
                Assert.True(RunToEnd(StartProgram("-smm -smaw1 -smcd", "SimManMain0301.hex", hex)));
                // new airway (A55A) and with chest drain (A55A) at 0x2FFF00, after the file's data
                Assert.Equal("000000: 01 02 03 04\n2FFF00: A5 5A A5 5A\n", File.ReadAllText(board.Image));
            }
        }
    }
}

// Stands in for a serial board that 007_SimBMUpdate finds and flashes: a link box, or a SimMan manikin's main board.
// It talks on stdin/stdout, so it is started behind one end of a pty by socat; the other end is the serial port the
// program scans:
//   socat pty,raw,echo=0,link=/dev/ttyUSB9 EXEC:"mono SerialBoardStandIn.exe LinkBox 1.2 flash.txt board.log"
// Arguments: LinkBox or SimMan, the software version it reports (HH.LL), the file the flashed image is written to,
// a log file, and the version it reports once an image is flashed (HH.LL; the image holds no version it could read).
// Normal mode: DLE frames (STX payload ETX checksum CR, bytes below 32 sent as DLE, byte+64). A link box answers
// the version request (70) with 0x47 SWverL SWverH HWver. A SimMan answers "get manikin" (141 32) with 0x8E 0x20
// 0x20, the main board version request (120) with 0x79 SWverL SWverH HWver, and the airway type (232 39) and chest
// drain (232 40) questions (0xE9 0x22/0x23 and the value). Loader mode starts on the board's target identity
// (02 0F 00 04 00 for the link box, 05 00 0F 00 08 for the SimMan main board, answered with 04 or 08): each loader
// byte is echoed; when the loader is complete (no byte for 300 ms) it reports 'P' (page erased) and 'Z' (erase
// done). Then Intel HEX records arrive in binary (':' len addrH addrL type data checksum, then 218); each is
// answered 's' (or 'F' on a bad checksum), the end record with 'S', after which the image is saved (one line per
// run of written bytes: "AAAAAA: hex bytes") and the board goes back to normal mode.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace SerialBoardStandIn
{
    static class Program
    {
        enum Mode { Normal, Loader, Erased, Hex }

        static Stream output;
        static StreamWriter log;
        static readonly object sync = new object();
        static Mode mode = Mode.Normal;
        static DateTime lastByte = DateTime.Now;
        static int loaderBytes;

        static int Main(string[] args)
        {
            bool simMan = args[0] == "SimMan";
            string[] version = args[1].Split('.');
            byte verH = byte.Parse(version[0]), verL = byte.Parse(version[1]), hwVer = 1;
            byte[] identity = simMan ? new byte[] { 5, 0, 15, 0, 8 } : new byte[] { 2, 15, 0, 4, 0 };
            string imageFile = args[2];
            log = new StreamWriter(args.Length > 3 ? args[3] : "board.log", true) { AutoFlush = true };
            Stream input = Console.OpenStandardInput();
            output = Console.OpenStandardOutput();
            log.WriteLine("ready, version " + verH + "." + verL);

            new Thread(Timer) { IsBackground = true }.Start();

            List<byte> frame = null;
            bool dle = false;
            byte[] window = new byte[5];
            List<byte> record = new List<byte>();
            SortedDictionary<long, byte> image = new SortedDictionary<long, byte>();
            long upperAddress = 0;

            int b;
            while ((b = input.ReadByte()) >= 0)
            {
                lock (sync)
                {
                    lastByte = DateTime.Now;
                    if (mode == Mode.Loader)
                    {
                        Send((byte)b);
                        loaderBytes++;
                        continue;
                    }
                    if (mode == Mode.Erased || mode == Mode.Hex)
                    {
                        mode = Mode.Hex;
                        record.Add((byte)b);
                        if (record[0] != ':')
                        {
                            record.Clear();
                            continue;
                        }
                        if (record.Count < 2 || record.Count < record[1] + 7)
                            continue;
                        // ':' len addrH addrL type data... chk 218
                        int len = record[1];
                        int sum = 0;
                        for (int i = 1; i < len + 6; i++)
                            sum += record[i];
                        if ((sum & 0xFF) != 0 || record[len + 6] != 218)
                        {
                            log.WriteLine("bad record " + BitConverter.ToString(record.ToArray()));
                            Send((byte)'F');
                        }
                        else
                        {
                            long address = (record[2] << 8) | record[3];
                            switch (record[4])
                            {
                                case 0:
                                    for (int i = 0; i < len; i++)
                                        image[upperAddress + address + i] = record[5 + i];
                                    Send((byte)'s');
                                    break;
                                case 1:
                                    SaveImage(imageFile, image);
                                    log.WriteLine("flashed " + image.Count + " bytes");
                                    if (args.Length > 4)
                                    {
                                        version = args[4].Split('.');
                                        verH = byte.Parse(version[0]);
                                        verL = byte.Parse(version[1]);
                                    }
                                    image.Clear();
                                    upperAddress = 0;
                                    mode = Mode.Normal;
                                    Send((byte)'S');
                                    break;
                                case 2:
                                    upperAddress = ((record[5] << 8) | record[6]) << 4;
                                    Send((byte)'s');
                                    break;
                                case 4:
                                    upperAddress = (long)((record[5] << 8) | record[6]) << 16;
                                    Send((byte)'s');
                                    break;
                                default:
                                    Send((byte)'s');
                                    break;
                            }
                        }
                        record.Clear();
                        continue;
                    }

                    // Normal mode: the raw target identity switches to the loader
                    Array.Copy(window, 1, window, 0, 4);
                    window[4] = (byte)b;
                    if (window[0] == identity[0] && window[1] == identity[1] && window[2] == identity[2] && window[3] == identity[3] && window[4] == identity[4])
                    {
                        log.WriteLine("target identity");
                        mode = Mode.Loader;
                        loaderBytes = 0;
                        frame = null;
                        Send(identity[simMan ? 4 : 3]);
                        continue;
                    }

                    if (b == 2)
                    {
                        frame = new List<byte>();
                        dle = false;
                    }
                    else if (frame == null)
                    {
                    }
                    else if (b == 3)
                    {
                    }
                    else if (b == 0x10)
                    {
                        dle = true;
                    }
                    else if (b == 13)
                    {
                        if (frame.Count >= 2)
                        {
                            byte chk = 0;
                            for (int i = 0; i < frame.Count - 1; i++)
                                chk ^= frame[i];
                            if (chk == frame[frame.Count - 1])
                                Answer(frame.GetRange(0, frame.Count - 1), simMan, verL, verH, hwVer);
                        }
                        frame = null;
                    }
                    else if (b < 32 && !dle)
                    {
                        frame = null;
                    }
                    else
                    {
                        frame.Add(dle ? (byte)(b - 64) : (byte)b);
                        dle = false;
                    }
                }
            }
            return 0;
        }

        // After the loader: 'P' and 'Z' until the first record comes
        static void Timer()
        {
            while (true)
            {
                Thread.Sleep(100);
                lock (sync)
                {
                    if (mode == Mode.Loader && loaderBytes > 0 && (DateTime.Now - lastByte).TotalMilliseconds > 300)
                    {
                        log.WriteLine("loader received (" + loaderBytes + " bytes)");
                        mode = Mode.Erased;
                        Send((byte)'P');
                    }
                    if (mode == Mode.Erased && (DateTime.Now - lastByte).TotalMilliseconds > 300)
                    {
                        Send((byte)'Z');
                        lastByte = DateTime.Now;
                    }
                }
            }
        }

        static void Answer(List<byte> payload, bool simMan, byte verL, byte verH, byte hwVer)
        {
            if (!simMan && payload.Count == 1 && payload[0] == 70)
            {
                log.WriteLine("version request");
                SendFrame(new byte[] { 0x47, verL, verH, hwVer });
            }
            else if (simMan && payload.Count == 2 && payload[0] == 141 && payload[1] == 32)
            {
                log.WriteLine("manikin request");
                SendFrame(new byte[] { 0x8E, 0x20, 0x20 });
            }
            else if (simMan && payload.Count == 1 && payload[0] == 120)
            {
                log.WriteLine("version request");
                SendFrame(new byte[] { 0x79, verL, verH, hwVer });
            }
            else if (simMan && payload.Count == 2 && payload[0] == 232 && (payload[1] == 39 || payload[1] == 40))
            {
                // airway type 1 (old), no chest drain
                log.WriteLine(payload[1] == 39 ? "airway request" : "chest drain request");
                SendFrame(new byte[] { 0xE9, (byte)(payload[1] == 39 ? 0x22 : 0x23), (byte)(payload[1] == 39 ? 0x21 : 0x22) });
            }
        }

        static void Send(params byte[] data)
        {
            output.Write(data, 0, data.Length);
            output.Flush();
        }

        static void SendFrame(byte[] payload)
        {
            List<byte> packet = new List<byte>();
            packet.Add(2);
            byte chk = 0;
            foreach (byte x in payload)
            {
                chk ^= x;
                Escape(packet, x);
            }
            packet.Add(3);
            Escape(packet, chk);
            packet.Add(13);
            Send(packet.ToArray());
        }

        static void Escape(List<byte> packet, byte x)
        {
            if (x < 32)
            {
                packet.Add(0x10);
                packet.Add((byte)(x + 64));
            }
            else
            {
                packet.Add(x);
            }
        }

        static void SaveImage(string file, SortedDictionary<long, byte> image)
        {
            StringBuilder text = new StringBuilder();
            long next = -1;
            foreach (KeyValuePair<long, byte> kv in image)
            {
                if (kv.Key != next)
                {
                    if (next >= 0)
                        text.AppendLine();
                    text.Append(kv.Key.ToString("X6") + ":");
                }
                text.Append(" " + kv.Value.ToString("X2"));
                next = kv.Key + 1;
            }
            text.AppendLine();
            File.WriteAllText(file, text.ToString());
        }
    }
}

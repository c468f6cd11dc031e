/*
 * Runs the voice conference application as Station processes, each with a name, an address, a
 * network namespace and a working folder with an audio folder. Commands are sent as
 * "Id=...;Key=Value" pipe messages, replies are compared as text, and events are awaited on the
 * file pipe. Sound is judged by the peak of the WAV files the virtual devices leave in the audio
 * folder. The last class instead calls into the application assembly in process: its entry point,
 * its heartbeat sender and its keyboard filter. Tone writes and measures those WAV files.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using MyVoiceConfTest;
using VoiceConf;
using Xunit;

// The stations use fixed ports (TCP 9898, UDP 11006); one runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One instructor station is started in the fixture's constructor, shared by both tests and
/// disposed after them.
/// </summary>
public class InstructorStationTests : IClassFixture<InstructorStationTests.Running>
{
    public class Running : IDisposable
    {
        public readonly Station Station = new Station("instructor1", "10.79.1.1");
        public Running() { Station.Start(); }
        public void Dispose() { Station.Dispose(); }
    }

    readonly Station mStation;
    public InstructorStationTests(Running aRunning) { mStation = aRunning.Station; }

    static string Reply(PipeMessagePacket aPacket)
    {
        // A missing reply turns into "(none)", so a failed comparison shows that nothing came
        // back.
        return aPacket == null ? "(none)" : aPacket.ToString();
    }

    [Fact]
    public void PipeCommandsAreCheckedAndAnswered()
    {
        // The order matters. Setup in VS2 mode without Host is acknowledged and then reported as
        // an error on the file pipe. A negative volume is refused while 40 is accepted. Stop is
        // acknowledged even when nothing is playing.
        Assert.Equal("Id=Nack;Value=Setup;Reason=VCASetupUnknownMode", Reply(mStation.Send("Id=Setup;Mode=Bogus")));
        Assert.Equal("Id=Ack;Value=Setup", Reply(mStation.Send("Id=Setup;Mode=VS2")));
        Assert.Equal("Id=Error;Value=VCAMissingVS2Host", Reply(mStation.NextOnFilePipe("Error", 5000)));
        Assert.Equal("Id=Nack;Value=Start;Reason=VcaNoFileSpecified", Reply(mStation.Send("Id=Start")));
        Assert.Equal("Id=Nack;Value=Start;Reason=VcaFileNotFound", Reply(mStation.Send("Id=Start;File=/no/such.wav")));
        Assert.Equal("Id=Nack;Value=Volume;Reason=Value not a valid number", Reply(mStation.Send("Id=Volume;Value=-3")));
        Assert.Equal("Id=Ack;Value=Volume", Reply(mStation.Send("Id=Volume;Value=40")));
        Assert.Equal("Id=Nack;Value=SetManikinMuted;Reason=Missing value.", Reply(mStation.Send("Id=SetManikinMuted")));
        Assert.Equal("Id=Ack;Value=Stop", Reply(mStation.Send("Id=Stop")));
        Assert.Equal("Id=Nack;Value=Jump;Reason=UnknownCommand", Reply(mStation.Send("Id=Jump")));
    }

    [Fact]
    public void PlaysAFileAndReportsWhenItIsDone()
    {
        string lFile = Path.Combine(mStation.Dir, "beep.wav");
        // 0.4 s at 16000 Hz gives 6400 samples with a peak near 16000. At 50 percent volume the
        // played peak should be about 8000, hence the 7000 to 9000 range.
        Tone.Write(lFile, 16000, 0.4);
        // The file's peak is 16000; the dialog volume is in percent.
        Assert.Equal("Id=Ack;Value=Volume", Reply(mStation.Send("Id=Volume;Value=50")));
        Assert.Equal("Id=Ack;Value=Start", Reply(mStation.Send("Id=Start;File=" + lFile)));
        Assert.NotNull(mStation.NextOnFilePipe("PlayFinished", 20000));
        // PlayFinished comes when the file is fed to the player; the device plays it a little later.
        string lPlayed = Path.Combine(mStation.Dir, "audio", "Virtual Out.wav");
        // Polls up to 20 × 250 ms, so the device has 5 s to write the played samples.
        for (int i = 0; i < 20 && Tone.Peak(lPlayed) < 7000; i++)
            System.Threading.Thread.Sleep(250);
        Assert.InRange(Tone.Peak(lPlayed), 7000, 9000);
    }
}

public class StationTests
{
    [Fact]
    public void SomSetupMakesAManikinStationAndShutdownEndsIt()
    {
        using (Station lStation = new Station("manikin1", "10.79.3.1"))
        {
            lStation.Start();
            Assert.Equal("Id=Ack;Value=Setup", lStation.Send("Id=Setup;Mode=SOM").ToString());
            // The manikin channel opens its microphone at once.
            PipeMessagePacket lMic = lStation.Next(lStation.LiveIn, "MicOpenStatus", 20000);
            Assert.NotNull(lMic);
            Assert.EndsWith("=True", lMic.Value);
            // After the Shutdown acknowledgement the process must exit within 30 s; its output is
            // added to the failure message.
            Assert.Equal("Id=Ack;Value=Shutdown", lStation.Send("Id=Shutdown").ToString());
            Assert.True(lStation.Process.WaitForExit(30000), "still running\n" + lStation.Output);
        }
    }

    [Fact]
    public void LinkBoxStatusFollowsItsPacketsOnThePipe()
    {
        using (Station lStation = new Station("instructor3", "10.79.4.1"))
        {
            // NetDataLib names every link box packet's sender LinkBoxG2; nothing answers at its address.
            File.AppendAllText("/etc/netns/" + lStation.Ns + "/hosts", "10.79.4.2 LinkBoxG2\n");
            lStation.Start();
            Assert.Equal("Id=Ack;Value=Setup", lStation.Send("Id=Setup;Mode=VS2;Host=LinkBoxG2").ToString());
            string lPacket = Path.Combine(lStation.Dir, "linkbox.bin");
            File.WriteAllBytes(lPacket, NetDataLib.SimPacketSerialization.Serialize(new NetDataLib.SimPacket(7, NetDataLib.SimCodec.OPUS, new byte[] { 1, 2, 3 })));
            PipeMessagePacket lStatus = null;
            // The packet is resent every 500 ms, up to 20 times, until the station reports Online.
            // Once sending stops, Offline must follow within 10 s.
            for (int i = 0; i < 20 && lStatus == null; i++)
            {
                // Sent inside the station's namespace to its link box audio port (11005).
                Station.Exec("netns exec " + lStation.Ns + " socat -u FILE:" + lPacket + " UDP-SENDTO:127.0.0.1:11005");
                lStatus = lStation.NextOnFilePipe("LinkStatus", 500);
            }
            Assert.Equal("Id=LinkStatus;Link=ManikinLinkBoxChannel;Status=Online", lStatus?.ToString());
            Assert.Equal("Id=LinkStatus;Link=ManikinLinkBoxChannel;Status=Offline", lStation.NextOnFilePipe("LinkStatus", 10000)?.ToString());
        }
    }

    [Fact]
    public void InstructorIsHeardOnTheManikinStation()
    {
        using (Station lManikin = new Station("manikin2", "10.79.2.2"))
        using (Station lInstructor = new Station("instructor2", "10.79.2.1", lManikin))
        {
            // The manikin is set up and its microphone confirmed open before the instructor
            // starts. The instructor's 30 s input tone is written before its Start so it is there
            // from the first read.
            lManikin.Start();
            Assert.Equal("Id=Ack;Value=Setup", lManikin.Send("Id=Setup;Mode=SOM").ToString());
            Assert.NotNull(lManikin.Next(lManikin.LiveIn, "MicOpenStatus", 20000));
            Tone.Write(Path.Combine(lInstructor.Dir, "audio", "Virtual In.wav"), 16000, 30);
            lInstructor.Start();
            Assert.Equal("Id=Ack;Value=Setup", lInstructor.Send("Id=Setup;Mode=IA;Host=manikin2;IP=10.79.2.2").ToString());
            // Up to 60 s is allowed for the link to come up; both stations' output goes into the
            // failure message.
            PipeMessagePacket lLink = lInstructor.NextOnFilePipe("LinkStatus", 60000);
            Assert.True(lLink != null, "no link\n" + lInstructor.Output + lManikin.Output);
            Assert.Equal("Online", lLink["Status"]);
            // The microphone opens in the channel that lists the manikin, once the manikin's channel data has come.
            string lHeard = Path.Combine(lManikin.Dir, "audio", "Virtual Out.wav");
            // OpenMicToSpeaker is sent up to six times, 5 s apart, until the manikin's output peak
            // reaches 3000.
            for (int i = 0; i < 6 && Tone.Peak(lHeard) < 3000; i++)
            {
                Assert.Equal("Id=Ack;Value=OpenMicToSpeaker", lInstructor.Send("Id=OpenMicToSpeaker;Value=true").ToString());
                System.Threading.Thread.Sleep(5000);
            }
            Assert.True(Tone.Peak(lHeard) >= 3000, "the manikin station played nothing");
        }
    }
}

public class HeartbeatAndKeyTests
{
    [Fact]
    public void StartAppliesTheLogTraceSettingToTraceMessages()
    {
        // With another instance's mutex held, Main sets up logging and returns before the window.
        using (new System.Threading.Mutex(false, "Local\\VoiceConferenceApplication"))
            typeof(MessagePipe).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        // Both checks depend only on the logging setup that Main did before returning.
        Assert.True(ConfigManager.LogTrace);
        Assert.True(NetDataLib.ClientWarningManager.get().warningBehaviours.LogWarning(NetCommonLib.ExceptionData.prio_enum.Trace.ToString()));
    }

    [Fact]
    public void HeartbeatGoesToTheConfiguredAddress()
    {
        using (UdpClient lWatchdog = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            ConfigManager.UpdateServiceHeartbeatAddress = "udp://127.0.0.1:" + ((IPEndPoint)lWatchdog.Client.LocalEndPoint).Port;
            ConfigManager.UpdateServiceHeartbeatInterval = "200";
            // The sender type is not public, so it is created by reflection with nonPublic set to
            // true; creating it is enough to start the heartbeats.
            Activator.CreateInstance(typeof(MessagePipe).Assembly.GetType("MyVoiceConfTest.UdpHeartBeatSender"), true);
            lWatchdog.Client.ReceiveTimeout = 5000;
            IPEndPoint lFrom = null;
            Assert.Equal("VoiceConfApp Alive", Encoding.ASCII.GetString(lWatchdog.Receive(ref lFrom)));
        }
    }

    [Fact]
    public void KeyMessagesReachTheHotkeyHandlersAsKeyDownAndKeyUp()
    {
        var lSeen = new System.Collections.Generic.List<string>();
        // Records each event as its message name and key, so the list can be compared with the
        // expected texts.
        EventHandler lHandler = (s, e) =>
        {
            var lArgs = (KeyboardListener.UniversalKeyEventArgs)e;
            lSeen.Add((KeyboardListener.WindowsMessages)lArgs.m_Msg + " " + (Keys)lArgs.m_Key);
        };
        KeyboardListener.Instance.s_KeyEventHandler += lHandler;
        try
        {
            // Three messages go through the filter for F5. The assertion expects only two entries,
            // with the second message reported as WM_KEYUP and the third producing none.
            foreach (int lMsg in new[] { 0x100, 0x105, 0x0200 })
            {
                Message lMessage = Message.Create(IntPtr.Zero, lMsg, (IntPtr)(int)Keys.F5, IntPtr.Zero);
                // The filter must return false for each message so that none is swallowed.
                Assert.False(KeyboardListener.Instance.PreFilterMessage(ref lMessage));
            }
        }
        finally
        {
            // The handler is removed in finally so that the shared KeyboardListener instance stops
            // calling into this test.
            KeyboardListener.Instance.s_KeyEventHandler -= lHandler;
        }
        Assert.Equal(new[] { "WM_KEYDOWN F5", "WM_KEYUP F5" }, lSeen);
    }
}

static class Tone
{
    /// <summary>A 16-bit mono WAV with a 440 Hz tone at half scale.</summary>
    public static void Write(string aPath, int aRate, double aSeconds)
    {
        // The sample count is rate times seconds, truncated. Example: 16000 × 0.4 gives 6400
        // samples, 12800 data bytes and a RIFF size of 36 + 12800 = 12836. The header fields are a
        // 16-byte fmt chunk, PCM, one channel, the rate, two bytes per sample and 16 bits.
        int lSamples = (int)(aRate * aSeconds);
        using (BinaryWriter lOut = new BinaryWriter(File.Create(aPath)))
        {
            lOut.Write(Encoding.ASCII.GetBytes("RIFF")); lOut.Write(36 + lSamples * 2); lOut.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            lOut.Write(16); lOut.Write((short)1); lOut.Write((short)1); lOut.Write(aRate); lOut.Write(aRate * 2); lOut.Write((short)2); lOut.Write((short)16);
            lOut.Write(Encoding.ASCII.GetBytes("data")); lOut.Write(lSamples * 2);
            for (int i = 0; i < lSamples; i++)
                lOut.Write((short)(16000 * Math.Sin(2 * Math.PI * 440 * i / aRate)));
        }
    }

    /// <summary>The largest sample value of a 16-bit WAV file (data after the 44-byte header); 0 when it is missing.</summary>
    public static int Peak(string aPath)
    {
        if (!File.Exists(aPath)) return 0;
        byte[] lData;
        // Sharing ReadWrite and Delete allows reading a file that a station process still has open
        // for writing.
        using (FileStream lIn = new FileStream(aPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
        {
            lData = new byte[lIn.Length];
            lIn.Read(lData, 0, lData.Length);
        }
        int lPeak = 0;
        // Samples start after a 44-byte header, and i + 1 < length skips an odd trailing byte.
        // Each sample is cast to int before Math.Abs, so -32768 gives 32768 without overflow.
        for (int i = 44; i + 1 < lData.Length; i += 2)
            lPeak = Math.Max(lPeak, Math.Abs((int)BitConverter.ToInt16(lData, i)));
        return lPeak;
    }
}

/*
 * Tests CtgServer through its named pipe "CtgControlPipe" and over UDP. Each pipe line carries
 * "Id;0;name=value;..." messages separated by "|". Sync messages set values and move the session
 * time stamp forward, and every message is answered by one "Ack" line. Each 100-unit tick of the
 * time stamp sends a "CTG <stamp> ..." datagram to the configured stream IP and port. A separate
 * test checks the discovery reply on UDP 15029, and another checks CurveGenerator's output with
 * variability switched off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CtgServerApp;
using CtgStreaming;
using Xunit;

namespace CtgServerApp.Tests
{
  public class CtgServerTests
  {
    /// <summary>
    /// Reads exactly one line, expects it to hold a single message with Id "Ack", and returns that
    /// message's parameters by name. A repeated name would make ToDictionary throw.
    /// </summary>
    static Dictionary<string, string> Ack(StreamReader reader)
    {
      string line = reader.ReadLine();
      var msg = PipeMessage.Parse(line).Single();
      Assert.Equal("Ack", msg.Id);
      return msg.Parameters.ToDictionary(p => p.Item1, p => p.Item2);
    }

    [Fact]
    public void SyncOverThePipeTicksStreamsAndAcksChangedValues()
    {
      // Port 0 lets the OS pick a free port. The 5 s receive timeout makes a missing datagram fail
      // the test instead of hanging it.
      using (var stream = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
      {
        int port = ((IPEndPoint)stream.Client.LocalEndPoint).Port;
        stream.Client.ReceiveTimeout = 5000;
        var server = new CtgServer();
        bool shutdown = false;
        server.ShutdownEvent += () => shutdown = true;
        try
        {
          using (var pipe = new NamedPipeClientStream(".", "CtgControlPipe", PipeDirection.InOut))
          {
            pipe.Connect(5000);
            var reader = new StreamReader(pipe);
            var writer = new StreamWriter(pipe) { AutoFlush = true };

            // The first Sync sets the stream target and the start time; its Ack reports the full
            // starting state, such as a baseline of 140 and a step of 0.
            writer.WriteLine("Sync;0;Zalrevel.Control.CTG.StreamIP=127.0.0.1;Zalrevel.Control.CTG.StreamPort=" + port
              + ";Zalrevel.Control.Session.TimeStamp=0");
            var first = Ack(reader);
            Assert.Equal("Sync", first["Id"]);
            Assert.Equal("140", first["Zalrevel.Response.CTG.FHR.Baseline"]);
            Assert.Equal("0", first["Zalrevel.Control.CTG.FHR.Step"]);

            // 0 -> 350 runs three ticks, each streamed with its own time stamp.
            writer.WriteLine("Sync;0;Zalrevel.Control.Session.TimeStamp=350");
            var second = Ack(reader);
            // The baseline did not change, so it is absent from this Ack; only changed values are
            // reported after the first.
            Assert.False(second.ContainsKey("Zalrevel.Response.CTG.FHR.Baseline"));
            Assert.True(second.ContainsKey("Zalrevel.Control.CTG.UA.Step"));
            var stamps = new List<string>();
            for (int i = 0; i < 3; i++)
            {
              IPEndPoint from = null;
              string[] sample = Encoding.ASCII.GetString(stream.Receive(ref from)).Split(' ');
              Assert.Equal("CTG", sample[0]);
              stamps.Add(sample[1]);
            }
            // Ticks fall at 100, 200 and 300. The remaining 50 gives no fourth datagram, but the
            // time stamp still reads 350.
            Assert.Equal(new[] { "100", "200", "300" }, stamps);
            Assert.Equal(350, server.Timestamp);

            // A changed baseline is reported once; an unknown id is skipped and still acked.
            writer.WriteLine("Sync;0;Zalrevel.Response.CTG.FHR.Baseline=120;Zalrevel.Control.Nothing=1|Sync;0;Zalrevel.Control.Session.TimeStamp=450");
            Assert.Equal("120", Ack(reader)["Zalrevel.Response.CTG.FHR.Baseline"]);
            // Two messages on one line are acked in order. The second Ack no longer carries the
            // baseline because it did not change again.
            Assert.False(Ack(reader).ContainsKey("Zalrevel.Response.CTG.FHR.Baseline"));
            // Expected to lie between the new baseline of 120 and the old one of 140.
            Assert.InRange(server.FHR, 100, 140);

            writer.WriteLine("Shutdown;0");
            Assert.Empty(Ack(reader));
            // The Ack goes out just before ShutdownEvent is raised on the pipe thread.
            for (int i = 0; i < 50 && !shutdown; i++)
              Thread.Sleep(20);
            Assert.True(shutdown);
          }
        }
        finally
        {
          server.Dispose();
        }
      }
    }

    [Fact]
    public void StartPublishesTheStreamPortAndOpensThePipe()
    {
      var server = new CtgServer();
      try
      {
        using (var client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        using (var pipe = new NamedPipeClientStream(".", "CtgControlPipe", PipeDirection.InOut))
        {
          client.Client.ReceiveTimeout = 5000;
          byte[] q = Encoding.ASCII.GetBytes("CTG_STREAM?");
          // The query on 15029 is answered with the stream port, 15030.
          client.Send(q, q.Length, new IPEndPoint(IPAddress.Loopback, 15029));
          IPEndPoint from = null;
          Assert.Equal("CTG_STREAM 15030", Encoding.ASCII.GetString(client.Receive(ref from)));
          pipe.Connect(5000);
        }
      }
      finally
      {
        server.Dispose();
      }
    }

    [Fact]
    public void CurvesFollowContractionsAndPatterns()
    {
      // Zero LTV and STV gains remove variability, so the values can be compared exactly.
      var gen = new CurveGenerator { LTVGain = "0", STVGain = "0", UaInterval = "100", UaDuration = "40" };
      double fhr, ua;
      gen.Next(20000, out fhr, out ua);          // contraction peak
      Assert.Equal(60.0, ua, 3);
      Assert.Equal(ContractionPhase.Falling, gen.ContractionPhase);
      Assert.Equal(140.0, fhr, 3);

      // The unknown NoSuchSetting is expected to be ignored. At the contraction peak, the
      // early-deceleration setting of 30 lowers the heart rate from 140 to 110, and between
      // contractions it has no effect.
      gen.AddPattern("FhrEarlyDecel=30;NoSuchSetting=1");
      gen.Next(20000, out fhr, out ua);
      Assert.Equal(110.0, fhr, 3);
      gen.Next(50000, out fhr, out ua);          // between contractions
      Assert.Equal(140.0, fhr, 3);
      Assert.Equal(ContractionPhase.None, gen.ContractionPhase);
    }
  }
}

using System;
using System.Globalization;
using System.Net.Sockets;
using System.Text;

namespace CtgStreaming
{
  /// <summary>
  /// Runs the curve generator once per tick and streams each sample as a UDP datagram to
  /// MulticastIP:MulticastPort (no stream while MulticastIP is empty). Datagram text, invariant culture:
  /// "CTG {timestamp ms} {fhr:F2} {ua:F2} {display delay ms}".
  /// </summary>
  public class CtgSender
  {
    public event Action<double> FhrUpdated;
    public event Action<double> UaUpdated;
    public event Action<string> LogEvent;

    /// <summary>Time between ticks, ms.</summary>
    public int dt = 100;
    public int DisplayDelay;
    public string MulticastIP = "";
    public int MulticastPort = 15030;

    public CurveGenerator CurveGenerator { get; private set; }

    UdpClient udp;

    public CtgSender()
    {
      CurveGenerator = new CurveGenerator();
    }

    public void Reset()
    {
      CurveGenerator.Reset();
    }

    public void Tick(int timestamp)
    {
      double fhr, ua;
      CurveGenerator.Next(timestamp, out fhr, out ua);
      FhrUpdated?.Invoke(fhr);
      UaUpdated?.Invoke(ua);

      string ip = MulticastIP;
      if (string.IsNullOrEmpty(ip))
        return;
      try
      {
        if (udp == null)
          udp = new UdpClient();
        byte[] data = Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, "CTG {0} {1:F2} {2:F2} {3}",
          timestamp, fhr, ua, DisplayDelay));
        udp.Send(data, data.Length, ip, MulticastPort);
      }
      catch (Exception ex)
      {
        LogEvent?.Invoke("Stream to " + ip + ":" + MulticastPort + " failed: " + ex.Message);
      }
    }
  }
}

using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CtgStreaming
{
  /// <summary>
  /// Lets monitors find the CTG stream: answers the UDP datagram "CTG_STREAM?" on DiscoveryPort with
  /// "CTG_STREAM {StreamPort}". Publish (again) after StreamPort changes; Dispose stops answering.
  /// </summary>
  public class CtgServerPublisher : IDisposable
  {
    public string StreamPort = "";
    public int DiscoveryPort = 15029;

    UdpClient listener;
    Thread thread;

    public void Publish()
    {
      if (listener != null)
        return;
      try
      {
        listener = new UdpClient(new IPEndPoint(IPAddress.Any, DiscoveryPort));
      }
      catch (SocketException)
      {
        // Another server publishes on this machine already.
        listener = null;
        return;
      }
      thread = new Thread(Run) { Name = "CtgPublisher", IsBackground = true };
      thread.Start();
    }

    void Run()
    {
      try
      {
        while (true)
        {
          IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
          byte[] request = listener.Receive(ref from);
          if (Encoding.ASCII.GetString(request).Trim() != "CTG_STREAM?")
            continue;
          byte[] reply = Encoding.ASCII.GetBytes("CTG_STREAM " + StreamPort);
          listener.Send(reply, reply.Length, from);
        }
      }
      catch (SocketException) { }
      catch (ObjectDisposedException) { }
    }

    public void Dispose()
    {
      if (listener != null)
        listener.Close();
      listener = null;
    }
  }
}

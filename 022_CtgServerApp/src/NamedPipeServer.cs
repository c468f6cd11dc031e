using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace CtgServerApp
{
  /// <summary>
  /// Text server on a named pipe: one client at a time, one message per line. Each line read is
  /// raised through MessageReceived on the pipe thread; Send writes a line back to the connected client.
  /// </summary>
  public class NamedPipeServer
  {
    public class Client
    {
      internal NamedPipeServerStream Stream;
      internal StreamWriter Writer;

      internal Client(NamedPipeServerStream stream)
      {
        Stream = stream;
        Writer = new StreamWriter(stream) { AutoFlush = true };
      }

      public void Send(string message)
      {
        lock (this)
          Writer.WriteLine(message);
      }
    }

    public delegate void MessageReceivedHandler(Client client, string message);
    public event MessageReceivedHandler MessageReceived;

    readonly string pipeName;
    readonly Thread thread;
    volatile bool stopping;
    Client current;

    public NamedPipeServer(string pipeName, string threadName)
    {
      this.pipeName = pipeName;
      thread = new Thread(Run) { Name = threadName, IsBackground = true };
      thread.Start();
    }

    void Run()
    {
      while (!stopping)
      {
        try
        {
          using (var stream = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte))
          {
            stream.WaitForConnection();
            if (stopping)
              break;
            var client = new Client(stream);
            current = client;
            using (var reader = new StreamReader(stream))
            {
              string line;
              while (!stopping && (line = reader.ReadLine()) != null)
              {
                if (line.Length > 0)
                  MessageReceived?.Invoke(client, line);
              }
            }
            current = null;
          }
        }
        catch (IOException)
        {
          // The client went away or Stop closed the pipe: wait for the next client.
          current = null;
        }
        catch (ObjectDisposedException)
        {
          current = null;
        }
      }
    }

    /// <summary>Sends a line to the connected client; without a client the message is dropped.</summary>
    public void Send(string message)
    {
      Client client = current;
      if (client == null)
        return;
      try
      {
        client.Send(message);
      }
      catch (IOException)
      {
      }
    }

    public void Stop()
    {
      stopping = true;
      Client client = current;
      if (client != null)
        client.Stream.Dispose();
      else
      {
        // Unblocks WaitForConnection.
        try
        {
          using (var wake = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
            wake.Connect(500);
        }
        catch (Exception)
        {
        }
      }
      thread.Join(2000);
    }
  }
}

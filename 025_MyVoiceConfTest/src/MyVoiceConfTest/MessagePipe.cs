/*
 * Carries PipeMessagePacket lines over a named pipe, one line per message. A server instance runs
 * ListenLoop on a background thread and gives every accepted connection a Client with its own
 * reader thread. A client instance connects once and starts a single reader. All readers pass
 * parsed lines through OnMessage to the MessageReceived event, while SendMessage and its
 * Ack/Nack/Error/LinkStatus helpers broadcast to a snapshot of the shared clients list. Stop
 * clears the running flag first, then disposes the waiting and open streams so the blocked threads
 * unwind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using NetDataLib;

namespace MyVoiceConfTest
{
    /// <summary>
    /// A named pipe that carries PipeMessagePacket lines (see PipeMessagePacket for the format).
    /// As a server it accepts any number of clients; every message a client sends raises
    /// MessageReceived on a pipe thread, and every Send goes to all connected clients. As a client
    /// it connects to such a server, and MessageReceived reports the server's messages.
    /// The name may be given as "\\.\pipe\name" or "name". On Linux (Mono) the pipe is the Unix
    /// socket $TMPDIR/CoreFxPipe_name.
    /// </summary>
    public class MessagePipe
    {
        /// <summary>
        /// The client argument is the connection the line came from, so a handler can answer that
        /// connection alone with Client.Send instead of broadcasting.
        /// </summary>
        public delegate void MessageReceivedHandler(MessagePipe server, Client client, PipeMessagePacket message);

        public event MessageReceivedHandler MessageReceived;

        private const string PIPE_PREFIX = @"\\.\pipe\";

        /// <summary>
        /// One connection of the pipe.
        /// </summary>
        public class Client
        {
            private readonly MessagePipe owner;
            private readonly PipeStream stream;
            private readonly StreamWriter writer;

            internal Client(MessagePipe owner, PipeStream stream)
            {
                this.owner = owner;
                this.stream = stream;
                // UTF8Encoding(false) writes no byte-order mark, so the peer's first line starts
                // with message text; AutoFlush sends each line at once.
                writer = new StreamWriter(stream, new UTF8Encoding(false));
                writer.AutoFlush = true;
            }

            public void Send(PipeMessagePacket packet)
            {
                // The lock keeps lines from different threads whole, since broadcasts and direct
                // Send calls may write at the same time.
                lock (writer)
                {
                    writer.WriteLine(packet.ToString());
                }
            }

            internal void ReadLoop()
            {
                try
                {
                    StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                    string line;
                    // ReadLine returns null when the peer closes the pipe, which ends the loop
                    // and, through finally, removes this client.
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Trim().Length == 0)
                            continue;
                        // Messages are handled on this reader thread, one at a time per
                        // connection, in arrival order. If Parse throws, the catch below ends the
                        // connection.
                        owner.OnMessage(this, PipeMessagePacket.Parse(line));
                    }
                }
                catch (Exception ex)
                {
                    // After Stop the stream is disposed under the reader, so the resulting error
                    // is expected and not reported.
                    if (owner.running)
                        ClientWarningManager.get().reportTrace("MessagePipe " + owner.pipeName + ": connection lost: " + ex.Message);
                }
                finally
                {
                    // Removal comes first so broadcasts no longer pick this client; after Stop the
                    // list is already empty and Remove does nothing.
                    owner.Remove(this);
                    Close();
                }
            }

            internal void Close()
            {
                // Any error from disposing is ignored, so Close can run for a client whose stream
                // Stop already closed.
                try
                {
                    stream.Dispose();
                }
                catch (Exception)
                {
                }
            }
        }

        private readonly string pipeName;
        private readonly bool isServer;
        private readonly List<Client> clients = new List<Client>();
        /// <summary>
        /// It is volatile because ListenLoop, the reader threads and the caller of Stop all read it
        /// without a shared lock.
        /// </summary>
        private volatile bool running = true;
        /// <summary>
        /// Holds the instance still waiting for a connection, so that Stop can dispose it and
        /// release the blocked WaitForConnection; it is guarded by the clients lock.
        /// </summary>
        private NamedPipeServerStream waitingStream;
        private Thread listenThread;

        /// <summary>
        /// isServer true starts listening at once; false connects to the server of that name and
        /// throws if it does not answer within 5 s.
        /// </summary>
        public MessagePipe(string name, bool isServer)
        {
            pipeName = name.StartsWith(PIPE_PREFIX) ? name.Substring(PIPE_PREFIX.Length) : name;
            this.isServer = isServer;

            if (isServer)
            {
                listenThread = new Thread(ListenLoop);
                listenThread.IsBackground = true;
                listenThread.Name = "MessagePipe " + pipeName;
                listenThread.Start();
            }
            else
            {
                NamedPipeClientStream stream = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut);
                // The client side keeps this single connection and starts no listen thread.
                stream.Connect(5000);
                StartClient(new Client(this, stream));
            }
        }

        public string Name
        {
            get { return pipeName; }
        }

        private void ListenLoop()
        {
            while (running)
            {
                NamedPipeServerStream stream = null;
                try
                {
                    // Each pass creates a fresh server instance and blocks until one client
                    // connects, so clients are accepted one after another;
                    // MaxAllowedServerInstances lets earlier instances stay open.
                    stream = new NamedPipeServerStream(pipeName, PipeDirection.InOut,
                        NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    lock (clients)
                    {
                        waitingStream = stream;
                    }
                    stream.WaitForConnection();
                    lock (clients)
                    {
                        waitingStream = null;
                    }
                    // Stop may run while a client is connecting, so such a late connection is
                    // dropped instead of being added to a cleared list.
                    if (!running)
                    {
                        stream.Dispose();
                        break;
                    }
                    StartClient(new Client(this, stream));
                }
                catch (Exception ex)
                {
                    if (stream != null)
                        stream.Dispose();
                    // After a failure the loop waits a second before retrying, so a repeating
                    // error is reported once per second and does not spin.
                    if (running)
                    {
                        ClientWarningManager.get().reportTrace("MessagePipe " + pipeName + ": " + ex.Message);
                        Thread.Sleep(1000);
                    }
                }
            }
        }

        private void StartClient(Client client)
        {
            lock (clients)
            {
                // Adding the client before its reader starts makes it reachable by broadcasts as
                // soon as its messages can arrive.
                clients.Add(client);
            }
            Thread reader = new Thread(client.ReadLoop);
            reader.IsBackground = true;
            reader.Name = "MessagePipe " + pipeName + " reader";
            reader.Start();
        }

        private void Remove(Client client)
        {
            lock (clients)
            {
                clients.Remove(client);
            }
        }

        private void OnMessage(Client client, PipeMessagePacket message)
        {
            // Copying the delegate avoids a race with an unsubscribe between the null test and the
            // call. Handler exceptions are reported and swallowed, so one bad message does not
            // drop the connection.
            MessageReceivedHandler handler = MessageReceived;
            if (handler != null && running)
            {
                try
                {
                    handler(this, client, message);
                }
                catch (Exception ex)
                {
                    ClientWarningManager.get().reportException(ex, "MessagePipe " + pipeName + ": message handler failed");
                }
            }
        }

        public void SendMessage(PipeMessagePacket packet)
        {
            Client[] targets;
            lock (clients)
            {
                // Sending goes to a snapshot taken under the lock, so a slow client does not hold
                // the lock, and a failure on one client still lets the others receive the message.
                targets = clients.ToArray();
            }
            foreach (Client client in targets)
            {
                try
                {
                    client.Send(packet);
                }
                catch (Exception ex)
                {
                    ClientWarningManager.get().reportTrace("MessagePipe " + pipeName + ": send failed: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Ack, Nack and Error go to every connected client, not only to the one whose message they
        /// answer; the answered id travels in Value.
        /// </summary>
        public void SendAck(string id)
        {
            PipeMessagePacket packet = new PipeMessagePacket();
            packet.Id = "Ack";
            packet.Value = id;
            SendMessage(packet);
        }

        public void SendNack(string id, string reason)
        {
            PipeMessagePacket packet = new PipeMessagePacket();
            packet.Id = "Nack";
            packet.Value = id;
            packet["Reason"] = reason;
            SendMessage(packet);
        }

        public void SendError(string error)
        {
            PipeMessagePacket packet = new PipeMessagePacket();
            packet.Id = "Error";
            packet.Value = error;
            SendMessage(packet);
        }

        public void SendLinkStatus(LinkStatusLink link, LinkStatusStatus status)
        {
            PipeMessagePacket packet = new PipeMessagePacket();
            packet.Id = "LinkStatus";
            packet["Link"] = link.ToString();
            packet["Status"] = status.ToString();
            SendMessage(packet);
        }

        /// <summary>
        /// Stops listening and closes every connection. Calling it again does nothing.
        /// </summary>
        public void Stop()
        {
            if (!running)
                return;
            // Clearing running first makes the readers and ListenLoop treat the errors caused by
            // the disposals below as shutdown rather than failures.
            running = false;

            Client[] open;
            lock (clients)
            {
                open = clients.ToArray();
                clients.Clear();
                if (waitingStream != null)
                {
                    try
                    {
                        waitingStream.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    waitingStream = null;
                }
            }
            // Streams are closed outside the lock; each reader then leaves its loop and calls
            // Remove on the already cleared list.
            foreach (Client client in open)
            {
                client.Close();
            }
        }
    }
}

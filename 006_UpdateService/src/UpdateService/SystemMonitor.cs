/*
 * Supervises companion processes and listens for a remote shutdown command. waitForShutDownSignal
 * runs a TCP accept loop on the configured ShutdownListenerPort. HandleTCPconnection reads
 * length-framed packets and passes them to handleDataPacket, which reports either a shutdown or an
 * EWF status query. AliveMessageReceiver listens on UDP for heartbeat strings; each second without
 * one advances a timer per process, and when a timer runs out ri_app or VoiceConferenceApplication
 * is killed and restarted. Both loops block, so each needs its own thread, and they share the
 * volatile _ShouldStop flag, which a shutdown packet or Abort sets. Status goes out through
 * PropertyChanged as tag strings rather than property names.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Configuration;
using Microsoft.Win32;


namespace UpdateService
{
    public class SystemMonitor : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given text. Callers pass status tags such as
        /// "AcceptedConnection" or exception messages, not property names. With no subscribers the
        /// message is dropped.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Set by a shutdown packet or by Abort, and polled by both listener loops. It is volatile
        /// because it is written and read on different threads.
        /// </summary>
        private volatile bool _ShouldStop;
        private TcpListener tcpListener;
        /// <summary>
        /// Holds the current shutdown connection. It is replaced on each accept, read by
        /// HandleTCPconnection and disconnected by Abort.
        /// </summary>
        private System.Net.Sockets.Socket AcceptedSocket;

        /// <summary>
        /// Static flags set from the UDP callback. AliveMessageReceiver clears each one after
        /// resetting the matching kill timer.
        /// </summary>
        private static volatile bool SOMServerAliveReceived;
        private static volatile bool VoiceConfAppAliveReceived;

        /// <summary>
        /// Boxed into BeginReceive's state object so the static callback can reach the client and
        /// re-arm itself.
        /// </summary>
        public struct UdpState
        {
            public UdpClient UdpClient;
            public IPEndPoint ipEndPoint;
        };

        private bool _runOldInstallation = false;
        public bool RunOldInstallation
        {
            // Killing both processes stops their heartbeats, so AliveMessageReceiver restarts them
            // after its timeout and picks the executable paths from the new value.
            set 
            {
                _runOldInstallation = value;
                
                // issue a restart of the ri_app and the voice conference application
                killServersRunning("ri_app");
                killServersRunning("VoiceConferenceApplication");
            }
            get { return _runOldInstallation;  }
        }

        /// <summary>
        /// Listens for Shutdown pattern for process.
        /// Writes Event to Log for any acception.
        /// Shuts down when accepted.
        /// </summary>
        public void waitForShutDownSignal()
        {
            NotifyPropertyChanged("ShutdownListenerStarted");
            // int.Parse throws if ShutdownListenerPort is missing or not a number, so the listener
            // never starts.
            tcpListener = new TcpListener(IPAddress.Any, int.Parse(ConfigurationManager.AppSettings.Get("ShutdownListenerPort")));
            tcpListener.Start();
            while (!_ShouldStop)
            {
                Thread.Sleep(100);

                // Abort stops the listener, which makes a blocked AcceptSocket throw. The
                // exception is written to the console and the loop then exits on _ShouldStop.
                try
                {
                    // blocking operation
                    AcceptedSocket = tcpListener.AcceptSocket();

                    if (AcceptedSocket.Connected == true)
                    { 
                        // blocking operation 
                        if (true == HandleTCPconnection())
                        {
                            // HandleTCPconnection returns true only for a shutdown packet.
                            _ShouldStop = true;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    Console.WriteLine(Ex.Message);
                }
            }
            tcpListener.Stop();
            NotifyPropertyChanged("ShutdownListenerStopped");
        }

        private bool HandleTCPconnection()
        {
            NotifyPropertyChanged("AcceptedConnection");

            // Bytes build up across Receive calls because one frame may arrive over several reads,
            // or several frames in one read.
            List<byte> dataPacket = new List<byte>();
            int bytes = 0;
            byte[] data = new byte[1024];
            while (false == _ShouldStop && AcceptedSocket.Connected)
            {
                // blocking operation
                bytes = AcceptedSocket.Receive(data);

                // Receive returns 0 when the peer closes the connection.
                if (bytes <= 0)
                {
                    NotifyPropertyChanged("AbortedConnection");
                    return false;
                }

                // add recieved data to recieved packet.
                for (int i = 0; i < bytes; i++)
                {
                    dataPacket.Add(data[i]);
                }
                

                // if we have recieved enough to determine the length of the packet and command.
                if (dataPacket.Count > 2)
                {
                    // Frame layout: a two-byte big-endian total length, then the payload, then a
                    // two-byte trailer (schalenk) that repeats the length. For bytes 00 07 41 42
                    // 43 00 07, length is 7, the payload is 41 42 43, and the trailer at indexes 5
                    // and 6 reads 7.
                    uint length = ((uint)dataPacket[0]<<8);
                    length += dataPacket[1];

                    // a packet holds at least its length and its schalenk
                    if (length < 4)
                    {
                        // A length below 4 leaves no room for the length and trailer fields, so
                        // the connection is dropped.
                        NotifyPropertyChanged("AbortedConnection");
                        return false;
                    }

                    // if we have got the whole thing
                    if (length <= dataPacket.Count)
                    {

                        // Copies the payload that lies between the two header bytes and the two
                        // trailer bytes.
                        byte[] part = new byte[length - 4];
                        for (int i = 0; i < length-4; i++)
                        {
                            part[i] = dataPacket[2 + i];
                        }

                    
                        UInt16 schalenk = (UInt16)(dataPacket[(int)length - 2] << 8 | dataPacket[(int)length - 1]);

                        // A frame is consumed only when its trailer matches. Any bytes left over
                        // then start the next frame.
                        if (schalenk == length)
                        {
                            // remove recieved message
                            dataPacket.RemoveRange(0, (int)length);

                            PACKET_TYPE pktRet = handleDataPacket(part);

                            switch (pktRet)
                            {

                                case PACKET_TYPE.SHUTDOWN:
                                    // Ends both listener loops.
                                    _ShouldStop = true;
                                    return true;

                                case PACKET_TYPE.EWF_ACTIVE:
                                    // reply if we are really active on the ewf-filter
                                    byte[] ewfData = new byte[1];
                                    // Answers an EWF status query with one byte: 0x01 when
                                    // EwfWrapper.AreEwfActive is true, 0x00 otherwise.
                                    if (EwfWrapper.AreEwfActive)
                                        ewfData[0] = 0x01;
                                    else
                                        ewfData[0] = 0x00;


                                    // create reply package
                                    DataPacket dp = new DataPacket(0x01, 0x00, 0x12, 46, ewfData);

                                    // convert the protocol prefix for send-check to bytearray
                                    byte[] custom = Encoding.ASCII.GetBytes("SAPSPROTOCOL://");

                                    // make the actual packet
                                    part = dp.SerializePacket();

                                    // The reply uses the same framing, with the ASCII protocol
                                    // string in front. For a 10-byte serialized packet, length is
                                    // 14 and the buffer is 14 plus the prefix length: the prefix,
                                    // length bytes 00 0E, the 10 bytes, then trailer 00 0E.
                                    length = (UInt16)(part.Length + 4);

                                    byte[] serializedPacket = new byte[length + custom.Length];

                                    // copy in the protocol prefix for send-check
                                    custom.CopyTo(serializedPacket, 0);

                                    // add the lenth to the packet
                                    serializedPacket[custom.Length] = (byte)((length & 0xFF00) >> 8);
                                    serializedPacket[custom.Length + 1] = (byte)(length & 0xFF);

                                    // copy in our actual message
                                    part.CopyTo(serializedPacket, 2 + custom.Length);

                                    // add schalenk
                                    serializedPacket[custom.Length + length - 2] = (byte)((length & 0xFF00) >> 8);
                                    serializedPacket[custom.Length + length - 1] = (byte)(length & 0xFF);

                                    // send answer to the socket
                                    AcceptedSocket.Send(serializedPacket);

                                    // After replying, the loop keeps reading further frames on the
                                    // same connection.
                                    break;

                            }

                        }
                    }
                }
            }

            // Reached when _ShouldStop was set elsewhere or the socket is no longer connected.
            NotifyPropertyChanged("AbortedConnection");
            return false;

        }


        private enum PACKET_TYPE
        {
            UNKNOWN,
            SHUTDOWN,
            EWF_ACTIVE
        }

        /// <summary>
        /// Parses the payload as a DataPacket and sorts it by class and message id. 18/45 is an EWF
        /// status query, 18/36 a shutdown notice, and anything else is UNKNOWN.
        /// </summary>
        private PACKET_TYPE handleDataPacket(byte[] serializedPacket)
        {
            DataPacket receivedDP = new DataPacket(serializedPacket);
            if (18 == receivedDP.getClassId && 45 == receivedDP.getMsgId)
            {
                return PACKET_TYPE.EWF_ACTIVE;
            }
            else if(18 == receivedDP.getClassId && 36 == receivedDP.getMsgId)
            {
                // issue a restart of the ri_app and the voice conference application
                killServersRunning("ri_app");
                // Both processes are killed on every 18/36 packet, even one that carries no data
                // and is then treated as UNKNOWN.
                killServersRunning("VoiceConferenceApplication");



                byte[] receivedData = receivedDP.getData;

                if (receivedData.Length == 0)
                {
                    return PACKET_TYPE.UNKNOWN;
                }
                else
                {
                    // The first data byte only picks the notification tag. Every value, including
                    // unrecognized ones, yields SHUTDOWN.
                    switch ((T_SHUTDOWN_SOURCE) receivedData[0])
                    { 
                        case T_SHUTDOWN_SOURCE.SHUTDOWN_SOURCE_BATT_EMPTY :
                            NotifyPropertyChanged("Shutdown_battery");
                            return PACKET_TYPE.SHUTDOWN;

                        case T_SHUTDOWN_SOURCE.SHUTDOWN_SOURCE_POWER_BTN :
                            NotifyPropertyChanged("Shutdown_button");
                            return PACKET_TYPE.SHUTDOWN;

                        case T_SHUTDOWN_SOURCE.SHUTDOWN_SOURCE_TEMPHIGH :
                            NotifyPropertyChanged("Shutdown_temperature");
                            return PACKET_TYPE.SHUTDOWN;

                        default :
                            NotifyPropertyChanged("Shutdown_unknown");
                            return PACKET_TYPE.SHUTDOWN;
                    }
                }
            }
            return PACKET_TYPE.UNKNOWN;
        }


        /// <summary>
        /// Completes one UDP receive. A disposed client, after listener.Close, ends the chain
        /// quietly. A recognized heartbeat sets its flag and does not re-arm, because
        /// AliveMessageReceiver posts the next BeginReceive once it sees the flag. Any other
        /// datagram re-arms the receive at once.
        /// </summary>
        public static void ReceiveUDPClientCallback(IAsyncResult asyncRes)
        {
            UdpClient u = ((UdpState)(asyncRes.AsyncState)).UdpClient;
            IPEndPoint e = ((UdpState)(asyncRes.AsyncState)).ipEndPoint;

            byte[] receiveBytes;
            try
            {
                receiveBytes = u.EndReceive(asyncRes, ref e);
            }
            catch (ObjectDisposedException)
            {
                return;
            }

            // The whole datagram must equal the ASCII text exactly.
            if (Encoding.ASCII.GetString(receiveBytes).Equals("SAPS Server Alive"))
            {
                SOMServerAliveReceived = true;
            }
            else if (Encoding.ASCII.GetString(receiveBytes).Equals("VoiceConfApp Alive"))
            {
                VoiceConfAppAliveReceived = true;
            }
            else
            {
                try
                {
                    u.BeginReceive(new AsyncCallback(ReceiveUDPClientCallback), asyncRes.AsyncState);
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// The outer loop resets whichever timer had a heartbeat and posts a receive. The inner
        /// loop ticks once per second until a heartbeat flag or _ShouldStop is set. On each tick it
        /// advances the enabled timers and restarts any process whose timer has run out.
        /// </summary>
        public void AliveMessageReceiver()
        {
            int SAPSKillTimer = 0;
            int VoiceConfAppKillTimer = 0;

            // Stays true until this loop has started the process itself. While it is true, a
            // restart fires after about six silent seconds instead of the full timeout.
            bool wasSapsNotRunning = true;
            bool wasVoiceConfigNotRunning = true;

            bool m_monitorSapsServer = false;
            bool m_monitorVoiceConfApp = false;
            
            // Only the exact string "true" enables monitoring.
            if ("true" == ConfigurationManager.AppSettings.Get("monitorSAPSServer"))
                m_monitorSapsServer = true;

            if ("true" == ConfigurationManager.AppSettings.Get("monitorVoiceConfApp"))
                m_monitorVoiceConfApp = true;


            IPEndPoint ep = new IPEndPoint(IPAddress.Loopback, 6799);
            // int.Parse throws if ServerHeartbeatPort is missing or not a number.
            UdpClient listener = new UdpClient(int.Parse(ConfigurationManager.AppSettings.Get("ServerHeartbeatPort")));

            UdpState state = new UdpState();
            state.UdpClient = listener;
            state.ipEndPoint = ep;

            NotifyPropertyChanged("SAPSServerMonitorStarted");

            // KillTimeoutSeconds is the number of silent one-second ticks allowed before a
            // restart.
            string SapsTimeout = ConfigurationManager.AppSettings.Get("KillTimeoutSeconds");
            int intSapsTimeout = 30;
            int.TryParse(SapsTimeout, out intSapsTimeout);

            while (!_ShouldStop)
            {
                if (SOMServerAliveReceived == true)
                {
                    SOMServerAliveReceived = false;
                    SAPSKillTimer = 0;
                }
                if (VoiceConfAppAliveReceived == true)
                {
                    VoiceConfAppAliveReceived = false;
                    VoiceConfAppKillTimer = 0;
                }

                // data is expected in update service
                listener.BeginReceive(new AsyncCallback(ReceiveUDPClientCallback), state);

                while (!SOMServerAliveReceived && !VoiceConfAppAliveReceived && !_ShouldStop)
                {
                    Thread.Sleep(1000);
                    // Restarts are held back while Program.UpdateRunning is true, and the timers
                    // do not advance then.
                    if (!_ShouldStop && !Program.UpdateRunning)
                    {
                        if (m_monitorSapsServer)
                        {
                            // kill timeout in seconds from the updateservice configfile
                            if ((intSapsTimeout <= SAPSKillTimer++) || (wasSapsNotRunning && SAPSKillTimer > 5))
                            {
                                // The comparison uses the value before the increment. With timeout
                                // 30 and timer 0, the restart comes on the 31st silent tick.
                                // Before the first start, the value after the increment passes 5
                                // on the sixth tick.
                                SAPSKillTimer = 0;

                                killServersRunning("ri_app");

                                //Starta SAPS ServerMonitorApp
                                try
                                {
                                    try
                                    {
                                        // write registry-key for ri_app to look at
                                        RegistryKey regKey = Registry.LocalMachine.CreateSubKey("Software\\Zalrevel Medical\\SimMan3G");
                                        // Sets the registry value only if it is absent, so an
                                        // existing value is kept. Registry errors are ignored so
                                        // that the start still goes ahead.
                                        if (regKey.GetValue("RunningOnSOM", null) == null)
                                        {
                                            regKey.SetValue("RunningOnSOM", 1, RegistryValueKind.DWord);
                                        }
                                    }
                                    catch
                                    { 
                                    }
                                    string SAPServerExePath;
                                    // The old executable paths are used when RunOldInstallation is
                                    // set or .NET Framework 4 is not detected.
                                    SAPServerExePath = ConfigurationManager.AppSettings.Get(
                                        (_runOldInstallation || (IsDotNet4Installed() == false)) 
                                        ? "PathToOldServerExe" : "PathToServerExe");
                                    Process p = new Process();
                                    p.StartInfo.WorkingDirectory = Path.GetDirectoryName(SAPServerExePath);
                                    p.StartInfo.FileName = SAPServerExePath;
                                    p.StartInfo.UseShellExecute = false;
                                    p.Start();

                                    if (wasSapsNotRunning)
                                    {  
                                        NotifyPropertyChanged("SAPSServerDownStart");
                                        wasSapsNotRunning = false;
                                    }
                                    else
                                    { 
                                        NotifyPropertyChanged("SAPSServerDownRestart");
                                    }
                                    // A timer of -20 adds 20 ticks of grace after a start. With
                                    // timeout 30, the next restart comes on the 51st silent tick.
                                    SAPSKillTimer = -1 * 20; // skip next 20 runs of loop
                                }
                                catch (Exception Ex)
                                {
                                    NotifyPropertyChanged("Exception_Starting RiApp : " + Ex.ToString());
                                }
                            }
                        }

                        // The voice conference application is supervised only when
                        // monitorVoiceConfApp is enabled and RunOldInstallation is set. It uses
                        // the same timeout and grace logic.
                        if (m_monitorVoiceConfApp == true && RunOldInstallation == true)
                        {
                            if (intSapsTimeout <= VoiceConfAppKillTimer++ || (wasVoiceConfigNotRunning && VoiceConfAppKillTimer > 5))
                            {
                                VoiceConfAppKillTimer = 0;

                                killServersRunning("VoiceConferenceApplication");

                                //Starta SAPS VoiceConferenceApp
                                Process p = new Process();
                                try
                                {
                                    string VoiceConfAppPath;
                                    VoiceConfAppPath = ConfigurationManager.AppSettings.Get(
                                        (_runOldInstallation || (IsDotNet4Installed() == false)) 
                                        ? "PathToOldVoiceConfAppExe" : "PathToVoiceConfAppExe");
                                    p.StartInfo.WorkingDirectory = Path.GetDirectoryName(VoiceConfAppPath);
                                    p.StartInfo.FileName = VoiceConfAppPath;
                                    p.StartInfo.UseShellExecute = false;
                                    p.Start();

                                    if (wasVoiceConfigNotRunning)
                                    {
                                        NotifyPropertyChanged("VoiceConfAppDownStart");
                                        wasVoiceConfigNotRunning = false;
                                    }
                                    else
                                    {
                                        NotifyPropertyChanged("VoiceConfAppDownRestart");
                                    }
                                    VoiceConfAppKillTimer = -1 * 20; // skip next 20 checks
                                }
                                catch (Exception Ex)
                                {
                                    NotifyPropertyChanged("Exception_Starting VCA : " + Ex.ToString());
                                }
                            }
                        }
                    }
                }
            }

            // Closing the client makes a pending callback get ObjectDisposedException and return.
            listener.Close();

        }


        /// <summary>
        /// Kills every process whose name matches, given without extension. A failure on one is
        /// reported and the rest are still tried.
        /// </summary>
        public void killServersRunning(string processName)
        {
            foreach (Process someProcess in Process.GetProcessesByName(processName))
            {
                try
                {
                    NotifyPropertyChanged("TryKill_" + processName);
                    someProcess.Kill();
                }
                catch (Exception Ex)
                {
                    NotifyPropertyChanged("Exception_Killing " + processName + " : " + Ex.ToString());
                }
            }
        }

        /// <summary>
        /// Can be called from another thread. Stopping the listener unblocks AcceptSocket, and
        /// disconnecting the socket interrupts a blocked Receive in HandleTCPconnection.
        /// AliveMessageReceiver notices the flag within about a second.
        /// </summary>
        public void Abort()
        {
            _ShouldStop = true;
            if (AcceptedSocket != null)
            {
                AcceptedSocket.Disconnect(false);
            }
            if (tcpListener != null)
                tcpListener.Stop();
        }

        /// <summary>
        /// Reads Install under the .NET Framework 4 Full setup key and returns true only for the
        /// value 1. CreateSubKey creates the key if it is absent; the value is then missing and the
        /// null access throws. That and any registry error fall through to false.
        /// </summary>
        public bool IsDotNet4Installed()
        {
            try
            {
                RegistryKey RegVal = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree);

                using (RegVal)
                {
                    string strValue = RegVal.GetValue("Install").ToString();
                    if (strValue == "1")
                    {
                        return true;
                    }
                }
            }
            catch 
            {
            }
            return false;
        }
    }
}

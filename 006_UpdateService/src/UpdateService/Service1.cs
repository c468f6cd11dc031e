/*
 * Hosts the update service. OnStart builds a remoting Server on the configured TCP port and a
 * SystemMonitor, then starts worker threads for alive responses, the shutdown listener and process
 * monitoring; each optional thread is gated by an appSettings flag. Both objects report through
 * PropertyChanged, and EventOccurred turns those property names into event-log entries and, for
 * shutdown reasons, into a system shutdown. OnStop aborts both objects and optionally kills the
 * monitored processes. The last constructed instance is kept in a static field so other code can
 * reach it through Get.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.ServiceProcess;


namespace UpdateService
{
	public class Service1 : System.ServiceProcess.ServiceBase
	{
		private static Server server;
        private System.Threading.Thread aliveThread;
        private SystemMonitor m_SysMon;
        private System.Threading.Thread m_SysMonThread;
        private System.Threading.Thread m_ServerMonitorThread;
        private NetworkConfig.ConfigManager cm;
        /// <summary>
        /// Holds the most recently constructed service. Program constructs exactly one, so Get
        /// returns that object, or null before construction.
        /// </summary>
        private static Service1 instance;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor service
		/// </summary>
		public Service1()
		{
            instance = this;

			// Entries go to a dedicated event log whose source has the same name; every WriteEntry
			// call below passes this same source.
			EventLog.Log = "UpdateService_Zalrevel";
			EventLog.Source = "UpdateService_Zalrevel";

			InitializeComponent();
		}

        public static Service1 Get()
        {
            return instance;
        }

        /// <summary>
        /// Null until OnStart has run, because the monitor is created there.
        /// </summary>
        public SystemMonitor SystemMonitor
        {
            get { return m_SysMon; }
        }


		/// <summary>
		/// Start the service
		/// </summary>
		/// <param name="args"></param>
		protected override void OnStart(string[] args)
		{
			try
			{
				// A failure anywhere in this block, such as a missing or non-numeric
				// RemotingTCPChannelPort, is logged. The service keeps running with whatever was
				// created before the failure.
				server = new Server();
				server.startRemoting(int.Parse(ConfigurationManager.AppSettings.Get("RemotingTCPChannelPort")));
				server.PropertyChanged += new PropertyChangedEventHandler(EventOccurred);
                // RespondToAliveRequests always gets its own thread, regardless of the
                // configuration flags below.
                aliveThread = new System.Threading.Thread(new System.Threading.ThreadStart(server.RespondToAliveRequests));
                aliveThread.Start();

                m_SysMon = new SystemMonitor();
                m_SysMon.PropertyChanged +=new PropertyChangedEventHandler(EventOccurred);

                // Flags are compared against the exact string true, so True or TRUE leaves the
                // feature disabled.
                if ("true" == ConfigurationManager.AppSettings.Get("listenForShutdown"))
                {
                    m_SysMonThread = new System.Threading.Thread(new System.Threading.ThreadStart(m_SysMon.waitForShutDownSignal));
                    m_SysMonThread.Start();
                }
                else
                {
                    EventLog.WriteEntry("UpdateService_Zalrevel", "Listening for Shutdown disabled in configuration.", EventLogEntryType.Information);
                }
                // A single thread watches both processes; AliveMessageReceiver reads the two flags
                // again to decide which process it restarts.
                if ("true" == ConfigurationManager.AppSettings.Get("monitorSAPSServer")
                    || "true" == ConfigurationManager.AppSettings.Get("monitorVoiceConfApp")
                    )
                {
                    m_ServerMonitorThread = new System.Threading.Thread(new System.Threading.ThreadStart(m_SysMon.AliveMessageReceiver));
                    m_ServerMonitorThread.Start();
                }
                else
                {
                    EventLog.WriteEntry("UpdateService_Zalrevel", "Monitoring of SAPS Server disabled in configuration", EventLogEntryType.Information);
                }
                if ("true" == ConfigurationManager.AppSettings.Get("useConfigManager"))
                {
                    cm = new NetworkConfig.ConfigManager();
                }
                else
                {
                    EventLog.WriteEntry("UpdateService_Zalrevel", "Configuration manager disabled", EventLogEntryType.Information);
                }
            }
			catch(Exception Ex)
			{
				EventLog.WriteEntry("UpdateService_Zalrevel", Ex.Message + Ex.StackTrace, EventLogEntryType.Error);
			}
		}

        public void OnStartCommandLine()
        {
            // OnStart does not use its arguments, so null is passed.
            OnStart(null);
        }

		/// <summary>
		/// Abort the service
		/// </summary>
		protected override void OnStop()
        {
            if(server != null)
            { 
                server.Abort();
            }
            // SystemMonitor.Abort sets its stop flag and stops its TCP listener. This releases the
            // accept blocked in the shutdown thread, and the monitor loop sees the flag within
            // about a second.
            if (m_SysMon != null)
            {
                m_SysMon.Abort();
            }
            // The kills run after the monitor has been told to stop, so its loop does not start
            // these processes again.
            if (ConfigurationManager.AppSettings.Get("CloseSAPSServerOnExit").Equals("true"))
            {
                m_SysMon.killServersRunning("ri_app");
            }
            if (ConfigurationManager.AppSettings.Get("CloseVoiceConfAppOnExit").Equals("true"))
            {
                m_SysMon.killServersRunning("VoiceConferenceApplication");
            }

            // A short pause that gives the worker threads a moment to react to the stop flags
            // before OnStop returns.
            System.Threading.Thread.Sleep(200);
		}

        public void AbortServer()
        {
            OnStop();
        }


		/// <summary>
		/// Eventlog when an event occureres
		/// </summary>
		/// <param name="Sender"></param>
		/// <param name="e"></param>
		private void EventOccurred(object Sender, PropertyChangedEventArgs e)
		{
            // Any failure while logging or shutting down is swallowed, so one bad event cannot
            // break the thread that raised it.
            try {
			    // Events arrive from the monitor, alive and remoting threads concurrently; locking
			    // the shared EventLog component serializes the writes.
			    lock (EventLog)
			    {
				    // Prefixed names carry their detail after the prefix; for example,
				    // TryKill_ri_app is logged as "Trying to kill process ri_app".
				    if(e.PropertyName.StartsWith("TryKill_"))
				    {
					    EventLog.WriteEntry("UpdateService_Zalrevel",
						    "Trying to kill process " + e.PropertyName.Substring("TryKill_".Length),
						    EventLogEntryType.Information);
				    }
				    else if(e.PropertyName.StartsWith("Exception_"))
				    {
					    EventLog.WriteEntry("UpdateService_Zalrevel",
						    "Exception " + e.PropertyName.Substring("Exception_".Length),
						    EventLogEntryType.Information);
				    }
				    else switch(e.PropertyName)
				    {
					    case "Shutdown_battery":
						    EventLog.WriteEntry("UpdateService_Zalrevel", 
							    "Accepted shutdown request due to empty battery",
							    EventLogEntryType.Information);
                            // Every accepted shutdown reason, including the unknown one, ends in
                            // doShutdown; only the message and entry type differ.
                            doShutdown();
						    break;
					    case "Shutdown_temperature":
						    EventLog.WriteEntry("UpdateService_Zalrevel", 
							    "Accepted shutdown request due to high temperature",
							    EventLogEntryType.Information);
                            doShutdown();
						    break;
					    case "Shutdown_button":
						    EventLog.WriteEntry("UpdateService_Zalrevel", 
							    "Accepted shutdown request due to pressed poser button",
							    EventLogEntryType.Information);
                            doShutdown();
						    break;
					    case "Shutdown_unknown":
						    EventLog.WriteEntry("UpdateService_Zalrevel", 
							    "Accepted shutdown request, reason unknown??",
							    EventLogEntryType.Warning);
                            doShutdown();
						    break;

					    case "AcceptedConnection":
						    EventLog.WriteEntry("UpdateService_Zalrevel", "Accepted connection",
							    EventLogEntryType.Information);
						    break;
					    case "AbortedConnection":
						    EventLog.WriteEntry("UpdateService_Zalrevel", "Connection aborted",
							    EventLogEntryType.Information);
						    break;

                        case "SAPSServerMonitorStarted":
                            EventLog.WriteEntry("UpdateService_Zalrevel", "Monitoring of SAPS Server started.",
                                EventLogEntryType.Information);
                            break;
                        case "SAPSServerDownStart":
                            EventLog.WriteEntry("UpdateService_Zalrevel", "SAPS Server not running. Starting for first time.", EventLogEntryType.Information);
                            break;
                        case "SAPSServerDownRestart":
                            EventLog.WriteEntry("UpdateService_Zalrevel", "SAPS Server has stopped running. Restarting...", EventLogEntryType.Warning);
                            break;
                        case "ShutdownListenerStarted":
					        EventLog.WriteEntry("UpdateService_Zalrevel", "Listening for Shutdown connection.",
						        EventLogEntryType.Information);
					        break;
					    case "ShutdownListenerStopped":
						    EventLog.WriteEntry("UpdateService_Zalrevel", "Stopped listening for Shutdown connection.",
							    EventLogEntryType.Information);
						    break;
                        case "SAPSServerMonitorStopped":
                            EventLog.WriteEntry("UpdateService_Zalrevel", "Stopped Monitoring SAPS Server.",
                                EventLogEntryType.Information);
                            break;

					    case "RemotingErrorOccurred":
						    // The event name carries no detail, so the message text is read from
						    // server.getLastError when the event is handled.
						    EventLog.WriteEntry("UpdateService_Zalrevel",
							    server.getLastError,
							    EventLogEntryType.Error);
						    break;
					    case "RemotingStarted":
						    EventLog.WriteEntry("UpdateService_Zalrevel",
							    "Remoting configured.",
							    EventLogEntryType.Information);
						    break;

                        case "AliveThreadStart":
                            EventLog.WriteEntry("UpdateService_Zalrevel", 
                                "Started sending out alive data.",
                                EventLogEntryType.Information);
						    break;
                        case "VoiceConfAppDownStart":
                            EventLog.WriteEntry("UpdateService_Zalrevel", "VCA not running. Starting for first time.", EventLogEntryType.Information);
						    break;
                        case "VoiceConfAppDownRestart":
                            EventLog.WriteEntry("UpdateService_Zalrevel", "VCA has stopped running. Restarting...", EventLogEntryType.Information);
						    break;
				    }
			    }
            }
            catch
            { 
            }
		}

        private void doShutdown()
        {
            ServerObject.RunShutdown("/s /t 10");
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released, and only on an explicit Dispose; the base
			// class then releases its own resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// Service1
			// 
			this.ServiceName = "Zalrevel UpdateService";
		}
		#endregion
	}
}

using System;
using System.Diagnostics;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using NetDataLib;
using SapsCommonResources;
using System.Text;
using VoiceConf;
using System.Reflection;
using System.Globalization;
using System.Threading;
using UnifiedTools;


namespace MyVoiceConfTest
{
    /// <summary>
    /// Entry point: culture, logging, version trace, single-instance check, heartbeats, pipe
    /// arguments, then the main form.
    /// </summary>
    class Program
    {
        static string logFile = "";
        static bool loggingStopped = false;
        private static System.Timers.Timer checkLogSizeTimer;
        private static Mutex mutex = null;
        [STAThread]
        static void Main(string[] args)
        {
            AssemblyInfo.Initialize();

            // Find the selected language from the Instructor tool because
            // this application doesn't have any GUI from where an operator can change language.
            string language = InstallationManager.Instance.
                GetInstallation(InstallationManager.InstallationEnum.InstructorApplication).
                GetProductRegistryEntry(Path.Combine("Languages", "Instructor Application"), "Selected");

            Translator.setCultureInfoFromStartArgs(args, language);

            ConfigManager config = ConfigManager.sGet();

            // Must be last or else we will use the trace settings from the last stored file.
            NetDataLib.ClientWarningManager.get().InitializeVcaLogging(true);
            // Do logging in this way to make sure that the trace behaviour is right even if readConfig is not called.
            // The Initialized method calls ReadConfig.
            NetDataLib.ClientWarningManager.get().warningBehaviours.ChangeBehaviour(NetCommonLib.ExceptionData.prio_enum.Trace.ToString(), VoiceConf.ConfigManager.LogTrace, false, false);

            // The log size is checked every 10 s against ConfigManager.maxLogFileSize.
            logFile = NetDataLib.ClientWarningManager.get().getLogPath();
            checkLogSizeTimer = new System.Timers.Timer(10000);
            checkLogSizeTimer.Elapsed += checkLogSizeTimer_Elapsed;
            checkLogSizeTimer.Start();
            
            DateTime dt = new DateTime(0);
            String version = "";
            String buildTime = "";

            //Calculate revision and build time and put it in log file
            try
            {
                int bld = Assembly.GetExecutingAssembly().GetName().Version.Build;
                int rev = Assembly.GetExecutingAssembly().GetName().Version.Revision;

                // A fixed en-US culture keeps "1/1/2000" parsed as month/day, since the culture
                // set from the start arguments is already in effect here.
                IFormatProvider ifp = new CultureInfo("en-US", true);

                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);

                version = versionInfo.ProductMajorPart + "." + versionInfo.ProductMinorPart;
                dt = DateTime.Parse("1/1/2000 00:00:00", ifp);
                // The build number counts days since the 2000 base date and the revision counts
                // two-second steps since midnight. For example, build 100 and revision 18000 give
                // 100 days plus 36000 seconds, which is 10 hours.
                TimeSpan ts = new TimeSpan(bld, 0, 0, rev * 2, 0);
                dt += ts;
                // This holds only the build number. The computed time is logged through dt.
                buildTime = "" + bld;
                NetDataLib.ClientWarningManager.get().reportTrace("Revision: " + version + " " + buildTime + " BuildTime: " + dt);
            }
            catch (Exception e)
            {
                NetDataLib.ClientWarningManager.get().reportException(e, "Exception while logging revision and build time in Program.cs.");
            }
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool createdNew = false;
            // The "Local\" prefix limits the name to the current session, so copies in other
            // sessions do not count.
            String mutexName = "Local\\" + Assembly.GetExecutingAssembly().GetName().Name;
            
            try
            {
                // The mutex is never owned. Only its existence matters, and the static field keeps
                // it referenced while the form runs.
                mutex = new Mutex(false, mutexName, out createdNew);
            }
            catch (Exception exception)
            {
                // Application.Exit does not stop Main here. createdNew stays false, so the form is
                // still skipped below.
                MessageBox.Show(exception.Message + "\n\n" + exception.StackTrace + "\n\nApplication Exiting...", "Exception thrown");
                WindowHelper.BringToFrontIfExist(Process.GetCurrentProcess().ProcessName);
                Application.Exit();
            }

            // A false value means another instance in this session already holds the mutex. Its
            // window is raised and the form below is never started, so Main returns.
            if (!createdNew)
            {                
                WindowHelper.BringToFrontIfExist(Process.GetCurrentProcess().ProcessName);
            }

            // The instance is not stored; its thread keeps it in use. A non-numeric interval or an
            // invalid address throws from here, outside any try in Main.
            new UdpHeartBeatSender();
            // This is read before the pipe arguments are applied.
            bool isManikin = config.IsManikin;

            foreach (string s in args)
            {
                if (s.StartsWith("FilePipe="))
                {
                    // Both prefixes are 9 characters long. If a prefix is repeated, the last
                    // occurrence wins, and either pipe makes the form start minimized.
                    config.FilePipeName = s.Substring(9);
                    config.startMinimized = true;
                }
                else if (s.StartsWith("LivePipe="))
                {
                    config.LivePipeName = s.Substring(9);
                    config.startMinimized = true;
                }
            }
            
            if (isManikin)
            {
                try {
                    if (createdNew) { Application.Run(new VoiceConferenceForm()); }
                }
                catch (Exception e)
                {
                    logExceptionReceived(e);
                    GC.Collect();
                    Application.Exit();
                }
            } 
            else 
            {
                try {
                    if (createdNew) { Application.Run(new VoiceConferenceForm()); }
                }
                catch (Exception e)
                {
                    // This path shows the short message and then the full text through publish.
                    // The manikin path above only logs.
                    MessageBox.Show(e.Message);
                    logExceptionReceived(e);
                    Program.publish(e);
                    GC.Collect();
                    Application.Exit();
                }
            }
        }
        private static void checkLogSizeTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try {
                FileInfo fi = new FileInfo(logFile);
                // A limit of zero or less disables the check. The flag makes the switch-off happen
                // only once.
                if (!Program.loggingStopped && ConfigManager.maxLogFileSize > 0 && fi.Length > VoiceConf.ConfigManager.maxLogFileSize) {
                    //stop logging and switch off all logging flags
                    Program.loggingStopped = true;
		            NetDataLib.ClientWarningManager.get().reportTrace("########## MAX LOG FILE SIZE " + ConfigManager.maxLogFileSize + " bytes REACHED - Log file length: " + fi.Length);

                    NetDataLib.DataTransmitJob.logTxSendRawSpeexFrames = false;
                    ConfigManager.logTxFetchAudiFrames = false;
                    ConfigManager.logTxFetchAudiFramesWithFrame = false;
                    ConfigManager.logTxRecSoundSpeexFrames = false;
                    ConfigManager.logTxSendMessage = false;
                    ConfigManager.logRxStatistics = false;
                    ConfigManager.logRxProcChatSpeexFrames = false;
                    ConfigManager.logRxOnWriteBufFrames = false;
                    ConfigManager.logRxAddDataToBuf = false;
                    ConfigManager.logRxAddDataToBufOk = false;
                    ConfigManager.logRxGetDataFromBuff = false;
                    ConfigManager.logRxPlaySilence = false;
                    ConfigManager.logRxWriteDataToPlayBuffer = false;
                    ConfigManager.logRxPlayChunk = false;
                    ConfigManager.logRxDynPrefetchJitter = false;
                    ConfigManager.logRxAddDataLock = false;
                    ConfigManager.logRxWriteDataToPlayBufferWithFrame = false;
                    ConfigManager.logStartRecording = false;
                    ConfigManager.logPrefetchStartStop = false;
                    ConfigManager.logJbContent = false;
                }
            }
            catch (Exception exception)
            {
                // A missing log file makes Length throw, and that is reported here.
                NetDataLib.ClientWarningManager.get().reportException(exception, "####### Program.cs checkLogSizeTimer exception - ");
            }
        }

        #region Application level error handling

        //
        // Implement global error handling for Windows Forms.
        //
        public static void logExceptionReceived(Exception aException)
        {
            NetDataLib.ClientWarningManager.get().reportException(aException);
        }

        /// <summary>
        /// Provide a user friendly response for UI thread exceptions.
        /// </summary>
        public static void publish(Exception ex)
        {
            MessageBox.Show(ex.ToString(), Translator.resTranslate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }        
       
        #endregion
    }

    /// <summary>
    /// Resource lookup helpers over the StringTranslations resources.
    /// </summary>
    public class Translator
    {
        static System.Resources.ResourceManager translateResource = MyVoiceConfTest.Resources.StringTranslations.ResourceManager;
        public static String resTranslate(String name)
        {
            String str = translateResource.GetString(name);

            // A missing key falls back to the key text itself, so the result is never null.
            if (str == null)
            {
                str = name;
            }

            // Resource strings store the line breaks and tabs as literal escape text, and these
            // are expanded here.
            return str.Replace("\\n", System.Environment.NewLine).Replace("\\t", "\t");
        }

        /// <summary>
        /// Checks if testString only contains Ascii chars.
        /// </summary>
        /// <param name="testString"></param>
        /// <returns></returns>
        public static bool isAscii(string testString)
        {
            Encoding encWin1252 = Encoding.ASCII;
            // Convert the string into an array of bytes.
            Byte[] encWin1252Bytes = encWin1252.GetBytes(testString);
            // Get the char count from the bytes 
            Char[] BytesToChar = new Char[encWin1252.GetCharCount(encWin1252Bytes, 0, encWin1252Bytes.Length)];
            encWin1252.GetChars(encWin1252Bytes, 0, encWin1252Bytes.Length, BytesToChar, 0);
            String win1252String = new String(BytesToChar);

            // The ASCII encoding turns every non-ASCII character into '?', so the round trip
            // differs from the input. For example, "é" comes back as "?".
            return win1252String == testString;
        }

        /// <summary>
        /// Starts up the application in a culture specified by the parameter args.
        /// This method is either called from main or from the GUI.
        /// </summary>
        /// <param name="args"></param>
        /// <returns> String, the culture founded in the arguments. </returns>
        public static string setCultureInfoFromStartArgs(string[] args, string registrySetting)
        {
            return SapsCommonResources.Translator.setCultureInfoFromStartArgs(args, registrySetting);
        }     

    }

    /// <summary>
    /// Will send UDP packages with settable intervals to an adress with a specific message(a byte array).
    /// 
    /// Reads config from ConfigManager to get the interval, the adress and the message.
    /// </summary>
    class UdpHeartBeatSender
    {
        private UdpOutputChannel mUdpOutputChannel;

        private Thread mSendHeartBeatsThread;

        private byte[] mHeartbeatData;

        private int mIntervalBetweenHeartBeats = 5000;

        public UdpHeartBeatSender()
        {
            string intervalString = ConfigManager.UpdateServiceHeartbeatInterval;
            // A null or empty setting keeps the 5000 ms default.
            if(intervalString != null && intervalString.Length != 0)
            {
                mIntervalBetweenHeartBeats = Int32.Parse(intervalString);
            }

            Uri updateServiceHeartbeatUrl = new Uri(ConfigManager.UpdateServiceHeartbeatAddress);
            mUdpOutputChannel = new UdpOutputChannel(updateServiceHeartbeatUrl);

            String heartbeatString = ConfigManager.UpdateServiceHeartbeatString;
            // Non-ASCII characters in the configured string are sent as '?'.
            mHeartbeatData = Encoding.ASCII.GetBytes(heartbeatString);

            mSendHeartBeatsThread = new Thread(SendHeartBeatsThread);
            // Background, so this endless loop does not keep the process alive after Main returns.
            mSendHeartBeatsThread.IsBackground = true;
            mSendHeartBeatsThread.Name = "HeartBeatsThread";
            mSendHeartBeatsThread.Start();
        }

        ~UdpHeartBeatSender()
        {
        }

        /// <summary>
        /// Method that runs when thread is started. 
        /// Sleeps between each transmit until thread is shutdown.
        /// </summary>
        private void SendHeartBeatsThread()
        {
            while(true)
            {
                // The sleep comes first, so the first heartbeat goes out one interval after start.
                Thread.Sleep(mIntervalBetweenHeartBeats);
                mUdpOutputChannel.Send(mHeartbeatData);
            }
        }
    }

}

/*
 * Collects warnings, errors, asserts, traces and exceptions reported anywhere in the program
 * through one shared instance. Each report becomes an ExceptionData record titled with its numeric
 * ID and a resource title, and is routed by priority. A server instance passes the record to the
 * server exception handler and the local writer. An initialized client sends it over the
 * exception-handling client connection when the priority's send flag is set, and otherwise, or on
 * failure, hands it to exceptionReceived, which logs it locally and raises WarningEvent or
 * HiddenWarningEvent. Until the full initialize has run, records only reach the local log. Static
 * helpers turn records back into display text from MSG_nnnnnn_TITLE and _TEXT resources with
 * ¤-separated key=value parameters substituted.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;
using System.Configuration;
using System.Globalization;


using NetCommonLib;
using NetDataLib;
using NetDataLib.Client;

namespace NetDataLib
{
    /// <summary>
    /// Shared manager holding the per-priority behaviour table, the local log writer and the host
    /// callbacks; every report method funnels into the six-argument reportWarning.
    /// </summary>
    public class ClientWarningManager
    {

        /// <summary>
        /// Payload of WarningEvent and HiddenWarningEvent; the constructor fills When, Title, Text
        /// and Prio, and exceptionReceived sets Source, Target and Stack afterwards, so args built
        /// elsewhere may leave those three null.
        /// </summary>
        public class WarningEventArgs : EventArgs
        {
            /// <summary>
            /// Local date and time text produced by GetWhenString.
            /// </summary>
            public string When;
            /// <summary>
            /// Translated title from the MSG_nnnnnn_TITLE resource of the record's ID.
            /// </summary>
            public string Title;
            /// <summary>
            /// Translated body with parameters substituted and line feeds turned into
            /// Environment.NewLine.
            /// </summary>
            public string Text;
            public string Source;
            public string Target;
            public string Stack;
            public ExceptionData.prio_enum Prio;
            public WarningEventArgs(string aTime, string aTitle, string aText, ExceptionData.prio_enum aPrio)
            {
                this.When = aTime;
                this.Title = aTitle;
                this.Text = aText;
                this.Prio = aPrio;
            }
        }

        /// <summary>
        /// Signature shared by WarningEvent and HiddenWarningEvent.
        /// </summary>
        public delegate void WarrningEventHandler(object sender, WarningEventArgs e);
        /// <summary>
        /// Raised with only the sender, by ClearWarnings.
        /// </summary>
        public delegate void WarrningsClearHandler(object sender);        
        /// <summary>
        /// Per-priority flags looked up by priority name through ShowWarning, SendWarning and
        /// LogWarning; initialize and InitializeVcaLogging add entries only while the table is
        /// empty, so whichever runs first decides them.
        /// </summary>
        public WarningBehaviourCollection warningBehaviours = new WarningBehaviourCollection();

        /// <summary>
        /// Raised by exceptionReceived when the priority's show flag is set.
        /// </summary>
        public event WarrningEventHandler WarningEvent;
        /// <summary>
        /// Raised instead of WarningEvent when the show flag is off, so listeners can still see
        /// records not meant for display.
        /// </summary>
        public event WarrningEventHandler HiddenWarningEvent;
        public event WarrningsClearHandler ClearWarningsEvent;
        /// <summary>
        /// Carries a search string to listeners; raised only by ClearPopupWarning.
        /// </summary>
        public event Action<string> ClearPopupWarningEvent;

        /// <summary>
        /// Marks free text as a parameter: getParameterMap turns "%msg= disk full" into key "%msg"
        /// with value " disk full", leading space kept, so a resource text containing %msg receives
        /// the message.
        /// </summary>
        private const string MsgPrefix = "%msg= ";

        /// <summary>
        /// Separator between key=value parameters; getParameterMap splits on this char while
        /// GetParameterString uses DividerString, so both must hold the same character.
        /// </summary>
        public static char mDivider = '¤';
        public static string DividerString = "¤";

        /// <summary>
        /// Set by initialize(true) and reset by InitializeVcaLogging; selects the server branch in
        /// reportWarning.
        /// </summary>
        private bool mServer = false;

        // List of all warnings reported in current session
        ArrayList mExceptionList = new ArrayList();

        /// <summary>
        /// Set only by the full initialize; while false, reportWarning writes records to the local
        /// log without checking flags, sending or raising events.
        /// </summary>
        private bool mIsInitialized = false;
        
        // Writer for sending data to server and/or write to local log file  
        ClientWarningWriter writer = new ClientWarningWriter();

        /// <summary>
        /// Culture for the static translation helpers, captured from the UI culture of the thread
        /// calling initialize or InitializeVcaLogging; while null, ResourceManager.GetString uses
        /// the current thread's UI culture.
        /// </summary>
        private static CultureInfo culture;

        // resource manager
        static ResourceManager resourceManager = new ResourceManager("NetDataLib.ClientWarnings", Assembly.GetExecutingAssembly());


        /// <summary>
        /// Receives each record right after it is handed to the local writer.
        /// </summary>
        private Action<ExceptionData> writerCallback;
        /// <summary>
        /// Receives the original Exception after reportException has routed its record.
        /// </summary>
        private Action<Exception> exceptionCallback;
        /// <summary>
        /// Receives event name, duration in milliseconds (-1 when untimed), string properties,
        /// numeric values and priority from trackTimedEvent and trackEvent.
        /// </summary>
        private Action<string, long, Dictionary<string, string>, Dictionary<string,double>, ExceptionData.prio_enum> eventCallback;
        /// <summary>
        /// Receives page names from trackPage.
        /// </summary>
        private Action<string> pageCallback;

        /// <summary>
        /// Host decision on whether events of a given priority may be tracked; queried through
        /// mayTrackEvent.
        /// </summary>
        public delegate bool mayTrackCallbackDelegate(ExceptionData.prio_enum prio);
        private mayTrackCallbackDelegate mayTrackCallback;



        /// <summary>
        /// returns an instance of the ClientWarningManager
        /// </summary>
        /// <returns></returns>
        /// 
        private static ClientWarningManager mInstance = null;
        /// <summary>
        /// Creates the instance on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static ClientWarningManager get()
        {
            if (mInstance == null)
            {
                mInstance = new ClientWarningManager();
            }
            return mInstance;
        }


        /// <summary>
        /// The writer is created with its field, so the empty-string branch applies only if writer
        /// has been set to null.
        /// </summary>
        public string getLogPath()
        {
            if (writer != null)
            {
                return writer.GetFilePath();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// initializes the manager
        /// </summary>
        /// <param name="aIsServer"></param>
        public void initialize(bool aIsServer)
        {
            // Setup without host callbacks; mayTrackEvent then returns false and the track methods
            // do nothing.
            initialize(aIsServer, null, null, null, null, null);
        }

        /// <summary>
        /// Stores the callbacks, server mode and UI culture, marks the manager initialized, and
        /// fills the behaviour table if empty; calling it again replaces all callbacks, even with
        /// null, but keeps existing behaviour entries.
        /// </summary>
        public void initialize(bool aIsServer, Action<Exception> aExceptionCallback, Action<ExceptionData> aWriterCallback, Action<string, long, Dictionary<string, string>, Dictionary<string, double>, ExceptionData.prio_enum> aEventCallback, Action<string> aPageCallback, mayTrackCallbackDelegate aMayTrackCallback)
        {
            mIsInitialized = true;

            mayTrackCallback = aMayTrackCallback;
            pageCallback = aPageCallback;
            eventCallback = aEventCallback;
            exceptionCallback = aExceptionCallback;
            writerCallback = aWriterCallback;
            culture = Thread.CurrentThread.CurrentUICulture;

            bool logTraceOnServer = true;
            mServer = aIsServer;
            
            bool defaultShowTrace = false;


            // A server never sets the third flag; a client sets it only when appSettings key
            // enableInstructorMonitor is exactly "true", so a missing key or "True" leaves it
            // false.
            if (mServer)
            {
                logTraceOnServer = false;
            }
            else
            {
                logTraceOnServer = (ConfigurationManager.AppSettings["enableInstructorMonitor"]) == "true";
            }
            

            // If we already have behaviour instances we know it is of type server, so do not change this behaviour!!
            if (warningBehaviours.Count == 0)
            {
                // Fatal through Debug and Exception get true, true and the computed flag; Info's
                // third flag is always false; Assert and Trace take defaultShowTrace (false) for
                // their first two flags, and Assert's third is ANDed with it, so it is false too.
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Fatal.ToString(), true, true									, logTraceOnServer);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.High.ToString()	, true, true									, logTraceOnServer);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Error.ToString()	, true, true									, logTraceOnServer);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Warning.ToString(), true, true									, logTraceOnServer);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Debug.ToString()	, true, true									, logTraceOnServer);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Info.ToString()	, true, true									, false);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Assert.ToString(), defaultShowTrace, false, logTraceOnServer && defaultShowTrace);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Exception.ToString(), true, true, logTraceOnServer);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Trace.ToString(), defaultShowTrace, false, false);
            }
        }
        /// <summary>
        /// Client-only setup driven by logTrace instead of configuration; it sets mServer to false
        /// and the culture but leaves mIsInitialized and the callbacks unchanged, so reportWarning
        /// keeps the local-log-only branch unless initialize has also run.
        /// </summary>
        public void InitializeVcaLogging(bool logTrace=true)
        {
            culture = Thread.CurrentThread.CurrentUICulture;
            bool logTraceOnServer = true;
            mServer = false;

            bool defaultShowTrace = false;
            logTraceOnServer = logTrace;

            // If we already have behaviour instances we know it is of type server, so do not change this behaviour!!
            if (warningBehaviours.Count == 0)
            {
                // Same table as initialize with logTrace in place of the configuration value;
                // skipped when entries already exist.
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Fatal.ToString(), true, true, logTraceOnServer);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.High.ToString(), true, true, logTraceOnServer);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Error.ToString(), true, true, logTraceOnServer);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Warning.ToString(), true, true, logTraceOnServer);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Debug.ToString(), true, true, logTraceOnServer);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Info.ToString(), true, true, false);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Assert.ToString(), defaultShowTrace, false, logTraceOnServer && defaultShowTrace);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Exception.ToString(), true, true, logTraceOnServer);
                warningBehaviours.AddBehaviour(ExceptionData.prio_enum.Trace.ToString(), defaultShowTrace, false, false);
            }
        }


        /// <summary>
        /// Without subscribers the call does nothing.
        /// </summary>
        public void ClearWarnings()
        {
            if (ClearWarningsEvent != null)
            {
                ClearWarningsEvent(this);
            }
        }



        /// <summary>
        /// Call this method when an exception has been reported and you want the corresponding 
        /// exception notification (GUI) removed
        /// </summary>
        /// <param name="aData"></param>
        /// <returns></returns>
        public long exceptionReceived(ExceptionData aData)
        {

            //ensure this is an exception message
            if (aData.mType != ExceptionData.type_enum.Exception)
            {
                // Records of any other type are rejected with -1 before logging or events; every
                // accepted record returns 0 whichever flags apply.
                return -1;
            }

            // Log if needed but not report to user
            if (warningBehaviours.LogWarning(aData.mPriority.ToString()))
            {
                // Logging and showing are checked independently, so a priority with both flags set
                // is written locally and also raised as WarningEvent.
                writer.AddData(aData);
                if (writerCallback!=null)
                {
                    writerCallback(aData);
                }
            }


            // Report if needed
            if (warningBehaviours.ShowWarning(aData.mPriority.ToString()))
            {
                // With the show flag set but no WarningEvent subscriber nothing is raised;
                // HiddenWarningEvent is not used in its place.
                if (this.WarningEvent != null)
                {
                    // Title and text are rebuilt from resources using the number before the colon
                    // in mMessage, with parameters substituted by getTranslatedWarning.
                    WarningEventArgs tmpArgs = new WarningEventArgs(GetWhenString(aData), GetTitleString(aData), GetWarningString(aData), aData.mPriority);
                    tmpArgs.Source = GetSourceString(aData);
                    tmpArgs.Target = GetTargetString(aData);
                    tmpArgs.Stack = GetStackString(aData);

                    WarningEvent(this, tmpArgs);
                }
            }
            else if (this.HiddenWarningEvent != null)
            {
                // Same arguments as for WarningEvent, built only when the show flag is off.
                WarningEventArgs tmpArgsHidden = new WarningEventArgs(GetWhenString(aData), GetTitleString(aData), GetWarningString(aData), aData.mPriority);
                tmpArgsHidden.Source = GetSourceString(aData);
                tmpArgsHidden.Target = GetTargetString(aData);
                tmpArgsHidden.Stack = GetStackString(aData);

                HiddenWarningEvent(this, tmpArgsHidden);
            }


            return 0;
        }

        /// <summary>
        /// Reports a warning to some kind of notification method and send the notification to the server
        /// </summary>
        /// <param name="aWarningId">Warning ID, see ClientWarnings.resx in same folder as this file for all warnings</param>
        /// <param name="aMsg">Any parameters that should be filled in to the message before it is notified</param>
        public void reportError(ClientWarningManager.warning_enum aWarningId, string aMsg)
        {
            // The prefix makes aMsg the %msg parameter value; priority is Error regardless of how
            // the five-argument reportWarning would map this ID.
            reportWarning(aWarningId, MsgPrefix + aMsg, "", "", "", ExceptionData.prio_enum.Error);
        }
        public void reportError(string aMsg)
        {
            // WARNING_ERROR is 4, so title and text come from the MSG_000004 resources.
            reportWarning(ClientWarningManager.warning_enum.WARNING_ERROR, MsgPrefix + aMsg, "", "", "", ExceptionData.prio_enum.Error);
        }
        public void reportTrace(string aMsg)
        {
            // With the default table all three Trace flags are false, so on an initialized client
            // this only reaches Trace.WriteLine; on a server or before initialize it still goes to
            // the local log.
            reportWarning(ClientWarningManager.warning_enum.WARNING_TRACE, MsgPrefix + aMsg, "", "", "", ExceptionData.prio_enum.Trace);
        }
        public void reportAssert(bool assertCondition)
        {
            reportAssert(assertCondition, "");
        }
        public void reportAssert(bool assertCondition, string aMsg)
        {
            // A true condition reports nothing; only a false one produces an Assert record.
            if (!assertCondition)
            {
                reportWarning(ClientWarningManager.warning_enum.WARNING_ASSERT, MsgPrefix + aMsg, "", "", "", ExceptionData.prio_enum.Assert);
            }
        }
        public void reportException(string aExceptionMsg)
        {
            // The new Exception is never thrown, so its TargetSite and StackTrace are null; they
            // become empty strings and reportWarning then records the current stack.
            reportException(new Exception(aExceptionMsg));
        }

        public void reportException(Exception aException)
        {
            reportException(aException, "");
        }


        public void reportException(Exception aException, string aMsg)
        {
            reportException(aException, warning_enum.WARNING_EXCEPTION, aMsg);
        }

        public void reportException(Exception aException, warning_enum aWarningId, string aMsg)
        {
            // Null or empty text is replaced so %msg always gets a value; aException must not be
            // null because its Message, TargetSite and StackTrace are read.
            if (null == aMsg || "" == aMsg)
            {
                aMsg = "<Empty exception text>";
            }
            // Example: aMsg "save" with exception message "denied" gives parameters "%msg= save
            // (denied)", with the exception's target site and stack trace passed when present.
            reportWarning(aWarningId, MsgPrefix+aMsg + " (" + aException.Message + ")", (aException.TargetSite != null) ? aException.TargetSite.ToString() : "", (aException.StackTrace != null) ? aException.StackTrace : "", "", ExceptionData.prio_enum.Exception);
            // Runs after routing, so the record has already been logged or sent when the callback
            // sees the exception.
            if (exceptionCallback != null)
            {
                exceptionCallback(aException);
            }

        }

        public void reportWarning(ClientWarningManager.warning_enum aWarningId, string aParameters)
        {
            // Empty target site, stack trace and destination; priority comes from the ID mapping
            // in the overload below.
            reportWarning(aWarningId, aParameters, "", "", "");
        }

        public void reportWarning(ClientWarningManager.warning_enum aWarningId, string aParameters, string aTargetSite, string aStackTrace, string aDestination)
        {
            // IDs not listed in the switch keep Error priority, including the exception, assert
            // and trace IDs.
            NetCommonLib.ExceptionData.prio_enum tmpPrio = NetCommonLib.ExceptionData.prio_enum.Error;


            switch (aWarningId)
            {
                // Loss and restore of this connection are informational; other lost/restored IDs,
                // such as the SDK or linkbox ones, are not listed and stay Error.
                case ClientWarningManager.warning_enum.WARNING_CONNECTION_TO_SIMVIEW_LOST:
                case ClientWarningManager.warning_enum.WARNING_CONNECTION_TO_SIMVIEW_RESTORED:
                    tmpPrio = NetCommonLib.ExceptionData.prio_enum.Info;
                    break;


                case ClientWarningManager.warning_enum.WARNING_RECORDING_LIMIT_REACHED:
                case ClientWarningManager.warning_enum.WARNING_SIMULATION_TIME_LIMIT_REACHED:
                    tmpPrio = NetCommonLib.ExceptionData.prio_enum.Info;
                    break;


                // File copy, deserialization, join and video copy failures rise to High.
                case ClientWarningManager.warning_enum.WARNING_CANNOT_COPY_FILE:
                case ClientWarningManager.warning_enum.WARNING_CANNOT_DESERIALIZE_DATA:
                case ClientWarningManager.warning_enum.WARNING_CANNOT_COPY_LOG_FILE:
                case ClientWarningManager.warning_enum.WARNING_JOIN_AVI_ERROR:
                case ClientWarningManager.warning_enum.WARNING_JOIN_WMV_ERROR:
                case ClientWarningManager.warning_enum.WARNING_JOIN_AVS_ERROR:
                case ClientWarningManager.warning_enum.WARNING_CANNOT_COPY_VIDEO:
                    tmpPrio = NetCommonLib.ExceptionData.prio_enum.High;
                    break;

                case ClientWarningManager.warning_enum.WARNING_SOUND_FORMAT_ERROR:
                    tmpPrio = NetCommonLib.ExceptionData.prio_enum.Warning;
                    break;


                // Notes are informational.
                case ClientWarningManager.warning_enum.WARNING_NOTE:
                    tmpPrio = NetCommonLib.ExceptionData.prio_enum.Info;
                    break;
            }

            reportWarning(aWarningId, aParameters, aTargetSite, aStackTrace, aDestination, tmpPrio);
        }



        /// <summary>
        /// Send without waiting for any reply
        /// </summary>
        /// <param name="aWarningId"></param>
        /// <param name="aParameters"></param>
        /// <param name="aTargetSite"></param>
        /// <param name="aStackTrace"></param>
        /// <param name="aDestination"></param>
        /// <param name="aPrio"></param>
        public void reportThreadedWarning(ClientWarningManager.warning_enum aWarningId, string aParameters, string aTargetSite, string aStackTrace, string aDestination, NetCommonLib.ExceptionData.prio_enum aPrio)
        {
            // Queues the report on the thread pool and returns immediately; the warning ID travels
            // as its enum name in the record's message field, and the type is left at its default
            // because reportWarning sets its own.
            System.Threading.ThreadPool.QueueUserWorkItem(doReportThreadedWarning, new ExceptionData(aWarningId.ToString(), writer.ApplicationDescription, aStackTrace, aTargetSite, aPrio, aParameters, default(ExceptionData.type_enum), aDestination));
        }
        protected void doReportThreadedWarning(object data)
        {
            ExceptionData edata = data as ExceptionData;
            // State that is not an ExceptionData is ignored.
            if (edata != null)
            {
                // Parses the enum name back and reports with the stored priority, bypassing the
                // five-argument ID mapping; an empty stack trace is then filled on the pool
                // thread, so it shows that thread's stack.
                reportWarning(
                    (ClientWarningManager.warning_enum)Enum.Parse(typeof(ClientWarningManager.warning_enum), edata.mMessage),
                    edata.mParameters, edata.mTargetSite, edata.mStackTrace, edata.mDestination, edata.mPriority);
            }
        }

        /// <summary>
        /// Request a warning to be processed and notified by some form of GUI
        /// </summary>
        /// <param name="aWarningId">Warning ID, see ClientWarnings.resx in same folder as this file for all warnings</param>
        /// <param name="aParameters">Any parameters that should be filled in to the message before it is notified</param>
        /// <param name="aPrio">Priority of the event, see ClientWarnings.resx in same folder as this file for all warnings</param>
        public void reportWarning(ClientWarningManager.warning_enum aWarningId, string aParameters, string aTargetSite, string aStackTrace, string aDestination, NetCommonLib.ExceptionData.prio_enum aPrio)
        {
            // Trace warnings always
            string tP = aParameters;
            // aParameters and aStackTrace must not be null since StartsWith and Length are called
            // on them; the text after the %msg prefix goes to Trace for every priority and state.
            if (tP.StartsWith(MsgPrefix))
                tP = tP.Substring(MsgPrefix.Length);
            Trace.WriteLine(tP);

            string title = "";

            // set message
            int id = (int)aWarningId;
            // The key is the ID zero-padded to six digits: 4 gives MSG_000004_TITLE, 100123 gives
            // MSG_100123_TITLE; this lookup uses the calling thread's UI culture, not the stored
            // one.
            title = resourceManager.GetString("MSG_" + String.Format("{0:D6}", id) + "_TITLE");

            // set category
            NetCommonLib.ExceptionData.type_enum type = NetCommonLib.ExceptionData.type_enum.Exception;

            // prepend ID number
            title = String.Format("{0}:{1}", id, title);

            // An empty stack trace is replaced by the current one; the title built above has the
            // form "id:title", and the display helpers parse the number back from before the
            // colon, with a missing resource leaving just "4:".
            if (aStackTrace.Length == 0)
                aStackTrace = Environment.StackTrace; 

            // make an Exception data container
            NetCommonLib.ExceptionData tmpContainer = new NetCommonLib.ExceptionData(title,
                writer.ApplicationDescription,
                aStackTrace,
                aTargetSite,
                aPrio,
                aParameters,
                type,
                aDestination);

            // Server needs to keep track of when the Exception has been reported so it can be looked up later on
            if (mServer || !mIsInitialized)
            {
                // Server records go to the server exception handler with any exception swallowed;
                // server and uninitialized records are then written locally with no flags checked
                // and no events raised.
                if (mServer)
                {
                    try
                    {
                        // Send to listener on server
                        Server.ExceptionHandlingServer.sGet().SetException(tmpContainer);
                    }
                    catch (Exception)
                    {
                        // Can not be sent to exception handler, i.e. probably not really started yet... 
                    }
                }
                else
                {
                    // The client is not initialized yet.... 
                    // this happends during initialization, if we have a problem with loading warnings etc.
                    //  Can NOT log over net
                }

                    // tell the local log to log it
                writer.AddData(tmpContainer);
                    // The callback sees the record after the writer has it.
                    if (writerCallback != null)
                    {
                        writerCallback(tmpContainer);
                    }
            }
            else
            {
                // Send if needed
                if (warningBehaviours.SendWarning(tmpContainer.mPriority.ToString()))
                {
                    // Records with the send flag go to the client connection; when it is not
                    // connected, SetException returns a negative value, or a call throws,
                    // exceptionReceived handles the record so it is still logged and shown
                    // locally.
                    try
                    {
                        // Local instance analyse the warning and somehow deceide when to notify the user
                        // through a call to the new exceptionReceived() function

                        if (ExceptionHandlingClient.sGet().IsConnected())
                        {
                            // A negative result counts as a lost connection; any non-negative
                            // result means delivered, and no local handling happens here.
                            if (ExceptionHandlingClient.sGet().SetException(tmpContainer) < 0)
                            {
                                // The connection has been lost so we need inform the handler
                                this.exceptionReceived(tmpContainer);
                            }
                        }
                        else
                        {
                            // The connection has been lost so we need inform the handler
                            this.exceptionReceived(tmpContainer);
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from the client falls back to local handling.
                        this.exceptionReceived(tmpContainer);
                    }
                }
                else
                {
                    // Only log it
                    if (warningBehaviours.LogWarning(tmpContainer.mPriority.ToString()))
                    {
                        // Unsent records reach exceptionReceived only when their log flag is set;
                        // the show flag alone is not enough on this path.
                        this.exceptionReceived(tmpContainer);
                    }
                }

            }

        }


        public void addDataToLocalLog(string aMsg)
        {
            // Trace priority by default; unlike reportTrace this writes whatever the behaviour
            // flags say.
            addDataToLocalLog(aMsg, ExceptionData.prio_enum.Trace);
        }

        public void addDataToLocalLog(string aMsg, ExceptionData.prio_enum prio)
        {
            string title = "";

            // set message
            int id = 3;
            // ID 3 equals WARNING_TRACE, so the title comes from MSG_000003_TITLE; the record goes
            // straight to the writer and callback, with no Trace output, sending or events.
            title = resourceManager.GetString("MSG_" + String.Format("{0:D6}", id) + "_TITLE");

            // make an Exception data container and log it
            NetCommonLib.ExceptionData tmpContainer = new NetCommonLib.ExceptionData(String.Format("{0}:{1}", id, title), writer.ApplicationDescription, "", "", prio, MsgPrefix + aMsg, ExceptionData.type_enum.Exception, "");
            writer.AddData(tmpContainer);

            if (writerCallback != null)
            {
                writerCallback(tmpContainer);
            }
        }


        /// <summary>
        /// Splits the parameter string into key/value pairs
        /// </summary>
        public static SortedList<string, string> getParameterMap(string aParameters)
        {
            SortedList<string, string> map = new SortedList<string, string>();
            // Example: "%msg= copy failed¤%file=a.txt" splits into two parts giving %msg with "
            // copy failed" and %file with "a.txt"; a null argument throws.
            foreach (string part in aParameters.Split(new char[] { mDivider }))
            {
                int pos = part.IndexOf('=');
                // Parts without '=' or beginning with '=' are dropped; only the first '=' splits,
                // so a value may contain more.
                if (pos > 0)
                {
                    // A repeated key makes SortedList.Add throw ArgumentException.
                    map.Add(part.Substring(0, pos), part.Substring(pos + 1));
                }
            }
            return map;
        }

        public static string GetTitleString(ExceptionData aData)
        {
            return getTranslatedTitle(aData.mMessage);
        }

        public static string GetWhenString(ExceptionData aData)
        {
            // Converts the stored time to local time and uses the current culture's short date and
            // short time patterns.
            return aData.mDateTime.ToLocalTime().ToShortDateString() + " " + aData.mDateTime.ToLocalTime().ToShortTimeString();
        }

        public static string GetPrioString(ExceptionData aData)
        {
            return getTranslatedPrio(aData.mPriority);
        }

        public static string GetWarningString(ExceptionData aData)
        {
            // Line feeds in the resource text become the platform newline for display.
            return getTranslatedWarning(aData.mMessage, aData.mParameters).Replace("\n", Environment.NewLine);
        }

        public static string GetSourceString(ExceptionData aData)
        {
            return aData.mSource;
        }

        public static string GetTargetString(ExceptionData aData)
        {
            // Line feeds become Environment.NewLine for display.
            return aData.mTargetSite.Replace("\n", Environment.NewLine);
        }

        public static string GetStackString(ExceptionData aData)
        {
            return aData.mStackTrace.Replace("\n", Environment.NewLine);
        }

        public static string GetParameterString(ExceptionData aData)
        {
            // Shows parameters one per line and removes every '%', so "%msg= x¤%file=a" reads as
            // "msg= x" and "file=a".
            return aData.mParameters.Replace(DividerString, Environment.NewLine).Replace("%", "");
        }

        public static string getTranslatedPrio(ExceptionData.prio_enum prio)
        {
            // The resource key is the priority name itself, such as "Error".
            return resourceManager.GetString(prio.ToString(), culture);
        }

        public static string getTranslatedWarning(string aMsg, string aParameters)
        {
            int id = 0;
            try
            {
                // Takes the number before the first colon of "id:title"; with no colon or a
                // non-numeric prefix the parse throws and id stays 0.
                id = int.Parse(aMsg.Substring(0, aMsg.IndexOf(':')));
            }
            catch (Exception)
            {
            }

            // Example: message "4:..." looks up MSG_000004_TEXT; a missing or empty text returns
            // "Message ID: 4" without substitution.
            string text = resourceManager.GetString("MSG_" + String.Format("{0:D6}", id) + "_TEXT", culture);
            if (text == null || text.Length == 0)
            {
                return "Message ID: " + id;
            }

            // fill in the parameters
            SortedList<string, string> map = getParameterMap(aParameters);
            foreach (KeyValuePair<string, string> pair in map)
            {
                // Every occurrence of each key is replaced in sorted key order, so a key that is a
                // prefix of another, such as %a before %ab, can replace part of the longer
                // placeholder first.
                text = text.Replace(pair.Key, pair.Value);
            }
            return text;
        }

        public static string getTranslatedTitle(string aMsg)
        {
            int id = 0;
            try
            {
                // Same parsing as getTranslatedWarning; the lookup returns null when the title
                // resource is absent.
                id = int.Parse(aMsg.Substring(0, aMsg.IndexOf(':')));
            }
            catch (Exception)
            {
            }
            return resourceManager.GetString("MSG_" + String.Format("{0:D6}", id) + "_TITLE", culture);
        }

        /// <summary>
        /// Direct lookup by numeric ID; null when the resource is absent.
        /// </summary>
        public static string getTranslatedTitle(int id)
        {
            return resourceManager.GetString("MSG_" + String.Format("{0:D6}", id) + "_TITLE", culture);
        }

        /// <summary>
        /// Direct lookup of the body text by numeric ID; null when absent.
        /// </summary>
        public static string getTranslatedText(int id)
        {
            return resourceManager.GetString("MSG_" + String.Format("{0:D6}", id) + "_TEXT", culture);
        }

        /// <summary>
        /// Builds Source, TargetSite, Message and StackTrace sections, omitting empty ones; all
        /// four string arguments must be non-null since Length is read.
        /// </summary>
        public static string getTranslatedTechnical(string aMsg, string aParameters, string aSource, string aTargetSite, string aStackTrace)
        {
            string result = "";
            if (aSource.Length > 0)
            {
                result += "Source:" + Environment.NewLine + aSource;
            }
            if (aTargetSite.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += Environment.NewLine + Environment.NewLine;
                }
                // TargetSite ends with two line breaks and the check below adds two more, so four
                // separate it from Message.
                result += "TargetSite:" + Environment.NewLine + aTargetSite + Environment.NewLine + Environment.NewLine;
            }
            if (result.Length > 0)
            {
                result += Environment.NewLine + Environment.NewLine;
            }
            result += "Message:" + Environment.NewLine + getTranslatedWarning(aMsg, aParameters);
            if (aStackTrace.Length > 0)
            {
                if (result.Length > 0)
                {
                    result += Environment.NewLine + Environment.NewLine;
                }
                result += "StackTrace:" + Environment.NewLine + aStackTrace;
            }

            // fill in the parameters
            SortedList<string, string> map = getParameterMap(aParameters);
            foreach (KeyValuePair<string, string> pair in map)
            {
                // Parameters are substituted again across the whole report, including source and
                // stack text, and any %msg left is deleted afterwards.
                result = result.Replace(pair.Key, pair.Value);
            }
            result = result.Replace("%msg", "");
            return result;
        }

        public void trackTimedEvent(Stopwatch watch, string name, Dictionary<string, string> props, Dictionary<string, double> values, ExceptionData.prio_enum prio)
        {
            // Stopping first makes the reported time final; an already stopped watch reports its
            // existing total.
            if (watch.IsRunning)
            {
                watch.Stop();
            }
            if (eventCallback != null)
            {
                eventCallback(name, watch.ElapsedMilliseconds, props, values, prio);
            }
        }

        public void trackEvent(string name, Dictionary<string, string> props, Dictionary<string, double> values, ExceptionData.prio_enum prio)
        {
            if (eventCallback != null)
            {
                // -1 tells the callback the event is untimed.
                eventCallback(name, -1, props, values, prio);
            }
        }

        public void trackPage(string name)
        {
            if (pageCallback != null)
            {
                pageCallback(name);
            }
        }

        public bool mayTrackEvent(ExceptionData.prio_enum prio)
        {
            if (mayTrackCallback == null)
            {
                // Without a callback nothing may be tracked.
                return false;
            }
            return mayTrackCallback(prio);
        }

        public void ClearPopupWarning(string needle)
        {
            if (ClearPopupWarningEvent != null)
            {
                // The needle is passed unchanged; listeners decide what it matches.
                ClearPopupWarningEvent(needle);
            }
        }



        /// <summary>
        /// Values are the IDs used in resource keys (MSG_ plus six digits) and in record titles, so
        /// changing a number changes which resources are shown.
        /// </summary>
        public enum warning_enum
        {
            WARNING_NONE = 0,
            WARNING_EXCEPTION = 1,
            WARNING_ASSERT = 2,
            WARNING_TRACE = 3,
            WARNING_ERROR = 4,

            WARNING_CANNOT_COPY_FILE   = 100,
            WARNING_FILE_NOT_FOUND_LOCALIZED = 117,
            WARNING_CANNOT_DESERIALIZE_DATA            = 1200,
            WARNING_3GSIMSUBNET = 1201,
            WARNING_START_SCENARIO_ERROR               = 10119,
            WARNING_START_SCENARIO_HANDLER_TOO_NEW_ERROR = 10120,
            WARNING_START_SCENARIO_HANDLER_TOO_OLD_ERROR = 10121,

            // save restore warnings 12000-12009
            WARNING_SAVE_RESTORE_ERROR                 = 12000,



            // Patient Monitor 15000
            WARNING_CONNECTION_TO_PATIENT_MONITOR_LOST = 15000,
            WARNING_CONNECTION_TO_PATIENT_MONITOR_RESTORED = 15001,


            // Handler controller database.save_first etc 21500-21519
            WARNING_START_HANDLER_ERROR                = 21518,
            WARNING_HANDLER_IS_NOT_NEW_USER_CONVENTION = 21519,
            WARNING_HANDLER_SHOULD_NOT_BE_NEW_USER_CONVENTION = 21520,

            // Linkbox 22000-22009
            WARNING_BATTERY_CHARGING_DELAYED           = 22000,
            WARNING_CONNECTION_TO_LINKBOX_LOST		   = 22001,
	        WARNING_CONNECTION_TO_LINKBOX_RESTORED	   = 22002,

            // SDK 30000-30009
            WARNING_CANNOT_CONNECT_TO_SDK              = 30000,
            WARNING_CONNECTION_TO_SDK_LOST             = 30001,
            WARNING_CONNECTION_TO_SDK_RESTORED         = 30002,
            

            // Manikin 50000-50009
            /// The connection to the Manikin could not be opened
            WARNING_PARAMETER_CONNECTION_FAILED = 50000,
            /// Could not load xml file 
            WARNING_PARAMETER_NOT_A_DOC = 50001,
            WARNING_CONNECTION_TO_SIMULATION_ENGINE_LOST = 50002,
            WARNING_CONNECTION_TO_LINKBOX_MANIKIN_LOST = 50003,
            WARNING_CONNECTION_TO_CTG_LOST 		= 50004,
	        WARNING_CONNECTION_TO_SIMULATION_ENGINE_RESTORED		= 50005,
	        WARNING_CONNECTION_TO_LINKBOX_MANIKIN_RESTORED = 50006,
	        WARNING_CONNECTION_TO_CTG_RESTORED	= 50007,


            ////Spo2 62500
            WARNING_SPO2_PROBE_OPEN_FAILED = 62500,
            WARNING_SPO2_PROBE_ACTIVATE_FAILED = 62501,
            WARNING_SPO2_PROBE_MEASURE_FAILED = 62502,


            // Miscellaneous stuff  100100
            WARNING_CANNOT_COPY_LOG_FILE                = 100103,
            WARNING_CANNOT_CONNECT_TO_AVS				= 100104,
	        WARNING_CANNOT_RENAME_ON_AVS				= 100105,
            WARNING_CANNOT_RECORD_ON_AVS                = 100106,
            WARNING_RECORDING_LIMIT_REACHED             = 100107,
            WARNING_JOIN_AVI_ERROR						= 100108,
            WARNING_JOIN_WMV_ERROR						= 100109,
            WARNING_JOIN_AVS_ERROR						= 100110,
            WARNING_CANNOT_COPY_VIDEO                   = 100111,
            WARNING_ZIP_FILENAME_INIT_ERROR             = 100112,
            WARNING_MEDIALIB_INIT_ERROR                 = 100113,
            WARNING_CANNOT_CREATE_REGKEY                = 100114,
            WARNING_SOUND_FORMAT_ERROR                  = 100115,
            WARNING_SIMULATION_TIME_LIMIT_REACHED       = 100116,
            WARNING_MEDIA_ENCODER_ERROR                 = 100120,
            WARNING_CANNOT_CONNECT_TO_USB_CAMERA        = 100121,
            WARNING_SCREEN_CAPTURE_ERROR                = 100122,
            WARNING_NOTE                                = 100123,
            WARNING_CONNECTION_TO_SIMVIEW_LOST          = 100124,
            WARNING_CANNOT_CONNECT_TO_SESSIONVIEWER     = 100125,
            WARNING_CANNOT_RECORD_ON_SESSIONVIEWER      = 100126,
            WARNING_CONNECTION_TO_SIMVIEW_RESTORED      = 100127,

            // Exceutor XML parsing problems, 120000->
            WARNING_EXCECUTER_NONE = 120000,
            WARNING_EXCECUTER_UNKNOWN_EVENT = 120001,
            WARNING_EXCECUTER_UNKNOWN_PARAM = 120002,
            WARNING_EXCECUTER_UNKNOWN_USER_DEF_VARIABLE = 120003,
            WARNING_EXCECUTER_INVALID_ATTRIBUTE_COMBINATION = 120004,
            WARNING_EXCECUTER_PARSING_FAILED = 120005,
            WARNING_EXCECUTER_PARSING_FAILED_WITH_IGNORED_UNKNOWNS = 120006,
            WARNING_EXCECUTER_OTHER = 120007
        } // enum warning_enum
    } //class ClientWarningManager
} //namespace

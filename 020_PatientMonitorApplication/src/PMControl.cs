/*
 * Embeds a native patient-monitor component in a WinForms user control and connects it to
 * parameters mirrored from a server. A caller first hands over a network connection through
 * ConnectionObtained and sets ConnectionString. SetEFMMode then launches the adapter, and
 * SetupParameters creates the mirror parameters and their listeners. Public methods that reach the
 * adapter check the adapter field for null first, so before a successful launch they do nothing.
 * The listeners push layouts to the server, shut down on a linkbox mode change, and bring windows
 * forward when a session or debrief files become ready. License checks run when the session
 * license changes and can close the parent form or end the process.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using Zalrevel.MfcPatientMonitor;
using NetClientLib;
using System.ComponentModel;
using ElteNo;
using ElteNoPublic;
using ElteNoWPF;
using ZalrevelUtil;
using Zalrevel.Startup;
using Zalrevel.ScenarioFileLib;
using Zalrevel.ScenarioFileLib.Enumerations;
using UnifiedTools;
using Zalrevel.ManikinCapabilitiesHelper;
using System.Configuration;
using NetParamLibCS;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using NetClientLib;
using NetParamLib;
using NetDataLib; 

namespace PatientMonitorApplication
{
    public class PMControl : UserControl
    {

        /// <summary>
        /// Stays null until Launch succeeds; any later use through getMFCAdapter depends on the
        /// null checks in the callers.
        /// </summary>
        private IMfcComponentAdapter m_MfcComponentAdapter = null;
        /// <summary>
        /// Shared list name under which SetupParameters creates every mirror parameter.
        /// </summary>
        private string parameterListName = "PM#";

        private ParameterDocEvent mPMLayoutListChanged = null;
        private ParameterDocEvent mPMLayoutListChangedOnServer = null;

        /// <summary>
        /// Stays null if creating or casting it in SetupParameters threw, and in that case no
        /// listener is attached.
        /// </summary>
        private ParameterDocValue<int> mLinkboxExecutionMode = null;   


        private ParameterDocEvent mDebriefFilesReady = null;
        private ParameterDocValue<string> mDebriefServerName = null;
        private ParameterDocValue<int> mIsSimViewServer = null;


        private ParameterDocEvent mSessionReady = null;
        /// <summary>
        /// Created on first SetupParameters and reused afterwards; PMShowLabsDialog expects it to
        /// exist already.
        /// </summary>
        private ElteNo.SelectLabTypeForm selectLabDialog = null;
        /// <summary>
        /// Read only in Launch, so it must be assigned before SetEFMMode.
        /// </summary>
        public String ConnectionString = null;

        /// <summary>
        /// Gives the native component this control's window handle as its outer frame; reading
        /// Handle forces the handle to be created if it does not exist yet.
        /// </summary>
        protected internal class ZalrevelWndManager : IWndManager
        {
            private Control m_Control = null;
            public ZalrevelWndManager(Control ctr)
            {
                m_Control = ctr;
            }

            public IntPtr GetExternFrame()
            {
                return m_Control.Handle;
            }
        };

        /// <summary>
        /// Wraps a raw native handle so it can serve as the owner argument of Form.Show in
        /// PMShowLabsDialog.
        /// </summary>
        public class WindowWrapper : IWin32Window
        {
            public WindowWrapper(IntPtr handle)
            {
                _hwnd = handle;
            }

            public IntPtr Handle
            {
                get { return _hwnd; }
            }

            private IntPtr _hwnd;
        }

        private Form parent;
        public PMControl(Form parent)
        {
            this.parent = parent;

            InitializeComponent();

            this.Dock = DockStyle.Fill;

            DoubleBuffered = true;
            this.Resize += new EventHandler(OnResize);
        }


        /// <summary>
        /// Places the native window at the control's bounds moved in by the padding; e.g. bounds
        /// (10, 20, 400, 300) with padding 5 on all sides give origin (15, 25), width 390 and
        /// height 295.
        /// </summary>
        public void OnResize(System.Object sender, EventArgs args)
        {
            if (m_MfcComponentAdapter != null)
            {
                int dx = Bounds.X + Padding.Left;
                int dy = Bounds.Y + Padding.Top;
                int width = Bounds.Width - Padding.Horizontal;
                int height = Bounds.Height - Padding.Top;

                m_MfcComponentAdapter.resizeWindow(dx, dy, width, height);
            }
        }

        public void synchronizeCurves()
        {
            if (m_MfcComponentAdapter != null)
            {
                getMFCAdapter().synchronizeCurves();  
            }
        }

        public void PrepareToClose()
        {
            if (m_MfcComponentAdapter != null)
            {
                getMFCAdapter().prepareToClose();
            }
        }

        /// <summary>
        /// Writes rightPos only when the lab window handle is non-zero, so the caller's starting
        /// value remains as a "no position" marker.
        /// </summary>
        public IntPtr getLabWindow(ref int rightPos)
        {
            if (m_MfcComponentAdapter != null)
            {
                IntPtr ptr = getMFCAdapter().getLabWindow();
                if (ptr != IntPtr.Zero)
                    rightPos = getMFCAdapter().getLabWindowRightPos();
                return ptr;
            }

            return IntPtr.Zero;
        }  

		/// <summary>
		/// Set by ConnectionObtained; Launch creates the adapter with whatever this holds at that
		/// moment, null included.
		/// </summary>
		private INetClient _connection = null;

		public void ConnectionObtained(INetClient newConnection)
		{
			_connection = newConnection;
		}

		/// <summary>
		/// Builds the adapter from the window manager, the connection and an option string that
		/// carries the session's EFM mode, then passes on the connection string and sizes the
		/// window. A failure is reported instead of thrown, so the field can stay null, or stay set
		/// but not configured if a later step threw.
		/// </summary>
		protected void 
		Launch()
		{
			try
			{
				// The adapter is created on this thread and so runs under its UI culture; AppSettings
				// are read-only at run time, so the language is not stored there.

				m_MfcComponentAdapter = MfcComponentAdapter.CreateInstance(new ZalrevelWndManager(this), _connection,
					"EFMMode:"+SessionManager.get().PatientMonitorEFMMode);
				
				getMFCAdapter().setConnectionString(ConnectionString);

				// OnResize ignores its arguments, so null is acceptable; this sizes the new window
				// now instead of at the next resize.
				OnResize(null, null);   
			}
			catch (Exception exc)
			{
				ClientWarningManager.get().reportException(exc, "MFCPatientMonitorControl.ConnectionObtained: "+exc.Message);
			}
		}

		/// <summary>
		/// Casts the interface field to the concrete type and returns null before launch.
		/// </summary>
		public MfcComponentAdapter getMFCAdapter()
		{
			return (MfcComponentAdapter)m_MfcComponentAdapter;
		}

		public bool IsParameterSupported(AllResponsesEnum responseId)
		{
			return ManikinCapabilitiesModel.get().HasFeature(responseId, SessionManager.get().ManikinType);
		}

		/// <summary>
		/// Sends 0 when the current manikin type supports cyanosis and 2 otherwise; the adapter
		/// decides what each value means.
		/// </summary>
		public void UpdateGUIFromCapabilities()
		{
			if (m_MfcComponentAdapter != null)
			{
				getMFCAdapter().CyanosisControlVisibleState(
					IsParameterSupported(AllResponsesEnum.LAB2_CYANOSIS) ? 0 : 2);
			}
		}

		/// <summary>
		/// Each call runs Launch again and replaces the adapter field with a new instance.
		/// </summary>
		public void SetEFMMode()
        {
            Launch();
        }

		public void SetupParameters()
		{
            if (selectLabDialog == null)
            {
                selectLabDialog = new ElteNo.SelectLabTypeForm();
            }
            selectLabDialog.SetupParameters();

            ParameterMaker paramMaker = ParameterMaker.sGet();

            mPMLayoutListChanged = (ParameterDocEvent)paramMaker.createServerMirrorParameter(
                parameterListName,
                "SAPS_layoutListChanged", 
                ParameterType.CONTINUOUS,
                SendBehavior.IMMEDIATE);
            // Fires when the server mirrors a layout-list change, so that local layouts are pushed
            // back to the server.
            mPMLayoutListChanged.AddEventListener(new PropertyChangedEventHandler(PMLayoutListChangedEvent));

            mPMLayoutListChangedOnServer = (ParameterDocEvent)paramMaker.createServerMirrorParameter(
                parameterListName,
                "SAPS_layoutListChangedOnServer",
                ParameterType.CONTINUOUS,
                SendBehavior.IMMEDIATE);

            // Creating this parameter is optional: any exception is swallowed, the field stays
            // null and no mode listener is registered.
            try
            {
                mLinkboxExecutionMode = (ParameterDocValue<Int32>)paramMaker.createServerMirrorParameter(
                   parameterListName,
                   "LinkboxExecutionMode",
                   ParameterType.CONTINUOUS,
                   SendBehavior.IMMEDIATE);
                mLinkboxExecutionMode.AddValueListener(new PropertyChangedEventHandler(LinkboxExecutionModeChanged));
            }
            catch (Exception)
            {

            }

            mDebriefFilesReady = (ParameterDocEvent)paramMaker.createServerMirrorParameter(
                parameterListName,
                "SAPS_debriefFilesReady",
                ParameterType.CONTINUOUS,
                SendBehavior.IMMEDIATE);
            mDebriefFilesReady.AddEventListener(new PropertyChangedEventHandler(DebriefFilesReadyChanged));

            mDebriefServerName = (ParameterDocValue<string>)paramMaker.createServerMirrorParameter(
                parameterListName,
                "SAPS_AVS2ServerName",
                ParameterType.CONTINUOUS,
                SendBehavior.IMMEDIATE);

            mIsSimViewServer = (ParameterDocValue<Int32>)paramMaker.createServerMirrorParameter(
                parameterListName,
                "SAPS_isAVS2Server",
                ParameterType.CONTINUOUS,
                SendBehavior.IMMEDIATE);

            mSessionReady = (ParameterDocEvent)paramMaker.createServerMirrorParameter(
               parameterListName,
               "Session Ready For Start",
               ParameterType.CONTINUOUS,
               SendBehavior.IMMEDIATE);
            mSessionReady.AddEventListener(new PropertyChangedEventHandler(SessionReadyChanged));


            // The adapter receives setupParameters only if it was launched before this point;
            // calling SetupParameters before SetEFMMode skips this step.
            if (m_MfcComponentAdapter != null)
            {
                getMFCAdapter().setupParameters();
            }
            // Removing the handler before adding it keeps one subscription even when
            // SetupParameters runs more than once.
            SessionManager.get().SessionLicenseChanged -= SessionLicenseChanged;
            SessionManager.get().SessionLicenseChanged += SessionLicenseChanged;

        }

        /// <summary>
        /// Acts only on values strictly between Invalid and PatientMonitorExecution in enum order.
        /// The value written back is PatientMonitorExecution, which lies outside that range, so the
        /// write cannot start a second shutdown through this check.
        /// </summary>
        private void LinkboxExecutionModeChanged(object sender, EventArgs args)
        {
            if ((mLinkboxExecutionMode.paramValue > (int)LinkboxExecutionMode.Invalid) && (mLinkboxExecutionMode.paramValue < (int)LinkboxExecutionMode.PatientMonitorExecution))
            {
                // Captured before the parameter is overwritten below; afterwards the original mode
                // could no longer be read.
                bool mfgMode = mLinkboxExecutionMode.paramValue == (int)LinkboxExecutionMode.ManufacturingModeExecution;

                // Prepare for shutdown.
                mLinkboxExecutionMode.paramValue = (int)LinkboxExecutionMode.PatientMonitorExecution;

                StartupLib.ShutDown(false, mfgMode);
            }
        }

        private void SessionLicenseChanged(LicenseType licenseType)
        {
            CheckSessionLicense();
        }

        /// <summary>
        /// Returns false and closes the parent form when the session has no license, and picks the
        /// message text by manikin type. On a direct linkbox connection without the monitor
        /// feature, it exits the process. Otherwise it returns true.
        /// </summary>
        public bool CheckSessionLicense()
        {
            if (SessionManager.get().SessionLicense == LicenseType.NONE)
            {
                MessageBox.Show(parent, string.Format(ZalrevelUtil.SessionManager.get().ManikinType == ManikinType.VIRTUALNEWBORN ?
                    Properties.Resources.NotAllowedToConnect2Ext : Properties.Resources.NotAllowedToConnect2, "Patient Monitor", "Simulation Engine", "Pedi-SimPad"));
                parent.Close();
                return false;
            }


            if (Zalrevel.Startup.StartupLib.IsConnectedDirectlyToSimPadLinkBox)
            {
                if (!Zalrevel.Startup.LicenseLib.LicenseManager.HasFeature(FeatureEnum.PATIENT_MONITOR_SOFTWARE))
                {
                    if (MessageBox.Show(string.Format(ElteNo.Properties.Resources.NeedZalrevelPatientMonitorLicenseToConnectToSimPadLinkBox,
                        ElteNoPublic.SimulatorDiscovery.Simulator.GetManikinDisplayName(SessionManager.get().ManikinType)) + "\n" + 
                        ElteNo.Properties.Resources.OpenLicenseManagerQuestion,
                        ElteNo.Properties.Resources.NeedsLicenseCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        Zalrevel.Startup.LicenseLib.LicenseManager.OpenLicenseManagerApplication(true, false);
                    }
                    // Runs whichever button was chosen; Yes only opens the license manager before
                    // the exit.
                    System.Environment.Exit(0);
                    return false;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Needs SetupParameters to have created the dialog. int.MaxValue means the lab window
        /// returned no right edge. When an edge is given, the dialog's right side is aligned to it
        /// and Y is kept; e.g. rightPos 1200 and width 300 put the left edge at 900.
        /// </summary>
        public void PMShowLabsDialog()
        {
            int rightPos = int.MaxValue;
            IntPtr mainWindow = getLabWindow(ref rightPos);

            if (!selectLabDialog.Visible)
            {
                selectLabDialog.Show(new WindowWrapper(mainWindow));
            }
            if (rightPos != int.MaxValue)
            {
                selectLabDialog.Location = new Point(rightPos - selectLabDialog.Width, selectLabDialog.Location.Y);
            }
        }

        /// <summary>
        /// Copies local layout files only when the local directory exists, but fires the server
        /// event in every case, so its listeners hear about the change even when nothing was
        /// copied.
        /// </summary>
        private void PMLayoutListChangedEvent(object sender, EventArgs args)
        {
            string localDirPath = FolderManager.get().getLocalMonitorFileDirectory();

            if (Directory.Exists(localDirPath))
            {
                SessionManager.get().copyLayoutsToServer(localDirPath);
            }

            mPMLayoutListChangedOnServer.TriggerEvent(this, null);
        }

        /// <summary>
        /// Brings the whole process forward first, then this control's window; any failure is
        /// ignored.
        /// </summary>
        private void SessionReadyChanged(object sender, EventArgs args)
        {
            try
            {
                // bring app to front
                UnifiedTools.WindowHelper.ForceAppForeground(System.Diagnostics.Process.GetCurrentProcess());

                UnifiedTools.WindowHelper.ForceAppForeground(this.Handle);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Acts only when the server flag is 0. It compares each unicast address of each local
        /// network interface, as text, with the server-name parameter. For every match it blocks
        /// this thread for three seconds and then raises the window with the given title, so
        /// several matching addresses repeat the wait. Exceptions are discarded.
        /// </summary>
        private void DebriefFilesReadyChanged(object sender, EventArgs args)
        {
            try
            {
                if (mIsSimViewServer.paramValue == 0)
                {
                    foreach (var networkInterface in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                    {
                        foreach (var address in networkInterface.GetIPProperties().UnicastAddresses)
                        {
                            if (address.Address.ToString() == mDebriefServerName.paramValue)
                            {
                                System.Threading.Thread.Sleep(3 * 1000);
                                WindowHelper.BringToFrontIfExist("SimViewer");
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Disposes only the designer container; PrepareToClose is the method that forwards
        /// shutdown to the adapter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout setup; the transparent background is set after layout resumes.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PMControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PMControl";
            this.ResumeLayout(false);
            this.PerformLayout();
            this.BackColor = System.Drawing.Color.Transparent;
        }

        #endregion

        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null and the null check in Dispose
        /// skips it.
        /// </summary>
        private IContainer components;
    }
}

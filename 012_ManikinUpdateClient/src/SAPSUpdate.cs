/*
 * Runs a manikin update session for a GUI. It connects a remoting client to the manikin, asks each
 * hardware module and each configured SOM application for its installed version, compares that
 * with the version in the local image or product data, and records which modules need updating.
 * RunUpdate then walks the module list and hands each module to a matching updater object,
 * relaying the updaters' progress through this object's PropertyChanged notifications and
 * collecting their result text into an end message. The calls are expected in the order Connect,
 * initializeModules, getVersionText, RunUpdate, because each one fills state the next reads:
 * remClient, ModuleList, isModuleToBeupdated and m_FileControlList. Reboots drop the channel and
 * then reconnect once the manikin is found again by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Management;
using UpdateService;
using UnifiedTools_CS;
 
namespace ManikinUpdateClient
{
    /// <summary>
    ///  Denna klass upprätthåller uppdateringsprocessen från GUI till proxy
    /// </summary>
    public class SAPSUpdate : INotifyPropertyChanged
    {
        /// <summary>
        /// Summary text for the user. Module steps, AskIfCancel and the updaters' relayed
        /// "getEndMessage" events all append to it, and nothing in this class clears it, so it
        /// grows across runs on the same instance.
        /// </summary>
        private StringBuilder m_EndMessage = new StringBuilder();
        /// <summary>
        /// Exception text from hex updates and failed reboot requests. saveExceptionsToFile writes
        /// it out and recreates the file on every write.
        /// </summary>
        private StringBuilder m_ExceptionMessages = new StringBuilder();
        /// <summary>
        /// getVersionText sets this false when the baseboard reports programming mode or no
        /// connection. While it is false, only SOM and App. modules are queried live, and the other
        /// boards show the unreadable text.
        /// </summary>
        private bool m_BaseboardAppRunning = true;
        private String m_SOMImageVersion = "";
        /// <summary>
        /// Applications to install on the SOM. When UpdateThirdPartySoftware is set,
        /// initializeModules turns each one into an
        /// "App.&lt;PatchName&gt;&lt;InstallerExtension&gt;" module entry.
        /// </summary>
        public List<SOMApplication> ApplicationData = new List<SOMApplication>();
        /// <summary>
        /// Image or product information per module, keyed by module name or App. key.
        /// getVersionText creates entries lazily and reuses them, and RunUpdate indexes it
        /// directly, so getVersionText must have run for any module that RunUpdate will update.
        /// </summary>
        private SortedList<String, Filecontrol> m_FileControlList = new SortedList<String, Filecontrol>();
		/// <summary>
		/// RunUpdate sets this true once the .NET check and any EWF reboot are behind it. It is not
		/// reset anywhere here.
		/// </summary>
		private bool updateStarted;
		public bool UpdateStarted 
		{ 
			get 
			{
				return updateStarted;
			}
		}

        /// <summary>
        /// Abort sets this from another thread. volatile makes the version and update loops see the
        /// write when they check it between steps and return early.
        /// </summary>
        private volatile bool _ShutDown;

        public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Constructor
		/// </summary>
		public SAPSUpdate()
		{

		}

		/// <summary>
		/// Constructor with Form
		/// </summary>
		/// <param name="aForm">Parent form</param>
		public SAPSUpdate(System.Windows.Forms.Form aForm)
		{
			// The form is used later by PreWaitForRebootMessage to show the reboot wait dialog on
			// its UI thread.
			callingForm=aForm;
		}

		/// <summary>
		/// Many names raised through here are message tags rather than properties
		/// ("clearVersionRows", "newVersionRow", "endVersionQuery"), so listeners switch on the
		/// name to know what happened.
		/// </summary>
		private void NotifyPropertyChanged(String info) 
		{
			if ( PropertyChanged != null ) 
			{
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(info));
			}
		}

		#region remClientHandling

		/// <summary>
		/// The connection used by every remote call. Connect replaces it after each reboot, and it
		/// is passed by ref to the updaters, so any reassignment they make is seen here too.
		/// </summary>
		private RemotingClient remClient;

		/// <summary>
		/// Initiera ett nytt anrop.
		/// </summary>
		/// <param name="serverIP">IP-adressen till datorn som körs I anrop</param>
        public bool Connect(IPAddress serverIP, string aManikinName)
        {
            // The name is kept so a rebooted manikin can be found again by name, and
            // IsDotNet4Installed also uses it as the WMI host. If constructing the client throws,
            // a message box is shown, remClient becomes null and the method returns false.
            m_rebootManikinName = aManikinName;
            m_ServerIP = serverIP;
            try
            {
                remClient = new RemotingClient(m_ServerIP);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.ConnectionErrorLong + ex.Message, Properties.Resources.ConnectionError);
                remClient = null;
                return false;
            }
            return true;
        }
		#region progresshandling

		private int m_ModuleProgressCompleted = 0;
		private int m_ModuleProgressMax = 100;
		/// <summary>
		/// The private write-only setters pair with public getters. Each setter raises the getter's
		/// name so bound controls re-read it. Only update_PropertyChanged sets the module progress,
		/// relaying it from the active updater.
		/// </summary>
		private int setModuleProgressMax
		{
			set 
			{
				m_ModuleProgressMax=value;
				NotifyPropertyChanged("getModuleProgressMax");
			}
		}
		public int getModuleProgressMax
		{
			get 
			{
				return m_ModuleProgressMax;
			}
		}
		private int setModuleProgressValue
		{
			set 
			{
				m_ModuleProgressCompleted=value;
				NotifyPropertyChanged("getModuleProgressValue");
			}
		}
		public int getModuleProgressValue
		{
			get 
			{
				return m_ModuleProgressCompleted;
			}
		}
		
		
		private int m_TotalProgressCompleted = 0;
		private int m_TotalProgressMax = 100;
		/// <summary>
		/// RunUpdate sets the total maximum and value directly, and the updaters can also overwrite
		/// them through update_PropertyChanged.
		/// </summary>
		private int setTotalProgressMax
		{
			set 
			{
				m_TotalProgressMax=value;
				NotifyPropertyChanged("getTotalProgressMax");
			}
		}
		public int getTotalProgressMax
		{
			get 
			{
				return m_TotalProgressMax;
			}
		}
		private int setTotalProgressValue
		{
			set 
			{
				m_TotalProgressCompleted=value;
				NotifyPropertyChanged("getTotalProgressValue");
			}
		}
		public int getTotalProgressValue
		{
			get 
			{
				return m_TotalProgressCompleted;
			}
		}
		

		
		private string m_ProgressText = "(0%)";
		/// <summary>
		/// Set only from the updaters' "getProgressText" events.
		/// </summary>
		private string setProgressText
		{
			set 
			{
				m_ProgressText=value;
				NotifyPropertyChanged("getProgressText");
			}
		}
		public string getProgressText
		{
			get 
			{
				return m_ProgressText;
			}
		}
		

		#endregion

		#region Update handling

        /// <summary>
        /// The last row sent with "newVersionRow": [0] is the display name, [1] the installed
        /// version, [2] the available version or the no-update text, and [3] Yes or No.
        /// getVersionText fills and resends one array, so a listener that keeps the reference will
        /// see it change.
        /// </summary>
        String[] m_VersionRow;
        public String[] getVersionRow
        {
            get { return m_VersionRow; }
        }

        public String getSOMImageVersion
        {
            get { return m_SOMImageVersion; }
        }

        private IPAddress m_ServerIP;
        /// <summary>
        /// Indicate whether O4 or O45 is available and use for updates
        /// </summary>
        public bool ApplicationInstalled
        {
            get;
            set;
        }
        public bool getSOMUpdateSuccess
        {
            get { return m_SOMUpdateSuccess; }
        }

        /// <summary>
        /// initializeModules fills these flags with false (App. entries start as true).
        /// getVersionText then sets them from the version comparison, and RunUpdate reads them,
        /// with forceUpdates overriding a false flag.
        /// </summary>
        SortedList<String, bool> isModuleToBeupdated;

        /// <summary>
        /// getVersionText sets this when a newer SOM or application version exists, and
        /// UpdateDotNet and application installs set it after success. RunUpdate checks it together
        /// with EWFActive before sending anything.
        /// </summary>
        private bool m_RebootRequired = false;

        /// <summary>
        /// Gets and sets class variable. False default
        /// </summary>
        public bool forceUpdates
        {
            get { return m_Forceupdates; }
            set { m_Forceupdates = value; }
        }

        /// <summary>
        /// Gets and sets class variable. False default
        /// </summary>
        public bool RebootRequired
        {
            get { return m_RebootRequired; }
            set { m_RebootRequired = value; }
        }

        private bool m_Forceupdates = false;

        private bool m_SOMUpdateSuccess = false;
        private bool m_DotNet4Updated = false;

        /// <summary>
        /// The list order is the order of querying and updating. App. entries are appended after
        /// SOM. RunUpdate skips "SOM" in its loop and handles it before or after the loop instead.
        /// </summary>
        private List<String> ModuleList;

        /// <summary>
        /// Initialize list of modules present in hardware
        /// </summary>
        public void initializeModules()
        {
            // Rebuilds both the flags and the list from scratch. It must run after ApplicationData
            // and UpdateThirdPartySoftware are set, since application entries are added only at
            // this point.
            isModuleToBeupdated = new SortedList<String, bool>();
            // default check for update to false
            isModuleToBeupdated["Headboard"] = false;
            isModuleToBeupdated["Legboard"] = false;
            isModuleToBeupdated["DrugEvent"] = false;
            isModuleToBeupdated["ValveControl"] = false;
            isModuleToBeupdated["Compressorboard"] = false;
            isModuleToBeupdated["Pulseboard"] = false;
            isModuleToBeupdated["FileSystem"] = false;
            isModuleToBeupdated["Baseboard"] = false;
            isModuleToBeupdated["SOM"] = false;

            ModuleList = new List<String> { "Headboard", "Legboard", "DrugEvent", "ValveControl", "Compressorboard", "Pulseboard", "FileSystem", "Baseboard", "SOM" };

            if (UpdateThirdPartySoftware)
            {
                foreach (SOMApplication app in ApplicationData)
                {
                    // For example, a PatchName of Foo with extension .msi gives the key
                    // App.Foo.msi. Later code recovers Foo by dropping the "App." prefix and
                    // cutting at the last dot.
                    ModuleList.Add("App." + app.ProductInfo.PatchName + app.InstallerExtension);
                    isModuleToBeupdated["App." + app.ProductInfo.PatchName + app.InstallerExtension] = true;
                }
            }
        }

        /// <summary>
        /// Modules that answered "N/A", or were skipped because of the board combination found.
        /// RunUpdate neither hex-updates them nor reports them as unavailable. It is cleared at the
        /// start of every getVersionText.
        /// </summary>
        protected List<string> moduleToIgnore=new List<string>();

        public UpdateService.T_BATTERIES_STAT BatteriesStats
        {
            get { return batteriesStats ; }
        }

        /// <summary>
        /// Parsed from the optional fourth field of the baseboard version reply when that field
        /// starts with T_BATTERIES.
        /// </summary>
        UpdateService.T_BATTERIES_STAT batteriesStats ;

        /// <summary>
        /// Get versions from modules
        /// </summary>
        public void getVersionText()
        {
            // "clearVersionRows" tells the GUI to drop the old rows. The baseboard is assumed
            // running until its reply says otherwise.
            NotifyPropertyChanged("clearVersionRows");
            moduleToIgnore.Clear();
            m_BaseboardAppRunning = true;

            // One row buffer is reused for every module. Column 3 starts as No and is reset for
            // each module.
            String[] temp = new String[4];
            temp[3] = Properties.Resources.No;

            String[] SW = null;

            bool legboardpresent = false;
            bool pulseboardpresent = false;
            bool compressorboardpresent = false;

            // The baseboard is queried first because its state decides whether the other boards
            // can be asked live.
            if (ModuleList.Contains("Baseboard"))
            {
                temp[0] = Properties.Resources.ModuleBaseBoard;
                SW = getVersionFromModule("Baseboard");
                // A reply is split on ';'. The third field is the version compared against the
                // image, and a fourth field, when present, may carry the battery status.
                if (SW.Length == 4 && SW[3].StartsWith("T_BATTERIES"))
                {
                    batteriesStats = T_BATTERIES_STAT.FromString(SW[3]);

                    batteriesStats.HasReceivedBatteryStatus = true;
                    NotifyPropertyChanged("newBatteriesStats");
                }

                temp[1] = SW[2];

                if (!m_FileControlList.ContainsKey("Baseboard"))
                    m_FileControlList.Add("Baseboard", new Filecontrol());

                // Loads the information for a fixed image name from the imagefiles folder. A
                // version of "0.0.0" is treated below as no update available.
                m_FileControlList["Baseboard"].ReadFileInformation("SAP0100", "imagefiles");
                // These two status texts arrive in place of a version number and mark the
                // baseboard as not running its application.
                if (SW[2] == "In programming mode" || SW[2] == "Not connected...")
                    m_BaseboardAppRunning = false;
                if ("0.0.0" != m_FileControlList["Baseboard"].getVersion)
                {
                    temp[2] = m_FileControlList["Baseboard"].getVersion;
                    // The module is flagged only when isVersionGreater(image, installed) returns
                    // true. Otherwise it shows No.
                    if (CompareVersionString.isVersionGreater(temp[2], temp[1]))
                    {
                        temp[3] = Properties.Resources.Yes;
                        isModuleToBeupdated["Baseboard"] = true;
                    }
                    else
                        isModuleToBeupdated["Baseboard"] = false;
                }
                else
                {
                    temp[2] = Properties.Resources.NoUpdateAvailable;
                    temp[3] = Properties.Resources.No;
                    isModuleToBeupdated["Baseboard"] = false;
                }

                m_VersionRow = temp;
                NotifyPropertyChanged("newVersionRow");

                // Probes the three alternative lower-body boards ahead of the main loop so the
                // loop can decide which of them to skip if unreadable. A board counts as present
                // unless its third field is the unreadable text or "N/A". Each probe ends with a
                // disconnect and a 100 ms pause, like every query in the main loop.
                String[] versionRow = null;

                versionRow = getVersionFromModule("Legboard");
                legboardpresent = (versionRow[2] != Properties.Resources.UnableRead && versionRow[2] != "N/A");
                remClient.Disconnect();
                Thread.Sleep(100);

                versionRow = getVersionFromModule("Pulseboard");
                pulseboardpresent = (versionRow[2] != Properties.Resources.UnableRead && versionRow[2] != "N/A");
                remClient.Disconnect();
                Thread.Sleep(100);

                versionRow = getVersionFromModule("Compressorboard");
                compressorboardpresent = (versionRow[2] != Properties.Resources.UnableRead && versionRow[2] != "N/A");
                remClient.Disconnect();
                Thread.Sleep(100);

            }


            // Each module is queried, matched to its image data, compared and then either emitted
            // as a row or skipped. An exception for one module is logged and the loop moves on to
            // the next.
            foreach (String module in ModuleList)
            {
                try
                {
                    temp[3] = Properties.Resources.No;
                    // If the baseboard is not running, other boards cannot be asked, so their
                    // installed column shows the unreadable text. The baseboard keeps the row
                    // already produced above.
                    if (m_BaseboardAppRunning || module == "SOM" || module.StartsWith("App."))
                    {
                        SW = getVersionFromModule(module);
                        // "N/A" from a non-application module means the board does not answer as
                        // fitted, so it goes into moduleToIgnore with no row. The shutdown check
                        // lets an abort end the query here.
                        if (SW[2] == "N/A" && !module.StartsWith("App."))
                        {
                            if (_ShutDown)
                            {
                                return;
                            }
                            moduleToIgnore.Add(module);
                            remClient.Disconnect();
                            Thread.Sleep(100);
                            continue;
                        }

                        temp[1] = SW[2];
                    }
                    else if (module != "Baseboard")
                    {
                        temp[1] = Properties.Resources.UnableRead;
                    }

                    // Maps each fixed module to its display name and a fixed image name. Baseboard
                    // is handled above and App. modules below, so they fall through the switch.
                    switch (module)
                    {
                        case "DrugEvent":
                            temp[0] = Properties.Resources.ModuleIV;
                            if (!m_FileControlList.ContainsKey(module))
                                m_FileControlList.Add(module, new Filecontrol());
                            m_FileControlList[module].ReadFileInformation("SAP0200", "imagefiles");

                            break;
                        case "Headboard":
                            temp[0] = Properties.Resources.ModuleHead;
                            if (!m_FileControlList.ContainsKey(module))
                                m_FileControlList.Add(module, new Filecontrol());
                            m_FileControlList[module].ReadFileInformation("SAP0300", "imagefiles");

                            break;
                        case "ValveControl":
                            temp[0] = Properties.Resources.ModuleValveControl;
                            if (!m_FileControlList.ContainsKey(module))
                                m_FileControlList.Add(module, new Filecontrol());
                            m_FileControlList[module].ReadFileInformation("SAP0400", "imagefiles");

                            break;
                        case "Legboard":
                            temp[0] = Properties.Resources.ModuleLegBoard;
                            if (!m_FileControlList.ContainsKey(module))
                                m_FileControlList.Add(module, new Filecontrol());
                            m_FileControlList[module].ReadFileInformation("SAP0500", "imagefiles");

                            break;
                        case "SOM":
                            temp[0] = Properties.Resources.ModuleSOM;
                            if (!m_FileControlList.ContainsKey(module))
                                m_FileControlList.Add(module, new Filecontrol());
                            m_FileControlList[module].ReadFileInformation("SAP0600", "imagefiles");
                            break;
                        case "FileSystem":
                            temp[0] = Properties.Resources.ModuleFileSystem;
                            if (!m_FileControlList.ContainsKey(module))
                                m_FileControlList.Add(module, new Filecontrol());
                            m_FileControlList[module].ReadFileInformation("SAP0700", "imagefiles");
                            break;
                        case "Compressorboard":
                            temp[0] = Properties.Resources.ModuleCompressorBoard;
                            if (!m_FileControlList.ContainsKey(module))
                                m_FileControlList.Add(module, new Filecontrol());
                            m_FileControlList[module].ReadFileInformation("SAP3900", "imagefiles");

                            break;

                        case "Pulseboard":
                            temp[0] = Properties.Resources.ModulePulseBoard;
                            if (!m_FileControlList.ContainsKey(module))
                                m_FileControlList.Add(module, new Filecontrol());
                            m_FileControlList[module].ReadFileInformation("SAP4000", "imagefiles");
                            break;
                    }

                    if (module.StartsWith("App."))
                    {
                        // Strips "App." and the extension, so App.Foo.msi becomes Foo. The version
                        // data comes from the matching ApplicationData entry rather than from the
                        // imagefiles folder. If no entry matches, the Filecontrol stays unread.
                        String localModule = module.Substring("App.".Length);
                        localModule = localModule.Substring(0, localModule.LastIndexOf("."));
                        temp[0] = localModule;
                        if (!m_FileControlList.ContainsKey(module))
                            m_FileControlList.Add(module, new Filecontrol());
                        foreach (SOMApplication app in ApplicationData)
                        {
                            if (app.ProductInfo.PatchName == localModule)
                            {
                                m_FileControlList[module].ReadProductInformation(app);
                                break;
                            }
                        }

                    }
                    // Excluded because the Baseboard row was already emitted before the loop.
                    if (module != "Baseboard")
                    {
                        if ("0.0.0" != m_FileControlList[module].getVersion)
                        {
                            temp[2] = m_FileControlList[module].getVersion;

                            if (CompareVersionString.isVersionGreater(temp[2], temp[1]))
                            {
                                temp[3] = Properties.Resources.Yes;
                                isModuleToBeupdated[module] = true;

                                // Installing SOM software or an application needs a SOM reboot,
                                // and RunUpdate reads this flag at its start.
                                if ("SOM" == module || module.StartsWith("App."))
                                {
                                    m_RebootRequired = true;
                                }
                                // RunUpdate repeats this version check on a fresh read, so
                                // forceUpdates does not update these boards either.
                                if ("Legboard" == module && temp[1].StartsWith("2.0.3"))
                                {
                                    // Skip update legboard 2.0.3 because it will hang
                                    isModuleToBeupdated[module] = false;
                                    temp[3] = Properties.Resources.No;

                                }

                            }
                            else
                            {
                                temp[3] = Properties.Resources.No;
                                isModuleToBeupdated[module] = false;
                            }
                        }
                        else
                        {
                            temp[2] = Properties.Resources.NoUpdateAvailable;
                            temp[3] = Properties.Resources.No;
                            isModuleToBeupdated[module] = false;
                        }

                        // When a board cannot be read, the probe results decide whether it belongs
                        // on this manikin. Legboard is skipped if Pulseboard or Compressorboard is
                        // present. Pulseboard and Compressorboard are each skipped if Legboard is
                        // present or their partner board is absent. For example, if only Legboard
                        // answers, both unreadable partner boards are skipped and Legboard's row
                        // stays.
                        if (temp[1] == Properties.Resources.UnableRead)
                        {
                            bool skip = false;
                            if (module == "Pulseboard")
                            {
                                if (legboardpresent)
                                {
                                    // This queries Legboard again only to include its version in
                                    // the log text.
                                    Log.Info("Skipping " + module + " since Legboard exists (" + getVersionFromModule("Legboard")[2] + ")");
                                    skip = true;
                                }
                                if (!compressorboardpresent)
                                {
                                    Log.Info("Skipping " + module + " since Legboard and Compressor board are not found");
                                    skip = true;
                                }
                            }
                            else if (module == "Compressorboard")
                            {
                                if (legboardpresent)
                                {
                                    Log.Info("Skipping " + module + " since Legboard exists");
                                    skip = true;
                                }
                                if (!pulseboardpresent)
                                {
                                    Log.Info("Skipping " + module + " since Legboard and Pulse board are not found");
                                    skip = true;
                                }
                            }
                            else if (module == "Legboard")
                            {
                                if (pulseboardpresent)
                                {
                                    Log.Info("Skipping " + module + " since Pulseboard exists");
                                    skip = true;
                                }
                                if (compressorboardpresent)
                                {
                                    Log.Info("Skipping " + module + " since Compressorboard exists");
                                    skip = true;
                                }
                            }

                            // Skipped boards get no row and are left out of RunUpdate's hex
                            // updates.
                            if (skip)
                            {
                                moduleToIgnore.Add(module);
                                remClient.Disconnect();
                                Thread.Sleep(100);
                                continue;
                            }
                        }
                        // Every non-baseboard module that reaches this point gets a row, including
                        // an unreadable one that was not skipped.
                        m_VersionRow = temp;
                        NotifyPropertyChanged("newVersionRow");
                    }


                    if (_ShutDown)
                    {
                        return;
                    }

                    // Each module query ends by dropping the connection and pausing 100 ms before
                    // the next module is selected.
                    remClient.Disconnect();
                    Thread.Sleep(100);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "error");
                }
            }
            // Runs once after the loop and is outside its try, so an exception here leaves the
            // method without "endVersionQuery". An early return on shutdown skips these
            // notifications too.
            m_SOMImageVersion = GetSOMImageVersion();
            NotifyPropertyChanged("newSOMImageVersion");
            NotifyPropertyChanged("endVersionQuery");
        }

        /// <summary>
        /// Request version from each module. If manikin does not respond try to get version by directly accessing SOM filesystem
        /// </summary>
        /// <param name="ModuleName">The module to get the version from</param>
        /// <returns>module name, version of module as read in real time, version of module as read at boot-up time</returns>
        public String[] getVersionFromModule(String ModuleName)
        {
            // Unless real versions are requested, the quick query is tried first. An empty reply
            // or an exception falls through to the full query. FileSystem uses its own
            // UpdateFileSystem object on the saved address, and every other module is selected on
            // remClient. The failure paths return three elements with the unreadable text in both
            // version fields.
            if (!UpdateFirmwareFromRealVersions)
            {
                try
                {
                    if (ModuleName == "FileSystem")
                    {
                        UpdateFileSystem fileSystem = new UpdateFileSystem(m_ServerIP);
                        string verQuick = fileSystem.getVerQuick();
                        if (!string.IsNullOrEmpty(verQuick))
                            return new string[] { ModuleName, "-", verQuick };
                    }
                    else
                    {
                        remClient.SelectModule(ModuleName);

                        //Get module version
                        string ver = remClient.GetVerQuick();
                        if (!String.IsNullOrEmpty(ver))
                        {
                            return ver.Split(';');
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }

            try
            {
                if (ModuleName == "FileSystem")
                {
                    UpdateFileSystem fileSystem = new UpdateFileSystem(m_ServerIP);
                    string ver2 = fileSystem.getVer();
                    if (ver2 == null)
                    {
                        // A null reply means unreadable. Otherwise the live field is the
                        // not-applicable text and the reply goes in the third slot.
                        return new String[] { ModuleName, Properties.Resources.UnableRead, Properties.Resources.UnableRead };
                    }
                    return new string[] { ModuleName, Properties.Resources.NotApplicable, ver2 };
                }
                else
                {
                    remClient.SelectModule(ModuleName);

                    //Get module version
                    string ver = remClient.GetVer();
                    if (!String.IsNullOrEmpty(ver))
                    {
                        return ver.Split(';');
                    }
                }

                return new String[] { ModuleName, Properties.Resources.UnableRead, Properties.Resources.UnableRead };
            }
            catch (Exception)
            {
                return new String[] { ModuleName, Properties.Resources.UnableRead, Properties.Resources.UnableRead };
            }

        }
		#endregion Update handling

		#region UpdateModule
        /// <summary>
        /// Records the failure in the end message, then asks the user whether to skip. It returns
        /// true, meaning the caller must stop the whole run, only when the user answers No. Yes
        /// lets the caller carry on with the next module.
        /// </summary>
        private bool AskIfCancel(string module, string message)
        {
            UpdateModuleBaseClass baseclass = new UpdateModuleBaseClass();
            m_EndMessage.Append(baseclass.generateEndMessage(module, message));
            m_EndMessage.Append(Environment.NewLine);

            if (System.Windows.Forms.MessageBox.Show(Properties.Resources.ProblemOccurredSkip + Environment.NewLine + message,
                    Properties.Resources.ProgramName,
                    System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
            {
                NotifyPropertyChanged("getEndMessage");
                return true;
            }

            return false;
        }

		/// <summary>
		/// Send files to SOM
		/// </summary>
		public void RunUpdate()
		{
            // Phases run in this order: .NET check, a pending EWF reboot, SOM if it goes first,
            // .NET install on the manikin, Baseboard, the remaining modules, then SOM if it goes
            // last, and finally the closing notification and log. A helper returning true means
            // the user chose to stop, and the run returns at once. Without .NET and without
            // forceUpdates, it stops before touching the manikin.
            bool dotNetInstalled = IsDotNet4Installed();
            if (!dotNetInstalled && !forceUpdates)
            {
                m_EndMessage.Append(Properties.Resources.DotNetError_NonForced);
                NotifyPropertyChanged("getEndMessage");
                return;
            }

            // With EWF active and a reboot pending, the manikin is rebooted and found again before
            // anything is sent.
            if (EWFActive() && RebootRequired)
            {
                PreWaitForRebootMessage();

                rebootSOM();

                WaitForRebootMessage();
            }

			bool BBupdated = false;

			this.updateStarted = true;
			
            bool updateServerSoftwareFirst;
            // Read from application settings. A missing or unparsable value means true.
            if (!Boolean.TryParse(System.Configuration.ConfigurationManager.AppSettings.Get("UpdateServerSoftwareFirst"), out updateServerSoftwareFirst))
                updateServerSoftwareFirst = true;

            bool aselectReady = false;
            try
            {
                // aselectReady is true only when the reported simulator version parses to at least
                // 6.3. For example, "6.2.9" gives false and "6.3" gives true. A parse failure or a
                // thrown call leaves it false.
                if (Version.Parse(remClient.GetSimSWInstallationVersion()) >= new Version(6, 3))
                    aselectReady = true;
            }
            catch
            {
                // catch all.  GetSimSWInstallationVersion thorws when running against old manikins that do not have this command.
            }

            if (!dotNetInstalled || !aselectReady) // server must be updated if .pkg is not there or if manikin does not support aselect
            {
                // In this case SOM always runs before the boards, and its flag is forced on
                // whatever the version comparison said.
                updateServerSoftwareFirst = true;

                // Also force SOM update
                isModuleToBeupdated["SOM"] = true;

            }
			//Calculate progress bar max
			setTotalProgressMax = ModuleList.Count + (dotNetInstalled ? 0 : 1); //All modules + .Net
			// For example, 9 fixed modules plus 1 application with .NET missing gives a maximum of
			// 11. Each non-SOM module that reaches ModuleDone adds one, and UpdateSOM and
			// UpdateDotNet add one each when they install.
			setTotalProgressValue = 0;

            // UpdateSOM returns true only when the user chose to stop, which ends the run.
            if (updateServerSoftwareFirst && ModuleList.Contains("SOM") && UpdateSOM())
            {
                return;
            }

            bool dotNetAvailableOnRemote = false;
            // Only whether the call throws matters here. If it does not throw, the manikin
            // supports the command, and its result is ignored.
            try
            {
                remClient.isDotNet4Installed();
                dotNetAvailableOnRemote = true;
            }
            catch
            {
                // catch all.  isDotNet4Installed will throw if manikin do not have this command.
            }
            // The manikin .NET install runs only when the command is supported and .NET was
            // reported missing. Without forceUpdates the run stops with a message. With
            // forceUpdates the user must answer Yes.
            if (dotNetAvailableOnRemote && !dotNetInstalled)
            {
                if (!forceUpdates)
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.DotNetError_NonForced,
                                                         Properties.Resources.DotNetErrorTitle,
                                                         System.Windows.Forms.MessageBoxButtons.OK);
                    m_EndMessage.Append(Properties.Resources.DotNetError_NonForced);
                    NotifyPropertyChanged("getEndMessage");
                    return;
                }
                else
                {
                    if (System.Windows.Forms.MessageBox.Show(Properties.Resources.DotNetError_Forced,
                                                         Properties.Resources.DotNetErrorTitle,
                                                         System.Windows.Forms.MessageBoxButtons.YesNo) !=
                        System.Windows.Forms.DialogResult.Yes)
                    {
                        m_EndMessage.Append(Properties.Resources.DotNetError_NonForced);
                        NotifyPropertyChanged("getEndMessage");
                        return;
                    }
                }

                // EWF is committed and disabled with a reboot before installing. Afterwards EWF is
                // enabled, the SOM is rebooted and found again, and enableEWF is called once more.
                // Only the later enableEWF call can throw out of here.
                if (EWFActive())
                {
                    CommitDisableEWFAndReboot();
                }
                if (UpdateDotNet())
                {
                    return;
                }

                // if ewf was active, enable it again after update
                try
                {
                    remClient.enableEWF();
                }
                catch
                { }

                PreWaitForRebootMessage();

                try
                {
                    rebootSOM();
                }
                catch
                {
                }

                WaitForRebootMessage();

                remClient.enableEWF();
            }
			try 
			{
                // The baseboard goes before the loop. BBupdated then makes the loop send only a
                // baseboard reboot instead of updating it again.
                if (isModuleToBeupdated["Baseboard"] || forceUpdates)
                {
                    UpdateBaseBoard baseBoard = new UpdateBaseBoard();
                    baseBoard.PropertyChanged += new PropertyChangedEventHandler(update_PropertyChanged);
                    if (!baseBoard.doUpdate("Baseboard", m_FileControlList["Baseboard"], ref remClient))
                    {
                        // The run stops only when no shutdown is pending and the user answers No.
                        // During shutdown the dialog is not shown and execution continues.
                        // BBupdated is set even after a failed update that the user chose to skip.
                        if (!(_ShutDown || System.Windows.Forms.MessageBox.Show(Properties.Resources.ProblemOccurredSkip,
                                                                          Properties.Resources.ProgramName,
                                                                          System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.No))
                        {
                            m_EndMessage.Append(baseBoard.getEndMessage);
                            NotifyPropertyChanged("getEndMessage");
                            return;
                        }
                    }


                    m_EndMessage.Append(baseBoard.getEndMessage);
                    m_EndMessage.Append(Environment.NewLine);
                    BBupdated = true;
                }
			}
			catch (System.Net.Sockets.SocketException CommExe)
			{
                // If the user continues after an exception, BBupdated stays false, so the loop
                // tries the baseboard update once more.
                if (AskIfCancel("Baseboard", Properties.Resources.FailedCommErr + CommExe.Message))
                    return;
			}
			catch (Exception ex)
			{
                if (AskIfCancel("Baseboard", Properties.Resources.FailedException + ex.Message))
                    return;

				
			}

			// SOM is left out here because it is handled by UpdateSOM before or after the loop.
			foreach (String module in ModuleList)
			{
				if (module!="SOM")
				{
					try 
					{
                        // This is the retry path when the update before the loop threw. The goto
                        // skips the other branches but still reaches the shutdown check and the
                        // progress step.
                        if (module == "Baseboard" && !BBupdated)
                        {
                            if (isModuleToBeupdated["Baseboard"] || forceUpdates)
                            {
                                UpdateBaseBoard baseBoard = new UpdateBaseBoard();
                                baseBoard.PropertyChanged += new PropertyChangedEventHandler(update_PropertyChanged);
                                if (!baseBoard.doUpdate(module, m_FileControlList[module], ref remClient))
                                {
                                    if (!(_ShutDown || System.Windows.Forms.MessageBox.Show(Properties.Resources.ProblemOccurredSkip,
                                                                          Properties.Resources.ProgramName,
                                                                          System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.No))
                                    {
                                        m_EndMessage.Append(baseBoard.getEndMessage);
                                        NotifyPropertyChanged("getEndMessage");
                                        return;
                                    }
                                }


                                m_EndMessage.Append(baseBoard.getEndMessage);
                                m_EndMessage.Append(Environment.NewLine);
                                goto ModuleDone;
                            }
                        }

						// After a baseboard update, the loop's only baseboard action is a reboot
						// through the selected module.
						if (module == "Baseboard" & BBupdated)
						{
							remClient.SelectModule("Baseboard");
							remClient.rebootBaseBoard();
						}
						else if (module == "FileSystem" && (isModuleToBeupdated[module] || forceUpdates))
						{
							UpdateFileSystem fileSystem = new UpdateFileSystem(m_ServerIP);
                            fileSystem.PropertyChanged += new PropertyChangedEventHandler(update_PropertyChanged);
							if (!fileSystem.sendFiles(m_FileControlList[module].getFileName))
							{
                                if (!(_ShutDown || System.Windows.Forms.MessageBox.Show(Properties.Resources.ProblemOccurredSkip,
                                                                      Properties.Resources.ProgramName,
                                                                      System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.No))
                                {
                                    m_EndMessage.Append(fileSystem.getEndMessage);
                                    NotifyPropertyChanged("getEndMessage");
                                    return;
                                }
							}


							m_EndMessage.Append(fileSystem.getEndMessage);
							m_EndMessage.Append(Environment.NewLine);
						}
						
                        else if (module.StartsWith("App."))
                        {
                            // Uppdate .NET apps
                            try
                            {
                                if (isModuleToBeupdated[module] || forceUpdates)
                                {
                                    string localModule = module.Substring("App.".Length);
                                    localModule = localModule.Substring(0, localModule.LastIndexOf('.'));

                                    UpdateApplication updateApp;
                                    // If no ApplicationData entry matches, installer and info are
                                    // passed on as null.
                                    PatchProductInfo info=null;
                                    String installer=null;
                                    foreach (SOMApplication app in ApplicationData)
                                    {
                                        if (app.ProductInfo.PatchName == localModule)
                                        {
                                            installer = Path.GetFileNameWithoutExtension(app.InstallerLocation);
                                            info = app.ProductInfo;
                                            break;
                                        }
                                    }
                                    updateApp = new UpdateApplication(module, installer, info);
                                    updateApp.PropertyChanged += new PropertyChangedEventHandler(update_PropertyChanged);

                                    
                                    if (!updateApp.doUpdate(m_FileControlList[module], ref remClient) && !_ShutDown)
                                    {
                                        if (
                                            System.Windows.Forms.MessageBox.Show(Properties.Resources.ProblemOccurredServerSkip,
                                                                           Properties.Resources.ProgramName,
                                                                           System.Windows.Forms.MessageBoxButtons.YesNo) ==
                                            System.Windows.Forms.DialogResult.No)
                                        {
                                            m_EndMessage.Append(updateApp.getEndMessage);
                                            NotifyPropertyChanged("getEndMessage");
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        ApplicationInstalled = true;
                                        RebootRequired = true;
                                    }
                                    m_EndMessage.Append(updateApp.getEndMessage);
                                    m_EndMessage.Append(Environment.NewLine);
                                }
                            }
                            catch (System.Net.Sockets.SocketException CommExe)
                            {
                                if (AskIfCancel(module, Properties.Resources.FailedCommErr + CommExe.Message))
                                    return;
                            }
                            catch (Exception ex)
                            {
                                if (AskIfCancel(module, Properties.Resources.FailedException + ex.Message))
                                    return;
                            }
                        }

                        else if (m_FileControlList.ContainsKey(module))
						{
                            // Legboard on a freshly read 2.0.3 and modules in moduleToIgnore are
                            // skipped with continue, even under forceUpdates. continue also skips
                            // ModuleDone, so progress is not advanced for them.
                            if ((isModuleToBeupdated.ContainsKey(module) && isModuleToBeupdated[module]) || forceUpdates)
							{
                                if (module == "Legboard" && getVersionFromModule(module)[2].StartsWith("2.0.3"))
                                    continue;

                                if (moduleToIgnore.Contains(module))
                                    continue;

								UpdateHex module_hex = new UpdateHex();
								module_hex.PropertyChanged+=new PropertyChangedEventHandler(update_PropertyChanged);

								if (!module_hex.doUpdate(module,m_FileControlList[module], ref remClient))
								{
                                    
                                    if (!(_ShutDown || System.Windows.Forms.MessageBox.Show(Properties.Resources.ProblemOccurredSkip,
                                                                          Properties.Resources.ProgramName,
                                                                          System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.No))
                                    {
                                        m_EndMessage.Append(module_hex.getEndMessage);
                                        NotifyPropertyChanged("getEndMessage");
                                        return;
                                    }
								}
								// The hex updater's exception text is kept for the log file
								// written at the end of the run.
								m_ExceptionMessages.Append(module_hex.getExceptionMessages);

								m_EndMessage.Append(module_hex.getEndMessage);
								m_EndMessage.Append(Environment.NewLine);
							}
						}
                        else
                        {
                            // A module without image data is reported as not available, unless
                            // getVersionText marked it ignored.
                            if (!moduleToIgnore.Contains(module))
                            {
                                m_EndMessage.Append(String.Format(Properties.Resources.NotAvailable0, module));
                                m_EndMessage.Append(Environment.NewLine);
                            }
                        }
                    // The shared end of every branch: a shutdown check, then one step of total
                    // progress. A caught exception jumps past this, so no step is added.
                    ModuleDone:
                        if (_ShutDown)
                        {
                            return;
                        }

						setTotalProgressValue = getTotalProgressValue+1;
						
					}
					catch (System.Net.Sockets.SocketException CommExe)
					{
                        if (AskIfCancel(module, Properties.Resources.FailedCommErr + CommExe.Message))
                            return;
					}
					catch (Exception ex)
					{
                        if (AskIfCancel(module, Properties.Resources.FailedException + ex.Message))
                            return;
					}
				} 
			}
		
			// Jump to server update here.
			if (!updateServerSoftwareFirst && ModuleList.Contains("SOM") && UpdateSOM())
			{
				return;
			}
					
			// The closing notification and the log file write happen only when the run reaches
			// this point, and every early return skips them.
			NotifyPropertyChanged("getEndMessage");
			saveExceptionsToFile();
			Thread.Sleep(1000); //this.Close() will abort threads without waiting for execution to reach EndThreadMethod
		}

        /// <summary>
        /// Runs on each discovery list update and looks for the saved manikin name. When it is
        /// found, it reconnects to the new address, releases the waiting thread and stops the
        /// listener. If the name never appears, the wait ends only by timeout.
        /// </summary>
        void getManikins_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            GetManikinIPs gmi = sender as GetManikinIPs;

            switch (args.PropertyName)
            {
                case "ManikinListUpdated":
                    // Get the ip adress if we know its name
                    foreach (String key in gmi.GetList.Keys)
                    {
                        if (key.Equals(m_rebootManikinName))
                        {
                            Connect(gmi.GetList[m_rebootManikinName],m_rebootManikinName);

                            m_rebootCompleted.Set();

                            gmi.EndListener();
                            return;
                        }
                    }

                    break;
            }
        }

        private bool UpdateDotNet()
        {
            // Returns true only when the user chose to stop. The installer comes from a fixed file
            // name in imagefiles. Nothing is sent if the manikin reports .NET installed, and
            // progress then does not move.
            m_DotNet4Updated = false;
            Filecontrol Dotnet = new Filecontrol();
            Dotnet.ReadFileInformation("dotNetFx40_Full_x86_x64.exe", "imagefiles");
            try
            {
                if(!remClient.isDotNet4Installed())
                {
                    UpdateDotNet updateDotNet = new UpdateDotNet();
                    updateDotNet.PropertyChanged += new PropertyChangedEventHandler(update_PropertyChanged);
                    if (!updateDotNet.doUpdate(Dotnet, ref remClient) && !_ShutDown)
                    {
                        if (System.Windows.Forms.MessageBox.Show(Properties.Resources.ProblemOccurredServerSkip,
                                                                 Properties.Resources.ProgramName,
                                                                 System.Windows.Forms.MessageBoxButtons.YesNo) ==
                            System.Windows.Forms.DialogResult.No)
                        {
                            m_EndMessage.Append(updateDotNet.getEndMessage);
                            NotifyPropertyChanged("getEndMessage");
                            return true;
                        }
                    }
                    else
                    {
                        // This branch also runs when doUpdate failed during a shutdown, so the
                        // flags are set in that case as well.
                        m_DotNet4Updated = true;
                        m_RebootRequired = true;
                    }

                    m_EndMessage.Append(updateDotNet.getEndMessage);
                    m_EndMessage.Append(Environment.NewLine);
                    setTotalProgressValue = getTotalProgressValue + 1;
                }
            }
            catch (System.Net.Sockets.SocketException CommExe)
            {
                if (AskIfCancel("DotNet4", Properties.Resources.FailedCommErr + CommExe.Message))
                    return true;
            }
            catch (Exception ex)
            {
                if (AskIfCancel("DotNet4", Properties.Resources.FailedException + ex.Message))
                    return true;
            }
            return false;

        }

        private bool UpdateSOM()
        {
            try
            {
                // Returns true only when the user chose to stop. m_SOMUpdateSuccess is set after a
                // successful doUpdate, and also on a failure during shutdown, since both take the
                // else branch.
                if (isModuleToBeupdated["SOM"] || forceUpdates)
                {
                    UpdateSOM updateSOM = new UpdateSOM();
                    updateSOM.PropertyChanged += new PropertyChangedEventHandler(update_PropertyChanged);
                    if (!updateSOM.doUpdate(m_FileControlList["SOM"], ref remClient) && !_ShutDown)
                    {
                        if (System.Windows.Forms.MessageBox.Show(Properties.Resources.ProblemOccurredServerSkip,
                                                                 Properties.Resources.ProgramName,
                                                                 System.Windows.Forms.MessageBoxButtons.YesNo) ==
                            System.Windows.Forms.DialogResult.No)
                        {
                            m_EndMessage.Append(updateSOM.getEndMessage);
                            NotifyPropertyChanged("getEndMessage");
                            return true;
                        }
                    }
                    else
                    {
                        m_SOMUpdateSuccess = true;
                    }

                    m_EndMessage.Append(updateSOM.getEndMessage);
                    m_EndMessage.Append(Environment.NewLine);
                    setTotalProgressValue = getTotalProgressValue + 1;
                }
            }
            catch (System.Net.Sockets.SocketException CommExe)
            {
                if (AskIfCancel("SOM", Properties.Resources.FailedCommErr + CommExe.Message))
                    return true;
            }
            catch (Exception ex)
            {
                if (AskIfCancel("SOM", Properties.Resources.FailedException + ex.Message))
                    return true;
            }
            return false;

        }
		private void saveExceptionsToFile()
		{
			// The log goes in the user's Personal folder, and FileMode.Create replaces its
			// contents on every call. ASCII encoding replaces non-ASCII characters with '?'.
			FileStream stream1 = new FileStream(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SapsManikinUpdateLastExceptions.log"),FileMode.Create);
			byte[] ExceptionBytes = System.Text.Encoding.ASCII.GetBytes(m_ExceptionMessages.ToString());
			stream1.Write(ExceptionBytes,0,ExceptionBytes.Length);
			stream1.Close();
		}

		

	#endregion
	#endregion

		public void Abort()
		{
            // The flag is set before the remote abort so the loops see it as soon as the current
            // operation returns.
            _ShutDown = true;
            remClient.abortAllOperations();
		}

        public void unregisterChannel()
        {
            remClient.unregisterChannel();
        }

        /// <summary>
        /// Read only by initializeModules, which must be called again after this changes.
        /// </summary>
        public bool UpdateThirdPartySoftware { get; set; }
        /// <summary> 
        /// Gets whether update of simulator software has been successfull
        /// </summary>
        public string getEndMessage
		{
			get
			{
				// Returns all text appended to the end message so far.
				return m_EndMessage.ToString();
			}
		}        

        /// <summary>
        /// Command a manikin to perform a reboot
        /// </summary>
        public void rebootSOM()
        {
                try
                {
                    // A failed reboot request is not rethrown. Its message is added to the log
                    // text and the log file is rewritten at once.
                    remClient.rebootSOM();
                }
                catch (Exception e)
                {
                    m_ExceptionMessages.Append(e.Message);
                    saveExceptionsToFile();
                }
        }

        public void setRebootCommitFlag()
        {
            remClient.setRebootCommitFlag();
        }

        public void EWFCommit()
        {
            remClient.EWFCommit();
        }

        public bool EWFActive()
        {
            return remClient.isEWFActive;
        }

        /// <summary>
        /// Cache of the last profile read or set. SetNetworkConfiguration stores the new profile
        /// before the remote call, so the cache holds it even when that call fails.
        /// </summary>
        String networkConfiguration = "";

        public String NetworkConfiguration
        {
            get { return networkConfiguration; }
        }
        public void GetNetworkConfiguration()
        {
            try
            {
                networkConfiguration = remClient.GetNetworkConfiguration();
                // The notification name is the method's name, not the property's.
                NotifyPropertyChanged("GetNetworkConfiguration");
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.UnableToConnectToManikin);
            }
        }

        public void GetNetworkConfigurationPreset(string preset, List<string> modifiedPresetList)
        {
            try
            {
                networkConfiguration = remClient.GetNetworkConfigurationPreset(preset, modifiedPresetList);
                NotifyPropertyChanged("GetNetworkConfigurationPreset");
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.UnableToConnectToManikin);
            }
        }

        public List<string> GetNetworkConfigurationPresets()
        {
            try
            {
                // A failure yields an empty list, with no message box, unlike the other network
                // calls.
                return remClient.GetNetworkConfigurationPresets();
            }
            catch (Exception)
            {
            }

            return new List<string>();
        }

        public void SetNetworkConfiguration(string profile)
        {
            try
            {
                networkConfiguration = profile;
                remClient.SetNetworkConfiguration(profile);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.UnableToConnectToManikin);
            }
        }

        public void SetNetworkConfigurationPreset(string preset, string profile, List<string> modifiedPresetList)
        {
            try
            {
                remClient.SetNetworkConfigurationPreset(preset, profile, modifiedPresetList);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.UnableToConnectToManikin);
            }
        }
        public void CommitAndReboot()
        {
            try
            {
                // Avoid updating FW here since patching may have been aborted (because manikin restarted in the middle)
                // and we do not want to disrupt commit-reboot to install fw again.
                bool tmp = UpdateFirmwareFromRealVersions;
                UpdateFirmwareFromRealVersions = false;
                // Each module is queried once before the commit. Results are discarded and
                // per-module failures ignored. If anything outside the inner try throws first, the
                // saved flag is not restored.
                foreach (string module in ModuleList)
                {
                    try
                    {
                        getVersionFromModule(module);
                    }
                    catch (Exception)
                    {
                    }
                }
                UpdateFirmwareFromRealVersions = tmp;
                remClient.CommitAndReboot();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public void CommitDisableEWFAndReboot()
        {
            try
            {
                // Shows the wait dialog, sends the EWF command and reboot, then waits for
                // rediscovery. Exceptions are only written to the console. The other two EWF
                // reboot helpers below follow the same pattern.
                PreWaitForRebootMessage();
                remClient.commitanddisableEWF();
                remClient.rebootSOM();
                WaitForRebootMessage();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public void DisableEWFAndReboot()
        {
            try
            {
                PreWaitForRebootMessage();
                remClient.disableEWF();
                remClient.rebootSOM();
                WaitForRebootMessage();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public void EnableEWFAndReboot()
        {
            try
            {
                PreWaitForRebootMessage();
                remClient.enableEWF();
                remClient.rebootSOM();
                WaitForRebootMessage();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Set by Connect and used both to find the manikin again after a reboot and as the host
        /// for the WMI query.
        /// </summary>
        private String m_rebootManikinName;
        /// <summary>
        /// A new event is created for each wait. getManikins_PropertyChanged sets it once the
        /// manikin is found again.
        /// </summary>
        AutoResetEvent m_rebootCompleted;

        public System.Windows.Forms.Form callingForm;
        public void PreWaitForRebootMessage()
        {
            // Invoke runs the dialog creation on the form's UI thread. Without a form, no dialog
            // is shown.
            if (callingForm != null)
                callingForm.Invoke(new Action(DoShowWaitForReboot));
        }

        public bool WaitForRebootMessage()
        {
            // Uses a default start delay of 90000 for the discovery listener.
            return WaitForRebootMessage(90000);
        }

        public bool WaitForRebootMessage(int startDelay)
        {
            bool completed = false;
            // The current channel is unregistered before discovery. The handler's Connect call
            // then builds a new client for the rebooted manikin.
            unregisterChannel();
            // Check if socket has been updated
            GetManikinIPs getManikins = new GetManikinIPs(startDelay);
            m_rebootCompleted = new AutoResetEvent(false);
            
            getManikins.PropertyChanged += new PropertyChangedEventHandler(getManikins_PropertyChanged);

            try
            {
                // Waits up to 600000 ms (10 minutes) for the handler. The dialog close is
                // requested whether the wait timed out or not. The result is false on timeout or
                // on any exception.
                completed = m_rebootCompleted.WaitOne(600000);
                Program.pleaseWait.InvokeClose();
                

            }
            catch
            {
            }
            return completed;
        }

        protected void DoShowWaitForReboot()
        {
            // Stored in the static Program.pleaseWait so WaitForRebootMessage can close it later
            // from the worker thread through InvokeClose.
            Program.pleaseWait = new PleaseWait(Properties.Resources.PleaseWaitForReboot);
            Program.pleaseWait.ShowWindow();
        }

        public uint[] GetLegalChannels(uint currentChannel)
        {
            try
            {
                return remClient.GetLegalChannels(currentChannel);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.UnableToConnectToManikin);
                // On failure, the caller still gets the current channel as the only legal value.
                return new uint[] { currentChannel };
            }
        }


        public string GetSOMImageVersion()
        {
            // A null reply becomes the unreadable text. An exception is not caught here.
            string SOMImageVersion = remClient.GetSOMImageVersion();
            if (SOMImageVersion != null)
            {
                return SOMImageVersion;
            }
            else
            {
                return Properties.Resources.UnableRead;
            }
        }

		void update_PropertyChanged(object sender, PropertyChangedEventArgs args)
		{
            // Relays only senders whose direct base class is UpdateModuleBaseClass, compared by
            // full type name. Senders derived further down, or unrelated ones, are ignored.
            // Progress values are cast to int before the setters re-raise them under this object's
            // getter names.
            if ("ManikinUpdateClient.UpdateModuleBaseClass" == sender.GetType().BaseType.FullName)
            {
                UpdateModuleBaseClass uptemp = (UpdateModuleBaseClass)sender;
                switch (args.PropertyName)
                {
                    case "getProgressText":
                        setProgressText = uptemp.getProgressText;
                        break;
                    case "getTotalProgressValue":
                        setTotalProgressValue = (int)uptemp.getTotalProgressValue;
                        break;
                    case "getTotalProgressMax":
                        setTotalProgressMax = (int)uptemp.getTotalProgressMax;
                        break;
                    case "getModuleProgressValue":
                        setModuleProgressValue = (int)uptemp.getModuleProgressValue;
                        break;
                    case "getModuleProgressMax":
                        setModuleProgressMax = (int)uptemp.getModuleProgressMax;
                        break;

                    case "getEndMessage":
                        // The updater's message is appended here as it happens, separately from
                        // the text RunUpdate appends after each doUpdate.
                        m_EndMessage.Append(uptemp.getEndMessage);
                        break;

                }
            }
		}

        /// <summary>
        /// Run old simulation software
        /// </summary>
        /// <param name="runOld"></param>
        public void RunOldInstallation(bool runOld)
        {
            remClient.RunOldInstallation(runOld);
        }

        /// <summary>
        /// Check if manikin is running old installation
        /// </summary>
        /// <returns></returns>
        public bool IsRunningOldInstallation()
        {
            return remClient.IsRunningOldInstallation();
        }

        /// <summary>
        /// Return version of installed old simulator
        /// </summary>
        /// <returns></returns>
        public string GetOldInstallationVersion()
        {
            return remClient.GetOldInstallationVersion();
        }

        /// <summary>
        /// Return version of installed simulator software
        /// </summary>
        /// <returns></returns>
        public string GetSimSWInstallationVersion()
        {
            return remClient.GetSimSWInstallationVersion();
        }

        /// <summary>
        /// Uninstall the OSS
        /// </summary>
        /// <returns></returns>
        public bool UninstallLegacyVersion()
        {
            return remClient.UninstallLegacyVersion();
        }
        /// <summary>
        /// Checks if .net 4 is installed on manikin
        /// </summary>
        /// <returns></returns>
        public bool IsDotNet4Installed()
        {
            // Three checks run in turn: the remote command, a WMI query on the manikin host that
            // requires both products, and a remote script. A completed WMI query is final even
            // when it returns false. Only an exception moves on to the next check, and the result
            // is false if all of them fail.
            string systemPath = m_rebootManikinName;

            try
            {
                return remClient.isDotNet4Installed();
            }
            catch
            {
                // catch all.  isDotNet4Installed will throw if manikin do not have this command.
            }

            try
            {
                bool setup2Installed = false;
                bool clientInstalled = false;

                // Queries root\cimv2 on the host named after the manikin, with Win32_Product
                // filtered to the two product captions checked below.
                ManagementObjectSearcher productMangementSearcher =
                    new ManagementObjectSearcher(
                        String.Format(@"\\{0}\root\cimv2", systemPath), "SELECT * FROM Win32_Product WHERE Caption = 'Microsoft .NET Framework 4 Client Profile' OR Caption = 'Microsoft .NET Framework 4 Extended'");

                foreach (ManagementObject prod in productMangementSearcher.Get())
                {
                    if (prod.Properties["Name"].Value.ToString() == "Microsoft .NET Framework 4 Client Profile")
                        clientInstalled = true;
                    if (prod.Properties["Name"].Value.ToString() == "Microsoft .NET Framework 4 Extended")
                        setup2Installed = true;
                }

                return (clientInstalled && setup2Installed);
            }
            catch (Exception e)
            {
                Console.WriteLine(String.Format("{0}: Failed ({1})", systemPath, e.Message));
            }

            try
            {
                string output;
                string error;
                // The script runs with a 1000 timeout. Output containing "0x1" counts as
                // installed, and any other output or a failed run gives false.
                if (remClient.RunScript("g6EtOirR321ev4Wwns429wV+vsL7aQfRA+lCt5F1ECQPTlAmSOip2PvpQovxGawTC1cXRqVTbiqgaEjXYlXraBxhbw5KncGOicv0LHFAScxKE1ncxqgs7Zww5YfMIHP97pQMCrgJLE1S9lBixNA8ppWB6Ps6qWptAuS2t9LyGM94eG09bH06XOdqkmKW98/nyyjJ2hs1LVKqmudEAsTgbw==", 1000, out output, out error))
                {
                    if(output.Contains("0x1"))
                        return true;
                }
            }
            catch
            {}

            return false;
        }

        public List<PatchProductInfo> GetInstalledProducts()
        {
            // A failed remote call returns the empty list created here.
            List<PatchProductInfo> res = new List<PatchProductInfo>();
            try
            {
                res = remClient.GetInstalledProducts();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return res;
        }

        public void EvaluateProductInfo(string filename, PatchProductInfo info, out string installedVersion, out bool installationAllowed)
        {
            // The outputs are preset so the caller gets defined values when the remote call fails.
            installedVersion = "";
            installationAllowed = false;
            try
            {
                remClient.EvaluateProductInfo(filename, info, out installedVersion, out installationAllowed);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// When true, getVersionFromModule skips the quick queries and always uses the full version
        /// read. CommitAndReboot sets it false temporarily.
        /// </summary>
        public bool UpdateFirmwareFromRealVersions { get; set; }
    }
}

/*
 * Drives one manikin update session through a single SAPSUpdate object. The constructor connects
 * to the manikin and subscribes to its PropertyChanged event. OnLoad builds the application list
 * and starts a background thread that queries versions, and the update button starts another
 * background thread that runs the update. Worker threads report back only through property-change
 * notifications, which update_PropertyChanged dispatches by name to setter helpers that marshal
 * onto the UI thread and do nothing once m_closingForm is set. "endVersionQuery" enables updating
 * after a power check, and "getEndMessage" builds the final report, may commit and reboot, then
 * closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using ManikinUpdateClient.Properties;
using UnifiedTools_CS;

namespace ManikinUpdateClient
{
    public partial class StatusForm : Form
    {
        /// <summary>
        /// Static and volatile so worker threads see the change without locking; once true, every
        /// UI setter below returns early so no Invoke targets a form that is being torn down.
        /// CloseForm and StatusForm_Closing set it, and nothing in this class sets it back to
        /// false.
        /// </summary>
        private static volatile bool m_closingForm;
        /// <summary>
        /// These delegate types let each setter re-enter itself on the UI thread through Invoke
        /// with the same argument.
        /// </summary>
        private delegate void ProgressBarCB(int i);
        private delegate void TextParameterCallback(String text);
        private delegate void addVersionRowCB(String[] row);
        private delegate void boolParamterCB(bool hide);
        private delegate void setSOMImageVersionCB(String version);
        private delegate void voidParameterCB();
        /// <summary>
        /// Holds the current worker, either the version query or the update run; InitializeModules
        /// waits for it to finish before starting another one.
        /// </summary>
        private Thread thread;
        private GetManikinIPs getManikins;
        private String m_ManikinName;
        /// <summary>
        /// The one session object: connection, version data, progress values and update control all
        /// go through it.
        /// </summary>
        private SAPSUpdate updateSAPS;
        /// <summary>
        /// Comes from the constructor and gates whether the legacy controls can ever become
        /// visible.
        /// </summary>
        private bool allowRunningLegacy;
        /// <summary>
        /// Written by CheckForLegacyVersion on a thread-pool thread and read by UpdateLegacyVersion
        /// on the UI thread.
        /// </summary>
        private bool isRunningOldInstallation;
        private string legacyVersion = "";

        void HideForm(bool hide)
        {
            // Invoke is synchronous, so a worker calling this waits until the form is actually
            // hidden or shown.
            if (InvokeRequired)
            {
                boolParamterCB d = new boolParamterCB(HideForm);
                Invoke(d, new object[] { hide });
            }
            else
            {
                if (hide)
                    Hide();
                else
                    Show();
            }
        }

        void CloseForm()
        {
            if (InvokeRequired)
            {
                voidParameterCB d = CloseForm;
                Invoke(d, new object[] { });
            }
            else
            {
                // Set before Close so that notifications arriving during teardown are ignored by
                // the setters; StatusForm_Closing sets it again and aborts the session.
                m_closingForm = true;

                Close();
            }
        }

        /// <summary>
        /// Called only from the "endVersionQuery" branch, so the update cannot start before
        /// versions and the power state are known.
        /// </summary>
        void EnableUpdateBtn()
        {
            if (UpdateBtn.InvokeRequired)
            {
                voidParameterCB d = EnableUpdateBtn;
                Invoke(d, new object[] { });
            }
            else
            {
                // The force checkbox is enabled together with the update button because forcing
                // only matters for an update that can start.
                UpdateBtn.Enabled = true;
                forceCheckBox.Enabled = true;
            }
        }

        private void ShowpleaseWaitForm(String message)
        {
            if (Program.pleaseWait.InvokeRequired)
            {
                TextParameterCallback d = new TextParameterCallback(ShowpleaseWaitForm);
                Invoke(d, new object[] { message });
            }
            else
            {
                // A closed modeless form is disposed, so a new wait form is built whenever the
                // previous one was closed by ClosepleaseWaitForm.
                if (Program.pleaseWait == null || Program.pleaseWait.IsDisposed)
                    Program.pleaseWait = new PleaseWait(message);

                Program.pleaseWait.Show();
                // Pumps messages so the wait form paints at once, before the caller goes on to
                // block or start work.
                Application.DoEvents();
            }
        }

        private void ClosepleaseWaitForm()
        {
            if (Program.pleaseWait.InvokeRequired)
            {
                voidParameterCB d = ClosepleaseWaitForm;
                Invoke(d, new object[] { });
            }
            else
            {
                // Called when the version query ends, before the final report and when the manikin
                // is found again in the list.
                Program.pleaseWait.Close();
            }
        }

        // This adds an entry at the end of the versions grid
        private void addVersionRow(String[] row)
        {
            if (m_closingForm)
                return;

            // The array is added as one row, so its order must match the grid columns Component,
            // CurrVersion, UpdVersion and UpdateColumn.
            if (VersionGrid.InvokeRequired)
            {
                addVersionRowCB d = addVersionRow;
                Invoke(d, new object[] { row });
            }
            else
            {
                VersionGrid.Rows.Add(row);
            }
        }

        // This clears all the entries in the versions grid
        private void clearVersionRows()
        {
            if (m_closingForm)
                return;

            if (VersionGrid.InvokeRequired)
            {
                Action d = clearVersionRows;
                Invoke(d);
            }
            else
            {
                // Lets the worker rebuild the grid from scratch, for example when versions are
                // read again.
                VersionGrid.Rows.Clear();
            }
        }

        private void setProgressLabel(String text)
        {
            // The same guard-then-marshal pattern is used by every progress setter below; Invoke
            // blocks the worker until the control is updated.
            if (m_closingForm)
                return;

            if (ModuleProgressLabel.InvokeRequired)
            {
                TextParameterCallback d = new TextParameterCallback(setProgressLabel);
                Invoke(d, new object[] { text });
            }
            else
            {
                ModuleProgressLabel.Text = text;
            }
        }

        private void setProgressTotalValue(int val)
        {
            if (m_closingForm)
                return;

            if (TotalProgress.InvokeRequired)
            {
                ProgressBarCB d = new ProgressBarCB(setProgressTotalValue);
                Invoke(d, new object[] { val });
            }
            else
            {
                // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
                // so the matching maximum notification must arrive before a larger value.
                TotalProgress.Value = val;
            }
        }

        private void setProgressTotalMax(int maximum)
        {
            if (m_closingForm)
                return;

            if (TotalProgress.InvokeRequired)
            {
                ProgressBarCB d = new ProgressBarCB(setProgressTotalMax);
                Invoke(d, new object[] { maximum });
            }
            else
            {
                // Lowering the maximum below the current value makes the progress bar clamp that
                // value down to the new maximum.
                TotalProgress.Maximum = maximum;
            }
        }

        private void setProgressTransferValue(int val)
        {
            if (m_closingForm)
                return;

            if (ProgressTransfer.InvokeRequired)
            {
                ProgressBarCB d = new ProgressBarCB(setProgressTransferValue);
                Invoke(d, new object[] { val });
            }
            else
            {
                // The same range rule holds here: the "getModuleProgressMax" notification has to
                // come first when a module's size grows.
                ProgressTransfer.Value = val;
            }
        }
        private void setProgressTransferMax(int maximum)
        {
            if (m_closingForm)
                return;

            if (ProgressTransfer.InvokeRequired)
            {
                ProgressBarCB d = new ProgressBarCB(setProgressTransferMax);
                Invoke(d, new object[] { maximum });
            }
            else
            {
                ProgressTransfer.Maximum = maximum;
            }
        }

        /// <summary>
        /// The order matters: controls must exist before labels are filled, and the session is
        /// created with this form before connecting. PropertyChanged is subscribed only after
        /// Connect, so notifications raised during Connect do not reach this form.
        /// </summary>
        public StatusForm(String manikinName, IPAddress manikinIP, bool allowforce, bool allowLegacy)
        {
            InitializeComponent();
            allowRunningLegacy = allowLegacy;
            updateSAPS = new SAPSUpdate(this);
            DoubleBuffered = true;

            // Add version info to main form
            versionLabel.Text += " " + GetVersionAndBuildInfoFromFile();
            manikinLabel.Text = manikinName;
            // Kept so the "ManikinListUpdated" branch can find the same manikin by name in a new
            // list.
            m_ManikinName = manikinName;

            //Connect to Manikin
            updateSAPS.Connect(manikinIP, manikinName);
            updateSAPS.PropertyChanged += update_PropertyChanged;
            // KeyPreview routes keys to the form first, so F1 opens help whichever control has
            // focus.
            KeyPreview = true;

            // Legacy controls stay hidden until CheckForLegacyVersion reports a version.
            HideLegacyInfo();

            forceCheckBox.Visible = allowforce;
        }

        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises Load first, so StatusForm_Load queues the legacy check before the
            // version query is prepared.
            base.OnLoad(e);
            InitializeModules();
        }

        /// <summary>
        /// Joins the previous thread so a rescan never overlaps a running version query. While
        /// waiting, the UI thread keeps processing messages so that thread can marshal its updates.
        /// </summary>
        private void InitializeModules(bool forceFirmware = false)
        {
            if (thread != null)
            {
                // A plain Join would deadlock, because the worker marshals its updates with Invoke
                // and needs this thread to pump messages; polling every 50 ms with DoEvents keeps
                // those calls flowing.
                while (!thread.Join(50))
                    Application.DoEvents();
            }
            thread = null;
            // A fresh list each time, so a rescan never keeps entries from an earlier scan.
            updateSAPS.ApplicationData = new List<SOMApplication>();
            // Keyed by PatchName, holding the currently chosen candidate for each patch.
            var map = new Dictionary<string, SOMApplication>();
            var hasThirdPartyProduct = false;

            try
            {
                // Installed products only seed the map and are never added to ApplicationData.
                // VersionOnSOM keeps the installed version while ProductInfo.Version is cleared,
                // so any XML file for the same patch replaces the seed: installed X 2.0 leaves X
                // with a null version, and an X 1.5 file then takes its place.
                foreach (var productInfo in updateSAPS.GetInstalledProducts())
                {
                    var app = new SOMApplication(null, productInfo);
                    app.VersionOnSOM = productInfo.Version;
                    productInfo.Version = null;
                    app.AllowedToInstall = false;
                    map[productInfo.PatchName] = app;
                }

                // Created when missing so that GetFiles does not throw on a first run.
                var directory = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Zalrevel Medical", "ApplicationUpdates");
                if (!System.IO.Directory.Exists(directory))
                    System.IO.Directory.CreateDirectory(directory);
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(PatchProductInfo));
                var xmlFilesInDirectory = System.IO.Directory.GetFiles(directory, @"*.xml");
                foreach (var xmlFileInDirectory in xmlFilesInDirectory)
                {
                    try
                    {
                        var xmlContent = System.IO.File.ReadAllText(xmlFileInDirectory);
                        // A malformed file makes Deserialize throw, which the per-file catch
                        // reports before moving on.
                        var fileInfo = (PatchProductInfo) serializer.Deserialize(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(xmlContent)));
                        if (map.ContainsKey(fileInfo.PatchName))
                        {
                            var prevApp = map[fileInfo.PatchName];
                            // Duplicates keep the higher version: with a.xml at 1.2 and b.xml at
                            // 1.3 the 1.2 entry is removed and 1.3 added, while a later 1.1 file
                            // hits continue. Equal versions keep the first one read. A version
                            // string that Version cannot parse throws into the per-file catch.
                            if (string.IsNullOrEmpty(prevApp.ProductInfo.Version) || new Version(prevApp.ProductInfo.Version) < new Version(fileInfo.Version))
                                updateSAPS.ApplicationData.Remove(map[fileInfo.PatchName]);
                            else
                                continue;
                        }
                        var application = new SOMApplication(xmlFileInDirectory, fileInfo);
                        updateSAPS.ApplicationData.Add(application);
                        map[fileInfo.PatchName] = application;

                        var isThirdPart = false;
                        var versionOnSom = "";
                        // Reports the version found on the manikin and whether the product counts
                        // as third-party.
                        updateSAPS.EvaluateProductInfo(System.IO.Path.GetFileName(xmlFileInDirectory), fileInfo, out versionOnSom, out isThirdPart);

                        application.VersionOnSOM = versionOnSom;
                        try
                        {
                            // Only third-party products may install, and only when a version is
                            // missing or the file is newer: file 2.1 against 2.0 gives true, file
                            // 2.0 against 2.0 gives false.
                            application.AllowedToInstall = isThirdPart && 
                                (string.IsNullOrEmpty(versionOnSom) || string.IsNullOrEmpty(fileInfo.Version) || new Version(fileInfo.Version) > new Version(versionOnSom));
                        }
                        catch (Exception ex)
                        {
                            // An unparsable version blocks installing that application but does
                            // not stop the scan.
                            application.AllowedToInstall = false;
                            Log.Error(ex.ToString(), ex);
                        }
                        // One third-party product anywhere is enough to turn third-party updating
                        // on below.
                        hasThirdPartyProduct |= isThirdPart;
                    }
                    catch (Exception e)
                    {
                        // Failures are shown per file and the loop continues with the next XML
                        // file.
                        System.Windows.Forms.MessageBox.Show(e.ToString());
                    }
                }
            }
            catch(Exception e)
            {
                // Failures outside the per-file loop, such as reading installed products, are
                // logged and the method still starts the version query with whatever was gathered.
                Log.Error(e.ToString());
                //ignore fatal exception.
            }

            updateSAPS.UpdateThirdPartySoftware = hasThirdPartyProduct;
            // True only when the rescan button calls this method.
            updateSAPS.UpdateFirmwareFromRealVersions = forceFirmware;
            

            // Prepares the module list that getVersionText then walks on the worker thread.
            updateSAPS.initializeModules();
            
            // Show wait form when retrieving versions
            ShowpleaseWaitForm(null);
            // The query reports through PropertyChanged and finishes with "endVersionQuery", which
            // closes the wait form shown just above.
            thread = new Thread(updateSAPS.getVersionText);
            thread.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread; the object parameter is required by the WaitCallback
        /// signature and is not used.
        /// </summary>
        void CheckForLegacyVersion(object o)
        {
            legacyVersion = "0.0.0.0";
            try
            {
                // Controls are touched only through Invoke because this runs off the UI thread.
                Invoke(new System.Action(HideLegacyInfo));
                isRunningOldInstallation = updateSAPS.IsRunningOldInstallation();
                legacyVersion = updateSAPS.GetOldInstallationVersion();
                Invoke(new System.Action(UpdateLegacyVersion));
            }
            catch (Exception ex)
            {
                // If a query throws, UpdateLegacyVersion is not invoked and the legacy controls
                // stay hidden.
                Console.WriteLine(ex.ToString());
            }
        }

        void HideLegacyInfo()
        {
            legacyVersionLabel.Visible = false;
            legacyTitleLabel.Visible = false;
            startLegacyVersionButton.Visible = false;
            startSimSWVersion.Visible = false;
            uninstallLegacyButton.Visible = false;
        }
        void UpdateLegacyVersion()
        {
            legacyVersionLabel.Text = legacyVersion;
            // The uninstall button shows whenever a legacy version is found; of the two start
            // buttons, only the one that switches away from whatever is currently running is
            // shown.
            if (legacyVersionLabel.Text != "0.0.0.0" && allowRunningLegacy)
            {
                legacyVersionLabel.Visible = true;
                legacyTitleLabel.Visible = true;
                startLegacyVersionButton.Visible = true;
                startSimSWVersion.Visible = true;
                uninstallLegacyButton.Visible = true;
                if (isRunningOldInstallation)
                {
                    startLegacyVersionButton.Visible = false;
                }
                else
                {
                    startSimSWVersion.Visible = false;
                }
            }
        }

        void ShowHelp()
        {
            // Shared by the help icon click and the F1 key.
            Help.ShowHelp("manikinUpdateHelp", "StatusForm");
        }

        private void helpPictureBox_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                ShowHelp();

            base.OnKeyDown(e);
        }

        private void setManikinPower(String power)
        {
            if (m_closingForm)
                return;
            
            // Same guard-then-marshal pattern as the progress setters.
            if (manikinPowerLabel.InvokeRequired)
            {
                TextParameterCallback d = new TextParameterCallback(setManikinPower);
                Invoke(d, new object[] { power });
            }
            else
            {
                manikinPowerLabel.Text = power;
            }
        }

        private void handleBatteriesStats(UpdateService.T_BATTERIES_STAT stats)
        {
            // A power value outside these three cases leaves the label unchanged.
            switch (stats.ManikinPower)
            {
                case UpdateService.T_BATTERIES_STAT.ManikinPowerEnum.AC:
                    {
                        setManikinPower(Resources.STATUS_ACPower);
                        break;
                    }
                case UpdateService.T_BATTERIES_STAT.ManikinPowerEnum.Batteries:
                    {
                        setManikinPower(Resources.STATUS_Batteries);
                        break;
                    }
                case UpdateService.T_BATTERIES_STAT.ManikinPowerEnum.Unknown:
                    {
                        setManikinPower(Resources.STATUS_Unknown);
                        break;
                    }
            }

        }

        private static string GetAppSetting(string name, string defaultValue)
        {
            var value = System.Configuration.ConfigurationManager.AppSettings.Get(name);
            // A missing or empty key yields the default: with no SkipManikinPowerCheck entry this
            // returns "false".
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        private void update_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Runs on whichever thread raised the notification, which is why each branch goes
            // through the marshalling helpers.
            switch (args.PropertyName)
            {
                case "getProgressText":
                    {
                        setProgressLabel(updateSAPS.getProgressText);
                        break;
                    }
                case "getTotalProgressValue":
                    {
                        setProgressTotalValue(updateSAPS.getTotalProgressValue);
                        break;
                    }
                case "getTotalProgressMax":
                    {
                        setProgressTotalMax(updateSAPS.getTotalProgressMax);
                        break;
                    }
                case "getModuleProgressValue":
                    {
                        setProgressTransferValue(updateSAPS.getModuleProgressValue);
                        break;
                    }
                case "getModuleProgressMax":
                    {
                        setProgressTransferMax(updateSAPS.getModuleProgressMax);
                        break;
                    }
                case "getEndMessage":
                    {
                        // The form is hidden while the manikin commits and reboots, and the wait
                        // form shows the reprogramming text instead.
                        HideForm(true);

                        // Show please wait form while rebooting
                        ShowpleaseWaitForm(Resources.ManikinReprogramming);

                        var som = "SOM";
                        var fileWithoutPath = new SortedList<string, Filecontrol>();
                        fileWithoutPath.Add(som, new Filecontrol());
                        // Reads the image file information whose version is the expected SOM
                        // version for the comparison below.
                        fileWithoutPath[som].ReadFileInformation("SAP0600", "imagefiles");

                        var tConclusion = new System.Text.StringBuilder();
                        var moduleBase = new UpdateModuleBaseClass();
                        
                        // A report is only built when a reboot is required or updates were forced,
                        // and only if the SOM update succeeded or an application was installed.
                        if (updateSAPS.RebootRequired || updateSAPS.forceUpdates)
                        {
                            if (updateSAPS.getSOMUpdateSuccess || updateSAPS.ApplicationInstalled)
                            {
                                updateSAPS.CommitAndReboot();

                                // A missing reboot message is only logged; the version check below
                                // still runs.
                                if (!updateSAPS.WaitForRebootMessage(20000))
                                    Log.Warning("Did not find the Manikin after reboot");

                                Thread.Sleep(5000); //wait for the application to start...
                                // Index 2 of the returned array is the version string compared
                                // with the expected one.
                                string[] versionReadFromSam = updateSAPS.getVersionFromModule(som);
                                Log.Info("SOM getVersion returned: {0}", versionReadFromSam[2]);
                                if (updateSAPS.getSOMUpdateSuccess)
                                {
                                    // check that the installed version matches the expected one
                                    if (CompareVersionString.isVersionGreater(fileWithoutPath[som].getVersion, versionReadFromSam[2])
                                        || CompareVersionString.isVersionGreater(versionReadFromSam[2], fileWithoutPath[som].getVersion)) 
                                    {
                                        // The versions count as equal only when neither is
                                        // greater, so a mismatch in either direction reports the
                                        // unexpected version for the SOM.
                                        var tMessage = moduleBase.generateEndMessage(som, Resources.NotTheExpectedVersion);
                                        tConclusion.Append(tMessage);
                                    }
                                    else
                                    {
                                        tConclusion.Append(updateSAPS.getEndMessage);
                                    }
                                }
                                else
                                {
                                    tConclusion.Append(updateSAPS.getEndMessage);
                                }
                            }
                        }
                        // The channel is unregistered before the report is shown, so nothing more
                        // is read from the manikin after this point.
                        updateSAPS.unregisterChannel();
                        if (tConclusion.Length == 0)  // nothing to report
                        {
                            // Covers the cases where no reboot or force applied, or nothing was
                            // installed: the end message, if any, is followed by the no-updates
                            // text.
                            if (updateSAPS != null && updateSAPS.getEndMessage != null)
                                tConclusion.Append(updateSAPS.getEndMessage + Environment.NewLine);
                            tConclusion.Append(Resources.NoUpdatesInstalled);     
                        }

                        ClosepleaseWaitForm();                        
                        // The extra report message is added only after a successful SOM update.
                        if (updateSAPS.getSOMUpdateSuccess)
                        {
                            tConclusion.Append("\n");
                            tConclusion.Append(Resources.UpdateReportMessage);
                        }
                        MessageBox.Show(tConclusion.ToString(), Resources.UpdateReport);
                        // Closes only after the user dismisses the report.
                        CloseForm();
                        break;
                    }
                case "newBatteriesStats":
                    {
                        handleBatteriesStats(updateSAPS.BatteriesStats);
                        break;
                    }
                case "newVersionRow":
                    {
                        addVersionRow(updateSAPS.getVersionRow);
                        break;
                    }
                case "clearVersionRows":
                    {
                        clearVersionRows();
                        break;
                    }
                case "newSOMImageVersion":
                    {
                        setSOMImageVersion(updateSAPS.getSOMImageVersion);
                        break;
                    }
                case "endVersionQuery":
                    {
                        ClosepleaseWaitForm();

                        // Only the exact string "false" runs the check; any other value, "False"
                        // included, skips it with a warning.
                        if (GetAppSetting("SkipManikinPowerCheck", "false") == "false")
                        {
                            if (updateSAPS.BatteriesStats.ManikinPower
                                == UpdateService.T_BATTERIES_STAT.ManikinPowerEnum.Batteries)
                            {
                                // On battery power the update button stays disabled, so no update
                                // can start.
                                MessageBox.Show(Resources.WarningManikinIsBatteryPowered);
                            }
                            else if (updateSAPS.BatteriesStats.ManikinPower
                                     == UpdateService.T_BATTERIES_STAT.ManikinPowerEnum.Unknown)
                            {
                                // Unknown power still enables updating, after a warning.
                                MessageBox.Show(Resources.WarningMakeSureManikinHasExternalPower);
                                EnableUpdateBtn();
                            }
                            else
                            {
                                EnableUpdateBtn();
                            }
                        }
                        else
                        {
                            MessageBox.Show(Resources.WarningPowerCheckSkipped);
                            EnableUpdateBtn();
                        }
                        break;
                    }
                case "ManikinListUpdated":
                    {
                        // Reconnects only to the first entry whose name matches, restores the
                        // form, starts the update on a new thread and stops listening.
                        foreach (var key in getManikins.GetList.Keys)
                        {
                            if (key.Equals(m_ManikinName))
                            {
                                updateSAPS.Connect(getManikins.GetList[m_ManikinName], m_ManikinName);

                                HideForm(false);

                                ClosepleaseWaitForm();

                                thread = new Thread(updateSAPS.RunUpdate);
                                thread.Start();
                                getManikins.EndListener();
                                break;
                            }
                        }
                        break;
                    }
                default:
                {
                        // Thrown on the raising thread; every notification name SAPSUpdate raises
                        // needs a case here.
                        throw new Exception("Not implemented action for this property change...");
                }
            }

        }

        // Start Update
        private void UpdateBtn_Click(object sender, EventArgs e)
        {
            // Swaps the version view for the progress view; Cancel is moved to a fixed position
            // because the update button beside it is hidden.
            startLegacyVersionButton.Visible = false;
            startSimSWVersion.Visible = false;
            legacyTitleLabel.Visible = false;
            legacyVersionLabel.Visible = false;
            uninstallLegacyButton.Visible = false;
            VersionGrid.Visible = false;
            forceCheckBox.Visible = false;
            somImageVersionLabel.Visible = false;
            somImageVersionText.Visible = false;
            GridTitle.Visible = false;
            ProgressTransfer.Visible = true;
            TotalProgress.Visible = true;
            TotalProgressLabel.Visible = true;
            ModuleProgressLabel.Visible = true;
            UpdateBtn.Hide();
            rescanButton.Hide();
            forceCheckBox.Enabled = false;
            Cancel.Left = 420;
            Cancel.Top = 405;
            if (forceCheckBox.Checked)
                updateSAPS.RebootRequired = true;

            try
            {
                // The try only covers creating and starting the thread; exceptions inside
                // RunUpdate are not caught here.
                thread = new Thread(updateSAPS.RunUpdate);
                thread.Start();
            }

            #region Catch exceptions in update communication
            catch (System.Net.Sockets.SocketException)
            {
                MessageBox.Show(Resources.ConnectionLost);
                CloseForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.UnknownProblem + Environment.NewLine + ex.Message);
                CloseForm();
            }
            #endregion
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            // Asks for confirmation only once the update has started; before that Cancel closes at
            // once.
            if (updateSAPS.UpdateStarted)
            {
                if (MessageBox.Show(Resources.AbortNotRecommended,
                    Resources.ProgramName, MessageBoxButtons.YesNo)
                    == DialogResult.Yes)
                {
                    CloseForm();
                }
            }
            else
            {
                CloseForm();
            }
        }

        private void StatusForm_Closing(object sender, EventArgs e)
        {
            try
            {
                // Also runs for the Close() in CloseForm, so every way of closing aborts the
                // session.
                m_closingForm = true;
                updateSAPS.Abort();
            }
            catch (Exception)
            {
                //ignore all errors since the form is closing.
            }
        }

        private void forceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the checkbox into the session; UpdateBtn_Click reads the checkbox again to
            // set RebootRequired.
            updateSAPS.forceUpdates = forceCheckBox.Checked;
        }


        /// <summary>
        /// Get information about the version and build id from the ver.txt file that was packed by SVN in the MUC installer.
        /// </summary>
        /// <returns> The build number and maybe version as well (1.0.1600) otherwise empty -> "N/A".</returns>
        private String GetVersionAndBuildInfoFromFile()
        {

            String fileName = System.IO.Path.Combine(Application.StartupPath, "ver.txt");
            if (System.IO.File.Exists(fileName))
            {

                try
                {

                    using (System.IO.StreamReader reader = new System.IO.StreamReader(fileName))
                    {
                        // Only the first line is read; an empty file gives null, Split then throws
                        // and the catch returns "N/A".
                        var content = reader.ReadLine();

                        // SVNVersion output is if we have update version: "1.0.1600M" and if not "1.0.1600"
                        var arrayItems = content.Split(' ');
                        if (arrayItems.Length > 1)      // SVNversion output is e.g "1.0.1600 All Rights revered" or "Build 1234 All Rights reserved"
                        {
                            if (arrayItems[0].IndexOf("Build") == 0) // First index is "Build"
                            {
                                return arrayItems[0];
                            }
                            else if (arrayItems[1].IndexOf("Build") == 0) // Second index is "Build"
                            {
                                return arrayItems[0] + " " + arrayItems[1];
                            }
                        }
                        else // The SVNVersion output was 1.0.1600 -> return that
                        {
                            // A single-word line such as "1.0.1600" is returned whole; a
                            // multi-word line whose first two words do not start with "Build",
                            // such as "1.0.1600 All Rights", falls through to "N/A".
                            return content;
                        }

                    }
                }
                catch { } // if something went wrong ignore and return default);
            }

            return "N/A";
        }

        private void setSOMImageVersion(String version)
        {
            if (m_closingForm)
                return;

            if (somImageVersionText.InvokeRequired)
            {
                setSOMImageVersionCB d = setSOMImageVersion;
                Invoke(d, new object[] { version });
            }
            else
            {
                // Shows the session's current SOM image version, read on the UI thread.
                somImageVersionText.Text = updateSAPS.getSOMImageVersion;
            }
        }

        private void startSimSWVersion_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resources.StartNonLegacyText, Resources.StartNonLegacyTitle, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {

                // Whatever the user chose, the legacy state is read again afterwards on a pool
                // thread so the buttons match what is now running.
                updateSAPS.RunOldInstallation(false);
                MessageBox.Show(Resources.NonLegacyStartedText);
            }
            ThreadPool.QueueUserWorkItem(CheckForLegacyVersion);
        }

        private void startLegacyVersionButton_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(Resources.StartLegacyText, Resources.StartLegacyTitle, System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
            {

                // The legacy installation is started only after the user confirms; the re-check
                // below runs either way.
                updateSAPS.RunOldInstallation(true);
                System.Windows.Forms.MessageBox.Show(Resources.LegacyStartedText);
            }
            ThreadPool.QueueUserWorkItem(CheckForLegacyVersion);
        }

        private void StatusForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Queues the first legacy check; Load is raised from base.OnLoad before
                // InitializeModules runs.
                ThreadPool.QueueUserWorkItem(CheckForLegacyVersion);
            }
            catch { }
        }

        private void uninstallLegacyButton_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(Resources.UninstallLegacyText, Resources.UninstallLegacyTitle, System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
            {
                // The wait form is shown on the UI thread while UninstallLegacyVersion blocks it,
                // and is closed on both outcomes.
                PleaseWait pw = new PleaseWait(Resources.UninstallLegacyWaitText);
                pw.Show();
                if (updateSAPS.UninstallLegacyVersion())
                {
                    pw.Close();
                    System.Windows.Forms.MessageBox.Show(Resources.UninstalledLegacyText);
                    // A successful uninstall is followed by commit and reboot, and then the form
                    // closes.
                    updateSAPS.CommitAndReboot();
                    CloseForm();
                }
                else
                {
                    pw.Close();
                    System.Windows.Forms.MessageBox.Show(Resources.UninstallLegacyFailedText);
                }
            }
            ThreadPool.QueueUserWorkItem(CheckForLegacyVersion);
        }

        private void rescanButton_Click(object sender, EventArgs e)
        {
            // Rebuilds the application list and reruns the version query with firmware versions
            // read from the manikin.
            InitializeModules(forceFirmware: true);
        }
    }
}

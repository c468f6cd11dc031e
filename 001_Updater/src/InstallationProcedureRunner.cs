using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using UnifiedTools;
using UnifiedTools_CS;
using System.Reflection;

namespace Updater
{
    public partial class InstallationProcedureRunner : Form
    {
        private UnifiedTools_CS.InstallationProcedure _procedure;
        private Action<int, string> _callback;

        public InstallationProcedureRunner()
        {
            InitializeComponent();
        }

        public InstallationProcedureRunner(UnifiedTools_CS.InstallationProcedure installProcedure)
            : this()
        {
            _procedure = installProcedure;
            this.Shown += new EventHandler(InstallationProcedureRunner_Shown);

            LoadStoredProcedure();
        }

        private void StoreProcedure(List<UnifiedTools_CS.InstallationStep> steps)
        {
            Log.Info("Storing procedure for relaunch: " + GetStoredProcedureFilename());

            _procedure.Steps = steps;

            XmlSerializer _xmlSer = new XmlSerializer(typeof(UnifiedTools_CS.InstallationProcedure));
            using (StreamWriter sw = System.IO.File.CreateText(GetStoredProcedureFilename()))
                _xmlSer.Serialize(sw, _procedure);
        }

        private void LoadStoredProcedure()
        {
            if (System.IO.File.Exists(GetStoredProcedureFilename()))
            {
                XmlSerializer _xmlSer = new XmlSerializer(typeof(UnifiedTools_CS.InstallationProcedure));
                using (System.IO.FileStream fs = System.IO.File.OpenRead(GetStoredProcedureFilename()))
                {
                    _procedure = (UnifiedTools_CS.InstallationProcedure)_xmlSer.Deserialize(fs);
                    fs.Close();
                }
            }
        }

        private void ClearStoredProcedure()
        {
            if (System.IO.File.Exists(GetStoredProcedureFilename()))
            {
                System.IO.File.Delete(GetStoredProcedureFilename());
            }
        }

        private static string GetStoredProcedureFilename()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Northwind Training", "ProductInstallation");
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            return Path.Combine(dir, "stored.procedure.xml");
        }


        private static string GetOldStoredProcedureFilename()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Northwind Training", "Installers");
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            return Path.Combine(dir, "stored.procedure.xml");
        }

        public static string GetStoredProcedureProduct()
        {
            string filename = GetStoredProcedureFilename();
            if (!System.IO.File.Exists(filename))
            {
                filename = GetOldStoredProcedureFilename();
            }

            if (!System.IO.File.Exists(filename))
                return null;

            XmlSerializer _xmlSer = new XmlSerializer(typeof(UnifiedTools_CS.InstallationProcedure));
            using (System.IO.FileStream fs = System.IO.File.OpenRead(filename))
            {
                UnifiedTools_CS.InstallationProcedure ret = (UnifiedTools_CS.InstallationProcedure)_xmlSer.Deserialize(fs);
                fs.Close();

                return Path.GetFileName(ret.InstallingProduct);
            }
        }


        public static UnifiedTools_CS.InstallationProcedure GetStoredProcedure()
        {
            string filename = GetStoredProcedureFilename();
            if (!System.IO.File.Exists(filename))
            {
                filename = GetOldStoredProcedureFilename();
            }

            if (!System.IO.File.Exists(filename))
                return null;

            XmlSerializer _xmlSer = new XmlSerializer(typeof(UnifiedTools_CS.InstallationProcedure));
            using (System.IO.FileStream fs = System.IO.File.OpenRead(filename))
            {
                UnifiedTools_CS.InstallationProcedure ret = (UnifiedTools_CS.InstallationProcedure)_xmlSer.Deserialize(fs);
                fs.Close();

                return ret;
            }
        }

        private void InstallationProcedureRunner_Shown(object sender, EventArgs e)
        {
            this.BringToFront();
        }

        private int CountWeight(UnifiedTools_CS.InstallationStep step)
        {
            int weight = 0;

            weight += step.ProgressWeight;

            if (step.Steps != null)
            {
                foreach (UnifiedTools_CS.InstallationStep st in step.Steps)
                {
                    weight += CountWeight(st);
                }
            }

            return weight;
        }

        private void AddActionsToDictionary(StringDictionary psi, string actions)
        {
            Dictionary<string, string> _d = new Dictionary<string, string>();
            AddActionsToDictionary(_d, actions);

            foreach (var kp in _d)
                psi[kp.Key] = kp.Value;
        }
        
        private void AddActionsToDictionary(Dictionary<string, string> psi, string actions)
        {
            if (string.IsNullOrEmpty(actions))
                return;

            string[] tmp = actions.Split(',');
            if (tmp != null)
            {
                foreach (string t in tmp)
                {
                    if (string.IsNullOrEmpty(t))
                        continue;

                    if (t.Contains("="))
                    {
                        int idx = t.IndexOf("=");
                        psi[t.Substring(0, idx)] = t.Substring(idx + 1);
                    }
                    else
                    {
                        psi[t] = "1";
                    }
                }
            }
        }

        public void Run(Action<int, string> doneCallback)
        {
            List<UnifiedTools_CS.InstallationStep> steps = new List<UnifiedTools_CS.InstallationStep>();
            foreach (UnifiedTools_CS.InstallationStep step in _procedure.Steps)
            {
                steps.Add(step);
            }

            string cmdFullPath = Path.Combine(Environment.ExpandEnvironmentVariables("%windir%"), "sysnative", "cmd.exe");

            _callback = doneCallback;

            int retVal = 0;

            int totalWeight = 0;

            foreach (UnifiedTools_CS.InstallationStep step in steps)
                totalWeight += CountWeight(step);

            if (totalWeight <= 0)
                totalWeight = 1;

            int weight = 0;

            bool rebootRequired = false;

            string actions = "Product=" + _procedure.InstallingProduct;
            while (steps.Count > 0)
            {
                UnifiedTools_CS.InstallationStep step = steps[0];
                steps.RemoveAt(0);

                try
                {

                    this.Invoke(new Action(() =>
                    {
                        this.Text = _procedure.Title;
                        Log.Info("Step: " + step.Title);

                        if (_procedure.Icon != null && File.Exists(_procedure.Icon))
                            pictureBox1.Image = System.Drawing.Image.FromFile(_procedure.Icon);
                        else if (_procedure.FolderPath != null && _procedure.Icon != null && File.Exists(Path.Combine(_procedure.FolderPath, _procedure.Icon)))
                            pictureBox1.Image = System.Drawing.Image.FromFile(Path.Combine(_procedure.FolderPath, _procedure.Icon));
                        else
                            pictureBox1.Visible = false;

                        progressBar1.Minimum = 0;
                        progressBar1.Maximum = totalWeight;
                        progressBar1.Value = weight;
                        label1.Text = step.Title;

                        if (step.HideProgress)
                            this.Hide();
                        else
                        {
                            this.Show();
                            bool orgTopMost = this.TopMost;
                            this.TopMost = true;
                            this.TopMost = orgTopMost;
                        }
                    }));

                    // Fix paths
                    if (step.Arguments != null)
                        step.Arguments = step.Arguments.Replace("{PATH}", _procedure.FolderPath);
                    if (step.Executable != null)
                        step.Executable = step.Executable.Replace("{PATH}", _procedure.FolderPath);
                    if (step.WorkingPath != null)
                        step.WorkingPath = step.WorkingPath.Replace("{PATH}", _procedure.FolderPath);
                    else
                        step.WorkingPath = _procedure.FolderPath;
                    if (step.Condition != null && step.Condition.Script != null)
                        step.Condition.Script = step.Condition.Script.Replace("{PATH}", _procedure.FolderPath);

                    if (step.Dialog != null)
                    {
                        this.Invoke(new Action(() =>
                        {
                            bool okFound = false;
                            bool cancelFound = false;
                            bool yesFound = false;
                            bool noFound = false;

                            foreach (var button in step.Dialog.Buttons)
                                switch (button.Text.ToLower())
                                {
                                    case "ok":
                                        okFound = true;
                                        break;
                                    case "cancel":
                                        cancelFound = true;
                                        break;
                                    case "yes":
                                        yesFound = true;
                                        break;
                                    case "no":
                                        noFound = true;
                                        break;
                                }

                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            if (okFound && cancelFound)
                                buttons = MessageBoxButtons.OKCancel;
                            if (yesFound && noFound && !cancelFound)
                                buttons = MessageBoxButtons.YesNo;
                            if (yesFound && noFound && cancelFound)
                                buttons = MessageBoxButtons.YesNoCancel;

                            MessageBoxIcon icon = MessageBoxIcon.Information;
                            if (!string.IsNullOrEmpty(step.Dialog.Icon))
                                Enum.TryParse<MessageBoxIcon>(step.Dialog.Icon, out icon);

                            var ret = MessageBox.Show(step.Dialog.Text != null ? step.Dialog.Text : "",
                                step.Dialog.Title != null ? step.Dialog.Title : "",
                                buttons, icon);

                            switch (ret)
                            {
                                case DialogResult.OK:
                                    foreach (var button in step.Dialog.Buttons)
                                        if (button.Text.ToLower() == "ok")
                                            AddAction(ref actions, button.Action);
                                    break;
                                case DialogResult.Yes:
                                    foreach (var button in step.Dialog.Buttons)
                                        if (button.Text.ToLower() == "yes")
                                            AddAction(ref actions, button.Action);
                                    break;
                                case DialogResult.No:
                                    foreach (var button in step.Dialog.Buttons)
                                        if (button.Text.ToLower() == "no")
                                            AddAction(ref actions, button.Action);
                                    break;
                                case DialogResult.Cancel:
                                    foreach (var button in step.Dialog.Buttons)
                                        if (button.Text.ToLower() == "cancel")
                                            AddAction(ref actions, button.Action);
                                    break;
                            }
                        }));
                    }

                    // Handle user actions
                    bool relaunchGUIAfterStep = false;

                    {
                        Dictionary<string, string> tmp = new Dictionary<string, string>();
                        AddActionsToDictionary(tmp, actions);
                        if (!string.IsNullOrEmpty(step.Action))
                            AddActionsToDictionary(tmp, step.Action);

                        foreach (var kp in tmp.Keys)
                        {
                            if (kp.Equals(UnifiedTools_CS.InstallationActionsBuiltIn.LSH_Abort.ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                                Log.Info("Found action " + UnifiedTools_CS.InstallationActionsBuiltIn.LSH_Abort.ToString());

                                ClearStoredProcedure();
                                this.Hide();
                                doneCallback(-1, "Installation cancelled");
                                return;
                            }
                            if (kp.Equals(UnifiedTools_CS.InstallationActionsBuiltIn.LSH_Reboot.ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                                Log.Info("Found action " + UnifiedTools_CS.InstallationActionsBuiltIn.LSH_Reboot.ToString());

                                StoreProcedure(steps);

                                Process.Start("shutdown.exe", "-r -t 0");
                                return;
                            }
                            if (kp.Equals(UnifiedTools_CS.InstallationActionsBuiltIn.LSH_Relaunch_GUI.ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                                Log.Info("Found action " + UnifiedTools_CS.InstallationActionsBuiltIn.LSH_Relaunch_GUI.ToString());

                                relaunchGUIAfterStep = true;
                            }

                            if (kp.StartsWith(UnifiedTools_CS.InstallationActionsBuiltIn.LSH_SetReg.ToString() + ":"))
                            {
                                Log.Info("Found action " + UnifiedTools_CS.InstallationActionsBuiltIn.LSH_SetReg.ToString());
                                string actionCommand = kp.Substring(kp.IndexOf(":") + 1);
                                int iValueAssigner = actionCommand.IndexOf(":");
                                string path = actionCommand.Substring(0, iValueAssigner);
                                string value = actionCommand.Substring(iValueAssigner + 1);
                                var arr = path.Split(new char[] { '/', '\\' });
                                path = path.Substring(0, path.Length - arr[arr.Length - 1].Length - 1);
                                string key = arr[arr.Length - 1];

                                Microsoft.Win32.Registry.SetValue(path, key, value);
                            }
                        }
                    }

                    bool conditionReached = false;

                    if (step.Condition == null)
                    {
                        Log.Info("No condition on step");
                        conditionReached = true;
                    }
                    else
                    {
                        if (step.Condition.Script != null)
                        {
                            Log.Info("Checking condition: " + step.Condition.Script);
                            ProcessStartInfo startInfo = new ProcessStartInfo(cmdFullPath);
                            startInfo.Arguments = "/C " + step.Condition.Script;
                            startInfo.WorkingDirectory = _procedure.FolderPath;
                            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            startInfo.UseShellExecute = false;
                            startInfo.CreateNoWindow = true;
                            startInfo.RedirectStandardOutput = true;
                            AddActionsToDictionary(startInfo.EnvironmentVariables, actions);

                            string sLine = "";
                            string sLastRet = "";
                            Process p = System.Diagnostics.Process.Start(startInfo);
                            while (!p.StandardOutput.EndOfStream)
                            {
                                sLine = p.StandardOutput.ReadLine();
                                if (!string.IsNullOrEmpty(sLine))
                                    sLastRet = sLine;
                            }

                            Log.Info("=> " + sLastRet);
                            switch (step.Condition.Operator)
                            {
                                case InstallationConditionOperatorEnum.EQUAL:
                                    conditionReached = sLastRet.Equals(step.Condition.Value);
                                    break;
                                case InstallationConditionOperatorEnum.NOT_EQUAL:
                                    conditionReached = !sLastRet.Equals(step.Condition.Value);
                                    break;
                            }
                        }

                        if (step.Condition.Action != null)
                        {
                            Log.Info("Checking condition: " + step.Condition.Action);
                            Dictionary<string, string> tmp = new Dictionary<string, string>();
                            AddActionsToDictionary(tmp, actions);
                            if (tmp.ContainsKey(step.Condition.Action))
                            {
                                string val = tmp[step.Condition.Action];

                                Log.Info("=> " + val);
                                switch (step.Condition.Operator)
                                {
                                    case InstallationConditionOperatorEnum.EQUAL:
                                        conditionReached |= val.Equals(step.Condition.Value);
                                        break;
                                    case InstallationConditionOperatorEnum.NOT_EQUAL:
                                        conditionReached |= !val.Equals(step.Condition.Value);
                                        break;
                                }
                            }
                        }

                        Log.Info("Condition met: " + conditionReached.ToString());
                    }

                    if (!conditionReached)
                    {
                        totalWeight -= CountWeight(step);
                        continue;
                    }

                    if (step.Steps != null)
                    {
                        for (int j = 0; j < step.Steps.Count; j++)
                        {
                            steps.Insert(j, step.Steps[j]);
                        }
                    }

                    ProcessStartInfo myProcess = new ProcessStartInfo(cmdFullPath);
                    myProcess.Arguments = "/C " + step.Executable + " " + step.Arguments;
                    myProcess.WorkingDirectory = step.WorkingPath;
                    myProcess.WindowStyle = ProcessWindowStyle.Hidden;
                    myProcess.UseShellExecute = false;
                    myProcess.CreateNoWindow = true;
                    myProcess.RedirectStandardOutput = true;
                    AddActionsToDictionary(myProcess.EnvironmentVariables, actions);

                    AutoResetEvent waitEvent = new AutoResetEvent(false);

                    string sRet = "";
                    ThreadPool.QueueUserWorkItem((o) =>
                    {
                        try
                        {
                            Log.Info("Execute: " + step.Title);
                            Log.Info(myProcess.Arguments);
                            Process p = System.Diagnostics.Process.Start(myProcess);
                            while (!p.StandardOutput.EndOfStream)
                            {
                                string tmp = p.StandardOutput.ReadLine();
                                if (tmp.StartsWith("LSH-log:"))
                                {
                                    Log.Info(tmp);
                                }
                                sRet += tmp;
                            }
                            p.WaitForExit();
                            retVal = p.ExitCode;

                            if (retVal == 3010)
                                rebootRequired = true;

                            Log.Info("Ret: " + retVal);
                            waitEvent.Set();
                        }
                        catch (Exception ex)
                        {
                            // Well, the file probably doesnt exist
                            retVal = -1;
                            if (retVal == 3010)
                                rebootRequired = true;

                            Log.Info("Exception while executing: " + ex.ToString());
                            Log.Info("Ret: " + retVal);
                            waitEvent.Set();
                        }
                    });

                    DateTime startTimestamp = DateTime.Now;
                    int lastEstimate = 0;
                    while (!waitEvent.WaitOne(100))
                    {
                        Application.DoEvents();

                        try
                        {
                            if (step.EstimatedTimeMinutes.HasValue && step.EstimatedTimeMinutes > 0)
                            {
                                double mul = (DateTime.Now - startTimestamp).TotalMinutes / step.EstimatedTimeMinutes.Value;
                                if (mul > 1.0)
                                    mul = 1.0;

                                int estimatedWeight = (int)(weight + step.ProgressWeight * mul);

                                if (lastEstimate != estimatedWeight)
                                {
                                    this.Invoke(new Action(() =>
                                    {
                                        try
                                        {
                                            progressBar1.Value = estimatedWeight;
                                            lastEstimate = estimatedWeight;
                                        }
                                        catch { }
                                    }));
                                }
                            }
                        }
                        catch { }
                    }

                    weight += step.ProgressWeight;

                    if (retVal != 0 && retVal != 3010)
                    {
                        Log.Info("Step failed");
                        ClearStoredProcedure();
                        this.Invoke(new Action(() =>
                        {
                            if (relaunchGUIAfterStep)
                            {
                                System.Windows.Forms.MessageBox.Show("Installation failed: " + sRet, "Installation error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                RelaunchLSH(_procedure.FolderPath);
                            }
                            else
                            {
                                this.Hide();
                                doneCallback(retVal, "Error (" + retVal + "): \r\n" + sRet + "\r\n\r\nWhile calling " + step.Title + " : \r\n" + myProcess.FileName + " " + myProcess.Arguments);
                                this.Close();
                            }
                        }));
                        return;
                    }

                    if (relaunchGUIAfterStep)
                    {
                        StoreProcedure(steps);
                        RelaunchLSH(_procedure.FolderPath);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Log.Info("Error:  While calling \"" + step.Executable + "\" " + step.Arguments + " : " + ex.ToString());
                    ClearStoredProcedure();
                    this.Invoke(new Action(() =>
                    {
                        this.Hide();
                        doneCallback(-1, "Error:  While calling \"" + step.Executable + "\" " + step.Arguments + " : " + ex.ToString());
                        this.Close();
                    }));
                    return;
                }
            }

            this.Invoke(new Action(() =>
            {
                this.Hide();
                if (retVal == 0 || retVal == 3010)
                    ClearStoredProcedure();

                // Signal reboot to calling process
                if (rebootRequired && retVal == 0)
                {
                    retVal = 3010;
                }
                doneCallback(retVal, null);
                this.Close();
            }));
        }

        private void RelaunchLSH(string basePath)
        {
            Log.Info("Kill LaunchPortal before evaluating LSH_Relaunch_GUI");
            this.TopMost = false;
            try
            {
                foreach (var p in Process.GetProcessesByName("LaunchPortal"))
                    p.Kill();
            }
            catch { }

            Log.Info("Relaunch GUI after step");
            UnifiedTools.InstallationManager.Instance.Initialize();
            var install = UnifiedTools.InstallationManager.Instance.GetInstallation(UnifiedTools.InstallationManager.InstallationEnum.LLEAPHome);
            install.InitializeAutoUpdate();
            Log.Info("LSH installed?: " + install.Installed.ToString());
            Log.Info("LSH " + install.Version + " installed at " + install.InstallPath);

            bool newInstallerFound = true;
            try
            {
                newInstallerFound = new Version(install.Version) <= new Version(6, 1, 0, 2613);
            }
            catch { }

            if (newInstallerFound)
            {
                Log.Info("Old LSH installed");
                string installer = Path.Combine(basePath, "data", "LaunchPortalSetup.exe");
                Log.Info("New installer at " + installer + "?");
                if (System.IO.File.Exists(installer))
                {
                    Log.Info("Yes, so let's install it");
                    Process p = System.Diagnostics.Process.Start(installer, "/S");
                    p.WaitForExit();

                    Log.Info("Exit code " + p.ExitCode);
                }
                else
                    Log.Info("Cannot find the installer");
            }

            string exeFile = Path.Combine(install.InstallPath, install.MainExecutable);
            if (install.Installed && System.IO.File.Exists(exeFile))
            {
                Log.Info("Launching...");
                string args = "/showproductinstall";
                foreach (string arg in Environment.GetCommandLineArgs())
                {
                    if (arg.StartsWith("/ProductsPath", StringComparison.InvariantCultureIgnoreCase))
                        args += " " + arg;
                }
                Log.Info("With args: " + args);

                Process.Start(exeFile, args);

            }

            System.Environment.Exit(0);

            try
            {

                foreach (var p in Process.GetProcessesByName("updater"))
                    p.Kill();
            }
            catch { }
        }

        private void AddAction(ref string actionCollection, string newAction)
        {
            if (actionCollection.Length > 0)
                actionCollection += "," + newAction;
            else
                actionCollection = newAction;
        }

        public static int RunInstallationProcedure(UnifiedTools_CS.InstallationProcedure installProcedure, out string error, bool isDetachedProcess = false)
        {
            bool isAdmin = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            Log.Info("IsAdmin: " + isAdmin.ToString());
            bool isUpdater = (Assembly.GetEntryAssembly().Equals(Assembly.GetExecutingAssembly()));
            Log.Info("IsUpdater: " + Assembly.GetEntryAssembly().ToString() + "==" + Assembly.GetExecutingAssembly().ToString() + " => " + isUpdater.ToString());
            Log.Info("IsDetached: " + isDetachedProcess.ToString());


            string errorFile = Path.Combine(Path.GetTempPath(), "installproc.error.txt");

            string retCodeFile = Path.Combine(Path.GetTempPath(), "installproc.ret.txt");

            if (!isUpdater || !isDetachedProcess)
            {
                if (!isUpdater)
                {
                    System.IO.File.Delete(retCodeFile);
                }

                // Copy updater to temp path
                string basePath = Path.GetTempPath();
                string updaterExePath = Path.Combine(basePath, "Updater.exe");
                string procFilePath = Path.Combine(Path.GetTempPath(), "proc.xml");
                string baseIn = System.IO.Path.GetDirectoryName(typeof(InstallationProcedureRunner).Assembly.Location);

                if (!isUpdater)
                {
                    XmlSerializer _xmlSer = new XmlSerializer(typeof(UnifiedTools_CS.InstallationProcedure));
                    using (StreamWriter sw = System.IO.File.CreateText(procFilePath))
                    {
                        _xmlSer.Serialize(sw, installProcedure);
                        sw.Close();
                    }
                    _xmlSer = null;

                    System.IO.File.Copy(typeof(InstallationProcedureRunner).Assembly.Location, updaterExePath, true);
                    System.IO.File.Copy(System.IO.Path.Combine(baseIn, "UpdaterHelper.dll"), System.IO.Path.Combine(basePath, "UpdaterHelper.dll"), true);
                    System.IO.File.Copy(System.IO.Path.Combine(baseIn, "UnifiedTools_CS.dll"), System.IO.Path.Combine(basePath, "UnifiedTools_CS.dll"), true);
                    System.IO.File.Copy(System.IO.Path.Combine(baseIn, "UnifiedTranslation.dll"), System.IO.Path.Combine(basePath, "UnifiedTranslation.dll"), true);
                }
                // Shell execute it

                var psi = new ProcessStartInfo() { FileName = updaterExePath };
                psi.Arguments = "\"/runinstallationprocedure=" + procFilePath + "\"" + (isUpdater ? " isdetached" : "");
                psi.Verb = "runas";
                psi.CreateNoWindow = true;
                Log.Info(psi.Arguments);
                string launchedProcessName = Process.Start(psi).ProcessName;

                int ret = -1;
                error = null;

                if (!isUpdater)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(100);

                        if (System.IO.File.Exists(retCodeFile))
                        {
                            try
                            {
                                ret = int.Parse(System.IO.File.ReadAllText(retCodeFile).Trim());
                            }
                            catch
                            {
                                if (Process.GetProcessesByName(launchedProcessName).Length > 0)
                                    continue;
                            }
                            break;
                        }
                    }
                    while (Process.GetProcessesByName(launchedProcessName).Length > 0 || System.IO.File.Exists(retCodeFile));
                }
                else
                    return 0;

                switch (ret)
                {
                    case (0):
                        break;
                    case (3010):
                        break;
                    default:
                        if (System.IO.File.Exists(errorFile))
                        {
                            error = System.IO.File.ReadAllText(errorFile);
                        }
                        break;
                }

                try
                {
                    System.IO.File.Delete(procFilePath);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Error cleaning up " + procFilePath);
                }

                return ret;
            }

            InstallationProcedureRunner runner = new InstallationProcedureRunner(installProcedure);
            runner.Show();

            var doneEvent = new AutoResetEvent(false);
            int retVal = 0;
            string retErr = "";

            runner.Run((r, err) =>
            {
                using (var sw = System.IO.File.CreateText(retCodeFile))
                {
                    sw.Write(r.ToString());
                    sw.Flush();
                }
                Log.Info("Install done with return code (" + r + "): " + err);
                retVal = r;
                retErr = err;
                doneEvent.Set();
            });

            doneEvent.WaitOne();

            error = retErr;

            return retVal;
        }
    }
}

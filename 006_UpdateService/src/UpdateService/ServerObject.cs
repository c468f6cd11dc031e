using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace UpdateService
{
    /// <summary>
    /// The remoting object at tcp://host:RemotingTCPChannelPort/UpdateService. A client selects a module
    /// (SetModule) and then drives that module's ActiveDevice: versions, transfer, install, progress, end.
    /// </summary>
    public class ServerObject : MarshalByRefObject
    {
        /// <summary>
        /// Set by abortOperations; long running device operations stop when they see it
        /// </summary>
        public static volatile bool abortedOperations;

        private static readonly object sync = new object();
        private static ActiveDevice activeDevice;
        private static string lastError = "";

        public override object InitializeLifetimeService()
        {
            // the service object lives as long as the service
            return null;
        }

        private static void SetError(string error)
        {
            lastError = error;
            EventLog.WriteEntry("UpdateService_Zalrevel", error, EventLogEntryType.Warning);
        }

        private static ActiveDevice Device
        {
            get
            {
                if (activeDevice == null)
                {
                    throw new InvalidOperationException("No module selected");
                }
                return activeDevice;
            }
        }

        #region modules

        /// <summary>
        /// Selects the module the following calls go to: "SOM", "DotNet" or "App." + PatchName + installer extension
        /// </summary>
        public bool SetModule(string ModuleName)
        {
            lock (sync)
            {
                abortedOperations = false;
                try
                {
                    if (ModuleName == "SOM")
                    {
                        activeDevice = new SOM_installation();
                    }
                    else if (ModuleName == "DotNet")
                    {
                        activeDevice = new DotNet_installation();
                    }
                    else if (ModuleName != null && ModuleName.StartsWith("App.") && ModuleName.LastIndexOf('.') > "App.".Length)
                    {
                        string name = ModuleName.Substring("App.".Length);
                        activeDevice = new App_installation(name.Substring(0, name.LastIndexOf('.')), name.Substring(name.LastIndexOf('.')));
                    }
                    else
                    {
                        activeDevice = null;
                        SetError("No device for module " + ModuleName + " on this service");
                        return false;
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    activeDevice = null;
                    SetError(ex.Message);
                    return false;
                }
            }
        }

        public string getMyVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public string GetVersion()
        {
            try
            {
                return Device.GetVer();
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                return null;
            }
        }

        public string GetVersionQuick()
        {
            try
            {
                return Device.GetVerQuick();
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                return null;
            }
        }

        public string GetBootLoaderVer()
        {
            try
            {
                return Device.GetBootLoaderVer();
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                return null;
            }
        }

        public bool InitializeUpdate()
        {
            try
            {
                return Device.InitializeUpdate();
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                return false;
            }
        }

        public bool TransferData(byte[] Data)
        {
            try
            {
                return Device.TransferData(Data);
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                return false;
            }
        }

        public bool EndUpdate()
        {
            try
            {
                return Device.EndUpdate();
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                return false;
            }
        }

        public bool EndUpdate(UInt16 Crc)
        {
            try
            {
                return Device.EndUpdate(Crc);
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                return false;
            }
        }

        public void SetParameter(string key, string value)
        {
            Device.SetParameter(key, value);
        }

        public void setBaseBoardFileSize(Int64 filesize)
        {
            Device.SetParameter("filesize", filesize.ToString());
        }

        public string GetProgressStatus()
        {
            return Device.GetProgressStatus();
        }

        /// <summary>
        /// Starts the installer sent to the SOM or application module
        /// </summary>
        /// <returns>"low;high;pos" of the installer's progress, null on failure (see getLastError)</returns>
        public string StartSOMInstall()
        {
            try
            {
                if (Device is SOM_installation)
                {
                    return ((SOM_installation)Device).StartInstall();
                }
                if (Device is App_installation)
                {
                    return ((App_installation)Device).StartInstall();
                }
                SetError("The selected module has no installer");
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
            }
            return null;
        }

        public string StartDotNetInstall()
        {
            try
            {
                if (Device is DotNet_installation)
                {
                    return ((DotNet_installation)Device).StartInstall();
                }
                SetError("The selected module is not DotNet");
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
            }
            return null;
        }

        public void Disconnect()
        {
            lock (sync)
            {
                if (activeDevice != null)
                {
                    activeDevice.Disconnect();
                    activeDevice = null;
                }
            }
        }

        public string getLastError
        {
            get { return lastError; }
        }

        public void abortOperations()
        {
            abortedOperations = true;
        }

        #endregion

        #region reboot and EWF

        /// <summary>
        /// Runs the ShutdownCommand setting ("Shutdown" when unset) with the arguments.
        /// </summary>
        internal static void RunShutdown(string arguments)
        {
            string shutdown = ConfigurationManager.AppSettings.Get("ShutdownCommand");
            Process.Start(string.IsNullOrEmpty(shutdown) ? "Shutdown" : shutdown, arguments);
        }

        /// <summary>
        /// Resets the base board (C_GENERAL / M_RESET_BASEBOARD)
        /// </summary>
        public void rebootBaseBoard()
        {
            BaseboardClient baseboard = BaseboardClient.Instance;
            if (!baseboard.isConnected
                && !baseboard.MakeConnection(IPAddress.Parse(ConfigurationManager.AppSettings.Get("BaseboardIP")), int.Parse(ConfigurationManager.AppSettings.Get("BaseboardPort"))))
            {
                SetError("Base board not connected");
                return;
            }
            baseboard.WriteToStream(new DataPacket(0, 0, (byte)T_SIGNAL.C_GENERAL, (byte)T_GENERAL_TYPES.M_RESET_BASEBOARD, new byte[0]));
        }

        public void rebootSOM()
        {
            RunShutdown("/r /t 0");
        }

        /// <summary>
        /// Commits the EWF overlay on the next boot (see Program.CheckRebootAndCommitFlag)
        /// </summary>
        public void setRebootCommitFlag()
        {
            RegistryKey regKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Zalrevel Medical\\SimMan3G");
            regKey.SetValue("RebootAndCommit", 1, RegistryValueKind.DWord);
            regKey.Close();
        }

        public bool isEWFActive()
        {
            return EwfWrapper.AreEwfActive;
        }

        public void EWFCommit()
        {
            EwfWrapper.setCommitFlag();
        }

        public bool DisableEWF()
        {
            return EwfWrapper.disableEWF();
        }

        public bool EnableEWF()
        {
            return EwfWrapper.enableEWF();
        }

        public bool CommitanddisableEWF()
        {
            return EwfWrapper.commitAndDisableEWF();
        }

        public void CommitAndReboot()
        {
            if (EwfWrapper.AreEwfActive)
            {
                EwfWrapper.setCommitFlag();
            }
            RunShutdown("/r /t 0");
        }

        #endregion

        #region network configuration

        private static List<NetworkConfig.Nic> GetNics()
        {
            List<NetworkConfig.Nic> nics = new List<NetworkConfig.Nic>();
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            foreach (ManagementObject mo in mc.GetInstances())
            {
                if ((bool)mo["IPEnabled"])
                {
                    nics.Add(new NetworkConfig.Nic(mo));
                }
            }
            return nics;
        }

        /// <summary>
        /// The profile of every network adapter, as written by Nic.CreateNewProfile, and the computer name
        /// (ComputerName, read by the wizard) in one NetworkConfigs element
        /// </summary>
        public string GetNetworkConfiguration()
        {
            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);
            xw.WriteStartElement("NetworkConfigs");
            try
            {
                foreach (NetworkConfig.Nic nic in GetNics())
                {
                    nic.CreateNewProfile(xw);
                }
            }
            catch (Exception ex)
            {
                // the adapters come from WMI (not there off Windows); the name does not
                SetError(ex.Message);
            }
            string name;
            if (NetworkConfig.SystemInformation.GetDnsComputerName(out name))
            {
                xw.WriteElementString("ComputerName", name);
            }
            xw.WriteEndElement();
            xw.Close();
            return sw.ToString();
        }

        /// <summary>
        /// Applies each NetworkConfig element of the profile to the adapters whose caption contains its PartOfCaptionName;
        /// a ComputerConfiguration profile (sent by the wizards) sets the computer name instead
        /// </summary>
        public void SetNetworkConfiguration(string profile)
        {
            XmlReader xr = XmlReader.Create(new StringReader(profile));
            xr.MoveToContent();
            if (xr.IsStartElement("ComputerConfiguration"))
            {
                xr.ReadStartElement();
                if (!NetworkConfig.SystemInformation.SetDnsComputerName(xr.ReadElementString("ComputerName")))
                {
                    SetError("The computer name was not set");
                }
                return;
            }
            List<NetworkConfig.Nic> nics = GetNics();
            xr.ReadStartElement("NetworkConfigs");
            while (xr.IsStartElement("NetworkConfig"))
            {
                xr.ReadStartElement("NetworkConfig");
                string caption = xr.ReadElementString("PartOfCaptionName");
                string rest = "<NetworkConfig>";
                while (xr.IsStartElement())
                {
                    rest += xr.ReadOuterXml();
                }
                rest += "</NetworkConfig>";
                xr.ReadEndElement();
                foreach (NetworkConfig.Nic nic in nics)
                {
                    if (nic.Caption != null && nic.Caption.Contains(caption))
                    {
                        XmlReader nicReader = XmlReader.Create(new StringReader(rest));
                        nicReader.MoveToContent();
                        nicReader.ReadStartElement();
                        nic.ApplyConfig(nicReader);
                        foreach (string error in nic.Errors)
                        {
                            lastError = error;
                        }
                    }
                }
            }
        }

        private static string PresetFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "NetworkPresets"); }
        }

        /// <summary>
        /// The names of the stored network profiles (files NetworkPresets/*.xml beside the service)
        /// </summary>
        public List<string> GetNetworkConfigurationPresets()
        {
            List<string> presets = new List<string>();
            if (Directory.Exists(PresetFolder))
            {
                foreach (string file in Directory.GetFiles(PresetFolder, "*.xml"))
                {
                    presets.Add(Path.GetFileNameWithoutExtension(file));
                }
            }
            return presets;
        }

        public string GetNetworkConfigurationPreset(string preset, List<string> modifiedPresetList)
        {
            string file = Path.Combine(PresetFolder, Path.GetFileName(preset) + ".xml");
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        public void SetNetworkConfigurationPreset(string preset, string profile, List<string> modifiedPresetList)
        {
            Directory.CreateDirectory(PresetFolder);
            File.WriteAllText(Path.Combine(PresetFolder, Path.GetFileName(preset) + ".xml"), profile);
            if (modifiedPresetList != null && !modifiedPresetList.Contains(preset))
            {
                modifiedPresetList.Add(preset);
            }
        }

        /// <summary>
        /// The 2.4 GHz channels the access point may change to
        /// </summary>
        public UInt32[] GetLegalChannels(UInt32 currentChannel)
        {
            List<UInt32> channels = new List<UInt32>();
            for (UInt32 channel = 1; channel <= 11; channel++)
            {
                channels.Add(channel);
            }
            return channels.ToArray();
        }

        #endregion

        #region installations

        public string GetSOMImageVersion()
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Zalrevel Medical\\SimMan3G");
            if (regKey == null)
            {
                return null;
            }
            object version = regKey.GetValue("SOMImageVersion");
            regKey.Close();
            return version == null ? null : version.ToString();
        }

        private static SystemMonitor Monitor
        {
            get
            {
                Service1 service = Service1.Get();
                if (service == null || service.SystemMonitor == null)
                {
                    throw new InvalidOperationException("System monitor not started");
                }
                return service.SystemMonitor;
            }
        }

        public bool IsDotNet4Installed()
        {
            return new SystemMonitor().IsDotNet4Installed();
        }

        public void RunOldInstallation(bool runOld)
        {
            Monitor.RunOldInstallation = runOld;
        }

        public bool IsRunningOldInstallation()
        {
            return Monitor.RunOldInstallation;
        }

        private static string GetFileVersion(string settingName)
        {
            string path = ConfigurationManager.AppSettings.Get(settingName);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            return FileVersionInfo.GetVersionInfo(path).FileVersion;
        }

        public string GetOldInstallationVersion()
        {
            return GetFileVersion("PathToOldServerExe") ?? "0.0.0.0";
        }

        public string GetSimSWInstallationVersion()
        {
            return GetFileVersion("PathToServerExe");
        }

        /// <summary>
        /// Stops the legacy servers and removes the legacy server folder
        /// </summary>
        public bool UninstallLegacyVersion()
        {
            try
            {
                Monitor.RunOldInstallation = false;
                string folder = Path.GetDirectoryName(ConfigurationManager.AppSettings.Get("PathToOldServerExe"));
                if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                {
                    SetError("No legacy installation in " + folder);
                    return false;
                }
                Directory.Delete(folder, true);
                return !Directory.Exists(folder);
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                return false;
            }
        }

        private static string ThirdPartFolder
        {
            get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zalrevel Medical"), "ApplicationUpdates"); }
        }

        private static string GetInstalledVersion(UnifiedTools_CS.PatchProductInfo info)
        {
            if (string.IsNullOrEmpty(info.InstalledVersionRegistryLocation))
            {
                return "";
            }
            string location = info.InstalledVersionRegistryLocation;
            object version = Registry.GetValue(location.Substring(0, location.LastIndexOf('\\')), location.Substring(location.LastIndexOf('\\') + 1), "");
            return version == null ? "" : version.ToString();
        }

        /// <summary>
        /// The applications installed through this service (their .xml in the update folder), with the installed version
        /// </summary>
        public List<UnifiedTools_CS.PatchProductInfo> GetInstalledProducts()
        {
            List<UnifiedTools_CS.PatchProductInfo> products = new List<UnifiedTools_CS.PatchProductInfo>();
            if (!Directory.Exists(ThirdPartFolder))
            {
                return products;
            }
            XmlSerializer serializer = new XmlSerializer(typeof(UnifiedTools_CS.PatchProductInfo));
            foreach (string file in Directory.GetFiles(ThirdPartFolder, "*.xml"))
            {
                try
                {
                    UnifiedTools_CS.PatchProductInfo info = (UnifiedTools_CS.PatchProductInfo)serializer.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(File.ReadAllText(file))));
                    string installed = GetInstalledVersion(info);
                    if (installed != "")
                    {
                        info.Version = installed;
                        products.Add(info);
                    }
                }
                catch (Exception ex)
                {
                    SetError(file + ": " + ex.Message);
                }
            }
            return products;
        }

        /// <summary>
        /// Tells the version of the product installed here and whether this service can install it
        /// (it can when the product names where its installed version is kept)
        /// </summary>
        public void EvaluateProductInfo(string filename, UnifiedTools_CS.PatchProductInfo info, out string installedVersion, out bool installationAllowed)
        {
            installedVersion = GetInstalledVersion(info);
            installationAllowed = !string.IsNullOrEmpty(info.PatchName) && !string.IsNullOrEmpty(info.InstalledVersionRegistryLocation);
        }

        #endregion

        #region sound and scripts

        public bool PlaySound(string path)
        {
            try
            {
                using (System.Media.SoundPlayer player = new System.Media.SoundPlayer(path))
                {
                    player.PlaySync();
                }
                return true;
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                return false;
            }
        }

        public void PlayDings(int count)
        {
            NetworkConfig.ConfigManager.PlayDings(count);
        }

        /// <summary>
        /// The encoding of scripts on the wire, the same as the wizard's (003 SimMan) that encrypts them
        /// </summary>
        private static SymmetricAlgorithm GetScriptAlgorithm()
        {
            SymmetricAlgorithm algorithm = Rijndael.Create();
            Rfc2898DeriveBytes rdb = new Rfc2898DeriveBytes(
                "<script-encryption-password>",
                Encoding.ASCII.GetBytes("<script-encryption-salt>"));
            algorithm.Padding = PaddingMode.ISO10126;
            algorithm.Key = rdb.GetBytes(32);
            algorithm.IV = rdb.GetBytes(16);
            return algorithm;
        }

        /// <summary>
        /// Runs the script (Unicode text, encrypted and base64 encoded) as a batch file through cmd /C
        /// </summary>
        /// <returns>false when it could not be read or run, or did not end within timeout ms (see getLastError)</returns>
        public bool RunScript(string script, int timeout, out string result, out string error)
        {
            result = null;
            error = null;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bat");
            try
            {
                byte[] data = Convert.FromBase64String(script);
                File.WriteAllText(file, Encoding.Unicode.GetString(GetScriptAlgorithm().CreateDecryptor().TransformFinalBlock(data, 0, data.Length)));
                ProcessStartInfo startInfo = new ProcessStartInfo("cmd.exe", "/C \"" + file + "\"");
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                using (Process process = Process.Start(startInfo))
                {
                    System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                    System.Threading.Tasks.Task<string> errors = process.StandardError.ReadToEndAsync();
                    if (!process.WaitForExit(timeout))
                    {
                        process.Kill();
                        error = "The script did not end within " + timeout + " ms";
                        SetError(error);
                        return false;
                    }
                    result = output.Result;
                    error = errors.Result;
                    return true;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                SetError(error);
                return false;
            }
            finally
            {
                File.Delete(file);
            }
        }

        #endregion
    }
}

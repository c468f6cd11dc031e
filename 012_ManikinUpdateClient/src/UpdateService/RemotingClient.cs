using System;
using System.Net;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using System.Configuration;

namespace UpdateService
{
    internal class RemotingClient
    {
        private ServerObject remObj;
        private TcpChannel channel;

        public RemotingClient(IPAddress serverIP)
        {
            // A second channel registered under the name "tcp" would throw, so an existing one is
            // reused. This lets several clients be created in one process.
            if (ChannelServices.GetChannel("tcp") == null)
            {
                ChannelServices.RegisterChannel(new TcpChannel(), false);
            }
            channel = (TcpChannel)ChannelServices.GetChannel("tcp");

            // GetObject only builds a proxy. No connection is made until the first remote call, so
            // a wrong address or port only shows up then.
            remObj = (ServerObject)Activator.GetObject(typeof(ServerObject), "tcp://" +
                                                            serverIP.ToString() + ":" +
                                                            ConfigurationManager.AppSettings.Get("RemotingTCPChannelPort")
                                                            + "/UpdateService");


            // Mono's sink properties are read-only (NotSupportedException); there the channel's default timeout stays
            if (Type.GetType("Mono.Runtime") == null)
                ChannelServices.GetChannelSinkProperties(remObj)["timeout"] = TimeSpan.FromSeconds(60 * 2).TotalMilliseconds;
        }

        /// <summary>
        /// This and each forwarder below is a blocking remote call, bounded by the channel timeout
        /// set in the constructor.
        /// </summary>
        public bool SelectModule(string ModuleName)
        {
            return remObj.SetModule(ModuleName);
        }

        public string getServiceVersion()
        {
            return remObj.getMyVersion();
        }

        public string GetVer()
        {
            return remObj.GetVersion();
        }

        public string GetVerQuick()
        {
            return remObj.GetVersionQuick();
        }

        public bool InitializeUpdate()
        {
            return remObj.InitializeUpdate();
        }

        public bool EndUpdate()
        {
            return remObj.EndUpdate();
        }

        /// <summary>
        /// Takes a UInt16 checksum, the same type that CalculateCRC.CalcCRC returns.
        /// </summary>
        public bool EndUpdate(UInt16 Crc)
        {
            return remObj.EndUpdate(Crc);
        }

        public bool TransferData(byte[] Data)
        {
            return remObj.TransferData(Data);
        }

        public void SetParameter(string key, string value)
        {
            remObj.SetParameter(key, value);
        }

        public string GetProgressStatus()
        {
            return remObj.GetProgressStatus();
        }

        public void Disconnect()
        {
            remObj.Disconnect();
        }

        public string GetBootLoaderVer()
        {
            return remObj.GetBootLoaderVer();
        }

        public void SetBaseboardFileSize(Int64 filesize)
        {
            remObj.setBaseBoardFileSize(filesize);
        }

        public string startSOMInstall()
        {
            return remObj.StartSOMInstall();
        }

        public void rebootBaseBoard()
        {
            remObj.rebootBaseBoard();
        }

        public void rebootSOM()
        {
            remObj.rebootSOM();
        }

        /// <summary>
        /// Each read of this property makes a remote call.
        /// </summary>
        public string getLastError
        {
            get { return remObj.getLastError; }
        }

        /// <summary>
        /// The order matters: the remote calls need the channel, so they come before the unregister
        /// step. If either remote call throws, the channel stays registered.
        /// </summary>
        public void abortAllOperations()
        {
            remObj.abortOperations();
            remObj.Disconnect();
            System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(channel);
        }

        /// <summary>
        /// Removes the shared channel without telling the server. Later calls through remObj need a
        /// channel registered again.
        /// </summary>
        public void unregisterChannel()
        {
            System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(channel);
        }

        /// <summary>
        /// A property here, but every read is a remote call.
        /// </summary>
        public bool isEWFActive
        {
            get { return remObj.isEWFActive(); }
        }

        public void EWFCommit()
        {
            remObj.EWFCommit();
        }

        public void setRebootCommitFlag()
        {
            remObj.setRebootCommitFlag();
        }


        public string GetNetworkConfiguration()
        {
            return remObj.GetNetworkConfiguration();
        }

        public string GetNetworkConfigurationPreset(string preset, List< string> modifiedPresetList)
        {
            return remObj.GetNetworkConfigurationPreset(preset, modifiedPresetList);
        }

        public void SetNetworkConfiguration(string profile)
        {
            remObj.SetNetworkConfiguration(profile);
        }

        public void SetNetworkConfigurationPreset(string preset, string profile, List<string> modifiedPresetList)
        {
            remObj.SetNetworkConfigurationPreset(preset, profile, modifiedPresetList);
        }

        public List<string> GetNetworkConfigurationPresets()
        {
            return remObj.GetNetworkConfigurationPresets();
        }
        
        public void CommitAndReboot()
        {
            remObj.CommitAndReboot();
        }

        public UInt32[] GetLegalChannels(UInt32 currentChannel)
        {
            return remObj.GetLegalChannels(currentChannel);
        }

        /// <summary>
        /// The only method that catches. Any failure, remote or local, comes back as null, so null
        /// means the version is unknown.
        /// </summary>
        public string GetSOMImageVersion()
        {
            try
            {
                return remObj.GetSOMImageVersion();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool isDotNet4Installed()
        {
            return remObj.IsDotNet4Installed();
        }

        public bool disableEWF()
        {
            return remObj.DisableEWF();
        }

        public bool enableEWF()
        {
            return remObj.EnableEWF();
        }

        public bool commitanddisableEWF()
        {
            return remObj.CommitanddisableEWF();
        }

        public string startDotNetInstall()
        {
            return remObj.StartDotNetInstall();
        }

        #region IPatchService implementation... 

        /// <summary>
        /// Run the old installation instead of the new one
        /// </summary>
        /// <param name="runOld">Run old when True, new run when false</param>
        public void RunOldInstallation(bool runOld)
        {
            // Forwards the flag unchanged. The server decides which installation it runs.
            remObj.RunOldInstallation(runOld);
        }


        /// <summary>
        /// if True, the patch service will run the old installation
        /// </summary>
        /// <returns>running the legacy version</returns>
        public bool IsRunningOldInstallation()
        {
            return remObj.IsRunningOldInstallation();
        }

        public string GetOldInstallationVersion()
        {
            return remObj.GetOldInstallationVersion();
        }

        public string GetSimSWInstallationVersion()
        {
            return remObj.GetSimSWInstallationVersion();
        }

        public bool UninstallLegacyVersion()
        {
            return remObj.UninstallLegacyVersion();
        }
        #endregion


        public bool PlaySound(string path)
        {
            return remObj.PlaySound(path);
        }

        public void PlayDings(int count)
        {
            remObj.PlayDings(count);
        }

        #region ManikinScript

        /// <summary>
        /// Run a ManikinScript on the SOM
        /// </summary>
        /// <param name="script">Script to run</param>
        /// <param name="timeout">Timeout in milliseconds</param>
        /// <param name="res">Result if any</param>
        /// <param name="err">Error</param>
        /// <returns>Success</returns>
        public bool RunScript(string script, int timeout, out string res, out string err)
        {
            // res and err are filled on return from the remote side. timeout travels to the server
            // as a plain argument and is separate from the channel timeout.
            return remObj.RunScript(script, timeout, out res, out err);
        }

        #endregion

        #region IInstallationRequirements implementation...

        public List<UnifiedTools_CS.PatchProductInfo> GetInstalledProducts()
        {
            return remObj.GetInstalledProducts();
        }

        public void EvaluateProductInfo(string filename, UnifiedTools_CS.PatchProductInfo info, out string installedVersion, out bool installationAllowed)
        {
            // filename and info travel as call arguments, and the installed version and permission
            // come back through the out parameters.
            remObj.EvaluateProductInfo(filename, info, out installedVersion, out installationAllowed);
        } 
        #endregion
    }
}

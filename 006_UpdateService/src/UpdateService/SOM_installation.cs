/*
 * Implements the ActiveDevice contract for a server-side installer. Installer data and install
 * requests are forwarded to the ControlNSIS singleton, while version queries read DisplayVersion
 * from an uninstall entry under HKLM. StartInstall sets Program.UpdateRunning and Disconnect
 * clears it, so process monitoring stays paused from the start of an install until the client
 * disconnects. InitializeUpdate and the CRC overload of EndUpdate always return false, and
 * SetParameter ignores its arguments.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.Remoting;
using Microsoft.Win32;
using IWshRuntimeLibrary;

namespace UpdateService
{
	class SOM_installation : ActiveDevice
	{

        #region ActiveDevice Members

        /// <summary>
        /// Initializes the update.
        /// </summary>
        public bool InitializeUpdate()
        {
            return false;
        }

        /// <summary>
        /// Signs off the update
        /// </summary>
        /// <param name="Crc">Crc-16 value that should be matched to the software for correctness</param>
        /// <returns>true, if everything suceeded, otherwise false.</returns>
        public bool EndUpdate(UInt16 Crc)
        {
            // Always false; only the parameterless EndUpdate does any work for this device.
            return false;
        }


        /// <summary>
        /// Tells we should end this update (we sent all data we wanted)
        /// </summary>
        /// <returns></returns>
        public bool EndUpdate()
        {
            return ControlNSIS.Instance.CloseNSIS();
        }

        /// <summary>
        /// Sets a parameter for a software update
        /// </summary>
        /// <param name="key">Key of the parameter</param>
        /// <param name="value">Value of the parameter</param>
        public void SetParameter(string key, string value)
        {
        }

        public string GetVer()
        {
            // DisplayVersion must hold at least four dot-separated integers. int.Parse drops
            // leading zeros, so "3.01.002.0045" yields "Server;-;3.1.2 (Build 45)". A missing key
            // or value, or too few or non-numeric parts, throws to the caller.
            string[] Ver = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\SimSW SAPS SOM install").GetValue("DisplayVersion").ToString().Split('.');
            StringBuilder strReturn = new StringBuilder();
            strReturn.Append("Server;-;");
            strReturn.Append(int.Parse(Ver[0]).ToString());
            strReturn.Append('.');
            strReturn.Append(int.Parse(Ver[1]).ToString());
            strReturn.Append('.');
            strReturn.Append(int.Parse(Ver[2]).ToString());
            strReturn.Append(" (Build ");
            strReturn.Append(int.Parse(Ver[3]).ToString());
            strReturn.Append(')');
            return strReturn.ToString();
        }

        public string GetVerQuick()
        {
            return GetVer();
        }

        /// <summary>
        /// Returns the unparsed dot-separated parts, with no prefix or build formatting, so callers
        /// can compare the components themselves.
        /// </summary>
        public string[] GetVerRaw()
        {
            return Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\SimSW SAPS SOM install").GetValue("DisplayVersion").ToString().Split('.');
        }

        public string GetBootLoaderVer()
        {
            return null;
        }

        /// <summary>
        /// Whether the received installer bytes were stored is whatever
        /// ControlNSIS.saveInstallerTodisk reports.
        /// </summary>
        public bool TransferData(byte[] data)
        {
            return ControlNSIS.Instance.saveInstallerTodisk(data);
        }

        /// <summary>
        /// Clearing the flag lets SystemMonitor resume its silence counters, which stayed frozen
        /// for the whole install.
        /// </summary>
        public void Disconnect()
        {
            Program.UpdateRunning = false;
        }


        /// <summary>
        /// Starts an install with the accompaning .nsis script file
        /// </summary>
        /// 
        /// <returns> empty string if op. was ok, otherwise an error string
        /// </returns>
        public string StartInstall()
        {
            // Set before the install starts so the monitor's restart logic is already paused when
            // the installer runs.
            Program.UpdateRunning = true;
            return ControlNSIS.Instance.startInstall();
        }

        public string StartInstall(string path)
        {
            Program.UpdateRunning = true;
            return ControlNSIS.Instance.startInstall(path);
        }

        public string GetProgressStatus()
        {
            return ControlNSIS.Instance.GetProgressStatus();
        }

        /// <summary>
        /// Builds a shell link through the Windows Script Host COM object; the .lnk file is written
        /// to shortcutPath joined with shortcutName.
        /// </summary>
        public static void CreateShortcut(string shortcutName, string shortcutPath, string executablePath, string arguments)
        {
            WshShellClass shell = new WshShellClass();
            IWshShortcut shortCut = (IWshShortcut)shell.CreateShortcut(shortcutPath + Path.DirectorySeparatorChar + shortcutName + ".lnk");
            shortCut.TargetPath = executablePath;
            shortCut.Arguments = arguments;
            shortCut.Description = shortcutName;
            shortCut.IconLocation = executablePath + ",0"; // icon is first in exe file
            shortCut.Save();
        }

        #endregion

    }
}

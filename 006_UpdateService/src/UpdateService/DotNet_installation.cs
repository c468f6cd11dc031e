/*
 * Acts as the update device for the framework itself. The version comes from the framework's
 * registry key, data transfer and installation are handed to ControlDotNetInstaller, and
 * Program.UpdateRunning is set when an install starts and cleared on Disconnect. EndUpdate without
 * a CRC goes to ControlNSIS.CloseNSIS, and the other update steps are no-ops that return false or
 * null.
 */
using System;
using System.Text;
using Microsoft.Win32;

namespace UpdateService {
    class DotNet_installation : ActiveDevice{
		public bool InitializeUpdate()
		{
			return false;
		}

		public void SetParameter(string key, string value)
		{
		}

		public bool EndUpdate(ushort Crc)
		{
			return false;
		}

		public bool EndUpdate()
		{
			return ControlNSIS.Instance.CloseNSIS();
		}

		public string GetVer()
		{
			// protocol: start with name of productname;'-';major;'.';minor
			string[] versionRaw = GetVerRaw();
			// For example, registry value "4.0.30319" gives "Server;-;4.0.30319 (Build 0)";
			// int.Parse drops leading zeros, so "03" becomes "3".
			StringBuilder retString = new StringBuilder();
			retString.Append("Server;-;");
			retString.Append(int.Parse(versionRaw[0]).ToString()); // hack. just rewrite the string to Int to get rid of annoying 03 prefix
			retString.Append('.');
			retString.Append(int.Parse(versionRaw[1]).ToString()); // same here
			retString.Append('.');
			retString.Append(int.Parse(versionRaw[2]).ToString()); // and here
			retString.Append(" (Build ");
			retString.Append(int.Parse(versionRaw.Length > 3 ? versionRaw[3] : "0").ToString()); // and here (the .NET 4 version has 3 parts)
			retString.Append(')');

			return retString.ToString();
		}

		public string GetVerQuick()
		{
			return GetVer();
		}

		public string[] GetVerRaw()
		{
			// send the current running version of NET4
			string myVersion = "0.0.0.0";
			try
			{
				RegistryKey netfxKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", RegistryKeyPermissionCheck.ReadSubTree);
				using (netfxKey) 
				{
					myVersion = netfxKey.GetValue("Version").ToString();
				}
			}
			catch {} // ugly to not to differ from failure from false

			return myVersion.ToString().Split(new char[] { '.' });

		}

		public string GetBootLoaderVer()
		{
			return null;
		}

		public bool TransferData(byte[] data)
		{
			return ControlDotNetInstaller.Instance.saveInstallerTodisk(data);
		}

        public void Disconnect()
        {
            // Clears the flag that StartInstall set.
            Program.UpdateRunning = false;
        }


		public string StartInstall()
		{
			// The flag is set before the install begins, so it is already true during the 2-second
			// wait inside startInstall.
			Program.UpdateRunning = true;
			return ControlDotNetInstaller.Instance.startInstall();
		}

		public string StartInstall(string path)
		{
			Program.UpdateRunning = true;
			return ControlDotNetInstaller.Instance.startInstall(path);
		}

		public string GetProgressStatus()
		{
			return ControlDotNetInstaller.Instance.GetProgressStatus();
		}


	}
}

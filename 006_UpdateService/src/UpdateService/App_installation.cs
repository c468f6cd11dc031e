/*
 * Implements ActiveDevice for one installable application: versions are read from the registry,
 * and installer bytes are saved and run through ControlNSIS or ControlDotNetInstaller. The
 * constructor picks the newest product description stored as XML in the per-user update folder
 * whose PatchName equals the given name, and that info drives GetVer and GetVerRaw. The extension
 * chooses the controller: exactly .exe selects ControlNSIS and anything else
 * ControlDotNetInstaller. Program.UpdateRunning is set when an install starts and cleared by
 * Disconnect.
 */
using System;
using System.IO;
using System.Text;
using System.Management;
using System.Xml.Serialization;

namespace UpdateService
{
    public class App_installation : ActiveDevice
    {
        String name;
        string filenameWithoutExtension;
        String extension;
        /// <summary>
        /// Stays null when no XML file matches name, and GetVer and GetVerRaw then throw
        /// NullReferenceException.
        /// </summary>
        UnifiedTools_CS.PatchProductInfo info;

        String thirdPartFolder;
        public App_installation(String aName, string anExtension) 
        {
            name = aName;
            extension = anExtension;
            // A folder under the current user's application data directory. It is created on first
            // use, so GetFiles below cannot fail on a missing folder.
            thirdPartFolder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zalrevel Medical"), "ApplicationUpdates");

            XmlSerializer serializer = new XmlSerializer(typeof(UnifiedTools_CS.PatchProductInfo));

            Version highestVersion = new Version(0, 0, 0, 0);

            if (!Directory.Exists(thirdPartFolder))
            {
                Directory.CreateDirectory(thirdPartFolder);
            }
            String [] allXmls = Directory.GetFiles(thirdPartFolder, "*.xml");
            foreach (String file in allXmls)
            {
                try
                {
                    // A file that fails to deserialise, or whose Version string the Version
                    // constructor rejects, is logged to the event log and skipped.
                    UnifiedTools_CS.PatchProductInfo currInfo = (UnifiedTools_CS.PatchProductInfo)serializer.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(File.ReadAllText(file))));
                    Version currVersion = new Version(currInfo.Version);
                    if(currInfo.PatchName == name && currVersion > highestVersion) 
                    {
                        info = currInfo;
                        highestVersion = currVersion;
                    }
                }
                catch (Exception e)
                {
                 System.Diagnostics.EventLog.WriteEntry("UpdateService_Zalrevel", "Exception while looking for module : " + e.ToString());
                }


            }
        }

        /// <summary>
        /// Keys must arrive in order: filename sets the base name, and a later info is written as
        /// that name plus .xml in the update folder. If filename was never set, the null base name
        /// concatenates to just .xml. Any other key is only logged.
        /// </summary>
        public void SetParameter(string key, string value)
        {
               System.Diagnostics.EventLog.WriteEntry("UpdateService_Zalrevel", "Setting parameter " + key + " for " + name);
               if (key == "filename")
               {
                   filenameWithoutExtension = value;
               }
               else if (key == "info")
               {
                   File.WriteAllText(GetPathInUpdateFolder(filenameWithoutExtension + ".xml"), value);                   
               }
        }

        /// <summary>
        /// Resolves fileName against the update folder and throws ArgumentException for anything
        /// that lands outside it; for example, ..\other.xml resolves into the parent folder. The
        /// trailing separator is added first, so a sibling folder whose name merely starts with the
        /// same text, such as ApplicationUpdatesOld, fails the prefix test.
        /// </summary>
        private string GetPathInUpdateFolder(string fileName)
        {
            string folder = Path.GetFullPath(thirdPartFolder);
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                folder += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(folder, fileName));
            if (!fullPath.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("File name must refer to a file inside the update folder: " + fileName);
            }
            return fullPath;
        }

        public bool InitializeUpdate()
        {
            return false;
        }
        public bool EndUpdate(ushort Crc)
        {
            return false;
        }

        public bool EndUpdate()
        {
            return ControlNSIS.Instance.CloseNSIS();
        }

        /// <summary>
        /// Splits InstalledVersionRegistryLocation at its last backslash into a key and a value
        /// name; for example, HKEY_LOCAL_MACHINE\Software\App\Version gives the key ending in App
        /// and the value name Version. A missing key or value yields an empty version, and a
        /// location with no backslash throws ArgumentOutOfRangeException. The reply has the form
        /// name;-;version.
        /// </summary>
        public String GetVer()
        {
            // a registry path is split at its last backslash (Path splits at '\\' only on Windows)
            String key = info.InstalledVersionRegistryLocation.Substring(0, info.InstalledVersionRegistryLocation.LastIndexOf('\\'));
            String value = info.InstalledVersionRegistryLocation.Substring(info.InstalledVersionRegistryLocation.LastIndexOf('\\') + 1);
            String version = Convert.ToString(Microsoft.Win32.Registry.GetValue(key, value, ""));
            return name + ";-;" + version;
        }

        public String GetVerQuick()
        {
            return GetVer();
        }

        public String[] GetVerRaw()
        {
            // a registry path is split at its last backslash (Path splits at '\\' only on Windows)
            String key = info.InstalledVersionRegistryLocation.Substring(0, info.InstalledVersionRegistryLocation.LastIndexOf('\\'));
            String value = info.InstalledVersionRegistryLocation.Substring(info.InstalledVersionRegistryLocation.LastIndexOf('\\') + 1);
            // Splits the registry version at dots, so 2.5.1 gives three parts and an empty version
            // gives one empty part.
            return Convert.ToString(Microsoft.Win32.Registry.GetValue(key, value, "")).Split('.');
        }

        public String GetBootLoaderVer()
        {
                return null;
        }

        public bool TransferData(byte[] data)
        {
            System.Diagnostics.EventLog.WriteEntry("UpdateService_Zalrevel", "Transfer data of type " + extension + " for " + name);
            try
            {

                // The extension check is exact and case-sensitive, so .EXE goes to
                // ControlDotNetInstaller. Any exception is logged and turned into a false result.
                if (extension == ".exe")
                {
                    return (ControlNSIS.Instance.saveInstallerTodisk(data));
                }
                else
                {
                    return (ControlDotNetInstaller.Instance.saveInstallerTodisk(data));
                   
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.EventLog.WriteEntry("UpdateService_Zalrevel", "Exception during transfer for " + name + ": " + e.ToString());
            }
            return false;
        }

        public void Disconnect()
        {
            Program.UpdateRunning = false;
        }

        
        public string StartInstall()
        {
            // The running flag is set before the controller starts, and only Disconnect clears it.
            Program.UpdateRunning = true;
            String val = "";

                if (extension == ".exe")
                {
                    val = ControlNSIS.Instance.startInstall();
                }
                else
                {
                    val = ControlDotNetInstaller.Instance.startInstall();
                }
           
            return val;
        }

        public string StartInstall(string path)
        {
            Program.UpdateRunning = true;
            if (extension == ".exe")
            {
                return ControlNSIS.Instance.startInstall(path);
            }
            else
            {
                return ControlDotNetInstaller.Instance.startInstall(path);
            }
        }

        public string GetProgressStatus()
        {

                if (extension == ".exe")
                {
                    return ControlNSIS.Instance.GetProgressStatus();
                }
                else
                {
                    return ControlDotNetInstaller.Instance.GetProgressStatus();
                }
  
    
        }
    }
}

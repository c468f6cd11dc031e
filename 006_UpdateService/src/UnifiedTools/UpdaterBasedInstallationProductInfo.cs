using Microsoft.Win32;

namespace UnifiedTools
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Specific class for InstallationProduct using the normal updater
    /// </summary>
    public class UpdaterBasedInstallationProductInfo : InstallationProductInfo
    {
        private string updateURL = "";

        private string updateVersionURL = "";

        private string fullUpdaterURL = "";

        private string fullUpdaterVersionURL = "";

        private string title = "";

        private string regVersion = "";

        private string regMain = "";

        private string launch = "";

        private Version currentVersion = new Version("0.0.0.0");

        private string sCurrentVersion = "";

        private string icon = "";

        private string AutoUpdaterSubPath;

        private string infoURL = "";

        /// <summary>
        /// Gets the installed version read by InitializeAutoUpdate
        /// </summary>
        public Version CurrentVersion
        {
            get { return this.currentVersion; }
        }

        /// <summary>
        /// Gets the installed version text read by InitializeAutoUpdate
        /// </summary>
        public string CurrentVersionString
        {
            get { return this.sCurrentVersion; }
        }

        /// <summary>
        /// Gets or sets Path to find the installation path from
        /// </summary>
        private string PathRegistryPath { get; set; }

        /// <summary>
        /// Gets or sets Path to find the installed version
        /// </summary>
        private string PathRegValue { get; set; }

        /// <summary>
        /// Gets or sets Path to find the installation version
        /// </summary>
        private string VersionRegistryPath { get; set; }

        /// <summary>
        /// Gets or sets Path to find the version value
        /// </summary>
        private string VersionRegValue { get; set; }

        /// <summary>
        /// Default c'tor
        /// </summary>
        public UpdaterBasedInstallationProductInfo()
            : base()
        {
        }

        /// <summary>
        /// C'tor with all internal data
        /// </summary>
        /// <param name="aName">Product Name</param>
        /// <param name="aMainRegPath">Registry key to read</param>
        /// <param name="aVersionRegPath">Path to find the installation version</param>
        /// <param name="aVersionRegValue">Path to find the version value</param>
        /// <param name="aPathRegPath">Path to find the installation path</param>
        /// <param name="aPathRegValue">Path to find the installed version</param>
        /// <param name="aSubInstallers">If set to a value != null, the sub Installers will not be queried in this section (for BC7 which does a lot of installers within three different registry values needed to be hardcoded)</param>
        /// <param name="aPathToUpdaterFile">If set to a value != null it will be appended to the Installation Path to find the updater file</param>
        public UpdaterBasedInstallationProductInfo(
            string aName,
            string aMainRegPath,
            string aVersionRegPath,
            string aVersionRegValue,
            string aPathRegPath,
            string aPathRegValue,
            List<InstallationManager.InstallationEnum> aSubInstallers = null,
            string aPathToUpdaterFile = null)
            : this()
        {
            if (aSubInstallers != null)
            {
                this.SubInstallers = aSubInstallers;
            }
            else
            {
                this.SubInstallers = new List<InstallationManager.InstallationEnum>();
            }

            this.AutoUpdaterSubPath = aPathToUpdaterFile;
            this.ProductName = aName;
            this.PathRegistryPath = aPathRegPath;
            this.VersionRegistryPath = aVersionRegPath;
            this.PathRegValue = aPathRegValue;
            this.VersionRegValue = aVersionRegValue;
            this.MainRegistryPath = aMainRegPath;
            try
            {
                if (this.PathRegistryPath != null)
                {
                    // A leading "@" means the rest is a folder relative to Program Files. The x86
                    // folder is tried first, then the native Program Files folder.
                    if (this.PathRegistryPath.StartsWith("@"))
                    {
                        this.InstallPath = System.IO.Path.Combine(ProgramFilesx86(), this.PathRegistryPath.Substring(1));
                        if (!Directory.Exists(this.InstallPath))
                        {
                            this.InstallPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles), this.PathRegistryPath.Substring(1));
                        }
                    }
                    else
                    {
                        // The value may hold a quoted path or a path to a file rather than a
                        // folder. Both cases are cut down to a plain directory below.
                        this.InstallPath = GetRegistryValue(this.PathRegistryPath, this.PathRegValue);
                        //Some windows products will return the entire Uninstall path. We don't want that, only the path
                        if (!string.IsNullOrEmpty(this.InstallPath) && this.InstallPath.StartsWith("\"") && this.InstallPath.EndsWith("\""))
                        {
                            this.InstallPath = this.InstallPath.Substring(1, this.InstallPath.Length - 2);
                        }

                        if (!string.IsNullOrEmpty(this.InstallPath) && !System.IO.Directory.Exists(this.InstallPath))
                        {
                            this.InstallPath = System.IO.Path.GetDirectoryName(this.InstallPath);
                        }
                    }
                }
            }
            catch
            {
                // ok
            }

            // Installed is true only when the path is non-empty and the directory exists. Any
            // exception above leaves InstallPath as it was.
            this.Installed = this.InstallPath != null && this.InstallPath != "" && Directory.Exists(this.InstallPath);

            if (this.Installed)
            {
                // patch install path for single files
                if (File.Exists(this.InstallPath) && !Directory.Exists(this.InstallPath))
                {
                    this.InstallPath = Path.GetDirectoryName(this.InstallPath);
                }

                // The regular case is either a number of values or straight up one value 
                if (VersionRegistryPath.StartsWith("#"))
                {
                    // So here we have a different case, the complex version where we look for a registry entry YY
                    // in subtree X to identify the key where the installation info is located, from there we can receive
                    // the version information
                    try
                    {
                        // The "#" form is parsed as "#<valueName>:<expected>#<key path>": the
                        // value name ends at the first colon, the expected text at the next '#',
                        // and the rest is the key path. For
                        // "#Name:Foo#HKEY_LOCAL_MACHINE\SOFTWARE\X", valueName is "Name", expected
                        // is "Foo" and the path is "SOFTWARE\X".
                        string aValue = VersionRegistryPath.Substring(1);
                        string bValue = aValue.Substring(0, aValue.IndexOf(":"));
                        aValue = aValue.Substring(bValue.Length + 1);
                        string compareValue = aValue.Substring(0, aValue.IndexOf('#'));
                        aValue = aValue.Substring(compareValue.Length + 1);

                        // strip HK at the start
                        if (aValue.StartsWith("HKEY_LOCAL_MACHINE\\"))
                        {
                            aValue = aValue.Substring("HKEY_LOCAL_MACHINE\\".Length);
                        }

                        Microsoft.Win32.RegistryKey r = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(aValue);
                        string[] subNames = r.GetSubKeyNames();

                        // look in all subkeys for the entry
                        foreach (string name in subNames)
                        {
                            Microsoft.Win32.RegistryKey subKeyver2 = r.OpenSubKey(name);
                            try
                            {
                                object oValue = subKeyver2.GetValue(bValue);
                                // see if the key to be evaluated has an entry with the right value
                                if (oValue != null)
                                {
                                    if ((string)oValue == compareValue)
                                    {
                                        // this is the right value, check the version
                                        this.Version = (string)subKeyver2.GetValue(this.VersionRegValue);
                                        // we're done here, exit loop
                                        break;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    this.Version = GetRegistryValue(this.VersionRegistryPath, this.VersionRegValue);
                }

                // An install folder alone does not count as installed. Without a non-empty version
                // string from the registry, Installed is set back to false.
                this.Installed = this.Version != null && this.Version != "";
            }
        }

        /// <summary>
        /// Helper function to get to the right program files folder
        /// </summary>
        /// <returns>Unrealiable Program files path</returns>
        private static string ProgramFilesx86()
        {
            // On a 64-bit process, or on a 32-bit process running on a 64-bit OS (where
            // PROCESSOR_ARCHITEW6432 is set), the x86 folder lives in "ProgramFiles(x86)".
            // Otherwise plain "ProgramFiles" is already the x86 folder.
            if (8 == IntPtr.Size
                || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }

            return Environment.GetEnvironmentVariable("ProgramFiles");
        }

        /// <summary>
        /// Initializes updates for all normal Installers that have a Updater.txt in their installation directory
        /// </summary>
        /// <returns>Whether could setup a auto update</returns>
        public override bool InitializeAutoUpdate()
        {
            // The updater sub path is appended only when both parts exist. If there is no install
            // path, the sub path is used on its own, and after that the current directory is used.
            string installationpath = (this.AutoUpdaterSubPath == null || this.InstallPath == null) ? this.InstallPath : System.IO.Path.Combine(this.InstallPath, this.AutoUpdaterSubPath);

            // same code is called by LSH so there are cases where no ConfigUtilities will be installed
            // set it to the current dir in this case
            if (installationpath == null && this.AutoUpdaterSubPath != null)
            {
                installationpath = this.AutoUpdaterSubPath;
            }

            if (installationpath == null)
            {
                installationpath = System.IO.Directory.GetCurrentDirectory();
            }

            if (installationpath != null && File.Exists(System.IO.Path.Combine(installationpath, "./Updater.txt")))
            {
                string[] lines = System.IO.File.ReadAllLines(System.IO.Path.Combine(installationpath, "./Updater.txt"));
                string[] launchArgs = System.Environment.GetCommandLineArgs();
                // Lines from Updater.txt come first and command-line arguments after them. Every
                // match assigns its field, so a key given on the command line overrides the same
                // key from the file.
                List<string> parseArgs = new List<string>();
                foreach (string s in lines)
                {
                    parseArgs.Add(s);
                }

                foreach (string s in launchArgs)
                {
                    parseArgs.Add(s);
                }

                foreach (string s in parseArgs)
                {
                    if (s.StartsWith("versionUrl=", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.updateVersionURL = s.Substring("versionUrl=".Length);
                    }
                    else if (s.StartsWith("downloadUrl=", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.updateURL = s.Substring("downloadUrl=".Length);
                    }
                    else if (s.StartsWith("bigVersionUrl=", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.fullUpdaterVersionURL = s.Substring("bigVersionUrl=".Length);
                    }
                    else if (s.StartsWith("bigDownloadUrl=", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.fullUpdaterURL = s.Substring("bigDownloadUrl=".Length);
                    }
                    else if (s.StartsWith("title=", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.title = s.Substring("title=".Length);
                    }
                    else if (s.StartsWith("regVersion=", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.regVersion = s.Substring("regVersion=".Length);
                    }
                    else if (s.StartsWith("regMain=", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.regMain = s.Substring("regMain=".Length);
                    }
                    else if (s.StartsWith("launch=", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.launch = s.Substring("launch=".Length);
                    }
                    else if (s.StartsWith("icon=", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.icon = s.Substring("icon=".Length);
                    }
                    else if (s.StartsWith("infoURL=", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.infoURL = s.Substring("infoURL=".Length);
                    }
                }

                this.Icon = icon;
                this.MainExecutable = launch;
                if (this.ProductName == null)
                {
                    this.ProductName = title;
                }

                // regVersion and regMain fill in for each other, so giving one of them is enough.
                // If both are empty, they stay empty.
                if (regVersion == "" && regMain != "")
                {
                    regVersion = regMain;
                }

                if (regMain == "" && regVersion != "")
                {
                    regMain = regVersion;
                }

                // A registry path passed to the constructor takes priority over the one from
                // Updater.txt.
                if (this.MainRegistryPath == null)
                {
                    this.MainRegistryPath = regMain;
                }

                // explicitly add "?" here to make it as clear as possible: the params start here
                if (!updateVersionURL.Contains("?"))
                {
                    updateVersionURL += "?";
                }

                updateVersionURL += "rnd=" + Guid.NewGuid().ToString();

                if (!updateURL.Contains("?"))
                {
                    updateURL += "?";
                }

                updateURL += "rnd=" + Guid.NewGuid().ToString();

                if (!fullUpdaterVersionURL.Contains("?"))
                {
                    fullUpdaterVersionURL += "?";
                }

                fullUpdaterVersionURL += "rnd=" + Guid.NewGuid().ToString();

                if (!fullUpdaterURL.Contains("?"))
                {
                    fullUpdaterURL += "?";
                }

                fullUpdaterURL += "rnd=" + Guid.NewGuid().ToString();

                Microsoft.Win32.RegistryKey registrykey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regMain, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree);
                this.currentVersion = new Version();

                if (registrykey != null)
                {
                    try
                    {
                        // The Version value under regMain is read first. If this fails or yields
                        // 0.0, the DisplayVersion value under regVersion is tried below.
                        string sValue = registrykey.GetValue("Version").ToString();
                        this.sCurrentVersion = sValue;

                        // patch sales console version number, its just one number
                        if (sValue.Trim().EndsWith("."))
                        {
                            sValue = sValue.Trim() + "0\r\n";
                        }

                        // Remove text from the version (for example Version 6.1.19 _64 bit
                        if (sValue.Contains("_"))
                        {
                            sValue = sValue.Substring(0, sValue.IndexOf("_"));
                        }

                        int pos = sValue.IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });

                        this.currentVersion = new Version(sValue.Substring(pos));
                    }
                    catch
                    {
                    }
                }

                // new Version() is 0.0, which means nothing parseable was found under regMain.
                if (this.currentVersion == new Version())
                {
                    registrykey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regVersion, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree);
                    try
                    {
                        string sValue = registrykey.GetValue("DisplayVersion").ToString();
                        this.sCurrentVersion = sValue;

                        // patch sales console version number, its just one number
                        if (sValue.Trim().EndsWith("."))
                        {
                            sValue = sValue.Trim() + "0\r\n";
                        }

                        // Remove text from the version (for example Version 6.1.19 _64 bit
                        if (sValue.Contains("_"))
                        {
                            sValue = sValue.Substring(0, sValue.IndexOf("_"));
                        }

                        int pos = sValue.IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });

                        this.currentVersion = new Version(sValue.Substring(pos));
                        // A readable DisplayVersion counts as installed even if the constructor
                        // decided otherwise.
                        this.Installed = true;
                    }
                    catch
                    {
                    }
                }

                // This returns true whenever Updater.txt exists, even if no version could be read.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Retrieve the Update Zip or Setup.exe URL
        /// </summary>
        /// <param name="fullUpdate">If tru get links to the big update file</param>
        /// <param name="location">Which location to query for</param>
        /// <param name="customBetaLocation">Custom Beta Internal name</param>
        /// <returns>Url with the file</returns>
        public override string GetUpdateDownloadURL(bool fullUpdate, AutoUpdateLocationEnum location, string customBetaLocation = null)
        {
            string fileUrl = null;

            if (fullUpdate)
            {
                fileUrl = this.fullUpdaterURL;
            }
            else
            {
                fileUrl = this.updateURL;
            }

            // Beta switches "/release/" to "/dev/". A custom beta name is inserted directly after
            // "/Updates/" with no separator, so the caller must include any trailing slash.
            switch (location)
            {
                case AutoUpdateLocationEnum.Beta:

                    if (string.IsNullOrEmpty(customBetaLocation))
                    {
                        fileUrl = fileUrl.Replace("/release/", "/dev/");
                    }
                    else
                    {
                        fileUrl = fileUrl.Replace("/release/", "/dev/").Replace("/Updates/", "/Updates/" + customBetaLocation);
                    }

                    break;
                case AutoUpdateLocationEnum.Dev:
                    // Dev requires the decrypted value to pass the prefix check and contain a
                    // colon; otherwise no URL is returned. The text before the first colon
                    // replaces the "/Updates/" segment, and the text after it is inserted before
                    // ".exe" and ".txt". With "A:b", ".../Updates/x.exe" becomes ".../A/xb.exe".
                    string rValue = Decrypt(customBetaLocation);
                    if (rValue.StartsWith("Up") && rValue.Substring(2).StartsWith("da") && rValue.Substring(4).StartsWith("te") && rValue.Substring(6).StartsWith("s") && rValue.IndexOf(":") >= 0)
                    {
                        // url hack for customers only:
                        // checks if string is valid and performs url extension on it
                        string aValue = fileUrl.Replace("software", "devsoftware").Replace("/release/", "/dev/")
                            .Replace("/Updates/", "/" + rValue.Substring(0, rValue.IndexOf(":")) + "/")
                            .Replace(".exe", rValue.Substring(rValue.IndexOf(":") + 1) + ".exe")
                            .Replace(".txt", rValue.Substring(rValue.IndexOf(":") + 1) + ".txt");
                        // The inserted suffix can land after "_version", so "_version" is moved
                        // back to just before ".txt". For example, "x_versionb.txt" becomes
                        // "xb_version.txt".
                        if (aValue.Contains("_version") && aValue.Contains(".txt"))
                        {
                            aValue = aValue.Replace("_version", string.Empty).Replace(".txt", "_version.txt");
                        }

                        fileUrl = aValue;
                    }
                    else
                    {
                        return null;
                    }

                    break;
                default:
                    break;
            }

            return fileUrl;
        }

        /// <summary>
        /// Retrieve the URL with the plain text version numbers
        /// </summary>
        /// <param name="fullUpdate">If tru get links to the big update file</param>
        /// <param name="location">Which location to query for</param>
        /// <param name="customBetaLocation">Custom Beta Internal name</param>
        /// <returns>Url with the version number</returns>
        public override string GetUpdateVersionURL(bool fullUpdate, AutoUpdateLocationEnum location, string customBetaLocation = null)
        {
            string fileUrl = null;

            if (fullUpdate)
            {
                fileUrl = this.fullUpdaterVersionURL;
            }
            else
            {
                fileUrl = this.updateVersionURL;
            }

            switch (location)
            {
                case AutoUpdateLocationEnum.Beta:

                    if (string.IsNullOrEmpty(customBetaLocation))
                    {
                        fileUrl = fileUrl.Replace("/release/", "/dev/");
                    }
                    else
                    {
                        fileUrl = fileUrl.Replace("/release/", "/dev/").Replace("/Updates/", "/Updates/" + customBetaLocation);
                    }

                    break;
                case AutoUpdateLocationEnum.Dev:
                    // Same Dev rewrite as the download URL. The version and download links must
                    // stay in step or the version file will not match the download.
                    string rValue = Decrypt(customBetaLocation);
                    if (rValue.StartsWith("Up") && rValue.Substring(2).StartsWith("da") && rValue.Substring(4).StartsWith("te") && rValue.Substring(6).StartsWith("s") && rValue.IndexOf(":") >= 0)
                    {
                        // url hack for customers only:
                        // checks if string is valid and performs url extension on it
                        string aValue = fileUrl.Replace("software", "devsoftware").Replace("/release/", "/dev/")
                            .Replace("/Updates/", "/" + rValue.Substring(0, rValue.IndexOf(":")) + "/")
                            .Replace(".exe", rValue.Substring(rValue.IndexOf(":") + 1) + ".exe")
                            .Replace(".txt", rValue.Substring(rValue.IndexOf(":") + 1) + ".txt");
                        if (aValue.Contains("_version") && aValue.Contains(".txt"))
                        {
                            aValue = aValue.Replace("_version", string.Empty).Replace(".txt", "_version.txt");
                        }

                        fileUrl = aValue;
                    }
                    else
                    {
                        return null;
                    }

                    break;
                default:
                    break;
            }

            return fileUrl;
        }

        /// <summary>
        /// Returns the update information URL depending on the location
        /// </summary>
        /// <param name="location">Which location to report</param>
        /// <param name="customBetaLocation">Custom Beta Internal name</param>
        /// <returns>Information URL</returns>
        public override string GetUpdateInformationURL(AutoUpdateLocationEnum location, string customBetaLocation = null)
        {
            string fileUrl = this.infoURL;

            switch (location)
            {
                case AutoUpdateLocationEnum.Beta:

                    if (string.IsNullOrEmpty(customBetaLocation))
                    {
                        fileUrl = fileUrl.Replace("/release/", "/dev/");
                    }
                    else
                    {
                        fileUrl = fileUrl.Replace("/release/", "/dev/").Replace("/Updates/", "/Updates/" + customBetaLocation);
                    }

                    break;
                case AutoUpdateLocationEnum.Dev:
                    // Same Dev rewrite, applied to the information URL.
                    string rValue = Decrypt(customBetaLocation);

                    if (rValue.StartsWith("Up") && rValue.Substring(2).StartsWith("da") && rValue.Substring(4).StartsWith("te") && rValue.Substring(6).StartsWith("s") && rValue.IndexOf(":") >= 0)
                    {
                        // url hack for customers only:
                        // checks if string is valid and performs url extension on it
                        string aValue = fileUrl.Replace("software", "devsoftware").Replace("/release/", "/dev/")
                            .Replace("/Updates/", "/" + rValue.Substring(0, rValue.IndexOf(":")) + "/")
                            .Replace(".exe", rValue.Substring(rValue.IndexOf(":") + 1) + ".exe")
                            .Replace(".txt", rValue.Substring(rValue.IndexOf(":") + 1) + ".txt");
                        if (aValue.Contains("_version") && aValue.Contains(".txt"))
                        {
                            aValue = aValue.Replace("_version", string.Empty).Replace(".txt", "_version.txt");
                        }

                        fileUrl = aValue;
                    }
                    else
                    {
                        return null;
                    }

                    break;
                default:
                    break;
            }

            return fileUrl;
        }
    }
}

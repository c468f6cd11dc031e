/*
 * Resolves per-product configuration: app settings with defaults, storage folders that are created
 * on demand, and a device identifier built from licensing hardware ids. Get caches one Config per
 * product name and runs InitDeviceId on it once, which records the product name that the folder
 * methods use and fills the device id and external hardware id list. DeviceId,
 * GetExternalLicensingHardwareIds and CreateExternalLicensingHardwareId throw SyncRequired until
 * InitDeviceId has finished. When no hardware id exists, InitDeviceId shows blocking message boxes
 * and may end the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using Simbox.Client.Return;
using System.Configuration;
using System.IO;
using System.Configuration.Provider;
using System.Security.Cryptography;

namespace Simbox.Client
{
    /// <summary>
    /// Easy access to configuration settings.
    /// </summary>
    internal sealed class Config
    {
        /// <summary>
        /// With no product name this returns one shared instance on which InitDeviceId is never
        /// called here, so its device-id accessors throw until a caller initializes it. With a
        /// name, the instance is created and initialized on first request and reused after that.
        /// </summary>
        public static Config Get(string _productName = null)
        {
            if (_productName == null)
            {
                if (Config.instance == null) 
                {
                    Config.instance = new Config();
                }
                return Config.instance;
            }

            string productName = _productName;
            // "ALS" is stored under "AlsIa", so both names share one cached instance and the
            // version entry for "AlsIa".
            if (productName == "ALS")
                productName = "AlsIa";

            if (!Config.instances.ContainsKey(productName))
            {
                Config config = new Config();
                double version = 0;
                // TryGetValue leaves version at 0 when the name is not in the map, so unlisted
                // products are initialized with version 0.
                Config.legacyVersionMap.TryGetValue(productName, out version);
                config.InitDeviceId(productName, version);
                Config.instances.Add(productName, config);
            }
            return Config.instances[productName];
        }

        /// <summary>
        /// Make sure the directory exists
        /// </summary>
        /// <param name="subfolder">Path to the folder to check ex "userdata\SimStore Support Material\"</param>
        /// <returns>The full path to the folder</returns>
        private string CheckFolder(string subfolder)
        {
            string folder;
            // The comparison ignores case, so any casing of the name takes the app-setting branch.
            if (productname.ToLower() == "simpad") // simpad
            {
                folder = GetAppSetting("SystemFolder", "");
            }
            else
            {
                // Every other product resolves to CommonApplicationData\Zalrevel
                // Medical\<productname>\<subfolder>. productname is empty until InitDeviceId has
                // run.
                folder = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "Zalrevel Medical"), productname), subfolder);
            }
            // Backslashes in the built or configured path become the platform separator before the
            // directory is created.
            folder = folder.Replace('\\', Path.DirectorySeparatorChar);
            // CreateDirectory does nothing when the folder already exists, so every call may
            // safely run it again.
            Directory.CreateDirectory(folder);
            return folder;
        }


        /// <summary>
        /// Tries to lookup SimStore's base folder. This is handled centrally!
        /// </summary>
        /// <returns>Base folder where all content is stored, or the default user folder if the lookup failed</returns>
        public static string TryGetUnifiedBaseFolder()
        {
            // Returned unchanged whenever any step below throws, including a missing file or a
            // missing Base entry.
            string unifiedDefaultUserDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + Path.DirectorySeparatorChar + @"Zalrevel Simulation";
            try
            {
                //  Get the registry key value
                string filelocationsFilePath = null;
                try
                {
                    // Any registry failure leaves the path null, which sends the lookup to the
                    // default file below.
                    filelocationsFilePath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Zalrevel Medical\SimSW", "FilePathSettings", null) as string;
                }
                catch
                {
                    //  Might not have access to query registry, suppress
                }

                //  If registry key did not exist, use the default location that SimSW itself would use if registry key was 
                //  absent.
                if (filelocationsFilePath == null || !File.Exists(filelocationsFilePath))
                {
                    filelocationsFilePath = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Zalrevel Medical"), "SimSW"), "FileLocations.xml");
                }

                //  Parse the configured xml file
                string filelocations = File.ReadAllText(filelocationsFilePath);
                // If the Base entry is absent, IndexOf returns -1 and Substring throws, so the
                // method falls back to the user-profile default.
                int startPos = filelocations.IndexOf(@"<FileLocation>Base</FileLocation>");
                filelocations = filelocations.Substring(startPos);
                // Both searches run on the text cut at the Base entry, so they find the first Path
                // element after it.
                int pathStart = filelocations.IndexOf(@"<Path>") + @"<Path>".Length;
                int pathEnd = filelocations.IndexOf(@"</Path>");
                filelocations = filelocations.Substring(pathStart, pathEnd - pathStart);

                // Convert from .NET special folder
                if (filelocations.IndexOf('{') == 0)
                {
                    int endSpecialFolder = filelocations.IndexOf('}');
                    Environment.SpecialFolder specialFolder;
                    if (Enum.TryParse(filelocations.Substring(1, endSpecialFolder - 1), out specialFolder))
                    {
                        string specialFolderPath = Environment.GetFolderPath(specialFolder);
                        filelocations = specialFolderPath + Path.DirectorySeparatorChar 
                            + filelocations.Substring(endSpecialFolder + 1);
                    }
                }

                // GetFullPath resolves a relative path against the current directory.
                return Path.GetFullPath(filelocations); // This also replaces relative paths!
            }
            catch
            {
                //  Silently fallback to default location if any file operation or parsing error occurs - do not litter output
            }

            return unifiedDefaultUserDataFolder;
        }

        // The folder to search for available scenarios
        public string SimboxScenarioFolder()
        {
            //Normal
            string folder = "";
            // Each branch compares the lower-cased product name, so casing of the stored name does
            // not matter.
            if (productname.ToLower() == "simman3g") // simman3g
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"SimMan3G\userdata\SimStore Scenarios\");
            }
            else if (productname.ToLower() == "simsw") // simsw
            {
                // Goes through the central XML lookup, so this branch follows the same base folder
                // as the other consumers of TryGetUnifiedBaseFolder.
                folder = Path.Combine(TryGetUnifiedBaseFolder(), @"SimStore Scenarios\");
            }
            else if (productname.ToLower() == "simpad") // simpad
            {
                folder = GetAppSetting("ScenarioFolder", "");
            }
            else
            {
                try
                {
                    // If the shell-folders key is missing, OpenSubKey returns null and .Name
                    // throws; if the value is missing, Path.Combine gets null and throws. Either
                    // way the catch leaves folder empty or null and the fallback below applies.
                    folder = (string)Registry.GetValue(Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders").Name,
                        "Common Documents", "");
                    // Example: "C:\Users\Public\Documents" with product SimMan gives "...\Zalrevel
                    // Medical\SimMan\SimStore Scenarios".
                    folder = Path.Combine(Path.Combine(Path.Combine(folder, "Zalrevel Medical"), productname), @"SimStore Scenarios");
                }
                catch
                { }
                if (folder == null || folder == "")
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"SimSW\userdata\SimStore Scenarios\");
                }
            }
            // Unlike CheckFolder, this method builds its paths without calling it, so it does its
            // own separator replacement and directory creation.
            folder = folder.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(folder);
            return folder;
        }

        // The folder to search for available scenario support material
        public string SimboxMaterialFolder()
        {
            return CheckFolder(@"SimStore\Support Material");
        }

        // The folder where system files are stored and searched for (for example help files)
        public string SimboxSystemFolder()
        {
            return CheckFolder(@"SimStore\System");
        }

        // Path to file with list of hidden scenarios
        public string SimboxHiddenFile()
        {
            // An empty subfolder makes CheckFolder return the product's root folder, so the file
            // sits next to the SimStore subfolders.
            return Path.Combine(CheckFolder(""), "schd.cy8");
        }

        // Path to simbox tempdir
        public static string SimboxTempFolder()
        {
            // Uses the current user's temp directory as is; CreateDirectory is a no-op when it
            // exists.
            string folder = Path.GetTempPath();
            Directory.CreateDirectory(folder);
            return folder;
        }

        private string deviceId = "";
        private string productname = "";
        private List<string> externalLicensingHardwareIds = new List<string>();

        // Getter for common settings
        public static int DownloadTimeoutSeconds
        {
            // Int32.Parse throws on a setting that is not an integer; the default is 120 seconds.
            get { return Int32.Parse(GetAppSetting("DownloadTimeoutSeconds", "120")); }
        }

        public static bool TraceWebRequests
        {
            get
            {
                // Only the text "true" in any casing enables tracing; any other value, including
                // "1" or "yes", yields false.
                return GetAppSetting("TraceWebRequests", "false").ToLowerInvariant() == "true";
            }
        }


        public static bool IsRunningOnServer { get; set; }

        public static string RegisterUrl
        {
            get
            {
                // The default ends with a query parameter, so callers append the device key to the
                // returned string.
                return GetAppSetting("RegisterUrl", "http://www.portal.example/DeviceRegistration/?devicekey=");
            }
        }

        public static string BrowseUrl
        {
            get
            {
                return GetAppSetting("BrowseUrl", "http://www.portal.example/store");
            }
        }

        public static string WhiteListUrl
        {
            get
            {
                // Also ends with "devicekey=", so the device key is appended after it.
                return GetAppSetting("WhitelistUrl", "https://api.portal.example/simview/whitelist?devicekey=");
            }
        }

        public static string AckUrl
        {
            get
            {
                return GetAppSetting("AckUrl", "https://api.portal.example/simview/acknowledge");
            }
        }

        /// <summary>
        /// Supplies the version number used by Get; keys are matched with the default
        /// case-sensitive comparer after the ALS alias is applied.
        /// </summary>
        private static Dictionary<string, double> legacyVersionMap = new Dictionary<string, double>
        {
            { "SimMan3G", 2.3 },
            { "SimMan", 3.5 },
            { "SimBaby", 3.5 },
            { "SimNewB", 1.4 },
            { "AlsIa", 1.1 },
            { "SimJunior", 1.0 },
            { "SimMom", 1.0 },
        };

        /// <summary>
        /// Maps a legacy product name to the four-character id derived from it; rebuilt on every
        /// CreateExternalLicensingHardwareId call.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> simstoreHardwareIdFromLegacy = new System.Collections.Generic.Dictionary<string, string>();

        public static string GetAppSetting(string name, string defval)
        {
            try
            {
                // A missing key gives null, which is turned into the caller's default.
                string val = ConfigurationManager.AppSettings[name];
                return val == null ? defval : val;
            }
            catch (Simbox.Client.Return.ConfigurationError)
            {
                // A ConfigurationError passes through as is, so it is not logged and wrapped a
                // second time.
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteException(ex, string.Format("Loading configuration setting for '{0}' with default value '{1}' failed.",
                    name, defval));
                // Any other failure, such as an unreadable configuration file, is logged with the
                // setting name and default and then reported as ConfigurationError.
                throw new ConfigurationError();
            }
        }

        /// <summary>
        /// Instances made directly are not cached and stay uninitialized until InitDeviceId is
        /// called on them.
        /// </summary>
        public Config()
        {
        }

        public static bool HasDeviceId(string productName)
        {
            // Queries licensing fresh on each call and neither reads nor changes the cached
            // instances.
            Licensing licensing = new Licensing(productName);
            return licensing.getHardwareId() != null;
        }

        /// <summary>
        /// Cleared at the start of InitDeviceId and set at its end, including when no hardware id
        /// was found and the process keeps running, in which case deviceId stays empty.
        /// </summary>
        private bool deviceIdIsInitialized = false;

        private static Config instance = null;
        /// <summary>
        /// Keyed by the normalized product name; also used as the lock object that serializes the
        /// no-hardware-id dialogs.
        /// </summary>
        private static Dictionary<string, Config> instances = new Dictionary<string, Config>();

        public void InitDeviceId(string productName, double productVersion)
        {
            Log.WriteLine("InitDeviceId() for product " + (productName == null ? "<null>" : productName));
            deviceIdIsInitialized = false;
            deviceId = "";
            // Stored before licensing is queried, so the folder methods work from here on even if
            // no hardware id is found.
            productname = productName;
            Licensing licensing = new Licensing(productName);

            Guid? hardwareId;
            List<string> externalHardwareIds;

            licensing.getHardwareIds(out hardwareId, out externalHardwareIds);

            if (hardwareId != null)
            {
                // The external id list is replaced only when a primary hardware id exists;
                // otherwise the previous list is kept.
                externalLicensingHardwareIds = externalHardwareIds;
                Device device = new Device();
                device.version = productVersion;
                device.deviceType = Device.deviceTypeFromString(productName);
                device.hardwareId = hardwareId.Value;

                // The device string combines version, device type and hardware id; CompareDeviceId
                // later compares only the type and hardware id.
                deviceId = device.asString();
            }
            else
            {
                Log.WriteLine("getDeviceId() failed for product " + (productName == null ? "<null>" : productName)
                    + ": " + Error.message(licensing.error));

                // The lock keeps concurrent initializations of different products from showing the
                // dialogs at the same time.
                lock (instances)
                {
                    string uuid = null;
                    try
                    {
                        uuid = HardwareValues.getUuid();
                    }
                    catch
                    {
                        // Fail silently, we don't want this code to
                        // throw exceptions.
                    }

                    // A null, empty or exception-caused UUID, or a match with either fixed string
                    // here, counts as invalid; the second comparison ignores case.
                    if (uuid == null
                        || uuid == ""
                        || uuid == "00000000-00000-00000-00000000"
                        || uuid.Equals("ffffffff-fffff-fffff-ffffffff", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Log.WriteLine("Invalid UUID, asking user to reboot");
                        if (System.Windows.Forms.MessageBox.Show(
                            "Unable to get the computer system ID." + Environment.NewLine +
                            "This makes the calculation of your hardware ID fail." + Environment.NewLine +
                            "Please reboot and try again." + Environment.NewLine + Environment.NewLine +
                            "If the problem persists, you will need a new hardware ID." + Environment.NewLine +
                            Environment.NewLine +
                            "Reinstalling the application will create a new hardware ID" + Environment.NewLine +
                            "for you based on the current hardware. " + Environment.NewLine +
                            "You can also create a new hardware ID through the LicenseManager. " + Environment.NewLine +
                            "If you create a new hardware ID you will need to register" + Environment.NewLine +
                            "new licenses in order to run your applications" + Environment.NewLine +
                            Environment.NewLine,
                            "",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Hand,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1,
                            (System.Windows.Forms.MessageBoxOptions)0) == System.Windows.Forms.DialogResult.OK)
                        {
                            Log.WriteLine("Shutting down application");
                            // Exit ends the process immediately, so the rest of InitDeviceId and
                            // its callers do not run.
                            Environment.Exit(0);
                        }
                    }
                    else
                    {
                        Log.WriteLine("No valid hardware id found for product " + (productName == null ? "<null>" : productName) + " ");
                    }

                    // Shown for an invalid UUID as well when the first dialog does not end the
                    // process.
                    if (System.Windows.Forms.MessageBox.Show(
                        "No valid hardware ID found." + Environment.NewLine + Environment.NewLine +
                        "This can happen when your hardware has changed too much " + Environment.NewLine +
                        "since the time of installation." + Environment.NewLine +
                        Environment.NewLine +
                        "If you have recently changed your hardware setup, please" + Environment.NewLine +
                        "try to return it to its previous state to solve the issue." + Environment.NewLine +
                        Environment.NewLine +
                        "Reinstalling the application will create a new hardware ID" + Environment.NewLine +
                        "for you based on the current hardware. " + Environment.NewLine +
                        "You can also create a new hardware ID through the LicenseManager. " + Environment.NewLine +
                        "If you create a new hardware ID you will need to register" + Environment.NewLine +
                        "new licenses in order to run your applications" + Environment.NewLine +
                        Environment.NewLine,
                        "",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Hand,
                        System.Windows.Forms.MessageBoxDefaultButton.Button1,
                        (System.Windows.Forms.MessageBoxOptions)0) == System.Windows.Forms.DialogResult.OK)
                    {
                        Log.WriteLine("Shutting down application");
                        Environment.Exit(0);
                    }
                }
            }

            // Licensing info messages are only logged, and initialization completes regardless.
            if (!Error.ok(licensing.info))
            {
                Log.WriteLine("getDeviceId() info for product " + (productName == null ? "<null>" : productName)
                    + ": " + Error.message(licensing.info));
            }
            // Reached only when the process was not exited above, so all later accessors accept
            // this instance from here on.
            deviceIdIsInitialized = true;
        }

        /// <summary>
        /// Compare the device id generated by InitDeviceId with the one given as a parameter.
        /// Only the hardware id and the device type are compared.
        /// </summary>
        /// <param name="deviceString">Device id string to compare</param>
        /// <returns>True if the device match.</returns>
        public bool CompareDeviceId(string deviceString)
        {
            Device parameterDevice = new Device();
            parameterDevice.fromString(deviceString);

            Device configDevice = new Device();
            configDevice.fromString(deviceId);

            // The version is not compared, so a device string that differs only in version still
            // matches.
            if (parameterDevice.hardwareId != configDevice.hardwareId || parameterDevice.deviceType != configDevice.deviceType)
            {
                return false;
            }

            return true;
        }

        public string DeviceId()
        {
            if (!deviceIdIsInitialized)
            {
                Log.WriteLine("DeviceId was accessed before InitDeviceId was called.");
                // Guards against reading the empty default before initialization; SyncRequired
                // tells the caller to initialize first.
                throw new SyncRequired();
            }

            return deviceId;
        }

        public void CreateExternalLicensingHardwareId(List<string> keys, List<string> legacySimStoreIdList)
        {
            if (!deviceIdIsInitialized)
            {
                Log.WriteLine("DeviceId was accessed before InitDeviceId was called.");
                throw new SyncRequired();
            }

            // The product name set by InitDeviceId selects which licensing data the new external
            // id is created for.
            Licensing licensing = new Licensing(productname);

            if (licensing.createExternalHardwareId(keys))
            {
                //Update instance - as licensing is a temp object
                Licensing licensing2 = new Licensing(productname);

                Guid? hardwareId;
                List<string> externalHardwareIds;
                licensing2.getHardwareIds(out hardwareId, out externalHardwareIds);

                if (hardwareId != null)
                {
                    externalLicensingHardwareIds = externalHardwareIds;
                }
            }

            // Clearing first means the map holds only the legacy ids processed in this call.
            simstoreHardwareIdFromLegacy.Clear();

            if (legacySimStoreIdList != null)
            {
                foreach (var legacyId in legacySimStoreIdList)
                {
                    Licensing legacyLicensing = new Licensing(legacyId);
                    var hwid = legacyLicensing.getHardwareId();

                    if (hwid != null)
                    {
                        //Convert to 4 digit "external licensing" hardware id
                        string md5 = Config.CalculateMD5Hash(hwid.Value.ToString()).Substring(0, 4);

                        // Appended to the current list, which is the one just re-read only if
                        // creating the external id succeeded.
                        externalLicensingHardwareIds.Add(md5);
                        simstoreHardwareIdFromLegacy[legacyId] = md5;
                    }
                }
            }
        }

        static string CalculateMD5Hash(string input)
        {
            // step 1, calculate MD5 hash from input
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            // ASCII suffices because a Guid string holds only hex digits and hyphens.
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);

            // step 2, convert byte array to hex string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // "X2" writes each of the 16 hash bytes as two upper-case hex digits, for 32
                // characters in all; byte 0x0A becomes "0A".
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }

        public List<string> GetExternalLicensingHardwareIds()
        {
            if (!deviceIdIsInitialized)
            {
                Log.WriteLine("DeviceId was accessed before InitDeviceId was called.");
                throw new SyncRequired();
            }

            // Returns the field's list itself, so changes made by the caller affect this instance.
            return externalLicensingHardwareIds;
        }

        public string WhitelistFilename()
        {
            // Calling SimboxSystemFolder creates the system folder if needed, so the returned
            // path's directory exists.
            return Path.Combine(SimboxSystemFolder(), "whitelist.xml.cy8");
        }

        public static string AddGuidToFilename(string filename, string guid)
        {
            // Drops any directory part and puts the guid before the last extension: "dir\a.b.c"
            // with guid "g" gives "a.b.g.c", and a name without an extension gives "name.g".
            return Path.GetFileNameWithoutExtension(filename) + "." + guid + Path.GetExtension(filename);
        }

        public string CreateScenarioFilename(string filename, string guid)
        {
            // The scenario folder is resolved and created on every call before the name is
            // combined with it.
            return Path.Combine(SimboxScenarioFolder(), AddGuidToFilename(filename, guid));
        }

        public string CreateMaterialFilename(string filename, string guid)
        {
            // As with scenarios, the support material folder is created if missing before the path
            // is returned.
            return Path.Combine(SimboxMaterialFolder(), AddGuidToFilename(filename, guid));
        }
    }
}

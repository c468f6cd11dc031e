/*
 * Ties the updater to one installed product whose description is read from the folder passed to
 * the constructor. CheckForUpdates picks the update site from the location remembered in the
 * registry, builds an Updater with that site's URLs and queries it. The other methods read product
 * details, remember per-version answers and the chosen site under a per-user registry key named
 * after the product title, and start setups or the product itself.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using UnifiedTools;

namespace UpdaterHelper
{
    /// <summary>
    /// Update handling for the product described by the Updater.txt beside the updater:
    /// current version, update site, remembered choices and the start of the product
    /// </summary>
    public class UpdaterManager
    {
        /// <summary>
        /// Remembered answer for one offered version. Ask is the zero value, so a failed parse also
        /// leaves Ask.
        /// </summary>
        public enum UpdateChoiceEnum
        {
            Ask,
            YesPlease,
            No
        }

        /// <summary>
        /// Under HKEY_CURRENT_USER; GetTitle() is appended to give one key per product.
        /// </summary>
        private const string ChoiceKeyBase = "Software\\Zalrevel Medical\\Updater\\";

        private string basePath;
        private UpdaterBasedInstallationProductInfo product;

        public UpdaterManager(string path)
        {
            basePath = path;
            // The last argument is the folder holding Updater.txt
            product = new UpdaterBasedInstallationProductInfo(null, null, null, null, null, null, null, path);
            product.InitializeAutoUpdate();
        }

        public string GetTitle()
        {
            // A missing name yields '', which also becomes part of the registry key path.
            return product.ProductName == null ? "" : product.ProductName;
        }

        public string GetVersionString()
        {
            return product.CurrentVersionString;
        }

        public string GetIcon()
        {
            if (string.IsNullOrEmpty(product.Icon))
                return "";
            // Icon is stored relative to the product folder.
            return Path.Combine(basePath, product.Icon);
        }

        /// <summary>
        /// Asks the update site for the versions on offer. Returns null when nothing newer is there (unless force).
        /// </summary>
        public Updater CheckForUpdates(bool force)
        {
            InstallationProductInfo.AutoUpdateLocationEnum location = GetAutoUpdateLocation();
            string customBetaLocation = GetChoiceKeyValue("CustomBetaLocation");

            Updater updater = new Updater();
            updater.CurrentVersion = product.CurrentVersion;
            // Any non-release location is shown in the name, in parentheses.
            if (location != InstallationProductInfo.AutoUpdateLocationEnum.Release)
                updater.customName = "(" + location.ToString() + ")";
            // The download URLs must be set before Query, because Query requests their sizes.
            updater.updateURL = product.GetUpdateDownloadURL(false, location, customBetaLocation);
            updater.fullUpdaterURL = product.GetUpdateDownloadURL(true, location, customBetaLocation);
            updater.Query(product.GetUpdateVersionURL(false, location, customBetaLocation),
                product.GetUpdateVersionURL(true, location, customBetaLocation),
                product.GetUpdateInformationURL(location, customBetaLocation));

            // Neither version file could be read, so there is nothing to offer even when forced.
            if (updater.AvailableVersionString == "" && updater.AvailableFullVersionString == "")
                return null;
            if (!force && !updater.IsNewer())
                return null;
            return updater;
        }

        /// <summary>
        /// Runs a downloaded setup and waits for it
        /// </summary>
        public void RunDownloadedFile(string file)
        {
            // Blocks the calling thread until the setup process exits.
            Process p = Process.Start(file);
            p.WaitForExit();
        }

        /// <summary>
        /// Starts the product named by launch= (arguments from launch.txt when there is one)
        /// </summary>
        public void Launch(string path)
        {
            if (string.IsNullOrEmpty(product.MainExecutable))
                return;
            string exe = Path.Combine(path, product.MainExecutable);
            if (!File.Exists(exe))
                return;
            string args = "";
            string launchFile = Path.Combine(path, "launch.txt");
            // The whole trimmed file text is the argument string; without the file the product
            // starts with no arguments.
            if (File.Exists(launchFile))
                args = File.ReadAllText(launchFile).Trim();
            ProcessStartInfo psi = new ProcessStartInfo(exe, args);
            // Relative paths used by the product then resolve against its own folder.
            psi.WorkingDirectory = path;
            Process.Start(psi);
        }

        /// <summary>
        /// Back to the release site
        /// </summary>
        public void ResetAutoUpdateLocation()
        {
            // CreateSubKey opens or creates the key; the false argument keeps a missing value from
            // throwing.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ChoiceKeyBase + GetTitle()))
            {
                key.DeleteValue("AutoUpdateLocation", false);
                key.DeleteValue("CustomBetaLocation", false);
            }
        }

        public UpdateChoiceEnum GetUpdateChoice(string version)
        {
            UpdateChoiceEnum choice = UpdateChoiceEnum.Ask;
            string value = GetChoiceKeyValue(version);
            // Values are stored by version string. TryParse also accepts numbers, so '1' reads as
            // YesPlease, and a value that isn't a string reads as Ask.
            if (value != null)
                Enum.TryParse<UpdateChoiceEnum>(value, out choice);
            return choice;
        }

        public void SetUpdateChoice(UpdateChoiceEnum choice, string version)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ChoiceKeyBase + GetTitle()))
            {
                // The enum name is stored, e.g. 'No', and GetUpdateChoice parses it back.
                key.SetValue(version, choice.ToString());
            }
        }

        private InstallationProductInfo.AutoUpdateLocationEnum GetAutoUpdateLocation()
        {
            InstallationProductInfo.AutoUpdateLocationEnum location = InstallationProductInfo.AutoUpdateLocationEnum.Release;
            string value = GetChoiceKeyValue("AutoUpdateLocation");
            if (value != null)
                Enum.TryParse<InstallationProductInfo.AutoUpdateLocationEnum>(value, out location);
            return location;
        }

        private string GetChoiceKeyValue(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ChoiceKeyBase + GetTitle()))
            {
                // OpenSubKey returns null when the product has never stored a choice; values that
                // aren't strings also read as null.
                return key == null ? null : key.GetValue(name) as string;
            }
        }
    }
}
